namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Cenova pasma darku k objednavce (kolekce Ranges) serazena podle ceny objednavky. Odebrana pasma se
	/// smazou pri SaveCollection.
	/// </summary>
	public class OrderGiftRangeCollection : BasicCollection
	{
		public OrderGiftRangeCollection(BusinessCore core, string Name) : base(core, Name) { }

		public OrderGiftRangeCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new OrderGiftRange this[int index]
		{
			get { return (OrderGiftRange)base[index]; }
		}

		/// <summary>
		/// Pozice pasma v kolekci, jinak -1.
		/// </summary>
		public int IndexOf(OrderGiftRange range)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], range))
					return i;
			return -1;
		}
	}
}
