using System;
using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Nakup zbozi za body: ktere vyrobky lze koupit (ItemsRange, oddeleni SelectedDepartment, vyrobky se
	/// zakazanym prodejem) a jejich cena v bodech (za kazdou sazbu Rate z ceny RateMultiple bodu, nejmene
	/// MinPriceInPoints). Podsekce BUYINGFORPOINTS sekce LOYALTY.
	/// </summary>
	public class BuyingForPointsSetting
	{
		/// <summary>
		/// Rozsah zbozi, ktere lze koupit za body: vse (krome vyloucenych vyrobku), jen vyrobky povolene
		/// u vyrobku, nebo vyrobky vybraneho oddeleni (krome vyloucenych). Dalsi jmena jsou jmena starsich
		/// editoru pro tytez rozsahy.
		/// </summary>
		public enum BuyingItemsRangeEnum
		{
			AllItems = 0,
			OnlyMarkedItems = 1,
			InSelectedDepartment = 2,

			NoItem = AllItems,
			AnyItem = AllItems,
			FreeForAll = OnlyMarkedItems,
			OnlyGoods = OnlyMarkedItems,
			Department = InSelectedDepartment,
			OnlyPromos = InSelectedDepartment
		}

		private const string SUBSECTION = "BUYINGFORPOINTS";

		private readonly BusinessCore _BusinessCore;

		public BuyingForPointsSetting(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
			ItemsRange = BuyingItemsRangeEnum.OnlyMarkedItems;
			SelectedDepartment = string.Empty;
			PriceRoundingEnabled = true;
			PriceInPointsCalculateFromCataloguePrice = true;
			RateMultiple = 1;
			Rate = 1;
			RoundType = EnumRoundType.Ceiling;
			MinPriceInPoints = 0;
		}

		public bool Enabled { get; set; }

		public BuyingItemsRangeEnum ItemsRange { get; set; }

		/// <summary>
		/// UniqueID oddeleni pro rozsah InSelectedDepartment.
		/// </summary>
		public string SelectedDepartment { get; set; }

		public bool PriceRoundingEnabled { get; set; }

		/// <summary>
		/// Cena v bodech se pocita z katalogove ceny (jinak z ceny po akcni sleve).
		/// </summary>
		public bool PriceInPointsCalculateFromCataloguePrice { get; set; }

		/// <summary>
		/// Za body lze koupit jen vyrobky s vlastni cenou v bodech.
		/// </summary>
		public bool OnlyItemsWithPriceInPoints { get; set; }

		/// <summary>
		/// Cena v bodech se pocita z ceny s DPH.
		/// </summary>
		public bool FromPriceWithVat { get; set; }

		/// <summary>
		/// Pocet bodu za kazdou sazbu Rate z ceny.
		/// </summary>
		public double RateMultiple { get; set; }

		public double Rate { get; set; }

		public EnumRoundType RoundType { get; set; }

		public double MinPriceInPoints { get; set; }

		/// <summary>
		/// Za body lze koupit i vyrobky se zakazanym prodejem.
		/// </summary>
		public bool SaleForbiddenEnabled { get; set; }

		public bool ShowHiddenCatalogueItems { get; set; }

		/// <summary>
		/// Cena v bodech za cenu price: pocet sazeb Rate (zaokrouhleny podle RoundType) krat RateMultiple,
		/// nejmene MinPriceInPoints. Bez nenulove sazby 0.
		/// </summary>
		public double getPriceInPointsForPrice(double price)
		{
			if (Rate <= 0)
				return 0;
			double rates = price / Rate;
			if (PriceRoundingEnabled)
				rates = Quaretix.InShop.Modules.PriceModule.CalcPrice.Round(rates, RoundType);
			return Math.Max(rates * RateMultiple, MinPriceInPoints);
		}

		/// <summary>
		/// Lze vyrobek s nastavenim canBuy koupit za body? U rozsahu OnlyMarkedItems jen povoleny vyrobek,
		/// u ostatnich kazdy, ktery neni vyloucen.
		/// </summary>
		public bool getCanBuyProduct(CanBuyForPointsEnum canBuy)
		{
			if (ItemsRange == BuyingItemsRangeEnum.OnlyMarkedItems)
				return canBuy == CanBuyForPointsEnum.EnabledForOriginalPriceAndPoints;
			return canBuy != CanBuyForPointsEnum.Disabled;
		}

		/// <summary>
		/// Lze vyrobek koupit za body: nakup je zapnuty, vyrobek je v rozsahu (u oddeleni v nem lezi), nema
		/// zakazany prodej (nejsou-li povoleny) a ma cenu v bodech, vyzaduje-li se.
		/// </summary>
		public bool getCanBuyProduct(Product product)
		{
			if (!Enabled || product == null)
				return false;
			if (product.SaleForbidden && !SaleForbiddenEnabled)
				return false;
			if (!getCanBuyProduct((CanBuyForPointsEnum)product.CanBuyForPoints))
				return false;
			if (OnlyItemsWithPriceInPoints && product.PriceInPoints == int.MinValue)
				return false;
			if (ItemsRange == BuyingItemsRangeEnum.InSelectedDepartment)
			{
				Level department = string.IsNullOrEmpty(SelectedDepartment) ? null : _BusinessCore.GetLevelByExternalID(SelectedDepartment);
				return department != null && product.IsInLevel(department, true);
			}
			return true;
		}

		internal void Load(GlobalSettSection section)
		{
			Enabled = section.FindValue(SUBSECTION, "ENABLED", Enabled);
			ItemsRange = section.FindValue(SUBSECTION, "ITEMSRANGE", ItemsRange);
			SelectedDepartment = section.FindValue(SUBSECTION, "SELECTEDDEPARTMENT", SelectedDepartment);
			PriceRoundingEnabled = section.FindValue(SUBSECTION, "PRICEROUNDING", PriceRoundingEnabled);
			PriceInPointsCalculateFromCataloguePrice = section.FindValue(SUBSECTION, "FROMCATALOGUEPRICE", PriceInPointsCalculateFromCataloguePrice);
			OnlyItemsWithPriceInPoints = section.FindValue(SUBSECTION, "ONLYWITHPRICEINPOINTS", OnlyItemsWithPriceInPoints);
			FromPriceWithVat = section.FindValue(SUBSECTION, "FROMPRICEWITHVAT", FromPriceWithVat);
			RateMultiple = section.FindValue(SUBSECTION, "RATEMULTIPLE", RateMultiple);
			Rate = section.FindValue(SUBSECTION, "RATE", Rate);
			RoundType = section.FindValue(SUBSECTION, "ROUNDTYPE", RoundType);
			MinPriceInPoints = section.FindValue(SUBSECTION, "MINPRICEINPOINTS", MinPriceInPoints);
			SaleForbiddenEnabled = section.FindValue(SUBSECTION, "SALEFORBIDDENENABLED", SaleForbiddenEnabled);
			ShowHiddenCatalogueItems = section.FindValue(SUBSECTION, "SHOWHIDDEN", ShowHiddenCatalogueItems);
		}

		internal void Save(GlobalSettSection section)
		{
			section.SetValue(SUBSECTION, "ENABLED", Enabled);
			section.SetValue(SUBSECTION, "ITEMSRANGE", (int)ItemsRange);
			section.SetValue(SUBSECTION, "SELECTEDDEPARTMENT", SelectedDepartment ?? string.Empty);
			section.SetValue(SUBSECTION, "PRICEROUNDING", PriceRoundingEnabled);
			section.SetValue(SUBSECTION, "FROMCATALOGUEPRICE", PriceInPointsCalculateFromCataloguePrice);
			section.SetValue(SUBSECTION, "ONLYWITHPRICEINPOINTS", OnlyItemsWithPriceInPoints);
			section.SetValue(SUBSECTION, "FROMPRICEWITHVAT", FromPriceWithVat);
			section.SetValue(SUBSECTION, "RATEMULTIPLE", RateMultiple);
			section.SetValue(SUBSECTION, "RATE", Rate);
			section.SetValue(SUBSECTION, "ROUNDTYPE", (int)RoundType);
			section.SetValue(SUBSECTION, "MINPRICEINPOINTS", MinPriceInPoints);
			section.SetValue(SUBSECTION, "SALEFORBIDDENENABLED", SaleForbiddenEnabled);
			section.SetValue(SUBSECTION, "SHOWHIDDEN", ShowHiddenCatalogueItems);
		}
	}
}
