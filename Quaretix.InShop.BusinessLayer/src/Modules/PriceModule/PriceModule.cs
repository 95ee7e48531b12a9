using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	/// <summary>
	/// Ceny navstevnika obchodu (BusinessCore.PriceModule): mena, ve ktere se ceny zobrazuji, cilova zeme
	/// (podle ni DPH), vychozi mena a zeme obchodu, uroven overeni platce DPH z nastaveni a cas posledni
	/// zmeny nastaveni cen.
	/// </summary>
	public class PriceModule
	{
		private readonly BusinessCore _BusinessCore;
		private Currency _ActiveCurrency;
		private Country _TargetCountry;
		private Currency _DefaultCurrency;
		private CurrencyCollection _Currencies;

		public PriceModule(BusinessCore core)
		{
			_BusinessCore = core;
		}

		/// <summary>
		/// Meny obchodu.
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
		/// Hlavni mena obchodu (Currency.IsRoot), jinak prvni mena.
		/// </summary>
		public Currency DefaultCurrency
		{
			get
			{
				if (_DefaultCurrency == null)
				{
					CurrencyCollection currencies = Currencies;
					for (int i = 0; i < currencies.Count && _DefaultCurrency == null; i++)
						if (((Currency)currencies[i]).IsRoot)
							_DefaultCurrency = (Currency)currencies[i];
					if (_DefaultCurrency == null && currencies.Count > 0)
						_DefaultCurrency = (Currency)currencies[0];
				}
				return _DefaultCurrency;
			}
		}

		/// <summary>
		/// Mena, ve ktere navstevnik vidi ceny; nenastavena je hlavni mena.
		/// </summary>
		public Currency ActiveCurrency
		{
			get { return _ActiveCurrency ?? DefaultCurrency; }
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
		/// Zeme, do ktere se dodava (podle ni DPH); nenastavena je zeme obchodu.
		/// </summary>
		public Country TargetCountry
		{
			get { return _TargetCountry ?? DefaultCountry; }
			set { _TargetCountry = value; }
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
