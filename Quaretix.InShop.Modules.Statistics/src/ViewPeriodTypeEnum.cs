namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// The calendar view of the period picker (MyCal): a month, a whole year, or an own period from-to.
	/// </summary>
	public enum ViewPeriodTypeEnum { Month, Year, Custom };
}
