/*
 * Wraps one ProcessingReasonRuleAttributes record as a business object. Each scalar property calls
 * CheckAttributes with its column name before reading and routes writes through SetAttrribute. The
 * enum properties are stored as int and cast on the way in and out. The ProcessingReasonKind
 * property uses the record's IDProcessingReasonKind field, so the object and its key are two views
 * of one stored value. Changed is derived from GetTotalSaveState.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Pravidlo ukonceni duvodu zpracovani (tabulka GDPR_ProcessingReasonRule): kdyz objednavka prejde do
	/// stavu OrderState, plati duvod jeste Expiration jednotek ExpirationUnit od udalosti ExpirationBorder
	/// (ukonceni objednavky nebo konec zaruky). Uklada se se svym druhem duvodu.
	/// </summary>
	public class ProcessingReasonRule : BaseBusinessObject
	{
		private ProcessingReasonRuleAttributes _Attributes = new ProcessingReasonRuleAttributes();
		/// <summary>
		/// Cached kind object, replaced on every read of ProcessingReasonKind by whatever
		/// GetPropertyValue returns for _Attributes.IDProcessingReasonKind.
		/// </summary>
		private ProcessingReasonKind _ProcessingReasonKind = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Recreates the record only when it is null, so values already held are never discarded.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProcessingReasonRuleAttributes(); }

		public int IDProcessingReasonRule
		{
			get { CheckAttributes("IDProcessingReasonRule"); return _Attributes.IDProcessingReasonRule; }
			set { _Attributes.IDProcessingReasonRule = SetAttrribute(ref _Attributes.IDProcessingReasonRule, value); }
		}

		public ProcessingReasonKind ProcessingReasonKind
		{
			get { CheckAttributes("IDProcessingReasonKind"); return _ProcessingReasonKind = (ProcessingReasonKind)GetPropertyValue("ProcessingReasonKind", _ProcessingReasonKind, _Attributes.IDProcessingReasonKind); }
			// Assigning null stores int.MinValue as the kind key, and assigning a kind stores that
			// kind's IDProcessingReasonKind.
			set { _ProcessingReasonKind = (ProcessingReasonKind)SetProperty(_ProcessingReasonKind, value, ref _Attributes.IDProcessingReasonKind, value != null ? value.IDProcessingReasonKind : int.MinValue); }
		}

		/// <summary>
		/// Stav objednavky, kterym pravidlo zacina odpocet.
		/// </summary>
		public EnumOrderState OrderState
		{
			get { CheckAttributes("OrderState"); return (EnumOrderState)_Attributes.OrderState; }
			// The enum is cast to int before storing, so any enum value, named or not, is kept as
			// its number.
			set { _Attributes.OrderState = SetAttrribute(ref _Attributes.OrderState, (int)value); }
		}

		public int Expiration
		{
			get { CheckAttributes("Expiration"); return _Attributes.Expiration; }
			set { _Attributes.Expiration = SetAttrribute(ref _Attributes.Expiration, value); }
		}

		public EnumExpirationUnit ExpirationUnit
		{
			get { CheckAttributes("ExpirationUnit"); return (EnumExpirationUnit)_Attributes.ExpirationUnit; }
			set { _Attributes.ExpirationUnit = SetAttrribute(ref _Attributes.ExpirationUnit, (int)value); }
		}

		public EnumProcessingExpirationBorder ExpirationBorder
		{
			get { CheckAttributes("ExpirationBorder"); return (EnumProcessingExpirationBorder)_Attributes.ExpirationBorder; }
			set { _Attributes.ExpirationBorder = SetAttrribute(ref _Attributes.ExpirationBorder, (int)value); }
		}

		/// <summary>
		/// Pravidlo se zmenilo od nacteni (druh pak dostane cas zmeny).
		/// </summary>
		internal bool Changed
		{
			// Any total save state other than ReadyForSave counts as a change, so only exactly
			// ReadyForSave gives false.
			get { return GetTotalSaveState() != EnumSaveState.ReadyForSave; }
		}

		public ProcessingReasonRule(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProcessingReasonRule(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProcessingReasonRule(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
