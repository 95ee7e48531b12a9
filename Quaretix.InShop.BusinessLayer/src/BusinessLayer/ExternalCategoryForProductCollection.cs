/*
 * Typed list of ExternalCategoryForProduct objects. The constructor with an Owner binds the list
 * to an owning object. The hiding indexer casts each base item and throws InvalidCastException if
 * an item has another type.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kategorie vyrobku ve srovnavacich sluzbach (kolekce ExternalCategoriesForProduct, vlastnik je
	/// vyrobek).
	/// </summary>
	public class ExternalCategoryForProductCollection : BasicCollection
	{
		public ExternalCategoryForProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ExternalCategoryForProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ExternalCategoryForProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ExternalCategoryForProduct this[int index]
		{
			get { return (ExternalCategoryForProduct)base[index]; }
		}
	}
}
