using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vstupni bod business vrstvy: databaze (DBEngineMod), konfigurace objektu a kolekci (Config,
	/// nactena z ConfigTable["ConfigPath"]), cache, log, prihlaseni uctu, jazyky, meny a serverove
	/// hodnoty SVR_Garbage.
	/// </summary>
	public partial class BusinessCore
	{
		/// <summary>
		/// Rezim skladu pri vymene dat (MasterMode vymeny): samostatny sklad, nebo hlavni sklad, ze ktereho
		/// data prebiraji dalsi sklady.
		/// </summary>
		public enum EnumMasterMode : short
		{
			Standalone = 0,
			Master = 1
		}

		#region Variables

		private DBEngine _DBEngine;
		private LogObject _LogObject;
		private CacheManager _Cache;
		private Hashtable _ConfigTable;
		private BusinessLayerConfig _Config;
		private Session _UserSession = null;

		private static readonly Dictionary<string, Type> _TypesByConfig = new Dictionary<string, Type>();

		#endregion

		#region Constructors

		/// <summary>
		/// ConfigTable["ConfigPath"] je adresar s konfiguracemi businessobject_cfg.xml,
		/// businesscollections_cfg.xml, sqlquery_cfg.xml a constraint_cfg.xml.
		/// </summary>
		public BusinessCore(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, Hashtable ConfigTable)
			: this(dbEngine, logObject, cacheManager, ConfigTable, new BusinessLayerConfig(Convert.ToString(ConfigTable["ConfigPath"])))
		{
		}

		/// <summary>
		/// S jiz nactenou konfiguraci (obchod ji sdili mezi pozadavky).
		/// </summary>
		public BusinessCore(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, Hashtable ConfigTable, BusinessLayerConfig Config)
		{
			_DBEngine = dbEngine;
			_LogObject = logObject;
			_Cache = cacheManager;
			_ConfigTable = ConfigTable;
			_Config = Config;
		}

		#endregion

		#region Core services

		public DBEngine DBEngineMod
		{
			get { return _DBEngine; }
		}

		public LogObject LogModule
		{
			get { return _LogObject; }
		}

		public CacheManager Cache
		{
			get { return _Cache; }
			set { _Cache = value; }
		}

		public BusinessLayerConfig Config
		{
			get { return _Config; }
		}

		/// <summary>
		/// Nastaveni, se kterymi byl BusinessCore vytvoren (ConfigPath); klon ho vytvori znovu z nich.
		/// </summary>
		public Hashtable ConfigTable
		{
			get { return _ConfigTable; }
		}

		public IInShopCryptoProvider CryptoProvider { get; set; }

		public IGetFileRemover FileRemovers { get; set; }

		/// <summary>
		/// Heslo klice osobnich udaju; drzi ho DBEngine, ktery s nim otevira sifrovaci klic.
		/// </summary>
		public string PersonalDataKeyPassword
		{
			get { return _DBEngine.PersonalDataKeyPassword; }
			set { _DBEngine.PersonalDataKeyPassword = value; }
		}

		/// <summary>
		/// Zapomene heslo klice osobnich udaju (napr. vygenerovane heslo, ktere SQL Server odmitl), aby se
		/// mohlo vytvorit nove.
		/// </summary>
		public void ResetPersonalDataKeyPassword()
		{
			PersonalDataKeyPassword = null;
		}

		/// <summary>
		/// Verze konfiguracnich souboru musi souhlasit s verzi programu (major.minor.build), jinak
		/// EConfigVersionMismatch.
		/// </summary>
		public void CheckConfigVersion(Version version)
		{
			_Config.CheckVersion(version);
		}

		/// <summary>
		/// Typ polozky podle konfigurace (plne jmeno a assembly); nenalezeny typ vyvola
		/// ETypeByConfigNotFoundInAssembly.
		/// </summary>
		public Type GetTypeByConfig(string typeName, string assemblyName)
		{
			string key = typeName + ", " + assemblyName;
			lock (_TypesByConfig)
			{
				Type type;
				if (_TypesByConfig.TryGetValue(key, out type))
					return type;
				if (!string.IsNullOrEmpty(assemblyName))
					type = Type.GetType(key, false, true);
				if (type == null)
					foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
						if ((type = assembly.GetType(typeName, false, true)) != null)
							break;
				if (type == null)
					throw new ETypeByConfigNotFoundInAssembly(string.Format("Type {0} not found in {1}", typeName, assemblyName));
				_TypesByConfig.Add(key, type);
				return type;
			}
		}

		/// <summary>
		/// Typy ISObjectu podle cisla: katalog (ISObjectTypeEnum), jazyk (11, jak ho hleda vymena dat) a anketa (6010).
		/// </summary>
		private static readonly ISObjectType[] _ISObjectTypes =
		{
			new ISObjectType((int)ISObjectTypeEnum.ISObjectTypeProduct, "Product"),
			new ISObjectType((int)ISObjectTypeEnum.iotLevel, "Level"),
			new ISObjectType((int)ISObjectTypeEnum.iotProperty, "Property"),
			new ISObjectType((int)ISObjectTypeEnum.iotManufacturer, "Manufacturer"),
			new ISObjectType(11, "Language"),
			new ISObjectType(6010, "Enquiry")
		};

		/// <summary>
		/// Typ ISObjectu podle cisla; null pro nezname cislo.
		/// </summary>
		public ISObjectType GetISObjectType(int IDISObjectType)
		{
			return Array.Find(_ISObjectTypes, t => t.ID == IDISObjectType);
		}

		/// <summary>
		/// Objekt daneho typu, jehoz ISObject ma externi ID (ExternalID); null, neni-li.
		/// </summary>
		public ISObjectBase GetISObjectByExternalID(ISObjectType ObjectType, string ExternalID)
		{
			BusinessObjectConfig config = _Config.BusinessObjects[ObjectType.ConfigName] as BusinessObjectConfig;
			MappedColumn isObject = config.MappedColumns.Find(c => string.Equals(c.Property, "IDISObject", StringComparison.OrdinalIgnoreCase));
			object id = _DBEngine.ExecuteScalar("", CommandType.Text, "SELECT t.[" + config.GetIdentityName() + "] FROM [" + config.SqlTable + "] t JOIN ISObject o ON o.intIDISObject = t.[" + isObject.Name + "] WHERE o.strExternalID = @strExternalID",
				new SqlParameter("@strExternalID", ExternalID));
			if (id == null || id is DBNull)
				return null;
			return (ISObjectBase)Activator.CreateInstance(GetTypeByConfig(config.ItemType, config.Assembly), this, Convert.ToInt32(id));
		}

		/// <summary>
		/// Typ polozek cache s vysledky kolekci objektu daneho jmena.
		/// </summary>
		public static string GetCollectionCacheType(string objectName)
		{
			return CacheObjectTypes.BsCollection + objectName.ToUpper();
		}

		/// <summary>
		/// Po kazdem zapisu objektu do databaze (pridani, zmena, smazani).
		/// </summary>
		public event ISObjectBase.AfterSaveHandler AfterChangeObject;

		internal void RaiseAfterChangeObject(int key, EnumSaveState actionState, Type type, int? parentID)
		{
			if (AfterChangeObject != null)
				AfterChangeObject(key, actionState, type, parentID);
		}

		/// <summary>
		/// Po ulozeni objektu zahodi vysledky kolekci jeho typu z cache.
		/// </summary>
		public void InvalidateCollections(string objectName)
		{
			if (_Cache != null && _Cache.Enabled)
				_Cache.RemoveAllByObjectType(GetCollectionCacheType(objectName));
		}

		#endregion

		#region Logging

		public bool WriteMessage(string Message, int Priority, LogRequestType RequestType)
		{
			if (_LogObject == null)
				return false;
			return _LogObject.WriteMessage(new MessageLogRequest(Priority, Message, RequestType));
		}

		/// <summary>
		/// Zapise chybu do databaze (sp_write_log_error); kdyz to nejde, alespon do logu.
		/// </summary>
		public void LogError(string Message, int Severity, int IDModule, int IDAccount, string Action)
		{
			try
			{
				_DBEngine.ExecuteNonQuery("sp_write_log_error", CommandType.StoredProcedure, "sp_write_log_error",
					new SqlParameter("@intSeverity", Severity),
					new SqlParameter("@intIDModule", IDModule),
					new SqlParameter("@intIDAccount", IDAccount),
					new SqlParameter("@strAction", Action),
					new SqlParameter("@strError", Message));
			}
			catch (Exception ex)
			{
				WriteMessage(string.Format("ERROR in module: {0}, action: {1} - {2} ({3})", IDModule, Action, Message, ex.Message), Severity, LogRequestType.Error);
			}
		}

		#endregion

		#region Server garbage

		// Serverove hodnoty: tabulka SVR_Garbage (strKey, strValue), hodnoty jako text
		// (datum ve formatu "o", cisla invariantne).
		private const string SVRGARBAGE_READ = "SELECT strValue FROM SVR_Garbage WHERE strKey = @strKey";
		private const string SVRGARBAGE_UPDATE = "UPDATE SVR_Garbage SET strValue = @strValue WHERE strKey = @strKey";
		private const string SVRGARBAGE_INSERT = "INSERT INTO SVR_Garbage (strKey, strValue) VALUES (@strKey, @strValue)";

		private static string ToGarbageValue(object value)
		{
			if (value == null)
				return null;
			if (value is DateTime)
				return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			if (value is TimeSpan)
				return ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static DateTime ParseGarbageDate(string value, DateTime defValue)
		{
			DateTime result;
			if (string.IsNullOrEmpty(value))
				return defValue;
			if (DateTime.TryParseExact(value, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
				return result;
			if (DateTime.TryParse(value, out result))
				return result;
			return defValue;
		}

		private static int ParseGarbageInt(string value, int defValue)
		{
			int result;
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defValue;
		}

		/// <summary>
		/// Text hodnoty klice, null kdyz klic neexistuje.
		/// </summary>
		public static string readSVRGarbage(DBEngine dbEngine, string key)
		{
			object value = dbEngine.ExecuteScalar(CommandType.Text, SVRGARBAGE_READ, new SqlParameter("@strKey", key));
			return value == null || value is DBNull ? null : value.ToString();
		}

		public static async Task<string> readSVRGarbageAsync(DBEngine dbEngine, string key)
		{
			object value = await dbEngine.ExecuteScalarAsync(CommandType.Text, SVRGARBAGE_READ, new SqlParameter("@strKey", key));
			return value == null || value is DBNull ? null : value.ToString();
		}

		public static DateTime readSVRGarbageDate(DBEngine dbEngine, string key, DateTime defValue)
		{
			return ParseGarbageDate(readSVRGarbage(dbEngine, key), defValue);
		}

		public static async Task<DateTime> readSVRGarbageDateAsync(DBEngine dbEngine, string key, DateTime defValue)
		{
			return ParseGarbageDate(await readSVRGarbageAsync(dbEngine, key), defValue);
		}

		public string readSVRGarbage(string key)
		{
			return readSVRGarbage(_DBEngine, key);
		}

		public Task<string> readSVRGarbageAsync(string key)
		{
			return readSVRGarbageAsync(_DBEngine, key);
		}

		public DateTime readSVRGarbageDate(string key, DateTime defValue)
		{
			return readSVRGarbageDate(_DBEngine, key, defValue);
		}

		public Task<DateTime> readSVRGarbageDateAsync(string key, DateTime defValue)
		{
			return readSVRGarbageDateAsync(_DBEngine, key, defValue);
		}

		public int readSVRGarbageInt(string key, int defValue)
		{
			return ParseGarbageInt(readSVRGarbage(key), defValue);
		}

		public async Task<int> readSVRGarbageIntAsync(string key, int defValue)
		{
			return ParseGarbageInt(await readSVRGarbageAsync(key), defValue);
		}

		/// <summary>
		/// True/False nebo 1/0; jiny text dava defValue.
		/// </summary>
		public bool readSVRGarbageBool(string key, bool defValue)
		{
			string value = readSVRGarbage(key);
			bool result;
			if (bool.TryParse(value, out result))
				return result;
			if (value == "1" || value == "0")
				return value == "1";
			return defValue;
		}

		public TimeSpan readSVRGarbageTime(string key, TimeSpan defValue)
		{
			TimeSpan result;
			return TimeSpan.TryParse(readSVRGarbage(key), CultureInfo.InvariantCulture, out result) ? result : defValue;
		}

		/// <summary>
		/// Zapise hodnotu klice (prepise existujici).
		/// </summary>
		public void writeSVRGarbage(string key, object value)
		{
			SqlParameter[] parameters = GarbageParameters(key, value);
			if (_DBEngine.ExecuteNonQuery(CommandType.Text, SVRGARBAGE_UPDATE, parameters) == 0)
				_DBEngine.ExecuteNonQuery(CommandType.Text, SVRGARBAGE_INSERT, GarbageParameters(key, value));
		}

		public async Task writeSVRGarbageAsync(string key, object value)
		{
			if (await _DBEngine.ExecuteNonQueryAsync(CommandType.Text, SVRGARBAGE_UPDATE, GarbageParameters(key, value)) == 0)
				await _DBEngine.ExecuteNonQueryAsync(CommandType.Text, SVRGARBAGE_INSERT, GarbageParameters(key, value));
		}

		private static SqlParameter[] GarbageParameters(string key, object value)
		{
			string text = ToGarbageValue(value);
			return new SqlParameter[] {
				new SqlParameter("@strKey", key),
				new SqlParameter("@strValue", SqlDbType.NVarChar) { Value = text != null ? (object)text : DBNull.Value } };
		}

		#endregion

		#region Login and session

		/// <summary>
		/// Session prihlaseneho uctu, null pred prihlasenim.
		/// </summary>
		public Session UserSession
		{
			get { return _UserSession; }
		}

		/// <summary>
		/// Prihlaseni jmenem a heslem: EAccountNotFound, EInvalidPassword, EDisabledAccount (po
		/// spravnem hesle), EUserAlreadyLogin kdyz je ucet v tomto BusinessCore jiz prihlasen.
		/// </summary>
		public Session Login(string Username, string Password)
		{
			Account account = GetAccount(Username);
			if (!account.CheckPassword(Password))
				throw new EInvalidPassword(Username);
			if (account.Disabled)
				throw new EDisabledAccount(Username);
			return Login(account);
		}

		/// <summary>
		/// Prihlaseni jiz overeneho uctu (klon infrastruktury, prihlaseni za jiny ucet).
		/// </summary>
		public Session Login(Account UserAccount)
		{
			if (_UserSession != null && _UserSession.IDAccount == UserAccount.IDAccount)
				throw new EUserAlreadyLogin(UserAccount.Username);
			Session session = new Session(this, UserAccount);
			session.Save();
			_UserSession = session;
			return session;
		}

		/// <summary>
		/// Ukonci session (zaznam se smaze).
		/// </summary>
		public void LogOut()
		{
			if (_UserSession != null)
			{
				_UserSession.SignedAsDeleted();
				_UserSession.Save();
				_UserSession = null;
			}
		}

		/// <summary>
		/// Zaregistruje prihlasenou session pro zaznamy do databaze: log (LogObject) je dale pripisuje jejimu uctu.
		/// </summary>
		public void RegisterDBSessionContext()
		{
			if (_UserSession != null && _LogObject != null)
				_LogObject.UserID = _UserSession.IDAccount;
		}

		/// <summary>
		/// Ma prihlaseny ucet pravo na nekterou z funkci (napr. MANAGER.SETTING)? Prava jsou v
		/// tabulce AccountRight, pridelena primo uctu nebo jeho pristupove skupine; jmena funkci se
		/// porovnavaji bez ohledu na velikost pismen. Bez prihlaseni nebo funkci false.
		/// </summary>
		public bool UserHasRightToAnyOfFunctionsExecute(string[] functions)
		{
			if (_UserSession == null || functions == null || functions.Length == 0)
				return false;
			Account account = _UserSession.UserAccount;
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@intIDAccount", account.IDAccount));
			parameters.Add(new SqlParameter("@intIDAccountGroup", SqlDbType.Int) { Value = account.AccessGroup != null ? (object)account.AccessGroup.IDAccountGroup : DBNull.Value });
			string[] names = new string[functions.Length];
			for (int i = 0; i < functions.Length; i++)
			{
				names[i] = "@strFunction" + i;
				parameters.Add(new SqlParameter(names[i], (functions[i] ?? string.Empty).Trim().ToUpperInvariant()));
			}
			string sql = "SELECT COUNT(*) FROM AccountRight WHERE (intIDAccount = @intIDAccount OR intIDAccountGroup = @intIDAccountGroup)"
				+ " AND UPPER(strFunctionClass) IN (" + string.Join(", ", names) + ")";
			return Convert.ToInt32(_DBEngine.ExecuteScalar(CommandType.Text, sql, parameters.ToArray())) > 0;
		}

		#endregion

		#region Accounts

		private int FindAccountID(string property, object value)
		{
			BusinessObjectConfig cfg = (BusinessObjectConfig)_Config.BusinessObjects["Account"];
			string sql = string.Format("SELECT [{0}] FROM [{1}] WHERE [{2}] = @value", cfg.GetIdentityName(), cfg.SqlTable, cfg.FindColumn(property).Name);
			object id = _DBEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@value", value));
			return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
		}

		/// <summary>
		/// Novy (neulozeny) ucet.
		/// </summary>
		public Account CreateAccount()
		{
			return new Account(this);
		}

		public Account GetAccount(int IDAccount)
		{
			return new Account(this, IDAccount);
		}

		/// <summary>
		/// Ucet podle prihlasovaciho jmena, jinak EAccountNotFound.
		/// </summary>
		public Account GetAccount(string Username)
		{
			int id = FindAccountID("Username", Username);
			if (id == int.MinValue)
				throw new EAccountNotFound(Username);
			return new Account(this, id);
		}

		/// <summary>
		/// Ucet neprihlaseneho navstevnika (IsAnonymous).
		/// </summary>
		public Account GetAnonymousAccount()
		{
			int id = FindAccountID("IsAnonymous", true);
			if (id == int.MinValue)
				throw new EAccountNotFound("anonymous");
			return new Account(this, id);
		}

		#endregion

		#region Languages and currencies

		/// <summary>
		/// Jazyk, ve kterem se pracuje; null, dokud ho nikdo nenastavi.
		/// </summary>
		public Language ActiveLanguage { get; set; }

		public LanguageCollection GetLanguages()
		{
			return new LanguageCollection(this, "Languages");
		}

		public Language GetLanguage(int IDLanguage)
		{
			return new Language(this, IDLanguage);
		}

		/// <summary>
		/// Jazyk podle kodu (bez ohledu na velikost pismen), jinak null.
		/// </summary>
		public Language GetLanguage(string Code)
		{
			LanguageCollection languages = GetLanguages();
			for (int i = 0; i < languages.Count; i++)
				if (string.Compare(languages[i].Code, Code, true) == 0)
					return languages[i];
			return null;
		}

		/// <summary>
		/// Jazyk oznaceny IsDefault, jinak prvni jazyk; bez jazyku null.
		/// </summary>
		public Language GetDefaultLanguage()
		{
			LanguageCollection languages = GetLanguages();
			for (int i = 0; i < languages.Count; i++)
				if (languages[i].IsDefault)
					return languages[i];
			return languages.Count > 0 ? languages[0] : null;
		}

		public int GetDefaultLanguageID()
		{
			Language language = GetDefaultLanguage();
			return language != null ? language.IDLanguage : int.MinValue;
		}

		/// <summary>
		/// Jazyky aktivniho profilu (jeho ProfileLanguages); bez profilu vsechny jazyky.
		/// </summary>
		public Language[] GetEnabledLangs()
		{
			List<Language> result = new List<Language>();
			BasicCollection profileLanguages = ActiveProfile != null ? ActiveProfile.GetValue("ProfileLanguages") as BasicCollection : null;
			if (profileLanguages != null)
			{
				for (int i = 0; i < profileLanguages.Count; i++)
				{
					Language language = profileLanguages[i].GetValue("Language") as Language;
					if (language != null)
						result.Add(language);
				}
			}
			else
			{
				LanguageCollection languages = GetLanguages();
				for (int i = 0; i < languages.Count; i++)
					result.Add(languages[i]);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Nova (neulozena) mena.
		/// </summary>
		public Currency CreateCurrency()
		{
			return new Currency(this);
		}

		public CurrencyCollection GetCurrencies()
		{
			return new CurrencyCollection(this, "Currencies");
		}

		public Currency GetCurrency(int IDCurrency)
		{
			return new Currency(this, IDCurrency);
		}

		/// <summary>
		/// Mena podle kodu (bez ohledu na velikost pismen), jinak null.
		/// </summary>
		public Currency GetCurrency(string Code)
		{
			CurrencyCollection currencies = GetCurrencies();
			for (int i = 0; i < currencies.Count; i++)
				if (string.Compare(currencies[i].Code, Code, true) == 0)
					return currencies[i];
			return null;
		}

		#endregion

		#region Shop objects

		/// <summary>
		/// Profil (vzhled obchodu), se kterym se prave pracuje; null = zadny.
		/// </summary>
		public BaseBusinessObject ActiveProfile { get; set; }

		/// <summary>
		/// Vzhled (skin) obchodu, se kterym se prave pracuje; null = zadny.
		/// </summary>
		public BaseBusinessObject ActiveSkin { get; set; }

		/// <summary>
		/// Obchod bezi na serveru provozovatele (texty "srv_" maji prednost).
		/// </summary>
		public bool ServerMode { get; set; }

		/// <summary>
		/// Zeme, pro kterou se pocita DPH, neni-li zeme zakaznika znama; nenastavena se bere z nastaveni cen (sekce
		/// PRICESETTINGS, podsekce BASIC, klic DEFAULTCOUNTRY: externi ID zeme), null = nenastaveno ani tam.
		/// </summary>
		public Country DefaultCountry
		{
			get
			{
				if (_DefaultCountry == null)
				{
					GlobalSettSection priceSettings = GetGlobalSettSection("PRICESETTINGS");
					string externalID = priceSettings != null ? priceSettings.FindValue("BASIC", "DEFAULTCOUNTRY") as string : null;
					if (!string.IsNullOrEmpty(externalID))
						_DefaultCountry = GetCountryByExternalID(externalID);
				}
				return _DefaultCountry;
			}
			set { _DefaultCountry = value; }
		}
		private Country _DefaultCountry;

		/// <summary>
		/// Primarni klic objektu, jehoz ISObject ma danou hodnotu sloupce (UniqueID, TextID),
		/// jinak int.MinValue.
		/// </summary>
		private int FindIDByISObject(string objectName, string isObjectProperty, object value)
		{
			BusinessObjectConfig cfg = (BusinessObjectConfig)_Config.BusinessObjects[objectName];
			BusinessObjectConfig isCfg = (BusinessObjectConfig)_Config.BusinessObjects["ISObject"];
			string sql = string.Format("SELECT T.[{0}] FROM [{1}] T INNER JOIN [{2}] O ON O.[{3}] = T.[{4}] WHERE O.[{5}] = @value",
				cfg.GetIdentityName(), cfg.SqlTable, isCfg.SqlTable, isCfg.GetIdentityName(), cfg.FindColumn("IDISObject").Name,
				isCfg.FindColumn(isObjectProperty).Name);
			object id = _DBEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@value", value));
			return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
		}

		/// <summary>
		/// Parametr podle UniqueID, jinak null.
		/// </summary>
		public Property GetProperty(string PropertyUID)
		{
			int id = FindIDByISObject("Property", "UniqueID", PropertyUID);
			return id == int.MinValue ? null : new Property(this, id);
		}

		/// <summary>
		/// Hnizdo podle TextID, jinak null.
		/// </summary>
		public Nest GetNest(string TextID)
		{
			BusinessObjectConfig cfg = (BusinessObjectConfig)_Config.BusinessObjects["Nest"];
			string sql = string.Format("SELECT [{0}] FROM [{1}] WHERE [{2}] = @value", cfg.GetIdentityName(), cfg.SqlTable, cfg.FindColumn("TextID").Name);
			object id = _DBEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@value", TextID));
			return id == null || id is DBNull ? null : new Nest(this, Convert.ToInt32(id));
		}

		/// <summary>
		/// Zpusoby dopravy; onlyActive jen ty, ktere se nabizeji (Enabled).
		/// </summary>
		public DeliveryMethodCollection GetDeliveryMethods(bool onlyActive)
		{
			DeliveryMethodCollection collection = new DeliveryMethodCollection(this, "DeliveryMethods");
			if (onlyActive)
				collection.setFilterCondition("DeliveryMethodEnabled", true);
			return collection;
		}

		/// <summary>
		/// Zpusoby platby; onlyActive jen ty, ktere se nabizeji (Enabled).
		/// </summary>
		public PaymentMethodCollection GetPayments(bool onlyActive)
		{
			PaymentMethodCollection collection = new PaymentMethodCollection(this, "PaymentMethods");
			if (onlyActive)
				collection.setFilterCondition("PaymentMethodEnabled", true);
			return collection;
		}

		public CountryCollection GetCountries()
		{
			return new CountryCollection(this, "Countries");
		}

		public BasicCollection GetVatRates()
		{
			return new BasicCollection(this, "VATRates");
		}

		public BasicCollection GetStorerooms()
		{
			return new BasicCollection(this, "Storerooms");
		}

		public PriceListCollection GetPriceLists()
		{
			return new PriceListCollection(this, "PriceLists");
		}

		public AccountGroupCollection GetAccountGroups()
		{
			return new AccountGroupCollection(this, "AccountGroups");
		}

		public ManufacturerCollection GetManufacturers()
		{
			return new ManufacturerCollection(this, "Manufacturers");
		}

		/// <summary>
		/// Zpusob dopravy podle UniqueID, jinak null.
		/// </summary>
		public DeliveryMethod GetDeliveryMethod(string UniqueID)
		{
			int id = FindIDByISObject("DeliveryMethod", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new DeliveryMethod(this, id);
		}

		/// <summary>
		/// Zpusob platby podle UniqueID, jinak null.
		/// </summary>
		public PaymentMethod GetPaymentMethod(string UniqueID)
		{
			int id = FindIDByISObject("PaymentMethod", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new PaymentMethod(this, id);
		}

		/// <summary>
		/// Zeme podle UniqueID, jinak null.
		/// </summary>
		public Country GetCountry(string UniqueID)
		{
			int id = FindIDByISObject("Country", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new Country(this, id);
		}

		/// <summary>
		/// Sazba DPH podle UniqueID, jinak null.
		/// </summary>
		public VATRate GetVatRate(string UniqueID)
		{
			int id = FindIDByISObject("VATRate", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new VATRate(this, id);
		}

		/// <summary>
		/// Cenik podle externiho identifikatoru, jinak null.
		/// </summary>
		public PriceList GetPriceListByExternalID(string ExternalID)
		{
			int id = FindIDByISObject("PriceList", "ExternalID", ExternalID);
			return id == int.MinValue ? null : new PriceList(this, id);
		}

		/// <summary>
		/// Skupina uctu podle UniqueID, jinak null.
		/// </summary>
		public AccountGroup GetAccountGroup(string UniqueID)
		{
			int id = FindIDByISObject("AccountGroup", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new AccountGroup(this, id);
		}

		#endregion

		#region Customers and orders

		public AccountCollection GetAccountCollection()
		{
			return new AccountCollection(this, "Accounts");
		}

		/// <summary>
		/// Ucty dane role.
		/// </summary>
		public AccountCollection GetAccountCollection(EnumRole Role)
		{
			AccountCollection collection = GetAccountCollection();
			collection.IDRole = Role;
			return collection;
		}

		/// <summary>
		/// Role podle EnumRole.
		/// </summary>
		public Role GetRole(EnumRole Role)
		{
			return new Role(this, (int)Role);
		}

		public OrderCollection GetOrders()
		{
			return new OrderCollection(this, "Orders");
		}

		public Order GetOrder(int IDOrder)
		{
			return new Order(this, IDOrder);
		}

		/// <summary>
		/// Nova (neulozena) sleva.
		/// </summary>
		public Discount CreateDiscount()
		{
			return new Discount(this);
		}

		/// <summary>
		/// Nova (neulozena) objemova sleva.
		/// </summary>
		public Discount CreateVolumeDiscount()
		{
			Discount discount = CreateDiscount();
			discount.DiscountType = (short)EnumDiscountType.Volume;
			return discount;
		}

		/// <summary>
		/// Slevy a priplatky (vsech druhu; DiscountCollection.DiscountType omezi druh).
		/// </summary>
		public DiscountCollection GetDiscounts()
		{
			return new DiscountCollection(this, "Discounts");
		}

		/// <summary>
		/// Objemove slevy serazene podle minimalni ceny.
		/// </summary>
		public DiscountCollection GetVolumeDiscounts()
		{
			DiscountCollection collection = new DiscountCollection(this, "VolumeDiscounts");
			collection.DiscountType = EnumDiscountType.Volume;
			return collection;
		}

		public DiscountTypeCollection GetDiscountTypes()
		{
			return new DiscountTypeCollection(this, "DiscountTypes");
		}

		/// <summary>
		/// Prazdna kolekce daneho typu (nad nejz se zadny dotaz neprovede).
		/// </summary>
		public BasicCollection GetEmptyCollection(Type CollectionType)
		{
			string name;
			if (CollectionType == typeof(AccountCollection)) name = "Accounts";
			else if (CollectionType == typeof(DiscountCollection)) name = "Discounts";
			else if (CollectionType == typeof(OrderCollection)) name = "Orders";
			else throw new ArgumentException("No collection of type " + CollectionType.FullName);
			BasicCollection collection = (BasicCollection)Activator.CreateInstance(CollectionType, this, name);
			collection.Clear();
			return collection;
		}

		/// <summary>
		/// Sekce globalniho nastaveni podle kodu, jinak null.
		/// </summary>
		public GlobalSettSection GetGlobalSettSection(string SectionCode)
		{
			int id = GlobalSettSection.FindID(this, SectionCode);
			return id == int.MinValue ? null : new GlobalSettSection(this, id);
		}

		/// <summary>
		/// Nova (neulozena) sekce globalniho nastaveni.
		/// </summary>
		public GlobalSettSection CreateGlobalSettSection()
		{
			return new GlobalSettSection(this);
		}

		private OrderStateMappings _OrderStateMappings = null;

		/// <summary>
		/// Vlastni stavy objednavek (nactou se jednou, ResetOrderStateMappings je nacte znovu).
		/// </summary>
		public OrderStateMappings GetOrderStateMappings()
		{
			if (_OrderStateMappings == null)
			{
				OrderStateMappings mappings = new OrderStateMappings(this);
				mappings.Load(true);
				_OrderStateMappings = mappings;
			}
			return _OrderStateMappings;
		}

		public void ResetOrderStateMappings()
		{
			_OrderStateMappings = null;
		}

		#endregion
	}
}
