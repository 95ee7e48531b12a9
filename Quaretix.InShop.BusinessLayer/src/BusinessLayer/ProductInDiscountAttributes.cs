/*
 * Serializable column holder with IDProductInDiscount as primary key; all IDs start at
 * int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductInDiscountAttributes : BaseAttributes
	{
		public int IDProductInDiscount = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDDiscount = int.MinValue;

		public override int GetPrimaryKey() { return IDProductInDiscount; }

		public override void SetPrimaryKey(int Value) { IDProductInDiscount = Value; }
	}
}
