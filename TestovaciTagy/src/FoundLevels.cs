/*
 * Declares a collection tag whose items are rendered by the GetLevel tag. It carries three string
 * settings from markup: the root level ID, a maximum count and a search depth. Querying and
 * iteration are inherited from InShopBaseCollectionTagProvider, and nothing in this class reads
 * the settings.
 */
using System;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer.Restrictions;
using Quaretix.InShop.BusinessLayer;
using System.ComponentModel;
using Quaretix.InShop.Base;


namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Contains levels found by the query
   /// </summary>
   public class FoundLevels : InShopBaseCollectionTagProvider, IPropertyListProvider

   {
      #region Private attributes
      /// <summary>
      /// Backing field for RootLevel. It has no initializer, so it is null until markup sets it.
      /// </summary>
      private string _IDRootLevel;
      #endregion

      #region CollectionItem property
      /// <summary>
      /// Virtual returning name of the GetLevel tag
      /// </summary>
      public override string CollectionItem
      {
         get
         {
            return "GetLevel";
         }
      }
      #endregion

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
      /// <summary>
      /// MaxCount and Deep are kept as raw strings, and this class never converts them to numbers.
      /// </summary>
      [ParsingType(ParseType.String)]
      public string MaxCount { get; set; }
      #endregion

      #region Deep - Search deep 
      [ParsingType(ParseType.String)]
      public string Deep { get; set; }
      #endregion
   }
}
