using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Wait for change information inside ListValue.
   /// All added tag are removed and new tags are added by the way
   /// from 1 to MaxCount with increment by 1  
   /// All tags with MaxCount == 0 are not processed
   /// This tag encapsulates an inner list and repeats processing of this inner list 
   /// N times after the complete outer list(this one) has been processed. 
   /// The  internal list and all of the other tags may depend on the index value of the item in the ActualCollection. 
   /// Keyword "subject" should be used here.
   /// </summary>
   [ToolboxData("<{0}:Loop runat=server></{0}:Loop>")]
   public class Loop : InShopBaseCollectionTagProvider
   {

      /// <summary>
      /// Page size 0 is the default here.
      /// </summary>
      int _PageSize = 0;
      /// <summary>
      /// "-1" is the default. The summary says tags with MaxCount 0 are not processed.
      /// </summary>
      private string _MaxCount = "-1";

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
      public override string CollectionItem
      {
         get
         {
            // Empty item name, so no item tag is bound by name.
            return "";
         }
      }
      #endregion

      public override string CollectionAction
      {
         get
         {
            return "";
         }
      }

      #region MaxCount
      /// <summary>
      /// Repeat count for the inner list, held as a string.
      /// </summary>
      [Bindable(true), ParsingType(ParseType.Int)]
      public string MaxCount
      {
         get
         {
            return _MaxCount;
         }

         set
         {
            _MaxCount = value;
         }
      }
      #endregion
   }
}
