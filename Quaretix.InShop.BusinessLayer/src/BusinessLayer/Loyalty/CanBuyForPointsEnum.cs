namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Nastaveni nakupu vyrobku za body (Product.CanBuyForPoints): Default ridi rozsah nakupu
	/// (BuyingForPointsSetting.ItemsRange), Disabled vyrobek vylouci, EnabledForOriginalPriceAndPoints ho
	/// povoli. Yes, No a Unknown jsou jmena starsich editoru pro tytez hodnoty.
	/// </summary>
	public enum CanBuyForPointsEnum : short
	{
		Default = 0,
		Disabled = 1,
		EnabledForOriginalPriceAndPoints = 2,

		Unknown = Default,
		No = Disabled,
		Yes = EnabledForOriginalPriceAndPoints
	}
}
