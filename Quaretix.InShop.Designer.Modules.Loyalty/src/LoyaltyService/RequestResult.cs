namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Result of a shop web-service call: success, else the error.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class RequestResult
	{
		public bool Result;
		public string Error;
	}
}
