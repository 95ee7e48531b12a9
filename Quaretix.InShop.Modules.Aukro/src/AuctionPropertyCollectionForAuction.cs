using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AuctionPropertyCollectionForAuction
  // DESCRIPTION
  //   The parameters of one auction (Auction.AuctionParameters), one per portal attribute id.
  public class AuctionPropertyCollectionForAuction : BasicCollection
  {
    public AuctionPropertyCollectionForAuction(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public AuctionPropertyCollectionForAuction(BusinessCore inpBussinessCore, string inpName, Auction Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }

    public new AuctionProperty this[int index]
    {
      get { return (AuctionProperty)GetObject(index); }
    }

    /// <summary>
    /// The parameter of the portal attribute, null when the auction has none.
    /// </summary>
    public AuctionProperty FindAuctionProperty(int IDProviderAttribute)
    {
      for (int i = 0; i < Count; i++)
        if (this[i].IDProviderAttribute == IDProviderAttribute)
          return this[i];
      return null;
    }

    /// <summary>
    /// Value of the parameter, null when the auction has none.
    /// </summary>
    public string GetPropertyValue(int IDProviderAttribute)
    {
      AuctionProperty property = FindAuctionProperty(IDProviderAttribute);
      return property != null ? property.Value : null;
    }

    /// <summary>
    /// Sets the parameter's value; a missing parameter is added, bound to the provider's column of
    /// the attribute. It is written with the auction.
    /// </summary>
    public void SetPropertyValue(int IDProviderAttribute, Auction auction, string value)
    {
      AuctionProperty property = FindAuctionProperty(IDProviderAttribute);
      if (property == null)
      {
        property = new AuctionProperty(_BusinessCore);
        property.Auction = auction;
        property.IDProviderAttribute = IDProviderAttribute;
        if (auction.Provider != null)
          property.AttributeColumn = auction.Provider.GetAttributeColumn(IDProviderAttribute);
        Add(property);
      }
      property.Value = value;
    }
  }
  //*******
}
