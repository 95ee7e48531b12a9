namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Polozka, jejiz hodnoty lze cist podle jmena vlastnosti (seznamy, tisky, exporty).
	/// </summary>
	public interface IInShopItem
	{
		/// <summary>
		/// Hodnota vlastnosti daneho jmena; neznamé jmeno vraci null.
		/// </summary>
		object GetValue(string Name);
	}
}
