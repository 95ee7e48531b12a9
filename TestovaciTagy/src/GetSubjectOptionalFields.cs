/*
 * Collection tag whose items are rendered by GetSubjectOptionalField. It supplies only a page
 * size, that item name and an empty collection action, and inherits querying and iteration from
 * InShopBaseCollectionTagProvider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetSubjectOptionalFields runat=server></{0}:GetSubjectOptionalFields>")]
   public class GetSubjectOptionalFields : InShopBaseCollectionTagProvider
   {

      #region Private attributes

      /// <summary>
      /// PageSize starts at 0 and changes only through its setter.
      /// </summary>
      int _PageSize = 0;
      #endregion

      #region PageSize property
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

      #region CollectionItem property
      /// <summary>
      /// Virtual returning name of the GetSubjectOptionalField tag
      /// </summary>
      public override string CollectionItem
      {
         get
         {
            // Matches the GetSubjectOptionalField class name.
            return "GetSubjectOptionalField";
         }
      }
      #endregion

      public override string CollectionAction
      {
         get
         {
            // Always an empty string; this property has no setter.
            return "";
         }
      }
   }
}
