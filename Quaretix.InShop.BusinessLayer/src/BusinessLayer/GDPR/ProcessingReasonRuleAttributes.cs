/*
 * Flat record behind ProcessingReasonRule. The three enum-typed properties there are held here as
 * plain ints, each starting at 0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	[Serializable]
	public class ProcessingReasonRuleAttributes : BaseAttributes
	{
		public int IDProcessingReasonRule = int.MinValue;
		public int IDProcessingReasonKind = int.MinValue;
		public int OrderState = 0;
		public int Expiration = 0;
		public int ExpirationUnit = 0;
		public int ExpirationBorder = 0;

		public override int GetPrimaryKey() { return IDProcessingReasonRule; }

		public override void SetPrimaryKey(int Value) { IDProcessingReasonRule = Value; }
	}
}
