using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Ucet je zablokovany.
	/// </summary>
	public class EDisabledAccount : Exception
	{
		public EDisabledAccount() : base() { }
		public EDisabledAccount(string Message) : base(Message) { }
	}
}
