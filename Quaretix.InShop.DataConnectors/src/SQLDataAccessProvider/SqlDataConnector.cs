/*
 * An abstract base for data connectors backed by an SQL provider. Subclasses supply the SQL data
 * provider, the database engine and last-transfer timestamps per entity. The constructors pass the
 * relation database and data-store info to DataConnector in the opposite order from their own
 * parameters. The flags and FolderPath at the end are plain settings with no behavior of their
 * own.
 */
using System;
using System.Data.SqlTypes;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.SQLDataAccessProvider
{
    public abstract class SqlDataConnector : DataConnector
    {
        public abstract SQLDataProvider GetSqlDataProvider();

        #region DBEngine
        // jen template
        public abstract DBEngine GetDbEngine();
        #endregion

        

        #region LastTransfer

        // jen templaty pro LastTransfer od FE
        public abstract SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, String entityName);

        /// <summary>
        /// Abstract state that each subclass must store, holding the last-transfer timestamps and
        /// the entity names they apply to.
        /// </summary>
        public abstract string LastTransferEntitiesName { get; set; }
        public abstract SqlDateTime LastTransfer { get; set; }
        public abstract SqlDateTime LastTransferNow { get; set; }

        public abstract void SetTransferStart(string entity, SqlDateTime startTime);

        #endregion

        #region Constructors
        /// <summary>
        /// Forwards to the base constructor that takes a configuration path.
        /// </summary>
        public SqlDataConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {
        }

        public SqlDataConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        {
        }
        #endregion

        #region Properties
        public bool SkipExportToEs { get; set; }
        public bool SkipDeleteFiles { get; set; }
        public bool ExportNotRegCustomerToES { get; set; }
        public string GroupForExportNotRegCustomerToES { get; set; }
        public bool SkipES { get; set; }

        public string FolderPath { get; set; }

        #endregion

   }
}
