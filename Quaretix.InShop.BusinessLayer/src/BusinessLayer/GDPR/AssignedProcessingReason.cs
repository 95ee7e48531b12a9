/*
 * Records one processing reason assigned to a personal data holder, keeping its raw values in
 * AssignedProcessingReasonAttributes. The holder and the reason kind are each kept twice: as a
 * key, and as a cached object that the getters resolve through GetPropertyValue and the setters
 * update through SetProperty. Dates that were never set hold DBEngine.DATETIME_NULL_VALUE, and
 * IsValid relies on that value to tell an open-ended or unrevoked reason from a dated one. The two
 * event properties store enums as int.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Duvod zpracovani osobnich udaju prirazeny drziteli (tabulka GDPR_AssignedProcessingReason): kod
	/// duvodu (napr. ACCOUNT_SENDNEWS), jeho druh, kdy a jak byl zadan, do kdy plati a kdy byl odvolan.
	/// </summary>
	public class AssignedProcessingReason : BaseBusinessObject
	{
		private AssignedProcessingReasonAttributes _Attributes = new AssignedProcessingReasonAttributes();
		private PersonalDataHolder _PersonalDataHolder = null;
		private ProcessingReasonKind _ProcessingReasonKind = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AssignedProcessingReasonAttributes(); }

		public int IDAssignedProcessingReason
		{
			get { CheckAttributes("IDAssignedProcessingReason"); return _Attributes.IDAssignedProcessingReason; }
			set { _Attributes.IDAssignedProcessingReason = SetAttrribute(ref _Attributes.IDAssignedProcessingReason, value); }
		}

		public PersonalDataHolder PersonalDataHolder
		{
			get { CheckAttributes("IDPersonalDataHolder"); return _PersonalDataHolder = (PersonalDataHolder)GetPropertyValue("PersonalDataHolder", _PersonalDataHolder, _Attributes.IDPersonalDataHolder); }
			// Null stores int.MinValue, the starting key value; otherwise the holder's
			// IDPersonalDataHolder is copied when it is assigned.
			set { _PersonalDataHolder = (PersonalDataHolder)SetProperty(_PersonalDataHolder, value, ref _Attributes.IDPersonalDataHolder, value != null ? value.IDPersonalDataHolder : int.MinValue); }
		}

		public ProcessingReasonKind ProcessingReasonKind
		{
			get { CheckAttributes("IDProcessingReasonKind"); return _ProcessingReasonKind = (ProcessingReasonKind)GetPropertyValue("ProcessingReasonKind", _ProcessingReasonKind, _Attributes.IDProcessingReasonKind); }
			set { _ProcessingReasonKind = (ProcessingReasonKind)SetProperty(_ProcessingReasonKind, value, ref _Attributes.IDProcessingReasonKind, value != null ? value.IDProcessingReasonKind : int.MinValue); }
		}

		/// <summary>
		/// Code is stored separately from the kind, so setting ProcessingReasonKind does not update
		/// it.
		/// </summary>
		public string Code
		{
			get { CheckAttributes("Code"); return _Attributes.Code; }
			set { _Attributes.Code = SetAttrribute(ref _Attributes.Code, value); }
		}

		public DateTime AssignedOn
		{
			get { CheckAttributes("AssignedOn"); return _Attributes.AssignedOn; }
			set { _Attributes.AssignedOn = SetAttrribute(ref _Attributes.AssignedOn, value); }
		}

		/// <summary>
		/// Konec platnosti; nezadano = bez omezeni.
		/// </summary>
		public DateTime ValidTo
		{
			get { CheckAttributes("ValidTo"); return _Attributes.ValidTo; }
			set { _Attributes.ValidTo = SetAttrribute(ref _Attributes.ValidTo, value); }
		}

		/// <summary>
		/// Kdy byl duvod (souhlas) odvolan; nezadano = neodvolan.
		/// </summary>
		public DateTime RevokedOn
		{
			get { CheckAttributes("RevokedOn"); return _Attributes.RevokedOn; }
			set { _Attributes.RevokedOn = SetAttrribute(ref _Attributes.RevokedOn, value); }
		}

		/// <summary>
		/// Zadal ho rucne obchodnik (ne automaticke prirazeni).
		/// </summary>
		public bool Manual
		{
			get { CheckAttributes("Manual"); return _Attributes.Manual; }
			set { _Attributes.Manual = SetAttrribute(ref _Attributes.Manual, value); }
		}

		public DataInputEventEnum InputEvent
		{
			// A cast with no range check, so a stored number with no matching member comes back
			// unchanged as that number; the same holds for RevokeEvent.
			get { CheckAttributes("InputEvent"); return (DataInputEventEnum)_Attributes.InputEvent; }
			set { _Attributes.InputEvent = SetAttrribute(ref _Attributes.InputEvent, (int)value); }
		}

		public DataInputEventEnum RevokeEvent
		{
			get { CheckAttributes("RevokeEvent"); return (DataInputEventEnum)_Attributes.RevokeEvent; }
			set { _Attributes.RevokeEvent = SetAttrribute(ref _Attributes.RevokeEvent, (int)value); }
		}

		/// <summary>
		/// Duvod plati: neni odvolan a neskoncila jeho platnost.
		/// </summary>
		public bool IsValid
		{
			// Reads RevokedOn and ValidTo through their properties, so CheckAttributes runs for
			// each. For example, a reason that is not revoked and has ValidTo tomorrow gives true;
			// a ValidTo an hour ago, or any RevokedOn date, gives false.
			get
			{
				// Revocation is checked first and always wins. ValidTo must be strictly later than
				// the local DateTime.Now, so a reason expiring exactly now is already invalid, and
				// the result can change between calls without any data changing.
				return RevokedOn == DBEngine.DATETIME_NULL_VALUE
					&& (ValidTo == DBEngine.DATETIME_NULL_VALUE || ValidTo > DateTime.Now);
			}
		}

		public AssignedProcessingReason(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public AssignedProcessingReason(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public AssignedProcessingReason(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
