using System;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.PresentationLayer;
using Quaretix.InShop.GlobalConstants;
using StringBuilder = System.Text.StringBuilder;

namespace Quaretix.InShop.Modules
{
    public class UserSelection : InshopBaseSubCollectionProvider
    {
		/// <summary>
		/// An empty Config skips ReadConfig entirely, so only the values set on the tag are used.
		/// </summary>
		private string _Config = string.Empty;
		
		/// <summary>
		/// Seznam produktů, které se zobrazí v nákupním košíku.
		/// </summary>
		public override string CollectionItem
		{
			get { return "GetProduct"; }
		}



		/// <summary>
		/// Vybrat parametry pro dotazování z nastavení. Toto nastavení se musí provést v inshop.config.xml UserSelection.conf
		/// </summary>
		[Bindable(true)]
		public string Config
		{
			get
			{ return _Config; }
			set
			{ _Config = value; }
		}

		/// <summary>
		/// Config for "sale range" calculation
		/// </summary>
		[Bindable(true)]
		public string SaleRange
		{
			// Stored as object so null means "not set in the tag" and ReadConfig can tell it apart
			// from an explicit value.
			get { return Convert.ToString(_SaleRange); }
			set { _SaleRange = value; }
		}
		private object _SaleRange = null;

		/// <summary>
		/// Fráze, o kterou jde při dotahování nejblize v položce. <p>
		/// Lze použít kombinaci pomocí oddělovače ex: type="topsale;new" </p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private string _Type = string.Empty;

		/// <summary>
		/// Rozsah akce. (vse,mezi aktualními produkty, mezi všemi produkty) <p>
		/// Lze  použít velikost písmen (Top je shodné s top)</p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Range
		{
			get { return _Range; }
			set { _Range = value; }
		}
		private string _Range = string.Empty;

		/// <summary>
		/// Nastavuje úroveň ze které se zobrazí produkty. 
		/// <p>Pokud je nastaveno id úrovně zobrazí se produkty ze této úrovně. </p>
		/// <p>Při Range=Category pro id = 0 znamená aktualni zvolená úroveň (vybrána pomocí LevelList nebo GetLevel). Pokud je id=root pak root</p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Level
		{
			get { return Convert.ToString(_LevelID); }
			set { _LevelID = value; }
		}
		private object _LevelID = null;


		/// <summary>
		/// Pořadí řazení : Např(priority DESC, title DESC)<p>
		/// Při použití kombinace (priority, title) se při Top zobrazí produkty v pořadí, které se vytvoří <br/>
		/// kombinaci atributů type a  maxold(maxold je před type)
		///</p> 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Ordering
		{
			get { return _Ordering; }
			set { _Ordering = value; }
		}
		private string _Ordering;
		private bool? _Descending = null;
		[Bindable(true), ParsingType(ParseType.Macro)]
		public bool Descending
		{
			get { return _Descending ?? false; }
			set { _Descending = value; }
		}



		/// <summary>
		/// ID producenta
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ProducerID
		{
			get { return Convert.ToString(_ProducerID); }
			set { _ProducerID = value; }
		}
		private object _ProducerID;



		/// <summary>
		/// Z kolekce vybere náhodně X záznamů. (a zobrazí je v poli cyklu ve stejném pořadí, v jakém je máme v kolekci.) <p>
		/// ParsingType (True&lt;Dynamic&gt;) Aktivní pouze při Top.  V případě, že je nastaven na true, je třeba vhodně vynastavit config, ředitelný pomocí parametru Config. <p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Random
		{
			get { return Convert.ToString(_Random); }
			set { _Random = value; }
		}
		private object _Random = null;

		/// <summary>
		/// Maximální počet zobrazen prvků starší než zadané stáří 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string MaxOld
		{
			get { return Convert.ToString(_MaxOld); }
			set { _MaxOld = value; }
		}
		private object _MaxOld = null;

		/// <summary>
		/// Pouze zboží s obrázky ... 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string WithPicture
		{
			get { return Convert.ToString(_WithPicture); }
			set { _WithPicture = value; }
		}
		private object _WithPicture = null;

		/// <summary>
		/// Zobrazit i skryté produkty
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ShowHidden
		{
			get { return Convert.ToString(_ShowHidden); }
			set { _ShowHidden = value; }
		}
		private object _ShowHidden = null;

		/// <summary>
		/// Zobrazit i skryté groups
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ShowAGHidden
		{
			get { return Convert.ToString(_ShowAGHidden); }
			set { _ShowAGHidden = value; }
		}
		private object _ShowAGHidden = null;


