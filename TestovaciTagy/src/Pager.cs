/*
 * Builds a paging control from a user-control template. The template is loaded into a
 * LayoutContainer, and the controls with the IDs First, Previous, Next, Last and Up are looked up
 * in it; each gets a target URL and either its normal or its alternative image. The current page
 * and page count are resolved from SM, the enclosing collection tag and the query string. The URL
 * form depends on whether the listing is a level listing, a search, or a product detail that is
 * walked one product at a time. Child controls are built at Init, so the links are fixed before
 * later page events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.IO;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.ShopManagerInterface;
using Quaretix.InShop.Misc;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Naming container for the instantiated template; its empty RenderBeginTag and RenderEndTag
    /// suppress the wrapping element, so only the template's markup is written.
    /// </summary>
    public class LayoutContainer : WebControl, INamingContainer
    {

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }
    }

    public class Pager : WebControl, INamingContainer
    {

        /// <summary>
        /// Holds the instantiated template and is replaced on each CreateChildControls.
        /// </summary>
        private LayoutContainer container = null;

        /// <summary>
        /// Set by AddLinks from the template by ID; any of them may be null when the template has
        /// no such control.
        /// </summary>
        protected IncludeLinkedImage First;
        protected IncludeLinkedImage Previous;
        protected IncludeLinkedImage Next;
        protected IncludeLinkedImage Last;

        protected IncludeLinkedImage Up;

        Page page = null;
        Quaretix.InShop.ShopManager.ShopManager _SM;

        /// <summary>
        /// Resolved once per instance from the control tree and cached in _SM; AddLinks later
        /// relies on that cache.
        /// </summary>
        public Quaretix.InShop.ShopManager.ShopManager SM
        {
            get
            {
                if (this._SM == null)
                    this._SM = Quaretix.InShop.ShopManager.ShopManager.GetShopManagerForControl(this);
                return this._SM;
            }
        }

        /// <summary>
        /// Relative name that CreateChildControls resolves through SM.GetTemplatePath and then
        /// overwrites with the resolved path.
        /// </summary>
        private string _templatePath = "Pager.ascx";

        [Bindable(true), Category("Appearance"), DefaultValue("Pager.ascx")]
        public string TemplatePath
        {
            get { return this._templatePath; }
            set { this._templatePath = value; }
        }
       
        ITemplate layout;
        /// <summary>
        /// Can be set from markup; a template file found on disk replaces it.
        /// </summary>
        [TemplateContainer(typeof(LayoutContainer))]
        public ITemplate Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        /// <summary>
        /// Reading Controls first builds the children, so outside code never sees the collection
        /// before the template is loaded.
        /// </summary>
        public override ControlCollection Controls
        {
            get {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Prefers SM.ActualCollectionPageCount, then the collection tag's PageCount. If both are
        /// zero and the listing is a level listing or a text or advanced search, it runs the
        /// GetProductCount tag with the collection's parameters and divides the result by the page
        /// size. Every read repeats this, so a read may run the tag again.
        /// </summary>
        public int PageCount
        {
            get
            {
                int pc = this.SM.ActualCollectionPageCount;
                if (pc > 0)
                    return pc;
                else if (this.CollContainer == null)
                    return pc;
                else
                {
                    pc = this.CollContainer.PageCount;
                    if (pc > 0)
                        return pc;

                    string action = this.CollContainer.CollectionAction;
                    bool levelPaging = IsLevelPaging(this.SM, ref action);

                    if (levelPaging || this.SM.IsTextSearch || this.SM.IsAdvancedSearch)
                    {
                        InShopModuleParametersTable itp = this.SM.GetTagParams(this.CollContainer);
                        object countObj = this.SM.ProcessTag("GetProductCount", itp);
                        // Only an int result is used; anything else leaves the count at zero.
                        if (countObj != null && countObj is int)
                        {
                            int count = (int)countObj;
                            // The SM page size wins; the collection's own PageSize is used only
                            // when SM reports zero.
                            int posibCustomPageSize = this.SM.ActualCollectionPageSize;
                            if (posibCustomPageSize == 0)
                            {
                                posibCustomPageSize = this.CollContainer.PageSize;
                            }

                            // Rounds up so a partial last page counts: 45 products at 20 per page
                            // give ceil(2.25) = 3 pages.
                            pc = Convert.ToInt32(Math.Ceiling(count / (double)posibCustomPageSize));
                        }
                    }
                    return pc;
                }
            }
        }

        /// <summary>
        /// Resolves the 1-based current index in this order: SM.ActualCollectionPageIndex first. If
        /// that is zero, ProductListPageIndex is used for level listings, searches or the
        /// dochangetecdocsortimentgroup action, and ActualProductIndex overrides it when a product
        /// detail is shown. Next comes the PageIndex query value, and otherwise 1.
        /// </summary>
        public int PageIdx
        {
            get
            {
                int pi = this.SM.ActualCollectionPageIndex;
                if (pi == 0 && this.CollContainer != null)
                {
                    string action = this.CollContainer.CollectionAction;
                    // IsLevelPaging may rewrite action to dosearch, and the comparisons below see
                    // the rewritten value.
                    bool levelPaging = IsLevelPaging(this.SM, ref action);

                    if (levelPaging || this.SM.IsAdvancedSearch || this.SM.IsTextSearch || action.ToLower()=="dochangetecdocsortimentgroup")
                        pi = this.SM.ProductListPageIndex;

                    bool viewingDetailedProduct = (action.ToLower() == "doviewproductdetail");
                    if (viewingDetailedProduct)
                        pi = this.SM.ActualProductIndex;
                }
                //Zkusíme načxít PageIndex z Query stringu a to null if třeba nebyl nastaven koletvion ani pouze pro tento výpis
                if (pi == 0)
                {
                    if (HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Request.QueryString["PageIndex"] != null)
                    {
                        string s_pi = HttpContext.Current.Request.QueryString["PageIndex"];
                        // A parsed query value is returned as it is, even 0 or a negative number;
                        // text that fails to parse leaves pi at 0, which then becomes 1.
                        if (!string.IsNullOrEmpty(s_pi) && Int32.TryParse(s_pi, out pi))
                            return pi;
                    }
                    //Pokud se ani z Query stringu index strany nepovedl vytisknout, nastavím se na první
                    if (pi == 0)
                        pi = 1;
                }
                return pi;
            }

        }

        /// <summary>
        /// Empty, so the pager writes no outer element around the template.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// Extra text appended after an ampersand to the listing and Up links, used verbatim and
        /// not encoded.
        /// </summary>
        private string _ParamsToUrl = string.Empty;
        public string ParamsToUrl
        {
            get { return _ParamsToUrl; }
            set
            {
                _ParamsToUrl = value;
            }
        }

        /// <summary>
        /// Captures the current page handler and builds the children before base.OnInit raises
        /// Init, so the template's controls and their URLs exist from the start of the page cycle.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.page = HttpContext.Current.CurrentHandler as Page;
            EnsureChildControls() ;
            base.OnInit(e);
        }


        protected override void CreateChildControls()
        {
            // SM.CurrentTemplate points at the pager template only while it is loaded,
            // instantiated and linked; finally restores the previous value even if any step
            // throws.
            string previousTemplate = this.SM.CurrentTemplate;

            try
            {
                if (page == null)
                    page = HttpContext.Current.CurrentHandler as Page;

                // Clearing first lets a repeated call rebuild the tree instead of stacking a
                // second container.
                Controls.Clear();

                // this is the template container
                this.container = new LayoutContainer();

                // find the user control
                TemplatePath = SM.GetTemplatePath(TemplatePath, Misc.GlobalConstants.TemplatePosition.Path, SM.ActualTemplateSetDirectory);
                // When the resolved file does not exist, Layout keeps any template given in
                // markup; if neither exists, nothing is added and no links are set.
                if (System.IO.File.Exists(page.Server.MapPath(this.TemplatePath)))
                {
                    SM.CurrentTemplate = this.TemplatePath;
                    this.Layout = page.LoadTemplate(TemplatePath);
                }

                // render the template as part of the container
                if (Layout != null)
                {
                    Layout.InstantiateIn(this.container);
                    Controls.Add(this.container);

                    // AddLinks runs after instantiation because it searches the new container for
                    // the link controls.
                    AddLinks(container);
                }
            }
            finally
            {
                SM.CurrentTemplate = previousTemplate;
            }
        }


        /// <summary>
        /// Ensures the children exist even if they were not built at Init.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.Render(writer);
        }


        /// <summary>
        /// Depth-first search by ID through the whole subtree that returns the first match; unlike
        /// FindControl it crosses naming containers. Returns null when nothing matches.
        /// </summary>
        private Control FindControlRecursiveDown(Control container, string id)
        {
            if (container.ID == id)
                return container;

            foreach (Control cntr in container.Controls)
            {
                if (cntr.ID == id)
                    return cntr;

                if (cntr.HasControls())
                {
                    Control tmp = FindControlRecursiveDown(cntr, id);
                    if (tmp != null && tmp.ID == id)
                        return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks up through Parent until it finds a control whose type derives from
        /// RequestedBaseType. IsSubclassOf is false for the exact type, so an instance of that type
        /// itself is skipped and the search continues above it.
        /// </summary>
        protected Control FindControlRecursiveUp(Control ctrl, System.Type RequestedBaseType)
        {
            Control requestedControl = null;
            if (ctrl.GetType().IsSubclassOf(RequestedBaseType))
                return ctrl;
            else
            {
                requestedControl = this.FindControlRecursiveUp(ctrl.Parent, RequestedBaseType); // recursion
                return requestedControl;
            }
        }

        /// <summary>
        /// Nearest ancestor deriving from InShopBaseCollectionTagProvider, found once and cached.
        /// PageCount and PageIdx fall back to SM alone when it is null, while AddLinks reads it
        /// without a check and needs it to be present.
        /// </summary>
        internal InShopBaseCollectionTagProvider CollContainer
        {
            get
            {
                if (this._CollContainer == null)
                    this._CollContainer = (InShopBaseCollectionTagProvider)this.FindControlRecursiveUp(this, typeof(InShopBaseCollectionTagProvider));
                return this._CollContainer;
            }
        }
        InShopBaseCollectionTagProvider _CollContainer = null;

        /// <summary>
        /// Sets the URL and image of each link control the template contains. Backward links are
        /// disabled with their AltImg on page 1, and forward links on the last page. Otherwise a
        /// link gets SuccImg and a target built in one of three ways: a neighbouring product of the
        /// getproduct collection when a product detail is shown, a query on the current URL for
        /// searches and other actions, or a friendly dochangelevel URL for level listings.
        /// </summary>
        private void AddLinks(Control container)
        {
            string action = CollContainer.CollectionAction;
            string parentAction = CollContainer.ParentCollectionAction;

            // The casts require that any control with these IDs is an IncludeLinkedImage; a
            // missing ID just leaves the field null.
            First = (IncludeLinkedImage)FindControlRecursiveDown(container, "First");
            Previous = (IncludeLinkedImage)FindControlRecursiveDown(container, "Previous");
            Next = (IncludeLinkedImage)FindControlRecursiveDown(container, "Next");
            Last = (IncludeLinkedImage)FindControlRecursiveDown(container, "Last");

            Up = (IncludeLinkedImage)FindControlRecursiveDown(container, "Up");

            string templateSuffix = string.Empty;
            string viewTypeSuffix = string.Empty;
            // Same rule as in PageIndexer: Template takes precedence, and only one of the two
            // suffixes is added.
            if (HttpContext.Current.Request.QueryString["Template"] != null)
                templateSuffix = "&template=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["Template"]);
            else if (HttpContext.Current.Request.QueryString["ViewType"] != null)
                viewTypeSuffix = "&viewtype=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["ViewType"]);

            // Base for query-style links: the current absolute URL with its query removed, so the
            // new action and page replace the old ones.
            String url = CleanUrl();

            // params to the URL, not obligatory (may not really be URL parameters)
            string parsUrl = "";

            if (!string.IsNullOrEmpty(this._ParamsToUrl))
                parsUrl = "&" + this._ParamsToUrl;

            // For dochangelevel with active filters this turns action into dosearch, so listing
            // links rerun the search; it runs before the empty-action fallback below.
            bool levelPaging = IsLevelPaging(this.SM, ref action);
            bool viewingDetailedProduct = (action.ToLower() == "doviewproductdetail");

            // An action that is still empty falls back to SM.CurrectAction; viewingDetailedProduct
            // was already computed from the value before this fallback.
            if(String.IsNullOrEmpty(action))
                action =  this.SM.CurrectAction;

            // This one table is reused by every link below. Keys written for one link, such as
            // itemIdx or the ordering keys, are still present when later links are built, and each
            // link overwrites pageindex before use.
            Hashtable searchQuery = SM.BasicSearchQueryForListing;
            
            // první
            if (First != null)
            {
                if (PageIdx != 1)
                {
                    if (viewingDetailedProduct)
                    {
                        // In detail mode PageIdx is the product's 1-based position and the
                        // collection is 0-based, so First takes element 0.
                        string collectionIdentity = (string)this.SM.GetCollectionIdentity("getproduct");
                        BusinessLayer.SelectedProductCollection prodColl = this.SM.GetCollectionByKey(collectionIdentity) as BusinessLayer.SelectedProductCollection;
                        if (prodColl != null)
                        {
                            int idx = 0;
                            searchQuery["itemIdx"] = 0;
                            First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, prodColl[idx], "doviewproductdetail", searchQuery);
                            First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute( First.SuccImg);
                        }
                    }
                    else if (!levelPaging)
                    {
                        // Reached only when the action was empty and the SM.CurrectAction fallback
                        // is doviewproductdetail; then a friendly URL to ActualDetailedProduct
                        // with pageindex 1 is built instead of a query.
                        if (action.ToLower() != "doviewproductdetail")
                            First.NavigateUrl = url + "?action=" + action + this.SM.BasicSearchQueryForListingAsString + this.SM.OrderingQueryStringAsString + this.SM.OrderingTypeQueryStringAsString + "&pageindex=1" + templateSuffix + viewTypeSuffix + parsUrl;
                        else
                        {
                            searchQuery["pageindex"] = 1;
                            First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, this.SM.ActualDetailedProduct, "doviewproductdetail", searchQuery);
                        }
                    }
                    else
                    {
                        searchQuery["pageindex"] = 1;
                        // Ordering keys are copied in so the friendly level URL keeps the current
                        // sort; _SM is read directly here and is already filled because SM was
                        // read earlier.
                        if (_SM.OrderingQueryString != null)
                        {
                            foreach (string key in _SM.OrderingQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingQueryString[key];
                            }
                        }
                        if (_SM.OrderingTypeQueryString != null)
                        {
                            foreach (string key in _SM.OrderingTypeQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingTypeQueryString[key];
                            }
                        }
                        First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, SM.SelectedLevel, "dochangelevel", searchQuery) + templateSuffix + viewTypeSuffix + parsUrl;
                    }

                    First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(First.SuccImg);

                }
                else
                {
                    // On page 1 First is disabled and shows its alternative image, and no URL is
                    // set.
                    First.Disabled = true;
                    First.UseAlt = true;
                    First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(First.AltImg);
                }
            }
            // předchozí
            if (Previous != null)
            {
                if (PageIdx != 1)
                {
                    if (viewingDetailedProduct)
                    {
                        string collectionIdentity = (string)this.SM.GetCollectionIdentity("getproduct");
                        BusinessLayer.SelectedProductCollection prodColl = this.SM.GetCollectionByKey(collectionIdentity) as BusinessLayer.SelectedProductCollection;
                        if (prodColl != null)
                        {
                            // Inside this guard the expression always yields PageIdx - 1; with
                            // PageIdx 3 the link gets itemIdx 1 and prodColl[1], the second
                            // product.
                            int idx = (PageIdx != 1) ? (PageIdx - 1) : 1;
                            searchQuery["itemIdx"] = idx - 1;
                            Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, prodColl[idx - 1], "doviewproductdetail", searchQuery);
                            Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute (Previous.SuccImg);
                        }
                    }
                    else if (!levelPaging)
                    {
                        if (action.ToLower() != "doviewproductdetail")
                            Previous.NavigateUrl = url + "?action=" + action + this.SM.BasicSearchQueryForListingAsString + this.SM.OrderingQueryStringAsString + this.SM.OrderingTypeQueryStringAsString + "&pageindex=" + Convert.ToString(((PageIdx != 1) ? (PageIdx - 1) : 1)) + templateSuffix + viewTypeSuffix + parsUrl;
                        else
                        {
                            searchQuery["pageindex"] = (PageIdx != 1) ? (PageIdx - 1) : 1;
                            Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, this.SM.ActualDetailedProduct, "doviewproductdetail", searchQuery);
                        }
                        Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Previous.SuccImg);
                    }
                    else
                    {
                        if (_SM.OrderingQueryString != null)
                        {
                            foreach (string key in _SM.OrderingQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingQueryString[key];
                            }
                        }
                        if (_SM.OrderingTypeQueryString != null)
                        {
                            foreach (string key in _SM.OrderingTypeQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingTypeQueryString[key];
                            }
                        }

                        searchQuery["pageindex"] = (PageIdx != 1) ? (PageIdx - 1) : 1;
                        Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, SM.SelectedLevel, "dochangelevel", searchQuery) + templateSuffix + viewTypeSuffix + parsUrl;
                    }
                }
                else
                {
                    Previous.Disabled = true;
                    Previous.UseAlt = true;
                    Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Previous.AltImg);
                }

            }

            // next
            if (Next != null) {
                if (PageIdx != PageCount)
                {
                    if (viewingDetailedProduct)
                    {
                        string collectionIdentity = (string)this.SM.GetCollectionIdentity("getproduct");
                        BusinessLayer.SelectedProductCollection prodColl = this.SM.GetCollectionByKey(collectionIdentity) as BusinessLayer.SelectedProductCollection;
                        if (prodColl != null)
                        {
                            // With PageIdx 3 the next product is idx 4, which gives itemIdx 3 and
                            // prodColl[3]; PageCount is read again for each comparison.
                            int idx = (PageIdx != PageCount) ? (PageIdx + 1) : PageCount;
                            searchQuery["itemIdx"] = idx - 1;
                            Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, prodColl[idx - 1], "doviewproductdetail", searchQuery);
                            Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.SuccImg);
                        }
                    }
                    else if (!levelPaging)
                    {
                        if (action.ToLower() != "doviewproductdetail")
                            Next.NavigateUrl = url + "?action=" + action + this.SM.BasicSearchQueryForListingAsString + this.SM.OrderingQueryStringAsString + this.SM.OrderingTypeQueryStringAsString + "&pageindex=" + Convert.ToString(((PageIdx != PageCount) ? (PageIdx + 1) : PageCount)) + templateSuffix + viewTypeSuffix + parsUrl;
                        else
                        {
                            searchQuery["pageindex"] = (PageIdx != PageCount) ? (PageIdx + 1) : PageCount;
                            Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, this.SM.ActualDetailedProduct, "doviewproductdetail", searchQuery);
                        }

                        Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.SuccImg);
                    }
                    else
                    {
                        if (_SM.OrderingQueryString != null)
                        {
                            foreach (string key in _SM.OrderingQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingQueryString[key];
                            }
                        }
                        if (_SM.OrderingTypeQueryString != null)
                        {
                            foreach (string key in _SM.OrderingTypeQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingTypeQueryString[key];
                            }
                        }

                        searchQuery["pageindex"] = (PageIdx != PageCount) ? (PageIdx + 1) : PageCount;
                        Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, SM.SelectedLevel, "dochangelevel", searchQuery) + templateSuffix + viewTypeSuffix + parsUrl;
                    }
                }
                else
                {
                    Next.Disabled = true;
                    Next.UseAlt = true;
                    Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.AltImg);
                }
            }

            // poslední
            if (Last != null)
            {
                if (PageIdx != PageCount)
                {
                    if (viewingDetailedProduct)
                    {
                        string collectionIdentity = (string)this.SM.GetCollectionIdentity("getproduct");
                        BusinessLayer.SelectedProductCollection prodColl = this.SM.GetCollectionByKey(collectionIdentity) as BusinessLayer.SelectedProductCollection;
                        if (prodColl != null)
                        {
                            // Last takes element PageCount - 1, so in detail mode PageCount must
                            // not exceed the size of the collection.
                            int idx = PageCount;
                            searchQuery["itemIdx"] = idx - 1;
                            Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, prodColl[idx - 1], "doviewproductdetail", searchQuery);
                            Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.SuccImg);
                        }
                    }
                    else if (!levelPaging)
                    {
                        if (action.ToLower() != "doviewproductdetail")
                            Last.NavigateUrl = url + "?action=" + action + this.SM.BasicSearchQueryForListingAsString + this.SM.OrderingQueryStringAsString + this.SM.OrderingTypeQueryStringAsString + "&pageindex=" + PageCount.ToString() + templateSuffix + viewTypeSuffix + parsUrl;
                        else
                        {
                            searchQuery["pageindex"] = PageCount;
                            Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, this.SM.ActualDetailedProduct, "doviewproductdetail", searchQuery);
                        }

                        Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.SuccImg);
                    }
                    else
                    {
                        if (_SM.OrderingQueryString != null)
                        {
                            foreach (string key in _SM.OrderingQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingQueryString[key];
                            }
                        }
                        if (_SM.OrderingTypeQueryString != null)
                        {
                            foreach (string key in _SM.OrderingTypeQueryString.Keys)
                            {
                                searchQuery[key] = _SM.OrderingTypeQueryString[key];
                            }
                        }

                        searchQuery["pageindex"] = PageCount;
                        Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, SM.SelectedLevel, "dochangelevel", searchQuery) + templateSuffix + viewTypeSuffix + parsUrl;
                    }
                }
                else
                {
                    Last.Disabled = true;
                    Last.UseAlt = true;
                    Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.AltImg);
                }
            }

            // Up is built only when the collection reports a parent action. Its level test is
            // recomputed from parentAction without rewriting it, so a filtered parent keeps its
            // own action in the query-style link.
            if ((Up != null) && (parentAction != ""))
            {
                levelPaging = (parentAction.ToLower() == "dochangelevel") && (!SM.SearchFilters.HasConstraints) && (!SM.SearchFilters.HasParamsConstraints);
                if (levelPaging)
                {
                    // Cleared so the Up link carries only the parent page index and not the keys
                    // left by the paging links.
                    searchQuery.Clear();
                    searchQuery["pageindex"] = GetParentCollPageIdx().ToString();
                    Up.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(this.SM, SM.SelectedLevel, "dochangelevel", searchQuery) + templateSuffix + viewTypeSuffix + parsUrl;
                }
                else
                    Up.NavigateUrl = url + "?action=" + parentAction + this.SM.BasicSearchQueryForListingAsString + this.SM.OrderingQueryStringAsString + this.SM.OrderingTypeQueryStringAsString + "&pageindex=" + GetParentCollPageIdx().ToString() + templateSuffix + viewTypeSuffix + parsUrl;
            }
        }

        /// <summary>
        /// Returns true only for dochangelevel with neither basic nor parameter search constraints.
        /// A dochangelevel action with constraints is rewritten to dosearch through the ref
        /// parameter, and every other action is left as it is.
        /// </summary>
        public static bool IsLevelPaging(IBaseShopManager SM, ref string action)
        {
            bool levelPaging = (action.ToLower() == "dochangelevel") && (!SM.SearchFilters.HasConstraints) && (!SM.SearchFilters.HasParamsConstraints);
            if (!levelPaging)
                if (action.ToLower() == "dochangelevel")
                    action = "dosearch";
            return levelPaging;
        }

        /// <summary>
        /// Vrátí url aktuální stránky bez přidaných parametrů.
        /// </summary>
        /// <returns>Url aktuální stránky bez přidaných parametrů.</returns>
        private string CleanUrl()
        {
            Uri requestUrl = HttpContext.Current.Request.Url;
            string fullUrl = requestUrl.AbsoluteUri;
            string query = requestUrl.Query;

            // Cuts the URL at the position of the query text; with no query, Query is empty,
            // IndexOf returns 0 and the URL is kept whole.
            int queryOffset = fullUrl.IndexOf(query);
            if (queryOffset > 0)
                fullUrl = fullUrl.Remove(queryOffset);

            return new Uri(fullUrl).ToString();
        }

        /// <summary>
        /// Page of the parent list that holds the current item: 0-based item index 45 with page
        /// size 20 gives ceil(46 / 20) = 3, and a page size of 0 returns 0.
        /// </summary>
        private int GetParentCollPageIdx()
        {
            int parentPageIdx = 0;
            int arrildx = this.SM.ActualCollectionItemIndex;
            int pageSize = this.SM.ActualCollectionPageSize;

            if (pageSize > 0)
            {
                double pageIdx = Math.Ceiling((arrildx + 1) / (double)pageSize);
                parentPageIdx = Convert.ToInt32(pageIdx);
            }
            return parentPageIdx;
        }

    }

    public class PageListing
    {
    }
}
