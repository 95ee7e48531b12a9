/*
 * Reads lookup data from one connector database through SqlClient, and each call opens and closes
 * its own connection. The static methods probe a database from raw connection parameters, before
 * any instance exists. The parameter constructor runs such a probe and refuses a database that
 * fails it, while the string constructor takes its input as given. Most instance getters bind the
 * selected shop to @GUIeShop, fetch a named command from SQLAccesCommands with that parameter
 * substituted, and run it through loadDBRows, which yields ID/Code pairs. SQLAccesCommands and
 * SelectedEShop must therefore be set before those getters are called, and IsPlusConnectorIncluded
 * caches its probe for the object's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.MoneySxConnectors.Utils
{
    //Jednoduchý přístup k datům konkrétního typu(a různých vnitřních verzí) datové databáze MoneyS4, MoneyStorm5
    public class MoneySxAccess : ExternalDataSourceAccess
    {
        /// <summary>
        /// Only the parameter constructor fills these fields and the connection-string constructor
        /// leaves them null; the queries use only _connectionString.
        /// </summary>
        string dbName;
        string server;
        bool WA;
        string Password;
        string User;

        /// <summary>
        /// The shop value substituted into the named commands. It is null until SelectedEShop is
        /// set, and in that case null is passed as the parameter value.
        /// </summary>
        string _selectedEShop;
        /// <summary>
        /// Set by either constructor and read by every instance query; nothing here changes it
        /// afterwards.
        /// </summary>
        string _connectionString;

        public String SelectedEShop
        {
            get { return _selectedEShop; }
            set { _selectedEShop = value; }
        }

        public MoneySxSQLAccessCommands SQLAccesCommands
        {
            get { return _SQLAccesCommands; }
            set { _SQLAccesCommands = value; }
        }

        /// <summary>
        /// While this is null, every getter that runs a named command returns an empty list without
        /// touching the database.
        /// </summary>
        MoneySxSQLAccessCommands _SQLAccesCommands = null;
        /// <summary>
        /// Null means the probe has not run yet. IsPlusConnectorIncluded fills this once and
        /// nothing resets it.
        /// </summary>
        bool? _PlusConnectorIncluded = null;

        //Přístup k datům
        public MoneySxAccess(String dbName, String server, Boolean WA, String Password, String User) : base()
        {
            // Empty strings are rejected just like null. User and Password are required only when
            // WA is false, because Windows authentication does not use them.
            if (string.IsNullOrEmpty(dbName)) throw new ArgumentNullException("dbName");
            if (string.IsNullOrEmpty(server)) throw new ArgumentNullException("server");
            if (!WA)
            {
                if (string.IsNullOrEmpty(User)) throw new ArgumentNullException("User");
                if (string.IsNullOrEmpty(Password)) throw new ArgumentNullException("Password");
            }

            // Opens a real connection and looks for the CSW_EObchod_Obchod view before any field
            // is stored. A connection error or a missing view both end in
            // InaccessibleAddressException, and the message shows *** in place of the password.
            if (!DBIsMoneySx(dbName, server, WA, Password, User))
                throw new InaccessibleAddressException(
                        String.Format("Nelze se připojit k DB MoneySx(dbName:{0}, server:{1}, WA:{2}, Password:{3}, User:{4}).",
                           dbName, server, WA, "***", User));

            // Built by the same helper the probe used, so later queries reach exactly the database
            // that passed the check.
            _connectionString = getConnectionString(dbName, server, WA, Password, User);
            this.dbName = dbName;
            this.server = server;
            this.WA = WA;
            this.Password = Password;
            this.User = User;
        }

        /// <summary>
        /// No validation or probe happens here, so a wrong string only fails at the first query,
        /// and the separate connection fields stay null.
        /// </summary>
        public MoneySxAccess(String connectionString) : base()
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Same probe, but the error text is thrown away; callers that need the reason use the
        /// overload with Error.
        /// </summary>
        public static bool DBIsMoneySx(string dbName, string server, bool WA, string Password, string User)
        {
            string Error;
            return DBIsMoneySx(dbName, server, WA, Password, User, out Error);
        }

        /// <summary>
        /// Returns true only when the connection opens and the query returns 1. Every exception is
        /// caught and its full text goes to Error, so false covers an unreachable server, bad
        /// credentials and a database without the view alike.
        /// </summary>
        public static bool DBIsMoneySx(string dbName, string server, bool WA, string Password, string User, out string Error)
        {
            Error = string.Empty;
            var result = false;

            try
            {
                // An empty dbName returns false with Error left empty and no connection attempt. A
                // null dbName is not equal to empty, so it goes on and tries to connect.
                if (dbName != string.Empty)
                {
                    // Check pro MS9
                    var sqlExists = String.Format("IF (EXISTS (SELECT * FROM sys.views WHERE [name] = '{0}')) SELECT 1 ELSE SELECT 0", "CSW_EObchod_Obchod");

                    string connectionString = getConnectionString(dbName, server, WA, Password, User);

                    using (var SQLconnection = new SqlConnection(connectionString))
                    {
                        SQLconnection.Open();
                        try
                        {
                            using (var command = new SqlCommand(sqlExists, SQLconnection))
                            {
                                // The IF/ELSE always returns exactly one int, 0 or 1, so the
                                // scalar cast receives a value.
                                result = (int)command.ExecuteScalar() == 1;
                            }
                        }
                        finally
                        {
                            SQLconnection.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error = ex.ToString();
            }
            return result;
        }


        //tato funkce vrací pole GUID objektů e-Shopu
        public static List<MoneySxeShopGUID> GetEShopGUIDs(string dbName, string server, bool WA, string Password, string User)
        {
            // Builds the same connection string as getConnectionString inline. All exceptions are
            // swallowed, so a missing table, a bad login or an empty dbName gives an empty list,
            // or the shops read before the failure.
            List<MoneySxeShopGUID> retval = new List<MoneySxeShopGUID>();

            try
            {
                if (dbName != string.Empty)
                {
                    var sqlExists = "SELECT ID, Kod, Nazev FROM CSW_EObchod_Obchod"; //nebudu používat GUID!!
                    string connectionString;
                    if (!WA)
                        connectionString = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
                    else connectionString = string.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes",
                                                                        server, dbName);
                    using (var SQLconnection = new SqlConnection(connectionString))
                    {
                        SQLconnection.Open();
                        using (var command = new SqlCommand(sqlExists, SQLconnection))
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // The first column is ID, not a GUID column, so
                                    // MoneySxeShopGUID.GUID ends up holding the ID as text; Kod
                                    // and Nazev follow in query order.
                                    var shop = new MoneySxeShopGUID(
                                        (reader[0].ToString()), 
                                        (reader[1].ToString()), 
                                        (reader[2].ToString()));
                                    retval.Add(shop);
                                }
                                reader.Close();
                            }
                        }
                        SQLconnection.Close();
                    }
                }
            }
            catch
            {
            }

            return retval;
        }

        /// <summary>
        /// Returns true as soon as CSW_EObchod_ZakaznikSkupiny yields at least one row, so an empty
        /// table gives false just like a missing one. Errors are written to the console and also
        /// give false.
        /// </summary>
        public static bool GroupViewExist(string dbName, string server, bool WA, string Password, string User)
        {
            bool exists = false;

            try
            {
                if (dbName != string.Empty)
                {
                    var sqlGroups = "SELECT ID, Kod, Nazev FROM CSW_EObchod_ZakaznikSkupiny";
                    string connectionString;
                    if (!WA)
                        connectionString = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
                    else connectionString = string.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes",
                                                                        server, dbName);
                    using (var SQLconnection = new SqlConnection(connectionString))
                    {
                        SQLconnection.Open();
                        using (var command = new SqlCommand(sqlGroups, SQLconnection))
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    exists = true;
                                }
                                reader.Close();
                            }
                        }
                        SQLconnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                exists = false;
            }

            return exists;
        }

        public List<DatabaseRow> GetCustomerGroup()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GetCustomerGroup", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetCustomerGroup", paramMapping);
        }


        /// <summary>
        /// The shared path for the named-query getters: look up the command by name, substitute the
        /// parameters, then run it through loadDBRows. A null commands object, or a lookup that
        /// gives null or empty text, yields an empty list. SQL and connection errors are not caught
        /// and reach the caller.
        /// </summary>
        List<DatabaseRow> GetMappingCollectionFromSQLAccess(string SQLAccessName, List<MoneySxSQLAccessCommands.CommandParamMapping> mapping)
        {
            string commandText = null;

            if (_SQLAccesCommands != null)
            {
                commandText = _SQLAccesCommands.GetCommandByNameAndApplyMapping(SQLAccessName, mapping);

                if (!string.IsNullOrEmpty(commandText))
                {
                    var retVal = loadDBRows(commandText);
                    return retVal;
                }
            }

            return new List<DatabaseRow>();

        }

        /// <summary>
        /// Works the same way as GetMappingCollectionFromSQLAccess but keeps every column through
        /// loadDBFullRows; its callers get an empty list when the command is unknown.
        /// </summary>
        List<MoneySxSQLAccessCommands.CommandResultRow> GetResultFromSQLAccessQuery(string SQLAccessName, List<MoneySxSQLAccessCommands.CommandParamMapping> mapping)
        {
            string commandText = null;

            if (_SQLAccesCommands != null)
            {
                commandText = _SQLAccesCommands.GetCommandByNameAndApplyMapping(SQLAccessName, mapping);

                if (!string.IsNullOrEmpty(commandText))
                {
                    var retVal = loadDBFullRows(commandText);
                    return retVal;
                }
            }

            return new List<MoneySxSQLAccessCommands.CommandResultRow>();

        }

        /// <summary>
        /// This getter and the ones below differ only in the command name. Each returns ID/Code
        /// pairs from the first two columns of its stored query.
        /// </summary>
        public override List<DatabaseRow> GetPrices()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetPrices", paramMapping);
        }
        public List<DatabaseRow> GetPriceLevels()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetPriceLevels", paramMapping);
        }

        public override List<DatabaseRow> GetCountries()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetCountries", paramMapping);
        }
        public override List<DatabaseRow> GetCurrencies()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetCurrencies", paramMapping);

        }

        public override List<DatabaseRow> GetPaymentTypes()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetPaymentTypes", paramMapping);
        }



        public virtual List<DatabaseRow> GetDeliveryMethods()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetDeliveryMethods", paramMapping);
        }

        public virtual List<DatabaseRow> GetLanguages()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetLanguages", paramMapping);
        }

        /// <summary>
        /// Has no IsPlusConnectorIncluded check, unlike the GetProductPLUS getters, so the result
        /// depends only on whether the stored command exists.
        /// </summary>
        public virtual List<DatabaseRow> GetLanguagesPlus()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetLanguagesPlus", paramMapping);
        }

        public override List<DatabaseRow> GetVatRates()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetVatRates", paramMapping);
        }


        public List<DatabaseRow> GetProductKeys()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetProductKeys", paramMapping);
        }

        /// <summary>
        /// The named command runs only when the plus table has at least one row; otherwise an empty
        /// list is returned without looking up the command. The first such call performs and caches
        /// the probe.
        /// </summary>
        public List<DatabaseRow> GetProductPLUSPriznakBool()
        {
            if (IsPlusConnectorIncluded)
            {
                var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
                paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

                return GetMappingCollectionFromSQLAccess("GetProductPLUSPriznakBool", paramMapping);
            }
            else
            {
                return new List<DatabaseRow>(); // empty result
            }

        }

        public List<DatabaseRow> GetProductPLUSPriznak()
        {
            if (IsPlusConnectorIncluded)
            {
                var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
                paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

                return GetMappingCollectionFromSQLAccess("GetProductPLUSPriznak", paramMapping);
            }
            else
            {
                return new List<DatabaseRow>(); // empty result
            }

        }

        public List<DatabaseRow> GetProductPLUSStavy()
        {
            if (IsPlusConnectorIncluded)
            {
                var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
                paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

                return GetMappingCollectionFromSQLAccess("GetProductPLUSStavy", paramMapping);
            }
            else
            {
                return new List<DatabaseRow>(); // empty result
            }

        }

        public List<DatabaseRow> GetProductPLUSTypy()
        {
            if (IsPlusConnectorIncluded)
            {
                var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
                paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

                return GetMappingCollectionFromSQLAccess("GetProductPLUSTypy", paramMapping);
            }
            else
            {
                return new List<DatabaseRow>(); // empty result
            }

        }


        public List<DatabaseRow> GetAdrKeys()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetAdrKeys", paramMapping);
        }

        public List<DatabaseRow> GetKatKeys()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetKatKeys", paramMapping);
        }


        /// <summary>
        /// Treats the Code of the first row from GetXMLPatternUserData as XML text. Every element
        /// except one named exactly UserData adds a row, built from the element name and the part
        /// before _UserData. For example, Color_UserData gives (Color_UserData, Color), and nested
        /// or repeated elements each add their own row.
        /// </summary>
        public List<DatabaseRow> GetXMLUserData()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));

            List<DatabaseRow> selectxmlshemaresult = GetMappingCollectionFromSQLAccess("GetXMLPatternUserData", paramMapping);
            List<DatabaseRow> result = new List<DatabaseRow>();

            try
            {
                // If the query returns no rows, index 0 throws inside the try and the result is an
                // empty list.
                using (XmlReader reader = XmlReader.Create(new StringReader(selectxmlshemaresult[0].Code)))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // <...UserData>...</...UserData> root usually skipped
                            if (reader.LocalName != "UserData")
                            {
                                // An element name without _UserData makes IndexOf return -1, so
                                // Substring throws. Parsing then stops, and the rows already added
                                // are still returned.
                                DatabaseRow row = new DatabaseRow(reader.LocalName, reader.LocalName.Substring(0, reader.LocalName.IndexOf("_UserData")));
                                result.Add(row);
                            }
                        }
                    }
                }
            }
            catch
            {
                // empty result on error
            }
            return result;
        }

        public List<DatabaseRow> GetStorerooms()
        {
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GIUeShop", _selectedEShop));

            return GetMappingCollectionFromSQLAccess("GetStorerooms", paramMapping);
        }

        /// <summary>
        /// Vrací sloupce s prefixem Money _UserData a id _UserData
        /// </summary>
        /// <returns></returns>
        public List<DatabaseRow> GetMoneyColumnUserData()
        {
            // Only the column schema is read. FieldCount and GetName work without calling Read, so
            // the columns are listed even when the table is empty. Any error returns the columns
            // collected so far, which is usually none.
            List<DatabaseRow> result = new List<DatabaseRow>();
            try
            {
                string cmdText = "select top (1) * from [CSW_EObchod_Artikl_UserData]";

                using (var SQLconnection = new SqlConnection(_connectionString))
                {
                    SQLconnection.Open();
                    try
                    {
                        using (var command = new SqlCommand(cmdText, SQLconnection))
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string columnName = reader.GetName(i);
                                    // A column named Weight_UserData gives (Weight_UserData,
                                    // Weight). IndexOf finds the first occurrence, so
                                    // X_UserData_UserData gives X.
                                    if (columnName.EndsWith("_UserData"))
                                    {
                                        int suffixIndex = columnName.IndexOf("_UserData", StringComparison.Ordinal);
                                        result.Add(new DatabaseRow(columnName, columnName.Substring(0, suffixIndex)));
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        SQLconnection.Close();
                    }
                }
            }
            catch
            {
                // empty result on error
            }
            return result;
        }

        /// <summary>
        /// STANDARD HELPER METHOD
        /// </summary>
        /// <param name="DRList"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public List<DatabaseRow> GetPrefixedList(List<DatabaseRow> DRList, string prefix)
        {
            // Builds new rows and leaves the input list untouched. The prefix goes only on ID:
            // prefix "U_" with (7, Red) gives (U_7, Red). A null list throws when foreach starts.
            List<DatabaseRow> retVal = new List<DatabaseRow>();

            foreach (var item in DRList)
            {
                DatabaseRow tmpItem = new DatabaseRow(prefix + item.ID, item.Code);
                retVal.Add(tmpItem);
            }

            return retVal;
        }
        /// <summary>
        /// STANDARD HELPER METHOD
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<DatabaseRow> GetMergedList(params List<DatabaseRow>[] list)
        {
            // Concatenates the lists in argument order and keeps duplicates; the same row objects
            // are shared between input and output. No arguments give an empty list, and a null
            // inner list makes AddRange throw ArgumentNullException.
            List<DatabaseRow> retVal = new List<DatabaseRow>();
            for (int i = 0; i < list.Length; i++)
            {
                retVal.AddRange(list[i]);
            }

            return retVal;
        }


        /// <summary>
        /// Výsledek dotazu na základě jména dotazu uloženého v XML Designeru, a mapování parametrů (Slovník [@param,nachahoda])
        /// </summary>
        /// <param name="QueryName">Jméno dotazu</param>
        /// <param name="Map"></param>
        /// <returns></returns>
        public List<MoneySxSQLAccessCommands.CommandResultRow> GetResultFromSQLAccessByQueryName(string QueryName, List<MoneySxSQLAccessCommands.CommandParamMapping> Map)
        {
            // Copies Map so the caller's list is not changed; a null Map throws from the List
            // constructor. @GUIeShop is appended after the caller's entries, so a caller's own
            // @GUIeShop entry is applied first.
            var paramMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>(Map);
            paramMapping.Add(new MoneySxSQLAccessCommands.CommandParamMapping("@GUIeShop", _selectedEShop));
            
            return GetResultFromSQLAccessQuery(QueryName,paramMapping);
        }

        /// <summary>
        /// Never throws. Null gives 0, and a boxed int is returned as is. Other values go through
        /// ToString and int.TryParse: a short 1 becomes "1" and then 1, while DBNull becomes an
        /// empty string and then 0.
        /// </summary>
        private int asInteger(object value)
        {
            if (value == null)
                return 0;

            if (value is int)
                return (int)value;

            var s = value.ToString();
            if (int.TryParse(s, out int res))
                return res;

            return 0;
        }

        /// <summary>
        /// DBNull turns into an empty string through ToString; only a real null returns null.
        /// </summary>
        private string asString(object value)
        {
            if (value == null)
                return null;
            return value.ToString();
        }

        /// <summary>
        /// Uses a fixed query with a real SqlParameter taken from the argument, not from
        /// SelectedEShop or SQLAccesCommands. A null argument is sent as an empty string. Only the
        /// first matching row is read, and no match returns null. Connection and SQL errors are not
        /// caught.
        /// </summary>
        public MoneySxShopSetting GetShopSetting(string GUIeShop)
        {
            var commandText = "Select * from S5JET_SCS5_ViewObchody where GUIeShop=@GUIeShop";
            using (var SQLconnection = new SqlConnection(_connectionString))
            {
                SQLconnection.Open();
                try
                {
                    using (var command = new SqlCommand(commandText, SQLconnection))
                    {
                        command.Parameters.AddWithValue("@GUIeShop", GUIeShop ?? string.Empty);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                var setting = new MoneySxShopSetting();
                                setting.Kod = asString(reader["Kod"]);
                                setting.Name = asString(reader["Nazev"]);
                                setting.PricesType = asInteger(reader["TypCen"]);
                                // Only TypCen exactly 1 means prices include VAT: 0, 2 or NULL
                                // (which asInteger turns into 0) all give false.
                                setting.PricesWithVat = setting.PricesType == 1;
                                setting.DefaultPriceListForRegistered = asString(reader["VychoziCenikProReg"]);
                                return setting;
                            }
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    SQLconnection.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// In the first format the arguments run server, User, Password, dbName, which is why the
        /// catalog is {3}. With WA true, User and Password are ignored: server srv and dbName shop
        /// give "Data Source=srv;Initial Catalog = shop;Trusted_Connection=yes".
        /// </summary>
        private static string getConnectionString(string dbName, string server, bool WA, string Password, string User)
        {
            string connectionString;
            if (!WA)
                connectionString = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
            else
                connectionString = string.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);
            return connectionString;
        }

        /// <summary>
        /// Errors are not caught here, but the finally block still closes the connection when a
        /// read fails.
        /// </summary>
        List<DatabaseRow> loadDBRows(string commandText)
        {
            List<DatabaseRow> retVal = new List<DatabaseRow>();

            using (var SQLconnection = new SqlConnection(_connectionString))
            {
                SQLconnection.Open();
                try
                {
                    using (var command = new SqlCommand(commandText, SQLconnection))
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each row becomes one DatabaseRow from columns 0 and 1 via
                                // ToString, so a NULL becomes an empty string. A query with fewer
                                // than two columns makes the indexer throw.
                                var DR = new DatabaseRow(reader[0].ToString(), reader[1].ToString());
                                retVal.Add(DR);
                            }
                        }
                    }
                }
                finally
                {
                    SQLconnection.Close();
                }
            }

            return retVal;
        }

        #region Provedení dotazů

        /// <summary>
        /// Probes once and caches the answer. It is true only if CSW_EObchodPlus_Artikl returns at
        /// least one row; an empty table, a missing table or a connection error all give false. The
        /// first answer, whatever its cause, stays for the object's lifetime.
        /// </summary>
        public bool IsPlusConnectorIncluded
        {
            get
            {
                if (!_PlusConnectorIncluded.HasValue)
                {
                    try
                    {
                        using (var SQLconnection = new SqlConnection(_connectionString))
                        {
                            SQLconnection.Open();
                            try
                            {
                                using (SqlCommand command = new SqlCommand("select top (1) * from [CSW_EObchodPlus_Artikl]", SQLconnection))
                                {
                                    using (var reader = command.ExecuteReader())
                                    {
                                        if (reader.Read())
                                        {
                                            _PlusConnectorIncluded = true;
                                        }
                                        else
                                            _PlusConnectorIncluded = false;
                                    }
                                }
                            }
                            finally
                            {
                                SQLconnection.Close();
                            }
                        }
                    }
                    catch
                    {
                        _PlusConnectorIncluded = false;
                    }
                }
                // Every path above assigns a value, so Value always has one here.
                return _PlusConnectorIncluded.Value;
            }
        }


        /// <summary>
        /// Keeps every column of every row as key/value text in column order, and NULL becomes an
        /// empty string. Errors propagate to the caller after the connection is closed.
        /// </summary>
        List<MoneySxSQLAccessCommands.CommandResultRow> loadDBFullRows(string commandText)
        {
            List<MoneySxSQLAccessCommands.CommandResultRow> retVal = new List<MoneySxSQLAccessCommands.CommandResultRow>();

            using (var SQLconnection = new SqlConnection(_connectionString))
            {
                SQLconnection.Open();
                try
                {
                    using (var command = new SqlCommand(commandText, SQLconnection))
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var dataRow = new MoneySxSQLAccessCommands.CommandResultRow();
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    var fieldKey = reader.GetName(i);
                                    // The value is read by column name, so when two columns share
                                    // a name both items get the value of the first one.
                                    var fieldValue = reader[fieldKey].ToString();
                                    var item = new MoneySxSQLAccessCommands.CommandResultRowItem(fieldKey, fieldValue);
                                    dataRow.Row.Add(item);
                                }

                                retVal.Add(dataRow);
                            }
                        }
                    }
                }
                finally
                {
                    SQLconnection.Close();
                }
            }

            return retVal;
        }

        #endregion
    }
}
