/*
 * A collection of auctions that adds nothing to AuctionCollection; it only offers two constructors
 * that hand their arguments straight to the base, one taking a parent collection and one taking a
 * business core, a name and an owning AuctionProvider.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* BusinessLayer.Auction/AuctionDealCollectionForProvider
  // DESCRIPTION
  //   Special Constructor which needs a AuctionProvider.
  //   So just call with AuctionProvider.AuctionDeals.
  public class AuctionDealCollectionForProvider : AuctionCollection
  {
    public AuctionDealCollectionForProvider(BasicCollection ParentCollection) : base ( ParentCollection )
    {
    
    }

    /// <summary>
    /// The AuctionProvider is passed to the base as the owner of the collection.
    /// </summary>
    public AuctionDealCollectionForProvider(BusinessCore inpBussinessCore, String inpName, AuctionProvider Owner) : base ( inpBussinessCore, inpName, Owner )
    {
    }
  }
  //*******
}
