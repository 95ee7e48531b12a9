/*
 * Describes one sell-form attribute of the portal as stored for one provider. It is split into a
 * serializable attributes class that holds the row's fields and a business object that exposes
 * them. Reads go through CheckAttributes and writes go through SetAttrribute. Each value is kept
 * in the one attributes instance that the base class reaches through the Attributes property. The
 * values the attribute may take come from a lazily built option collection owned by the column. A
 * column can be loaded by primary key, from ObjectData, or by provider and portal field id.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AttributeColumn
  // DESCRIPTION
  //   An attribute (sell-form field) of the auction portal kept for one provider: its id on the
  //   portal (AuctionFID), the category it belongs to (int.MinValue = every category), title,
  //   description, unit, result type (1 text, 2 integer, 3 number, 7 image, 9 date and time,
  //   13 date), field type, position, whether it is required, its default value and its options.
  [Serializable]
  public class AttributeColumnAttributes : BaseAttributes
  {
    public int IDAttributeColumn = int.MinValue;
    public int IDProvider = int.MinValue;
    public int AuctionFID = int.MinValue;
    public int IDCategory = int.MinValue;
    public String Title = String.Empty;
    public String Description = String.Empty;
    public String Unit = String.Empty;
    public int IDResultType = int.MinValue;
    public int IDType = int.MinValue;
    public int Position = int.MinValue;
    public bool Required = false;
    public String DefaultValue = String.Empty;

    /// <summary>
    /// Sets the id the row is known by. IDAttributeColumn has no setter on the business object, so
    /// this is the only place that writes it.
    /// </summary>
    public override void SetPrimaryKey(int Value)
    {
      IDAttributeColumn = Value;
    }
    public override int GetPrimaryKey()
    {
      return this.IDAttributeColumn;
    }
  }

  /// <summary>
  /// Business object over AttributeColumnAttributes. Apart from the read-only primary key, every
  /// field can be read and written.
  /// </summary>
  public class AttributeColumn : BaseBusinessObject
  {
    private AttributeColumnAttributes _Attributes = new AttributeColumnAttributes();
    private AttributeColumnOptionCollection _Options = null;

    public AttributeColumn(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
    {
    }

    public AttributeColumn(BusinessCore inBusinessCore) : base(inBusinessCore)
    {
    }

    public AttributeColumn(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
    {
    }

    /// <summary>
    /// The provider's column of the portal attribute; EdbItmNotExists when the provider has none.
    /// </summary>
    public AttributeColumn(BusinessCore inBusinessCore, int IDProvider, int AuctionFID) : base(inBusinessCore)
    {
      // Loads the row whose provider and portal field columns match both values. Column names and
      // values are paired by position in the two arrays, so their order must match.
      LoadByForeignKeys(new string[] { "intIDProvider", "intAuctionFID" }, new object[] { IDProvider, AuctionFID });
    }

    /// <summary>
    /// The base class works on the row through this property, so every getter and setter below
    /// reads and writes this same _Attributes instance.
    /// </summary>
    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    /// <summary>
    /// Builds a new holder only when none exists, so loaded values are never replaced here.
    /// </summary>
    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new AttributeColumnAttributes();
    }

    public int IDAttributeColumn
    {
      get { this.CheckAttributes("IDAttributeColumn"); return this._Attributes.IDAttributeColumn; }
    }

    public int IDProvider
    {
      get { this.CheckAttributes("IDProvider"); return this._Attributes.IDProvider; }
      set { this._Attributes.IDProvider = SetAttrribute(ref this._Attributes.IDProvider, value); }
    }

    public int AuctionFID
    {
      get { this.CheckAttributes("AuctionFID"); return this._Attributes.AuctionFID; }
      set { this._Attributes.AuctionFID = SetAttrribute(ref this._Attributes.AuctionFID, value); }
    }

    public int IDCategory
    {
      get { this.CheckAttributes("IDCategory"); return this._Attributes.IDCategory; }
      set { this._Attributes.IDCategory = SetAttrribute(ref this._Attributes.IDCategory, value); }
    }

    public String Title
    {
      get { this.CheckAttributes("Title"); return this._Attributes.Title; }
      set { this._Attributes.Title = SetAttrribute(ref this._Attributes.Title, value); }
    }

    public String Description
    {
      get { this.CheckAttributes("Description"); return this._Attributes.Description; }
      set { this._Attributes.Description = SetAttrribute(ref this._Attributes.Description, value); }
    }

    public String Unit
    {
      get { this.CheckAttributes("Unit"); return this._Attributes.Unit; }
      set { this._Attributes.Unit = SetAttrribute(ref this._Attributes.Unit, value); }
    }

    public int IDResultType
    {
      get { this.CheckAttributes("IDResultType"); return this._Attributes.IDResultType; }
      set { this._Attributes.IDResultType = SetAttrribute(ref this._Attributes.IDResultType, value); }
    }

    public int IDType
    {
      get { this.CheckAttributes("IDType"); return this._Attributes.IDType; }
      set { this._Attributes.IDType = SetAttrribute(ref this._Attributes.IDType, value); }
    }

    public int Position
    {
      get { this.CheckAttributes("Position"); return this._Attributes.Position; }
      set { this._Attributes.Position = SetAttrribute(ref this._Attributes.Position, value); }
    }

    public bool Required
    {
      get { this.CheckAttributes("Required"); return this._Attributes.Required; }
      set { this._Attributes.Required = SetAttrribute(ref this._Attributes.Required, value); }
    }

    /// <summary>
    /// Value a new auction in the column's category gets (Auction.PrefillValues).
    /// </summary>
    public String DefaultValue
    {
      get { this.CheckAttributes("DefaultValue"); return this._Attributes.DefaultValue; }
      set { this._Attributes.DefaultValue = SetAttrribute(ref this._Attributes.DefaultValue, value); }
    }

    /// <summary>
    /// The values the attribute may take, by position.
    /// </summary>
    public AttributeColumnOptionCollection Options
    {
      get
      {
        // The collection is created on first read and then cached, so every later read returns the
        // same instance. It is named AttributeColumnOptions and owned by this column.
        if (_Options == null)
          _Options = new AttributeColumnOptionCollection(_BusinessCore, "AttributeColumnOptions", this);
        return _Options;
      }
    }
  }
  //*******
}
