/*
 * Declares a tag control that adds two string properties, nativeURL and absoluteURL, to its base
 * tag provider. Both are kept in backing fields that start as empty strings, so they read as empty
 * rather than null until set. No other logic is declared.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.ShopManager;
    using Quaretix.InShop.BL;
    using XmlSetting;
    using GlobalConstants;

    [ToolboxData("<{0}:FriendlyActionURL runat=server />")]
    public class FriendlyActionURL : InShopBaseTagProvider
    {
        string _nativeURL = string.Empty;
        string _absoluteURL = string.Empty;

        public string nativeURL
        {
            get
            {
                return _nativeURL;
            }
            set
            {
                _nativeURL = value;
            }
        }

        public string absoluteURL
        {
            get
            {
                return _absoluteURL;
            }
            set
            {
                _absoluteURL = value;
            }
        }

    }
}
