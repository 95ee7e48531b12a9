namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kurz meny nacteny od poskytovatele kurzu: ForAmount jednotek meny CurrencyCode stoji
	/// RateToMainCurrency jednotek hlavni meny MainCurrencyCode.
	/// </summary>
	public class CurrencyRateInfo
	{
		public string CurrencyCode { get; set; }

		public string MainCurrencyCode { get; set; }

		public decimal ForAmount { get; set; } = 1;

		public decimal RateToMainCurrency { get; set; }
	}
}
