namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Pro jake zakazniky druh duvodu plati (ProcessingReasonKind.ForCustomerType): vsechny, bezne
	/// (koncove) zakazniky, nebo jen obchodniky a firmy. Nastaveni GDPR pouziva pro tytez hodnoty
	/// jmena dvou generaci.
	/// </summary>
	public enum EnumCustomerTypeSelection
	{
		ALL_CUSTOMERS = 0,
		CUSTOMERTYPE_ALL = 0,
		ALL_STANDARD_CUSTOMERS = 1,
		PERSONAL = 1,
		ONLY_ACTIVE_DEALERS_AND_FIRMS = 2,
		CUSTOMERTYPE_OTHER = 2
	}
}
