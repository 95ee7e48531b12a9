/*
 * Declares two value tags that read the active collection's state from SM. GetUsedQuery outputs
 * ActualCollectionUsedQuery and GetCollectionTime outputs ActualCollectionTime, each returned
 * unchanged.
 */
using InShop.ModuleParameters;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
   public class GetUsedQuery : InShopBaseTagProvider
   {
      #region DoProcessTag
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         return SM.ActualCollectionUsedQuery;
      }
      #endregion
   }

   #region GetCollectionTime - tag for measurin query execution time
   /// <summary>
   /// Like GetUsedQuery, it has no ToolboxData attribute.
   /// </summary>
   public class GetCollectionTime : InShopBaseTagProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         return SM.ActualCollectionTime;
      }
   }
   #endregion
}
