namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Role uctu (Account.IDRole). Cisla jsou ulozena v databazi, nemenit: zakaznik je role 1 (SQL
	/// shop manageru a pruvodcu hleda zakazniky podle intIDRole = 1), spravce obchodu 3 (jen on
	/// spravuje diskuse) a prodejce 2 (s nim je prihlasen spravce, IsAdminLogged, a smi do webove
	/// administrace). Casti jmenuji tytez role i jinak: ty nazvy jsou aliasy.
	/// </summary>
	public enum EnumRole
	{
		ANONYMOUSROLE = 0,
		Customer = 1,
		Reseller = 2,
		Administrator = 3,

		customer = Customer,
		rlCustomer = Customer,
		user = Customer,
		/// <summary>Ucty jen ke cteni (uzel zakazniku v seznamu uctu Designeru).</summary>
		Read = Customer,
		ErMerchant = Reseller,
		Partner = Reseller,
		operatorLv1 = Reseller,
		Admin = Administrator
	}
}
