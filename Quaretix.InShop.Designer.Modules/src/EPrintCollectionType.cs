namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
  ///  urci co se bude tisknout 
	/// </summary>
	public enum EPrintCollectionType
	{
		/// <summary>
    /// Tisknout vsechny radky
		/// </summary>
    AllRows ,
    /// <summary>
    /// Tisknout jen vybrane radky v gridu
    /// </summary>
    SelectedRows,
    /// <summary>
    /// Netisknout
    /// </summary>
    Nothing
	}
}
