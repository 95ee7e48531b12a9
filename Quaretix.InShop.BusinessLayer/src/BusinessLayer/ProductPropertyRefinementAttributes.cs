/*
 * Holds the columns of one product property refinement row, keyed by IDProductPropertyRefinement,
 * in a serializable object. int.MinValue marks an ID or an ordering that has no value, and both
 * flags start as false.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductPropertyRefinementAttributes : BaseAttributes
	{
		public int IDProductPropertyRefinement = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDProperty = int.MinValue;
		public int IDDefaultPropertyTextValue = int.MinValue;
		public bool Selectable = false;
		public bool AutoCreated = false;
		public int Ordering = int.MinValue;

		public override int GetPrimaryKey() { return IDProductPropertyRefinement; }

		public override void SetPrimaryKey(int Value) { IDProductPropertyRefinement = Value; }
	}
}
