/*
 * Reads the rows of an exchange object from the shop database and writes them to an XML or CSV
 * file, optionally running an XSL template over the XML. Read builds one parameterised SELECT from
 * the object's column expressions and can narrow it by a change date and by selected key values.
 * Write then formats every cell through FormatValue, so both file types share one text form. The
 * time of each object's last export is kept in SVR_Garbage under LastExportKey plus the object
 * name. MarkExported stores that time and Read consults it in change mode, so the change window
 * only moves when MarkExported is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Export objektu vymeny z databaze obchodu do souboru: XML (koren i zaznamy nesou jmeno objektu,
	/// koren ma atribut Mode, zaznam ma atribut za kazdou vlastnost s hodnotou) nebo CSV (sloupce podle
	/// vlastnosti, oddelovace TxtExportAttrs). Ma-li objekt v konfiguraci Transformation, vznikne z XML
	/// jeste vystup sablony TransformationFile (soubor TransformationSchema, jinak jmeno.txt).
	/// Rezim zmen vybere jen zaznamy zmenene od posledniho exportu objektu (vlastnost DateChanged).
	/// </summary>
	public class StoreExporter
	{
		private readonly DBEngine _DB;
		/// <summary>
		/// Folder that Write combines with the object's TransformationFile to locate the XSL
		/// template.
		/// </summary>
		private readonly string _TemplateDir;

		public StoreExporter(DBEngine db, string templateDir)
		{
			_DB = db;
			_TemplateDir = templateDir;
		}

		/// <summary>
		/// Prefix of the SVR_Garbage key; for an object named Product the key is
		/// EXCHANGE_LAST_EXPORT_Product.
		/// </summary>
		public const string LastExportKey = "EXCHANGE_LAST_EXPORT_";

		/// <summary>
		/// Vlastnost s datem posledni zmeny zaznamu, podle niz se vybiraji zmeny.
		/// </summary>
		private static MappedColumn ChangeColumn(ExchangeObject obj)
		{
			// The match ignores case and yields null when the object has no such property; Read
			// then never filters by date.
			return obj.BusinessObject.MappedColumns.Find(c => string.Equals(c.Property, "DateChanged", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Zaznamy objektu z databaze (sloupce objektu), v rezimu zmen jen zmenene, se SelectedUIDs jen vybrane.
		/// </summary>
		public DataTable Read(ExchangeObject obj, bool onlyChanges, DateTime from, string[] selectedUIDs)
		{
			// Columns are selected in obj.Columns order, and WriteXml and WriteCsv read row[i] by
			// that same index, so the two orders must stay aligned.
			StringBuilder sql = new StringBuilder("SELECT ");
			for (int i = 0; i < obj.Columns.Count; i++)
				sql.Append(i == 0 ? "" : ", ").Append(obj.Columns[i].SqlExpression);
			sql.Append(" FROM ").Append(obj.SqlFrom);
			List<SqlParameter> parameters = new List<SqlParameter>();
			List<string> where = new List<string>();
			MappedColumn changed = ChangeColumn(obj);
			// Date filtering happens in change mode or when an explicit from is given;
			// DateTime.MinValue means no lower bound.
			if (changed != null && (onlyChanges || from > DateTime.MinValue))
			{
				DateTime since = from;
				if (onlyChanges)
				{
					string last = Convert.ToString(_DB.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM SVR_Garbage WHERE strKey = @strKey", new SqlParameter("@strKey", LastExportKey + obj.Name)));
					DateTime lastExport;
					// The later of from and the stored export time wins; a missing or unparsable
					// stored value leaves from unchanged. MarkExported stores the time in "s"
					// format, which parses here with InvariantCulture.
					if (DateTime.TryParse(last, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastExport) && lastExport > since)
						since = lastExport;
				}
				// In change mode with no earlier export and no from, since stays MinValue and
				// every row is exported.
				if (since > DateTime.MinValue)
				{
					where.Add("t.[" + changed.Name + "] >= @since");
					parameters.Add(new SqlParameter("@since", since));
				}
			}
			// Selection only works with a single key; with a composite key, selectedUIDs is
			// ignored and all rows are read. Each value gets its own parameter (@uid0, @uid1, …).
			if (selectedUIDs != null && selectedUIDs.Length > 0 && obj.Keys.Count == 1)
			{
				List<string> names = new List<string>();
				for (int i = 0; i < selectedUIDs.Length; i++)
				{
					names.Add("@uid" + i);
					parameters.Add(new SqlParameter("@uid" + i, selectedUIDs[i]));
				}
				where.Add(obj.Keys[0].SqlExpression + " IN (" + string.Join(", ", names.ToArray()) + ")");
			}
			if (where.Count > 0)
				sql.Append(" WHERE ").Append(string.Join(" AND ", where.ToArray()));
			// Ordering by identity keeps row order stable between exports.
			if (obj.Identity != null)
				sql.Append(" ORDER BY t.[").Append(obj.Identity.Name).Append(']');
			return _DB.ExecuteDataset(CommandType.Text, sql.ToString(), parameters.ToArray()).Tables[0];
		}

		/// <summary>
		/// Zapamatuje cas exportu objektu (pro pristi export zmen).
		/// </summary>
		public void MarkExported(ExchangeObject obj, DateTime time)
		{
			SqlParameter key = new SqlParameter("@strKey", LastExportKey + obj.Name);
			// The "s" format gives text such as yyyy-MM-ddTHH:mm:ss, independent of culture.
			SqlParameter value = new SqlParameter("@strValue", time.ToString("s", CultureInfo.InvariantCulture));
			// This is an upsert: UPDATE first, and INSERT only when no row was affected. The
			// INSERT builds fresh parameter objects instead of reusing key and value, because an
			// SqlParameter already held by one command's collection cannot be added to another.
			if (_DB.ExecuteNonQuery(CommandType.Text, "UPDATE SVR_Garbage SET strValue = @strValue WHERE strKey = @strKey", key, value) == 0)
				_DB.ExecuteNonQuery(CommandType.Text, "INSERT INTO SVR_Garbage (strKey, strValue) VALUES (@strKey, @strValue)", new SqlParameter("@strKey", key.Value), new SqlParameter("@strValue", value.Value));
		}

		/// <summary>
		/// Hodnota sloupce tak, jak se zapise do souboru; null pro prazdnou hodnotu.
		/// </summary>
		public static string FormatValue(object value)
		{
			// A null result makes WriteXml omit the attribute and WriteCsv write an empty field.
			if (value == null || value is DBNull)
				return null;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is byte[])
				return Convert.ToBase64String((byte[])value);
			// Invariant culture keeps '.' as the decimal separator.
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Zapise zaznamy objektu do adresare; vraci cesty vytvorenych souboru.
		/// </summary>
		public List<string> Write(ExchangeObject obj, DataTable rows, string destDir, EnumExchangeFile fileType, string mode, TxtExportAttrs txt)
		{
			List<string> files = new List<string>();
			if (!Directory.Exists(destDir))
				Directory.CreateDirectory(destDir);
			// CSV yields exactly one file; the transformation only ever runs on XML output.
			if (fileType == EnumExchangeFile.CSV)
			{
				string csv = Path.Combine(destDir, obj.FileName + ".csv");
				WriteCsv(obj, rows, csv, txt);
				files.Add(csv);
				return files;
			}
			string xml = Path.Combine(destDir, obj.FileName + ".xml");
			WriteXml(obj, rows, xml, mode);
			files.Add(xml);
			if (obj.Config.Transformation && !string.IsNullOrEmpty(obj.Config.TransformationFile))
			{
				// The output lands in destDir, named by TransformationSchema or else FileName.txt.
				string output = Path.Combine(destDir, string.IsNullOrEmpty(obj.Config.TransformationSchema) ? obj.FileName + ".txt" : obj.Config.TransformationSchema);
				// By this point WriteXml's using block has closed the XML file, so the template
				// can read it.
				XslTransformation.Transform(xml, Path.Combine(_TemplateDir, obj.Config.TransformationFile), output);
				files.Add(output);
			}
			return files;
		}

		private static void WriteXml(ExchangeObject obj, DataTable rows, string fileName, string mode)
		{
			// UTF-8 without a byte order mark.
			XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				// The root and the record elements both carry obj.Name; the importer's ReadNodes
				// selects children by that name.
				writer.WriteStartElement(obj.Name);
				writer.WriteAttributeString("Mode", mode);
				foreach (DataRow row in rows.Rows)
				{
					writer.WriteStartElement(obj.Name);
					for (int i = 0; i < obj.Columns.Count; i++)
					{
						string value = FormatValue(row[i]);
						if (value != null)
							writer.WriteAttributeString(obj.Columns[i].Property, value);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		private static void WriteCsv(ExchangeObject obj, DataTable rows, string fileName, TxtExportAttrs txt)
		{
			using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
			{
				if (txt.ColumnLabelsEnabled)
				{
					List<string> labels = new List<string>();
					foreach (ExchangeProperty column in obj.Columns)
						labels.Add(Quote(column.Property, txt));
					writer.WriteLine(string.Join(txt.ColumnSeparator, labels.ToArray()));
				}
				foreach (DataRow row in rows.Rows)
				{
					List<string> values = new List<string>();
					for (int i = 0; i < obj.Columns.Count; i++)
						values.Add(Quote(FormatValue(row[i]) ?? string.Empty, txt));
					writer.WriteLine(string.Join(txt.ColumnSeparator, values.ToArray()));
				}
			}
		}

		private static string Quote(string value, TxtExportAttrs txt)
		{
			if (string.IsNullOrEmpty(txt.IdiomSeparator))
				return value;
			// Wraps the value and doubles inner occurrences; with the quote " the value a"b
			// becomes "a""b". An empty IdiomSeparator returns the value unchanged.
			return txt.IdiomSeparator + value.Replace(txt.IdiomSeparator, txt.IdiomSeparator + txt.IdiomSeparator) + txt.IdiomSeparator;
		}
	}
}
