using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.TempProductReservations;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Co obchod (ShopManager, 029) potrebuje od jadra: ceny a meny navstevnika (PriceModule), stav
	/// behu (modul, ktery prave vola, udalost, nahled, export XML), nastaveni obchodu, pravidla ukladani
	/// vyrobku a vyhledani objektu.
	/// </summary>
	public partial class BusinessCore
	{
		private TempProductReservationsSettings _TempProductReservationsSettings;
		private static volatile bool _XmlExportCancelRequested = false;
		private static volatile bool _XmlExportCancelled = true;

		#region Stav behu obchodu

		/// <summary>
		/// Plne jmeno modulu obchodu, jehoz procesor udalosti prave bezi (jinak null).
		/// </summary>
		public string CallingModule { get; set; }

		/// <summary>
		/// Udalost obchodu, ktera prave probiha (jinak null).
		/// </summary>
		public string CurrentEvent { get; set; }

		/// <summary>
		/// Druha cache obchodu (sdilena mezi instancemi aplikace), neni-li, null.
		/// </summary>
		public CacheManager AnotherCache { get; set; }

		/// <summary>
		/// Domena, pro kterou se skladaji odkazy vyhledavacum (bez pozadavku).
		/// </summary>
		public string DomainForSEO { get; set; }

		/// <summary>
		/// Adresa webu obchodu (protokol a domena) pro odkazy exportu.
		/// </summary>
		public string WebAppDomain { get; set; }

		/// <summary>
		/// Pravidla DPH pro prodej do zemi EU jsou vypnuta (omezeni licence).
		/// </summary>
		public bool VATEURulesDisabled { get; set; }

		/// <summary>
		/// Obchod zobrazuje nahled (Designer).
		/// </summary>
		public bool PreviewMode { get; set; }

		/// <summary>
		/// Jadro pracuje pro datovou vymenu.
		/// </summary>
		public bool ForExchange { get; set; }

		/// <summary>
		/// Chybi-li text vyrobku v jazyce navstevnika, pouzije se text ve vychozim jazyce.
		/// </summary>
		public bool AllProductTextsFromDefaultLangWhenEmpty { get; set; }

		public ElectronicGoodsSetting ElectronicGoodsSetting { get; set; }

		public IFriendlyURLManager FriendlyUrlManager { get; set; }

		/// <summary>
		/// Hromadne generovani pratelskych jmen prave bezi (spravce pratelskych URL, automaticke
		/// skupiny): ukladani objektu jmena negeneruje.
		/// </summary>
		public bool GenerateAutoFriendlyNameDisabled { get; set; }

		#endregion

		#region Nastaveni obchodu

		/// <summary>
		/// Hodnota aplikacniho nastaveni (appSettings web.config nebo config programu); chybejici nebo
		/// neprevoditelna hodnota vrati defValue.
		/// </summary>
		public T getWebConfigValue<T>(string key, T defValue)
		{
			string value = ConfigurationManager.AppSettings[key];
			if (string.IsNullOrEmpty(value))
				return defValue;
			try
			{
				Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				return (T)(type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
			}
			catch (FormatException)
			{
				return defValue;
			}
		}

		public DeliveryTimeSetting DeliveryTimeSettings
		{
			get { return new DeliveryTimeSetting(this); }
		}

		public XmlFeedSetting XmlFeedSettings
		{
			get { return new XmlFeedSetting(this); }
		}

		/// <summary>
		/// Docasne rezervace vyrobku v kosiku (nactene jednou).
		/// </summary>
		public TempProductReservationsSettings TempProductReservationsSettings
		{
			get
			{
				if (_TempProductReservationsSettings == null)
					_TempProductReservationsSettings = TempProductReservationsSettings.Load(this);
				return _TempProductReservationsSettings;
			}
		}

		/// <summary>
		/// Automaticke seskupovani vyrobku je zapnute (SVR_Garbage AutoGrouping.Enabled).
		/// </summary>
		public bool AutoGroupingEnabled
		{
			get { return readSVRGarbageBool("AutoGrouping.Enabled", false); }
		}

		/// <summary>
		/// Skladem se pocita mnozstvi bez rezervovaneho (SVR_Garbage Catalogue.SubtractReservedFromAmountInStore).
		/// </summary>
		public bool SubtractReservedFromAmountInStore
		{
			get { return readSVRGarbageBool("Catalogue.SubtractReservedFromAmountInStore", false); }
		}

		#endregion

		#region Export XML pro vyhledavace

		/// <summary>
		/// Pozada bezici export XML o preruseni (pri zastaveni aplikace).
		/// </summary>
		public static void CancelXmlExport()
		{
			_XmlExportCancelled = false;
			_XmlExportCancelRequested = true;
		}

		/// <summary>
		/// Export o preruseni pozadan (export ho testuje mezi polozkami).
		/// </summary>
		public static bool IsXmlExportCancelRequested()
		{
			return _XmlExportCancelRequested;
		}

		/// <summary>
		/// Export skoncil (prerusen nebo dokoncen); zadost o preruseni se zrusi.
		/// </summary>
		public static void SetXmlExportCancelled()
		{
			_XmlExportCancelRequested = false;
			_XmlExportCancelled = true;
		}

		/// <summary>
		/// Zadny export nebezi (po zadosti o preruseni uz skoncil).
		/// </summary>
		public static bool IsXmlExportCancelled()
		{
			return _XmlExportCancelled;
		}

		#endregion

		#region Objekty

		/// <summary>
		/// Uroven podle klice (nove nactena), neexistujici null.
		/// </summary>
		public Level GetLevel(int IDLevel)
		{
			return GetLevel(IDLevel, false);
		}

		/// <summary>
		/// Zeme podle klice, neexistujici null.
		/// </summary>
		public Country GetCountry(int IDCountry)
		{
			if (!CatalogueRowExists("Country", IDCountry))
				return null;
			return new Country(this, IDCountry);
		}

		/// <summary>
		/// Vyrobek pro zobrazeni (SelectedProduct), neexistujici null.
		/// </summary>
		public SelectedProduct GetSelectedProduct(int IDProduct)
		{
			Product product = GetProduct(IDProduct, false);
			return product == null ? null : new SelectedProduct(this, product);
		}

		/// <summary>
		/// Jazyk, jehoz ISObject ma dane externi ID nebo UniqueID (TextID jazyka), jinak null.
		/// </summary>
		public Language GetLanguageByExtID(string ExternalID)
		{
			int id = FindIDByISObject("Language", "ExternalID", ExternalID);
			if (id == int.MinValue)
				id = FindIDByISObject("Language", "UniqueID", ExternalID);
			return id == int.MinValue ? null : new Language(this, id);
		}

		/// <summary>
		/// Zeme, jejiz ISObject ma dane externi ID nebo UniqueID, jinak null.
		/// </summary>
		public Country GetCountryByExternalID(string ExternalID)
		{
			int id = FindIDByISObject("Country", "ExternalID", ExternalID);
			if (id == int.MinValue)
				id = FindIDByISObject("Country", "UniqueID", ExternalID);
			return id == int.MinValue ? null : new Country(this, id);
		}

		/// <summary>
		/// Zeme, do kterych obchod dodava (Country.bitEnabled).
		/// </summary>
		public CountryCollection GetEnabledCountries()
		{
			return new CountryCollection(this, "EnabledCountries");
		}

		/// <summary>
		/// Hnizdo s danym TextID; neexistujici se zalozi.
		/// </summary>
		public Nest CreateNest(string TextID)
		{
			Nest nest = GetNest(TextID);
			if (nest == null)
			{
				nest = new Nest(this);
				nest.TextID = TextID;
				nest.Save();
			}
			return nest;
		}

		/// <summary>
		/// Pripoji se k existujici session (dalsi pozadavek navstevnika); smazana session vyvola
		/// ESessionDeactivated.
		/// </summary>
		public Session ConnectSession(int IDSession)
		{
			Session session;
			try
			{
				session = new Session(this, IDSession);
			}
			catch (EdbItmNotExists)
			{
				throw new ESessionDeactivated("Session " + IDSession + " no longer exists");
			}
			_UserSession = session;
			return session;
		}

		/// <summary>
		/// Pravidla ukladani objektu daneho typu: s OnlyActive jen zapnuta, jen nepouzita nebo zmenena od
		/// ChangedSince, s IncludeRemoving i pravidla ke zruseni.
		/// </summary>
		public SaveRulesList GetSaveRules(ISObjectTypeEnum ObjectType, bool OnlyActive, DateTime ChangedSince, bool IncludeRemoving)
		{
			SaveRulesList result = new SaveRulesList();
			ProductSaveRuleCollection rules = new ProductSaveRuleCollection(this, "ProductSaveRules");
			rules.setFilterCondition("SaveRuleObjectType", (int)ObjectType);
			for (int i = 0; i < rules.Count; i++)
			{
				ProductSaveRule rule = rules[i];
				if (rule.Removing)
				{
					if (IncludeRemoving)
						result.Add(new SaveRule(this, rule));
					continue;
				}
				if (OnlyActive && !rule.Active)
					continue;
				if (rule.IsUsed && rule.ChangedOn <= ChangedSince)
					continue;
				result.Add(string.IsNullOrEmpty(rule.Cases) ? new SaveRule(this, rule) : new SwitchCaseSaveRule(this, rule));
			}
			return result;
		}

		#endregion

		#region Kombinace vlastnosti

		/// <summary>
		/// Vysledek predpocitani kombinaci vlastnosti vyrobku.
		/// </summary>
		public class CombinedPropertiesRecalculationResult
		{
			public bool Result { get; set; }

			public int ProductsCount { get; set; }

			public int CombinationsCount { get; set; }

			public override string ToString()
			{
				return string.Format("Result={0}, products={1}, combinations={2}", Result, ProductsCount, CombinationsCount);
			}
		}

		/// <summary>
		/// Predpocita kombinace vlastnosti vyrobku (sp_PrecalculateCombinedProperties: kazdemu vyrobku klic
		/// z jeho upresnenych vlastnosti, podle ktereho se vypisy filtruji).
		/// </summary>
		public async Task<CombinedPropertiesRecalculationResult> InitPrecalculateCombinedPropertiesAsync(ILogger logger, IAbortableAction abortable)
		{
			CombinedPropertiesRecalculationResult result = new CombinedPropertiesRecalculationResult();
			if (abortable != null)
				abortable.StartPhase("Precalculate combined properties");
			await _DBEngine.ExecuteNonQueryAsync(CommandType.StoredProcedure, "sp_PrecalculateCombinedProperties");
			result.ProductsCount = Convert.ToInt32(await _DBEngine.ExecuteScalarAsync(CommandType.Text, "SELECT COUNT(DISTINCT intIDProduct) FROM PrecalcCombinedProperty"));
			result.CombinationsCount = Convert.ToInt32(await _DBEngine.ExecuteScalarAsync(CommandType.Text, "SELECT COUNT(DISTINCT strCombinedKey) FROM PrecalcCombinedProperty"));
			result.Result = true;
			if (logger != null)
				logger.Write("InitPrecalculateCombinedPropertiesAsync: " + result);
			return result;
		}

		#endregion
	}
}
