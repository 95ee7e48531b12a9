/*
 * Serializable storage for a product save rule's columns, keyed by IDProductSaveRule. The defaults
 * mark an unset state: int.MinValue for IDs and the operator, empty strings for texts, false for
 * flags, and DateTime.MinValue for dates. ProductSaveRule.IsUsed reads that date default as never
 * used.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductSaveRuleAttributes : BaseAttributes
	{
		public int IDProductSaveRule = int.MinValue;
		public int IDISObjectType = int.MinValue;
		public string Name = string.Empty;
		public string ConditionProperty = string.Empty;
		public int ConditionOperator = int.MinValue;
		public string ConditionValue = string.Empty;
		public string TargetProperty = string.Empty;
		public string TargetValue = string.Empty;
		public string Cases = string.Empty;
		public bool Active = false;
		public bool Removing = false;
		public DateTime UsedOn = DateTime.MinValue;
		public DateTime ChangedOn = DateTime.MinValue;
		public int IDISObject = int.MinValue;

		public override int GetPrimaryKey() { return IDProductSaveRule; }

		public override void SetPrimaryKey(int Value) { IDProductSaveRule = Value; }
	}
}
