namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Datovy typ hodnoty parametru zbozi. Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum EnumPropertyType
	{
		TypeString = 0,
		TypeText = 1,
		TypeDouble = 2,
		TypeBoolean = 3,
		TypeDateTime = 4,
		TypeDateOnly = 5,
		TypeImage = 6
	}
}
