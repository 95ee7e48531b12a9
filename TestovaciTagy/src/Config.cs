/*
 * Declares tags that carry the name of a config file as a plain string attribute. GetConfigValue
 * uses a Config property, the Config class uses a lowercase config property, and GetWebConfig
 * inherits everything from GetConfigValue under a second tag name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Net.Mail;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.InShopModule;

namespace Quaretix.InShop.Modules
{
    [
        ToolboxData("<{0}:GetConfigValue runat=server />")
    ]
    public class GetConfigValue : InShopBaseTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// Backing field for Config; it starts null, since no default is assigned.
        /// </summary>
        string config;

        // returns name of config file
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.String)]
        public string Config
        {
            get { return config; }
            set
            {
                config = value;
            }
        }
    }

        public class Config : InShopBaseTagProvider, IPropertyListProvider
        {
            /// <summary>
            /// Backing field for the lowercase config property; it is separate from
            /// GetConfigValue's field because Config does not derive from GetConfigValue.
            /// </summary>
            string _config;

            // returns name of config file
            [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.String)]
            public string config
            {
                get { return _config; }
                set
                {
                    _config = value;
                }
            }
        }

        //alias
        public class GetWebConfig : GetConfigValue
        {

        }
    
}
