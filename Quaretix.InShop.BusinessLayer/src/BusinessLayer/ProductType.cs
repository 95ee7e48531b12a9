namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typ vyrobku (ProductBase.Type): bezny vyrobek nebo hlavni vyrobek sady (skupiny vyrobku,
	/// zaklada ho automaticke seskupovani). Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum ProductType : short
	{
		Product = 0,
		Set = 4,
		MAIN = Set
	}
}
