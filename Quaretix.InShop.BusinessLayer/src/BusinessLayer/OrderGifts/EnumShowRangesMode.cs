namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Ktera pasma darku se zakaznikovi ukazuji pred nebo za pasmem, do ktereho spada cena jeho objednavky:
	/// jen to jeho, vsechna, nebo (smerem nahoru) jeste nasledujici.
	/// </summary>
	public enum EnumShowRangesMode
	{
		OnlyCurrnetRange = 0,
		Unlimited = 1,
		OnlyNextRange = 2
	}
}
