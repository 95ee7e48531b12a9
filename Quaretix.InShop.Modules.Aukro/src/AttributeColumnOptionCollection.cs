using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AttributeColumnOptionCollection
  // DESCRIPTION
  //   The options of one attribute column (AttributeColumn.Options), by position.
  public class AttributeColumnOptionCollection : BasicCollection
  {
    public AttributeColumnOptionCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public AttributeColumnOptionCollection(BusinessCore inpBussinessCore, string inpName, AttributeColumn Owner) : base(inpBussinessCore, inpName, Owner)
    {
    }

    public new AttributeColumnOption this[int index]
    {
      get { return (AttributeColumnOption)GetObject(index); }
    }

    /// <summary>
    /// The first option with the value, null when there is none.
    /// </summary>
    public AttributeColumnOption FindOptionByValue(string Value)
    {
      for (int i = 0; i < Count; i++)
        if (this[i].Value == Value)
          return this[i];
      return null;
    }
  }
  //*******
}
