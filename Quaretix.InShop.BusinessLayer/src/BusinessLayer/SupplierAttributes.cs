/*
 * Raw supplier values: the key, which GetPrimaryKey and SetPrimaryKey read and write, and the
 * name, which starts empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class SupplierAttributes : ISObjectBaseAttributes
	{
		public int IDSupplier = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDSupplier; }

		public override void SetPrimaryKey(int Value) { IDSupplier = Value; }
	}
}
