/*
 * Serializable column holder for a carrier: IDCarrier is the primary key, IDParcelService starts
 * at int.MinValue, and Code and Name start empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	[Serializable]
	public class ParcelServiceCarrierAttributes : BaseAttributes
	{
		public int IDCarrier = int.MinValue;
		public int IDParcelService = int.MinValue;
		public string Code = string.Empty;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDCarrier; }

		public override void SetPrimaryKey(int Value) { IDCarrier = Value; }
	}
}
