namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Typy ISObjectu, k nimz se vazou diskusni prispevky (Discussions.IDISObjectType).
	/// </summary>
	public enum SQLViewType
	{
		/// <summary>vyrobek</summary>
		vt_inshP_Product = 4
	}
}
