/*
 * Typed list of OrderCondition items owned by a filter; the indexer hides the base one and casts,
 * so an element of another type throws InvalidCastException.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Razeni filtru v poradi (vlastnik filtr ListFilter).
	/// </summary>
	public class OrderConditionForFilterCollection : BasicCollection
	{
		public OrderConditionForFilterCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public OrderConditionForFilterCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new OrderCondition this[int index]
		{
			get { return (OrderCondition)base[index]; }
		}
	}
}
