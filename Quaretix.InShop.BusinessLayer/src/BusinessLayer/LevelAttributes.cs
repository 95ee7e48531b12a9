using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class LevelAttributes : ISObjectBaseAttributes
	{
		public int IDLevel = int.MinValue;
		public string Name = string.Empty;
		public EnumLevelType LevelType = EnumLevelType.Category;

		public override int GetPrimaryKey() { return IDLevel; }

		public override void SetPrimaryKey(int Value) { IDLevel = Value; }
	}
}
