/*
 * Variant of DefineBlock whose inner content is still parsed into the inherited Block template,
 * with one added string setting, AtStart.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ParseChildren(true, "Block")]
    [PersistChildren(false)]
    [DefaultProperty("Block")]
    [ToolboxData("<{0}:IncludeInBlock runat=server></{0}:IncludeInBlock>")]
    public class IncludeInBlock : DefineBlock, INamingContainer
    {
        /// <summary>
        /// Has no default here, so it stays null unless markup sets it.
        /// </summary>
        public string AtStart { get; set; }
    }
}
