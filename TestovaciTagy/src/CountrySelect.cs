/*
 * A select tag built on InshopSelectProvider, whose data request carries the type name
 * CountrySelect, with string parameters ShowOnly, Exclude and Ordering; Ordering reads "alpha"
 * until set, the other two null.
 */
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:CountrySelect runat=server />")]
    public class CountrySelect : InshopSelectProvider
    {
        private string _Ordering = "alpha";

        #region Parameters
        public string Ordering
        {
            get
            {
                return _Ordering;
            }
            set
            {
                _Ordering = value;
            }
        }

        public string ShowOnly
        {
            get;
            set;
        }

        public string Exclude 
        {
            get;
            set;
        }

        #endregion
    }
}
