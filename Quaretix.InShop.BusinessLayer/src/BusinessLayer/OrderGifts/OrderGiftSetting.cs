using System;

namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Nastaveni darku k objednavce (sekce globalniho nastaveni ORDERGIFTS): zapnuti, omezeni na vyrobky
	/// s priznakem nebo bez nej, na vyrobky a zakazniky bez slev, na vyrobce a mimo skupiny uctu, a ktera
	/// pasma se zakaznikovi ukazuji. Priznaky vyrobku jsou jmena ProductFlag oddelena strednikem, skupiny
	/// uctu a vyrobci jejich UniqueID.
	/// </summary>
	public class OrderGiftSetting
	{
		public const string SECTION_CODE = "ORDERGIFTS";
		private const string SUBSECTION = "SETTING";

		public OrderGiftSetting()
		{
			EnablingSign = string.Empty;
			DisablingSign = string.Empty;
			ProductSignNotInLimit = string.Empty;
			ExcludedAccountGroups = string.Empty;
			OnlyForManufacturers = new string[0];
		}

		public bool Enabled { get; set; }

		/// <summary>
		/// Darky jen k objednavce s vyrobkem s priznakem EnablingSign.
		/// </summary>
		public bool OnlyForMarkedProducts { get; set; }

		public string EnablingSign { get; set; }

		/// <summary>
		/// Zadne darky k objednavce s vyrobkem s nekterym z priznaku DisablingSign.
		/// </summary>
		public bool DisableForMarkedProducts { get; set; }

		public string DisablingSign { get; set; }

		/// <summary>
		/// Zadne darky k objednavce s vyrobkem se slevou nad MaxProductDiscount procent.
		/// </summary>
		public bool DisableForProductsWithDiscount { get; set; }

		public double MaxProductDiscount { get; set; }

		/// <summary>
		/// Vyrobky s nekterym z priznaku ProductSignNotInLimit se do ceny pro pasmo nezapocitaji.
		/// </summary>
		public bool ProductsWithSignNotInLimit { get; set; }

		public string ProductSignNotInLimit { get; set; }

		/// <summary>
		/// Vyrobky se slevou nad MaxProductDiscountForLimit procent se do ceny pro pasmo nezapocitaji.
		/// </summary>
		public bool ProductsWithDiscountNotInLimit { get; set; }

		public double MaxProductDiscountForLimit { get; set; }

		public bool DisableForDealers { get; set; }

		/// <summary>
		/// Zadne darky zakaznikum s osobni slevou nad MaxPersonalDiscount procent.
		/// </summary>
		public bool DisableForCustomersWithDiscount { get; set; }

		public double MaxPersonalDiscount { get; set; }

		/// <summary>
		/// Zadne darky clenum skupin uctu ExcludedAccountGroups.
		/// </summary>
		public bool DisableForAccountGroups { get; set; }

		public string ExcludedAccountGroups { get; set; }

		public EnumShowRangesMode ShowPrevRanges { get; set; }

		public EnumShowRangesMode ShowNextRanges { get; set; }

		/// <summary>
		/// Zakaznik si muze vybrat darek i z nizsiho pasma.
		/// </summary>
		public bool EnableGiftFromPreviousRange { get; set; }

		/// <summary>
		/// Darky nizsich pasem se nabizeji spolu s darky jeho pasma.
		/// </summary>
		public bool UnionCurrentAndPrevRanges { get; set; }

		/// <summary>
		/// Darky jen k objednavce vyrobku techto vyrobcu; prazdne = vsichni vyrobci.
		/// </summary>
		public string[] OnlyForManufacturers { get; set; }

		/// <summary>
		/// Nacte nastaveni ze sekce ORDERGIFTS; chybi-li sekce nebo hodnota, zustane vychozi.
		/// </summary>
		public void Load(BusinessCore core)
		{
			GlobalSettSection section = core.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
				return;
			Enabled = section.FindValue(SUBSECTION, "ENABLED", Enabled);
			OnlyForMarkedProducts = section.FindValue(SUBSECTION, "ONLYFORMARKEDPRODUCTS", OnlyForMarkedProducts);
			EnablingSign = section.FindValue(SUBSECTION, "ENABLINGSIGN", EnablingSign);
			DisableForMarkedProducts = section.FindValue(SUBSECTION, "DISABLEFORMARKEDPRODUCTS", DisableForMarkedProducts);
			DisablingSign = section.FindValue(SUBSECTION, "DISABLINGSIGN", DisablingSign);
			DisableForProductsWithDiscount = section.FindValue(SUBSECTION, "DISABLEFORPRODUCTSWITHDISCOUNT", DisableForProductsWithDiscount);
			MaxProductDiscount = section.FindValue(SUBSECTION, "MAXPRODUCTDISCOUNT", MaxProductDiscount);
			ProductsWithSignNotInLimit = section.FindValue(SUBSECTION, "PRODUCTSWITHSIGNNOTINLIMIT", ProductsWithSignNotInLimit);
			ProductSignNotInLimit = section.FindValue(SUBSECTION, "PRODUCTSIGNNOTINLIMIT", ProductSignNotInLimit);
			ProductsWithDiscountNotInLimit = section.FindValue(SUBSECTION, "PRODUCTSWITHDISCOUNTNOTINLIMIT", ProductsWithDiscountNotInLimit);
			MaxProductDiscountForLimit = section.FindValue(SUBSECTION, "MAXPRODUCTDISCOUNTFORLIMIT", MaxProductDiscountForLimit);
			DisableForDealers = section.FindValue(SUBSECTION, "DISABLEFORDEALERS", DisableForDealers);
			DisableForCustomersWithDiscount = section.FindValue(SUBSECTION, "DISABLEFORCUSTOMERSWITHDISCOUNT", DisableForCustomersWithDiscount);
			MaxPersonalDiscount = section.FindValue(SUBSECTION, "MAXPERSONALDISCOUNT", MaxPersonalDiscount);
			DisableForAccountGroups = section.FindValue(SUBSECTION, "DISABLEFORACCOUNTGROUPS", DisableForAccountGroups);
			ExcludedAccountGroups = section.FindValue(SUBSECTION, "EXCLUDEDACCOUNTGROUPS", ExcludedAccountGroups);
			ShowPrevRanges = section.FindValue(SUBSECTION, "SHOWPREVRANGES", ShowPrevRanges);
			ShowNextRanges = section.FindValue(SUBSECTION, "SHOWNEXTRANGES", ShowNextRanges);
			EnableGiftFromPreviousRange = section.FindValue(SUBSECTION, "ENABLEGIFTFROMPREVIOUSRANGE", EnableGiftFromPreviousRange);
			UnionCurrentAndPrevRanges = section.FindValue(SUBSECTION, "UNIONCURRENTANDPREVRANGES", UnionCurrentAndPrevRanges);
			string manufacturers = section.FindValue(SUBSECTION, "ONLYFORMANUFACTURERS", string.Empty);
			OnlyForManufacturers = manufacturers.Length == 0 ? new string[0] : manufacturers.Split(';');
		}

		/// <summary>
		/// Zapise nastaveni do sekce ORDERGIFTS (zalozi ji, chybi-li).
		/// </summary>
		public void Save(BusinessCore core)
		{
			GlobalSettSection section = core.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
			{
				section = core.CreateGlobalSettSection();
				section.SectionCode = SECTION_CODE;
			}
			section.PrepareForUpdate();
			section.SetValue(SUBSECTION, "ENABLED", Enabled);
			section.SetValue(SUBSECTION, "ONLYFORMARKEDPRODUCTS", OnlyForMarkedProducts);
			section.SetValue(SUBSECTION, "ENABLINGSIGN", EnablingSign ?? string.Empty);
			section.SetValue(SUBSECTION, "DISABLEFORMARKEDPRODUCTS", DisableForMarkedProducts);
			section.SetValue(SUBSECTION, "DISABLINGSIGN", DisablingSign ?? string.Empty);
			section.SetValue(SUBSECTION, "DISABLEFORPRODUCTSWITHDISCOUNT", DisableForProductsWithDiscount);
			section.SetValue(SUBSECTION, "MAXPRODUCTDISCOUNT", MaxProductDiscount);
			section.SetValue(SUBSECTION, "PRODUCTSWITHSIGNNOTINLIMIT", ProductsWithSignNotInLimit);
			section.SetValue(SUBSECTION, "PRODUCTSIGNNOTINLIMIT", ProductSignNotInLimit ?? string.Empty);
			section.SetValue(SUBSECTION, "PRODUCTSWITHDISCOUNTNOTINLIMIT", ProductsWithDiscountNotInLimit);
			section.SetValue(SUBSECTION, "MAXPRODUCTDISCOUNTFORLIMIT", MaxProductDiscountForLimit);
			section.SetValue(SUBSECTION, "DISABLEFORDEALERS", DisableForDealers);
			section.SetValue(SUBSECTION, "DISABLEFORCUSTOMERSWITHDISCOUNT", DisableForCustomersWithDiscount);
			section.SetValue(SUBSECTION, "MAXPERSONALDISCOUNT", MaxPersonalDiscount);
			section.SetValue(SUBSECTION, "DISABLEFORACCOUNTGROUPS", DisableForAccountGroups);
			section.SetValue(SUBSECTION, "EXCLUDEDACCOUNTGROUPS", ExcludedAccountGroups ?? string.Empty);
			section.SetValue(SUBSECTION, "SHOWPREVRANGES", (int)ShowPrevRanges);
			section.SetValue(SUBSECTION, "SHOWNEXTRANGES", (int)ShowNextRanges);
			section.SetValue(SUBSECTION, "ENABLEGIFTFROMPREVIOUSRANGE", EnableGiftFromPreviousRange);
			section.SetValue(SUBSECTION, "UNIONCURRENTANDPREVRANGES", UnionCurrentAndPrevRanges);
			section.SetValue(SUBSECTION, "ONLYFORMANUFACTURERS", OnlyForManufacturers != null ? string.Join(";", OnlyForManufacturers) : string.Empty);
			section.Save();
		}
	}
}
