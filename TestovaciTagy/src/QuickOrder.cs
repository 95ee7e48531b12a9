/*
 * Declares a tag that adds nothing to SimpleRepeater; all its behaviour is inherited.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:QuickOrder runat=server></{0}:QuickOrder>")]
   public class QuickOrder : SimpleRepeater
   {
   }
}
