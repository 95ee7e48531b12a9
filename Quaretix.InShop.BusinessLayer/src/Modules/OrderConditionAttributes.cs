/*
 * Raw values of a filter's ordering condition: its own key as the primary key, the filter key, the
 * constraint text, an order type at int.MinValue, a position at 0 and a pre-ordering flag.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	[Serializable]
	public class OrderConditionAttributes : BaseAttributes
	{
		public int IDOrderCondition = int.MinValue;
		public int IDFilter = int.MinValue;
		public string Constraint = string.Empty;
		public int OrderType = int.MinValue;
		public int Position = 0;
		public bool IsPreOrdering = false;

		public override int GetPrimaryKey() { return IDOrderCondition; }

		public override void SetPrimaryKey(int Value) { IDOrderCondition = Value; }
	}
}
