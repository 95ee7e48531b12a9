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
		/// Zaokrouhleni: bez zaokrouhleni (hold), na nejblizsi nasobek masky (RoundOnlyOnEdge), nahoru
		/// (UpEvery, up, Ceiling) nebo dolu (DownEvery, down, Floor); nastaveni cen uklada poradi v nabidce
		/// zvysene o jednu.
		/// </summary>
		public enum EnumRoundType
		{
			hold = 0,
			RoundOnlyOnEdge = 1,
			UpEvery = 2,
			up = UpEvery,
			Ceiling = UpEvery,
			DownEvery = 3,
			down = DownEvery,
			Floor = DownEvery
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
		/// Zaokrouhli hodnotu na nasobek masky mask (napr. 0.5, 1, 10) podle druhu zaokrouhleni; bez masky
		/// (0) nebo s hold vraci hodnotu beze zmeny.
		/// </summary>
		public static double RoundValue(double value, EnumRoundType roundType, double mask)
		{
			if (mask <= 0 || roundType == EnumRoundType.hold)
				return value;
			double units = value / mask;
			switch (roundType)
			{
				case EnumRoundType.RoundOnlyOnEdge:
					units = Math.Round(units, MidpointRounding.AwayFromZero);
					break;
				case EnumRoundType.UpEvery:
					units = Math.Ceiling(Math.Round(units, 9));
					break;
				case EnumRoundType.DownEvery:
					units = Math.Floor(Math.Round(units, 9));
					break;
			}
			return Math.Round(units * mask, 9);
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
