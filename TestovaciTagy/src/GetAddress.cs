/*
 * A tag provider with one Type string parameter, null by default and marked bindable in the Data
 * category; it declares nothing else beyond InShopBaseTagProvider and its toolbox markup.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetAddress runat=server />")]
    public class GetAddress : InShopBaseTagProvider
    {
        private string _type;

        #region Parameters
        [
            Bindable(true),
            Category("Data")
        ]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        #endregion
    }
}
