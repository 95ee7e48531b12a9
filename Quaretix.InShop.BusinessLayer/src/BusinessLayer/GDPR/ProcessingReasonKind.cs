/*
 * Wraps one kind of processing reason held in ProcessingReasonKindAttributes: its code, name,
 * holder type, automatic assignment, consent flag and validity in days. Getters call
 * CheckAttributes with the property name before reading, setters store what SetAttrribute returns,
 * and CreateAttributes rebuilds the holder only when it is null. AssignedProcessingReason points
 * to a kind through IDProcessingReasonKind but keeps its own Code, so a kind's code and an
 * assignment's code are stored apart.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Druh duvodu zpracovani osobnich udaju (tabulka GDPR_ProcessingReasonKind): kod (napr.
	/// REASONKIND_ACCOUNT_SENDNEWS), u jakych drzitelu se pouziva (HolderType: 1 ucet, 2 objednavka),
	/// zda se prirazuje automaticky, zda je to odvolatelny souhlas a platnost ve dnech (0 = bez omezeni).
	/// </summary>
	public partial class ProcessingReasonKind : BaseBusinessObject
	{
		private ProcessingReasonKindAttributes _Attributes = new ProcessingReasonKindAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProcessingReasonKindAttributes(); }

		public int IDProcessingReasonKind
		{
			get { CheckAttributes("IDProcessingReasonKind"); return _Attributes.IDProcessingReasonKind; }
			set { _Attributes.IDProcessingReasonKind = SetAttrribute(ref _Attributes.IDProcessingReasonKind, value); }
		}

		public string Code
		{
			get { CheckAttributes("Code"); return _Attributes.Code; }
			set { _Attributes.Code = SetAttrribute(ref _Attributes.Code, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// A plain int; nothing here limits it to the values the class summary lists.
		/// </summary>
		public int HolderType
		{
			get { CheckAttributes("HolderType"); return _Attributes.HolderType; }
			set { _Attributes.HolderType = SetAttrribute(ref _Attributes.HolderType, value); }
		}

		public bool AutoAssign
		{
			get { CheckAttributes("AutoAssign"); return _Attributes.AutoAssign; }
			set { _Attributes.AutoAssign = SetAttrribute(ref _Attributes.AutoAssign, value); }
		}

		public bool IsConsent
		{
			get { CheckAttributes("IsConsent"); return _Attributes.IsConsent; }
			set { _Attributes.IsConsent = SetAttrribute(ref _Attributes.IsConsent, value); }
		}

		/// <summary>
		/// A plain int with no range check in this class.
		/// </summary>
		public int ValidityDays
		{
			get { CheckAttributes("ValidityDays"); return _Attributes.ValidityDays; }
			set { _Attributes.ValidityDays = SetAttrribute(ref _Attributes.ValidityDays, value); }
		}

		/// <summary>
		/// The constructors pass the core straight to the base: with a primary key, with ObjectData
		/// and a property name, or on its own.
		/// </summary>
		public ProcessingReasonKind(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProcessingReasonKind(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProcessingReasonKind(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
