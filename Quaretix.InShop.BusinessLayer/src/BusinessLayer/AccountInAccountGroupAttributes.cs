/*
 * Serializable field record of one account's membership in a group; the primary key is
 * IDAccountInAccountGroup, and int.MinValue marks each ID as unset.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AccountInAccountGroupAttributes : BaseAttributes
	{
		public int IDAccountInAccountGroup = int.MinValue;
		public int IDAccount = int.MinValue;
		public int IDAccountGroup = int.MinValue;

		public override int GetPrimaryKey() { return IDAccountInAccountGroup; }

		public override void SetPrimaryKey(int Value) { IDAccountInAccountGroup = Value; }
	}
}
