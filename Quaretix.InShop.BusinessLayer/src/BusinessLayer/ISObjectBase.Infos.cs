namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Datove tabulky objektu (udaje ISObjectInfo jeho ISObjectu).
	/// </summary>
	public abstract partial class ISObjectBase
	{
		/// <summary>
		/// Udaje objektu samotneho.
		/// </summary>
		public ISObjectInfoCollection AllInfos
		{
			get { return new ISObjectInfoCollection(_BusinessCore, "ISObjectInfos", ISObject); }
		}

		/// <summary>
		/// Udaje objektu k vyrobkum.
		/// </summary>
		public ISObjectInfoCollection InfosToProduct
		{
			get { return new ISObjectInfoCollection(_BusinessCore, "ISObjectInfosToProduct", ISObject); }
		}
	}
}
