/*
 * Serializable record behind GenericGroup. The type starts at the enum's default value and the key
 * at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class GenericGroupAttributes : ISObjectBaseAttributes
	{
		public int IDGenericGroup = int.MinValue;
		public string Name = string.Empty;
		public EnumGenericGroupType GenericGroupType = default(EnumGenericGroupType);

		public override int GetPrimaryKey() { return IDGenericGroup; }

		public override void SetPrimaryKey(int Value) { IDGenericGroup = Value; }
	}
}
