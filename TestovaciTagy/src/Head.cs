/*
 * Head tag that inherits the Html tag's text handling and adds one string property, AtStart.
 * AtStart defaults to "false" and is not read within this class.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Head runat=server></{0}:Head>")]
    public class Head : Html
    {
        private string _AtStart = "false";
        public string AtStart
        {
            get
            {
                return _AtStart;
            }
            set
            {
                _AtStart = value;
            }
        }
    }
}
