/*
 * Adds nothing to AuctionCategoryCollection: both constructors pass their arguments unchanged to
 * the base, either a parent collection or a core, a name and the owning AuctionProvider.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/ProviderAuctionCategoryCollection
  // DESCRIPTION
  //   The categories of one provider (AuctionProvider.Categories).
  public class ProviderAuctionCategoryCollection : AuctionCategoryCollection
  {
    public ProviderAuctionCategoryCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public ProviderAuctionCategoryCollection(BusinessCore inpBussinessCore, string inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
  //*******
}
