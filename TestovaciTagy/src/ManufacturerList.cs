/*
 * Collection tag for manufacturers whose items use the GetManufacturer and FilteredProductCount
 * tags, with settings for level, logo, filters and search flags. Most of the code picks the
 * caching mode. An explicit CachingEnabled value is mapped directly; otherwise a default read from
 * application settings is computed once and shared by every instance through a static field.
 * isFullQueryInCacheKeyRequired returns true.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Web.Configuration;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:ManufacturerList runat=server></{0}:ManufacturerList>")]
   public class ManufacturerList : InShopBaseCollectionTagProvider
   {
      string _Level;
      string _WithLogo;
      /// <summary>
      /// Defaults to the string "false", while Level and WithLogo start as null.
      /// </summary>
      string _ApplyFilters = "false";
      /// <summary>
      /// Because it is static, the default mode is evaluated on first need and then reused by every
      /// instance for the life of the application domain. Null means it has not been evaluated yet.
      /// </summary>
      static EnumTagCachingMode? _defaultTagCachingMode;

      #region Parameters
      /// <summary>
      /// list of manufacturers of all subjects of a concrete subject level and its child levels
      /// </summary>
      [
           Bindable(true),
           CategoryAttribute("Data"),
           ParsingType(ParseType.Int)
      ]
      public string Level
      {
         get
         {
            return _Level;
         }

         set
         {
            _Level = value;
         }
      }

      #region PageSize property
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
            // Two item tag names joined by a semicolon, the same form PageIndexes uses.
            return "GetManufacturer;FilteredProductCount";
         }
      }

      #region Apply filters property
      public string ApplyFilters
      {
         get
         {
            return _ApplyFilters;
         }
         set
         {
            _ApplyFilters = value;
         }
      }
      #endregion

      /// <summary>
      /// Whether apply IBLFilters, respectively Ordering parameter of IBL
      /// </summary>
      public string ApplySearch
      {
         get;
         set;
      }

      /// <summary>
      /// Whether apply IBLFilters, respectively Ordering parameter of IBL
      /// </summary>
      public string ApplyParamSearch
      {
         get;
         set;
      }

      /// <summary>
      /// Whehter manufacturer should have logo
      /// </summary>
      public string WithLogo
      {
         get { return _WithLogo; }
         set { _WithLogo = value; }
      }


      public override string CollectionAction
      {
         get
         {
            return "";
         }
      }

      #endregion

      #region Caching
      public string CachingEnabled
      {
         get;
         set;
      }

      private EnumTagCachingMode evalDefaultTagCachingMode()
      {
         // The tag-specific setting is checked first. The shared CollectionTag setting is read
         // only when that one is missing or empty.
         string mode = WebConfigurationManager.AppSettings["ManufacturerList.DefaultCachingMode"];
         if (string.IsNullOrEmpty(mode))
            mode = WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];
         if (!string.IsNullOrEmpty(mode))
         {
            // "auto" in any letter case maps to Automatic before enum parsing is tried.
            if (mode.ToLower() == "auto")
               return EnumTagCachingMode.Automatic;
            EnumTagCachingMode parsedMode;
            // This Enum.TryParse overload is case-sensitive, so "manual" fails while "Manual"
            // parses. An unrecognised value falls through to Disabled.
            if (Enum.TryParse<EnumTagCachingMode>(mode, out parsedMode))
               return parsedMode;
         }
         return EnumTagCachingMode.Disabled;
      }

      protected override EnumTagCachingMode getTagCachingMode()
      {
         // Null means the attribute was not given. An empty string is not null, so it skips the
         // default and ends up Disabled below.
         if (CachingEnabled == null)
         {
            if (!_defaultTagCachingMode.HasValue)
               _defaultTagCachingMode = evalDefaultTagCachingMode();
            return _defaultTagCachingMode.Value;
         }
         // For example, "1", "TRUE" or "true" give Manual, "Auto" gives Automatic, and "0" or "no"
         // give Disabled.
         if (CachingEnabled == "1" || CachingEnabled.ToLower() == "true")
            return EnumTagCachingMode.Manual;
         if (CachingEnabled.ToLower() == "auto")
            return EnumTagCachingMode.Automatic;
         return EnumTagCachingMode.Disabled;
      }

      protected override bool isFullQueryInCacheKeyRequired()
      {
         // Returns true for every instance, regardless of settings.
         return true;
      }
      #endregion
   }
}
