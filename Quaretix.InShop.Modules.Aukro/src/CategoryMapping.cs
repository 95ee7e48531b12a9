/*
 * Defines a business object that links one auction category to one in-shop category Level, keeping
 * both ids in an attribute record. The attribute fields start at int.MinValue, which stands for
 * "no id". The record's primary key is the mapping's own id. Each navigation property keeps its id
 * and a cached object together: its getter resolves the object through the base class from the
 * current id, and its setter writes the new object's id back into the attributes by reference.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Exchange;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Log4Net;
using Quaretix.Log4Net;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Interfaces;
using Quaretix.InShop.BusinessLayer.TemplateGen;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/CategoryMapping.cs
  // DESCRIPTION
  //   Implements the application logic and the business rules of the CategoryMapping
  public class CategoryMappingAttributes : BaseAttributes
  {
    /// <summary>
    /// Primary key of the mapping. It is written through SetPrimaryKey, because the business object
    /// exposes no setter for it.
    /// </summary>
    public int IDCategoryMapping = int.MinValue;
    public int IDAuctionCategory = int.MinValue;
    public int IDInShopCategory = int.MinValue;
    /// <summary>
    /// Lets the base class store the key it assigns to this record.
    /// </summary>
    public override void SetPrimaryKey ( int Value )
    {
      IDCategoryMapping = Value;
    }
    public override int GetPrimaryKey ( )
    {
      return this.IDCategoryMapping;
    }
  }
    
  public class CategoryMapping : BaseBusinessObject
  {
    /// <summary>
    /// Created on construction; CreateAttributes builds a new record only if this one is null.
    /// </summary>
    private CategoryMappingAttributes _Attributes = new CategoryMappingAttributes ( );
  
    //  Here you can insert your data members
    private AuctionCategory _AuctionCategory = null;
    /// <summary>
    /// Cached Level object behind IDInShopCategory. It is refreshed by the InShopCategory getter.
    /// </summary>
    private InShop.BusinessLayer.Level _InShopCategory = null;
    
    /// <summary>
    /// The constructors add nothing; each passes its arguments to BaseBusinessObject, either a
    /// primary key, object data with a property name, or property infos with key values.
    /// </summary>
    public CategoryMapping (InShop.BusinessLayer.BusinessCore inBusinessCore, int PrimaryKey) : base (inBusinessCore, PrimaryKey)
    {
    }
    
    public CategoryMapping (InShop.BusinessLayer.BusinessCore inBusinessCore) : base (inBusinessCore)
    {
    }
    
    public CategoryMapping (InShop.BusinessLayer.BusinessCore inBusinessCore, MicroCore.ObjectData Data, string Property) : base (inBusinessCore, Data, Property)
    {
    }
    
    public CategoryMapping ( InShop.BusinessLayer.BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, InShop.BusinessLayer.BaseBusinessObject[] KeyObjects ) : base (inBusinessCore, propertyInfos, KeyObjects)
    {
    }
    
    public CategoryMapping ( InShop.BusinessLayer.BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects ) : base (inBusinessCore, propertyInfos, KeyObjects)
    {
    }
    
    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new CategoryMappingAttributes ();
    }
    
    /// <summary>
    /// Read-only here, because the key comes from the base class through SetPrimaryKey.
    /// </summary>
    public int IDCategoryMapping
    {
      get { this.CheckAttributes ("IDCategoryMapping"); return this._Attributes.IDCategoryMapping; }
    }
    
    public int IDAuctionCategory
    {
      get { this.CheckAttributes ("IDAuctionCategory"); return  this._Attributes.IDAuctionCategory;  }
      // The value is routed through SetAttrribute, and its return value is assigned to the field.
      set { this._Attributes.IDAuctionCategory = SetAttrribute ( ref this._Attributes.IDAuctionCategory, value); }
    }
    
    public int IDInShopCategory
    {
      get { this.CheckAttributes ("IDInShopCategory"); return  this._Attributes.IDInShopCategory;  }
      set { this._Attributes.IDInShopCategory = SetAttrribute ( ref this._Attributes.IDInShopCategory, value); }
    }
    
    public AuctionCategory AuctionCategory
    {
      // The resolved object is written back into _AuctionCategory, so later reads pass the cached
      // instance along with IDAuctionCategory.
      get { return ( this._AuctionCategory = (AuctionCategory) this.GetPropertyValue("AuctionCategory", (BaseBusinessObject) this._AuctionCategory, IDAuctionCategory )); }
      // Assigning null stores int.MinValue as the id. Otherwise the id is taken from the new
      // category's IDAuctionCategory.
      set { this._AuctionCategory = (AuctionCategory) this.SetProperty((BaseBusinessObject) this._AuctionCategory, (BaseBusinessObject) value, ref this._Attributes.IDAuctionCategory, value != null ? value.IDAuctionCategory : int.MinValue ); }
    }
    public InShop.BusinessLayer.Level InShopCategory
    {
      get { return ( this._InShopCategory = (InShop.BusinessLayer.Level) this.GetPropertyValue("InShopCategory", (BaseBusinessObject) this._InShopCategory, IDInShopCategory )); }
      // The id stored is the Level's IDLevel, or int.MinValue when the Level is null.
      set { this._InShopCategory = (InShop.BusinessLayer.Level) this.SetProperty((BaseBusinessObject) this._InShopCategory, (BaseBusinessObject) value, ref this._Attributes.IDInShopCategory, value != null ? value.IDLevel : int.MinValue ); }
    }
  }

  //*******
}
