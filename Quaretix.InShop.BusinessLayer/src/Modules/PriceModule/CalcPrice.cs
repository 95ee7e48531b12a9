using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	/// <summary>
	/// Cena v mene Currency se sazbou DPH: cena bez DPH (Value) a s DPH (ValueWithVat). Prazdna cena je
	/// int.MinValue; CalculatePricesForVat dopocita chybejici cenu z druhe.
	/// </summary>
	public class CalcPrice
	{
		/// <summary>
		/// Smer zaokrouhleni.
		/// </summary>
		public enum EnumRoundType
		{
			Ceiling,
			Floor
		}

		private const double EMPTY = int.MinValue;

		/// <summary>
		/// Cena obchodu inBusinessCore v mene Currency se sazbou VATRate, zatim prazdna.
		/// </summary>
		public CalcPrice(BusinessCore inBusinessCore, Currency Currency, CountryVATRate VATRate)
		{
			this.Currency = Currency;
			this.VATRate = VATRate;
			Value = EMPTY;
			ValueWithVat = EMPTY;
		}

		public Currency Currency { get; set; }

		public CountryVATRate VATRate { get; set; }

		public double Value { get; set; }

		public double ValueWithVat { get; set; }

		/// <summary>
		/// Dopocita prazdnou cenu z druhe podle sazby vatRate (procenta), zaokrouhleno na dve desetinna
		/// mista; bez sazby nebo bez obou cen se nic nezmeni.
		/// </summary>
		public void CalculatePricesForVat(CountryVATRate vatRate)
		{
			if (vatRate == null)
				return;
			VATRate = vatRate;
			double coefficient = 1 + vatRate.Value / 100;
			if (Value == EMPTY && ValueWithVat != EMPTY)
				Value = Math.Round(ValueWithVat / coefficient, 2);
			else if (ValueWithVat == EMPTY && Value != EMPTY)
				ValueWithVat = Math.Round(Value * coefficient, 2);
		}

		/// <summary>
		/// Zaokrouhli hodnotu nahoru nebo dolu na cele cislo.
		/// </summary>
		public static double Round(double value, EnumRoundType roundType)
		{
			return roundType == EnumRoundType.Ceiling ? Math.Ceiling(value) : Math.Floor(value);
		}
	}
}
