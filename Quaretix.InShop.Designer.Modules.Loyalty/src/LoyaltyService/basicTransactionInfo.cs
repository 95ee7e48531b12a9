using System;

namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService
{
	/// <summary>
	/// One points transaction: points (negative = spent), the account's sum before and after it was committed
	/// (Int32.MinValue = unknown), its kind, state and times.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = LoyaltyService.ServiceNamespace)]
	public class basicTransactionInfo
	{
		public string Description;
		public double PointsValue;
		public double AccountPointsSumBeforeCommit;
		public double AccountPointsSumAfterCommit;
		public string Type;
		public EnumPointsTransactionState State;
		public DateTime Created;
		public DateTime Committed;
	}
}
