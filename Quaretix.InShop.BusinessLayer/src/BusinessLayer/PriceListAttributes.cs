/*
 * Serializable column holder with IDPriceList as primary key; IDSupplier starts at int.MinValue
 * and Name empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PriceListAttributes : ISObjectBaseAttributes
	{
		public int IDPriceList = int.MinValue;
		public string Name = string.Empty;
		public int IDSupplier = int.MinValue;

		public override int GetPrimaryKey() { return IDPriceList; }

		public override void SetPrimaryKey(int Value) { IDPriceList = Value; }
	}
}
