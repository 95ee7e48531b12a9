using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Mena (tabulka Currency); IsRoot oznacuje zakladni menu obchodu.
	/// </summary>
	public class Currency : ISObjectBase
	{
		private CurrencyAttributes _Attributes = new CurrencyAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CurrencyAttributes(); }

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
			set { _Attributes.IDCurrency = SetAttrribute(ref _Attributes.IDCurrency, value); }
		}

		public string Code
		{
			get { CheckAttributes("Code"); return _Attributes.Code; }
			set { _Attributes.Code = SetAttrribute(ref _Attributes.Code, value); }
		}

		public string Symbol
		{
			get { CheckAttributes("Symbol"); return _Attributes.Symbol; }
			set { _Attributes.Symbol = SetAttrribute(ref _Attributes.Symbol, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Cena jako text se dvema desetinnymi misty a symbolem meny (napr. 1 234,50 Kc).
		/// </summary>
		public string FormatPrice(double Price)
		{
			return (Price.ToString("N2") + " " + Symbol).Trim();
		}

		/// <summary>
		/// Formatovaci retezec ceny s menou: {0} cena, {1} symbol meny (jako FormatPrice).
		/// </summary>
		public string PriceWithCurrencyFormat
		{
			get { return "{0} {1}"; }
		}

		public bool IsRoot
		{
			get { CheckAttributes("IsRoot"); return _Attributes.IsRoot; }
			set { _Attributes.IsRoot = SetAttrribute(ref _Attributes.IsRoot, value); }
		}

		/// <summary>
		/// Kurz meny vuci korenove mene (korenova ma 1); int.MinValue = kurz neni zadan.
		/// </summary>
		public double RootCurrencyExchangeRate
		{
			get { CheckAttributes("RootCurrencyExchangeRate"); return _Attributes.RootCurrencyExchangeRate; }
			set { _Attributes.RootCurrencyExchangeRate = SetAttrribute(ref _Attributes.RootCurrencyExchangeRate, value); }
		}

		public Currency(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Currency(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Currency(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
