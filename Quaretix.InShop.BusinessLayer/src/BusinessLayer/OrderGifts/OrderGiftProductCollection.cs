/*
 * Typed list of gift products for a price range. Its indexer hides the base indexer and casts each
 * element, so an element of another type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Darky cenoveho pasma (kolekce OrderGiftProducts).
	/// </summary>
	public class OrderGiftProductCollection : BasicCollection
	{
		public OrderGiftProductCollection(BusinessCore core, string Name) : base(core, Name) { }

		public OrderGiftProductCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public OrderGiftProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new OrderGiftProduct this[int index]
		{
			get { return (OrderGiftProduct)base[index]; }
		}
	}
}
