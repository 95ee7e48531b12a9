/*
 * Include tag that works like IncludeTemplate but defaults its TemplatePosition to HEADER; a tag
 * can still set another position.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:IncludeHeader runat=server />")]
    public class IncludeHeader : IncludeTemplate
    {

        /// <summary>
        /// Position enumertaion declared in Quaretix.InShop.Misc.GlobalConstants
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public override Quaretix.InShop.Misc.GlobalConstants.TemplatePosition TemplatePosition
        {
            get { return _templatePosition; }
            set { _templatePosition = value; }
        }

        /// <summary>
        /// Backs the overridden property; HEADER is the value a tag without a TemplatePosition
        /// attribute uses.
        /// </summary>
        Quaretix.InShop.Misc.GlobalConstants.TemplatePosition _templatePosition = TemplatePosition.HEADER;
    }
}
