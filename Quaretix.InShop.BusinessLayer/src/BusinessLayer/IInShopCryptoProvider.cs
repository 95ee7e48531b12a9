namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Poskytovatel sifrovani, ktery si Designer i obchod nahravaji podle konfigurace
	/// (Shop.CryptoProvider) a predavaji BusinessCore.
	/// </summary>
	public interface IInShopCryptoProvider
	{
		/// <summary>
		/// Volano po vytvoreni; host je hlavni okno Designeru, ShopManager nebo null.
		/// </summary>
		void Initialize(BusinessCore core, object host);
	}
}
