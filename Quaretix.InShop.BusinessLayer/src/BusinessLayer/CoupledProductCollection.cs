namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Svazane vyrobky: vyrobky svazane s vyrobkem (CoupledProducts, GroupedProducts) nebo svazani, ve
	/// kterych je vyrobek clenem skupiny (GroupedWithProducts).
	/// </summary>
	public class CoupledProductCollection : BasicCollection
	{
		public CoupledProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CoupledProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public CoupledProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new CoupledProduct this[int index]
		{
			get { return (CoupledProduct)base[index]; }
		}
	}
}
