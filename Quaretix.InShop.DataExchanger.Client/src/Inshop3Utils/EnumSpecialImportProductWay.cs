namespace Inshop3Utils
{
	/// <summary>
	/// Zpusob zvlastniho importu produktu (SpecialImportProduct.SpecialWay): None = beznym zpusobem,
	/// ByLevel = produkty zaradit do urovne LevelTextID, ByCategorization = do kategorizace CategorizationTextID.
	/// </summary>
	public static class EnumSpecialImportProductWay
	{
		public const int None = 0;
		public const int ByLevel = 1;
		public const int ByCategorization = 2;
	}
}
