namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Zapis textoveho (CSV) exportu: zahlavi se jmeny sloupcu, oddelovac sloupcu a znak, kterym se
	/// uzaviraji hodnoty (zdvojuje se, je-li v hodnote).
	/// </summary>
	public class TxtExportAttrs
	{
		public bool ColumnLabelsEnabled = true;
		public string ColumnSeparator = ";";
		public string IdiomSeparator = "\"";
	}
}
