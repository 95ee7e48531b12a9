namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Slevy, do kterych je vyrobek zarazen (kolekce ProductInDiscounts, vlastnik je vyrobek).
	/// </summary>
	public class ProductInDiscountCollection : BasicCollection
	{
		public ProductInDiscountCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProductInDiscountCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProductInDiscountCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProductInDiscount this[int index]
		{
			get { return (ProductInDiscount)base[index]; }
		}
	}
}
