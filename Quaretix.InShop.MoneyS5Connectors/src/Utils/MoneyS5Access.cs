/*
 * Reads shop configuration from a SQL Server database through fixed views: price lists, payment
 * types, delivery methods, languages and a shop's settings. The detailed constructor validates its
 * arguments and probes the database with DBIsJetSoft before it stores a connection string. The
 * string constructor accepts a ready connection string without checks. The list getters take a
 * named command from SQLAccesCommands when it is set and yields text, and otherwise use a built-in
 * query. They pass SelectedEShop as @GUIeShop to loadDBRows, which opens a fresh connection per
 * call, so SelectedEShop should be set first.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Configurations;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;

namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5Access : ExternalDataSourceAccess
    {
        private string dbName;
        private string server;
        private bool WA;
        private string Password;
        private string User;
        private string _selectedEShop;
        /// <summary>
        /// Used by every instance query; both constructors set it, and nothing else changes it.
        /// </summary>
        private string _connectionString;

        public string SelectedEShop
        {
            get { return _selectedEShop; }
            set { _selectedEShop = value; }
        }

        /// <summary>
        /// Optional source of named commands; when it is null, or returns null or empty text for a
        /// name, the built-in query is used instead.
        /// </summary>
        private MoneyS5SQLAccessCommands _SQLAccesCommands = null;

        public MoneyS5SQLAccessCommands SQLAccesCommands
        {
            get { return _SQLAccesCommands; }
            set { _SQLAccesCommands = value; }
        }

        /// <summary>
        /// WA true means integrated security, so User and Password are required only when WA is
        /// false. Empty values throw ArgumentNullException before any connection is tried.
        /// </summary>
        public MoneyS5Access(string dbName, string server, bool WA, string Password, string User)
        {
            if(String.IsNullOrEmpty(dbName))
                throw new ArgumentNullException("dbName");
            if(String.IsNullOrEmpty(server))
                throw new ArgumentNullException("server");
            if(!WA)
            {
                if(String.IsNullOrEmpty(User))
                    throw new ArgumentNullException("User");
                if(String.IsNullOrEmpty(Password))
                    throw new ArgumentNullException("Password");
            }

            // The probe opens a real connection, so construction fails with
            // InaccessibleAddressException when the server is unreachable, the login fails or the
            // view is absent; the message masks the password.
            if(!DBIsJetSoft(dbName, server, WA, Password, User))
                throw new DataConnectors.Exceptions.InaccessibleAddressException(string.Format("Nelze se připojit k DB JetSoft MoneyS5(dbName:{0}, server:{1}, WA:{2}, Password:{3}, User:{4}).", dbName, server, WA, "***", User));
            
            _connectionString = getConnectionString(dbName, server, WA, Password, User);
            this.dbName = dbName;
            this.server = server;
            this.WA = WA;
            this.Password = Password;
            this.User = User;
        }
        /// <summary>
        /// No validation or probe is done here; dbName, server and the credential fields keep their
        /// defaults, and only the connection string is used later.
        /// </summary>
        public MoneyS5Access(string connectionString)
        {
            _connectionString = connectionString;
        }
        /// <summary>
        /// Convenience overload that discards the error text.
        /// </summary>
        public static bool DBIsJetSoft(string dbName, string server, bool WA, string Password, string User)
        {
            string Error;
            return DBIsJetSoft(dbName, server, WA, Password, User, out Error);
        }
        /// <summary>
        /// Returns true only when the probe query returns 1. Any exception is caught, its text goes
        /// to Error and the result is false. An empty dbName skips the query and returns false with
        /// an empty Error.
        /// </summary>
        public static bool DBIsJetSoft(string dbName, string server, bool WA, string Password, string User, out string Error)
        {
            Error = string.Empty;
            bool result = false;
            try
            {
                if(dbName != string.Empty)
                {
                    // The checked view name is a constant, so the formatted text is fixed.
                    string cmdText = string.Format("IF (EXISTS (SELECT * FROM sys.views WHERE [name] = '{0}')) SELECT 1 ELSE SELECT 0", "S5JET_SCS5_ViewZakaznici");
                    string conectionString = getConnectionString(dbName, server, WA, Password, User);
                    using(SqlConnection conn = new SqlConnection(conectionString))
                    {
                        conn.Open();
                        using(SqlCommand cmd = new SqlCommand(cmdText, conn))
                        {
                            // The query selects a literal int 1 or 0, so the cast from
                            // ExecuteScalar holds.
                            result = (int)cmd.ExecuteScalar() == 1;
                        }
                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Error = ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// Lists the shops defined in the database without needing an instance. Any exception is
        /// swallowed, so the caller gets the rows read before the failure, possibly none, and
        /// cannot tell a failure from an empty result. The connection string is built inline in the
        /// same two formats as getConnectionString.
        /// </summary>
        public static List<MoneyS5eShopGUID> GetEShopGUIDs(string dbName, string server, bool WA, string Password, string User)
        {
            List<MoneyS5eShopGUID> EShopGUIDs = new List<MoneyS5eShopGUID>();
            try
            {
                if(dbName != string.Empty)
                {
                    string cmdText = "SELECT GUIeShop, Kod, Nazev FROM S5JET_SCS5_ViewObchody"; ;
                    string conectionString;
                    if(!WA)
                        conectionString = String.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
                    else
                        conectionString = String.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);
                    using(SqlConnection conn = new SqlConnection(conectionString))
                    {
                        conn.Open();
                        using(SqlCommand cmd = new SqlCommand(cmdText, conn))
                        {
                            using(SqlDataReader myreader = cmd.ExecuteReader())
                            {
                                while(myreader.Read())
                                {
                                    // Columns are taken by position as GUID, code and name; a
                                    // database NULL becomes an empty string through ToString.
                                    MoneyS5eShopGUID row = new MoneyS5eShopGUID(myreader[0].ToString(), myreader[1].ToString(), myreader[2].ToString());
                                    EShopGUIDs.Add(row);
                                }
                                myreader.Close();
                            }
                        }
                        conn.Close();
                    }
                }
            }
            catch { }
            return EShopGUIDs;
        }

        /// <summary>
        /// With no named command, the fallback query returns price list GUID and name for the
        /// selected shop.
        /// </summary>
        public override List<DatabaseRow> GetPrices()
        {
            string sql = null;
            if(_SQLAccesCommands != null)
            {
                // The named command gets the GUID applied into its text by the commands object;
                // the fallback query relies instead on the @GUIeShop parameter that loadDBRows
                // adds.
                sql = _SQLAccesCommands.GetCommandByNameAndApplyEshopGUI("GetPrices", _selectedEShop);
            }
            if(string.IsNullOrEmpty(sql))
            {
                sql = "Select GUIPriceList, sName from S5JET_SCS5_ViewCeniky where GUIeShop=@GUIeShop";
            }
            // The argument is never null here, so loadDBRows always adds @GUIeShop, even for a
            // named command that no longer contains it.
            List<DatabaseRow> result = loadDBRows(sql, this._selectedEShop ?? string.Empty);
            return result;
        }

        /// <summary>
        /// Returns an empty list without querying; GetCurrencies does the same.
        /// </summary>
        public override List<DatabaseRow> GetCountries()
        {
            return new List<DatabaseRow>();
        }

        public override List<DatabaseRow> GetCurrencies()
        {
            return new List<DatabaseRow>();
        }

        /// <summary>
        /// Same selection pattern as GetPrices; DISTINCT collapses the repeated payment types that
        /// appear once per delivery combination in the view.
        /// </summary>
        public override List<DatabaseRow> GetPaymentTypes()
        {
            string sql = null;
            if(_SQLAccesCommands != null)
            {
                sql = _SQLAccesCommands.GetCommandByNameAndApplyEshopGUI("GetPaymentTypes", _selectedEShop);
            }
            if(string.IsNullOrEmpty(sql))
            {
                sql = "Select DISTINCT ZpusobPlatby_ID, sPaymentName from [S5JET_SCS5_ViewDopravaPlatba] where GUIeShop=@GUIeShop";
            }
            List<DatabaseRow> result = loadDBRows(sql, this._selectedEShop ?? string.Empty);
            return result;
        }
        /// <summary>
        /// Declared virtual rather than override, unlike GetPrices and GetPaymentTypes; the query
        /// mirrors GetPaymentTypes but uses the delivery columns.
        /// </summary>
        public virtual List<DatabaseRow> GetDeliveryMethods()
        {
            string sql = null;
            if(_SQLAccesCommands != null)
            {
                sql = _SQLAccesCommands.GetCommandByNameAndApplyEshopGUI("GetDeliveryMethods", _selectedEShop);
            }
            if(string.IsNullOrEmpty(sql))
            {
                sql = "Select DISTINCT ZpusobDopravy_ID, sDeliveryName from [S5JET_SCS5_ViewDopravaPlatba] where GUIeShop=@GUIeShop";
            }
            List<DatabaseRow> result = loadDBRows(sql, this._selectedEShop ?? string.Empty);
            return result;
        }
        /// <summary>
        /// Returns language code and name pairs for the selected shop.
        /// </summary>
        public virtual List<DatabaseRow> GetLanguages()
        {
            string sql = null;
            if(_SQLAccesCommands != null)
            {
                sql = _SQLAccesCommands.GetCommandByNameAndApplyEshopGUI("GetLanguages", _selectedEShop);
            }
            if(string.IsNullOrEmpty(sql))
            {
                sql = "Select Kod, Nazev from [S5JET_SCS5_ViewObchodyJazyky] where GUIeShop=@GUIeShop";
            }
            List<DatabaseRow> result = loadDBRows(sql, this._selectedEShop ?? string.Empty);
            return result;
        }


        /// <summary>
        /// Returns null rather than an empty list, so callers must test for null before iterating.
        /// </summary>
        public override List<DatabaseRow> GetVatRates()
        {
            return null;
        }

        /// <summary>
        /// Converts a reader value to int: null gives 0, a boxed int is unboxed, and anything else
        /// is parsed from its text. For example the text "2" gives 2, while a database NULL, whose
        /// text is empty, gives 0.
        /// </summary>
        private int asInteger(object value)
        {
            if(value == null)
                return 0;
            if(value is int)
                return ((int)value);
            string tmpStr = value.ToString();
            int result;
            if(int.TryParse(tmpStr, out result))
                return result;
            return 0;
        }
        /// <summary>
        /// A database NULL yields an empty string, not null, because DBNull converts to empty text.
        /// </summary>
        private string asString(object value)
        {
            if(value == null)
                return null;
            return value.ToString();
        }
        /// <summary>
        /// Reads only the first row matching the shop GUID and returns null when none matches. The
        /// named columns must exist in the view, or the reader throws. A null GUID is sent as an
        /// empty string.
        /// </summary>
        public MoneyS5ShopSetting GetShopSetting(string GUIeShop)
        {

            string sql = "Select * from S5JET_SCS5_ViewObchody where GUIeShop=@GUIeShop";

            using(SqlConnection conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                try
                {
                    using(SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@GUIeShop", GUIeShop ?? string.Empty);
                        using(SqlDataReader myreader = cmd.ExecuteReader())
                        {
                            if(myreader.Read())
                            {
                                MoneyS5ShopSetting setting = new MoneyS5ShopSetting();
                                setting.Kod = asString(myreader["Kod"]);
                                setting.Name = asString(myreader["Nazev"]);
                                setting.PricesType = asInteger(myreader["TypCen"]);
                                // Only TypCen 1 means prices include VAT; for example 0, 2 or an
                                // unparsable value, which becomes 0, all give false.
                                setting.PricesWithVat = (setting.PricesType == 1);
                                setting.DefaultPriceListForRegistered = asString(myreader["VychoziCenikProReg"]);
                                // Returning inside the using blocks still disposes the reader and
                                // command and runs the finally that closes the connection.
                                return setting;
                            }
                            myreader.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
            return null;
        }


        /// <summary>
        /// WA true selects integrated security and ignores User and Password; otherwise they are
        /// embedded in the string as given.
        /// </summary>
        private static string getConnectionString(string dbName, string server, bool WA, string Password, string User)
        {
            string connectionString;
            if(!WA)
                connectionString = String.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
            else
                connectionString = String.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);
            return connectionString;
        }


        private List<DatabaseRow> loadDBRows(string commandText, string eShopGUID = null)
        {
            List<DatabaseRow> result = new List<DatabaseRow>();
            using(SqlConnection conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                try
                {
                    using(SqlCommand cmd = new SqlCommand(commandText, conn))
                    {
                        if(eShopGUID != null)
                            cmd.Parameters.AddWithValue("@GUIeShop", eShopGUID);
                        using(SqlDataReader myreader = cmd.ExecuteReader())
                        {
                            while(myreader.Read())
                            {
                                // ToString turns a database NULL into an empty string rather than
                                // failing.
                                DatabaseRow row = new DatabaseRow(myreader[0].ToString(), myreader[1].ToString());
                                result.Add(row);
                            }
                        }
                    }
                }
                finally
                {
                    // Closes the connection even when the command or the reader throws; the
                    // exception still propagates to the caller.
                    conn.Close();
                }
            }
            return result;
        }
    }
}
