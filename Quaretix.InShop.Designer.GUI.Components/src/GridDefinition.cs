using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozvrzeni sloupcu AVDataGrid. Mrizka s ID ma vychozi sloupce v databazi (DSG_GridColumns);
	/// poradi, viditelnost, sirku a parametr sloupce si kazdy ucet uklada pro kazdou variantu mrizky
	/// zvlast (DSG_GridColumnsToAccount).
	/// </summary>
	public class GridDefinition
	{
		private readonly List<GridColumn> columns = new List<GridColumn>();

		public List<GridColumn> Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// Cislo mrizky v databazi (DSG_Grids).
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Varianta rozvrzeni te same mrizky (napr. podle zobrazene skupiny), 0 = zakladni.
		/// </summary>
		public int GridVariation { get; set; }

		public DBEngine DBEngine { get; set; }

		/// <summary>
		/// Ucet, jehoz rozvrzeni se nacita a uklada.
		/// </summary>
		public int AccountID { get; set; }

		/// <summary>
		/// Cislo textu popisu mrizky v LanguageManager; 0 = neni. Nastavi ho RefreshColumns.
		/// </summary>
		public int DescriptionTextID { get; set; }

		/// <summary>
		/// Nacte sloupce mrizky ID s rozvrzenim uctu AccountID a varianty GridVariation (kde ucet zadne
		/// nema, plati vychozi), serazene podle poradi zobrazeni.
		/// </summary>
		public void RefreshColumns()
		{
			columns.Clear();
			DescriptionTextID = 0;
			using (SqlDataReader rd = DBEngine.ExecuteReader("DSG_Grids_Select", ID))
			{
				if (rd.Read() && rd["intDescriptionTextID"] != DBNull.Value)
					DescriptionTextID = Convert.ToInt32(rd["intDescriptionTextID"]);
			}
			using (SqlDataReader rd = DBEngine.ExecuteReader("DSG_GridColumns_SelectForAccount", ID, AccountID, GridVariation))
			{
				while (rd.Read())
				{
					GridColumn column = new GridColumn(Convert.ToString(rd["strName"]), Convert.ToInt32(rd["intDisplayIndex"]));
					column.NameTextID = rd["intNameTextID"] == DBNull.Value ? 0 : Convert.ToInt32(rd["intNameTextID"]);
					column.TypeSpec = rd["strTypeSpec"] == DBNull.Value ? null : Convert.ToString(rd["strTypeSpec"]);
					column.PropertyType = rd["strPropertyType"] == DBNull.Value ? null : Type.GetType(Convert.ToString(rd["strPropertyType"]));
					column.PropertyUID = rd["strPropertyUID"] == DBNull.Value ? null : Convert.ToString(rd["strPropertyUID"]);
					column.Visible = Convert.ToBoolean(rd["bitVisible"]);
					column.Width = Convert.ToInt32(rd["intWidth"]);
					columns.Add(column);
				}
			}
			columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
		}

		/// <summary>
		/// Ulozi rozvrzeni vsech sloupcu pro ucet AccountID a variantu GridVariation (predchozi se nahradi).
		/// </summary>
		public void SaveDefinition()
		{
			DBEngine.ExecuteSP("DSG_GridColumnsToAccount_Delete", ID, AccountID, GridVariation);
			foreach (GridColumn column in columns)
				DBEngine.ExecuteSP("DSG_GridColumnsToAccount_Insert", ID, AccountID, GridVariation, column.Name,
					column.DisplayIndex, column.Visible, column.Width, (object)column.PropertyUID ?? DBNull.Value);
		}
	}
}
