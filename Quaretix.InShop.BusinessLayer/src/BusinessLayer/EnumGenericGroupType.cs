namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh obecne skupiny (GenericGroup.GenericGroupType, smallint v databazi); hodnoty jsou cisla
	/// ulozena v databazi, filtr kolekce je porovnava jako cisla.
	/// </summary>
	public enum EnumGenericGroupType : short
	{
	}
}
