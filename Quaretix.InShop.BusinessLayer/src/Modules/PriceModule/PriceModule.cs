using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	/// <summary>
	/// Cenovy modul obchodu nad BusinessCore (BusinessCore.PriceModule): druhy slev a priplatku,
	/// vychozi mena obchodu, mena, ve ktere se prave pocita, a zeme, jejiz sazby DPH se pouziji.
	/// </summary>
	public class PriceModule
	{
		private readonly BusinessCore _BusinessCore;
		private DiscountTypeCollection _DiscountTypes = null;
		private Currency _DefaultCurrency = null;
		private Currency _ActiveCurrency = null;
		private Country _ActiveVatCountry = null;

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
		/// Zakladni mena obchodu (IsRoot), neni-li oznacena, prvni mena; bez men null.
		/// </summary>
		public Currency DefaultCurrency
		{
			get
			{
				if (_DefaultCurrency == null)
				{
					CurrencyCollection currencies = _BusinessCore.GetCurrencies();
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
		/// Zeme, jejiz sazby DPH se pouziji: nastavena, jinak vychozi zeme obchodu (BusinessCore.DefaultCountry).
		/// </summary>
		public Country ActiveVatCountry
		{
			get { return _ActiveVatCountry != null ? _ActiveVatCountry : _BusinessCore.DefaultCountry; }
			set { _ActiveVatCountry = value; }
		}
	}
}
