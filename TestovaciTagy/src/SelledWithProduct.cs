/*
 * Lists products sold together with the current product as a sub-collection tag of GetLinkedItem
 * items. CreateChildControls runs ReadConfig first, which fills each option not set in markup from
 * the SellingWithItem configuration section. Configuration values of the wrong type are passed
 * through ShopManager.ConvertValue. While the base iterates, SetCurrentItem exposes each item as
 * SM.CurrentProductItem and ResetCurrentItem clears it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:SelledWithProduct runat=server></{0}:SelledWithProduct>")]
    public class SelledWithProduct : InshopBaseSubCollectionProvider
    {
      /// <summary>
      /// Names the one configuration section that the private GetConfigValue reads, whatever key is
      /// requested.
      /// </summary>
      private const string CFG_SELLEDWITHPRODUCT = "SellingWithItem";
      private int _PageSize = 100;
      /// <summary>
      /// Null marks these options as not set in markup, and ReadConfig fills them from
      /// configuration.
      /// </summary>
      private object _MaxCount=null;
      private string _Ordering=string.Empty;
      private object _Random=null;
      private object _LevelID=null;
      private object _Producer=null;
      private object _SaleRange=null;
      private string _Range=string.Empty;
      /// <summary>
      /// Parsed as a real bool, unlike SelectLinked, which keeps ShowHidden as text.
      /// </summary>
      private bool _ShowHidden=false;
      private object _Desceding=null;

      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string MaxCount
      {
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
      public object LevelID
      {
        get { return _LevelID; }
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
      [ParsingType(ParseType.Phrase)] 
      public string SaleRange
      {
        get { return Convert.ToString(_SaleRange); }
        set { _SaleRange = value; }
      }
      [Bindable(true)]
      [ParsingType(ParseType.Phrase)] 
      public string Range
      {
        get { return _Range; }
        set { _Range = value; }
      }
      [Bindable(true)]
      public bool ShowHidden
      {
        get { return _ShowHidden;}
        set { _ShowHidden = value;}
      }

      public override int PageSize
      {
        get { return _PageSize; }
        set { _PageSize = value; }
      }

      public override String CollectionItem
      {
        get { return "GetLinkedItem"; }
      }

      public override String CollectionAction
      {
        get { return ""; }
      }

    /// <summary>
    /// A present value of a different type is passed to ShopManager.ConvertValue together with Type
    /// and DefaultValue, while a missing value returns DefaultValue unchanged. For example, a
    /// stored string for SellingWithItemCount is handed over for conversion toward int.
    /// </summary>
    private Object GetConfigValue(String Property, Type Type, Object DefaultValue)
    {
      Object ret=SM.GetConfigValue(CFG_SELLEDWITHPRODUCT,Property);
      if (ret!=null)
      {
        if (ret.GetType()!=Type)
          ret=ShopManager.ShopManager.ConvertValue(ret,Type,DefaultValue);
        return ret;
      }
      else 
        return DefaultValue;
    }

    protected override void SetCurrentItem(IInShopCollection DataSource)
    {
      SM.CurrentProductItem = (SelectedProduct) DataSource.CurrentItem();
    }

    protected override void ResetCurrentItem()
    {
      SM.CurrentProductItem = null;
    }

      private void ReadConfig()
      {
      	// Count and SaleRange both default to 10, read from the keys SellingWithItemCount and
      	// SellingWithItemSaleRange.
      	if (_MaxCount==null) 
      	  _MaxCount=GetConfigValue("SellingWithItemCount",typeof(int),10);
        if (_SaleRange==null) 
          _SaleRange=GetConfigValue("SellingWithItemSaleRange",typeof(int),10);
        // Unlike SelectLinked, there is no second empty check, so a Range configured as an empty
        // string stays empty.
        if (_Range==string.Empty) 
          _Range=(String) GetConfigValue("SellingWithItemRange",typeof(String),"all");
        if (_Random==null) 
          _Random=GetConfigValue("Random",typeof(Boolean),false);
        // When configuration has no Ordering, the literal "false" is used, which then fails the
        // "inherited" test below.
        if (_Ordering==string.Empty)
          _Ordering=(String) GetConfigValue("Ordering",typeof(String), "false");
        // "inherited" takes ImplicitOrdering and IsDescOrdering from Basic1, overwriting any
        // Desceding set in markup.
        if (_Ordering.ToLower() == "inherited")
        {
          _Ordering = (String)SM.GetConfigValue("Basic1", "ImplicitOrdering");
          _Desceding = SM.GetConfigValue("Basic1", "IsDescOrdering", typeof(Boolean), false);
        }
        if (_Desceding == null)
          _Desceding = GetConfigValue("Desceding", typeof(Boolean), false);
      }

      protected override void CreateChildControls()
      {
      	// Fills options that markup left unset before the base builds the child controls.
      	ReadConfig();
      	base.CreateChildControls();
      }
    }
}
