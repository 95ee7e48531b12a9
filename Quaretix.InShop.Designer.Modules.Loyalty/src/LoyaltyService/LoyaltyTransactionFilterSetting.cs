namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// Which transactions an account summary carries: the latest MaxCount (0 = all).
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class LoyaltyTransactionFilterSetting
	{
		public int MaxCount;
	}
}
