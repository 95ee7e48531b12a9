namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Druh podakce pro zapis do protokolu a legendu postupu.
	/// </summary>
	public enum LoggingActionCategory
	{
		None = 0,
		Database = 1,
		Files = 2,
		Server = 3
	}
}
