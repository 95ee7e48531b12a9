using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Zadane heslo neodpovida uctu.
	/// </summary>
	public class EInvalidPassword : Exception
	{
		public EInvalidPassword() : base() { }
		public EInvalidPassword(string Message) : base(Message) { }
	}
}
