/*
 * A single-value counterpart to FoundLevels with the same RootLevel, MaxCount and Deep settings.
 * It derives from InShopBaseTagProvider instead, so it has no item tag or paging, and its output
 * comes from the base class.
 */
using System;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.ComponentModel;
using Quaretix.InShop.Base;


namespace Quaretix.InShop.Modules

{
   public class FoundLevelsCount : InShopBaseTagProvider
   {
      /// <summary>
      /// Null until set, and shown in the designer as IDRootLevel through the RootLevel property.
      /// </summary>
      private string _IDRootLevel;

      #region RootProvider Category in design mode
      /// <summary>
      /// Parent category selector
      /// </summary>
      [
      Bindable(true),
      CategoryAttribute("Data"),
      DisplayName("IDRootLevel"),

      ParsingType(ParseType.String)
      ]
      public string RootLevel
      {
         get
         {
            return _IDRootLevel;
         }

         set
         {
            _IDRootLevel = value;
         }
      }
      #endregion

      #region MaxCount
      [ParsingType(ParseType.String)]
      public string MaxCount { get; set; }
      #endregion

      #region Deep - Search deep 
      [ParsingType(ParseType.String)]
      public string Deep { get; set; }
      #endregion
   }
}
