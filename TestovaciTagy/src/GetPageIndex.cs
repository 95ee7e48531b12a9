/*
 * Item tag named in PageIndexes' CollectionItem. It adds four string settings, all null unless
 * set, and no member here reads them.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetPageIndex runat=server/>")]
   public class GetPageIndex : InshopBaseCollectionItemProvider, IPropertyListProvider
   {
      public string PageIdentifier { get; set; }
      public string Encoded { get; set; }
      public string ParamsToUrl { get; set; }
      public string QueryRequired { get; set;}
   }
}
