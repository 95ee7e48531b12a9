/*
 * Business object for one address record, with name, street, city, country, contacts and tax
 * identification fields. Every property reads and writes a field of an AddressAttributes instance
 * through the base helpers CheckAttributes and SetAttrribute. The Country reference is resolved
 * lazily from IDCountry. GetFormatAddress builds display text from these properties with the
 * private Join helper. Join drops blank parts, so missing fields leave no stray separators.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Adresa (tabulka Address): jmeno s tituly, ulice s cisly, mesto, PSC, stat a zeme, kontakty, firma s DIC
	/// a jeho overenim (TaxPayerVerification je EnumTaxPayerVerificationLevel). Ma svuj ISObject (smazani, pruvodce
	/// ochranou dat sifruje adresy nesmazanych ISObjectu).
	/// </summary>
	public class Address : ISObjectBase
	{
		/// <summary>
		/// Holds all persisted values. Created eagerly, and CreateAttributes restores it if it is
		/// ever null, so the getters can always dereference it.
		/// </summary>
		private AddressAttributes _Attributes = new AddressAttributes();
		/// <summary>
		/// Cache for the resolved Country. The Country getter passes it to GetPropertyValue and
		/// stores the result back here.
		/// </summary>
		private Country _Country = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AddressAttributes(); }

		public int IDAddress
		{
			get { CheckAttributes("IDAddress"); return _Attributes.IDAddress; }
			set { _Attributes.IDAddress = SetAttrribute(ref _Attributes.IDAddress, value); }
		}

		public string FirstName
		{
			get { CheckAttributes("FirstName"); return _Attributes.FirstName; }
			set { _Attributes.FirstName = SetAttrribute(ref _Attributes.FirstName, value); }
		}

		public string Surname
		{
			get { CheckAttributes("Surname"); return _Attributes.Surname; }
			set { _Attributes.Surname = SetAttrribute(ref _Attributes.Surname, value); }
		}

		/// <summary>
		/// Titul pred jmenem.
		/// </summary>
		public string PreAcademic
		{
			get { CheckAttributes("PreAcademic"); return _Attributes.PreAcademic; }
			set { _Attributes.PreAcademic = SetAttrribute(ref _Attributes.PreAcademic, value); }
		}

		/// <summary>
		/// Titul za jmenem.
		/// </summary>
		public string PostAcademic
		{
			get { CheckAttributes("PostAcademic"); return _Attributes.PostAcademic; }
			set { _Attributes.PostAcademic = SetAttrribute(ref _Attributes.PostAcademic, value); }
		}

		public string FirmName
		{
			get { CheckAttributes("FirmName"); return _Attributes.FirmName; }
			set { _Attributes.FirmName = SetAttrribute(ref _Attributes.FirmName, value); }
		}

		public string Street
		{
			get { CheckAttributes("Street"); return _Attributes.Street; }
			set { _Attributes.Street = SetAttrribute(ref _Attributes.Street, value); }
		}

		/// <summary>
		/// Cislo popisne.
		/// </summary>
		public string StreetNo
		{
			get { CheckAttributes("StreetNo"); return _Attributes.StreetNo; }
			set { _Attributes.StreetNo = SetAttrribute(ref _Attributes.StreetNo, value); }
		}

		/// <summary>
		/// Cislo orientacni.
		/// </summary>
		public string StreetNo2
		{
			get { CheckAttributes("StreetNo2"); return _Attributes.StreetNo2; }
			set { _Attributes.StreetNo2 = SetAttrribute(ref _Attributes.StreetNo2, value); }
		}

		public string City
		{
			get { CheckAttributes("City"); return _Attributes.City; }
			set { _Attributes.City = SetAttrribute(ref _Attributes.City, value); }
		}

		public string ZipCode
		{
			get { CheckAttributes("ZipCode"); return _Attributes.ZipCode; }
			set { _Attributes.ZipCode = SetAttrribute(ref _Attributes.ZipCode, value); }
		}

		public string State
		{
			get { CheckAttributes("State"); return _Attributes.State; }
			set { _Attributes.State = SetAttrribute(ref _Attributes.State, value); }
		}

		public int IDCountry
		{
			get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; }
			set { _Attributes.IDCountry = SetAttrribute(ref _Attributes.IDCountry, value); }
		}

		/// <summary>
		/// Zeme adresy; null = nezadana.
		/// </summary>
		public Country Country
		{
			// Checks the "IDCountry" attribute name, because the navigation property is backed by
			// that key and has no attribute of its own.
			get { CheckAttributes("IDCountry"); return _Country = (Country)GetPropertyValue("Country", _Country, _Attributes.IDCountry); }
			// A null country writes int.MinValue into IDCountry. That is the same value
			// AddressAttributes starts with, so "no country" and "never set" look the same.
			set { _Country = (Country)SetProperty(_Country, value, ref _Attributes.IDCountry, value != null ? value.IDCountry : int.MinValue); }
		}

		public string Email
		{
			get { CheckAttributes("Email"); return _Attributes.Email; }
			set { _Attributes.Email = SetAttrribute(ref _Attributes.Email, value); }
		}

		public string Phone
		{
			get { CheckAttributes("Phone"); return _Attributes.Phone; }
			set { _Attributes.Phone = SetAttrribute(ref _Attributes.Phone, value); }
		}

		public string CellPhone
		{
			get { CheckAttributes("CellPhone"); return _Attributes.CellPhone; }
			set { _Attributes.CellPhone = SetAttrribute(ref _Attributes.CellPhone, value); }
		}

		public string Fax
		{
			get { CheckAttributes("Fax"); return _Attributes.Fax; }
			set { _Attributes.Fax = SetAttrribute(ref _Attributes.Fax, value); }
		}

		public string TaxID
		{
			get { CheckAttributes("TaxID"); return _Attributes.TaxID; }
			set { _Attributes.TaxID = SetAttrribute(ref _Attributes.TaxID, value); }
		}

		/// <summary>
		/// DIC, ke kteremu patri overeni platce DPH.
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
			// The state is stored as an int in the attributes and cast to the enum on each read,
			// and back to int on each write.
			get { CheckAttributes("TaxIDVerificationState"); return (EnumTaxIDVerificationState)_Attributes.TaxIDVerificationState; }
			set { _Attributes.TaxIDVerificationState = SetAttrribute(ref _Attributes.TaxIDVerificationState, (int)value); }
		}

		/// <summary>
		/// Textovy kod zeme adresy (napr. CZ); bez zeme prazdny.
		/// </summary>
		public string CountryTextCode
		{
			// Reads Country twice, and each read goes through GetPropertyValue. Without a country
			// it returns an empty string rather than null, so callers can concatenate the result
			// directly.
			get { return Country != null ? Country.TextCode : string.Empty; }
		}

		/// <summary>
		/// Tvar adresy pro GetFormatAddress.
		/// </summary>
		public enum FormatAddressType
		{
			/// <summary>Jmeno s tituly.</summary>
			UsernameFullName,
			/// <summary>Prijmeni a jmeno.</summary>
			LastNameFirstName,
			/// <summary>Ulice s cislem popisnym a orientacnim.</summary>
			StreetWithNumber,
			/// <summary>PSC a mesto.</summary>
			CityAndZip,
			/// <summary>Cela adresa na jednom radku.</summary>
			CompleteHorizontal,
			/// <summary>Firma, jmeno a adresa po radcich.</summary>
			Withname
		}

		/// <summary>
		/// Joins only the parts that have visible text, each one trimmed. For example, Join("/",
		/// "12", " ") gives "12", Join("/", "12", "3a") gives "12/3a", and all-blank parts give an
		/// empty string.
		/// </summary>
		private static string Join(string separator, params string[] parts)
		{
			List<string> list = new List<string>();
			foreach (string part in parts)
				if (!string.IsNullOrEmpty(part) && part.Trim().Length > 0)
					list.Add(part.Trim());
			return string.Join(separator, list.ToArray());
		}

		/// <summary>
		/// Adresa jako text v danem tvaru; prazdne casti se vynechaji.
		/// </summary>
		public string GetFormatAddress(FormatAddressType Type)
		{
			// The inner Join means a missing orientation number drops the slash. With Street
			// "Main", StreetNo "12" and StreetNo2 empty, the result is "Main 12". With only the
			// numbers filled in, the street is just "12/3a".
			string street = Join(" ", Street, Join("/", StreetNo, StreetNo2));
			string city = Join(" ", ZipCode, City);
			// Street, city and country are computed before the switch for every format. This means
			// the Country lookup runs even for the name-only formats.
			string country = Country != null ? Country.Name : string.Empty;
			switch (Type)
			{
				case FormatAddressType.UsernameFullName:
					return Join(" ", PreAcademic, FirstName, Surname, PostAcademic);
				case FormatAddressType.LastNameFirstName:
					return Join(" ", Surname, FirstName);
				case FormatAddressType.StreetWithNumber:
					return street;
				case FormatAddressType.CityAndZip:
					return city;
				case FormatAddressType.CompleteHorizontal:
					// Omits FirmName, unlike the multi-line form. For example, with no name,
					// Street "Main", StreetNo "12", ZipCode "11000", City "Prague" and no country,
					// the result is "Main 12, 11000 Prague".
					return Join(", ", Join(" ", PreAcademic, FirstName, Surname, PostAcademic), street, city, State, country);
				// Handles Withname and also any integer cast to FormatAddressType that has no
				// named member. Lines are separated by Environment.NewLine, so the separator
				// depends on the platform.
				default:
					return Join(Environment.NewLine, FirmName, Join(" ", PreAcademic, FirstName, Surname, PostAcademic), street, city, State, country);
			}
		}

		/// <summary>
		/// The three constructors only forward to ISObjectBase: by primary key, from ObjectData
		/// with a property name, or with just the core.
		/// </summary>
		public Address(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Address(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Address(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
