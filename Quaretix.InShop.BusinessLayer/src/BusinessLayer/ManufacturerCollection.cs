/*
 * Typed list of manufacturers. Its indexer hides the base one and casts each element to
 * Manufacturer, so an element of another type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam vyrobcu (kolekce Manufacturers).
	/// </summary>
	public class ManufacturerCollection : BasicCollection
	{
		public ManufacturerCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ManufacturerCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ManufacturerCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Manufacturer this[int index]
		{
			get { return (Manufacturer)base[index]; }
		}
	}
}
