/*
 * Stored fields of a manufacturer. IDManufacturer doubles as the primary key and is int.MinValue
 * until set.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ManufacturerAttributes : ISObjectBaseAttributes
	{
		public int IDManufacturer = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDManufacturer; }

		public override void SetPrimaryKey(int Value) { IDManufacturer = Value; }
	}
}
