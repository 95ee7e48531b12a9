using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Udaj formulare neni platny.
	/// </summary>
	public class ENotValidEntry : Exception
	{
		public ENotValidEntry() : base() { }
		public ENotValidEntry(string Message) : base(Message) { }
	}
}
