namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typy ISObjectu (ISObject.IDISObjectType) objektu katalogu.
	/// </summary>
	public enum ISObjectTypeEnum
	{
		ISObjectTypeProduct = 1,
		iotLevel = 2,
		iotProperty = 3,
		iotManufacturer = 4
	}
}
