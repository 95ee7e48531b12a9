/*
 * Declares the GetLevel item tag, which FoundLevels names as its CollectionItem. It inherits
 * InshopBaseCollectionItemProvider and only stores attribute values given in markup. Every setting
 * is kept as a string, including LevelID, ParentLevel and ChildLevel, and no member here parses or
 * checks them. The ParentCollectionType and CreateChildControls overrides forward straight to the
 * base class, so lookup and rendering happen there.
 */
using System;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer.Restrictions;
using static Quaretix.InShop.BusinessLayer.Level;
using Quaretix.InShop.BusinessLayer.FreePage;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Base;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetLevel runat=server />")]
   public class GetLevel : InshopBaseCollectionItemProvider, IPropertyListProvider
   {
      #region Private attributes
      /// <summary>
      /// Backing field for LevelID. It is null when the attribute is omitted.
      /// </summary>
      private string _LevelID;
      /// <summary>
      /// Defaults to the literal string "empty", not to an empty string, so IncludeGeneral is never
      /// blank unless markup sets it so.
      /// </summary>
      private string _IncludeGeneral = "empty";
      /// <summary>
      /// Stays null unless markup sets StartPageConditions.
      /// </summary>
      private string _StartPageConditions = null;

      /// <summary>
      /// ParentLevel and ChildLevel both default to the string "0" rather than to null.
      /// </summary>
      private string _ParentLevel = "0";
      private string _ChildLevel = "0";
      #endregion

      #region ID property
      [
      Bindable(true),
      CategoryAttribute("Data"),
      ParsingType(ParseType.Int)
      ]
      public string LevelID
      {
         get
         {
            return _LevelID;
         }

         set
         {
            _LevelID = value;
         }
      }
      #endregion

      #region IncludeGeneral property
      /// <summary>
      /// IncludeGeneral has no ParsingType attribute, unlike LevelID and StartPageConditions.
      /// </summary>
      [
      Bindable(true),
      CategoryAttribute("Data"),

      ]
      public string IncludeGeneral
      {
         get
         {
            return _IncludeGeneral;
         }

         set
         {
            _IncludeGeneral = value;
         }
      }
      #endregion

      #region StartPageConditions property
      [
      Bindable(true),
      CategoryAttribute("Data"),
      ParsingType(ParseType.String)
      ]
      public string StartPageConditions
      {
         get
         {
            return _StartPageConditions;
         }

         set
         {
            _StartPageConditions = value;
         }
      }
      #endregion

      #region ParentLevel - Number of the level that will be the parent of the GetLevel parameters
      /// <summary>
      /// Number of the level that will be the parent of the GetLevel parameters
      /// Default value is zero (0)
      /// </summary>
      [
      Bindable(true),
      CategoryAttribute("Data"),
      ParsingType(ParseType.String)
      ]
      public string ParentLevel
      {
         get
         {
            return _ParentLevel;
         }

         set
         {
            _ParentLevel = value;
         }
      }
      #endregion

      #region ChildLevel - Number of the level that will be the child of the GetLevel parameters
      /// <summary>
      /// Number of the level that will be the child of the GetLevel parameters
      /// Default value is zero (0)
      /// </summary>
      [
      Bindable(true),
      CategoryAttribute("Data"),
      ParsingType(ParseType.String)
      ]
      public string ChildLevel
      {
         get
         {
            return _ChildLevel;
         }

         set
         {
            _ChildLevel = value;
         }
      }
      #endregion

      /// <summary>
      /// An auto-property with no attributes, null unless markup sets it.
      /// </summary>
      public string LangCode { get; set; }

      #region ParentCollectionType
      /// <summary>
      /// Both accessors pass straight through to the base property.
      /// </summary>
      public override string ParentCollectionType
      {
         get
         {
            return base.ParentCollectionType;
         }
         set
         {
            base.ParentCollectionType = value;
         }
      }
      #endregion

      #region CreateChildControls
      /// <summary>
      /// Adds nothing to the base control creation.
      /// </summary>
      protected override void CreateChildControls()
      {
         base.CreateChildControls();
      }
      #endregion


      #region ParseFromFreePage
      /// <summary>
      /// Carries no ParsingType attribute, unlike UrlParameters below.
      /// </summary>
      [
      Bindable(true),
      CategoryAttribute("Data"),

      ]
      public string DoHtmlParagraph { get; set; }
      #endregion

      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.String)]
      public string UrlParameters { get; set; }

      #region SearchParents
      /// <summary>
      /// A plain string auto-property with no Bindable or category attributes.
      /// </summary>
      public string SearchParents { get; set; }
      #endregion
   }
}
