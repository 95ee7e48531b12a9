namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Format souboru exportu: XML (vymenny format obchodu), CSV (text s oddelovaci podle TxtExportAttrs),
	/// FILE (XML, cesty k souborum s definici objektu).
	/// </summary>
	public enum EnumExchangeFile
	{
		XML = 0,
		CSV = 1,
		FILE = 2,
		Custom = 3,
		SimpleXml = 4,
		SourceExport = 5,
		ExchangeFileStandard = XML
	}
}
