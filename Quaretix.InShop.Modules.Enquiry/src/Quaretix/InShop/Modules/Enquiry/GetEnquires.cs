/*
 * Collection tag for enquiries. Each of its items is rendered by the GetEnquiry tag, it has a
 * settable page size, and it has no collection action.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.Tags;
using Quaretix.InShop.UserManager;

namespace Quaretix.InShop.Modules.Enquiry
{
    [ToolboxData("<{0}:GetEnquires runat=server></{0}:GetEnquires>")]
    public class GetEnquires : InShopBaseCollectionTagProvider
    {
        /// <summary>
        /// Stays at 0 until PageSize is set on the tag.
        /// </summary>
        private int _PageSize = 0;

        

        public override int PageSize{
            get{
                return _PageSize;
            }
            set
            {
                _PageSize = value;
            }
        }

        public override string CollectionItem
        {
            // Names the item tag used for each entry of the collection.
            get { return "GetEnquiry"; }
        }

        public override string CollectionAction
        {
            get { return ""; }
        }
    }
}
