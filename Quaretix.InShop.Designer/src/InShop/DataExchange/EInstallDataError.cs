using System;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Chyba pri instalaci dat databaze obchodu (protokol o ni je v protocol.xml).
	/// </summary>
	public class EInstallDataError : EInstallError
	{
		public EInstallDataError(string message) : base(message) { }
	}
}
