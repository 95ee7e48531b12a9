namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typ vlastnosti vyrobku (Property.Type): hodnota zadana u vyrobku nebo vyber z textovych
	/// hodnot vlastnosti (PropertyTextValue). Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum PropertyType
	{
		Value = 0,
		TextValue = 1
	}
}