		/// <summary>
		/// Maximální počet zobrazen prvků
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string MaxCount
		{
			get { return Convert.ToString(_MaxCount); }
			set
			{
				_MaxCount = value;
				int c = 0;
				// A numeric MaxCount also sets the page size; a non-numeric value is stored but
				// leaves PageSize unchanged.
				if (Int32.TryParse(_MaxCount.ToString(), out c))
					this.PageSize = c;
			}
		}
		private object _MaxCount = null;



		/// <summary>
		/// Kernel optimaization level.<br />
		/// <ul>
		/// <li/>collection - use optimization based on collection
		/// <li/>nolevel - no compare level is used in select
		/// </ul>
		/// </summary>
		public string Optimize { get; set; }


		/// <summary>
		/// Are the upsales enabled
		/// </summary>
		public string Upselling { get; set; }





		protected override void CreateChildControls()
		{
			// Config defaults must be merged before the base builds the collection from the tag
			// parameters.
			ReadConfig();
			base.CreateChildControls();
		}

		private object GetConfigValue(string Property, Type Type, object DefaultValue)
		{
			// The config value is used only when its runtime type matches exactly; for example a
			// value stored as a string where int is expected yields the default.
			object obj = SM.GetConfigValue(_Config, Property);
			if (obj != null && obj.GetType() == Type)
				return obj;
			else
				return DefaultValue;
		}

		/// <summary>
		///  Souhnrne nastaveni struct sestaveni SQL dotazu. Pokud je hodnota definovana parametrem tagu přebírá se ta v tagu. 
		///  Dalsi rizeni nad konfiguaraci tagu GetXxx. Dulezite je, zejmena definovat Type a range...
		/// </summary>
		private void ReadConfig()
		{
			if (_Config != string.Empty)
			{
				if (string.IsNullOrEmpty(_Type))
					_Type = (string)this.GetConfigValue("Mark", typeof(string), "new");
				if (_MaxCount == null)
					_MaxCount = GetConfigValue("ItemsCount", typeof(int), 10);
				int m;
				// Reapplies the page size because MaxCount may have just come from config (default
				// 10).
				if (Int32.TryParse(MaxCount, out m))
					this.PageSize = m;
				if (_WithPicture == null)
					_WithPicture = GetConfigValue("WithPicture", typeof(bool), false);
				if (string.IsNullOrEmpty(_Range))
					_Range = (string)GetConfigValue("Range", typeof(string), "all");
				if (_Random == null)
					_Random = GetConfigValue("Random", typeof(bool), false);
				//Pokud nebylo nastaveno Ordering hodnotou, pak se vytvori z nastaveni. 
				if (string.IsNullOrEmpty(_Ordering))
					_Ordering = (string)this.GetConfigValue("ordering", typeof(string), "ordering");
				//Pokud je jako hodnota Ordering uvedeno inherited pak se prebira z nastaveni. 
				if (_Ordering == null || _Ordering.Equals("inherited", StringComparison.OrdinalIgnoreCase))
				{
					//Pokud je typ topsale, pripadne delejt razeni.
					if (_Type.ToLower() == "topsale")
					{
						_Ordering = string.Empty;
					}
					else
					{
						_Ordering = (string)SM.GetConfigValue("Basic1", "ImplicitOrdering");
						// Inheriting also replaces a Descending value set on the tag.
						_Descending = (bool)SM.GetConfigValue("Basic1", "IsDescOrdering");
					}
				}
				if (_Descending == null)
					_Descending = (bool)GetConfigValue("Descending", typeof(bool), false);
				if (_MaxOld == null)
					_MaxOld = GetConfigValue("MaxOld", typeof(int), 0);
				if (_SaleRange == null)
					_SaleRange = GetConfigValue("SaleRange", typeof(int), 100);
			}
		}

		/// <summary>
		/// Pokud je seznam produktu uspesne zpracovan, zaplni oblast v ktere je aktualni produkt.
		/// </summary>
		/// <param name="DataSource"></param>
		protected override void SetCurrentItem(Quaretix.IInShopCollection DataSource)
		{
			SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
		}

		/// <summary>
		/// Vynuluje oblast s aktualnim produktem - uspesne provedeni tagu
		/// </summary>
		protected override void ResetCurrentItem()
		{
			SM.CurrentProductItem = null;
		}

        public string CachingEnabled { get; set; }

