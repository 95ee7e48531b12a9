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
   [ToolboxData("<{0}:ForTo runat=server></{0}:Loop>")]
   public class ForTo : InShopBaseCollectionTagProvider
   {
      /// <summary>
      /// From, To and Step all default to "1", which gives a single pass, for example 1 to 1 in
      /// steps of 1.
      /// </summary>
      int _PageSize = 0;
      private string _Step   = "1";
      private string _From   = "1";
      private string _To     = "1";
      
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
      /// Virtual returning name of the GetListValue tag
      /// </summary>
      public override string CollectionItem
      {
         get
         {
            // Reuses GetListValue as its item tag, the same as ValueList.
            return "GetListValue";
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

      #region Step
      /// <summary>
      /// Step is held as a string. This class does not guard against zero or negative steps.
      /// </summary>
      [Bindable(true), ParsingType(ParseType.Int)]
      public string Step
      {
         get
         {
            return _Step;
         }
         set
         {
            _Step = value;
         }
      }
      #endregion

      #region From
      [Bindable(true), ParsingType(ParseType.Int)]
      public string From
      {
         get
         {
            return _From;
         }
         set
         {
            _From = value;
         }
      }
      #endregion

      #region To
      /// <summary>
      /// Uses ParseType.Number, while From and Step use Int.
      /// </summary>
      [Bindable(true), ParsingType(ParseType.Number)]
      public string To
      {
         get
         {
            return _To;
         }
         set
         {
            _To = value;
         }
      }
      #endregion
   }
}
