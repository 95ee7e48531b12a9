using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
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

		public bool InsertDisabled;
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
			mode = document.DocumentElement.GetAttribute("Mode");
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
			record.Identity = node.Attributes["UniqueID"] != null ? node.Attributes["UniqueID"].Value : node.OuterXml.Length > 120 ? node.OuterXml.Substring(0, 120) : node.OuterXml;
			return record;
		}

		/// <summary>
		/// Zaznamy CSV souboru podle prvku schematu importu.
		/// </summary>
		public List<ImportRecord> ReadCsv(ExchangeObject obj, XmlElement schemaItem, string inputDir)
		{
			string fileName = Path.Combine(inputDir, schemaItem.GetAttribute("File"));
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
						if (property == null)
							continue;
						string column = property.GetAttribute("Column");
						int index;
						string value = int.TryParse(column, out index) ? csv[index] : csv[column];
						string conversion = property.GetAttribute("Conversion");
						if (!string.IsNullOrEmpty(conversion))
						{
							bool ignored;
							object converted = Convert(conversion, column, property.Name, value, out ignored);
							if (ignored)
								continue;
							value = converted == null ? null : System.Convert.ToString(converted, CultureInfo.InvariantCulture);
						}
						record[property.Name] = value;
					}
					records.Add(record);
				}
			}
			return records;
		}

		private static Encoding DetectEncoding(string name)
		{
			return string.IsNullOrEmpty(name) ? Encoding.UTF8 : Encoding.GetEncoding(name);
		}

		/// <summary>
		/// Prevod hodnoty metodou tridy prevodu (TxtTransformType), jak ji jmenuje schema.
		/// </summary>
		private object Convert(string method, string sourceField, string targetField, string value, out bool ignored)
		{
			if (_ConversionType == null)
			{
				Assembly assembly = Assembly.Load(TxtTransformAssembly);
				_ConversionType = assembly.GetType(TxtTransformType, true);
			}
			MethodInfo info = _ConversionType.GetMethod(method, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (info == null)
				throw new UserMessageException(string.Format("Prevod {0} neni ve tride {1}.", method, TxtTransformType));
			object[] args = new object[] { sourceField, targetField, value, typeof(string), false };
			object result = info.Invoke(null, args);
			ignored = (bool)args[4];
			return result;
		}
		#endregion

		#region Zapis do databaze
		private readonly Dictionary<string, DataColumnCollection> _ColumnTypes = new Dictionary<string, DataColumnCollection>(StringComparer.OrdinalIgnoreCase);

		private DataColumnCollection ColumnTypes(ExchangeObject obj)
		{
			DataColumnCollection columns;
			if (!_ColumnTypes.TryGetValue(obj.Table, out columns))
			{
				columns = _DB.ExecuteDataset(CommandType.Text, "SELECT * FROM [" + obj.Table + "] WHERE 1 = 0").Tables[0].Columns;
				_ColumnTypes[obj.Table] = columns;
			}
			return columns;
		}

		/// <summary>
		/// Textova hodnota ze souboru prevedena na typ sloupce tabulky.
		/// </summary>
		private object ToColumnValue(ExchangeObject obj, MappedColumn column, string value)
		{
			if (value == null)
				return DBNull.Value;
			DataColumnCollection columns = ColumnTypes(obj);
			Type type = columns.Contains(column.Name) ? columns[column.Name].DataType : typeof(string);
			if (type == typeof(string))
				return value;
			if (value.Trim().Length == 0)
				return DBNull.Value;
			if (type == typeof(bool))
			{
				string v = value.Trim().ToLowerInvariant();
				return v == "1" || v == "true" || v == "ano";
			}
			if (type == typeof(DateTime))
				return DateTime.Parse(value, CultureInfo.InvariantCulture);
			if (type == typeof(Guid))
				return new Guid(value);
			if (type == typeof(byte[]))
				return System.Convert.FromBase64String(value);
			return System.Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
		}

		private object LookupValue(ExchangeObject.ExchangeLookup lookup, string value)
		{
			MappedColumn identity = lookup.Object.GetIdentity();
			object id = _DB.ExecuteScalar("", CommandType.Text, "SELECT [" + identity.Name + "] FROM [" + lookup.Object.SqlTable + "] WHERE [" + lookup.Property.Name + "] = @value", new SqlParameter("@value", value));
			if (id == null || id is DBNull)
				throw new UserMessageException(string.Format("Zaznam {0} s {1} = {2} neexistuje.", lookup.Object.Name, lookup.Property.Property, value));
			return id;
		}

		/// <summary>
		/// Hodnoty sloupcu zaznamu (jen vlastnosti, ktere zaznam ma).
		/// </summary>
		private Dictionary<MappedColumn, object> Values(ExchangeObject obj, ImportRecord record)
		{
			Dictionary<MappedColumn, object> values = new Dictionary<MappedColumn, object>();
			foreach (MappedColumn column in obj.Columns)
			{
				ExchangeObject.ExchangeLookup lookup;
				string value;
				if (obj.Lookups.TryGetValue(column.Property, out lookup))
				{
					if (record.TryGetValue(lookup.Source, out value) && !string.IsNullOrEmpty(value))
						values[column] = LookupValue(lookup, value);
				}
				else if (record.TryGetValue(column.Property, out value))
					values[column] = ToColumnValue(obj, column, value);
			}
			return values;
		}

		private string KeyWhere(ExchangeObject obj, Dictionary<MappedColumn, object> values, List<SqlParameter> parameters)
		{
			List<string> where = new List<string>();
			foreach (MappedColumn key in obj.Keys)
			{
				object value;
				if (!values.TryGetValue(key, out value) || value is DBNull)
					throw new UserMessageException(string.Format("Zaznam {0} nema klic {1}.", obj.Name, key.Property));
				where.Add("[" + key.Name + "] = @k" + where.Count);
				parameters.Add(new SqlParameter("@k" + (where.Count - 1), value));
			}
			return string.Join(" AND ", where.ToArray());
		}

		/// <summary>
		/// Importuje zaznamy objektu; mode None = podle priznaku zaznamu (vlozit/opravit/smazat).
		/// </summary>
		public ImportResult Import(ExchangeObject obj, List<ImportRecord> records, EnumImportMode mode, Action<int> progress, Func<bool> cancelled)
		{
			ImportResult result = new ImportResult();
			MappedColumn identity = obj.Identity;
			List<object> seen = new List<object>();
			foreach (ImportRecord record in records)
			{
				if (cancelled())
					throw new OperationCanceledException();
				result.Count++;
				try
				{
					Dictionary<MappedColumn, object> values = Values(obj, record);
					List<SqlParameter> keyParameters = new List<SqlParameter>();
					string where = KeyWhere(obj, values, keyParameters);
					object id = identity == null ? null : _DB.ExecuteScalar("", CommandType.Text, "SELECT [" + identity.Name + "] FROM [" + obj.Table + "] WHERE " + where, keyParameters.ToArray());
					bool exists = identity == null ? System.Convert.ToInt32(_DB.ExecuteScalar("", CommandType.Text, "SELECT COUNT(*) FROM [" + obj.Table + "] WHERE " + where, Clone(keyParameters))) > 0 : id != null && !(id is DBNull);
					if (mode == EnumImportMode.Delete || (mode != EnumImportMode.Replace && record.Deleted))
					{
						if (exists)
						{
							_DB.ExecuteNonQuery(CommandType.Text, "DELETE FROM [" + obj.Table + "] WHERE " + where, Clone(keyParameters));
							result.Deleted++;
						}
					}
					else if (exists)
					{
						result.CountForUpdate++;
						Update(obj, values, where, keyParameters);
						result.SuccessUpdated++;
						seen.Add(id);
					}
					else if (!InsertDisabled)
					{
						result.CountForInsert++;
						seen.Add(Insert(obj, values));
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
				if (progress != null)
					progress(result.Count);
			}
			if (mode == EnumImportMode.Replace && identity != null)
			{
				DataTable all = _DB.ExecuteDataset(CommandType.Text, "SELECT [" + identity.Name + "] FROM [" + obj.Table + "]").Tables[0];
				foreach (DataRow row in all.Rows)
					if (!seen.Exists(s => s != null && System.Convert.ToString(s, CultureInfo.InvariantCulture) == System.Convert.ToString(row[0], CultureInfo.InvariantCulture)))
					{
						_DB.ExecuteNonQuery(CommandType.Text, "DELETE FROM [" + obj.Table + "] WHERE [" + identity.Name + "] = @id", new SqlParameter("@id", row[0]));
						result.Deleted++;
					}
			}
			return result;
		}

		private static SqlParameter[] Clone(List<SqlParameter> parameters)
		{
			List<SqlParameter> copy = new List<SqlParameter>();
			foreach (SqlParameter parameter in parameters)
				copy.Add(new SqlParameter(parameter.ParameterName, parameter.Value));
			return copy.ToArray();
		}

		private void Update(ExchangeObject obj, Dictionary<MappedColumn, object> values, string where, List<SqlParameter> keyParameters)
		{
			List<string> set = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>(Clone(keyParameters));
			foreach (KeyValuePair<MappedColumn, object> value in values)
			{
				if (!value.Key.UpdateEnabled || value.Key.IsIdentity || obj.Keys.Contains(value.Key))
					continue;
				set.Add("[" + value.Key.Name + "] = @v" + set.Count);
				parameters.Add(new SqlParameter("@v" + (set.Count - 1), value.Value));
			}
			if (set.Count > 0)
				_DB.ExecuteNonQuery(CommandType.Text, "UPDATE [" + obj.Table + "] SET " + string.Join(", ", set.ToArray()) + " WHERE " + where, parameters.ToArray());
		}

		private object Insert(ExchangeObject obj, Dictionary<MappedColumn, object> values)
		{
			List<string> columns = new List<string>();
			List<string> names = new List<string>();
			List<SqlParameter> parameters = new List<SqlParameter>();
			foreach (KeyValuePair<MappedColumn, object> value in values)
			{
				if (value.Key.IsIdentity || !value.Key.InsertEnabled)
					continue;
				columns.Add("[" + value.Key.Name + "]");
				names.Add("@v" + names.Count);
				parameters.Add(new SqlParameter(names[names.Count - 1], value.Value));
			}
			string sql = "INSERT INTO [" + obj.Table + "] (" + string.Join(", ", columns.ToArray()) + ") VALUES (" + string.Join(", ", names.ToArray()) + ")";
			if (obj.Identity != null && obj.Identity.IsIdentity)
				return _DB.ExecuteScalar("", CommandType.Text, sql + "; SELECT SCOPE_IDENTITY()", parameters.ToArray());
			_DB.ExecuteNonQuery(CommandType.Text, sql, parameters.ToArray());
			return null;
		}
		#endregion
	}
}
