/*
 * Connects InShop to Money Sx. The connector builds its data provider, its transformator, an XML
 * reader and writer, and a SQL provider configured from the current channel binding; the process
 * data provider itself only reports success for select and update. GetXmlReader stores the reader
 * it creates, and GetCanDeleteItem consults that reader, the ImportProduct mode and the relation
 * database to decide whether an imported product, property or level may be deleted, so deletions
 * are restricted only after a reader has been handed out. SetTransferStart gathers transfer start
 * times per entity, and WriteEntityTransferStarts persists them through DBLastTransfer, so nothing
 * is written unless the first runs before the second. MoneySxPreferenceWraper gives typed access
 * to the connector preferences, each with its own default, and is passed into the SQL provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlTypes;
using System.Data.Common;

using Quaretix.InShop.Utils;
using Quaretix.InShop.Common;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.XmlDataAccessProvider;
using Quaretix.InShop.MoneySxConnectors.Core.SQLDataAccess;
using Quaretix.InShop.MoneySxConnectors.Core;
using System.Data.SqlClient;


namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Třída implementuje konektor s Money Sx.
    /// </summary>
    public sealed class MoneySxConnector : SqlDataConnector, IContinuousDataAccessProvider
    {
		#region Konstruktor a atributy

		/// <summary>
		/// Navazující informace o plánovači.
		/// </summary>
		private string _LastTransferEntitiesName = null;

		/// <summary>
		/// Backing field of Conversion; no other member of this class reads it.
		/// </summary>
		private Mode _conversion;

		/// <summary>
		/// Datum a čas posledního provedení přenosu.
		/// </summary>
		private SqlDateTime _LastTransfer;

		/// <summary>
		/// Datum a čas aktuálního přenosu.
		/// </summary>
		private SqlDateTime _LastTransferNow;

		/// <summary>
		/// Start time of the current transfer for each entity name. SetTransferStart creates it
		/// lazily and WriteEntityTransferStarts flushes it; the first time recorded for an entity
		/// wins.
		/// </summary>
		private Dictionary<String,SqlDateTime> _entityTransferStartsTable;

		/// <summary>
		/// The reader last returned by GetXmlReader. It stays null until that call, and while it is
		/// null GetCanDeleteItem returns true for every item.
		/// </summary>
		private MoneySxXmlDocumentReader _reader;

		/// <summary>
		/// Builds the connector from a configuration file path and turns on
		/// useOrderPreferenceLastChangeDate, a base-class flag that the other constructor does not
		/// set.
		/// </summary>
		public MoneySxConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
			: base(configurationPath, relationDatabase, dataStore)
		{
            useOrderPreferenceLastChangeDate = true;
		}

		/// <summary>
		/// Builds the connector from an already loaded configuration and stores the relation
		/// database on the instance, where GetRelationDatabase, GetDbEngine and GetCanDeleteItem
		/// read it.
		/// </summary>
		public MoneySxConnector(DataConnectors.Configurations.Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
			: base(configuration, relationDatabase, dataStore)
		{
			this.relationDatabase = relationDatabase;
		}

		#endregion

		#region Vlastnosti

		[ExchangeEntityMapper]
		public Mode Conversion
		{
			get { return _conversion; }
			set { _conversion = value; }
		}

		#endregion

		#region Metody
		/// <summary>
		/// Each call creates a new provider bound to the current configuration and to the relation
		/// database from GetRelationDatabase.
		/// </summary>
		protected override DataProvider GetDataProvider()
		{
			return new MoneySxDataProvider(Configuration, GetRelationDatabase());
		}

		protected override IRelationDatabase GetRelationDatabase()
		{
			return this.relationDatabase;
		}

		/// <summary>
		/// Each call creates a new transformator and passes this connector along, so the XSL
		/// extension it registers can reach connector state.
		/// </summary>
		protected override DataConnectorTransformator GetDataTransformator()
		{
			return new MoneySxDataTransformator(Configuration, GetRelationDatabase(), this);
		}

		#region Do předků

		/// <summary>
		/// Metoda se volá před spuštěním konektoru pro import.
		/// Metoda se nevolá, pokud je při spuštění konektoru v itemsNode předán element ExchangeEntity. Řízení se předává zpět do metody Execute.
		/// </summary>
		protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
		{
			//Vyčištění zdrojového umístění.
			Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();
		}

		/// <summary>
		/// Metoda se volá před spuštěním konektoru pro Export.
		/// Metoda se nevolá, pokud je při spuštění konektoru v itemsNode předán element ExchangeEntity. Řízení se předává zpět do metody Execute.
		/// </summary>
		protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
		{
		}

		/// <summary>
		/// Decides whether the import may delete an item. It examines only two cases: a product or
		/// property under config PRODUCT or PROPERTY, and a level under config LEVEL, both with
		/// Mode 0, a reader already handed out and a current transfer entity on that reader. Every
		/// other case returns true. ConfigName is upper-cased first, so "product" and "Product"
		/// also match. The parameter Mode hides the enum type of the same name, which is why the
		/// enum values are written as DataConnectors.Mode.
		/// </summary>
		public override bool GetCanDeleteItem(BaseBusinessObject item, string ConfigName, ExchConfigItem config, int Mode)
		{
			if ((item is Product || item is InShop.BusinessLayer.Property) &&
				_reader != null &&
				(ConfigName.ToUpper() == "PRODUCT" || ConfigName.ToUpper() == "PROPERTY") &&
				Mode == 0)
			{
				if (_reader.CurrentTransferEntity != null)
				{
					// The import mode decides deletion. With the mirror modes everything may go.
					// With the other full modes an item may go only if the relation database
					// already links its UniqueID. Any other mode protects the item.
					switch (ImportProduct)
					{
						case DataConnectors.Mode.AllMirror:
						case DataConnectors.Mode.AllWithFilesMirror:
							return true;
						case DataConnectors.Mode.All:
						case DataConnectors.Mode.AllWithFiles:
							string metadataEntity = null;
							// Maps the config name to the relation-database entity name that
							// ExistsByInShopID expects.
							switch (ConfigName.ToUpper())
							{
								case "PRODUCT":
									metadataEntity = "Products";
									break;
								case "PROPERTY":
									metadataEntity = "Properties";
									break;
							}

							if (metadataEntity != null)
							{
								// The item's InShop UniqueID is the key looked up. For example, in
								// All mode a product with UniqueID "P1" under config PRODUCT may
								// be deleted only if "P1" is linked under Products.
								String UniqueID = (item as ISObjectBase).UniqueID;

								Boolean exists = relationDatabase.ExistsByInShopID(UniqueID, metadataEntity);
								return exists;
							}
							return true;
						default:
							return false;
					}
				}
			}
			else if (item is Level &&
				_reader != null &&
				ConfigName.ToUpper() == "LEVEL" &&
				Mode == 0)
			{
				if (_reader.CurrentTransferEntity != null)
				{
					// For levels, only the mirror modes protect anything, and then only the three
					// named levels. In every other mode, and for every other level, control leaves
					// the switch and reaches the final return true. Under AllMirror a level with
					// UniqueID ROOT_LEVEL is kept, while any other level may be deleted.
					switch (ImportProduct)
					{
						case DataConnectors.Mode.AllMirror:
						case DataConnectors.Mode.AllWithFilesMirror:
							String uniqueLevelID = (item as ISObjectBase).UniqueID;
							if (uniqueLevelID == "MAINCATEGORIZATION_LEVEL"
								|| uniqueLevelID == "MAINDEPARTMENT_LEVEL"
								|| uniqueLevelID == "ROOT_LEVEL")
							{
								return false;
							}
							break;
					}
				}
			}
			// Reached for items the checks above do not cover, for unprotected levels, and when
			// the reader has no current transfer entity.
			return true;
		}

		#endregion

		#region IContinuousDataAccessProvider

		/// <summary>
		/// Plain backing-field overrides; the connector keeps these values only in memory.
		/// </summary>
		public override string LastTransferEntitiesName { get => _LastTransferEntitiesName; set => _LastTransferEntitiesName = value; }

		public override SqlDateTime LastTransfer { get => _LastTransfer; set => _LastTransfer = value; }
		public override SqlDateTime LastTransferNow { get => _LastTransferNow; set => _LastTransferNow = value; }

		/// <summary>
		/// Reads an entity's stored last-transfer time through DBLastTransfer. The connector
		/// argument is passed on as given, so it need not be this instance.
		/// </summary>
		public override SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, string entityName)
		{
			return DBLastTransfer.getLastTransfer(dbManager, connector, entityName);
		}



		/// <summary>
		/// Stores a time for an entity and always keys it to this connector.
		/// </summary>
		public void setLastTransfer(DBEngine dbManager, string entityName, SqlDateTime dt)
		{
			DBLastTransfer.setLastTransfer(dbManager, this, entityName, dt);
		}


		/// <summary>
		/// Records when an entity's transfer started. A later call for the same entity is ignored,
		/// so with calls at t1 and then t2 for "Products", t1 is kept.
		/// </summary>
		public override void SetTransferStart(string entity, SqlDateTime startTime)
		{
			if(_entityTransferStartsTable == null)
				_entityTransferStartsTable = new Dictionary<string, SqlDateTime>();
			if (!_entityTransferStartsTable.ContainsKey(entity))
			{
				_entityTransferStartsTable.Add(entity, startTime);
			}

		}

		/// <summary>
		/// Saves every recorded start as that entity's last transfer and does nothing if
		/// SetTransferStart was never called. The table is not cleared afterwards, so calling this
		/// again writes the same values again.
		/// </summary>
		public void WriteEntityTransferStarts()
		{
			if (_entityTransferStartsTable == null)
				return;

			foreach (var keyText in _entityTransferStartsTable.Keys)
			{
				SqlDateTime dt = _entityTransferStartsTable[keyText];
				// GetDbEngine runs once per entity. When the relation database engine is not a
				// DBEngine it returns null, and setLastTransfer receives that null.
				setLastTransfer(GetDbEngine(), keyText, dt);
			}
		}

		#endregion

		#region IContinuousXmlDataAccessProvider

		/// <summary>
		/// Tells the caller that this connector supplies its own XML writer, the one GetXmlWriter
		/// returns.
		/// </summary>
		public bool ImplementXmlWriterElementOperations
		{
			get { return true; }
		}


		/// <summary>
		/// Returns a new writer on each call, bound to this connector.
		/// </summary>
		public IXmlInshopDocumentWriter GetXmlWriter()
		{
			return new MoneySxXmlDocumentWriter(this);
		}

		public bool ImplementXmlReaderElementOperations
		{
			get { return true; }
		}

		/// <summary>
		/// Returns a new reader on each call and replaces _reader, so GetCanDeleteItem always
		/// consults the most recent reader handed out.
		/// </summary>
		public IXmlInshopDocumentReader GetXmlReader()
		{
			_reader = new MoneySxXmlDocumentReader(this);
			return _reader;
		}

		#endregion





		/// <summary>
		/// For any other engine type the as-cast gives null instead of throwing, so callers must be
		/// ready for a null engine.
		/// </summary>
		public override DBEngine GetDbEngine()
		{
			var relDb = GetRelationDatabase();
			object inshopDbEngine = relDb.GetDBEngine(); //Návratová hodnota je object, v konektorech se kontroluje zda se jedná o DBEngine.
			return inshopDbEngine as DBEngine;
		}

		/// <summary>
		/// Satisfies the base-class signature by delegating to getSqlDataProvider, so a new
		/// provider is built on every call.
		/// </summary>
		public override SQLDataProvider GetSqlDataProvider()
		{
			return getSqlDataProvider();
		}

		/// <summary>
		/// Builds a new SQL provider from the named parameters of CurrentChannel's binding, the
		/// connector preferences, the flag and own-field mappings, and a temp folder derived from
		/// the log folder.
		/// </summary>
		public MoneySxSQLDataProvider getSqlDataProvider()
		{
			var binding = CurrentChannel.Binding;
			//Získání parametrů z konfiguračního souboru
			string SQLServerName = binding.GetParameterByName("SQLServerName").Value;
			string SQLInstanceName = binding.GetParameterByName("SQLInstanceName").Value;
			// Convert.ToBoolean accepts "True" or "False" in any letter case, returns false for a
			// null string and throws FormatException for any other text.
			bool SQLAuthorization = Convert.ToBoolean(binding.GetParameterByName("SQLAuthorization").Value);
			string SQLID = binding.GetParameterByName("SQLID").Value;
			string SQLPassword = binding.GetParameterByName("SQLPassword").Value;
			string SQLDB = binding.GetParameterByName("SQLDB").Value;

			// Wraps the configuration preferences in the typed Money Sx wrapper that the SQL
			// provider reads.
			MoneySxPreferenceWraper prefWrap = new MoneySxPreferenceWraper(Configuration.PreferenceWraper);

			List<Mapping> FlagsTypesMapping = Configuration.FlagsTypesMapping;
			List<Mapping> OwnFieldsMapping = Configuration.OwnFieldsMapping;

			//Dočasná složka
			string TempFolder = Path.GetDirectoryName(Configuration.LogService.Folder);
			// Steps one directory above the log folder. For example, a log folder of
			// C:\App\Logs\Connector\ gives C:\App\Logs\Connector from GetDirectoryName, then
			// C:\App\Logs here, and C:\App\Logs\Temp after Combine. A path with no directory separator
			// makes Substring throw, because LastIndexOf returns -1.
			TempFolder = TempFolder.Substring(0, TempFolder.LastIndexOf(Path.DirectorySeparatorChar));
			TempFolder = Path.Combine(TempFolder, "Temp");

			// If the Temp folder cannot be created, the exception is swallowed and an empty path
			// is handed to the provider, so this method does not fail here.
			if (!Directory.Exists(TempFolder))
			{
				try
				{
					Directory.CreateDirectory(TempFolder);
				}
				catch
				{
					TempFolder = string.Empty;
				}
			}

			// The server is given as "server\instance", or alone for an empty instance name.
			// The flag is inverted: SQLAuthorization true means the provider is not
			// asked for integrated security, so SQLID and SQLPassword apply.
			MoneySxSQLDataProvider sqlDataProvider = new MoneySxSQLDataProvider(SQLDB, String.IsNullOrEmpty(SQLInstanceName) ? SQLServerName : SQLServerName + "\\" + SQLInstanceName, !SQLAuthorization, SQLPassword, SQLID, prefWrap, FlagsTypesMapping, OwnFieldsMapping, TempFolder);
			// eShopGUID and eShopDbName are set after construction. eShopDbName reads the same
			// SQLDB parameter that already named the database above.
			string eshopGUID = binding.GetParameterByName("eShopGUID").Value;
			sqlDataProvider.eShopGUID = eshopGUID;
			string eshopDbName = binding.GetParameterByName("SQLDB").Value;
			sqlDataProvider.eShopDbName = eshopDbName;
			return sqlDataProvider;
		}




		#endregion

    }



	/// <summary>
	/// Třída implementuje poskytovatel dat od Money Sx.
	/// </summary>
	internal class MoneySxDataProvider : ProcessDataProvider
	{
		/// <summary>
		/// Passes the configuration and relation database straight to ProcessDataProvider.
		/// </summary>
		public MoneySxDataProvider(DataConnectors.Configurations.Configuration configuration, IRelationDatabase relationDatabase)
			: base(configuration, relationDatabase) { }



		#region Metody

		/// <summary>
		/// Data is read directly through SQL, so select and update only report Success. Completion
		/// events still have to be raised so the base flow continues.
		/// </summary>
		public override void Select(DataConnectors.DataExchangeLayer.Channel channel)
		{
			//Po select se nic nestahuje a ani nenutí. Pouze se deklaruje že je připraveno
			States state = States.Success;

			OnSelectCompleted(new EventArgs<States>(state));
		}

		public override void Update(DataConnectors.DataExchangeLayer.Channel channel)
		{
			//Zde se nic nenahrává, pouze se deklaruje připraveno
			States state = States.Success;
			OnUpdateCompleted(new EventArgs<States>(state));
		}

		/// <summary>
		/// The base flow asks this for the select outcome; it returns Success whatever the channel
		/// holds.
		/// </summary>
		protected override States AnalyzeSelectResult(DataConnectors.DataExchangeLayer.Channel channel)
		{
			//Zde nemůže dojít k chybě
			return States.Success;
		}

		/// <summary>
		/// Like AnalyzeSelectResult, it reports Success for every channel.
		/// </summary>
		protected override States AnalyzeUpdateResult(DataConnectors.DataExchangeLayer.Channel channel)
		{
			//nemůže se nastat chyba

			States state;

			state = States.Success;

			return state;
		}

		/// <summary>
		/// Every check passes, for any method and any file list, including an empty one.
		/// </summary>
		protected override bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files)
		{
			return true;
		}



		#endregion

	}



	/// <summary>
	/// Třída implementující poskytování transformačních operací Money Sx.
	/// </summary>
	internal class MoneySxDataTransformator : DataConnectorTransformator
	{

		/// <summary>
		/// Registers the Money Sx XSL extension with access to the configuration, the relation
		/// database and the connector, and sets ConnectorTypeName from typeof, which gives
		/// "MoneySxConnector".
		/// </summary>
		public MoneySxDataTransformator(DataConnectors.Configurations.Configuration configuration, IRelationDatabase relationDatabase, MoneySxConnector connector)
			: base(configuration, relationDatabase)
		{
			XslExtensions.Add(new XslExtensionItem(new MoneySxXslExtension(configuration, relationDatabase, connector)));
			ConnectorTypeName = typeof(MoneySxConnector).Name;
		}



		#region Metody

		protected override string GetSourceDataFile(string path, string file)
		{
			throw new NotImplementedException("The method or operation is not implemented.");
		}

		#endregion

	}





	/// <summary>
	/// Each property reads one named preference and its setter saves it under the same name.
	/// Boolean, integer, double and date getters fall back to the default written in code when the
	/// preference is missing. String getters supply no default and return the Value of whatever
	/// GetSavePreference yields.
	/// </summary>
	public class MoneySxPreferenceWraper : PreferenceWraper
	{
		/// <summary>
		/// Builds the wrapper over a raw list of preferences.
		/// </summary>
		public MoneySxPreferenceWraper(List<Preference> preferenceCollection) : base(preferenceCollection) { }

		/// <summary>
		/// Builds the wrapper from an existing wrapper; the connector uses this form with
		/// Configuration.PreferenceWraper.
		/// </summary>
		public MoneySxPreferenceWraper(PreferenceWraper wrapper) : base(wrapper) { }

		public bool IgnoreCheckPricelistMapping
		{
			get
			{
				return GetAsBoolean("IgnoreCheckPricelistMapping", false);
			}

			set
			{
				SavePreference("IgnoreCheckPricelistMapping", value);
			}
		}

		public bool ImportCategoryImg
		{
			get
			{
				return GetAsBoolean("ImportCategoryImg", false);
			}

			set
			{
				SavePreference("ImportCategoryImg", value);
			}
		}


		public bool ImportProductImg
		{
			get
			{
				return GetAsBoolean("ImportProductImg", false);
			}
			set
			{
				SavePreference("ImportProductImg", value);
			}
		}

		public bool ImportProductImgDB
		{
			get
			{
				return GetAsBoolean("ImportProductImgDB", false);
			}

			set
			{
				SavePreference("ImportProductImgDB", value);
			}
		}

		public bool ImportProductAttachmentDB
		{
			get
			{
				return GetAsBoolean("ImportProductAttachmentDB", false);
			}

			set
			{
				SavePreference("ImportProductAttachmentDB", value);
			}
		}

		/// <summary>
		/// Unlike the other image flags above, this one defaults to true when the preference is
		/// missing.
		/// </summary>
		public bool PrioritizeImageFromDB
		{
			get
			{
				return GetAsBoolean("PrioritizeImageFromDB", true);
			}

			set
			{
				SavePreference("PrioritizeImageFromDB", value);
			}
		}

		/// <summary>
		/// When the preference is missing the value is int.MaxValue, the largest int.
		/// </summary>
		public int SizeByteDBArrayToTempFile
		{
			get
			{
				return GetAsInteger("SizeByteDBArrayToTempFile", int.MaxValue);
			}

			set
			{
				SavePreference("SizeByteDBArrayToTempFile", value);
			}
		}



		/// <summary>
		/// Both product-type preferences default to 1 when missing.
		/// </summary>
		public int ProductTypeForMoneySet
		{
			get
			{
				return GetAsInteger("ProductTypeForMoneySet", 1);
			}

			set
			{
				SavePreference("ProductTypeForMoneySet", value);
			}
		}


		public int ProductTypeForMoneyProduct
		{
			get
			{
				return GetAsInteger("ProductTypeForMoneyProduct", 1);
			}

			set
			{
				SavePreference("ProductTypeForMoneyProduct", value);
			}
		}



		/// <summary>
		/// Read as a double and defaults to 0.0 when missing.
		/// </summary>
		public double DefaultDeliveryTime
		{
			get
			{
				return GetAsDouble("DefaultDeliveryTime", 0.0);
			}
			set
			{
				SavePreference("DefaultDeliveryTime", value);
			}
		}


		/// <summary>
		/// Each UseAdrKey flag defaults to true and pairs with the string key after it; the flag
		/// and its key are stored as two separate preferences.
		/// </summary>
		public bool UseAdrKeyCustomer
		{
			get
			{
				return GetAsBoolean("UseAdrKeyCustomer", true);
			}
			set
			{
				SavePreference("UseAdrKeyCustomer", value);
			}
		}
		public string AdrKeyCustomer
		{
			get
			{
				return GetSavePreference("AdrKeyCustomer").Value;
			}
			set
			{
				SavePreference("AdrKeyCustomer", value);
			}
		}

		public bool UseAdrKeySendNews
		{
			get
			{
				return GetAsBoolean("UseAdrKeySendNews", true);
			}
			set
			{
				SavePreference("UseAdrKeySendNews", value);
			}
		}
		public string AdrKeySendNews
		{
			get
			{
				return GetSavePreference("AdrKeySendNews").Value;
			}
			set
			{
				SavePreference("AdrKeySendNews", value);
			}
		}

		public bool ImportInvoiceWithCustomer
		{
			get
			{
				return GetAsBoolean("ImportInvoiceWithCustomer", false);
			}
			set
			{
				SavePreference("ImportInvoiceWithCustomer", value);
			}
		}
		public bool OrderCustomerAsFirm
		{
			get
			{
				return GetAsBoolean("OrderCustomerAsFirm", false);
			}
			set
			{
				SavePreference("OrderCustomerAsFirm", value);
			}
		}
		/// <summary>
		/// Defaults to true, unlike the other order flags beside it, which default to false.
		/// </summary>
		public bool OrderCurrencyToDefaultCurrency
		{
			get
			{
				return GetAsBoolean("OrderCurrencyToDefaultCurrency", true);
			}
			set
			{
				SavePreference("OrderCurrencyToDefaultCurrency", value);
			}
		}

		/// <summary>
		/// From here on each Use flag defaults to false and is followed by its string counterpart,
		/// stored under its own name.
		/// </summary>
		public bool UseKatKeyRoot
		{
			get
			{
				return GetAsBoolean("UseKatKeyRoot", false); 
			}
			set
			{
				SavePreference("UseKatKeyRoot", value);
			}
		}
		public string KatKeyRoot
		{
			get
			{
				return GetSavePreference("KatKeyRoot").Value;
			}
			set
			{
				SavePreference("KatKeyRoot", value);
			}
		}

		public bool UseProductKeyElectornic
		{
			get
			{
				return GetAsBoolean("UseProductKeyElectornic", false); 
			}
			set
			{
				SavePreference("UseProductKeyElectornic", value);
			}
		}
		public string ProductKeyElectornic
		{
			get
			{
				return GetSavePreference("ProductKeyElectornic").Value;
			}
			set
			{
				SavePreference("ProductKeyElectornic", value);
			}
		}

		public bool UseProductKeyService
		{
			get
			{
				return GetAsBoolean("UseProductKeyService", false); 
			}
			set
			{
				SavePreference("UseProductKeyService", value);
			}
		}
		public string ProductKeyService
		{
			get
			{
				return GetSavePreference("ProductKeyService").Value;
			}
			set
			{
				SavePreference("ProductKeyService", value);
			}
		}


		public bool UseProductKeySeconhand
		{
			get
			{
				return GetAsBoolean("UseProductKeySeconhand", false); 
			}
			set
			{
				SavePreference("UseProductKeySeconhand", value);
			}
		}
		public string ProductKeySeconhand
		{
			get
			{
				return GetSavePreference("ProductKeySeconhand").Value;
			}
			set
			{
				SavePreference("ProductKeySeconhand", value);
			}
		}


		public bool UseProductKeyReconditioned
		{
			get
			{
				return GetAsBoolean("UseProductKeyReconditioned", false); 
			}
			set
			{
				SavePreference("UseProductKeyReconditioned", value);
			}
		}
		public string ProductKeyReconditioned
		{
			get
			{
				return GetSavePreference("ProductKeyReconditioned").Value;
			}
			set
			{
				SavePreference("ProductKeyReconditioned", value);
			}
		}


		public bool UseProductKeyDamaged
		{
			get
			{
				return GetAsBoolean("UseProductKeyDamaged", false); 
			}
			set
			{
				SavePreference("UseProductKeyDamaged", value);
			}
		}
		public string ProductKeyDamaged
		{
			get
			{
				return GetSavePreference("ProductKeyDamaged").Value;
			}
			set
			{
				SavePreference("ProductKeyDamaged", value);
			}
		}


		public bool UseMapSizeToPropertyHeight
		{
			get
			{
				return GetAsBoolean("UseMapSizeToPropertyHeight", false); 
			}
			set
			{
				SavePreference("UseMapSizeToPropertyHeight", value);
			}
		}
		public string MapSizeToPropertyHeight
		{
			get
			{
				return GetSavePreference("MapSizeToPropertyHeight").Value;
			}
			set
			{
				SavePreference("MapSizeToPropertyHeight", value);
			}
		}


		public bool UseMapSizeToPropertyWidth
		{
			get
			{
				return GetAsBoolean("UseMapSizeToPropertyWidth", false); 
			}
			set
			{
				SavePreference("UseMapSizeToPropertyWidth", value);
			}
		}
		public string MapSizeToPropertyWidth
		{
			get
			{
				return GetSavePreference("MapSizeToPropertyWidth").Value;
			}
			set
			{
				SavePreference("MapSizeToPropertyWidth", value);
			}
		}


		public bool UseMapSizeToPropertyLength
		{
			get
			{
				return GetAsBoolean("UseMapSizeToPropertyLength", false); 
			}
			set
			{
				SavePreference("UseMapSizeToPropertyLength", value);
			}
		}
		public string MapSizeToPropertyLength
		{
			get
			{
				return GetSavePreference("MapSizeToPropertyLength").Value;
			}
			set
			{
				SavePreference("MapSizeToPropertyLength", value);
			}
		}


		public bool UseMapSizeToPropertyWeight
		{
			get
			{
				return GetAsBoolean("UseMapSizeToPropertyWeight", false); 
			}
			set
			{
				SavePreference("UseMapSizeToPropertyWeight", value);
			}
		}
		public string MapSizeToPropertyWeight
		{
			get
			{
				return GetSavePreference("MapSizeToPropertyWeight").Value;
			}
			set
			{
				SavePreference("MapSizeToPropertyWeight", value);
			}
		}


		/// <summary>
		/// The three coupling flags default to true when missing.
		/// </summary>
		public bool AlternativaIsCoupled
		{
			get
			{
				return GetAsBoolean("AlternativaIsCoupled", true);
			}
			set
			{
				SavePreference("AlternativaIsCoupled", value);
			}
		}

		public bool DoplnekIsCoupled
		{
			get
			{
				return GetAsBoolean("DoplnekIsCoupled", true);
			}
			set
			{
				SavePreference("DoplnekIsCoupled", value);
			}
		}


		public bool NahradaIsCoupled
		{
			get
			{
				return GetAsBoolean("NahradaIsCoupled", true);
			}
			set
			{
				SavePreference("NahradaIsCoupled", value);
			}
		}



		/// <summary>
		/// The six Key properties below come in Alt, Dopl and Nahr pairs, one Coupled and one
		/// Component key each, and have no default in code.
		/// </summary>
		public string KeyAltCoupled
		{
			get
			{
				return GetSavePreference("KeyAltCoupled").Value;
			}
			set
			{
				SavePreference("KeyAltCoupled", value);
			}
		}

		public string KeyAltComponent
		{
			get
			{
				return GetSavePreference("KeyAltComponent").Value;
			}
			set
			{
				SavePreference("KeyAltComponent", value);
			}
		}

		public string KeyDoplCoupled
		{
			get
			{
				return GetSavePreference("KeyDoplCoupled").Value;
			}
			set
			{
				SavePreference("KeyDoplCoupled", value);
			}
		}

		public string KeyDoplComponent
		{
			get
			{
				return GetSavePreference("KeyDoplComponent").Value;
			}
			set
			{
				SavePreference("KeyDoplComponent", value);
			}
		}


		public string KeyNahrCoupled
		{
			get
			{
				return GetSavePreference("KeyNahrCoupled").Value;
			}
			set
			{
				SavePreference("KeyNahrCoupled", value);
			}
		}

		public string KeyNahrComponent
		{
			get
			{
				return GetSavePreference("KeyNahrComponent").Value;
			}
			set
			{
				SavePreference("KeyNahrComponent", value);
			}
		}




		/// <summary>
		/// These three flags default to false and are stored apart from the coupling flags above.
		/// </summary>
		public bool UseAltProductAsComponent
		{
			get
			{
				return GetAsBoolean("UseAltProductAsComponent", false); 
			}
			set
			{
				SavePreference("UseAltProductAsComponent", value);
			}
		}

		public bool UseDoplProductAsComponent
		{
			get
			{
				return GetAsBoolean("UseDoplProductAsComponent", false); 
			}
			set
			{
				SavePreference("UseDoplProductAsComponent", value);
			}
		}

		public bool UseNahrProductAsComponent
		{
			get
			{
				return GetAsBoolean("UseNahrProductAsComponent", false); 
			}
			set
			{
				SavePreference("UseNahrProductAsComponent", value);
			}
		}


		/// <summary>
		/// The Map properties below hold plain text with no default in code and no check on their
		/// value.
		/// </summary>
		public string MapCatalogueNumber
		{
			get
			{
				return GetSavePreference("MapCatalogueNumber").Value;
			}
			set
			{
				SavePreference("MapCatalogueNumber", value);
			}
		}



		public string MapEAN
		{
			get
			{
				return GetSavePreference("MapEAN").Value;
			}
			set
			{
				SavePreference("MapEAN", value);
			}
		}


		public string MapISBN
		{
			get
			{
				return GetSavePreference("MapISBN").Value;
			}
			set
			{
				SavePreference("MapISBN", value);
			}
		}


		public string MapProductName
		{
			get
			{
				return GetSavePreference("MapProductName").Value;
			}
			set
			{
				SavePreference("MapProductName", value);
			}
		}



		public string MapProductDescription
		{
			get
			{
				return GetSavePreference("MapProductDescription").Value;
			}
			set
			{
				SavePreference("MapProductDescription", value);
			}
		}


		public string MapProductEnhancedDescription
		{
			get
			{
				return GetSavePreference("MapProductEnhancedDescription").Value;
			}
			set
			{
				SavePreference("MapProductEnhancedDescription", value);
			}
		}


		public string CustomerGroup
		{
			get
			{
				return GetSavePreference("CustomerGroup").Value;
			}
			set
			{
				SavePreference("CustomerGroup", value);
			}
		}


		public bool ExportNotRegCustomerToES
		{
			get
			{
				return GetAsBoolean("ExportNotRegCustomerToES", false); 
			}
			set
			{
				SavePreference("ExportNotRegCustomerToES", value);
			}
		}

		public bool IsCustomerGroupViewIncluded
		{
			get
			{
				return GetAsBoolean("IsCustomerGroupViewIncluded", false); 
			}
			set
			{
				SavePreference("IsCustomerGroupViewIncluded", value);
			}
		}

		/// <summary>
		/// Defaults to false when the preference is missing.
		/// </summary>
		public bool UsingPlusConnector
		{
			get
			{
				return GetAsBoolean("UsingPlusConnector", false);
			}
			set
			{
				SavePreference("UsingPlusConnector", value);
			}
		}




		/// <summary>
		/// The three CreateDateTimeLimit preferences are stored apart: an on/off flag, an operator
		/// held as text, and the limit itself.
		/// </summary>
		public bool UsingCreateDateTimeLimit
		{
			get
			{
				return GetAsBoolean("UsingCreateDateTimeLimit", false);
			}
			set
			{
				SavePreference("UsingCreateDateTimeLimit", value);
			}
		}

	
		/// <summary>
		/// The operator is returned exactly as stored; nothing here checks its value.
		/// </summary>
		public string CreateDateTimeLimitOperator
		{
			get
			{
				return GetSavePreference("CreateDateTimeLimitOperator").Value;
			}
			set
			{
				SavePreference("CreateDateTimeLimitOperator", value);
			}
		}




		/// <summary>
		/// Read as a DateTime and defaults to DateTime.MinValue when the preference is missing.
		/// </summary>
		public DateTime CreateDateTimeLimit
		{
			get
			{
				return GetAsDateTime("CreateDateTimeLimit", DateTime.MinValue);
			}
			set
			{
				SavePreference("CreateDateTimeLimit", value);
			}
		}
	}
}
