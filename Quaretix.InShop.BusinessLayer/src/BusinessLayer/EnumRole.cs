namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Role uctu (Account.IDRole). Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum EnumRole
	{
		ANONYMOUSROLE = 0,
		Admin = 1,
		ErMerchant = 2,
		Customer = 3
	}
}
