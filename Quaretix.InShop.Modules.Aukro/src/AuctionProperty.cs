using System;
using System.Globalization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionProperty
  // DESCRIPTION
  //   One parameter of an auction: the portal attribute id, the provider's attribute column of it
  //   and the value as text (numbers and dates formatted by XmlFormatter, a picture in Base64).
  //   The typed getters give the value the way the portal's field takes it, null or empty when
  //   it has none.
  [Serializable]
  public class AuctionPropertyAttributes : BaseAttributes
  {
    public int IDAuctionProperty = int.MinValue;
    public int IDAuction = int.MinValue;
    public int IDProviderAttribute = int.MinValue;
    public int IDAttributeColumn = int.MinValue;
    public String Value = null;

    public override void SetPrimaryKey(int Value)
    {
      IDAuctionProperty = Value;
    }
    public override int GetPrimaryKey()
    {
      return this.IDAuctionProperty;
    }
  }

  public class AuctionProperty : BaseBusinessObject
  {
    private AuctionPropertyAttributes _Attributes = new AuctionPropertyAttributes();
    private Auction _Auction = null;
    private AttributeColumn _AttributeColumn = null;

    public AuctionProperty(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
    {
    }

    public AuctionProperty(BusinessCore inBusinessCore) : base(inBusinessCore)
    {
    }

    public AuctionProperty(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
    {
    }

    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new AuctionPropertyAttributes();
    }

    public int IDAuctionProperty
    {
      get { this.CheckAttributes("IDAuctionProperty"); return this._Attributes.IDAuctionProperty; }
    }

    public int IDAuction
    {
      get { this.CheckAttributes("IDAuction"); return this._Attributes.IDAuction; }
    }

    /// <summary>
    /// Id of the attribute on the portal (Auction.AUCTIONPARAM_*).
    /// </summary>
    public int IDProviderAttribute
    {
      get { this.CheckAttributes("IDProviderAttribute"); return this._Attributes.IDProviderAttribute; }
      set { this._Attributes.IDProviderAttribute = SetAttrribute(ref this._Attributes.IDProviderAttribute, value); }
    }

    public int IDAttributeColumn
    {
      get { this.CheckAttributes("IDAttributeColumn"); return this._Attributes.IDAttributeColumn; }
    }

    public String Value
    {
      get { this.CheckAttributes("Value"); return this._Attributes.Value; }
      set { this._Attributes.Value = SetAttrribute(ref this._Attributes.Value, value); }
    }

    public Auction Auction
    {
      get { return (this._Auction = (Auction)this.GetPropertyValue("Auction", this._Auction, IDAuction)); }
      set { this._Auction = (Auction)this.SetProperty(this._Auction, value, ref this._Attributes.IDAuction, value != null ? value.IDAuction : int.MinValue); }
    }

    /// <summary>
    /// The provider's column of the attribute, null when the provider has none.
    /// </summary>
    public AttributeColumn AttributeColumn
    {
      get { return (this._AttributeColumn = (AttributeColumn)this.GetPropertyValue("AttributeColumn", this._AttributeColumn, IDAttributeColumn)); }
      set { this._AttributeColumn = (AttributeColumn)this.SetProperty(this._AttributeColumn, value, ref this._Attributes.IDAttributeColumn, value != null ? value.IDAttributeColumn : int.MinValue); }
    }

    public string GetString()
    {
      return Value ?? string.Empty;
    }

    public int? GetInteger()
    {
      if (string.IsNullOrEmpty(Value))
        return null;
      return (int)XmlFormatter.Parse(Value, typeof(int));
    }

    public float? GetFloat()
    {
      if (string.IsNullOrEmpty(Value))
        return null;
      return Convert.ToSingle(XmlFormatter.Parse(Value, typeof(double)));
    }

    /// <summary>
    /// The picture's bytes (the value is Base64), no bytes without a value.
    /// </summary>
    public byte[] GetImage()
    {
      if (string.IsNullOrEmpty(Value))
        return new byte[0];
      return Convert.FromBase64String(Value);
    }

    /// <summary>
    /// Date and time as seconds since 1 January 1970 UTC.
    /// </summary>
    public float? GetDateTime()
    {
      if (string.IsNullOrEmpty(Value))
        return null;
      DateTime value = (DateTime)XmlFormatter.Parse(Value, typeof(DateTime));
      return (float)(value - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Date as dd-MM-yyyy, empty without a value.
    /// </summary>
    public string GetDate()
    {
      if (string.IsNullOrEmpty(Value))
        return string.Empty;
      return ((DateTime)XmlFormatter.Parse(Value, typeof(DateTime))).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
    }
  }
  //*******
}
