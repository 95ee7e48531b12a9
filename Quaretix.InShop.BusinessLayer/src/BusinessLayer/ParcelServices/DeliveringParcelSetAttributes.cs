/*
 * Serializable column holder for a DeliveringParcelSet: keys start at int.MinValue, Status at 0,
 * Errors empty, both timestamps at DBEngine.DATETIME_NULL_VALUE and IsClosed false, with
 * IDDeliveringParcelSet as the primary key.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	[Serializable]
	public class DeliveringParcelSetAttributes : BaseAttributes
	{
		public int IDDeliveringParcelSet = int.MinValue;
		public int IDCarrier = int.MinValue;
		public short Status = 0;
		public string Errors = string.Empty;
		public DateTime DateCreated = DBEngine.DATETIME_NULL_VALUE;
		public DateTime LastRequestOn = DBEngine.DATETIME_NULL_VALUE;
		public bool IsClosed = false;

		public override int GetPrimaryKey() { return IDDeliveringParcelSet; }

		public override void SetPrimaryKey(int Value) { IDDeliveringParcelSet = Value; }
	}
}
