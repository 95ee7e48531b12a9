/*
 * Raw values of an assigned processing reason. Keys start at int.MinValue and Code starts empty.
 * The three dates start at DBEngine.DATETIME_NULL_VALUE, which IsValid treats as not set. Manual
 * starts false and both event numbers start at 0.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	[Serializable]
	public class AssignedProcessingReasonAttributes : BaseAttributes
	{
		public int IDAssignedProcessingReason = int.MinValue;
		public int IDPersonalDataHolder = int.MinValue;
		public int IDProcessingReasonKind = int.MinValue;
		public string Code = string.Empty;
		public DateTime AssignedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ValidTo = DBEngine.DATETIME_NULL_VALUE;
		public DateTime RevokedOn = DBEngine.DATETIME_NULL_VALUE;
		public bool Manual = false;
		public int InputEvent = 0;
		public int RevokeEvent = 0;

		public override int GetPrimaryKey() { return IDAssignedProcessingReason; }

		public override void SetPrimaryKey(int Value) { IDAssignedProcessingReason = Value; }
	}
}
