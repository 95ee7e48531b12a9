/*
 * Typed list of suppliers over BasicCollection; its indexer hides the base one and casts each
 * element to Supplier, so an element of another type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam dodavatelu (kolekce Suppliers).
	/// </summary>
	public class SupplierCollection : BasicCollection
	{
		public SupplierCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SupplierCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SupplierCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Supplier this[int index]
		{
			get { return (Supplier)base[index]; }
		}
	}
}
