using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Parametry jedne vymeny (MainExchanger.UserData): nastavuje je ExchangeClientControl pred spustenim
	/// metody, vymena z nich cte adresare, konfigurace (ExportXmlDocument, ImportXmlDocument), rezim a
	/// prihlaseni k serveru, po dokonceni v nich necha pocty zaznamu a adresar stazenych dat.
	/// </summary>
	public class ExchangeUserData
	{
		#region Soubory a adresare
		/// <summary>konfigurace exportu (soubor v adresari ExchangeClient nebo uplna cesta)</summary>
		public string ExportXmlDocument;
		/// <summary>konfigurace importu (soubor v adresari ExchangeClient nebo uplna cesta)</summary>
		public string ImportXmlDocument;
		/// <summary>schema importu CSV souboru (sloupce a objekty)</summary>
		public XmlDocument ImportCSVSchema;
		/// <summary>adresar vystupu exportu (pred odeslanim na server docasny adresar)</summary>
		public string DestDir;
		public bool AppendTimeStampToDestFiles;
		public string TimeStamp;
		/// <summary>adresar, kam se rozbali data stazena ze serveru (vyplni vymena)</summary>
		public string LocalInDir;
		public string ProtocolPath;
		public string ImportFileInfoPath;
		public string ImportFileRootDir;
		public bool CreateImportFileList;
		public string CSVImportPictureFile;
		public bool CopyDownloadedXMLs;
		public string CopyDownloadedXMLsDestDir;
		public string XslInputDir;
		public string XslOutputDir;
		public string XslTransformationTemplatesDir;
		public XslTransformationList XslTransformations;
		#endregion

		#region Rezim vymeny
		public EnumExchangeMode ExchangeMode = EnumExchangeMode.OnlyChanges;
		/// <summary>EnumExchangeFile exportu</summary>
		public int ExportFileType = (int)EnumExchangeFile.XML;
		public bool FilePathWithObjectDef;
		/// <summary>EnumImportMode vynuceny pro vsechny soubory importu; zaporny = nevynucen</summary>
		public int ForcedImportType = (int)EnumImportMode.None;
		public bool InsertDisabled;
		public bool ImportFromInshop3;
		public bool InShop3Emulation;
		public string ExportType;
		public int ExportTypeNum;
		public DateTime From = DateTime.MinValue;
		public DateTime DateChanged = DateTime.MinValue;
		public string[] SelectedUIDs;
		public Quaretix.InShop.UserFilters.Filter Filter;
		public short MasterMode;
		public string MasterParams;
		public string OtherExchangeParams;
		public Hashtable ActionParams = new Hashtable();
		public TxtExportAttrs TxtExportAttribs = new TxtExportAttrs();
		public string TxtTransformAssembly;
		public string TxtTransformType;
		public SpecialImportProduct SpecialImportData;
		public int IDSelectedLanguage;
		public string LanguageCode;
		#endregion

		#region Soubory produktu
		public bool WithPictures;
		public bool ContinueOnFilesUploadError;
		public bool OnlyChangedFiles;
		public bool ResizeBigProductThumbs;
		public int MaxThumbWidth;
		public int MaxThumbHeight;
		#endregion

		#region Server a mailing
		public string ServerUser;
		public string ServerPassword;
		public bool IsExchangeEncryption;
		public byte[] ExchangeEncryptionKey;
		public bool SendNewsLetter;
		public bool WithPreview;
		public List<string> AccountGroups;
		#endregion

		/// <summary>konektor ekonomickeho systemu (import z ES, export do ES)</summary>
		public DataConnector DataConnector;

		/// <summary>pocty zpracovanych zaznamu posledni vymeny</summary>
		public RecordCountsByObjectType RecordCounts = new RecordCountsByObjectType();
	}
}
