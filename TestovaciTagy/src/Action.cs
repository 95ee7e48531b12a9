/*
 * Declares two page tags built on InShopBaseTagProvider: Action, which exposes a read-only Name,
 * and ServerVariables, which adds no members of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

using Quaretix.InShop.InShopModule;
using System.Xml.XPath;
using Quaretix.InShop.ShopManager;
namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:Action runat=server />")
    ]
    public class Action : InShopBaseTagProvider {
        // returns name of action
        [
            Bindable(true), Category("Data"),
            NotParseable(true)
        ]
        public string Name { get { return _name; } }

        /// <summary>
        /// Fixed value; Name has no setter, so every Action instance reports "action".
        /// </summary>
        private string _name = "action";
    }

    [
        ToolboxData("<{0}:ServerVariables runat=server />")
    ]
    public class ServerVariables : InShopBaseTagProvider {
    }
}
