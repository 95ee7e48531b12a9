/*
 * Typed list of DiscountType objects. The hiding indexer casts each base item to DiscountType, so
 * an item of any other type throws InvalidCastException.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druhy slev (kolekce DiscountTypes).
	/// </summary>
	public class DiscountTypeCollection : BasicCollection
	{
		public DiscountTypeCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DiscountTypeCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new DiscountType this[int index]
		{
			get { return (DiscountType)base[index]; }
		}
	}
}
