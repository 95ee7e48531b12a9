/*
 * Raw node values: its own key as the primary key, the parent node key at int.MinValue, and the
 * operator as an int starting at 0, which SelectConditionNode casts to EnumBindOperator.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules
{
	[Serializable]
	public class SelectConditionNodeAttributes : BaseAttributes
	{
		public int IDSelectConditionNode = int.MinValue;
		public int IDParentNode = int.MinValue;
		public int Operator = 0;

		public override int GetPrimaryKey() { return IDSelectConditionNode; }

		public override void SetPrimaryKey(int Value) { IDSelectConditionNode = Value; }
	}
}
