/*
 * Defines a collection tag whose items come from the GetAccount item tag, with an empty collection
 * action and one Restrictions string parameter.
 */
using System.Data.SqlTypes;
using System.Drawing.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

namespace Quaretix.InShop.Modules
{
    [
        ToolboxData("<{0}:DealerList runat=server></{0}:DealerList>")
    ]
    public class DealerList : InShopBaseCollectionTagProvider
    {
        /// <summary>
        /// Starts empty rather than null, so readers of Restrictions get a string even when the
        /// markup omits it.
        /// </summary>
        private string _Restrictions = string.Empty;


        #region Provider container element definitions

        public override string CollectionItem
        {
            get
            {
                // The exact class name of the GetAccount item tag.
                return "GetAccount";
            }
        }

        #endregion

        #region Parameters

        public string Restrictions
        {
            get
            {
                return _Restrictions;
            }
            set
            {
                _Restrictions = value;
            }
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
