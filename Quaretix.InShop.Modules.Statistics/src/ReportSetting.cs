using System;

namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// What a report shows: the selection (the report's name, e.g. TopProducts, VisitsByDays), its value fields,
	/// the selected period with the period of its results, sorting, grouping and paging, and the report's
	/// defaults (DefSetting) its own settings start from.
	/// </summary>
	public class ReportSetting
	{
		public string Selection = string.Empty;
		public string[] Fields = new string[0];
		public DateTime StartDate;
		public DateTime EndDate;
		public PeriodTypeEnum SelIDPeriod = PeriodTypeEnum.Month;
		public PeriodTypeEnum ResIDPeriod = PeriodTypeEnum.Month;
		/// <summary>
		/// results by time (days, weeks, months of the period) instead of by items
		/// </summary>
		public bool ByTime;
		public bool CompareWithPrevious;
		public int CurrentLevel;
		public int SelectedItemID;
		public string Sorting = string.Empty;
		public bool SortDescending;
		public string Grouping = string.Empty;
		public string DefGrouping = string.Empty;
		public int PageLen = 10;
		public bool NonZeroItemsOnly;
		public string Domain;
		/// <summary>
		/// rows and columns of the report swapped
		/// </summary>
		public bool Transpone;
		public ReportOptions Options = new ReportOptions();
		private ReportSetting _DefSetting;

		/// <summary>
		/// The report's defaults; a report without own defaults is its own.
		/// </summary>
		public ReportSetting DefSetting
		{
			get { return _DefSetting ?? this; }
			set { _DefSetting = value; }
		}

		public bool ContainsField(string field)
		{
			return Func.getIndexInArray(Fields, field) >= 0;
		}
	}
}
