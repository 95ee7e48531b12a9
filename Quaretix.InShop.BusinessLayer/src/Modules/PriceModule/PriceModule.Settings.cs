using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	/// <summary>
	/// Nastaveni cen, ktera cenovy modul cte ze sekce PRICESETTINGS (podsekce BASIC): pocita se s nakupni a
	/// doporucenou cenou; nastaveni cen v Designeru je po ulozeni nastavi hned.
	/// </summary>
	public partial class PriceModule
	{
		/// <summary>
		/// Jak casto se aktualizuji kurzy men (Day je totez co Daily).
		/// </summary>
		public enum EnumRepeatPeriod
		{
			Daily = 0,
			Day = Daily,
			Weekly = 1,
			Monthly = 2
		}

		private bool? _UsingBuyingPrice = null;
		private bool? _UsingRecommendedPrice = null;

		/// <summary>
		/// Ceny se pocitaji i z nakupni ceny (marze k nakupni cene).
		/// </summary>
		public bool UsingBuyingPrice
		{
			get
			{
				if (!_UsingBuyingPrice.HasValue)
					_UsingBuyingPrice = readBasicPriceSetting("USINGBUYINGPRICE");
				return _UsingBuyingPrice.Value;
			}
			set { _UsingBuyingPrice = value; }
		}

		/// <summary>
		/// Ceny se pocitaji i z doporucene ceny.
		/// </summary>
		public bool UsingRecommendedPrice
		{
			get
			{
				if (!_UsingRecommendedPrice.HasValue)
					_UsingRecommendedPrice = readBasicPriceSetting("USINGRECOMMENDEDPRICE");
				return _UsingRecommendedPrice.Value;
			}
			set { _UsingRecommendedPrice = value; }
		}

		private bool readBasicPriceSetting(string key)
		{
			GlobalSettSection section = _BusinessCore.GetGlobalSettSection("PRICESETTINGS");
			return section != null && section.FindValue("BASIC", key, false);
		}
	}

	/// <summary>
	/// Jak se sleva na sestavu (cenu sestavy, CST) uplatni: z ceny sestavy, z cen komponent, nebo z ceny
	/// sestavy bez netto / bez brutto cen komponent; nastaveni cen uklada poradi od jedne.
	/// </summary>
	public enum EnumComponentDiscountApplyWay
	{
		FromCst = 1,
		FromComponents = 2,
		FromCstWithoutNetto = 3,
		FromCstWithoutBrutto = 4
	}

	/// <summary>
	/// Kterou cenu po vynasobeni koeficientem prepocitat: cenu bez DPH, cenu s DPH krome spotrebitelu (tem
	/// cenu bez DPH), nebo cenu s DPH pro vsechny (poradi v nabidce nastaveni cen).
	/// </summary>
	public enum EnumPriceRecalcAfterMultiplicationMode
	{
		PriceWithoutVat = 0,
		PriceWithVatExceptConsumers = 1,
		PriceWithVat = 2
	}
}
