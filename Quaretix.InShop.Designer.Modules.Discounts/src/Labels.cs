namespace Quaretix.InShop.Designer.Languages
{
	/// <summary>
	/// Numbers of the volume-discount texts in the Designer's text table (LanguageManager.GetString(int)).
	/// LowerPrice, LowerPrice + 1 and LowerPrice + 2 are the headers of the grid's three columns.
	/// </summary>
	internal static class Labels
	{
		public const int Save = 163;
		public const int Add = 447;
		public const int Delete = 452;
		public const int EditDiscounts = 1413;
		public const int VolumeDiscountFunction = 1414;
		public const int LowerPrice = 1415;
		public const int GreaterThan = 1420;
		public const int Sales = 2938;
		public const int MaxAllowedInLicence = 2939;
	}
}
