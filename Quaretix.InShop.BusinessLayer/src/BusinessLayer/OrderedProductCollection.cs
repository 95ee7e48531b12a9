/*
 * Typed list of OrderedProduct items, whose constructors forward unchanged to BasicCollection and
 * whose indexer casts each stored element to OrderedProduct.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Objednane vyrobky objednavky (kolekce OrderedProducts, vlastnik objednavka).
	/// </summary>
	public class OrderedProductCollection : BasicCollection
	{
		public OrderedProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public OrderedProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public OrderedProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer with new, so reading through a BasicCollection reference still
		/// returns the untyped element; an element of another type throws InvalidCastException
		/// here.
		/// </summary>
		public new OrderedProduct this[int index]
		{
			get { return (OrderedProduct)base[index]; }
		}
	}
}
