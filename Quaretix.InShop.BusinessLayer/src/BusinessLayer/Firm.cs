/*
 * Wraps a company record held in FirmAttributes and adds a lazily resolved link to its seat
 * address. Plain values are read through CheckAttributes and written through SetAttrribute.
 * TaxIDVerificationState is stored as an int and converted to and from the enum at the property.
 * FirmAddress keeps a cached Address in _FirmAddress next to its raw key IDFirmAddress, and the
 * getter and setter hand both to GetPropertyValue and SetProperty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Firma subjektu (tabulka Firm): nazev, ICO (CompanyID), DIC (TaxID) s overenim platce DPH
	/// (TaxPayerVerification je EnumTaxPayerVerificationLevel, VerifiedTaxID DIC, ke kteremu overeni patri) a sidlo.
	/// </summary>
	public class Firm : BaseBusinessObject
	{
		private FirmAttributes _Attributes = new FirmAttributes();
		/// <summary>
		/// Cached address object; the getter overwrites it with whatever GetPropertyValue returns.
		/// </summary>
		private Address _FirmAddress = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new FirmAttributes(); }

		public int IDFirm
		{
			get { CheckAttributes("IDFirm"); return _Attributes.IDFirm; }
			set { _Attributes.IDFirm = SetAttrribute(ref _Attributes.IDFirm, value); }
		}

		public string CompanyName
		{
			get { CheckAttributes("CompanyName"); return _Attributes.CompanyName; }
			set { _Attributes.CompanyName = SetAttrribute(ref _Attributes.CompanyName, value); }
		}

		public string CompanyID
		{
			get { CheckAttributes("CompanyID"); return _Attributes.CompanyID; }
			set { _Attributes.CompanyID = SetAttrribute(ref _Attributes.CompanyID, value); }
		}

		public string TaxID
		{
			get { CheckAttributes("TaxID"); return _Attributes.TaxID; }
			set { _Attributes.TaxID = SetAttrribute(ref _Attributes.TaxID, value); }
		}

		public bool TaxPayer
		{
			get { CheckAttributes("TaxPayer"); return _Attributes.TaxPayer; }
			set { _Attributes.TaxPayer = SetAttrribute(ref _Attributes.TaxPayer, value); }
		}

		/// <summary>
		/// TaxID and VerifiedTaxID are set independently, so changing TaxID alone leaves this value
		/// and TaxPayerVerification as they were.
		/// </summary>
		public string VerifiedTaxID
		{
			get { CheckAttributes("VerifiedTaxID"); return _Attributes.VerifiedTaxID; }
			set { _Attributes.VerifiedTaxID = SetAttrribute(ref _Attributes.VerifiedTaxID, value); }
		}

		public short TaxPayerVerification
		{
			get { CheckAttributes("TaxPayerVerification"); return _Attributes.TaxPayerVerification; }
			set { _Attributes.TaxPayerVerification = SetAttrribute(ref _Attributes.TaxPayerVerification, value); }
		}

		public DateTime TaxPayerVerifiedOn
		{
			get { CheckAttributes("TaxPayerVerifiedOn"); return _Attributes.TaxPayerVerifiedOn; }
			set { _Attributes.TaxPayerVerifiedOn = SetAttrribute(ref _Attributes.TaxPayerVerifiedOn, value); }
		}

		/// <summary>
		/// Vysledek overeni DIC.
		/// </summary>
		public EnumTaxIDVerificationState TaxIDVerificationState
		{
			// A plain cast with no range check, so a stored number without a matching enum member
			// comes back as that raw number.
			get { CheckAttributes("TaxIDVerificationState"); return (EnumTaxIDVerificationState)_Attributes.TaxIDVerificationState; }
			// The enum is converted to int before SetAttrribute, so only the number is kept.
			set { _Attributes.TaxIDVerificationState = SetAttrribute(ref _Attributes.TaxIDVerificationState, (int)value); }
		}

		public int IDFirmAddress
		{
			get { CheckAttributes("IDFirmAddress"); return _Attributes.IDFirmAddress; }
			// Setting the raw key leaves _FirmAddress as it is.
			set { _Attributes.IDFirmAddress = SetAttrribute(ref _Attributes.IDFirmAddress, value); }
		}

		/// <summary>
		/// Adresa sidla firmy; null = zadna.
		/// </summary>
		public Address FirmAddress
		{
			get { CheckAttributes("IDFirmAddress"); return _FirmAddress = (Address)GetPropertyValue("FirmAddress", _FirmAddress, _Attributes.IDFirmAddress); }
			// Null stores int.MinValue, the key's starting value; otherwise the address's
			// IDAddress is copied at the moment of assignment.
			set { _FirmAddress = (Address)SetProperty(_FirmAddress, value, ref _Attributes.IDFirmAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public Firm(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Firm(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Firm(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
