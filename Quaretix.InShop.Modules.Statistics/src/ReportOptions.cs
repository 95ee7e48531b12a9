namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// Options of a report: a fixed period of its results (e.g. always a week from the selected start), taken
	/// FixedResultsPeriodCount times.
	/// </summary>
	public class ReportOptions
	{
		public PeriodTypeEnum? FixedResultsPeriod;
		public int FixedResultsPeriodCount = 1;
	}
}
