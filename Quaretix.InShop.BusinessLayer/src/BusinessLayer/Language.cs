/*
 * Language business object whose name, default flag and currency key live in its own record, while
 * Code is read from and written to the TextID of the underlying ISObject. Currency is resolved
 * from IDCurrency. EnabledCurrencies builds its collection on first access and returns that same
 * instance afterwards.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazyk obchodu (tabulka Language); Code je textovy identifikator jeho ISObjectu (napr. CS).
	/// </summary>
	public class Language : ISObjectBase
	{
		private LanguageAttributes _Attributes = new LanguageAttributes();
		private Currency _Currency = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LanguageAttributes(); }

		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string Code
		{
			// Goes straight to ISObject.TextID, with no CheckAttributes call and no SetAttrribute
			// on write.
			get { return ISObject.TextID; }
			set { ISObject.TextID = value; }
		}

		public bool IsDefault
		{
			get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
			set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}

		/// <summary>
		/// Mena jazyka.
		/// </summary>
		public Currency Currency
		{
			// Reads the key through IDCurrency, so CheckAttributes runs for that column first.
			get { return _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency); }
			// Null stores int.MinValue in IDCurrency.
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		private LanguageCurrencyCollection _EnabledCurrencies = null;

		/// <summary>
		/// Meny, ktere si navstevnik s timto jazykem muze zvolit.
		/// </summary>
		public LanguageCurrencyCollection EnabledCurrencies
		{
			get
			{
				// The collection is named LanguageCurrencies and takes this language as its
				// parent.
				if (_EnabledCurrencies == null)
					_EnabledCurrencies = new LanguageCurrencyCollection(_BusinessCore, "LanguageCurrencies", this);
				return _EnabledCurrencies;
			}
		}

		public Language(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Language(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Language(BusinessCore inBusinessCore) : base(inBusinessCore) { }

		/// <summary>
		/// Jde o tentyz jazyk (stejny klic).
		/// </summary>
		public bool Compare(Language Other)
		{
			// Compares keys only. For example, two instances that both have IDLanguage 3 give
			// true, and null gives false without reading any key.
			return Other != null && Other.IDLanguage == IDLanguage;
		}
	}
}
