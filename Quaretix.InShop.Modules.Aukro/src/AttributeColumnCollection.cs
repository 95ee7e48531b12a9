using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AttributeColumnCollection
  // DESCRIPTION
  //   Attribute columns of the auction portal.
  public class AttributeColumnCollection : BasicCollection
  {
    public AttributeColumnCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public AttributeColumnCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
    {
    }

    public AttributeColumnCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }

    public new AttributeColumn this[int index]
    {
      get { return (AttributeColumn)GetObject(index); }
    }

    /// <summary>
    /// The column of the portal's attribute (form) id; null when the collection has none.
    /// </summary>
    public AttributeColumn FindAttributeByID(int AuctionFID)
    {
      for (int i = 0; i < Count; i++)
        if (this[i].AuctionFID == AuctionFID)
          return this[i];
      return null;
    }
  }
  //*******
}
