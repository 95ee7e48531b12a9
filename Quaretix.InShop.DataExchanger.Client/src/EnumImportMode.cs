namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Zpusob importu zaznamu do databaze. InsertOrUpdateUnknow: vlozit nebo opravit, zaznam s priznakem
	/// smazani smazat; Replace: zaznamy tabulky, ktere v souboru nejsou, smazat. Zaporna hodnota (None)
	/// znamena, ze zpusob neni vynucen a plati rezim souboru.
	/// </summary>
	public enum EnumImportMode
	{
		None = -1,
		InsertOrUpdate = 0,
		InsertOrUpdateUnknow = 1,
		Delete = 2,
		Replace = 3,

		dataMode_NotDefined = None,
		Forced = InsertOrUpdate,
		REPLACE = Replace
	}
}
