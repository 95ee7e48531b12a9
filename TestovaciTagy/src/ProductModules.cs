/*
 * ASP.NET server controls for an InShop storefront that list products and the data attached to
 * them. ProductList works out its ordering, pre-ordering and page size from its attributes, its
 * named configuration block and web.config. It then resolves the page index and hands the tag
 * parameters to SM.ProcessCollectionTag, with GetProduct as the tag rendered for each row. Its
 * cache hooks compare application-level timestamps and database maxima for the cached product IDs,
 * and check the cart, to decide whether a cached list can be reused or stored. The remaining
 * classes are sub-collection and item tags that mainly declare which item tag renders their rows
 * and which attributes they accept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using System.Data.Common;

using Quaretix.InShop.BusinessLayer.Misc;
using Quaretix.InShop.BusinessLayer.Tools;
using Quaretix.InShop.BusinessLayer.SupplyConditions;
using Quaretix.InShop.Misc.Processing;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Objects;
using Quaretix.InShop.Objects.Controls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Export;
using Quaretix.InShop.Misc.Export.Basic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Basic;
using Quaretix.InShop.BusinessLayer.Base;
using Quaretix.InShop.BusinessLayer.Users;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.Security;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Product list tag. CreateChildControls runs ReadConfig before the base implementation, so the
    /// ordering and page size derived from configuration are in place before the base class builds
    /// its children.
    /// </summary>
    [ToolboxData("<{0}:ProductList runat=server></{0}:ProductList>")]
	public class ProductList : InShopBaseCollectionTagProvider
	{
		#region privates
		/// <summary>
		/// Holds the ordering text after the setter has passed it through the SM parser. ReadConfig
		/// may later prefix it with pre-ordering fields, separated by semicolons.
		/// </summary>
		[Bindable(true)]
		private string _Ordering = string.Empty;
		/// <summary>
		/// Descending flags that run parallel to the ordering fields. ReadConfig inverts the flag
		/// for the popularity, sale, visits and ballot indexes, and may prefix it with the
		/// pre-ordering flags.
		/// </summary>
		private string _Descending = string.Empty;
		private string _Config = string.Empty;
		/// <summary>
		/// Raw page-size text. ReadConfig accepts a plain integer or, failing that, a "shop:"
		/// expression.
		/// </summary>
		private string _ItemsCountOnPage = string.Empty;
		private bool _ResetFilters = false;
		
		/// <summary>
		/// Ordering fields placed in front of the configured default ordering. After
		/// loadPreOrdering it is a semicolon list with any "!" prefixes removed.
		/// </summary>
		private string _PreOrdering = string.Empty;
		/// <summary>
		/// One "true" or "false" per _PreOrdering field, in the same order, built by
		/// loadPreOrdering.
		/// </summary>
		private string _PreOrderingDesc = string.Empty;


		#endregion
		
		#region Fields
        /// <summary>
        /// Name of the item tag that renders each row. DoProcessCollectionTag passes it to
        /// SM.ProcessCollectionTag.
        /// </summary>
        public override string CollectionItem
        {
            get { return "GetProduct"; }
        }

        public override string CollectionAction 
        {
            get { return "DoChangeLevel"; }
        }

        /// <summary>
        /// Urceni poradi produktu, seznam poli oddeleny carkou,
        /// kde kazde pole obsahuje nazev poli a volitelne priznak sestupneho razeni DESC
        /// </summary>
        public string Ordering { 
            get { return _Ordering; }
            set { 
                _Ordering = value;
                // The getter returns the parsed result, not the value assigned. The cast requires
                // the parser to return a string or null.
                _Ordering=(string) SM.GetParser(SM.Infrastructure).Parse(_Ordering,ParseType.String);
            }
        }

        /// <summary>
        /// Urceni defaultního  poradi produktu, seznam poli oddeleny carkou,
        /// kde kazde pole obsahuje nazev poli a volitelne priznak sestupneho razeni DESC
        /// </summary>
        public string DefaultOrdering { get; set; }
        /// <summary>
        /// Urceni poradi produkt pri vyhledavani, pole (subpole) produktu
        /// </summary>
        public string SearchOrderByRank { get; set; }
        /// <summary>
        /// Viditelny A SKLADOVE NEVIDITELNY !!!!!!!!!! produkt, false - pouze viditelné
        /// </summary>
        public string ShowHidden { get; set; }
        /// <summary>
        /// Viditelny produkt, pokud NEni pripojen do aspon jedne viditelne (neskryte)  kategorie, false - pouze viditelné
        /// </summary>
        public string ShowHiddenLevels { get; set; }
        /// <summary>
        /// Pokud neni ShowHidden, tak da se jeste vynutit, zda se maji agregacni skupiny resit a nebo je nema filter brat v uvahu.
        /// </summary>
        public string ShowAGHidden { get; set; }
        /// <summary>
        /// Urceni sestupneho/vzestupneho razeni produktu
        /// </summary>
        [Bindable(true)]
		public string Descending { get { return _Descending; } set { _Descending = value; } }
        /// <summary>
        /// Urceni sestupneho/vzestupneho razeni produktu
        /// </summary>
        public string DefaultDescending { get; set; }

        /// <summary>
        /// Name of the configuration block that GetConfigValue reads from. When it is empty,
        /// ReadConfig fills it with SM.ActualProductListDisplayType, and if that is empty too,
        /// ReadConfig skips all configuration steps.
        /// </summary>
        public string Config
        {
            get { return _Config; }
            set { _Config = value; }
        }

        /// <summary>
        /// Puvodně - POČET PRODUKTU NA STRANCE. Od přidání filtrů UnitsPerPage, ItemsCountOnPage.
        /// </summary>
        [Bindable(true)]
		public string ItemsCountOnPage { get { return this._ItemsCountOnPage; } set { this._ItemsCountOnPage = value; } }
        /// <summary>
        /// ID Kategorie
        /// </summary>
        [Bindable(true),Category("Data"),ParsingType(ParseType.PropertyPathAndString)]
		public string Level { get { return _LevelID; } set { _LevelID = value; } }

		private string _LevelID;

		/// <summary>
		/// When the form is enabled, this wraps the rows in a POST form aimed at
		/// ~/scripts/shop.aspx. The form carries a hidden action=addtocart field, and its control
		/// collection is returned so the caller adds rows inside the form. With FormDisabled the
		/// rows go straight into this control.
		/// </summary>
		protected override ControlCollection GetTopControl()
		{
			if (!FormDisabled)
			{
				Form form = new Form();
				form.Action = "~/scripts/shop.aspx";
				form.ID = "addtocart";
				form.Method = MethodEnum.post;
				Hidden hdn = new Hidden();
				hdn.Name = "action";
				hdn.Value = "addtocart";
                form.Controls.Add(hdn);
                // An input of type image submits the form that contains it, so the list form has a
                // submit control even when no row supplies one.
                form.Controls.Add(new LiteralControl("<input type=\"image\" class=\"pixel-image\" src=\"layout/img/1px.gif\" alt=\"\" />"));
				this.Controls.Add(form);

				return form.Controls;
			}
			else
				return this.Controls;
		}

		public override string PagerAction
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Number of products on a page; a number given here wins over the configured page size.
		/// </summary>
		[Bindable(true), Category("Data")]
		public string Size { get; set; } = string.Empty;

		/// <summary>
		/// Backing value for ShowFormBeforeHeader.
		/// </summary>
		private bool _ShowFormBeforeHeader;
		/// <summary>
		/// Records whether the template assigned ShowFormBeforeHeader. If it did not, ReadConfig
		/// forces the value to false.
		/// </summary>
		private bool _ShowFormBeforeHeaderIsSett;

		/// <summary>
		/// The cart form of the list starts before the list's header; false unless the template
		/// sets it.
		/// </summary>
		[Bindable(true), Category("Data")]
		public bool ShowFormBeforeHeader
		{
			get { return _ShowFormBeforeHeader; }
			set { _ShowFormBeforeHeader = value; _ShowFormBeforeHeaderIsSett = true; }
		}

		[Bindable(true), Category("Data")]
		public string PageIndex { get { return _PageIndex; } set { _PageIndex = value; } }

		private string _PageIndex;

		[Bindable(true), Category("Data")]
		public bool FormDisabled { get { return _FormDisabled; } set { _FormDisabled = value; } }

		private bool _FormDisabled;

		/// <summary>
		/// Resetovací požadavek na aplikaci všech filtrů
		/// </summary>
		[Bindable(true), Category("Data")]
		public bool ResetFilters { get { return _ResetFilters; } set { _ResetFilters = value; } }

		[Bindable(true), Category("Data"), ParsingType(ParseType.PropertyPathAndString)]
		public string Restrictions { 
			get { return this._Restrictions; }
			set { this._Restrictions = value; }
		}

		private string _Restrictions;

        // Volitelná provozní podmínka pro načítání dat - urcuje kterým způsobem se mají sestavovat WHERE podminky ze 
		// vstupních parametrů standardně: Restrictions="@idc NUM -1;@text TEXT \"\"" RestrictionOperator="OR"
		/// Povolene hodnoty parametru - konstanty: AND, OR
		public string RestrictionOperator { get; set; }

		/// <summary>
		/// Read by getTagCachingMode. Null means the web.config default is used, "1" or "true"
		/// means Manual, "auto" means Automatic, and any other text, the empty string included,
		/// means Disabled.
		/// </summary>
		public string CachingEnabled { get; set; }

		/// <summary>
		/// Reads ProductList.DefaultCachingMode and falls back to CollectionTag.DefaultCachingMode.
		/// "auto" in any case gives Automatic. Other text goes to Enum.TryParse, whose overload
		/// used here is case-sensitive, so "Manual" gives Manual while "manual" fails. A missing or
		/// unparsable value gives Automatic.
		/// </summary>
		InShopBaseCollectionTagProvider.EnumTagCachingMode evalDefaultTagCachingMode()
		{
			string str = System.Web.Configuration.WebConfigurationManager.AppSettings["ProductList.DefaultCachingMode"];

			if (string.IsNullOrEmpty(str))
				str = System.Web.Configuration.WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];

			if (!string.IsNullOrEmpty(str))
			{
				if (str.ToLower() == "auto")
					return EnumTagCachingMode.Automatic;
				else
				{
					EnumTagCachingMode mode = EnumTagCachingMode.Disabled;
					if (Enum.TryParse(str, out mode))
					{
						return mode;
					}
				}
			}

			return EnumTagCachingMode.Automatic;
		}

		/// <summary>
		/// Filled lazily by getTagCachingMode and shared by every ProductList in the application
		/// domain, so the appSettings are evaluated only once.
		/// </summary>
		static Nullable<EnumTagCachingMode> _defaultTagCachingMode;

		#region Configurations

		/// <summary>
		/// Example: CachingEnabled="TRUE" lowers to "true" and gives Manual, "Auto" gives
		/// Automatic, and "0" gives Disabled. Only a null value consults the static default.
		/// </summary>
		protected override EnumTagCachingMode getTagCachingMode()
		{
			if (this.CachingEnabled == null)
			{
				if (!_defaultTagCachingMode.HasValue)
					_defaultTagCachingMode = evalDefaultTagCachingMode();

				return _defaultTagCachingMode.Value;
			}
			else if (this.CachingEnabled == "1" || this.CachingEnabled.ToLower() == "true")
				return EnumTagCachingMode.Manual;
			else if (this.CachingEnabled.ToLower() == "auto")
				return EnumTagCachingMode.Automatic;
			else
				return EnumTagCachingMode.Disabled;
		}

		/// <summary>
		/// Publishes the current row on SM so nested tags can read it. The cast throws if the
		/// collection's current item is not a SelectedProduct.
		/// </summary>
		protected override void SetCurrentItem(IInShopCollection DataSource)
		{
			SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
		}

		/// <summary>
		/// Clears the published row so later tags do not see a stale product.
		/// </summary>
		protected override void ResetCurrentItem()
		{
			SM.CurrentProductItem = null;
		}

		/// <summary>
		/// Looks up a property in the configuration block named by _Config, returning DefaultValue
		/// when the lookup supplies it.
		/// </summary>
		private object GetConfigValue(string Property, Type Type, object DefaultValue)
		{
			return SM.GetConfigValue(_Config, Property, Type, DefaultValue);
		}

        /// <summary>
        /// Nacita konfiguraci tagu, pokud je nalezena konfigurace.
        /// </summary>
		private void ReadConfig()
		{
            if (!_ShowFormBeforeHeaderIsSett)
                _ShowFormBeforeHeader = false;
                
			if (this.Config == string.Empty)
				this.Config = SM.ActualProductListDisplayType;

			// Ordering, pre-ordering and page size are derived only when a configuration name
			// exists. Without one, PageSize keeps whatever value it already had.
			if (this.Config != string.Empty)
			{
				// resetedOrdering marks that DefaultOrdering came from configuration rather than
				// from the template. Only in that case is the pre-ordering prepended further down.
				bool resetedOrdering = false;
				bool resetedDecsending = false;

                // Must run before the prepend step below, because that step consumes _PreOrdering
                // and _PreOrderingDesc.
                loadPreOrdering();

				// A DefaultOrdering set in the template wins, and the configured "Ordering" is
				// used only when it is empty.
				if (string.IsNullOrEmpty(this.DefaultOrdering))
				{
					this.DefaultOrdering = (string)this.GetConfigValue("Ordering", typeof(String), string.Empty);
					resetedOrdering = true;
				}

				// "inherited" replaces both the default ordering and the default direction with
				// the Basic1 values ImplicitOrdering and IsDescOrdering, the latter defaulting to
				// "false". Any template DefaultDescending is discarded.
				if (this.DefaultOrdering.ToLower() == "inherited")
				{
                    this.DefaultOrdering = (string)SM.GetConfigValue("Basic1", "ImplicitOrdering");
					resetedOrdering = true;
                    this.DefaultDescending = (string)SM.GetConfigValue("Basic1", "IsDescOrdering", typeof(String), "false");
					resetedDecsending = true;

				}

				// The configuration key is spelled "Desceding", and it is read only when no
				// direction has been set yet.
				if (string.IsNullOrEmpty(this.DefaultDescending))
				{
					this.DefaultDescending = (string)this.GetConfigValue("Desceding", typeof(String), string.Empty);
					resetedDecsending = true;
				}

				// The whole string is compared, so a composite list such as
				// "productsaleindex;name" is not inverted. Example: Descending "1" becomes
				// "false", while Descending "" becomes "true".
				if (_Ordering.ToLower() == "productpopularityindex" || _Ordering.ToLower() == "productsaleindex" || _Ordering.ToLower() == "productvisitsindex" || _Ordering.ToLower() == "productballotindex")
				{
					if (this._Descending.ToUpper() == "TRUE" || this._Descending == "1")
						this._Descending = "false";
					else
						this._Descending = "true";

				}

				// Same inversion applied to the default direction. An empty DefaultDescending on
				// an index ordering therefore becomes "true".
				if (DefaultOrdering.ToLower() == "productpopularityindex" || DefaultOrdering.ToLower() == "productsaleindex" || DefaultOrdering.ToLower() == "productvisitsindex" || DefaultOrdering.ToLower() == "productballotindex")
				{
						if (this.DefaultDescending.ToUpper() == "TRUE" || this.DefaultDescending == "1")
							this.DefaultDescending = "false";
						else
							this.DefaultDescending = "true";
				}

                //Prida zadané ordering před ordering v config a prida descending
                if (resetedOrdering)
                {
                    // Example: _PreOrdering "stock;price", _PreOrderingDesc "true;false",
                    // DefaultOrdering "name", DefaultDescending "false" gives DefaultOrdering
                    // "stock;price;name" and DefaultDescending "true;false;false". The explicit
                    // _Ordering is prefixed only when it is non-empty.
                    if (!string.IsNullOrEmpty(_PreOrdering))
                    {
                        if (!string.IsNullOrEmpty(_Ordering))
                        {
                            _Ordering = _PreOrdering.Replace(",", ";") + ";" + _Ordering;                            
                            _Descending = _PreOrderingDesc + ";" + _Descending;
                        }
                        DefaultOrdering = _PreOrdering.Replace(",", ";") + ";" + DefaultOrdering;
                        DefaultDescending = _PreOrderingDesc + ";" + DefaultDescending;
                        resetedDecsending = true;
                    }
                }
				
				// int.TryParse sets size to 0 when it fails. A non-numeric value is evaluated only
				// when it contains "shop:" in any case. An int result is used directly, anything
				// else goes through ToString and TryParse, and a failed parse leaves 0.
				int size = 0;
				if (!string.IsNullOrEmpty(_ItemsCountOnPage))
				{
					if (!int.TryParse(_ItemsCountOnPage, out size) &&
						_ItemsCountOnPage.ToLower().Contains("shop:"))
					{
						Parser parser = new Parser(SM);
                        object val = parser.Parse(_ItemsCountOnPage);
						if (val != null)
						{
                            if (val is int)
                                size = (int)val;
                            else
                            {
                                string strVal = val.ToString();
                                int.TryParse(strVal, out size);
                            }
						}
					}
				}

                // Precedence: a positive ItemsCountOnPage, then a positive SM.CountItemsOnPage
                // taken from the request, then the configured PageSize with a default of 0. Zero
                // or negative values fall through to the next source.
                if (size > 0)
                    this.PageSize = size;
                else
                {
                    if (SM.CountItemsOnPage > 0)//override from params in request
                        this.PageSize = SM.CountItemsOnPage;
                    else
                        this.PageSize = (int)this.GetConfigValue("PageSize", typeof(int), 0);
                }
            }
		}

        /// <summary>
        /// Builds the pre-ordering. The configured "PreOrdering" defaults to "none", "inherited"
        /// takes Basic1.PreOrdering, and "none" in any case means empty. web.config
        /// ProductList.PrePreOrdering is then put in front. Example: "available" and "price,!name"
        /// give _PreOrdering "available;price;name" and _PreOrderingDesc "true;true;false".
        /// </summary>
        private void loadPreOrdering()
        {
            _PreOrdering = (string)this.GetConfigValue("PreOrdering", typeof(String), "none");

            if (_PreOrdering.ToLower() == "inherited")
            {
                _PreOrdering = (string)SM.GetConfigValue("Basic1", "PreOrdering", typeof(String), "none");
            }

            // A null from configuration is left as null and then treated as empty by the
            // IsNullOrEmpty checks below.
            if ((_PreOrdering != null) && (_PreOrdering.ToLower() == "none"))
                _PreOrdering = string.Empty;

            string prePreOrdering = SM.GetWebConfigValue("ProductList.PrePreOrdering", string.Empty);
            if (!string.IsNullOrEmpty(prePreOrdering))
            {
                if (!string.IsNullOrEmpty(_PreOrdering) && _PreOrdering.ToLower() != "none")
                {
                    _PreOrdering = prePreOrdering + ";" + _PreOrdering;
                }
                else
                    _PreOrdering = prePreOrdering;
            }

            if (!string.IsNullOrEmpty(_PreOrdering))
            {
                // Commas and semicolons both separate fields. An empty field, for example from a
                // trailing ";", still gets an empty name and a "true" flag.
                string[] arrPreOrdering = _PreOrdering.Replace(',', ';').Split(';');
                _PreOrderingDesc = string.Empty;
                // This local shadows the _Ordering field, so the field is not touched here. The
                // joined names are copied into _PreOrdering after the loop.
                string _Ordering = string.Empty;
                foreach (string s in arrPreOrdering)
                {
                    if (!string.IsNullOrEmpty(_Ordering))
                        _Ordering += ";";
                    if (!string.IsNullOrEmpty(_PreOrderingDesc))
                        _PreOrderingDesc += ";";//ocekava se: true|false;true
                    // A "!" prefix marks ascending order: the name is kept without the "!" and the
                    // flag is "false". Every other field gets "true".
                    if (s.StartsWith("!"))
                    {
                        _Ordering += s.Substring(1);
                        _PreOrderingDesc += "false";
                    }
                    else
                    {
                        _Ordering += s;
                        _PreOrderingDesc += "true";
                    }
                }
                _PreOrdering = _Ordering;
            }
        }
		#endregion

		/// <summary>
		/// The page check looks up the interface by name through reflection and throws if the page
		/// does not implement IInShopBasePage. A PageIndex attribute is taken as an integer or,
		/// when it contains "shop:" (case-sensitive here), as a parsed expression. Example: an
		/// expression that yields the string "3" sets pageIndex to 3.
		/// </summary>
		protected override void DoProcessCollectionTag()
		{
			if (Page.GetType().GetInterface("IInShopBasePage") == null)
				throw new Exception("Control must be placed on IInShopBasePage control!");

			int pageIndex = -1;
			string pageIndexString = PageIndex;
			InshopCollectionItem collectionTag;
			if (!string.IsNullOrEmpty(pageIndexString))
			{
				if (!int.TryParse(pageIndexString, out pageIndex) &&
					pageIndexString.Contains("shop:"))
				{
					Parser parser = new Parser(SM);
                    object val = parser.Parse(pageIndexString);
					if (val != null)
					{
                        if (val is int)
                            pageIndex = (int)val;
                        else
                        {
                            if (val is string)
                            {
                                pageIndexString = (string)val;
                            }
                            else
                                pageIndexString = val.ToString();

                            if (!int.TryParse(pageIndexString, out pageIndex))
                                pageIndex = -1;
                        }
					}
				}
			}

			// Only a positive index from the attribute is used. Otherwise, when there is no
			// current action or the action is "welcome", the page starts at 1, and a numeric
			// "pageindex" in the request, which may be 0 or negative, replaces it. Any other
			// action takes SM.ProductListPageIndex.
			if (pageIndex > 0)
				PageIdx = pageIndex;
			else
			{
                if (String.IsNullOrEmpty(SM.CurrectAction) || SM.CurrectAction.ToLower() == "welcome")
                {
                    PageIdx = 1;
                    //je nutne se podivat jeste do post.querystringu
                    if (System.Web.HttpContext.Current != null)
                    {
                        pageIndexString = System.Web.HttpContext.Current.Request["pageindex"];
                        if (!String.IsNullOrEmpty(pageIndexString) && int.TryParse(pageIndexString, out pageIndex))
                        {
                            PageIdx = pageIndex;
                        }
                    }
                }
				else
					PageIdx = SM.ProductListPageIndex;
			}


			// Any Size that parses as an integer, "0" included, overwrites PageSize. A non-numeric
			// Size leaves it unchanged.
			int size = 0;
			if (Size != string.Empty && int.TryParse(Size, out size))
				this.PageSize = size;

            // The returned identity is stored for the base class, and collectionTag receives the
            // loaded collection with its paging data.
            identity=SM.ProcessCollectionTag(this.GetType().Name, this.CollectionItem, string.Empty, SM.GetTagParams(this), out collectionTag);

			// When nothing is returned, DataSource and paging stay as they were. Otherwise
			// PageSize is replaced by the value the collection actually used.
			if (collectionTag != null)
			{
				DataSource = collectionTag.Collection;
				PageCount = collectionTag.PageCount;
				PageSize = collectionTag.PageSize;
                if (collectionTag.Collection is BusinessLayer.BasicCollection)
                {
                    BusinessLayer.BasicCollection basicCollection = (collectionTag.Collection as BusinessLayer.BasicCollection);
                    //handle attached products!
                    if (basicCollection.SubItemType == typeof(BusinessLayer.SelectedProduct))
                    {
                        basicCollection.CachingType = BusinessLayer.BasicCollection.EnumCollectionCachingType.HandleInTag;
                    }
                }
            }
		}
		
		/// <summary>
		/// ReadConfig must precede the base call, which builds the rows using the page size and
		/// ordering it sets.
		/// </summary>
		protected override void CreateChildControls()
		{
			this.ReadConfig();
			base.CreateChildControls();
		}
		#endregion

       /// <summary>
       /// rozhoduje, jestli sa ma provadet kontrola a priznaku relevance!
       /// </summary>
        protected override bool getIsRefreshRequired(InShopBaseCollectionTagProvider.CachedCollectionTag cachedData, out bool updateCache)
        {
            // A true result from the base is returned unchanged and the checks below are skipped.
            // When the "pricelist" cache part is disabled, every reuse is refused.
            bool isRefreshRequired = base.getIsRefreshRequired(cachedData, out updateCache);
            if (!isRefreshRequired && this.SM.IsCachePartDisabled("pricelist"))
                return true;

            if (!isRefreshRequired && SM != null && SM.Page != null && cachedData.IDList != null)
            { 
                // The second argument passed is the cache creation time. When that is what comes
                // back, the check is skipped, because the value is not later than the creation
                // time.
                DateTime lastDiscussion = StaticFunctions.ConvertToDateTime( this.SM.Page.Application["LastDiscussionTime"], cachedData.CreationTime);

                // Example: the cache was built at 10:00 and a discussion was written at 10:05, but
                // the newest discussion on the cached products is from 09:50. The cache is reused
                // and updateCache is set so it is stored again.
                if (lastDiscussion > cachedData.CreationTime)
                {
                    DateTime lastDiscussionProd = getLastDiscussionWriteForProducts(cachedData.IDList);
                    if (lastDiscussionProd > cachedData.CreationTime)
                    {
                        _noCacheReason = "discussion write";
                        return true;
                    }
                    updateCache = true;//osetreno - bez zmeny, jenom je stare
                }

                // Same two-step test for stock changes: first the application-wide timestamp, then
                // the database maximum for the cached IDs only.
                DateTime lastStoreStateUpdateTime = StaticFunctions.ConvertToDateTime(SM.Page.Application["LastStoreStateUpdateTime"], cachedData.CreationTime);
                if (lastStoreStateUpdateTime > cachedData.CreationTime)
                {
                    DateTime lastDateChange = getLastDateChangeForProducts(cachedData.IDList);
                    if (lastDateChange > cachedData.CreationTime)
                    {
                        _noCacheReason = "store state updated";
                        return true;
                    }
                    updateCache = true;//osetreno - bez zmeny, jenom je stare
                }

                // Same two-step test for ballot writes.
                DateTime lastBallotTime = StaticFunctions.ConvertToDateTime(SM.Page.Application["LastBallotTime"], cachedData.CreationTime);
                if (lastBallotTime > cachedData.CreationTime)
                {
                    DateTime lastBallot = getLastBallotTimeForProducts(cachedData.IDList);
                    if (lastBallot > cachedData.CreationTime)
                    {
                        _noCacheReason = "ballot write";
                        return true;
                    }
                    updateCache = true;//osetreno - bez zmeny, jenom je stare
                }

                // With the "cartcount" field type, rows depend on the cart. The cached list is
                // refused when the cart is not empty and holds any cached product. An empty cart
                // skips the second cart lookup.
                string fieldCountType = (string)this.SM.GetConfigValue("Basic1", "FieldCountType", typeof(string), string.Empty);
                if (fieldCountType.ToLower() == "cartcount")
                {
                    InShopModuleParametersTable ipt = new InShopModuleParametersTable();
                    ipt.Add("Property", "TotalItem");
                    double d = Convert.ToDouble(SM.ProcessTag("GetCart", ipt));
                    bool fatalZero = (d == 0);
                    //ukladat do cache jenom, pokud je v cache  nebo je kosik prazdny...
                    if (!fatalZero)
                    {
                        ipt.Clear();
                        ipt.Add("Property", "this");
                        ICartContentAnalyzer cartItems = SM.ProcessTag("GetCart", ipt) as ICartContentAnalyzer;
                        if (cartItems.ContainsAnyItem(cachedData.IDList))
                        {
                            _noCacheReason = "some item in cart";
                            return true;
                        }
                    }
                }
            }

            return isRefreshRequired;
        }

        /// <summary>
        /// Mirrors the cart test in getIsRefreshRequired. A list is not stored while the cart holds
        /// any of its products, and otherwise the decision is left to the base class.
        /// </summary>
        protected override bool isSaveToCacheDisabled(List<int> idList)
        {
            string fieldCountType = (string)this.SM.GetConfigValue("Basic1", "FieldCountType", typeof(string), string.Empty);
            if (fieldCountType.ToLower() == "cartcount")
            {
                InShopModuleParametersTable ipt = new InShopModuleParametersTable();
                ipt.Add("Property", "TotalItem");
                double d = Convert.ToDouble(SM.ProcessTag("GetCart", ipt));
                bool fatalZero = (d == 0);
                //ukladat do cache jenom, pokud je v cache  nebo je kosik prazdny...
                if (!fatalZero)
                {
                    ipt.Clear();
                    ipt.Add("Property", "this");
                    ICartContentAnalyzer cartItems = SM.ProcessTag("GetCart", ipt) as ICartContentAnalyzer;
                    if (cartItems.ContainsAnyItem(idList))
                    {
                        return true;
                    }
                }
            }

            return base.isSaveToCacheDisabled(idList);
        }

        /// <summary>
        /// Builds SQL from the named query "LastDiscussionTimeForProductsIN", with an empty filter
        /// and ordering and the product IDs as the IN list. It reads the first column of the first
        /// row. When there are no rows or the value is NULL, it returns DateTime.MinValue, which
        /// never exceeds a creation time.
        /// </summary>
        private DateTime getLastDiscussionWriteForProducts(List<int> idList)
        {
            DateTime lastDiscussion = DateTime.MinValue;
            BusinessLayer.BusinessConfig.SqlReadQueryConfig qconfig = (BusinessLayer.BusinessConfig.SqlReadQueryConfig)SM.BusinessCore.Config.GetSqlQuery("LastDiscussionTimeForProductsIN");
            BusinessLayer.DynSql.SqlProcedure procedure = new BusinessLayer.DynSql.SqlProcedure(new FilterRoot(), new OrderingSet(),
                qconfig, new MappedTableList(), SM.BusinessCore.UserSession.IDAccount);
            procedure.SelectedFields = new SelectedFields();
            procedure.InOperatorList = idList.ToArray();
            CommandType cType;
            SqlParameter[] sqlParams;
            BusinessLayer.DynSql.EnumProcedureType pType;
            string sql = procedure.ToSql(Quaretix.InShop.BusinessLayer.DynSql.EnumProcedureType.ALL, out cType, out sqlParams, out pType);
            using (SqlDataReader reader = SM.DBEngine.ExecuteReader(cType, sql))
            {
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                        lastDiscussion = reader.GetDateTime(0);
                }
            }
            return lastDiscussion;
        }

        /// <summary>
        /// Same pattern as the discussion lookup, using the "LastBallotTimeForProductsIN" query.
        /// </summary>
        private DateTime getLastBallotTimeForProducts(List<int> idList)
        {
            DateTime lastBallot = DateTime.MinValue;
            BusinessLayer.BusinessConfig.SqlReadQueryConfig qconfig = (BusinessLayer.BusinessConfig.SqlReadQueryConfig)SM.BusinessCore.Config.GetSqlQuery("LastBallotTimeForProductsIN");
            BusinessLayer.DynSql.SqlProcedure procedure = new BusinessLayer.DynSql.SqlProcedure(new FilterRoot(), new OrderingSet(),
                qconfig, new MappedTableList(), SM.BusinessCore.UserSession.IDAccount);
            procedure.SelectedFields = new SelectedFields();
            procedure.InOperatorList = idList.ToArray();
            CommandType cType;
            SqlParameter[] sqlParams;
            BusinessLayer.DynSql.EnumProcedureType pType;
            string sql = procedure.ToSql(Quaretix.InShop.BusinessLayer.DynSql.EnumProcedureType.ALL, out cType, out sqlParams, out pType);
            using (SqlDataReader reader = SM.DBEngine.ExecuteReader(cType, sql))
            {
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                        lastBallot = reader.GetDateTime(0);
                }
            }
            return lastBallot;
        }

        /// <summary>
        /// Vrati dobu posledni zmeny ve skladu pro vsechny produkty v zadani.
        /// </summary>
        private DateTime getLastDateChangeForProducts(List<int> idList)
        {
            // Same pattern, using "LastDateChangeForProductsIN". DateTime.MinValue means no
            // recorded change.
            DateTime lastChange = DateTime.MinValue;
            BusinessLayer.BusinessConfig.SqlReadQueryConfig qconfig = (BusinessLayer.BusinessConfig.SqlReadQueryConfig)SM.BusinessCore.Config.GetSqlQuery("LastDateChangeForProductsIN");
            BusinessLayer.DynSql.SqlProcedure procedure = new BusinessLayer.DynSql.SqlProcedure(new FilterRoot(), new OrderingSet(),
                qconfig, new MappedTableList(), SM.BusinessCore.UserSession.IDAccount);
            procedure.SelectedFields = new SelectedFields();
            procedure.InOperatorList = idList.ToArray();
            CommandType cType;
            SqlParameter[] sqlParams;
            BusinessLayer.DynSql.EnumProcedureType pType;
            string sql = procedure.ToSql(Quaretix.InShop.BusinessLayer.DynSql.EnumProcedureType.ALL, out cType, out sqlParams, out pType);
            using (SqlDataReader reader = SM.DBEngine.ExecuteReader(cType, sql))
            {
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                        lastChange = reader.GetDateTime(0);
                }
            }
            return lastChange;
        }
	}

	#region GetProduct Block
	/// <summary>
	/// Item tag that ProductList names for each row. It only carries the attributes that describe
	/// which product data to render.
	/// </summary>
	[ToolboxData("<{0}:c runat=server />")]
	public class GetProduct : InshopBaseCollectionItemProvider, IPropertyListProvider
	{
		#region Fields
		/// <summary>
		/// Defaults to the literal text "empty", not to an empty string.
		/// </summary>
		private string _IncludeGeneral = "empty";

		private string _UrlParams = string.Empty;

        private string _UrlCanonical = string.Empty;

		private string _IDProduct = string.Empty;

		private string _CatalogueNumber = string.Empty;

		private string _PriceList = string.Empty;
		private string _IDLevel = string.Empty;

        /// <summary>
        /// cílový rodič kolekce subitemů GetProduct
        /// </summary>
        public override string ParentCollectionType
        {
            get { return base.ParentCollectionType; }
            set { base.ParentCollectionType = value; }
        }

        /// <summary>
        /// Nazev tabulky, z ni se maji vratit obecne informace
        /// </summary>
		[Bindable(true), Category("Data")]
		public string IncludeGeneral { get { return _IncludeGeneral; } set { _IncludeGeneral = value; } }

        /// <summary>
        /// Parametry do webovych adres
        /// </summary>
		[Bindable(true)]
		[Category("Data")]
		public string UrlParams { get { return _UrlParams; } set { _UrlParams = value; } }

        /// <summary>
        /// Parametry do webovych adres
        /// </summary>
        [Bindable(true)]
		[Category("Data")]
		public string UrlCanonical { get { return _UrlCanonical; } set { _UrlCanonical = value; } }

        /// <summary>
        /// ID produktu
        /// </summary>
        [Bindable(true)]
		[Category("Data")]
		public string ProductID { get { return _IDProduct; } set { _IDProduct = value; } }

        /// <summary>
        /// Katalogové číslo
        /// </summary>
        [Bindable(true)]
		[Category("Data")]
		public string CatalogueNumber { get { return _CatalogueNumber; } set { _CatalogueNumber = value; } }

		[Bindable(true), Category("Data")]
		public string DoHtmlParagraph { get; set; }

		/// <summary>
		/// ID Cenového algoritmu
		/// </summary>
		[ParsingType(ParseType.PropertyPathAndString)]
		public string PriceList { get { return _PriceList; } set { _PriceList = value; } }

		[ParsingType(ParseType.PropertyPathAndString)]
		public string IDLevel { get { return _IDLevel; } set { _IDLevel = value; } }

		public string FormatEnabled { get; set; }

		public string LangCode { get; set; }

		#endregion
	}

	#endregion

    /// <summary>
    /// Sub-collection of group components with rows rendered by GetComponent. The page size is kept
    /// in this class and starts at 1000.
    /// </summary>
    [ToolboxData("<{0}:GetGroupComponents runat=server></{0}:GetGroupComponents>")]
    public class GetGroupComponents : InshopBaseSubCollectionProvider
    {
        private int _PageSize = 1000;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

		public override string CollectionItem
        {
            get { return "GetComponent"; }
        }

        /// <summary>
        /// Urceni poradi polozek kolekce, seznam poli oddeleny carkou,
        /// kde kazde pole obsahuje nazev poli a volitelne priznak sestupneho razeni DESC
        /// </summary>
        public string Ordering { get; set; }

        public override string CollectionAction
        {
            get { return ""; }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

	}

    /// <summary>
    /// Same as GetGroupComponents without the Ordering attribute: rows use GetComponent and the
    /// page size starts at 1000.
    /// </summary>
    [ToolboxData("<{0}:ComponentsList runat=server></{0}:ComponentsList>")]
    public class ComponentsList : InshopBaseSubCollectionProvider
    {
        private int _PageSize = 1000;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

		public override string CollectionItem
        {
            get { return "GetComponent"; }
        }

        public override string CollectionAction
        {
            get { return ""; }
        }
    }

    /// <summary>
    /// Both overrides only forward to the base class.
    /// </summary>
    [ToolboxData("<{0}:GetComponent runat=server />")]
    public class GetComponent : InshopBaseCollectionItemProvider
    {
        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }

	/// <summary>
	/// Common base for the parameter lists below. Rows are rendered by GetProperty, and the page
	/// size, kept here, starts at 100.
	/// </summary>
	public class PropertiesList : InshopBaseSubCollectionProvider, IPropertyListProvider
    {
        private int _PageSize = 100;
        public override int PageSize
        {
            get{return _PageSize;}
            set{_PageSize = value;}
        }
        /// <summary>
        /// Urceni poradi produktu, seznam poli oddeleny carkou,
        /// kde kazde pole obsahuje nazev poli a volitelne priznak sestupneho razeni DESC
        /// </summary>
        public string Ordering { get; set; }
		public string Descending { get; set; }

        public override string CollectionItem
        {
            get { return "GetProperty"; }
        }

		public override string CollectionAction
		{
			get { return ""; }
        }

        /// <summary>
        /// Urceni typu vypisovanych parametru
        /// napr.: vsechny, klicove, pomocne, aplikace, dodani, servis
        /// </summary>
		public string Kinds { get; set; }
    }

    [ToolboxData("<{0}:ParametersList runat=server></{0}:ParametersList>")]
    public class ParametersList : PropertiesList
    {
        /// <summary>
        /// ID produktu
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// Public backing field of OnlyMain, so assigning either one changes the other.
        /// </summary>
        public string _onlyMain;

        /// <summary>
        /// ID produktu
        /// </summary>
        public string ProductID
        {
            get 
			{ 
				return _ProductID;
			}
            set { _ProductID = value; }
        }

        public string OnlyMain
        {
            get
            {
                return _onlyMain;
            }
            set { _onlyMain = value; }
        }

        /// <summary>
        /// Restrikce pro nacitani dat
        /// </summary>
        public string Restrictions { get; set; }

        /// <summary>
        /// Povolene hodnoty (!konstanty!): AND, OR
        /// </summary>
        public string RestrictionOperator { get; set; }
    }

    /// <summary>
    /// Inherits every attribute of ParametersList and adds nothing.
    /// </summary>
    [ToolboxData("<{0}:GroupParametersList runat=server></{0}:ParametersList>")]
    public class GroupParametersList : ParametersList
    {
    }

    /// <summary>
    /// Rows are rendered by GetProductPrice. Only ProductID is added to the base sub-collection.
    /// </summary>
    [ToolboxData("<{0}:ProductAmountPrices runat=server></{0}:ProductAmountPrices>")]
    public class ProductAmountPrices : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// ID produktu
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// ID produktu
        /// </summary>
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        public override string CollectionItem
        {
            get { return "GetProductPrice"; }
        }
    }

    /// <summary>
    /// Same shape as ProductAmountPrices: ProductID plus rows rendered by GetProductPrice.
    /// </summary>
    [ToolboxData("<{0}:ProductPrices runat=server></{0}:ProductPrices>")]
    public class ProductPrices : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// ID produktu
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// ID produktu
        /// </summary>
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        public override string CollectionItem
        {
            get { return "GetProductPrice"; }
        }
    }

    [ToolboxData("<{0}:GetProductPrice runat=server />")]
    public class GetProductPrice : InshopBaseCollectionItemProvider
    {
    }

    /// <summary>
    /// Lists the categories a product belongs to, with rows rendered by GetLevel. The include flags
    /// are passed as strings.
    /// </summary>
    [ToolboxData("<{0}:ProductInLevels runat=server></{0}:ProductInLevels>")]
    public class ProductInLevels : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// ID produktu
        /// </summary>
        private string _ProductID;
        /// <summary>
        /// ID produktu
        /// </summary>
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

		public string OnlyCategories { get; set; }

        public string IncludeRoot { get; set; }

        public string IncludeDepartment { get; set; }

        public string IncludeCategorization { get; set; }

        public override string CollectionItem
        {
            get { return "GetLevel"; }
        }
    }

    /// <summary>
    /// Kolekce slouzici k vypisu parametru produktu urcenych k porovnani produktu.
    /// </summary>
    [ToolboxData("<{0}:CompareParametersList runat=server></{0}:CompareParametersList>")]
    public class CompareParametersList : PropertiesList
    {
    }

    /// <summary>
    /// Kolekce zobrazujici podporovane parametry v urcene Kategorii z hlediska filtrace Libovolného/čeho
    /// Tzn.: Libovolne zvolte zobraz produkty z kategorie.. filtrovane parametry v ni
    /// </summary>
    [ToolboxData("<{0}:ParametersListInLevel runat=server></{0}:ParametersList>")]
    public class ParametersListInLevel : PropertiesList
    {
        /// <summary>
        /// ID kategorie
        /// </summary>
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.PropertyPathAndString)]
        public string LevelID { get; set; }

		/// <summary>
		/// Same mapping as ProductList.CachingEnabled: null uses the default, "1" or "true" gives
		/// Manual, "auto" gives Automatic, and anything else gives Disabled.
		/// </summary>
		public string CachingEnabled { get; set; }

		protected override EnumTagCachingMode getTagCachingMode()
		{
			if (this.CachingEnabled == null)
			{
				if (!_defaultTagCachingMode.HasValue)
					_defaultTagCachingMode = evalDefaultTagCachingMode();

				return _defaultTagCachingMode.Value;
			}
			else if (this.CachingEnabled == "1" || this.CachingEnabled.ToLower() == "true")
				return EnumTagCachingMode.Manual;
			else if (this.CachingEnabled.ToLower() == "auto")
				return EnumTagCachingMode.Automatic;
			else
				return EnumTagCachingMode.Disabled;
		}

		/// <summary>
		/// Returning true makes the full query part of the cache key, so different levels or
		/// filters are cached separately.
		/// </summary>
		protected override bool isFullQueryInCacheKeyRequired()
		{
			return true;
		}

        #region Configurations
        /// <summary>
        /// Reads ParametersListInLevel.DefaultCachingMode, then CollectionTag.DefaultCachingMode.
        /// Unlike ProductList, a missing or unparsable value gives Disabled.
        /// </summary>
        InShopBaseCollectionTagProvider.EnumTagCachingMode evalDefaultTagCachingMode()
        {
            string str = System.Web.Configuration.WebConfigurationManager.AppSettings["ParametersListInLevel.DefaultCachingMode"];

            if (string.IsNullOrEmpty(str))
                str = System.Web.Configuration.WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];

            if (!string.IsNullOrEmpty(str))
            {
                if (str.ToLower() == "auto")
                    return EnumTagCachingMode.Automatic;
                else
                {
                    EnumTagCachingMode mode = EnumTagCachingMode.Disabled;
                    if (Enum.TryParse(str, out mode))
                    {
                        return mode;
                    }
                }
            }

            return EnumTagCachingMode.Disabled;
        }

        /// <summary>
        /// Kept separately from ProductList's default, and also filled once per application domain.
        /// </summary>
        static Nullable<EnumTagCachingMode> _defaultTagCachingMode;
		#endregion

    }

    /// <summary>
    /// Kolekce zobrazujici podporovane parametry z hlediska filtrace
    /// </summary>
    [ToolboxData("<{0}:ParametersListInCoupledProducts runat=server></{0}:ParametersList>")]
    public class ParametersListInCoupledProducts : PropertiesList
    {
    }

    /// <summary>
    /// Property list that also accepts a ValueOrdering attribute.
    /// </summary>
    [ToolboxData("<{0}:SelectablePropertiesList runat=server></{0}:SelectablePropertiesList>")]
    public class SelectablePropertiesList : PropertiesList
    {
        public string ValueOrdering { get; set; }
    }
}
