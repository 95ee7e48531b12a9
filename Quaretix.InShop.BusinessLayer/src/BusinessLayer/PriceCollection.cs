namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Ceny vyrobku ve vsech cenicich (kolekce Prices, vlastnik je vyrobek).
	/// </summary>
	public class PriceCollection : BasicCollection
	{
		public PriceCollection(BusinessCore core, string Name) : base(core, Name) { }

		public PriceCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public PriceCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Price this[int index]
		{
			get { return (Price)base[index]; }
		}
	}
}
