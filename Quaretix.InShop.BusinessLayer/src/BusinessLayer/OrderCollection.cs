using System;
using Quaretix.InShop.BusinessLayer.DynSql;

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

		private WhereFilterValue _CreatedFromFilter = null;
		private WhereFilterValue _CreatedToFilter = null;

		/// <summary>
		/// Jen objednavky vytvorene v obdobi od from (vcetne) do to (bez nej); null = bez omezeni.
		/// </summary>
		public void SetCreatedIn(DateTime? from, DateTime? to)
		{
			_CreatedFromFilter = SetCondition(_CreatedFromFilter, "OrderCreatedOn", EnumCompareOperator.HIGHEREQUAL, from);
			_CreatedToFilter = SetCondition(_CreatedToFilter, "OrderCreatedOn", EnumCompareOperator.LESS, to);
		}
	}
}
