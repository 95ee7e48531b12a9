using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam objednavek (kolekce Orders, pro ucet OrdersForAccount).
	/// </summary>
	public class OrderCollection : BasicCollection
	{
		public OrderCollection(BusinessCore core, string Name) : base(core, Name) { }

		public OrderCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public OrderCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Order this[int index]
		{
			get { return (Order)base[index]; }
		}
	}
}
