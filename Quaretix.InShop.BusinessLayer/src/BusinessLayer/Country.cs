/*
 * Business object for a country with a name, text code, currency and default language. It also
 * exposes two child collections: VAT rates and used languages. Currency and DefaultLanguage are
 * resolved lazily from their id fields and cached. Both collections are created on first access
 * with this country as owner and then reused for the object's lifetime. The class is partial, so
 * further members may be declared in another part.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zeme (tabulka Country) s textovym kodem (napr. CZ), menou, vychozim jazykem a sazbami DPH.
	/// </summary>
	public partial class Country : ISObjectBase
	{
		private CountryAttributes _Attributes = new CountryAttributes();
		/// <summary>
		/// Caches for the resolved currency and default language. Each getter overwrites its cache
		/// with the result of GetPropertyValue.
		/// </summary>
		private Currency _Currency = null;
		private Language _DefaultLanguage = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CountryAttributes(); }

		public int IDCountry
		{
			get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; }
			set { _Attributes.IDCountry = SetAttrribute(ref _Attributes.IDCountry, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string TextCode
		{
			get { CheckAttributes("TextCode"); return _Attributes.TextCode; }
			set { _Attributes.TextCode = SetAttrribute(ref _Attributes.TextCode, value); }
		}

		/// <summary>
		/// Mena zeme; null = nezadana.
		/// </summary>
		public Currency Currency
		{
			// Keyed by IDCurrency. Assigning null stores int.MinValue, the attribute's initial
			// value.
			get { CheckAttributes("IDCurrency"); return _Currency = (Currency)GetPropertyValue("Currency", _Currency, _Attributes.IDCurrency); }
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		/// <summary>
		/// Vychozi jazyk zeme; null = nezadany.
		/// </summary>
		public Language DefaultLanguage
		{
			// Uses the IDDefaultLanguage attribute name, but the setter takes the key from the
			// language's IDLanguage.
			get { CheckAttributes("IDDefaultLanguage"); return _DefaultLanguage = (Language)GetPropertyValue("DefaultLanguage", _DefaultLanguage, _Attributes.IDDefaultLanguage); }
			set { _DefaultLanguage = (Language)SetProperty(_DefaultLanguage, value, ref _Attributes.IDDefaultLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		private CountryVATRateCollection _CountryVATRates = null;

		/// <summary>
		/// Sazby DPH zeme.
		/// </summary>
		public CountryVATRateCollection CountryVATRates
		{
			get
			{
				// The collection is built once, with the name "CountryVATRates" and this country
				// as owner. Repeated reads return the same instance, so changes made through it
				// are kept.
				if (_CountryVATRates == null)
					_CountryVATRates = new CountryVATRateCollection(_BusinessCore, "CountryVATRates", this);
				return _CountryVATRates;
			}
		}

		private CountryLanguageCollection _UsedLanguages = null;

		/// <summary>
		/// Jazyky zeme v poradi, v jakem se nabizeji navstevnikum ze zeme.
		/// </summary>
		public CountryLanguageCollection UsedLanguages
		{
			get
			{
				// The collection name "CountryLanguages" differs from the property name
				// UsedLanguages. Both names have to be kept as they are when the code is changed.
				if (_UsedLanguages == null)
					_UsedLanguages = new CountryLanguageCollection(_BusinessCore, "CountryLanguages", this);
				return _UsedLanguages;
			}
		}

		public Country(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Country(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Country(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