		protected override InShopBaseCollectionTagProvider.EnumTagCachingMode getTagCachingMode()
		{
			if (CachingEnabled == null)
			{
				if (!string.IsNullOrEmpty(this.Type))
				{
					var tMode = this.Type.ToLower();

					// Per-visitor lists are never cached by default; an explicit CachingEnabled
					// overrides this.
					if (tMode == "bookmarks" || tMode == "lastviewedproducts" || tMode == "comparelist" || tMode == "lastviewed")
						return EnumTagCachingMode.Disabled;
				}
				// The default is computed once and kept in a static field shared by all instances,
				// so changes to appSettings are not seen until the application restarts.
				if (!_defaultTagCachingMode.HasValue)
					_defaultTagCachingMode = evalDefaultTagCachingMode();
				return _defaultTagCachingMode.Value;
			}
			else
				if (CachingEnabled == "1" || CachingEnabled.ToLower() == "true")
					return EnumTagCachingMode.Manual;
				else
					if (CachingEnabled.ToLower() == "auto")
						return EnumTagCachingMode.Automatic;
					else
						return EnumTagCachingMode.Disabled;
		}
		static EnumTagCachingMode? _defaultTagCachingMode = null;

		private EnumTagCachingMode evalDefaultTagCachingMode()
		{
			string defaultCaching = System.Web.Configuration.WebConfigurationManager.AppSettings["UserSelection.DefaultCachingMode"];
			// A tag-specific key wins; otherwise the shared CollectionTag key is used.
			if (string.IsNullOrEmpty(defaultCaching))
				defaultCaching = System.Web.Configuration.WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];
			if (!string.IsNullOrEmpty(defaultCaching))
			{
				if (defaultCaching.ToLower() == "auto")
					return EnumTagCachingMode.Automatic;
				else
				{
					EnumTagCachingMode mode = EnumTagCachingMode.Automatic;
					// Enum.TryParse is case-sensitive here; an unparsable value falls back to
					// Automatic.
					if (Enum.TryParse<EnumTagCachingMode>(defaultCaching, out mode))
					{
						return mode;
					}
				}

			}
			return EnumTagCachingMode.Automatic;
		}


		protected override EnumCachingByLevel getCachingForLevel(InShopBaseCollectionTagProvider.EnumTagCachingMode cachingMode)
		{
			string range = this._Range;
			if (string.IsNullOrEmpty(range))
			{
				range = "all";
			}
			// Category range varies by the current level, so the cache is keyed per level; every
			// other range is keyed by the categorization levels.
			if (range.ToLower() == "category")
			{
				return EnumCachingByLevel.CurrentLevel;
			}
			return EnumCachingByLevel.CategorizationLevels;
		}

