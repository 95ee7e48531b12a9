/*
 * A tag provider exposing Url, Force and Encode as string auto-properties, all null until set.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
    public class GetStaticUrl : InShopBaseTagProvider
    {
		public string Url { get; set; }

		public string Force { get; set; }

		public string Encode { get; set; }
    }
}
