/*
 * Raw values of a discount type. IDDiscountType is both the primary key and the type number, and
 * it starts at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class DiscountTypeAttributes : BaseAttributes
	{
		public int IDDiscountType = int.MinValue;
		public string Description = string.Empty;

		public override int GetPrimaryKey() { return IDDiscountType; }

		public override void SetPrimaryKey(int Value) { IDDiscountType = Value; }
	}
}
