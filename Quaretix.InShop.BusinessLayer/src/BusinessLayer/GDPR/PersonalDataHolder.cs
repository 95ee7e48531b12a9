using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Drzitel osobnich udaju (tabulka GDPR_PersonalDataHolder) uctu nebo objednavky (HolderType 1 ucet,
	/// 2 objednavka) s prirazenymi duvody zpracovani; IsLegacy = udaje porizene pred zavedenim evidence
	/// duvodu. Duvody se ukladaji s drzitelem, drzitel s uctem.
	/// </summary>
	public class PersonalDataHolder : BaseBusinessObject
	{
		public const int HOLDER_ACCOUNT = 1;
		public const int HOLDER_ORDER = 2;

		private PersonalDataHolderAttributes _Attributes = new PersonalDataHolderAttributes();
		private AssignedProcessingReasonCollection _ProcessingReasons = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PersonalDataHolderAttributes(); }

		public int IDPersonalDataHolder
		{
			get { CheckAttributes("IDPersonalDataHolder"); return _Attributes.IDPersonalDataHolder; }
			set { _Attributes.IDPersonalDataHolder = SetAttrribute(ref _Attributes.IDPersonalDataHolder, value); }
		}

		public int HolderType
		{
			get { CheckAttributes("HolderType"); return _Attributes.HolderType; }
			set { _Attributes.HolderType = SetAttrribute(ref _Attributes.HolderType, value); }
		}

		public bool IsLegacy
		{
			get { CheckAttributes("IsLegacy"); return _Attributes.IsLegacy; }
			set { _Attributes.IsLegacy = SetAttrribute(ref _Attributes.IsLegacy, value); }
		}

		/// <summary>
		/// Vsechny prirazene duvody (i odvolane a prosle).
		/// </summary>
		public AssignedProcessingReasonCollection ProcessingReasons
		{
			get
			{
				if (_ProcessingReasons == null)
					_ProcessingReasons = new AssignedProcessingReasonCollection(_BusinessCore, "AssignedProcessingReasons", this);
				return _ProcessingReasons;
			}
			set { _ProcessingReasons = value; }
		}

		/// <summary>
		/// Duvod s danym kodem: platny, neni-li zadny platny, posledni prirazeny; null = zadny.
		/// </summary>
		public AssignedProcessingReason FindReason(string code)
		{
			AssignedProcessingReason found = null;
			for (int i = 0; i < ProcessingReasons.Count; i++)
			{
				AssignedProcessingReason reason = ProcessingReasons[i];
				if (string.Equals(reason.Code, code, StringComparison.OrdinalIgnoreCase))
				{
					found = reason;
					if (reason.IsValid)
						return reason;
				}
			}
			return found;
		}

		/// <summary>
		/// Prida duvod daneho druhu s kodem; platnost podle druhu (ValidityDays).
		/// </summary>
		public AssignedProcessingReason AssignReason(ProcessingReasonKind kind, string code, bool manual, DataInputEventEnum inputEvent)
		{
			AssignedProcessingReason reason = new AssignedProcessingReason(_BusinessCore);
			reason.ProcessingReasonKind = kind;
			reason.Code = code;
			reason.Manual = manual;
			reason.InputEvent = inputEvent;
			reason.AssignedOn = DateTime.Now;
			if (kind.ValidityDays > 0)
				reason.ValidTo = reason.AssignedOn.AddDays(kind.ValidityDays);
			reason.PersonalDataHolder = this;
			ProcessingReasons.Add(reason);
			return reason;
		}

		/// <summary>
		/// Zajisti platny duvod s kodem code: neni-li, prida ho rucne (obchodnik v Designeru) s druhem
		/// kindCode. Vraci true, pokud duvod pridal.
		/// </summary>
		public bool EnsureProcessingReasonKindAssignedManual(string code, string kindCode)
		{
			AssignedProcessingReason reason = FindReason(code);
			if (reason != null && reason.IsValid)
				return false;
			ProcessingReasonKind kind = GDPRHelper.GetProcessingReasonKind(_BusinessCore, kindCode);
			if (kind == null)
				return false;
			AssignReason(kind, code, true, DataInputEventEnum.Designer);
			return true;
		}

		/// <summary>
		/// Odebere duvody s kodem code; s onlyNotSaved jen dosud neulozene (ulozene zustanou, odvolat
		/// je lze GDPRHelper.RevokeConsent). Vraci true, pokud nejaky odebral.
		/// </summary>
		public bool RemoveProcessingReason(string code, bool onlyNotSaved)
		{
			bool removed = false;
			for (int i = ProcessingReasons.Count - 1; i >= 0; i--)
			{
				AssignedProcessingReason reason = ProcessingReasons[i];
				if (string.Equals(reason.Code, code, StringComparison.OrdinalIgnoreCase) && (!onlyNotSaved || reason.IsNew))
				{
					ProcessingReasons.Remove(i);
					removed = true;
				}
			}
			return removed;
		}

		/// <summary>
		/// Po zapisu drzitele se ulozi jeho duvody; smazany drzitel smaze i je.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (IsSignedAsDeleted && !IsNew)
				for (int i = ProcessingReasons.Count - 1; i >= 0; i--)
					ProcessingReasons.Remove(i);
			if (IsSignedAsDeleted && _ProcessingReasons != null)
				_ProcessingReasons.SaveCollection(CheckVersion);
			base.SaveAttrs(CheckVersion);
			if (_ProcessingReasons != null && !IsSignedAsDeleted)
			{
				for (int i = 0; i < _ProcessingReasons.Count; i++)
					if (_ProcessingReasons[i].IsNew)
						_ProcessingReasons[i].PersonalDataHolder = this;
				_ProcessingReasons.SaveCollection(CheckVersion);
			}
		}

		public PersonalDataHolder(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PersonalDataHolder(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PersonalDataHolder(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
