namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Rozsah vymeny: jen zmeny od posledni vymeny, vse, nebo zaznamy od data (UserData.From).
	/// </summary>
	public enum EnumExchangeMode
	{
		OnlyChanges = 0,
		Complete = 1,
		DateFrom = 2
	}
}
