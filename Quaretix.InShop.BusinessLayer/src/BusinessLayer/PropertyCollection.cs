/*
 * Typed collection of Property objects built on BasicCollection.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam vlastnosti vyrobku (kolekce Properties).
	/// </summary>
	public class PropertyCollection : BasicCollection
	{
		public PropertyCollection(BusinessCore core, string Name) : base(core, Name) { }

		public PropertyCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public PropertyCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer and casts each item to Property, so an item of any other type
		/// throws InvalidCastException.
		/// </summary>
		public new Property this[int index]
		{
			get { return (Property)base[index]; }
		}
	}
}