		protected override CollectionTagCachingContext createTagCachingContext()
		{
			return base.createTagCachingContext();
		}


	} // public class UserSelection : InshopBaseSubCollectionProvider





	/// <summary>
	/// Vypocita na lokaci kolik jiz bylo provedeno pomoci operace GetUserSelection = <b>CountLoc</b> a kolik bylo ziskano <b>Count</b> .<br/>  
	/// lokace je vztahována k aktualnimu katalogu.
	/// </summary>
	public class GetUserSelectionCount : InShopBaseTagProvider
	{
		private string _Config = string.Empty;

		/// <summary>
		/// Vybrat parametry pro dotazování z nastavení. Toto nastavení se musí provést v inshop.config.xml UserSelection.conf
		/// </summary>
		[Bindable(true)]
		public string Config
		{
			get
			{ return _Config; }
			set
			{ _Config = value; }
		}

		/// <summary>
		/// Config for "sale range" calculation
		/// </summary>
		[Bindable(true)]
		public string SaleRange
		{
			get { return Convert.ToString(_SaleRange); }
			set { _SaleRange = value; }
		}
		private object _SaleRange = null;

		/// <summary>
		/// Fráze, o kterou jde při dotahování nejblize v položce. <p>
		/// Lze použít kombinaci pomocí oddělovače ex: type="topsale;new" </p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private string _Type = string.Empty;

		/// <summary>
		/// Rozsah akce. (vse,mezi aktualními produkty, mezi všemi produkty) <p>
		/// Lze  použít velikost písmen (Top je shodné s top)</p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Range
		{
			get { return _Range; }
			set { _Range = value; }
		}
		private string _Range = string.Empty;

		/// <summary>
		/// Nastavuje pripadny vyraz pro filtrovani, pred, vsech poli je tabulka JOIN a pole GL.Productview.
		/// </summary>
		[Bindable(true), Category("Data"), ParsingType(ParseType.Macro)]
		public string Restrictions
		{
			get { return _Restrictions; }
			set { _Restrictions = value; }
		}
		private string _Restrictions = string.Empty;

		public string RestrictionOperator { get; set; }

		/// <summary>
		/// Nastavuje úroveň ze které se zobrazí produkty. 
		/// <p>Pokud je nastaveno id úrovně zobrazí se produkty ze této úrovně. </p>
		/// <p>Při Range=Category pro id = 0 znamená aktualni zvolená úroveň (vybrána pomocí LevelList nebo GetLevel). Pokud je id=root pak root</p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Level
		{
			get { return Convert.ToString(_LevelID); }
			set { _LevelID = value; }
		}
		private object _LevelID = null;


		/// <summary>
		/// Pořadí řazení : Např(priority DESC, title DESC)<p>
		/// Při použití kombinace (priority, title) se při Top zobrazí produkty v pořadí, které se vytvoří <br/>
		/// kombinaci atributů type a  maxold(maxold je před type)
		///</p>  
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Ordering
		{
			get { return _Ordering; }
			set { _Ordering = value; }
		}
		private string _Ordering;
		private bool? _Descending = null;
		[Bindable(true), ParsingType(ParseType.Macro)]
		public bool Descending
		{
			get { return _Descending ?? false; }
			set { _Descending = value; }
		}


		/// <summary>
		/// ID producenta
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ProducerID
		{
			get { return Convert.ToString(_ProducerID); }
			set { _ProducerID = value; }
		}
		private object _ProducerID;



		/// <summary>
		/// Z kolekce vybere náhodně X záznamů. (a zobrazí je v poli cyklu ve stejném pořadí, v jakém je máme v kolekci.) <p>
		/// ParsingType (True&lt;Dynamic&gt;) Aktivní pouze při Top.  V případě, že je nastaven na true, je třeba vhodně vynastavit config, ředitelný pomocí parametru Config. <p>
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string Random
		{
			get { return Convert.ToString(_Random); }
			set { _Random = value; }
		}
		private object _Random = null;


		/// <summary>
		/// Indikuje, maximalni pocet zaznamu (z tabulky Products) urcenych nahodnemu vyberu.
		/// 0 - znamena ze na vstupu nehraje tato hodnota roli
		/// 
		/// V pripade, ze je _Random = true, pak je potreba urcit z jakeho seznamu chceme nahodne hodnoty vybirat. 
		/// Tato hodnota (MaxCountForRandomBase) slouzi k predstredovani tohoto parametru, protoze da se predpokaldat, ze mozna, ze v definovane konfiguraci GetUserSelection, 
		/// se Random dostane do XML v jine uplatnene podobe (validator, expresison+factory). 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string MaxCountForRandomBase { get; set; }


		/// <summary>
		/// Maximální počet zobrazen prvků starší než zadané stáří 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string MaxOld
		{
			get { return Convert.ToString(_MaxOld); }
			set { _MaxOld = value; }
		}
		private object _MaxOld = null;

		/// <summary>
		/// Pouze zboží s obrázky ... 
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string WithPicture
		{
			get { return Convert.ToString(_WithPicture); }
			set { _WithPicture = value; }
		}
		private object _WithPicture = null;

		/// <summary>
		/// Zobrazit i skryté produkty
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ShowHidden
		{
			get { return Convert.ToString(_ShowHidden); }
			set { _ShowHidden = value; }
		}
		private object _ShowHidden = null;

		/// <summary>
		/// Zobrazit i skryté groups
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string ShowAGHidden
		{
			get { return Convert.ToString(_ShowAGHidden); }
			set { _ShowAGHidden = value; }
		}
		private object _ShowAGHidden = null;


		/// <summary>
		/// Maximální počet zobrazen prvků
		/// </summary>
		[Bindable(true), ParsingType(ParseType.Macro)]
		public string MaxCount
		{
			get { return Convert.ToString(_MaxCount); }
			set
			{
				_MaxCount = value;
				int c = 0;
				// The parsed number is not used; MaxCount does not change any page size in this
				// tag.
				if (Int32.TryParse(_MaxCount.ToString(), out c))
				{
				}
			}
		}
		private object _MaxCount = null;
	} // public class GetUserSelectionCount : InShopBaseTagProvider











	#region Taggy pro vyber TopSale
	[ToolboxData("<{0}:NewTopList runat=server></{0}:NewProductList>")]
	public class NewTopList : UserSelection
	{
		
	}

	[ToolboxData("<{0}:ActionTopList runat=server></{0}:ActionTopList>")]
	public class ActionTopList : UserSelection
	{
		
	}

	[ToolboxData("<{0}:SaleTopList runat=server></{0}:SaleTopList>")]
	public class SaleTopList : UserSelection
	{

	}
	#endregion
}
