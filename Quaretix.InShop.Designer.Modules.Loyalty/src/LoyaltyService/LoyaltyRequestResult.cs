namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Result of a loyalty call on an account (create, suspend, resume).
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class LoyaltyRequestResult : RequestResult
	{
	}
}
