/*
 * Outputs a line break that suits the page: an HTML br tag for pages rendered as HTML, otherwise a
 * CRLF pair.
 */
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:LineBreak runat=server />")]
    public class LineBreak : InShopBaseTagProvider, IPropertyListProvider
    {

        /// <summary>
        /// Only a ShopBasePage whose IsTextTemplate is false gets "&lt;br /&gt;". No page, any
        /// other page type, or a text template all get "\r\n".
        /// </summary>
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            bool isTextTemplate = true;


            if (this.Page != null
                 && this.Page is Quaretix.InShop.ShopManager.ShopBasePage
                 && !(this.Page as Quaretix.InShop.ShopManager.ShopBasePage).IsTextTemplate
                 )
                isTextTemplate = false;

            return isTextTemplate ? "\r\n" : "<br />";
        }
    }
}
