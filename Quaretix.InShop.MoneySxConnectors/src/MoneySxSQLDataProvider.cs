/*
 * Wraps a SQL data provider around a MoneySx database. The detailed constructor builds the
 * connection string from the server, database and credentials, and hands it to the base engine
 * along with the temp-file settings. It also keeps the preference wrapper and field mappings for
 * callers. Three properties probe the database for optional views on their first read and cache
 * the answer per instance, so later reads run no query. The eShop identifiers, store mapping and
 * SQL parameter and format holders are plain settable state that other code fills in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Provider pro práci s databází MoneySx
    /// </summary>
    public class MoneySxSQLDataProvider : SQLDataProvider
    {

        #region Private variables

        private string _eShopGUID;
        private string _eShopDbName;
        private MoneySxPreferenceWraper _wrapper;

        

        List<Mapping> _flagsMapping;//mapování příznaků
        List<Mapping> _ownFieldsMapping;//mapování vlastních polí
        List<Mapping> _storeMapping;//mapování poboček

        private List<SqlParameter> _SqlListParameters = null;
        private Dictionary<string, string> _SqlQueryFormatedData = null;

        /// <summary>
        /// Null means the view has not been probed yet. After the first read of the matching
        /// property the value is true or false, and it stays so for this instance because only
        /// those getters assign it.
        /// </summary>
        private bool? _PlusConnectorIncluded = null;
        private bool? _UserDataViewIncluded = null;
        private bool? _IsUserGroupViewIncluded = null;

        #endregion
        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="connectionString"></param>
        public MoneySxSQLDataProvider(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Konsktruktor
        /// </summary>
        /// <param name="server"></param>
        /// <param name="WA"></param>
        /// <param name="Password"></param>
        /// <param name="User"></param>
        public MoneySxSQLDataProvider(string dbName, string server, bool WA, string Password, string User, MoneySxPreferenceWraper wrapper, List<Mapping> flagsMapping, List<Mapping> ownFieldsMapping, string TempFilePath)
        {
            // Nulls in server, database, user and password become empty strings before they reach
            // the builder.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? string.Empty;
            builder.InitialCatalog = dbName ?? string.Empty;
            // When WA is true the connection uses integrated security and User and Password are
            // not written into the string at all; otherwise the SQL login credentials are set.
            if (!WA)
            {
                builder.UserID = User ?? string.Empty;
                builder.Password = Password ?? string.Empty;
            }
            else
                builder.IntegratedSecurity = true;
            string conString = builder.ConnectionString;

            // The base engine is created here from the built string, and the view-probing
            // properties below run their queries through it.
            base.SetDBEngine(conString);
            // The wrapper is read here, so this constructor requires a non-null wrapper.
            base.SizeByteDBArrayToTempFile = wrapper.SizeByteDBArrayToTempFile;

            base.TempFilePath = TempFilePath;

            // The connectionString constructor sets neither the wrapper nor the mappings, so
            // PreferenceWrapper, FlagsMapping and OwnFieldsMapping return null for instances made
            // that way.
            _wrapper = wrapper;

            _flagsMapping = flagsMapping;
            _ownFieldsMapping = ownFieldsMapping;
        }
        #endregion

        #region Properties

        public string eShopGUID
        {
            get
            {
                return _eShopGUID;
            }
            set
            {
                _eShopGUID = value;
            }
        }

        public string eShopDbName
        {
            get
            {
                return _eShopDbName;
            }
            set
            {
                _eShopDbName = value;
            }
        }

        public MoneySxPreferenceWraper PreferenceWrapper
        {
            get => _wrapper;
        }

        public List<Mapping> FlagsMapping => _flagsMapping;

        public List<Mapping> OwnFieldsMapping => _ownFieldsMapping;

        /// <summary>
        /// Neither constructor sets the store mapping, so it stays null until it is assigned
        /// through this setter.
        /// </summary>
        public List<Mapping> StoreMapping
        {
            get { return _storeMapping; }
            set { _storeMapping = value; }
        }

        public bool PlusConnectorIncluded
        {
            get 
            {
                // Only a non-null result caches true. A null result, or any exception whatever its
                // cause, caches false, and the probe is not retried.
                if(!_PlusConnectorIncluded.HasValue )
                {
                    //test view [CSW_EObchodPlus_Artikl]
                    try
                    {
                        object value = DBEngine.ExecuteScalar(CommandType.Text, "select top (1) * from [CSW_EObchodPlus_Artikl]");
                        if (value != null)
                            _PlusConnectorIncluded = true;
                        else
                            _PlusConnectorIncluded = false;
                    }
                    catch (Exception)
                    {
                        _PlusConnectorIncluded = false;
                    }
                }
                return _PlusConnectorIncluded.Value;
            }
        }

        /// <summary>
        /// Uses the same probe-and-cache pattern as PlusConnectorIncluded, against the user-data
        /// article view.
        /// </summary>
        public bool UserDataViewIncluded
        {
            get
            {
                if (!_UserDataViewIncluded.HasValue)
                {
                    //test view [CSW_EObchod_Artikl_UserData]
                    try
                    {
                        object value = DBEngine.ExecuteScalar(CommandType.Text, "select top (1) * from [CSW_EObchod_Artikl_UserData]");
                        if (value != null)
                            _UserDataViewIncluded = true;
                        else
                            _UserDataViewIncluded = false;
                    }
                    catch (Exception)
                    {
                        _UserDataViewIncluded = false;
                    }
                }
                return _UserDataViewIncluded.Value;
            }
        }

        /// <summary>
        /// Uses the same probe-and-cache pattern, against the customer group view.
        /// </summary>
        public bool IsUserGroupViewIncluded
        {
            get
            {
                if (!_IsUserGroupViewIncluded.HasValue)
                {
                    //test view [CSW_EObchod_Zakaznik_Skupina]
                    try
                    {
                        object value = DBEngine.ExecuteScalar(CommandType.Text, "select top (1) * from [CSW_EObchod_Zakaznik_Skupina]");
                        if (value != null)
                            _IsUserGroupViewIncluded = true;
                        else
                            _IsUserGroupViewIncluded = false;
                    }
                    catch (Exception)
                    {
                        _IsUserGroupViewIncluded = false;
                    }
                }
                return _IsUserGroupViewIncluded.Value;
            }
        }

        /// <summary>
        /// No member of this class assigns this list except the setter, so callers must fill it.
        /// </summary>
        public List<SqlParameter> SqlListParameters
        {
            get => _SqlListParameters;
            set => _SqlListParameters = value;
        }

        public Dictionary<string, string> SqlQueryFormatedData
        {
            get => _SqlQueryFormatedData;
            set => _SqlQueryFormatedData = value;
        }
        #endregion
    }
}
