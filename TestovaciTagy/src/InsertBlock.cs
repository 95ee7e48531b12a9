/*
 * Tag that names a block through BlockName; the class declares only that property and no insertion
 * logic.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:InsertBlock runat=server />")]
    public class InsertBlock : InShopBaseTagProvider
    {

        /// <summary>
        /// Name of the block in script manager
        /// </summary>
        [NotParseable(true)]
        [Bindable(true)]
        [Category("Data")]
        public string BlockName
        {
            get
            {
                return _BlockName;
            }
            set
            {
                _BlockName = value;
            }
        }

        /// <summary>
        /// Stays null until BlockName is set on the tag.
        /// </summary>
        private string _BlockName;
    }

}
