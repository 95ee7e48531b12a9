/*
 * Raw values of a discount. The key and IDLevel start at int.MinValue, amounts and price bounds at
 * 0.0, and ValidSince and ValidThru at DBEngine.DATETIME_NULL_VALUE, the value this layer compares
 * against to mean an unset date.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class DiscountAttributes : ISObjectBaseAttributes
	{
		public int IDDiscount = int.MinValue;
		public short DiscountType = 0;
		public double Value = 0.0;
		public double ValueWithVat = 0.0;
		public bool IsAbsolute = false;
		public bool CustomerDiscount = false;
		public double MinimumPrice = 0.0;
		public double MaximumPrice = 0.0;
		public int IDLevel = int.MinValue;
		public DateTime ValidSince = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ValidThru = DBEngine.DATETIME_NULL_VALUE;
		public int Version = int.MinValue;

		public override int GetPrimaryKey() { return IDDiscount; }

		public override void SetPrimaryKey(int Value) { IDDiscount = Value; }
	}
}
