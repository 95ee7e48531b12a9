/*
 * Tag with two string settings, LevelOrder and ChildLevelID. Both are marked for integer parsing
 * yet stored as raw strings. It overrides no processing method, so its output comes entirely from
 * InShopBaseTagProvider.
 */
using Quaretix.InShop;
using System.ComponentModel;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Implementaid of a function to return the informations of the parent of the included level.
   /// </summary>
   [ToolboxData("<{0}:GetParentLevel runat=server/>")]
   public class GetParentLevel : InShopBaseTagProvider
   {
      #region private attributes

      /// <summary>
      /// Neither field has an initializer, so both are null until markup sets them.
      /// </summary>
      private string _LevelOrder;
      private string _ChildLevelID;

      #endregion

      #region LevelOrder

      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string LevelOrder
      {
         get
         {
            return _LevelOrder;
         }

         set
         {
            _LevelOrder = value;
         }
      }
      #endregion

      #region ChildLevelID

      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string ChildLevelID
      {
         get
         {
            return _ChildLevelID;
         }

         set
         {
            _ChildLevelID = value;
         }
      }

      #endregion   
   }
}
