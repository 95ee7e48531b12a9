/*
 * Typed view over the components of an ordered assembly, with the ordered product as the owner. It
 * only adds a casting indexer over BasicCollection.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Komponenty objednane sestavy (kolekce ComponentOfOrderedProducts, vlastnik objednany vyrobek).
	/// </summary>
	public class ComponentOfOrderedProductCollection : BasicCollection
	{
		public ComponentOfOrderedProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ComponentOfOrderedProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ComponentOfOrderedProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Casts each base item; an item of another type throws InvalidCastException here.
		/// </summary>
		public new ComponentOfOrderedProduct this[int index]
		{
			get { return (ComponentOfOrderedProduct)base[index]; }
		}
	}
}
