/*
 * Records one deal of an auction on the portal, as a serializable attributes class plus an
 * ISObjectBase business object over it. Values live in one attributes instance that the base class
 * reaches through Attributes. Reads are checked by CheckAttributes and writes go through
 * SetAttrribute. The auction and the shop order are loaded lazily by their stored ids and then
 * cached. Setting either one writes that object's id back into the attributes.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionDeal
  // DESCRIPTION
  //   A deal of an auction on the portal: the buyer's portal id, the count bought, the unit and
  //   total price and the shop order made of it.
  [Serializable]
  public class AuctionDealAttributes : ISObjectBaseAttributes
  {
    public int IDAuctionDeal = int.MinValue;
    public int IDAuction = int.MinValue;
    public int IDProvider = int.MinValue;
    public int BuyerAukroID = int.MinValue;
    public int Count = int.MinValue;
    /// <summary>
    /// UnitPrice and Price start at int.MinValue converted to double, the same unset marker the int
    /// ids use.
    /// </summary>
    public double UnitPrice = int.MinValue;
    public double Price = int.MinValue;
    public int IDOrder = int.MinValue;

    public override void SetPrimaryKey(int Value)
    {
      IDAuctionDeal = Value;
    }
    public override int GetPrimaryKey()
    {
      return this.IDAuctionDeal;
    }
  }

  public class AuctionDeal : ISObjectBase
  {
    private AuctionDealAttributes _Attributes = new AuctionDealAttributes();
    private Auction _Auction = null;
    private Order _Order = null;

    public AuctionDeal(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
    {
    }

    public AuctionDeal(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
    {
    }

    /// <summary>
    /// A new deal passes a fixed number to the ISObjectBase constructor, while the other two
    /// constructors pass only the core and the key or the data.
    /// </summary>
    public AuctionDeal(BusinessCore inBusinessCore) : base(7003, inBusinessCore)
    {
    }

    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new AuctionDealAttributes();
    }

    public int IDAuctionDeal
    {
      get { this.CheckAttributes("IDAuctionDeal"); return this._Attributes.IDAuctionDeal; }
    }

    /// <summary>
    /// Has no setter; it changes only by assigning the Auction property, which writes the new
    /// auction's id, or int.MinValue for null.
    /// </summary>
    public int IDAuction
    {
      get { this.CheckAttributes("IDAuction"); return this._Attributes.IDAuction; }
    }

    public int IDProvider
    {
      get { this.CheckAttributes("IDProvider"); return this._Attributes.IDProvider; }
      set { this._Attributes.IDProvider = SetAttrribute(ref this._Attributes.IDProvider, value); }
    }

    public int BuyerAukroID
    {
      get { this.CheckAttributes("BuyerAukroID"); return this._Attributes.BuyerAukroID; }
      set { this._Attributes.BuyerAukroID = SetAttrribute(ref this._Attributes.BuyerAukroID, value); }
    }

    public int Count
    {
      get { this.CheckAttributes("Count"); return this._Attributes.Count; }
      set { this._Attributes.Count = SetAttrribute(ref this._Attributes.Count, value); }
    }

    public double UnitPrice
    {
      get { this.CheckAttributes("UnitPrice"); return this._Attributes.UnitPrice; }
      set { this._Attributes.UnitPrice = SetAttrribute(ref this._Attributes.UnitPrice, value); }
    }

    public double Price
    {
      get { this.CheckAttributes("Price"); return this._Attributes.Price; }
      set { this._Attributes.Price = SetAttrribute(ref this._Attributes.Price, value); }
    }

    public Auction Auction
    {
      get { return (this._Auction = (Auction)this.GetPropertyValue("Auction", this._Auction, IDAuction)); }
      set { this._Auction = (Auction)this.SetProperty(this._Auction, value, ref this._Attributes.IDAuction, value != null ? value.IDAuction : int.MinValue); }
    }

    /// <summary>
    /// The shop order made of the deal, null before one is made.
    /// </summary>
    public Order Order
    {
      // No IDOrder property exists, so the getter reads the stored id straight from the attributes
      // without CheckAttributes. The loaded order is cached in _Order like the auction.
      get { return (this._Order = (Order)this.GetPropertyValue("Order", this._Order, this._Attributes.IDOrder)); }
      set { this._Order = (Order)this.SetProperty(this._Order, value, ref this._Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); }
    }
  }
  //*******
}
