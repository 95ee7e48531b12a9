using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozvrzeni sloupcu AVDataGrid.
	/// </summary>
	public class GridDefinition
	{
		private readonly List<GridColumn> columns = new List<GridColumn>();

		public List<GridColumn> Columns
		{
			get { return columns; }
		}
	}
}
