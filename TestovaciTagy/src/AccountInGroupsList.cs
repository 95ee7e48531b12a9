/*
 * Defines a collection tag whose items come from the GetAccountGroup item tag, with an empty
 * collection action and a free-form GroupTypes string parameter.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:AccountInGroupsList runat=server></{0}:AccountInGroupsList>")]
    public class AccountInGroupsList : InShopBaseCollectionTagProvider
    {
        #region Provider container element definitions

        public override string CollectionItem
        {
            get
            {
                // Names the GetAccountGroup item class by its exact type name.
                return "GetAccountGroup";
            }
        }

        #endregion

        #region Parameters

        public string GroupTypes
        {
            get;
            set;
        }
        #endregion

        public override string CollectionAction
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
