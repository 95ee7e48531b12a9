/*
 * Business object for an account's subject that holds its key and the keys of a contact, delivery
 * and invoice address and of a firm. Each related object has a property that resolves it lazily
 * from its key and caches it. Setting a related object stores its key, or int.MinValue for null,
 * and the CreateNew methods attach a fresh unsaved object. Saving writes the related objects
 * first, then the subject's own row, then its optional fields.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Subjekt uctu (tabulka Subject): osoba nebo firma (Firm) s kontaktni, dodaci a fakturacni adresou.
	/// </summary>
	public partial class Subject : BaseBusinessObject
	{
		private SubjectAttributes _Attributes = new SubjectAttributes();
		private Address _ContactAddress = null;
		private Address _DeliveryAddress = null;
		private Address _InvoiceAddress = null;
		private Firm _Firm = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SubjectAttributes(); }

		public int IDSubject
		{
			get { CheckAttributes("IDSubject"); return _Attributes.IDSubject; }
			set { _Attributes.IDSubject = SetAttrribute(ref _Attributes.IDSubject, value); }
		}

		public int IDContactAddress
		{
			get { CheckAttributes("IDContactAddress"); return _Attributes.IDContactAddress; }
			set { _Attributes.IDContactAddress = SetAttrribute(ref _Attributes.IDContactAddress, value); }
		}

		/// <summary>
		/// Kontaktni adresa (jmeno, prijmeni); null = zadna.
		/// </summary>
		public Address ContactAddress
		{
			// CheckAttributes runs for the ID field before the address is resolved from it and
			// cached in _ContactAddress.
			get { CheckAttributes("IDContactAddress"); return _ContactAddress = (Address)GetPropertyValue("ContactAddress", _ContactAddress, _Attributes.IDContactAddress); }
			// Assigning an address also overwrites IDContactAddress with its key, or with
			// int.MinValue for null.
			set { _ContactAddress = (Address)SetProperty(_ContactAddress, value, ref _Attributes.IDContactAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public int IDDeliveryAddress
		{
			get { CheckAttributes("IDDeliveryAddress"); return _Attributes.IDDeliveryAddress; }
			set { _Attributes.IDDeliveryAddress = SetAttrribute(ref _Attributes.IDDeliveryAddress, value); }
		}

		/// <summary>
		/// Dodaci adresa; null = stejna jako kontaktni.
		/// </summary>
		public Address DeliveryAddress
		{
			// Resolved and cached the same way as ContactAddress, but from IDDeliveryAddress.
			get { CheckAttributes("IDDeliveryAddress"); return _DeliveryAddress = (Address)GetPropertyValue("DeliveryAddress", _DeliveryAddress, _Attributes.IDDeliveryAddress); }
			set { _DeliveryAddress = (Address)SetProperty(_DeliveryAddress, value, ref _Attributes.IDDeliveryAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public int IDInvoiceAddress
		{
			get { CheckAttributes("IDInvoiceAddress"); return _Attributes.IDInvoiceAddress; }
			set { _Attributes.IDInvoiceAddress = SetAttrribute(ref _Attributes.IDInvoiceAddress, value); }
		}

		/// <summary>
		/// Fakturacni adresa; null = stejna jako kontaktni.
		/// </summary>
		public Address InvoiceAddress
		{
			get { CheckAttributes("IDInvoiceAddress"); return _InvoiceAddress = (Address)GetPropertyValue("InvoiceAddress", _InvoiceAddress, _Attributes.IDInvoiceAddress); }
			set { _InvoiceAddress = (Address)SetProperty(_InvoiceAddress, value, ref _Attributes.IDInvoiceAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public int IDFirm
		{
			get { CheckAttributes("IDFirm"); return _Attributes.IDFirm; }
			set { _Attributes.IDFirm = SetAttrribute(ref _Attributes.IDFirm, value); }
		}

		/// <summary>
		/// Firma subjektu; null = soukroma osoba.
		/// </summary>
		public Firm Firm
		{
			// Resolved from IDFirm and cached in _Firm; assigning a firm also overwrites IDFirm.
			get { CheckAttributes("IDFirm"); return _Firm = (Firm)GetPropertyValue("Firm", _Firm, _Attributes.IDFirm); }
			set { _Firm = (Firm)SetProperty(_Firm, value, ref _Attributes.IDFirm, value != null ? value.IDFirm : int.MinValue); }
		}

		public Address CreateNewContactAddress()
		{
			// Replaces any current contact address with a new one through the setter. The new
			// address is saved together with the subject in SaveAttrs.
			return ContactAddress = new Address(_BusinessCore);
		}

		public Address CreateNewDeliveryAddress()
		{
			return DeliveryAddress = new Address(_BusinessCore);
		}

		public Address CreateNewInvoiceAddress()
		{
			return InvoiceAddress = new Address(_BusinessCore);
		}

		public Firm CreateNewFirm()
		{
			// A new Firm attached this way is saved before the subject row.
			return Firm = new Firm(_BusinessCore);
		}

		/// <summary>
		/// Adresy a firma subjektu se ulozi pred nim (nove dostanou klic).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// Only related objects that were already read or assigned get saved, because the
			// cached fields stay null otherwise. Nothing related is saved when the subject is
			// being deleted.
			if (!IsSignedAsDeleted)
				foreach (BaseBusinessObject item in new BaseBusinessObject[] { _ContactAddress, _DeliveryAddress, _InvoiceAddress, _Firm })
					if (item != null)
						item.Save(CheckVersion);
			base.SaveAttrs(CheckVersion);
			// Optional fields are saved last, after the subject row, whether or not the subject is
			// being deleted.
			SaveOptionalFields(CheckVersion);
		}

		public Subject(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Subject(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Subject(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
