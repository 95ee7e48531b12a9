/*
 * Raw values of one select condition: its own key as the primary key, the key of its node, the
 * constraint and possible-values text, a search operator code starting at 0, and ValueAsParameter,
 * the only flag, which starts true.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	[Serializable]
	public class SelectConditionAttributes : BaseAttributes
	{
		public int IDSelectCondition = int.MinValue;
		public int IDSelectConditionNode = int.MinValue;
		public string Constraint = string.Empty;
		public string PossibleValues = string.Empty;
		public int SearchOperator = 0;
		public bool ValueAsParameter = true;

		public override int GetPrimaryKey() { return IDSelectCondition; }

		public override void SetPrimaryKey(int Value) { IDSelectCondition = Value; }
	}
}
