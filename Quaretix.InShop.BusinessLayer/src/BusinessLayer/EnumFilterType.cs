namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh filtru produktu drzitele prav (FilterForRightsHolder.FilterType): zakazujici skryva
	/// produkty, povolujici z nich dela vyjimky. Cisla jsou ulozena v databazi.
	/// </summary>
	public enum EnumFilterType
	{
		Disabling = 0,
		Allowing = 1,

		ENABLING = Allowing
	}
}
