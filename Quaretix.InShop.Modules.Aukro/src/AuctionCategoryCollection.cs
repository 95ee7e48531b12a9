/*
 * Typed collection of portal categories. The three constructors only pass their arguments on to
 * BasicCollection. The indexer casts each item returned by GetObject to AuctionCategory, so a
 * stored item of any other type makes it throw InvalidCastException.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionCategoryCollection
  // DESCRIPTION
  //   Categories of the auction portal.
  public class AuctionCategoryCollection : BasicCollection
  {
    public AuctionCategoryCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public AuctionCategoryCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
    {
    }

    public AuctionCategoryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }

    public new AuctionCategory this[int index]
    {
      get { return (AuctionCategory)GetObject(index); }
    }
  }
  //*******
}
