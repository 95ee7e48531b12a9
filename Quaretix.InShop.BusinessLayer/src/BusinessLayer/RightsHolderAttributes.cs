/*
 * Serializable column storage for a rights holder, keyed by IDRightsHolder, with a short
 * RightsHolderType that defaults to zero.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class RightsHolderAttributes : BaseAttributes
	{
		public int IDRightsHolder = int.MinValue;
		public short RightsHolderType = 0;

		public override int GetPrimaryKey() { return IDRightsHolder; }

		public override void SetPrimaryKey(int Value) { IDRightsHolder = Value; }
	}
}
