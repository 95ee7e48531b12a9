using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionCategory
  // DESCRIPTION
  //   A category of the auction portal kept for one provider: its id on the portal, its parent
  //   (a local key, int.MinValue for a top category), name and position.
  [Serializable]
  public class AuctionCategoryAttributes : BaseAttributes
  {
    public int IDAuctionCategory = int.MinValue;
    public int IDProvider = int.MinValue;
    public int IDCategory_Aukro = int.MinValue;
    public int IDParentCategory = int.MinValue;
    public String Name = String.Empty;
    public int Position = int.MinValue;

    public override void SetPrimaryKey(int Value)
    {
      IDAuctionCategory = Value;
    }
    public override int GetPrimaryKey()
    {
      return this.IDAuctionCategory;
    }
  }

  public class AuctionCategory : BaseBusinessObject, IAuctionEditedItem
  {
    private AuctionCategoryAttributes _Attributes = new AuctionCategoryAttributes();
    private AuctionProvider _Provider = null;
    private AuctionCategoryCollection _ChildCategories = null;
    private AttributeColumnCollection _AllAttributes = null;
    private AuctionCollection _Auctions = null;

    public AuctionCategory(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
    {
    }

    public AuctionCategory(BusinessCore inBusinessCore) : base(inBusinessCore)
    {
    }

    public AuctionCategory(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
    {
    }

    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new AuctionCategoryAttributes();
    }

    public int IDAuctionCategory
    {
      get { this.CheckAttributes("IDAuctionCategory"); return this._Attributes.IDAuctionCategory; }
    }

    public int IDProvider
    {
      get { this.CheckAttributes("IDProvider"); return this._Attributes.IDProvider; }
      set { this._Attributes.IDProvider = SetAttrribute(ref this._Attributes.IDProvider, value); }
    }

    /// <summary>
    /// Id of the category on the portal.
    /// </summary>
    public int IDCategory_Aukro
    {
      get { this.CheckAttributes("IDCategory_Aukro"); return this._Attributes.IDCategory_Aukro; }
      set { this._Attributes.IDCategory_Aukro = SetAttrribute(ref this._Attributes.IDCategory_Aukro, value); }
    }

    public int IDParentCategory
    {
      get { this.CheckAttributes("IDParentCategory"); return this._Attributes.IDParentCategory; }
      set { this._Attributes.IDParentCategory = SetAttrribute(ref this._Attributes.IDParentCategory, value); }
    }

    public String Name
    {
      get { this.CheckAttributes("Name"); return this._Attributes.Name; }
      set { this._Attributes.Name = SetAttrribute(ref this._Attributes.Name, value); }
    }

    public int Position
    {
      get { this.CheckAttributes("Position"); return this._Attributes.Position; }
      set { this._Attributes.Position = SetAttrribute(ref this._Attributes.Position, value); }
    }

    public AuctionProvider Provider
    {
      get { return (this._Provider = (AuctionProvider)this.GetPropertyValue("Provider", this._Provider, IDProvider)); }
    }

    /// <summary>
    /// The categories whose parent this category is.
    /// </summary>
    public AuctionCategoryCollection ChildCategories
    {
      get
      {
        if (_ChildCategories == null)
          _ChildCategories = new AuctionCategoryCollection(_BusinessCore, "AuctionChildCategories", this);
        return _ChildCategories;
      }
    }

    /// <summary>
    /// The provider's attribute columns an auction in this category has: those of the category,
    /// of its parent categories and those of no category.
    /// </summary>
    public AttributeColumnCollection AllAttributes
    {
      get
      {
        if (_AllAttributes == null)
          _AllAttributes = new AttributeColumnCollection(_BusinessCore, "AuctionCategoryAttributes", this);
        return _AllAttributes;
      }
    }

    /// <summary>
    /// The auctions of this category.
    /// </summary>
    public AuctionCollection Auctions
    {
      get
      {
        if (_Auctions == null)
          _Auctions = new AuctionCollection(_BusinessCore, "AuctionsInCategory", this);
        return _Auctions;
      }
    }

    /// <summary>
    /// A new auction of the product in this category, prefilled from the product, the provider's
    /// predefined settings and the category's default values.
    /// </summary>
    public Auction CreateNewAuction(Product product)
    {
      Auction auction = new Auction(_BusinessCore, Provider);
      auction.Product = product;
      auction.AuctionCategory = this;
      auction.PrefillValues();
      return auction;
    }

    #region IAuctionEditedItem Members

    /// <summary>
    /// The category's default value of the attribute (AttributeColumn.DefaultValue), which new auctions of the
    /// category get; empty when the category has no such attribute.
    /// </summary>
    public string GetPropertyValue(int IDProviderAttribute)
    {
      AttributeColumn column = AllAttributes.FindAttributeByID(IDProviderAttribute);
      return column == null ? string.Empty : column.DefaultValue;
    }

    /// <summary>
    /// Sets the default value of the attribute; it is stored when the column is saved.
    /// </summary>
    public void SetPropertyValue(int IDProviderAttribute, string value)
    {
      AttributeColumn column = AllAttributes.FindAttributeByID(IDProviderAttribute);
      if (column != null)
        column.DefaultValue = value ?? string.Empty;
    }

    /// <summary>
    /// A category's default values do not come from the provider's predefined settings.
    /// </summary>
    public void PrefillValuesFromProvider(AuctionProvider provider)
    {
    }

    #endregion
  }
  //*******
}
