/*
 * Serializable column holder with IDParcelService as primary key, starting at int.MinValue, an
 * empty Code and Active false.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	[Serializable]
	public class ParcelServiceAttributes : BaseAttributes
	{
		public int IDParcelService = int.MinValue;
		public string Code = string.Empty;
		public bool Active = false;

		public override int GetPrimaryKey() { return IDParcelService; }

		public override void SetPrimaryKey(int Value) { IDParcelService = Value; }
	}
}
