/*
 * Serializable column holder with IDParcelServiceForDeliveryMethod as primary key; all IDs start
 * at int.MinValue and ServiceType empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	[Serializable]
	public class ParcelServiceForDeliveryMethodAttributes : BaseAttributes
	{
		public int IDParcelServiceForDeliveryMethod = int.MinValue;
		public int IDParcelService = int.MinValue;
		public int IDDeliveryMethod = int.MinValue;
		public int IDCarrier = int.MinValue;
		public string ServiceType = string.Empty;

		public override int GetPrimaryKey() { return IDParcelServiceForDeliveryMethod; }

		public override void SetPrimaryKey(int Value) { IDParcelServiceForDeliveryMethod = Value; }
	}
}
