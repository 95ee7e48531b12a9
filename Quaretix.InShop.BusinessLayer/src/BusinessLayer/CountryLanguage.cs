/*
 * Business object that links a country to a language, with a Position that orders a country's
 * languages. The Language navigation property is resolved lazily from IDLanguage and cached. The
 * country is kept as the plain key IDCountry without a navigation property. Rows of this type are
 * what Country.UsedLanguages returns through CountryLanguageCollection.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazyk pouzivany v zemi (tabulka CountryLanguage): zeme a jazyk v poradi, v jakem se nabizeji navstevnikum ze zeme.
	/// </summary>
	public class CountryLanguage : BaseBusinessObject
	{
		private CountryLanguageAttributes _Attributes = new CountryLanguageAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CountryLanguageAttributes(); }

		public int IDCountryLanguage
		{
			get { CheckAttributes("IDCountryLanguage"); return _Attributes.IDCountryLanguage; }
			set { _Attributes.IDCountryLanguage = SetAttrribute(ref _Attributes.IDCountryLanguage, value); }
		}

		public int IDCountry
		{
			get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; }
			set { _Attributes.IDCountry = SetAttrribute(ref _Attributes.IDCountry, value); }
		}

		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		/// <summary>
		/// Sort position within the country. It defaults to int.MinValue, so an unset row comes
		/// first.
		/// </summary>
		public int Position
		{
			get { CheckAttributes("Position"); return _Attributes.Position; }
			set { _Attributes.Position = SetAttrribute(ref _Attributes.Position, value); }
		}
		/// <summary>
		/// Cache for the resolved language, filled by the Language getter.
		/// </summary>
		private Language _Language = null;

		public Language Language
		{
			get { CheckAttributes("IDLanguage"); return _Language = (Language)GetPropertyValue("Language", _Language, _Attributes.IDLanguage); }
			// Assigning a language also rewrites IDLanguage, so the plain key and the navigation
			// property stay in step.
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		public CountryLanguage(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public CountryLanguage(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public CountryLanguage(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
