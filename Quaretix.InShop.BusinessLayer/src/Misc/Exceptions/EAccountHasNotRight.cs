using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Ucet nema pravo k pristupu.
	/// </summary>
	public class EAccountHasNotRight : Exception
	{
		public EAccountHasNotRight() : base() { }
		public EAccountHasNotRight(string Message) : base(Message) { }
	}
}
