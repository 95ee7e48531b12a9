/*
 * Raw values of a delivery method. IDDeliveryMethod is the primary key and starts at int.MinValue;
 * Enabled starts as true.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class DeliveryMethodAttributes : ISObjectBaseAttributes
	{
		public int IDDeliveryMethod = int.MinValue;
		public string Name = string.Empty;
		public bool Enabled = true;

		public override int GetPrimaryKey() { return IDDeliveryMethod; }

		public override void SetPrimaryKey(int Value) { IDDeliveryMethod = Value; }
	}
}
