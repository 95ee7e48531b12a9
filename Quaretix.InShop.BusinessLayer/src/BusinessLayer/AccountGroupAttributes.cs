/*
 * Serializable field record of an account group, keyed by IDAccountGroup; IDs start at
 * int.MinValue, and Type starts at 0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AccountGroupAttributes : ISObjectBaseAttributes
	{
		public int IDAccountGroup = int.MinValue;
		public string Name = string.Empty;
		public short Type = 0;
		public int IDRightsHolder = int.MinValue;

		public override int GetPrimaryKey() { return IDAccountGroup; }

		public override void SetPrimaryKey(int Value) { IDAccountGroup = Value; }
	}
}
