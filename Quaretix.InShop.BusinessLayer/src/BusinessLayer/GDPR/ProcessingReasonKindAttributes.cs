/*
 * Core fields of a processing reason kind record, keyed by IDProcessingReasonKind, which starts at
 * int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	[Serializable]
	public partial class ProcessingReasonKindAttributes : BaseAttributes
	{
		public int IDProcessingReasonKind = int.MinValue;
		public string Code = string.Empty;
		public string Name = string.Empty;
		public int HolderType = 0;
		public bool AutoAssign = false;
		public bool IsConsent = false;
		public int ValidityDays = 0;

		/// <summary>
		/// GetPrimaryKey and SetPrimaryKey both use IDProcessingReasonKind, so a key set through
		/// one is the key read back through the other.
		/// </summary>
		public override int GetPrimaryKey() { return IDProcessingReasonKind; }

		public override void SetPrimaryKey(int Value) { IDProcessingReasonKind = Value; }
	}
}
