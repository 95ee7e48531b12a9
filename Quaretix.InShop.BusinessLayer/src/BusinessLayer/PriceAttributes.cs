/*
 * Serializable column holder with IDPrice as primary key; IDs start at int.MinValue and Value at
 * NaN.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PriceAttributes : BaseAttributes
	{
		public int IDPrice = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDPriceList = int.MinValue;
		public double Value = double.NaN;

		public override int GetPrimaryKey() { return IDPrice; }

		public override void SetPrimaryKey(int Value) { IDPrice = Value; }
	}
}
