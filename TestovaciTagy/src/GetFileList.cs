/*
 * Collection tag whose CollectionItem returns "GetFile", which names the item tag used for each
 * entry; Path and Filter are plain settable strings.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;

namespace Quaretix.InShop.Modules
{
    public class GetFileList : InShopBaseCollectionTagProvider
    {
        public string Path { get; set; }
        public string Filter { get; set; }

        public override string CollectionItem
        {
            get { return "GetFile"; }
        }

    }
}
