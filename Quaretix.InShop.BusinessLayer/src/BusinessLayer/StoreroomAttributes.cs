/*
 * Serializable column storage for Storeroom, keyed by IDStoreroom; the key starts at int.MinValue
 * and the name is empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class StoreroomAttributes : ISObjectBaseAttributes
	{
		public int IDStoreroom = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDStoreroom; }

		public override void SetPrimaryKey(int Value) { IDStoreroom = Value; }
	}
}
