namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Pro jake ucty podle pouzivani druh duvodu plati (ProcessingReasonKind.ForAccountUsage): vsechny,
	/// nebo jen ucty, ktere od posledni objednavky lezi ladem (nastaveni starych registraci je cte pod
	/// jmenem ONLY_USED a zapisuje pod IN_DORMANT_STATE_ACCOUNTS).
	/// </summary>
	public enum EnumAccountUsageSelection
	{
		ALL_ACCOUNTS = 0,
		IN_DORMANT_STATE_ACCOUNTS = 1,
		ONLY_USED = 1
	}
}
