namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Jednotka doby platnosti docasne rezervace vyrobku (nastaveni v Designeru ji jmenuje Minutes, Hours,
	/// Days).
	/// </summary>
	public enum EnumTimeInterval
	{
		MINUTE = 0,
		HOUR = 1,
		DAY = 2,
		Minutes = MINUTE,
		Hours = HOUR,
		Days = DAY
	}
}
