/*
 * Serializable field holder for ComponentGroupForProduct. All ints default to int.MinValue,
 * meaning unset.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ComponentGroupForProductAttributes : BaseAttributes
	{
		public int IDComponentGroupForProduct = int.MinValue;
		public int IDProduct = int.MinValue;
		public string Name = string.Empty;
		public int Ordering = int.MinValue;

		public override int GetPrimaryKey() { return IDComponentGroupForProduct; }

		public override void SetPrimaryKey(int Value) { IDComponentGroupForProduct = Value; }
	}
}
