namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Points transactions of an order.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class LoyaltyOrderRequestResult : LoyaltyRequestResult
	{
		public basicTransactionInfo[] transactions = new basicTransactionInfo[0];
	}
}
