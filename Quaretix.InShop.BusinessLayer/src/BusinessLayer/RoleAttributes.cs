/*
 * Serializable column storage for a role, keyed by IDRole, holding its name and the IDRightsHolder
 * it links to.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class RoleAttributes : BaseAttributes
	{
		public int IDRole = int.MinValue;
		public string Name = string.Empty;
		public int IDRightsHolder = int.MinValue;

		public override int GetPrimaryKey() { return IDRole; }

		public override void SetPrimaryKey(int Value) { IDRole = Value; }
	}
}
