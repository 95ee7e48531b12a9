namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typ vyrobku (ProductBase.Type) pro podminky kolekci: bezny vyrobek nebo hlavni vyrobek
	/// zalozeny automatickym seskupovanim (stejne cislo jako ProductType.Set).
	/// </summary>
	public enum EnumProductType : short
	{
		Standard = 0,
		USER_DEFINED_1 = 4,
		mainAutoCreated = USER_DEFINED_1
	}
}
