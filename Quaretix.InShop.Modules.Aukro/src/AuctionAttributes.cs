using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionAttributes
  // DESCRIPTION
  //   Attributes of one auction (table Aukro_Auction). int.MinValue marks a value not set, also
  //   for the portal number and the prices.
  [Serializable]
  public class AuctionAttributes : ISObjectBaseAttributes
  {
    public int IDAuction = int.MinValue;
    public int IDProvider = int.MinValue;
    public int IDProduct = int.MinValue;
    public long IDProviderAuction = int.MinValue;
    public int IDAuctionCategory = int.MinValue;
    public int Status = 0;
    public int QuantityAct = int.MinValue;
    public int QuantityStart = int.MinValue;
    public double PriceAct = int.MinValue;
    public double PriceStart = int.MinValue;
    public double PriceBuyNow = int.MinValue;
    public DateTime Begin = DateTime.MinValue;
    public DateTime End = DateTime.MinValue;

    public override int GetPrimaryKey()
    {
      return IDAuction;
    }
    public override void SetPrimaryKey(int Value)
    {
      IDAuction = Value;
    }
  }
  //*******
}
