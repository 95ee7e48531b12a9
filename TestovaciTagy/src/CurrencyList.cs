/*
 * Declares a paging collection tag whose items are rendered by the GetCurrency tag. It supplies a
 * settable page size, that item name and an empty collection action, and leaves fetching and
 * rendering to InShopBaseCollectionTagProvider.
 */
using System.Web.UI;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Web.Configuration;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:CurrencyList runat=server></{0}:CurrencyList>")]
   public class CurrencyList : InShopBaseCollectionTagProvider
   {

      #region PageSize property
      /// <summary>
      /// Backing value for PageSize. It stays 0 unless markup or code sets it.
      /// </summary>
      int _PageSize = 0;
      /// <summary>
      /// Implementation of IBL behaviour
      /// </summary>
      public override int PageSize
      {
         get
         {
            return _PageSize;
         }

         set
         {
            _PageSize = value;
         }
      }
      #endregion

      public override string CollectionItem
      {
         get
         {
            return "GetCurrency";
         }
      }


      public override string CollectionAction
      {
         get
         {
            return "";
         }
      }
   }
}
