using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductAttributes : ISObjectBaseAttributes
	{
		public int IDProduct = int.MinValue;

		public override int GetPrimaryKey() { return IDProduct; }

		public override void SetPrimaryKey(int Value) { IDProduct = Value; }
	}
}
