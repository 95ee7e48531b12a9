namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh urovne sortimentu (Level.LevelType). Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum EnumLevelType
	{
		Category = 0,
		Department = 1,
		Categorization = 2,
		Groups = 3,
		Menu = 4,
		StorageType = 5,

		// jmena, kterymi moduly oznacuji druhy vyse
		FG = Groups, ltMenu = Menu, ELT_StorageType = StorageType
	}
}
