/*
 * Record behind ISObjectInfo. IDProduct starts at int.MinValue, the same value the Product setter
 * writes for null.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ISObjectInfoAttributes : BaseAttributes
	{
		public int IDISObjectInfo = int.MinValue;
		public int IDISObject = int.MinValue;
		public int IDProduct = int.MinValue;
		public string Name = string.Empty;
		public string Value = string.Empty;

		public override int GetPrimaryKey() { return IDISObjectInfo; }

		public override void SetPrimaryKey(int Value) { IDISObjectInfo = Value; }
	}
}
