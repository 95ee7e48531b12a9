/*
 * Adds nothing to AttributeColumnCollection: both constructors hand their arguments straight to
 * the base, one taking a parent collection, the other a core, a name and the owning
 * AuctionProvider.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/ProviderAuctionAttributeCollection
  // DESCRIPTION
  //   The attribute columns of one provider (AuctionProvider.Aukro_Attributes).
  public class ProviderAuctionAttributeCollection : AttributeColumnCollection
  {
    public ProviderAuctionAttributeCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public ProviderAuctionAttributeCollection(BusinessCore inpBussinessCore, string inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
  //*******
}
