using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductSaveRuleAttributes : ISObjectBaseAttributes
	{
		public int IDProductSaveRule = int.MinValue;
		public int IDLevel = int.MinValue;
		public string Flag = string.Empty;
		public bool FlagValue = true;
		public bool Active = true;

		public override int GetPrimaryKey() { return IDProductSaveRule; }

		public override void SetPrimaryKey(int Value) { IDProductSaveRule = Value; }
	}
}
