namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kdy se cena po prepoctu kurzem upravi: vzdy, jen kdyz se tim snizi, jen na vyssi rad (napr. ze 99 na
	/// 100), nebo jen na druhy rad.
	/// </summary>
	public enum EnumPriceAdjustOrderCondition
	{
		Always = 0,
		OrderDecrease = 1,
		HigherOrderOnly = 2,
		SecondOrderOnly = 3
	}
}
