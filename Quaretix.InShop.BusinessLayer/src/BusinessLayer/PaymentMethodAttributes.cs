/*
 * Serializable column holder with IDPaymentMethod as primary key; Enabled starts true, unlike most
 * flags here.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PaymentMethodAttributes : ISObjectBaseAttributes
	{
		public int IDPaymentMethod = int.MinValue;
		public string Name = string.Empty;
		public bool Enabled = true;

		public override int GetPrimaryKey() { return IDPaymentMethod; }

		public override void SetPrimaryKey(int Value) { IDPaymentMethod = Value; }
	}
}
