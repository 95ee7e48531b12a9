namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh slevy (Discount.DiscountType, klic tabulky DiscountType). Druhy nad 100 jsou skupiny priplatku
	/// objednavky (ExtraPay): 101 recyklacni poplatek, 102 autorsky poplatek, 103 az 105 uzivatelske.
	/// Cisla jsou ulozena v databazi.
	/// </summary>
	public enum EnumDiscountType : short
	{
		/// <summary>Osobni sleva drzitele prav (uctu).</summary>
		Personal = 1,
		/// <summary>Specialni sleva drzitele prav na kategorii.</summary>
		Special = 2,
		/// <summary>Objemova sleva podle ceny kosiku.</summary>
		Volume = 3,
		/// <summary>Sleva z nakupni ceny kategorie.</summary>
		BuyingPrice = 4,
		/// <summary>Sleva z doporucene ceny kategorie.</summary>
		RecommendedPrice = 5,
		/// <summary>Sleva z minimalni nakupni ceny kategorie.</summary>
		MinBuyingPrice = 6,
		Paid = 101,
		Kid = 102,
		User = 103,
		User2 = 104,
		User3 = 105
	}
}
