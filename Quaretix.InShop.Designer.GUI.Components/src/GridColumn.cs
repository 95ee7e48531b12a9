namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Definice jednoho sloupce AVDataGrid: jmeno vlastnosti zobrazovanych objektu, poradi,
	/// viditelnost, sirka a popis hlavicky (cislo textu nebo parametr/pojmenovana hodnota
	/// podle TypeSpec a PropertyUID).
	/// </summary>
	public class GridColumn
	{
		public GridColumn()
		{
			Visible = true;
			Width = 100;
		}

		public GridColumn(string name, int displayIndex)
			: this()
		{
			Name = name;
			DisplayIndex = displayIndex;
		}

		/// <summary>
		/// Jmeno zobrazovane vlastnosti (a sloupce).
		/// </summary>
		public string Name { get; set; }

		private string propertyFullName;

		/// <summary>
		/// Cesta k zobrazovane hodnote polozky ("Currency.Code"); neni-li zadana, je to Name.
		/// </summary>
		public string PropertyFullName
		{
			get { return string.IsNullOrEmpty(propertyFullName) ? Name : propertyFullName; }
			set { propertyFullName = value; }
		}

		/// <summary>
		/// Cislo textu hlavicky v LanguageManager; 0 = neni.
		/// </summary>
		public int NameTextID { get; set; }

		/// <summary>
		/// Zvlastni druh sloupce ("paramvalue", "namedvalue"), jinak null.
		/// </summary>
		public string TypeSpec { get; set; }

		/// <summary>
		/// Identifikator parametru nebo pojmenovane hodnoty pro TypeSpec.
		/// </summary>
		public string PropertyUID { get; set; }

		/// <summary>
		/// Typ hodnoty sloupce s parametrem (podle nej se nabizeji typy parametru), jinak null.
		/// </summary>
		public System.Type PropertyType { get; set; }

		public int DisplayIndex { get; set; }
		public bool Visible { get; set; }
		public int Width { get; set; }
	}
}
