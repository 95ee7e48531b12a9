/*
 * Html tag variant built with TextControlBuilder, so whitespace-only literals inside it are kept
 * instead of dropped.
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
    [ToolboxData("<{0}:MailSubject runat=server></{0}:MailSubject>")]
    [ControlBuilder(typeof(TextControlBuilder))]
    public class MailSubject : Html
    {
    }
}
