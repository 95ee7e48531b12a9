/*
 * SQL data provider that holds SQL Server connection settings and an eShopGUID value. One
 * constructor passes a ready connection string to the base. The other assembles the string with
 * SqlConnectionStringBuilder, choosing an SQL login or integrated security, sets the base DB
 * engine, and stores the temp-file size and path.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors.LanguageResources;
using Quaretix.InShop.DataConnectors.Connectors;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Log;


namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5SQLDataProvider : SQLDataProvider
    {
        string _eShopGUID;


        #region contructors
        public MoneyS5SQLDataProvider(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// WA true selects integrated security and ignores User and Password; false uses them as an
        /// SQL login. MoneyS5Connector passes its SQLAuthorization value negated here.
        /// </summary>
        public MoneyS5SQLDataProvider(string dbName, string server, bool WA, string Password, string User, int MinSizeByteDBArrayToTempFile, string TempFilePath)
        {
            
            string connectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // Null arguments become empty strings because the builder's setters reject null.
            builder.DataSource = server ?? string.Empty;
            builder.InitialCatalog = dbName ?? string.Empty;
            if (!WA)
            {
                builder.UserID = User ?? string.Empty;
                builder.Password = Password ?? string.Empty;
            }
            else
                builder.IntegratedSecurity = true;
            connectionString = builder.ConnectionString;

            // The engine is set from the finished string, so the credential choice above must come
            // first.
            this.SetDBEngine(connectionString);
            this.SizeByteDBArrayToTempFile = MinSizeByteDBArrayToTempFile;
            this.TempFilePath = TempFilePath;
        }        
        #endregion


        #region Properties

        public string eShopGUID
        {
            get { return _eShopGUID; }
            set { _eShopGUID = value; }
        }
        #endregion
    }
}
