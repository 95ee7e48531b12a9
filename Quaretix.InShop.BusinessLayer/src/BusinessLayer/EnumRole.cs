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
		Customer = 3,
		/// <summary>
		/// Nazvy, pod kterymi role uvadi seznam uctu Designeru (096): zakaznici, obsluha obchodu.
		/// </summary>
		customer = Customer,
		Read = Customer,
		operatorLv1 = ErMerchant
	}
}
