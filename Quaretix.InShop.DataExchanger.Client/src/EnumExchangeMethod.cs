namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Metoda datove vymeny, kterou spusti ExchangeClientControl.RunActionAsync. Dalsi nazvy jsou jmena
	/// techze metod, jak je pouzivaji volajici (stejna hodnota).
	/// </summary>
	public enum EnumExchangeMethod
	{
		Undefined = 0,
		/// <summary>stazeni dat (objednavky, zakaznici, ...) ze serveru a import do databaze</summary>
		Download,
		/// <summary>export dat z databaze a odeslani na server</summary>
		Upload,
		/// <summary>jen export z databaze do souboru (podle ExportXmlDocument)</summary>
		First,
		/// <summary>jen import souboru ze vstupniho adresare do databaze</summary>
		Second,
		TestConnection,
		TestFTPConnection,
		Synchronisation,
		SendCompleteMailing,
		SendNewMailing,
		SendOnlyMailingConfig,
		/// <summary>XSL transformace souboru (XslTransformations)</summary>
		DataTransformation,
		ImportFromEconomySystem,
		ExportToEconomySystem,
		DataConsistencyCheck,
		UploadStoreToServer,
		UploadAuctions,
		DownloadPasswordHashes,
		DownloadOrders,
		CancelDeliveringParcelsForOrders,
		CancelParcel,
		CreateDeliveringParcelsForOrders,
		UploadDeliveringParcelsForOrders,
		UploadAndOrderDeliveringParcelSets,
		FillDemoData,
		/// <summary>jen prihlaseni (nastaveni ekonomickeho systemu), nic se nespousti</summary>
		emSettings,
		Addon,
		FTPmethod,
		FTPSxmethod,
		ZoneresOLinemethod,

		File_to_Store = Second,
		Store_to_Store = Synchronisation,
		ConvertStore_to_File = First,
		UploadFilesToServer = Upload,
		/// <summary>odeslani katalogu na server obchodu (uloha planovace UpdateCatalogue)</summary>
		ExportURL = Upload,
		PLATFORMS = Download,
		Preview = DataTransformation,
		JustDownloadData = Download,
		JustUploadData = Upload,
		JustUploadFilteredLogData = Upload,
		JustCreateImportData = ImportFromEconomySystem,
		JustCreateExportData = ExportToEconomySystem,
		ExchangeDataImport = Download,
		ExchangeDataExport = Upload,
		ExchangeDataExternalImport = ImportFromEconomySystem,
		ExchangeDataExternalExport = ExportToEconomySystem,
		ImportToShop = ImportFromEconomySystem,
		ExportFromShop = ExportToEconomySystem,
		ESImport = ImportFromEconomySystem,
		ESExport = ExportToEconomySystem,
		DownloadFromWWW = Download,
		UploadToWWW = Upload,
		FullDownload = Download,
		FullUpload = Upload,
		Receive = Download,
		Send = Upload,
		SendMagazzinoToServerShop = UploadStoreToServer,
		StockUpload = UploadStoreToServer,
		Export = UploadAuctions,
		ExportFromRemote = DownloadOrders,
		emCompleteMailing = SendCompleteMailing,
		emSendMailing = SendNewMailing,
		emMailingConfig = SendOnlyMailingConfig
	}
}
