using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/ParentCollectionForAuction
  // DESCRIPTION
  //   The category path of an auction, filled by the auction from its category's parents
  //   (Auction.ParentCategories).
  public class ParentCollectionForAuction : AuctionCategoryCollection
  {
    public ParentCollectionForAuction(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public ParentCollectionForAuction(BusinessCore inpBussinessCore, string inpName, Auction Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
  //*******
}
