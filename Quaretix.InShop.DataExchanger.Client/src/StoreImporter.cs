/*
 * Loads exchange records from XML, CSV or caller-built lists into shop database rows. The Read
 * methods turn a source into ImportRecord lists of property-name to text pairs. Import then, for
 * each record, resolves typed values through Values, finds the existing row with KeyWhere, and
 * deletes, updates or inserts it. Update and Insert also maintain the linked ISObject row, its
 * first-language name and the subject's contact address. An error in one record is collected in
 * ImportResult while the loop continues, and only the cancellation callback stops it. Column type
 * metadata and the conversion type are cached on the instance across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Import zaznamu objektu vymeny do databaze obchodu. Zaznam se hleda podle klicu objektu: existujici
	/// se opravi (sloupce s updateenabled), novy se vlozi (ne pri InsertDisabled), zaznam s priznakem
	/// Deleted se smaze. EnumImportMode.Delete maze vsechny zaznamy souboru, Replace po importu smaze
	/// zaznamy tabulky, ktere v souboru nebyly. Chyba zaznamu se zapise a import pokracuje.
	/// Zdrojem jsou soubory XML (zaznamy = prvky se jmenem objektu pod korenem), CSV podle schematu
	/// importu (File, Separator, Quote, Header; vlastnost Column=jmeno nebo poradi sloupce, Conversion=
	/// metoda tridy TxtTransformType ze sestaveni TxtTransformAssembly) nebo ctecka datoveho konektoru.
	/// </summary>
	public class StoreImporter
	{
		private readonly DBEngine _DB;

		/// <summary>
		/// When set, records with no matching row are skipped silently; they count in Count only.
		/// </summary>
		public bool InsertDisabled;
		/// <summary>
		/// Together with TxtTransformType, this names where Conversion methods live. It is read
		/// only on the first conversion, because the loaded type is cached in _ConversionType
		/// afterwards.
		/// </summary>
		public string TxtTransformAssembly;
		public string TxtTransformType;

		private Type _ConversionType;

		public StoreImporter(DBEngine db)
		{
			_DB = db;
		}

		#region Zdroje zaznamu
		/// <summary>
		/// Zaznamy XML souboru a rezim jeho korene (atribut Mode).
		/// </summary>
		public static List<ImportRecord> ReadXml(ExchangeObject obj, string fileName, out string mode)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			// GetAttribute returns an empty string when the root has no Mode.
			mode = document.DocumentElement.GetAttribute("Mode");
			// Only direct children of the root are considered.
			return ReadNodes(obj, document.DocumentElement.ChildNodes);
		}

		public static List<ImportRecord> ReadNodes(ExchangeObject obj, XmlNodeList nodes)
		{
			List<ImportRecord> records = new List<ImportRecord>();
			foreach (XmlNode node in nodes)
				if (node.NodeType == XmlNodeType.Element && string.Equals(node.Name, obj.Name, StringComparison.OrdinalIgnoreCase))
					records.Add(ReadNode(node));
			return records;
		}

		public static ImportRecord ReadNode(XmlNode node)
		{
			ImportRecord record = new ImportRecord();
			foreach (XmlAttribute attribute in node.Attributes)
				record[attribute.Name] = attribute.Value;
			// Identity only labels errors: the UniqueID attribute if present, otherwise the first
			// 120 characters of the element's markup.
			record.Identity = node.Attributes["UniqueID"] != null ? node.Attributes["UniqueID"].Value : node.OuterXml.Length > 120 ? node.OuterXml.Substring(0, 120) : node.OuterXml;
			return record;
		}

		/// <summary>
		/// Zaznamy CSV souboru podle prvku schematu importu.
		/// </summary>
		public List<ImportRecord> ReadCsv(ExchangeObject obj, XmlElement schemaItem, string inputDir)
		{
			string fileName = Path.Combine(inputDir, schemaItem.GetAttribute("File"));
			// Defaults are separator ';' and quote '"'. The header row is assumed unless Header is
			// exactly "0".
			string separator = schemaItem.HasAttribute("Separator") ? schemaItem.GetAttribute("Separator") : ";";
			string quote = schemaItem.HasAttribute("Quote") ? schemaItem.GetAttribute("Quote") : "\"";
			bool header = schemaItem.GetAttribute("Header") != "0";
			List<ImportRecord> records = new List<ImportRecord>();
			using (StreamReader reader = new StreamReader(fileName, DetectEncoding(schemaItem.GetAttribute("Encoding"))))
			using (CsvReader csv = new CsvReader(reader, header, separator == "\\t" ? '\t' : separator[0], string.IsNullOrEmpty(quote) ? '\0' : quote[0], QuoteHandlingMethod.Relaxed, string.IsNullOrEmpty(quote) ? '\0' : quote[0], '\0', true))
			{
				int line = header ? 1 : 0;
				while (csv.ReadNextRecord())
				{
					line++;
					ImportRecord record = new ImportRecord();
					record.Identity = Path.GetFileName(fileName) + ":" + line;
					foreach (XmlNode child in schemaItem.ChildNodes)
					{
						XmlElement property = child as XmlElement;
						// vlastnost bez sloupce (jen DefaultValue) soubor nema
						if (property == null || !property.HasAttribute("Column"))
							continue;
						string column = property.GetAttribute("Column");
						int index;
						// A numeric Column is a field index (e.g. "0" for the first field). Any
						// other Column is a header name, which needs Header enabled.
						string value = int.TryParse(column, out index) ? csv[index] : csv[column];
						string conversion = property.GetAttribute("Conversion");
						if (!string.IsNullOrEmpty(conversion))
						{
							bool ignored;
							object converted = Convert(conversion, column, property.Name, value, out ignored);
							// An ignored conversion leaves the property out of the record, so
							// Values falls back to Defaults for it.
							if (ignored)
								continue;
							// The result goes back to invariant text because ToColumnValue parses
							// text later.
							value = converted == null ? null : System.Convert.ToString(converted, CultureInfo.InvariantCulture);
						}
						// Record keys are the schema element names, which must match the exchange
						// property names.
						record[property.Name] = value;
					}
					records.Add(record);
				}
			}
			return records;
		}

		private static Encoding DetectEncoding(string name)
		{
			// An unknown encoding name makes Encoding.GetEncoding throw before any record is read.
			return string.IsNullOrEmpty(name) ? Encoding.UTF8 : Encoding.GetEncoding(name);
		}

		/// <summary>
		/// Prevod hodnoty metodou tridy prevodu (TxtTransformType), jak ji jmenuje schema.
		/// </summary>
		private object Convert(string method, string sourceField, string targetField, string value, out bool ignored)
		{
			if (_ConversionType == null)
			{
				// Assembly.Load takes an assembly name; passing true to GetType makes an unknown
				// type name throw here.
				Assembly assembly = Assembly.Load(TxtTransformAssembly);
				_ConversionType = assembly.GetType(TxtTransformType, true);
			}
			MethodInfo info = _ConversionType.GetMethod(method, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (info == null)
				throw new UserMessageException(string.Format("Prevod {0} neni ve tride {1}.", method, TxtTransformType));
			// The method is called as (sourceField, targetField, value, typeof(string), flag).
			// Reflection writes by-ref arguments back into args, which is why args[4] is read
			// after Invoke.
			object[] args = new object[] { sourceField, targetField, value, typeof(string), false };
			object result = info.Invoke(null, args);
			ignored = (bool)args[4];
			return result;
		}
		#endregion

		#region Zapis do databaze
		/// <summary>
		/// Keyed by table name ignoring case, so each table's schema is queried once per importer.
		/// </summary>
		private readonly Dictionary<string, DataColumnCollection> _ColumnTypes = new Dictionary<string, DataColumnCollection>(StringComparer.OrdinalIgnoreCase);

		private DataColumnCollection ColumnTypes(string table)
		{
			DataColumnCollection columns;
			if (!_ColumnTypes.TryGetValue(table, out columns))
			{
				// WHERE 1 = 0 returns only the column schema, with no rows.
				columns = _DB.ExecuteDataset(CommandType.Text, "SELECT * FROM [" + table + "] WHERE 1 = 0").Tables[0].Columns;
				_ColumnTypes[table] = columns;
			}
			return columns;
		}

		/// <summary>
		/// Textova hodnota ze souboru prevedena na typ sloupce tabulky.
		/// </summary>
		private object ToColumnValue(string table, string column, string value)
		{
			if (value == null)
				return DBNull.Value;
			DataColumnCollection columns = ColumnTypes(table);
			// Columns missing from the table are treated as strings and passed through unchanged.
			Type type = columns.Contains(column) ? columns[column].DataType : typeof(string);
			if (type == typeof(string))
				return value;
			// Blank text for a non-string column becomes NULL instead of failing to parse.
			if (value.Trim().Length == 0)
				return DBNull.Value;
			if (type == typeof(bool))
			{
				string v = value.Trim().ToLowerInvariant();
				// Only "1", "true" and "ano" (case-insensitive) count as true; for example "yes"
				// gives false.
				return v == "1" || v == "true" || v == "ano";
			}
			if (type == typeof(DateTime))
				return DateTime.Parse(value, CultureInfo.InvariantCulture);
			if (type == typeof(Guid))
				return new Guid(value);
			if (type == typeof(byte[]))
				return System.Convert.FromBase64String(value);
			// Other types are trimmed first, so " 12 " becomes int 12. Parse failures throw and
			// Import records them against the record.
			return System.Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
		}

		private object PropertyValue(ExchangeObject obj, ExchangeProperty property, string value)
		{
			// The source decides which table's column type governs the conversion; language names
			// stay plain text.
			switch (property.Source)
			{
				case ExchangeProperty.EnumSource.ISObject: return ToColumnValue("ISObject", property.ISObjectColumn, value);
				case ExchangeProperty.EnumSource.LanguageName: return value == null ? (object)DBNull.Value : value;
				case ExchangeProperty.EnumSource.ContactAddress: return ToColumnValue(obj.ContactAddress.SqlTable, property.Column.Name, value);
				default: return ToColumnValue(obj.Table, property.Column.Name, value);
			}
		}

		private object LookupValue(ExchangeObject.ExchangeLookup lookup, string value)
		{
			MappedColumn identity = lookup.Object.GetIdentity();
			// Returns the identity of the referenced row whose lookup property equals the value;
			// no match throws and fails only this record.
			object id = _DB.ExecuteScalar("", CommandType.Text, "SELECT [" + identity.Name + "] FROM [" + lookup.Object.SqlTable + "] WHERE [" + lookup.Property.Name + "] = @value", new SqlParameter("@value", value));
			if (id == null || id is DBNull)
				throw new UserMessageException(string.Format("Zaznam {0} s {1} = {2} neexistuje.", lookup.Object.Name, lookup.Property.Property, value));
			return id;
		}

		/// <summary>
		/// Hodnoty vlastnosti zaznamu (jen vlastnosti, ktere zaznam ma).
		/// </summary>
		private Dictionary<ExchangeProperty, object> Values(ExchangeObject obj, ImportRecord record)
		{
			Dictionary<ExchangeProperty, object> values = new Dictionary<ExchangeProperty, object>();
			foreach (ExchangeProperty property in obj.Columns)
			{
				ExchangeObject.ExchangeLookup lookup;
				string value;
				if (obj.Lookups.TryGetValue(property.Property, out lookup))
				{
					// A lookup property reads the record field named lookup.Source, not its own
					// name. An empty value leaves the property out instead of setting NULL.
					if ((record.TryGetValue(lookup.Source, out value) || obj.Defaults.TryGetValue(property.Property, out value)) && !string.IsNullOrEmpty(value))
						values[property] = LookupValue(lookup, value);
				}
				else if (record.TryGetValue(property.Property, out value) || obj.Defaults.TryGetValue(property.Property, out value))
					values[property] = PropertyValue(obj, property, value);
			}
			return values;
		}

		private static string KeyWhere(ExchangeObject obj, Dictionary<ExchangeProperty, object> values, List<SqlParameter> parameters)
		{
			List<string> where = new List<string>();
			foreach (ExchangeProperty key in obj.Keys)
			{
				object value = null;
				foreach (KeyValuePair<ExchangeProperty, object> v in values)
					if (string.Equals(v.Key.Property, key.Property, StringComparison.OrdinalIgnoreCase))
						value = v.Value;
				// A missing or NULL key value fails the record, because the row cannot be located.
				if (value == null || value is DBNull)
					throw new UserMessageException(string.Format("Zaznam {0} nema klic {1}.", obj.Name, key.Property));
				where.Add(key.SqlExpression + " = @k" + where.Count);
				parameters.Add(new SqlParameter("@k" + (where.Count - 1), value));
			}
			return string.Join(" AND ", where.ToArray());
		}

		/// <summary>
		/// Importuje zaznamy objektu; mode InsertOrUpdateUnknow = podle priznaku zaznamu (vlozit/opravit/smazat).
		/// </summary>
		public ImportResult Import(ExchangeObject obj, List<ImportRecord> records, EnumImportMode mode, Action<int> progress, Func<bool> cancelled)
		{
			ImportResult result = new ImportResult();
			MappedColumn identity = obj.Identity;
			List<string> seen = new List<string>();
			foreach (ImportRecord record in records)
			{
				if (cancelled())
					throw new OperationCanceledException();
				result.Count++;
				try
				{
					Dictionary<ExchangeProperty, object> values = Values(obj, record);
					List<SqlParameter> keyParameters = new List<SqlParameter>();
					string where = KeyWhere(obj, values, keyParameters);
					// With an identity, this fetches that id; without one, it counts matching
					// rows. The key parameters are cloned because the same list is reused by later
					// commands.
					object id = _DB.ExecuteScalar("", CommandType.Text, "SELECT " + (identity == null ? "COUNT(*)" : "t.[" + identity.Name + "]") + " FROM " + obj.SqlFrom + " WHERE " + where, Clone(keyParameters));
					bool exists = identity == null ? System.Convert.ToInt32(id) > 0 : id != null && !(id is DBNull);
					// Delete mode removes every listed record, Replace ignores the Deleted flag,
					// and other modes honour it. A record marked for deletion but not found does
					// nothing and is not counted.
					if (mode == EnumImportMode.Delete || (mode != EnumImportMode.Replace && record.Deleted))
					{
						if (exists)
						{
							if (identity != null)
								_DB.ExecuteNonQuery(CommandType.Text, "DELETE FROM [" + obj.Table + "] WHERE [" + identity.Name + "] = @id", new SqlParameter("@id", id));
							else
								_DB.ExecuteNonQuery(CommandType.Text, "DELETE FROM [" + obj.Table + "] WHERE " + where.Replace("t.[", "["), Clone(keyParameters));
							result.Deleted++;
						}
					}
					else if (exists)
					{
						result.CountForUpdate++;
						Update(obj, values, id, where, keyParameters);
						result.SuccessUpdated++;
						// seen holds identities as invariant text for the Replace sweep below.
						seen.Add(System.Convert.ToString(id, CultureInfo.InvariantCulture));
					}
					else if (!InsertDisabled)
					{
						result.CountForInsert++;
						seen.Add(System.Convert.ToString(Insert(obj, values), CultureInfo.InvariantCulture));
						result.SuccessInserted++;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception e)
				{
					result.Errors.Add(new KeyValuePair<string, Exception>(record.Identity, e));
				}
				// Progress is reported after every record, including failed ones.
				if (progress != null)
					progress(result.Count);
			}
			// Replace deletes every table row whose identity was not updated or inserted by this
			// import; objects without an identity skip the sweep.
			if (mode == EnumImportMode.Replace && identity != null)
			{
				DataTable all = _DB.ExecuteDataset(CommandType.Text, "SELECT [" + identity.Name + "] FROM [" + obj.Table + "]").Tables[0];
				foreach (DataRow row in all.Rows)
					if (!seen.Contains(System.Convert.ToString(row[0], CultureInfo.InvariantCulture)))
					{
						_DB.ExecuteNonQuery(CommandType.Text, "DELETE FROM [" + obj.Table + "] WHERE [" + identity.Name + "] = @id", new SqlParameter("@id", row[0]));
						result.Deleted++;
					}
			}
			return result;
		}

		/// <summary>
		/// Builds new parameter objects from name and value so that each command gets its own
		/// instances.
		/// </summary>
		private static SqlParameter[] Clone(List<SqlParameter> parameters)
		{
			List<SqlParameter> copy = new List<SqlParameter>();
			foreach (SqlParameter parameter in parameters)
				copy.Add(new SqlParameter(parameter.ParameterName, parameter.Value));
			return copy.ToArray();
		}

		private void Update(ExchangeObject obj, Dictionary<ExchangeProperty, object> values, object id, string where, List<SqlParameter> keyParameters)
		{
			List<string> set = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>();
			foreach (KeyValuePair<ExchangeProperty, object> value in values)
			{
				// Only table columns that allow updates are set, and key properties are never
				// rewritten.
				if (value.Key.Source != ExchangeProperty.EnumSource.Table || !value.Key.UpdateEnabled || obj.Keys.Exists(k => k.Property == value.Key.Property))
					continue;
				set.Add("[" + value.Key.Column.Name + "] = @v" + set.Count);
				parameters.Add(new SqlParameter("@v" + (set.Count - 1), value.Value));
			}
			if (set.Count > 0)
			{
				if (obj.Identity != null)
				{
					parameters.Add(new SqlParameter("@id", id));
					_DB.ExecuteNonQuery(CommandType.Text, "UPDATE [" + obj.Table + "] SET " + string.Join(", ", set.ToArray()) + " WHERE [" + obj.Identity.Name + "] = @id", parameters.ToArray());
				}
				else
				{
					// Without an identity, the row is matched by the key condition, with the alias
					// stripped as for DELETE.
					parameters.AddRange(Clone(keyParameters));
					_DB.ExecuteNonQuery(CommandType.Text, "UPDATE [" + obj.Table + "] SET " + string.Join(", ", set.ToArray()) + " WHERE " + where.Replace("t.[", "["), parameters.ToArray());
				}
			}
			// ISObject data is written only when the row already links to an ISObject.
			if (obj.ISObjectColumn != null && obj.Identity != null)
			{
				object isObject = _DB.ExecuteScalar("", CommandType.Text, "SELECT [" + obj.ISObjectColumn.Name + "] FROM [" + obj.Table + "] WHERE [" + obj.Identity.Name + "] = @id", new SqlParameter("@id", id));
				if (isObject != null && !(isObject is DBNull))
					WriteISObject(obj, values, isObject);
			}
			if (obj.Identity != null)
				WriteContactAddress(obj, values, id);
		}

		/// <summary>
		/// Udaje kontaktni adresy subjektu zaznamu (objekt se subjektem, napr. ucet): nema-li zaznam subjekt nebo subjekt
		/// kontaktni adresu, vytvori se (adresa se svym ISObject, jako ji uklada business vrstva).
		/// </summary>
		private void WriteContactAddress(ExchangeObject obj, Dictionary<ExchangeProperty, object> values, object id)
		{
			List<string> set = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>();
			foreach (KeyValuePair<ExchangeProperty, object> value in values)
				if (value.Key.Source == ExchangeProperty.EnumSource.ContactAddress)
				{
					set.Add("[" + value.Key.Column.Name + "] = @v" + set.Count);
					parameters.Add(new SqlParameter("@v" + (set.Count - 1), value.Value));
				}
			if (set.Count == 0)
				return;
			string table = obj.ContactAddress.SqlTable, identity = obj.ContactAddress.GetIdentity().Name;
			object subject = _DB.ExecuteScalar("", CommandType.Text, "SELECT [" + obj.SubjectColumn.Name + "] FROM [" + obj.Table + "] WHERE [" + obj.Identity.Name + "] = @id", new SqlParameter("@id", id));
			bool noSubject = subject == null || subject is DBNull;
			object address = noSubject ? null : _DB.ExecuteScalar("", CommandType.Text, "SELECT intIDContactAddress FROM Subject WHERE intIDSubject = @subject", new SqlParameter("@subject", subject));
			if (address == null || address is DBNull)
			{
				// SCOPE_IDENTITY in the same batch returns the id created by that INSERT.
				object isObject = _DB.ExecuteScalar("", CommandType.Text, "INSERT INTO ISObject (intIDISObjectType) VALUES (NULL); SELECT SCOPE_IDENTITY()");
				address = _DB.ExecuteScalar("", CommandType.Text, "INSERT INTO [" + table + "] (intIDISObject) VALUES (@io); SELECT SCOPE_IDENTITY()", new SqlParameter("@io", isObject));
				if (noSubject)
				{
					subject = _DB.ExecuteScalar("", CommandType.Text, "INSERT INTO Subject (intIDContactAddress) VALUES (@address); SELECT SCOPE_IDENTITY()", new SqlParameter("@address", address));
					_DB.ExecuteNonQuery(CommandType.Text, "UPDATE [" + obj.Table + "] SET [" + obj.SubjectColumn.Name + "] = @subject WHERE [" + obj.Identity.Name + "] = @id", new SqlParameter("@subject", subject), new SqlParameter("@id", id));
				}
				else
					_DB.ExecuteNonQuery(CommandType.Text, "UPDATE Subject SET intIDContactAddress = @address WHERE intIDSubject = @subject", new SqlParameter("@address", address), new SqlParameter("@subject", subject));
			}
			parameters.Add(new SqlParameter("@address", address));
			_DB.ExecuteNonQuery(CommandType.Text, "UPDATE [" + table + "] SET " + string.Join(", ", set.ToArray()) + " WHERE [" + identity + "] = @address", parameters.ToArray());
		}

		/// <summary>
		/// Udaje zaznamu ISObject (UniqueID, TextID, ExternalID) a nazev v prvnim jazyce objektu.
		/// </summary>
		private void WriteISObject(ExchangeObject obj, Dictionary<ExchangeProperty, object> values, object isObject)
		{
			// ISObject-sourced values go into one UPDATE. A language name updates the row with the
			// lowest intIDLanguageAttrs, or inserts one for the lowest language id when the
			// ISObject has none.
			List<string> set = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>() { new SqlParameter("@io", isObject) };
			foreach (KeyValuePair<ExchangeProperty, object> value in values)
			{
				if (value.Key.Source == ExchangeProperty.EnumSource.ISObject)
				{
					set.Add("[" + value.Key.ISObjectColumn + "] = @v" + set.Count);
					parameters.Add(new SqlParameter("@v" + (set.Count - 1), value.Value));
				}
				else if (value.Key.Source == ExchangeProperty.EnumSource.LanguageName)
				{
					object attrs = _DB.ExecuteScalar("", CommandType.Text, "SELECT MIN(intIDLanguageAttrs) FROM ISObjectLanguageAttrs WHERE intIDISObject = @io", new SqlParameter("@io", isObject));
					if (attrs == null || attrs is DBNull)
						_DB.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObjectLanguageAttrs (intIDISObject, intIDLanguage, strName) VALUES (@io, (SELECT MIN(intIDLanguage) FROM [Language]), @name)", new SqlParameter("@io", isObject), new SqlParameter("@name", value.Value));
					else
						_DB.ExecuteNonQuery(CommandType.Text, "UPDATE ISObjectLanguageAttrs SET strName = @name WHERE intIDLanguageAttrs = @id", new SqlParameter("@name", value.Value), new SqlParameter("@id", attrs));
				}
			}
			if (set.Count > 0)
				_DB.ExecuteNonQuery(CommandType.Text, "UPDATE ISObject SET " + string.Join(", ", set.ToArray()) + " WHERE intIDISObject = @io", parameters.ToArray());
		}

		private object Insert(ExchangeObject obj, Dictionary<ExchangeProperty, object> values)
		{
			List<string> columns = new List<string>();
			List<string> names = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>();
			object isObject = null;
			if (obj.ISObjectColumn != null && !values.Keys.Any(k => k.Column == obj.ISObjectColumn))
			{
				isObject = _DB.ExecuteScalar("", CommandType.Text, "INSERT INTO ISObject (intIDISObjectType) VALUES (NULL); SELECT SCOPE_IDENTITY()");
				columns.Add("[" + obj.ISObjectColumn.Name + "]");
				names.Add("@io");
				parameters.Add(new SqlParameter("@io", isObject));
			}
			foreach (KeyValuePair<ExchangeProperty, object> value in values)
			{
				if (value.Key.Source != ExchangeProperty.EnumSource.Table || value.Key.Column.IsIdentity || !value.Key.Column.InsertEnabled)
					continue;
				columns.Add("[" + value.Key.Column.Name + "]");
				names.Add("@v" + names.Count);
				parameters.Add(new SqlParameter(names[names.Count - 1], value.Value));
			}
			string sql = "INSERT INTO [" + obj.Table + "] (" + string.Join(", ", columns.ToArray()) + ") VALUES (" + string.Join(", ", names.ToArray()) + ")";
			object id = null;
			if (obj.Identity != null && obj.Identity.IsIdentity)
				id = _DB.ExecuteScalar("", CommandType.Text, sql + "; SELECT SCOPE_IDENTITY()", parameters.ToArray());
			else
				_DB.ExecuteNonQuery(CommandType.Text, sql, parameters.ToArray());
			if (isObject != null)
				WriteISObject(obj, values, isObject);
			if (id != null)
				WriteContactAddress(obj, values, id);
			return id;
		}
		#endregion
	}
}
