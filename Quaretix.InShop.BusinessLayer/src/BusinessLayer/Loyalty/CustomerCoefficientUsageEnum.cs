namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Kde se uplatni koeficient zakaznika: nikde, nebo u bodu ziskanych za objednavku.
	/// </summary>
	public enum CustomerCoefficientUsageEnum
	{
		None = 0,
		GainForOrder = 1
	}
}
