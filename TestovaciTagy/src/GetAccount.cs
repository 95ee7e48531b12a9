/*
 * Item tag named by CustomerList and DealerList as their collection item; it adds two string
 * parameters, ForReasons and AccountGroupUID, both null unless set.
 */
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetAccount runat=server />")]
    public class GetAccount : InshopBaseCollectionItemProvider
    {
        #region Parameters

        public string ForReasons
        {
            get;
            set;
        }

        public string AccountGroupUID
        {
            get;
            set;
        }

        #endregion
    }
}
