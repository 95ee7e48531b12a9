namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Smer razeni AVDataGrid.
	/// </summary>
	public enum SortDirection
	{
		Ascending,
		Descending
	}
}
