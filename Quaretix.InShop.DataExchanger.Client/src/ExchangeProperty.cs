using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Vlastnost objektu vymeny: sloupec tabulky business objektu, nebo udaj jeho zaznamu ISObject
	/// (UniqueID, TextID, ExternalID) ci nazev v jazyce (Name, tabulka ISObjectLanguageAttrs), ma-li objekt
	/// sloupec IDISObject, nebo udaj kontaktni adresy jeho subjektu (FirstName, Surname, ...), ma-li sloupec IDSubject.
	/// </summary>
	public class ExchangeProperty
	{
		public enum EnumSource { Table, ISObject, LanguageName, ContactAddress }

		public string Property;
		public EnumSource Source;
		/// <summary>sloupec tabulky objektu (Table) nebo adresy (ContactAddress), jinak null</summary>
		public MappedColumn Column;
		/// <summary>sloupec tabulky ISObject (ISObject)</summary>
		public string ISObjectColumn;

		public ExchangeProperty(MappedColumn column)
		{
			Property = column.Property;
			Source = EnumSource.Table;
			Column = column;
		}

		public ExchangeProperty(MappedColumn column, EnumSource source)
			: this(column)
		{
			Source = source;
		}

		public ExchangeProperty(string property, EnumSource source, string isObjectColumn)
		{
			Property = property;
			Source = source;
			ISObjectColumn = isObjectColumn;
		}

		/// <summary>
		/// Vyraz SQL vlastnosti v dotazu nad tabulkou objektu (alias t, ISObject o, nazvy la).
		/// </summary>
		public string SqlExpression
		{
			get
			{
				switch (Source)
				{
					case EnumSource.ISObject: return "o.[" + ISObjectColumn + "]";
					case EnumSource.LanguageName: return "la.[strName]";
					default: return "t.[" + Column.Name + "]";
				}
			}
		}

		public bool UpdateEnabled
		{
			get { return Source != EnumSource.Table || (Column.UpdateEnabled && !Column.IsIdentity); }
		}
	}
}
