/*
 * Collection tag whose items are rendered by GetListValue, configured entirely through string
 * attributes: the value list and its separator, a selected value or index, two include flags and a
 * maximum count. The class only stores these and returns fixed CollectionItem and CollectionAction
 * values. Nothing here splits Values or reads the other settings.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using System.ComponentModel;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Series of value for controll product edits
   /// </summary>
   [ToolboxData("<{0}:GetValueList runat=server></{0}:GetValueList>")]
   public class ValueList : InShopBaseCollectionTagProvider
   {

      #region Private attributes

      /// <summary>
      /// PageSize starts at 0.
      /// </summary>
      int _PageSize = 0;
      /// <summary>
      /// Values and SelectedValue default to empty strings, not null.
      /// </summary>
      private string _Values = string.Empty;
      /// <summary>
      /// The default separator is the single character ";".
      /// </summary>
      private string _Separator = ";";
      private string _SelectedValue = string.Empty;
      /// <summary>
      /// SelectedIndex and MaxCount default to the string "-1" and are never converted to numbers
      /// in this class.
      /// </summary>
      private string _SelectedIndex = "-1";
      /// <summary>
      /// Both include flags default to the string "true".
      /// </summary>
      private string _IncludeSelected = "true";
      private string _IncludeEmpty = "true";
      private string _MaxCount = "-1";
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
      /// Virtual returning name of the GetListValue tag
      /// </summary>
      public override string CollectionItem
      {
         get
         {
            // ForTo returns the same item tag name, so both collections render their items with
            // GetListValue.
            return "GetListValue";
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

      #region Allowed Values property

      /// <summary>
      /// List of allowed values
      /// </summary>
      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string Values
      {
         get
         {
            return _Values;
         }

         // The setter stores any string, including null, without validation.
         set
         {
            _Values = value;
         }
      }
      #endregion

      #region Separator property		
      /// <summary>
      /// Separator for allowed value list
      /// xml string
      /// </summary>
      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string Separator
      {
         get
         {
            return _Separator;
         }

         // Accepts any string, with no check that it is non-empty.
         set
         {
            _Separator = value;
         }
      }
      #endregion

      #region SelectedValue
      /// <summary>
      /// Value which must appeared in allowed vales and which is in browser posted
      /// </summary>
      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string SelectedValue
      {
         get
         {
            return _SelectedValue;
         }

         // Stored as given; nothing in this class compares it with Values.
         set
         {
            _SelectedValue = value;
         }
      }
      #endregion

      #region SelectedIndex
      /// <summary>
      /// If user wish selected index
      /// </summary>
      [Bindable(true), ParsingType(ParseType.Int)]
      public string SelectedIndex
      {
         get
         {
            return _SelectedIndex;
         }

         // Kept as a string, so "-1" and "abc" are stored alike.
         set
         {
            _SelectedIndex = value;
         }
      }
      #endregion

      #region IncludeSelected
      [Bindable(true), ParsingType(ParseType.Int)]
      public string IncludeSelected
      {
         get
         {
            return _IncludeSelected;
         }

         set
         {
            _IncludeSelected = value;
         }
      }
      #endregion

      #region IncludeEmpty
      [Bindable(true), ParsingType(ParseType.Int)]
      public string IncludeEmpty
      {
         get
         {
            return _IncludeEmpty;
         }

         set
         {
            _IncludeEmpty = value;
         }
      }
      #endregion

      #region MaxCount
      /// <summary>
      /// Uses the same "-1" string default as Loop's MaxCount.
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
