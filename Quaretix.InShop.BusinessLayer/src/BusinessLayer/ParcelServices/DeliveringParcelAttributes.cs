/*
 * Serializable column holder for a DeliveringParcel: keys start at int.MinValue, Status at 0,
 * Registered at false and both timestamps at DBEngine.DATETIME_NULL_VALUE, while GetPrimaryKey and
 * SetPrimaryKey read and write IDDeliveringParcel.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	[Serializable]
	public class DeliveringParcelAttributes : BaseAttributes
	{
		public int IDDeliveringParcel = int.MinValue;
		public int IDOrder = int.MinValue;
		public int IDCarrier = int.MinValue;
		public int IDDeliveringParcelSet = int.MinValue;
		public short Status = 0;
		public bool Registered = false;
		public DateTime DateCreated = DBEngine.DATETIME_NULL_VALUE;
		public DateTime LastRequestOn = DBEngine.DATETIME_NULL_VALUE;

		public override int GetPrimaryKey() { return IDDeliveringParcel; }

		public override void SetPrimaryKey(int Value) { IDDeliveringParcel = Value; }
	}
}
