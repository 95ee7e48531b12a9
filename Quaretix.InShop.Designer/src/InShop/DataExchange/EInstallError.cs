using System;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Chyba instalace nebo aktualizace databaze obchodu.
	/// </summary>
	public class EInstallError : Exception
	{
		public EInstallError(string message) : base(message) { }
	}
}
