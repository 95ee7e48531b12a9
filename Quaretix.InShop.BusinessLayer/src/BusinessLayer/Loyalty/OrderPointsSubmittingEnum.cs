namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Kdy se body za objednavku pripisi na vernostni ucet: hned po objednani, nebo az po jejim vyrizeni.
	/// </summary>
	public enum OrderPointsSubmittingEnum
	{
		Immediatelly = 0,
		WhenExecuting = 1
	}
}
