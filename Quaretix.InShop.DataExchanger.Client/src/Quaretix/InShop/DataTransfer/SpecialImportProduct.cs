namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Zvlastni zpusob importu produktu z ekonomickeho systemu: zarazeni do kategorie, oddeleni, urovne
	/// a dodavatele podle textovych ID, cenik a mena cen, zachovani koncovych cen a textu v jazycich,
	/// platnost stavu skladu a spojovani skladu.
	/// </summary>
	public class SpecialImportProduct
	{
		public int SpecialWay = Inshop3Utils.EnumSpecialImportProductWay.None;
		public int Department = Inshop3Utils.EnumSpecialImportProductDepartment.None;
		public string CategorizationTextID;
		public string DepartmentTextID;
		public string LevelTextID;
		public string SupplierTextID;
		public string PriceListTextID;
		public string CurrencyCode;
		public bool PreserveEndPrices;
		public string[] PreserveLanguages;
		public bool KeepAmountInStoreValidity;
		public bool JoinDifferentStorerooms;
	}
}
