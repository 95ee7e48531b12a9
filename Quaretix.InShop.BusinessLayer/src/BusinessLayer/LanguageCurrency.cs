/*
 * Links one language to one allowed currency through a record with both keys. IDCurrency and
 * Currency share the record's IDCurrency field. The getter passes that field and the cached object
 * to GetPropertyValue, and the setter writes the chosen currency's key back.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Mena povolena k jazyku (tabulka LanguageCurrency): navstevnik s timto jazykem si muze zvolit tuto menu.
	/// </summary>
	public class LanguageCurrency : BaseBusinessObject
	{
		private LanguageCurrencyAttributes _Attributes = new LanguageCurrencyAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LanguageCurrencyAttributes(); }

		public int IDLanguageCurrency
		{
			get { CheckAttributes("IDLanguageCurrency"); return _Attributes.IDLanguageCurrency; }
			set { _Attributes.IDLanguageCurrency = SetAttrribute(ref _Attributes.IDLanguageCurrency, value); }
		}

		/// <summary>
		/// IDLanguage is a plain key with no object property here.
		/// </summary>
		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}
		/// <summary>
		/// Cache replaced on each read of Currency.
		/// </summary>
		private Currency _Currency = null;

		public Currency Currency
		{
			get { CheckAttributes("IDCurrency"); return _Currency = (Currency)GetPropertyValue("Currency", _Currency, _Attributes.IDCurrency); }
			// Null stores int.MinValue. Otherwise the currency's own IDCurrency is stored.
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		/// <summary>
		/// The constructors only forward to the base class.
		/// </summary>
		public LanguageCurrency(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public LanguageCurrency(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public LanguageCurrency(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
