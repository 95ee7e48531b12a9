namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// State of a points transaction: prepared (not yet on the account), committed, cancelled.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public enum EnumPointsTransactionState
	{
		PREPARED,
		COMMITTED,
		CANCELLED
	}
}
