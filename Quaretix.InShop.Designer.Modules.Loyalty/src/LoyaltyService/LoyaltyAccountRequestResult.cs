namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Points account of a customer: whether it exists, is suspended, its points and its transactions.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class LoyaltyAccountRequestResult : LoyaltyRequestResult
	{
		public bool Exists;
		public bool Suspended;
		public double PointsSum;
		public basicTransactionInfo[] transactions = new basicTransactionInfo[0];
	}
}
