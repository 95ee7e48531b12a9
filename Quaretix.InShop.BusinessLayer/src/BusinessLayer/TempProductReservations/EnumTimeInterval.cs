namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Jednotka doby platnosti docasne rezervace vyrobku.
	/// </summary>
	public enum EnumTimeInterval
	{
		MINUTE = 0,
		HOUR = 1,
		DAY = 2
	}
}
