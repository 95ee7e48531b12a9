/*
 * Builds the admin grid that lists discussion posts, with manual columns, paging and sorting.
 * During init it reads a setting from the shop manager's page cache under the key admindiscs,
 * creating and storing a default one if none is there. From that setting it takes the page size
 * and the view mode, and the view mode picks the visible fields and the name of the function that
 * loads the collection. While the grid renders, OnSetColumnValue supplies the cells for the
 * composite columns, which the other field values build.
 */
using System;
using Quaretix.InShop.Modules.WebAdmin;

namespace Quaretix.InShop.Modules.Discussions
{
    public class DiscussionAdminGrid : AdminGrid
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            AutoGenerateColumns = false;
            AllowPaging = true;
            AllowSorting = true;

            // This must come before the page-cache and GetCollection calls below, because both go
            // through _shopManager.
            ensureShopManager();
            DiscussionModule.DiscussionAdminSetting setting = _shopManager.LoadDataFromPageCache("admindiscs") as DiscussionModule.DiscussionAdminSetting;
            // When nothing is cached, or the cached object is not a DiscussionAdminSetting, a
            // default setting is created and written back under the same key, so later reads of
            // admindiscs find a setting instead of null.
            if (setting == null)
            {
                setting = new DiscussionModule.DiscussionAdminSetting();
                _shopManager.UpdatePageCache("admindiscs", setting);
            }

            this.PageSize = setting.PageSize;
			
            InShopModuleParametersTable additionalParameters = new InShopModuleParametersTable();
            string function = string.Empty;
            // The view mode chooses both the column list and the collection function. SHOWTEMA
            // also adds the parameter IDParentItem=true to the load, and its field list differs
            // from SHOWALL only in the order of CntChildren and Forbidden.
            switch (setting.AdminView)
            {
                case DiscussionModule.EnumAdminView.SHOWALL:
                    ShowFields = "IDDiscItem,Product.CatalogueNumber,Product.Name,Subject,Author,Email,IPAddress,Forbidden,CntChildren,Added,LastChanged,Product,Product.IDProduct,Sender,enabled,checkenabled";
                    function = "getadmindiscussions";
                    break;
				
                case DiscussionModule.EnumAdminView.SHOWPRODUCT:
					
                    break;
				
                case DiscussionModule.EnumAdminView.SHOWTEMA:
                    function = "getadmindiscussions";
                    additionalParameters.Add("IDParentItem", true);
                    ShowFields = "IDDiscItem,Product.CatalogueNumber,Product.Name,Subject,Author,Email,IPAddress,CntChildren,Forbidden,Added,LastChanged,Product,Product.IDProduct,Sender,enabled,checkenabled";
                    break;
            }

            // The "as" cast gives null when the returned object is not a BasicCollection.
            _collection = _shopManager.GetCollection(function, string.Empty, additionalParameters) as Quaretix.InShop.BusinessLayer.BasicCollection;
            this.EmptyDataText = "Seznam je prázdný";
        }

        /// <summary>
        /// Returns true only when this method produced the cell value. The column name is matched
        /// case-insensitively through ToLower. For enabled and checkenabled, the result stays false
        /// and value stays null when Forbidden is not a bool, for example when it is null.
        /// </summary>
        protected override bool OnSetColumnValue(BusinessLayer.BaseBusinessObject bObject, string ColumnName, out object value)
        {
            bool result = false;
            value = null;
            switch (ColumnName.ToLower())
            {
                case "product":
                    // For example, catalogue number A100 and name Chair give "A100 Chair".
                    value = string.Format("{0} {1}", bObject.GetValue("Product.CatalogueNumber"), bObject.GetValue("Product.Name"));
                    result = true;
                    break;

                case "sender":
                    // The author and IP address are HTML-encoded as text, and the email is
                    // attribute-encoded because it sits inside the href quotes.
                    value = string.Format("<a href=\"mailto:{1}\">{0}</a>&nbsp;[IP adresa:{2}]",
                        System.Web.HttpUtility.HtmlEncode(Convert.ToString(bObject.GetValue("Author"))),
                        System.Web.HttpUtility.HtmlAttributeEncode(Convert.ToString(bObject.GetValue("email"))),
                        System.Web.HttpUtility.HtmlEncode(Convert.ToString(bObject.GetValue("ipaddress"))));
                    result = true;
                    break;

                case "cntchildren":
                    if (bObject is Discussions)
                        value = (bObject as Discussions).CntChildren != Int32.MinValue ? (bObject as Discussions).CntChildren : 0;
                    result = true;
                    break;

                case "enabled":
                    if (bObject.GetValue("Forbidden") is bool)
                    {
                        value = !((bool)bObject.GetValue("Forbidden"));
                        result = true;
                    }
                    break;
                    
                case "checkenabled":
                    // This gives the text "checked" for a post that is not forbidden and an empty
                    // string for one that is, the inverse of Forbidden as in the enabled case.
                    if (bObject.GetValue("Forbidden") is bool)
                    {
                        bool vis = !((bool)bObject.GetValue("Forbidden"));
                        if (vis)
                            value = "checked";
                        else
                            value = string.Empty;
                        result = true;
                    }
                    break;
            }
			
            return result;
        }

        /// <summary>
        /// This empty override leaves the row data without any computed columns.
        /// </summary>
        protected override void evaluateComputedColumns(System.Data.DataRow rowData)
        {
        }
    }
}
