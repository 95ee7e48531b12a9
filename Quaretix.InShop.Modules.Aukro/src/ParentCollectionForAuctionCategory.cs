using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/ParentCollectionForAuctionCategory
  // DESCRIPTION
  //   A category with its parent categories, the top category first and the category itself last.
  public class ParentCollectionForAuctionCategory : AuctionCategoryCollection
  {
    public ParentCollectionForAuctionCategory(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public ParentCollectionForAuctionCategory(BusinessCore inpBussinessCore, string inpName, AuctionCategory Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
  //*******
}
