/*
 * Stored fields of a list filter. IDFilter is the primary key, and IDSelectConditionNode holds the
 * root node key, which is int.MinValue while unset.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ListFilterAttributes : BaseAttributes
	{
		public int IDFilter = int.MinValue;
		public string Name = string.Empty;
		public int IDSelectConditionNode = int.MinValue;

		public override int GetPrimaryKey() { return IDFilter; }

		public override void SetPrimaryKey(int Value) { IDFilter = Value; }
	}
}
