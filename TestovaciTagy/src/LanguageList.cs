/*
 * Collection tag for languages whose items are rendered by the GetLanguage tag. It supplies a
 * settable page size, that item name and an empty collection action, and leaves everything else to
 * InShopBaseCollectionTagProvider.
 */
using System.Web.UI;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Collections.Generic;
using System.Web.Configuration;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// List of languages.
   /// </summary>
   [ToolboxData("<{0}:LanguageList runat=server></{0}:LanguageList>")]
   public class LanguageList : InShopBaseCollectionTagProvider
   {
      #region PageSize property
      /// <summary>
      /// Backing value for PageSize, 0 until markup or code sets it.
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
            return "GetLanguage";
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
