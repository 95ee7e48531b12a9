namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Stav svozu zasilek (DeliveringParcelSet.Status): otevreny, objednany u dopravce, chyba objednani.
	/// Zaporne hodnoty jsou chyby volani sluzby. Cisla jsou ulozena v databazi.
	/// </summary>
	public enum EnumDeliveringParcelSetState : short
	{
		Open = 0,
		Ordered = 1,
		Error = 2
	}
}
