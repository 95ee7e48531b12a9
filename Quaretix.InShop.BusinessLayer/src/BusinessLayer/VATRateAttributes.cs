/*
 * Raw VAT rate values: the key, which is read and written as the primary key, and the name, which
 * starts empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class VATRateAttributes : ISObjectBaseAttributes
	{
		public int IDVATRate = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDVATRate; }

		public override void SetPrimaryKey(int Value) { IDVATRate = Value; }
	}
}
