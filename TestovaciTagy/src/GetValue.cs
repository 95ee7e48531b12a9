/*
 * Declares the GetValue tag, whose only addition to InShopBaseTagProvider is a PropertyName string
 * attribute stored without checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Xml.Schema;


using Quaretix.InShop.ShopManager;
using Quaretix.InShop.InShopModule;

namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:GetValue runat=server />")
    ]
    public class GetValue : InShopBaseTagProvider {
        /// <summary>
        /// Null until PropertyName is assigned; the setter stores any value as given.
        /// </summary>
        string propertyName;
        
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"),ParsingType(ParseType.String)]
        public string PropertyName {
            get { return propertyName; } 
            set
            {
                propertyName = value;
            }
        }
    }
}
