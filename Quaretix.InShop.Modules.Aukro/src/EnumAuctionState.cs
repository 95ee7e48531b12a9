namespace Quaretix.InShop.Modules.Aukro
{
  //****e* Aukro/EnumAuctionState
  // DESCRIPTION
  //   State of an auction (Aukro_Auction.intStatus): prepared in the shop, published on the portal
  //   and not started yet, running, ended.
  public enum EnumAuctionState
  {
    Prepared = 0,
    Published = 1,
    Running = 2,
    Finished = 3
  }
  //*******
}
