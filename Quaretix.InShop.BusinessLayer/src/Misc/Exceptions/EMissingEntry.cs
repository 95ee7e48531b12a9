using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Chybi povinny udaj formulare.
	/// </summary>
	public class EMissingEntry : Exception
	{
		public EMissingEntry() : base() { }
		public EMissingEntry(string Message) : base(Message) { }
	}
}
