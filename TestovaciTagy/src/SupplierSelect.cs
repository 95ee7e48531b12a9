/*
 * A select tag on InshopSelectProvider, requested under the type name SupplierSelect, with one
 * Level parameter that starts empty and appears in the designer as IDRootLevel, bindable in the
 * Data category with an NChar parsing type.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:SupplierSelect runat=server />")]
    public class SupplierSelect : InshopSelectProvider
    {
        private string _Level = string.Empty;

        #region Parameters

        [
            Bindable(true),
            Category("Data"),
            DisplayName("IDRootLevel"),
            ParsingType(ParseType.NChar)
        ]
        public string Level
        {
            get
            {
                return _Level;
            }
            set
            {
                _Level = value;
            }
        }
        #endregion
    }
}
