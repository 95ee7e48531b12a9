/*
 * Serializable column storage for Property, keyed by IDProperty and extending
 * ISObjectBaseAttributes. int.MinValue marks an unset ID or type.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PropertyAttributes : ISObjectBaseAttributes
	{
		public int IDProperty = int.MinValue;
		public string Name = string.Empty;
		public int Type = int.MinValue;
		public string Description = string.Empty;

		public override int GetPrimaryKey() { return IDProperty; }

		public override void SetPrimaryKey(int Value) { IDProperty = Value; }
	}
}
