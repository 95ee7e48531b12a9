namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vestavene stavy objednavky (kody 1 az posledni hodnota); vlastni stavy obchodu maji kody mimo tento rozsah.
	/// </summary>
	public enum EnumOrderState : short
	{
		AcceptedByDealer = 1,
		Canceled = 2,
		CompletelyExecuted = 3,
		AcceptedByWarehouse = 4,
		PartialyExecuted = 5,
		Executing = 6,
		Shipped = 7,
		Dropped = 8,
		Reaction = 9,
		SuccessfullyDelivered = 10,
		Undelivered = 11,
		ReturnedInTrialPeriod = 12,
		ReturnedAsComplaint = 13
	}
}
