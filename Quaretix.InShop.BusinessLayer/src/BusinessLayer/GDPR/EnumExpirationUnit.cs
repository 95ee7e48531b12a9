namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Jednotka doby platnosti duvodu zpracovani; NULL = nezadano.
	/// </summary>
	public enum EnumExpirationUnit
	{
		NULL = 0,
		DAY = 1,
		MONTH = 2,
		YEAR = 3
	}
}
