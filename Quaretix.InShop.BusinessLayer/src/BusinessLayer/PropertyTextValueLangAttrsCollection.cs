/*
 * Typed collection of the text values of a property value in every language: each constructor
 * passes its arguments unchanged to BasicCollection, and the indexer casts the stored items.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Texty hodnoty vlastnosti ve vsech jazycich (kolekce PropertyTextValueLangAttrs, vlastnik je
	/// hodnota).
	/// </summary>
	public class PropertyTextValueLangAttrsCollection : BasicCollection
	{
		public PropertyTextValueLangAttrsCollection(BusinessCore core, string Name) : base(core, Name) { }

		public PropertyTextValueLangAttrsCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public PropertyTextValueLangAttrsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new PropertyTextValueLangAttrs this[int index]
		{
			// The cast throws InvalidCastException if an item of another type was added to the
			// collection.
			get { return (PropertyTextValueLangAttrs)base[index]; }
		}
	}
}
