using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AccountGroupAttributes : BaseAttributes
	{
		public int IDAccountGroup = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDAccountGroup; }

		public override void SetPrimaryKey(int Value) { IDAccountGroup = Value; }
	}
}
