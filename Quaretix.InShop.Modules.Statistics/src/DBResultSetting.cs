namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// Where a report's counted results lie (a row of STAT_Reports): the report's id and name (ProcName), its
	/// results table (ResTable 0 the shop's totals STAT_Results_ShopTotals, 1 per item STAT_Results_Items, 2 per
	/// text of the visit log STAT_Results_Texts, whose texts of the meaning TextMeaning are in VLOG_Texts), the
	/// column of the item, its value columns and default sorting.
	/// </summary>
	public class DBResultSetting
	{
		public int IDReport;
		public string ProcName = string.Empty;
		public int ResTable;
		public int TextMeaning;
		public string[] ValueFields;
		public string DefaultSorting = string.Empty;

		public string TableName
		{
			get
			{
				switch (ResTable)
				{
					case 1:
						return "STAT_Results_Items";
					case 2:
						return "STAT_Results_Texts";
					default:
						return "STAT_Results_ShopTotals";
				}
			}
		}

		public string IDField
		{
			get
			{
				switch (ResTable)
				{
					case 1:
						return "IDItem";
					case 2:
						return "IDText";
					default:
						return "IDReport";
				}
			}
		}
	}
}
