/*
 * Builds the HTML for a numbered page index of the current collection as one string. The selected
 * page becomes a span and the others become links, with at most 2 × RightPageCount + 1 numbers at
 * a time and NextString jump links before and after the window when pages lie outside it. Page
 * count and selected index come from SM. Each link's URL form depends on the enclosing
 * collection's action and the active search filters: an order listing, a friendly level URL, or a
 * dosearch query.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:PageIndexer runat=server/>")]
    public class PageIndexer : InShopBaseTagProvider
    {
		/// <summary>
		/// These attributes sit above _RightPageCount, the number of pages shown on each side of
		/// the selected one; the default 4 gives a window of nine.
		/// </summary>
		[Bindable(true), Category("Appearance")]

        private int _RightPageCount = 4;

        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            // Looks for the enclosing collection tag; without one the action stays empty and the
            // showorders form is never chosen.
            InShopBaseCollectionTagProvider collCont = (InShopBaseCollectionTagProvider)this.FindControlRecursiveUp(this, typeof(InShopBaseCollectionTagProvider));
            string collAction = string.Empty;
            if (collCont != null)
                collAction = collCont.CollectionAction;
            int collPageCount = SM.ActualCollectionPageCount;
            int selectedItemIndex = SM.ActualCollectionPageIndex;
            Hashtable tagParams = new Hashtable();

            string pageIndexer = string.Empty;
			string possibleModuleCall = string.Empty;

            // Friendly level URLs are used only when neither basic nor parameter search
            // constraints are set; otherwise links repeat the search as a dosearch query.
            bool listingOnLevelSearch = (! SM.SearchFilters.HasConstraints) && (! SM.SearchFilters.HasParamsConstraints);
            bool showOrders = (collAction.ToLower() == "showorders");
            string templateSuffix = string.Empty;
            string viewTypeSuffix = string.Empty;
            
            // Template wins over ViewType: when both are in the query string, only the URL-encoded
            // template suffix is carried into dosearch links.
            if (HttpContext.Current.Request.QueryString["Template"] != null)
                templateSuffix = "&template=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["Template"]);
            else if (HttpContext.Current.Request.QueryString["ViewType"] != null)
                viewTypeSuffix = "&viewtype=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["ViewType"]);

            // With few pages every number from 1 to collPageCount is listed, and zero pages yields
            // an empty string.
            if (collPageCount <= ((this._RightPageCount * 2) + 1))
            {
                for (int i = 1; i <= collPageCount; i++)
                {
                    if (i == selectedItemIndex)
                        pageIndexer += "<span class=\"selectedpageindex\">" + i.ToString() + "</span>";
                    else
                    {
                        if (showOrders)
                        {
                            tagParams["pageindex"] = i;
                            pageIndexer += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + i.ToString() + "\">" + i.ToString() + "</a>";
                        }
						else
						{
							if (listingOnLevelSearch)
							{
								// tagParams is one table reused for every link, so pageindex must
								// be written before each CreateFriendlyUrl call.
								tagParams["pageindex"] = i;
								pageIndexer += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", tagParams) + "\">" + i.ToString() + "</a>";
							}
							else
							{
								possibleModuleCall = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + i.ToString() + templateSuffix + viewTypeSuffix;
								pageIndexer += "<a href=\"" + possibleModuleCall + "\">" + i.ToString() + "</a>";
							}
						}
                    }
                }
            }
            else
            {
                // The window starts with up to RightPageCount pages on each side, cut short by the
                // ends of the list; the shortfall on one side is then added to the other, so the
                // window keeps its full width.
                int leftMargin = selectedItemIndex - 1;
                if (leftMargin > this._RightPageCount)
                {
                    leftMargin = this._RightPageCount;
                }
                int rightMargin = collPageCount - selectedItemIndex;
                if (rightMargin > this._RightPageCount)
                    rightMargin = this._RightPageCount;
                // lm keeps the clipped left margin because leftMargin changes before the right
                // side is adjusted. With RightPageCount 4 and 20 pages, selected page 2 gives
                // margins 1 and 4, then 1 and 7, so the window is 1–9. Selected page 20 gives 4
                // and 0, then 8 and 0, so the window is 12–20. Selected page 10 keeps 4 and 4, so
                // the window is 6–14.
                int lm = leftMargin;
                leftMargin = leftMargin + (this._RightPageCount - rightMargin);
                rightMargin = rightMargin + (this._RightPageCount - lm);

                #region Link na skok na strankach vlevo

                // The left jump link appears only when pages exist before the window, and it
                // points one page before it, e.g. page 11 for the window 12–20; it shows
                // NextString just like the right one.
                if ((selectedItemIndex - leftMargin) > 1)
                {
                    tagParams["pageindex"] = selectedItemIndex - leftMargin - 1;
                    if (showOrders)
                    {
                        pageIndexer += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + (selectedItemIndex - leftMargin - 1).ToString() + "\">" + this._NextString + "</a>";
                    }
					else
					{
						if (listingOnLevelSearch)
						{
							pageIndexer += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", tagParams) + "\">" + this._NextString + "</a>";
						}
						else
						{
							possibleModuleCall = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + (selectedItemIndex - leftMargin - 1).ToString() + templateSuffix + viewTypeSuffix;
							pageIndexer += "<a href=\"" + possibleModuleCall + "\">" + this._NextString + "</a>";
						}
					}
                }

                #endregion

                // Numbered links inside the window use the same three URL forms as the short list
                // above.
                for (int i = selectedItemIndex - leftMargin; i <= (selectedItemIndex + rightMargin); i++)
                {
                    if (i == selectedItemIndex)
                        pageIndexer += "<span class=\"selectedpageindex\">" + i.ToString() + "</span>";
                    else
                    {
                        if (showOrders)
                        {
                            tagParams["pageindex"] = i;
                            pageIndexer += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + i.ToString() + "\">" + i.ToString() + "</a>";
                        }
						else
						{
							if (listingOnLevelSearch)
							{
								tagParams["pageindex"] = i;
								pageIndexer += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", tagParams) + "\">" + i.ToString() + "</a>";
							}
							else
							{
								possibleModuleCall = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + i.ToString() + templateSuffix + viewTypeSuffix; ;
								pageIndexer += "<a href=\"" + possibleModuleCall + "\">" + i.ToString() + "</a>";
							}
						}
                    }
                }

                #region Link na skok na strankach vpravo

                // The right jump link points one page past the window, e.g. page 10 for the window
                // 1–9 of 20 pages.
                if ((selectedItemIndex + rightMargin) < collPageCount)
                {
                    if (showOrders)
                    {
                        pageIndexer += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + (selectedItemIndex + rightMargin + 1).ToString() + "\">" + this._NextString + "</a>";
                    }
					else
					{
						if (listingOnLevelSearch)
						{
							tagParams["pageindex"] = selectedItemIndex + rightMargin + 1;
							pageIndexer += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", tagParams) + "\">" + this._NextString + "</a>";
						}
						else
						{
							possibleModuleCall = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + (selectedItemIndex + rightMargin + 1).ToString() + templateSuffix + viewTypeSuffix;
							pageIndexer += "<a href=\"" + possibleModuleCall + "\">" + this._NextString + "</a>";
						}
					}
                }

                #endregion
            }

            return pageIndexer;
        }

        /// <summary>
        /// A larger value makes more page counts fall into the branch that lists every page.
        /// </summary>
        public int RightPageCount
        {
            get { return this._RightPageCount; }
            set { this._RightPageCount = value; }
        }

        /// <summary>
        /// Text of both jump links, three dots by default.
        /// </summary>
        private string _NextString = "...";

        public string NextString
        {
            get { return this._NextString; }
            set { this._NextString = value; }
        }
    }
}
