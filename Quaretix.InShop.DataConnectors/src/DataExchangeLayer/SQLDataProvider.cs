/*
 * Reads SQL Server data through a DBEngine into SQLObjectTable structures and hands such tables
 * back to the engine for saving. Queries can return only a table's schema, one row per call
 * through a reader the caller keeps open, the first column of all rows, or all rows as item rows.
 * Values are turned into strings: dates go through XmlFormatter, and byte arrays become Base64
 * text or, from the SizeByteDBArrayToTempFile threshold up, a temp file under TempFilePath whose
 * path is stored instead. An engine must be set through a constructor, SetDBEngine or DBEngine
 * before any query, because the methods use it without a null check.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    using System;
    using System.Collections.Generic;
    using Quaretix.InShop.Misc.XML.XPathFastReader;
    using System.Data.SqlClient;
    using System.Data;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.SharedUtils;
    using Quaretix.InShop.Misc.Xml;
    using Quaretix.InShop.DataConnectors.Configurations;
    using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
    using Column = Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects.Column;
    using System.IO;

    public class SQLDataProvider
    {
        private DBEngine _dbEngine; // zajišťuje veškerou komunikaci s databází
        /// <summary>
        /// Size in bytes from which binary column values are written to a temp file; int.MaxValue,
        /// the default, turns file output off, so every blob is Base64-encoded.
        /// </summary>
        private int _SizeByteDBArrayToTempFile = int.MaxValue;
        /// <summary>
        /// Folder for those temp files; when it is empty, a blob chosen for file output gets an
        /// error text as its value instead of a path.
        /// </summary>
        private string _TempFilePath = string.Empty;

        # region Properties

        public DBEngine DBEngine
        {
            get { return _dbEngine; }
            set { _dbEngine = value; }
        }
        public int SizeByteDBArrayToTempFile
        {
            get { return _SizeByteDBArrayToTempFile; }
            set { _SizeByteDBArrayToTempFile = value; }
        }
        public String TempFilePath
        {
            get { return _TempFilePath; }
            set { _TempFilePath = value; }
        }
        #endregion


        #region Constructor
        public SQLDataProvider() { }

        public SQLDataProvider(string connectionString)
        {
            _dbEngine = new DBEngine(connectionString);
        }
        #endregion

        public void SetDBEngine(string connectionString)
        {
            _dbEngine = new DBEngine(connectionString);
        }
        #region Create structure of ObjTable

        /// <summary>
        /// Vytvori strukturu ObjTable z tabulky databaze, aby podle ni bylo mozne vytvaret radky
        /// typu SQLObject
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public SQLObjectTable CreateObjTableOverTable(string tableName)
        {
            // Stays null, and is returned as null, when the query yields no fields.
            SQLObjectTable objTable = null;

            // SELECT * runs only to learn column names and CLR types; no row is read, and the name
            // is bracket-quoted first.
            string sql = string.Format("SELECT * FROM {0}", QuoteTableName(tableName));
            using (SqlDataReader reader = _dbEngine.ExecuteReader("", CommandType.Text, sql))
            {
                if (reader.FieldCount > 0)
                {
                    objTable = new SQLObjectTable();
                    objTable.TableName = tableName;

                    Column column;
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        column = new Column();
                        column.Name = reader.GetName(i);
                        column.Type = reader.GetFieldType(i);
                        objTable.Columns.Add(column);
                    }
                }
            }

            return objTable;
        }

        /// <summary>
        /// Bracket-quotes each dot-separated part of a name that may carry a schema. Each part is
        /// trimmed, an existing [..] wrapper is removed and its ]] unescaped, then every ] is
        /// doubled and the part is wrapped again, so quoting twice gives the same text. Examples:
        /// "dbo.Orders" becomes "[dbo].[Orders]", "[a]]b]" stays "[a]]b]", and "db..t" becomes
        /// "[db]..[t]". Null or empty input comes back unchanged.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return tableName;

            string[] parts = tableName.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length == 0)
                {
                    parts[i] = part;
                    continue;
                }
                if (part.Length > 1 && part.StartsWith("[") && part.EndsWith("]"))
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                parts[i] = "[" + part.Replace("]", "]]") + "]";
            }

            return string.Join(".", parts);
        }

        /// <summary>
        /// Vytvori strukturu ObjTable z prikazu select, podle ktereho vygeneruje objTable, kde jen
        /// jeden jediny Row (radek) je vystoupi. Ostatni Row jsou ignorovany. Ide o zmenšení ObjTable
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sqlParametrs"></param>
        /// <param name="sqlReader"></param>
        /// <returns></returns>
        public SQLObjectTable CreateObjTableOverOneRow(
           string command, SqlParameter[] sqlParametrs,
            ref SqlDataReader sqlReader)
        {
            // Returns an empty table when command is empty or no row is left. On the first call
            // pass a null reader: the command runs and the open reader is handed back through
            // sqlReader. Pass that reader again to get the next row, one row per call, and close
            // it at the end with ReleaseReader.
            SQLObjectTable objTable = new SQLObjectTable();
            if (string.IsNullOrEmpty(command))
                return objTable;

            if (sqlReader == null)
            {
                sqlReader = _dbEngine.ExecuteReaderTypedParams("",
                                    CommandType.Text, command, sqlParametrs);
            }
            if (sqlReader.Read())
            {
                Column column;
                for (int i = 0; i < sqlReader.FieldCount; i++)
                {
                    try
                    {
                        column = new Column();
                        column.Name = sqlReader.GetName(i);

                        // A database NULL is kept as a null ValueXML rather than as an empty
                        // string.
                        if (sqlReader.IsDBNull(i))
                            column.ValueXML = null;
                        else
                        {

                            Type ct = sqlReader.GetFieldType(i);
                            if (ct == typeof(byte[]))
                            {
                                // Blobs at or above the threshold go to a file, and Attribute
                                // records "DataInFile;" plus the byte count; smaller ones, and all
                                // of them while the threshold is int.MaxValue, become Base64 with
                                // "DataInString;" plus the count. With a threshold of 1000, a
                                // 1000-byte value gives a file and "DataInFile;1000".
                                if (InsertByteArrayToFile(((byte[])sqlReader[i]).Length))
                                {
                                    column.ValueXML = InsertByteArrayToFile((byte[])sqlReader[i]);
                                    column.Attribute = "DataInFile;" + ((byte[])sqlReader[i]).Length.ToString();
                                }
                                else
                                {
                                    column.ValueXML = Convert.ToBase64String((byte[])sqlReader[i]);
                                    column.Attribute = "DataInString;" + ((byte[])sqlReader[i]).Length.ToString();
                                }
                            }
                            else if (ct == typeof(DateTime))
                            {
                                DateTime value = sqlReader.GetDateTime(i);
                                column.ValueXML = XmlFormatter.Format(value);
                            }
                            else
                                column.ValueXML = sqlReader[i].ToString();
                        }

                        objTable.Columns.Add(column);
                    }
                    catch (Exception ee)
                    {
                        // A failure on one column only drops that column from the table; the
                        // message goes to the console and the next column is read.
                        Console.WriteLine(ee.Message);
                    }
                }
            }

            return objTable;
        }

        /// <summary>
        /// Closes a reader handed out by CreateObjTableOverOneRow; a null reader is ignored.
        /// </summary>
        public void ReleaseReader(SqlDataReader sqlReader)
        {
            if (sqlReader != null)
                sqlReader.Close();
        }

        /// <summary>
        /// Collects the first column of every row: each row becomes one Column named after that
        /// column, added to Columns rather than Rows, so a query returning 1, 2, 3 gives three
        /// Columns with ValueXML "1", "2", "3". Other columns are ignored; errors are written to
        /// the console and rethrown.
        /// </summary>
        public SQLObjectTable CreateObjTableAsArrayOfOneArgument(string command, SqlParameter[] sqlParametrs)
        {
            SQLObjectTable objTable = new SQLObjectTable();
            if (string.IsNullOrEmpty(command))
                return objTable;

            try
            {
                using (SqlDataReader reader = _dbEngine.ExecuteReaderTypedParams("DataConnectors.CreateObjTableAsArrayOfOneArgument",
                    CommandType.Text, command, sqlParametrs))
                {
                    if (reader.FieldCount > 0)
                    {
                        string columnName = reader.GetName(0);
                        while (reader.Read())
                        {
                            Column column = new Column();

                            column.Name = columnName;
                            // A database NULL becomes an empty string, because DBNull.ToString
                            // returns one.
                            column.ValueXML = reader[0].ToString(); ;
                            objTable.Columns.Add(column);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
            return objTable;
        }

        /// <summary>
        /// Vyzaduje, aby command vytvořil více sloupců (než jeden sloupec, unjak to nepůjde)
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sqlParametrs"></param>
        /// <param name="columnsName"></param>
        /// <param name="columnsType"></param>
        /// <param name="objTable"></param>
        public void CreateItemRowsObjTable(string command, SqlParameter[] sqlParametrs, string columnsName, string columnsType,
            ref SQLObjectTable objTable)
        {
            // A null objTable is replaced by a new one; otherwise rows are appended after those
            // already present, so repeated calls with the same table add up.
            if (objTable == null)
            {
                objTable = new SQLObjectTable();
            }

            try
            {
                using (SqlDataReader reader = _dbEngine.ExecuteReaderTypedParams("",
                                        CommandType.Text, command, sqlParametrs))
                {

                    while (reader.Read())
                    {
                        // Each result row becomes one SQLObjectColumns item tagged with the
                        // caller's columnsName and columnsType, holding one Column per field in
                        // reader order.
                        SQLObjectColumns sqlObjectItem = new SQLObjectColumns();
                        sqlObjectItem.Name = columnsName;
                        sqlObjectItem.Type = columnsType;

                        Column column;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            column = new Column();
                            column.Name = reader.GetName(i);

                            Type ct = reader.GetFieldType(i);
                            if (ct == typeof(byte[]))
                            {
                                if (InsertByteArrayToFile(((byte[])reader[i]).Length))
                                {
                                    column.ValueXML = InsertByteArrayToFile((byte[])reader[i]);
                                    column.Attribute = "DataInFile;" + ((byte[])reader[i]).Length.ToString();
                                }
                                else
                                {
                                    column.ValueXML = Convert.ToBase64String((byte[])reader[i]);
                                    column.Attribute = "DataInString;" + ((byte[])reader[i]).Length.ToString();
                                }
                            }
                            else if (ct == typeof(DateTime))
                            {
                                DateTime value = reader.GetDateTime(i);
                                column.ValueXML = XmlFormatter.Format(value);
                            }
                            else
                                column.ValueXML = reader[i].ToString();


                            sqlObjectItem.Add(column);
                        }

                        objTable.Rows.Add(sqlObjectItem);
                    }
                }
            }
            catch (Exception ee)
            {
                // Any failure is rethrown as ESQLDataProvider with the original as inner
                // exception, plus a CommandWithParams entry that lists each parameter and then the
                // command text. For example, @id = 5 with "SELECT * FROM T WHERE Id=@id" gives
                // "@id: '5'; SELECT * FROM T WHERE Id=@id".
                ESQLDataProvider e = new ESQLDataProvider("SQLReader failed.", ee);
                string parametrs = string.Empty;
                if (sqlParametrs != null)
                {
                    foreach (SqlParameter item in sqlParametrs)
                    {
                        parametrs += item.ParameterName + ": '" + item.Value.ToString() + "'; ";
                    }
                }

                if (command != null)
                {
                    parametrs += command;
                }

                if (!e.Data.Contains("CommandWithParams"))
                {
                    e.Data.Add("CommandWithParams", parametrs);
                }

                e.breakOnError = true;
                throw e;
            }

        }
        #endregion

        #region Save objTables to DB
        /// <summary>
        /// Saving is left to the table itself, which gets this provider's engine and the optional
        /// parameters.
        /// </summary>
        public void SaveObjTable(SQLObjectTable objTable, List<SqlParameter> sqlOptionParams)
        {
            objTable.SaveToDB(_dbEngine, sqlOptionParams);
        }
        #endregion

        #region Address parsing
        /// <summary>
        /// Runs lookupParameters.sql and turns each row into one lookup entry. Key and value
        /// columns are read by name, in the order of the keys and values lists, converted with
        /// ToString and passed to LookupTable.Add; keys [Zip] and values [City] on a row with Zip
        /// 11000 and City X add (["11000"], ["X"]). Any failure, including a listed column the
        /// query does not return, is rethrown as LookupTableException with the original message
        /// appended.
        /// </summary>
        public LookupTable createLookupTable(LookupSqlTable lookupParameters)
        {
            LookupTable t_Lookup = new LookupTable(lookupParameters);

            try
            {
                using (SqlDataReader t_DataReader = DBEngine.ExecuteReader("DataConnectors.CreateLookupTable",
                    CommandType.Text, lookupParameters.sql))
                {
                    while (t_DataReader.Read())
                    {
                        string t_Where = string.Empty;

                        string[] t_KeyValues
                            = new string[lookupParameters.keys.Count];
                        for (int t_Key = 0; t_Key < lookupParameters.keys.Count; t_Key++)
                        {
                            string t_KeyName = lookupParameters.keys[t_Key].Name;
                            object t_ObjectKeyValue = t_DataReader[t_KeyName];
                            string t_KeyValue = string.Empty;
                            // The indexer gives DBNull, not null, for a database NULL, so such a
                            // key becomes an empty string through DBNull.ToString.
                            if (t_ObjectKeyValue != null)
                                t_KeyValue = t_ObjectKeyValue.ToString();

                            t_KeyValues[t_Key] = t_KeyValue;
                        }


                        string[] t_ValueValues = new string[lookupParameters.values.Count];
                        for (int t_Value = 0; t_Value < lookupParameters.values.Count; t_Value++)
                        {
                            String t_ValueName = lookupParameters.values[t_Value].Name;
                            Object t_ObjectValueValue = t_DataReader[t_ValueName];
                            string t_ValueValue = string.Empty;
                            if (t_ObjectValueValue != null)
                                t_ValueValue = t_ObjectValueValue.ToString();

                            t_ValueValues[t_Value] = t_ValueValue;
                        }

                        t_Lookup.Add(t_KeyValues, t_ValueValues);
                    }
                }

                return t_Lookup;
            }
            catch (Exception ex)
            {
                throw new LookupTableException
                    ("Chyba při vytváření lookup tabulky: " + ex.Message, lookupParameters, ex);
            }
        }
        #endregion


        #region Binary to File

        /// <summary>
        /// Exiduje nastavení pro ukládani binárních dat do file
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private bool InsertByteArrayToFile(int size)
        {
            // Returns true when a blob of size bytes goes to a file: never while the threshold is
            // int.MaxValue, otherwise when size is at least the threshold. With a threshold of
            // 500, size 499 gives false and size 500 gives true.
            if (this.SizeByteDBArrayToTempFile == int.MaxValue) return false;
            if (this.SizeByteDBArrayToTempFile > size) return false;

            return true;
        }

        /// <summary>
        /// Returns the full path of a new GUID-named .tmp file in TempFilePath that holds the
        /// bytes, or a text starting with "Error:" when TempFilePath is empty or writing fails.
        /// Callers store either string as ValueXML with a DataInFile attribute, so that value is
        /// not always a path.
        /// </summary>
        private string InsertByteArrayToFile(byte[] byteArray)
        {
            if (!string.IsNullOrEmpty(_TempFilePath))
            {
                String NewFileName = Path.Combine(_TempFilePath, Guid.NewGuid().ToString().Replace("-", "_") + ".tmp");
                try
                {
                    // File.OpenWrite does not truncate an existing file, so any file of that name
                    // is deleted first; a failed delete is ignored.
                    File.Delete(NewFileName);
                }
                catch { }


                try
                {
                    using (FileStream fs = File.OpenWrite(NewFileName))
                    {
                        using (BinaryWriter writer = new BinaryWriter(fs))
                        {
                            // BinaryWriter.Write(byte[]) writes the raw bytes with no length
                            // prefix, so the file holds exactly the column value.
                            writer.Write(byteArray);
                        }
                    }
                    return NewFileName;
                }
                catch
                {
                    return string.Format("Error: Nepodařilo se zapsat binarni data do souboru");
                }
            }
            else
            {
                return "Error: Neexistuje cesta pro uloženi souboru!";
            }
        }

        #endregion
    } // class
} // namespace
