namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Smer datove vymeny v protokolu vymen obchodu (EXCH_Exchange.intExchangeDirect): do obchodu nebo z nej.
	/// </summary>
	public enum EnumExchangeDirect
	{
		/// <summary>data prijata obchodem (import)</summary>
		eedIn = 0,
		/// <summary>data odeslana obchodem (export)</summary>
		eedOut = 1
	}
}
