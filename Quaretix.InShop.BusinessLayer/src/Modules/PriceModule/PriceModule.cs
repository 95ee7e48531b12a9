using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	/// <summary>
	/// Cenovy modul obchodu nad BusinessCore (BusinessCore.PriceModule): druhy slev a priplatku,
	/// vychozi mena obchodu, mena, ve ktere se prave pocita (zobrazuji ceny), cilova zeme, jejiz
	/// sazby DPH se pouziji, uroven overeni platce DPH z nastaveni a cas posledni zmeny nastaveni cen.
	/// </summary>
	public partial class PriceModule
	{
		private readonly BusinessCore _BusinessCore;
		private DiscountTypeCollection _DiscountTypes = null;
		private CurrencyCollection _Currencies = null;
		private Currency _DefaultCurrency = null;
		private Currency _ActiveCurrency = null;
		private Country _TargetCountry = null;

		public PriceModule(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
		}

		/// <summary>
		/// Druhy slev a priplatku (nactou se jednou).
		/// </summary>
		public DiscountTypeCollection DiscountTypes
		{
			get
			{
				if (_DiscountTypes == null)
					_DiscountTypes = _BusinessCore.GetDiscountTypes();
				return _DiscountTypes;
			}
		}

		/// <summary>
		/// Meny obchodu (nactou se jednou).
		/// </summary>
		public CurrencyCollection Currencies
		{
			get
			{
				if (_Currencies == null)
					_Currencies = _BusinessCore.GetCurrencies();
				return _Currencies;
			}
		}

		/// <summary>
		/// Zakladni mena obchodu (IsRoot), neni-li oznacena, prvni mena; bez men null.
		/// </summary>
		public Currency DefaultCurrency
		{
			get
			{
				if (_DefaultCurrency == null)
				{
					CurrencyCollection currencies = Currencies;
					for (int i = 0; i < currencies.Count && _DefaultCurrency == null; i++)
						if (currencies[i].IsRoot)
							_DefaultCurrency = currencies[i];
					if (_DefaultCurrency == null && currencies.Count > 0)
						_DefaultCurrency = currencies[0];
				}
				return _DefaultCurrency;
			}
			set { _DefaultCurrency = value; }
		}

		/// <summary>
		/// Mena, ve ktere se pocita: nastavena, jinak mena aktivniho jazyka, jinak vychozi mena.
		/// </summary>
		public Currency ActiveCurrency
		{
			get
			{
				if (_ActiveCurrency != null)
					return _ActiveCurrency;
				if (_BusinessCore.ActiveLanguage != null && _BusinessCore.ActiveLanguage.Currency != null)
					return _BusinessCore.ActiveLanguage.Currency;
				return DefaultCurrency;
			}
			set { _ActiveCurrency = value; }
		}

		/// <summary>
		/// Zeme obchodu (BusinessCore.DefaultCountry).
		/// </summary>
		public Country DefaultCountry
		{
			get { return _BusinessCore.DefaultCountry; }
		}

		/// <summary>
		/// Zeme, do ktere se dodava a jejiz sazby DPH se pouziji: nastavena, jinak zeme obchodu.
		/// </summary>
		public Country TargetCountry
		{
			get { return _TargetCountry != null ? _TargetCountry : DefaultCountry; }
			set { _TargetCountry = value; }
		}

		/// <summary>
		/// Tataz zeme, jak ji jmenuji moduly cen (043).
		/// </summary>
		public Country ActiveVatCountry
		{
			get { return TargetCountry; }
			set { TargetCountry = value; }
		}

		/// <summary>
		/// Uroven overeni platce DPH, kterou nastaveni obchodu vyzaduje (SVR_Garbage
		/// TaxPayerVerificationLevel, jinak NONE).
		/// </summary>
		public EnumTaxPayerVerificationLevel TaxPayerVerificationLevel
		{
			get { return (EnumTaxPayerVerificationLevel)_BusinessCore.readSVRGarbageInt("TaxPayerVerificationLevel", (int)EnumTaxPayerVerificationLevel.NONE); }
		}

		/// <summary>
		/// Cas posledni zmeny nastaveni cen (SVR_Garbage PriceSetting.LastModification).
		/// </summary>
		public DateTime PriceSettingLastModification
		{
			get { return _BusinessCore.readSVRGarbageDate("PriceSetting.LastModification", DateTime.MinValue); }
		}
	}
}
