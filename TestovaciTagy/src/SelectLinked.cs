/*
 * Lists products linked to a product as a sub-collection tag that renders GetLinkedItem and
 * GetProperty items. Markup attributes are kept raw. CreateChildControls runs ReadConfig before
 * the base builds the children, so options left unset are first filled from the configuration
 * section named SelectLinked plus Type. During iteration, SetCurrentItem publishes each item as
 * SM.CurrentProductItem and ResetCurrentItem clears it. The caching mode comes from CachingEnabled
 * or, when that is absent, from app settings that are evaluated once and kept in a static field
 * shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Configuration;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:SelectLinked runat=server></{0}:SelectLinked>")]
    public class SelectLinked : InshopBaseSubCollectionProvider
    {
      private int _PageSize = 500;
      /// <summary>
      /// These options are object so that null can mean "not set in markup". ReadConfig then
      /// replaces null with configuration values, which may be an int or bool rather than a string.
      /// </summary>
      private object _MaxCount=null;
      private string _Ordering=string.Empty;
      private object _Random=null;
      private string _LevelID=null;
      private object _Producer=null;
      private string _ShowHidden="false";
      /// <summary>
      /// An empty string marks Range as unset, and ReadConfig always leaves it non-empty, "all" at
      /// worst.
      /// </summary>
      private string _range=string.Empty;
      private object _Desceding=null;
      private string _DependsOnParamIDs=string.Empty;

      private string _IDProduct;
      /// <summary>
      /// Selects the configuration section, where Type 3 reads SelectLinked3. Types 6 and 7 also
      /// make the cache key depend on the current product.
      /// </summary>
      private int _Type;

      /// <summary>
      /// Nullable, so HasValue shows whether the app-setting default has been computed yet.
      /// </summary>
      private static InShopBaseCollectionTagProvider.EnumTagCachingMode? _defaultTagCachingMode;

      public override int PageSize
      {
        get { return _PageSize; }
        set { _PageSize = value; }
      }

      [Bindable(true)]
      [ParsingType(ParseType.Number)]
      public String IDProduct
      {
        get 
        { 
          return _IDProduct;
        }
        set { 
          _IDProduct = value; 
        }
      }
      
      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string MaxCount
      {
        // Convert.ToString gives an empty string for null. An unset MaxCount therefore reads as ""
        // before ReadConfig and as the configured number afterwards, for example 500 as "500".
        get { return Convert.ToString(_MaxCount); }
        set { _MaxCount = value; }
      }

      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Ordering
      {
        get { return _Ordering; }
        set { _Ordering = value; }
      }
      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Random
      {
        get { return Convert.ToString(_Random); }
        set { _Random = value; }
      }
      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string IDLevel
      {
        get { return _LevelID; }
        set { _LevelID = value; }
      }
      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Producer
      {
        get { return Convert.ToString(_Producer); }
        set { _Producer = value; }
      }

      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Desceding
      {
        get { return Convert.ToString(_Desceding); }
        set { _Desceding = value; }
      }
      [Bindable(true)]
      public int Type
      {
        get { return _Type; }
        set { _Type = value; }
      }

      public string ForParameters
      {
        get { return _DependsOnParamIDs; }
        set { _DependsOnParamIDs = value; }
      }

      public string DistinctForParameters { get; set; }
      public string DistinctForAttributes { get; set; }

      public string Upselling { get; set; }
     
      public string LimitMaxPrice { get; set; }
      
      [Bindable(true)]
      public string ShowHidden
      {
        get { return _ShowHidden;}
        set { _ShowHidden = value;}
      }

      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Range
      {
        get { return _range;}
        set { _range = value;}
      }

      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Restrictions { get; set; }

      public override String CollectionItem
      {
        get { return "GetLinkedItem;GetProperty"; }
      }

      /// <summary>
      /// Returns the stored value only when its runtime type matches Type exactly, with no
      /// conversion. A missing or differently typed value yields DefaultValue as given, so Random
      /// can end up as the string "false" rather than a Boolean.
      /// </summary>
      private Object GetConfigValue(String Property, Type Type, Object DefaultValue)
      {
        Object ret=SM.GetConfigValue("SelectLinked"+_Type.ToString(),Property);
        if (ret != null && ret.GetType()==Type)
          return ret;
        else 
          return DefaultValue;
      }

    protected override void CreateChildControls()
    {
      // Fills unset options before base.CreateChildControls runs.
      ReadConfig();
      base.CreateChildControls();
    }

    private void ReadConfig()
    {
      // Only null fields are filled, so any value given in markup, even an empty string, is kept.
      if (_MaxCount == null)
        _MaxCount = GetConfigValue("Count", typeof(int),500);
      if (_Random == null)
        _Random = GetConfigValue("Random", typeof(Boolean), "false");
      if (_Ordering == string.Empty)
        _Ordering = (String)GetConfigValue("Ordering", typeof(String), string.Empty);
      // "inherited", in any case, takes ImplicitOrdering and IsDescOrdering from Basic1. This
      // overwrites any Desceding given in markup, because the assignment below is unconditional.
      if (_Ordering.ToLower() == "inherited")
      {
        _Ordering = (String)SM.GetConfigValue("Basic1", "ImplicitOrdering");
        _Desceding = SM.GetConfigValue("Basic1", "IsDescOrdering", typeof(Boolean), false);
      }
      if (_Desceding == null)
        _Desceding = GetConfigValue("Desceding", typeof(Boolean), false);
      if (_range == string.Empty)
        _range = (String)GetConfigValue("Range", typeof(String), "all");
      // A configured Range can itself be an empty string, and this second check turns it into
      // "all" as well.
      if (_range == string.Empty)
        _range = "all";
    }

    public override String CollectionAction
    {
      get { return ""; }
    }

      protected override void SetCurrentItem(IInShopCollection DataSource)
      {
        // The cast requires the collection's current item to be a SelectedProduct; any other type
        // throws InvalidCastException.
        SM.CurrentProductItem = (SelectedProduct) DataSource.CurrentItem();
      }

      protected override void ResetCurrentItem()
      {
        SM.CurrentProductItem = null;
      }

      public String CachingEnabled { get; set; }

      /// <summary>
      /// Reads SelectLinked.DefaultCachingMode and falls back to CollectionTag.DefaultCachingMode.
      /// "auto" in any case means Automatic. Any other text is parsed by Enum.TryParse as a
      /// case-sensitive name or a number, so "Manual" gives Manual while "manual", an unparsable
      /// value or a missing setting gives Automatic.
      /// </summary>
      private InShopBaseCollectionTagProvider.EnumTagCachingMode evalDefaultTagCachingMode()
      {
        string s = WebConfigurationManager.AppSettings["SelectLinked.DefaultCachingMode"];

        if (string.IsNullOrEmpty(s)) s = WebConfigurationManager.AppSettings["CollectionTag.DefaultCachingMode"];

        if (!string.IsNullOrEmpty(s))
        {
            if (s.ToLower() == "auto") return EnumTagCachingMode.Automatic;

            EnumTagCachingMode res = EnumTagCachingMode.Disabled;
            if (Enum.TryParse<EnumTagCachingMode>(s, out res)) { return res; }
        }

        return EnumTagCachingMode.Automatic; //default caching mode
      }

      /// <summary>
      /// For Type 6 or 7, the current product ID is appended so that lists for different products
      /// get separate cache entries. For example, base key K with ActualProductID 42 becomes
      /// "K|42".
      /// </summary>
      protected override string getMainCacheHashCode(IInShopCollection data, EnumCachingByLevel forCurrentLevel)
      {
          string s = base.getMainCacheHashCode(data, forCurrentLevel);
          if (Type == 6 || Type == 7)
          {
              //customize hash-code for linked products by the current product
              s = s + "|" + SM.ActualProductID;
          }
          return s;
      }

      /// <summary>
      /// A null CachingEnabled uses the shared default, computed on first use. "1" or "true" in any
      /// case means Manual and "auto" means Automatic, while any other text, including an empty
      /// string, means Disabled.
      /// </summary>
      protected override EnumTagCachingMode getTagCachingMode()
      {
          if (this.CachingEnabled == null)
          {
              if (!_defaultTagCachingMode.HasValue)
                  _defaultTagCachingMode = evalDefaultTagCachingMode();
              return _defaultTagCachingMode.Value;
          }
          else if (CachingEnabled == "1" || CachingEnabled.ToLower() == "true")
              return EnumTagCachingMode.Manual;
          else
              if (CachingEnabled.ToLower() == "auto")
                  return EnumTagCachingMode.Automatic;
              else
                  return EnumTagCachingMode.Disabled;
      }
    }
}
