namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Stav vymeny v protokolu vymen obchodu (EXCH_Exchange.intExchangeStatus).
	/// </summary>
	public enum EnumExchangeStatus
	{
		/// <summary>vymena bezi</summary>
		Processing = 0,
		/// <summary>vymena dokoncena</summary>
		Success = 1,
		/// <summary>vymena skoncila chybou</summary>
		Error = 2
	}
}
