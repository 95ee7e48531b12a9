using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AddressAttributes : BaseAttributes
	{
		public int IDAddress = int.MinValue;
		public string FirstName = string.Empty;
		public string Surname = string.Empty;

		public override int GetPrimaryKey() { return IDAddress; }

		public override void SetPrimaryKey(int Value) { IDAddress = Value; }
	}
}
