/*
 * Links the data exchange framework to a SQL Server database through the SqlDataConnector base. It
 * supplies the base with a data provider, a transformator, and XML reader and writer objects built
 * around this connector. It builds the SQL connection from the current channel's binding
 * parameters. Continuous-transfer state lives in fields: LastTransfer is bound into the reader's
 * queries, and SetTransferStart collects one start time per entity, which
 * WriteEntityTransferStarts later stores through DBLastTransfer. GetCanDeleteItem can only
 * restrict product deletions after GetXmlReader has created and stored a reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlTypes;

using Quaretix.InShop;
using Quaretix.InShop.Utils;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.MoneyS5Connectors
{
    public sealed class MoneyS5Connector : SqlDataConnector, IContinuousDataAccessProvider
    {
        /// <summary>
        /// Backing value of Conversion; the connector only stores and returns it and never reads it
        /// itself.
        /// </summary>
        Mode _conversion;
        SqlDateTime _LastTransfer;
        SqlDateTime _LastTransferNow;
        string _LastTransferEntitiesName = null;
        /// <summary>
        /// Created on the first SetTransferStart call and keyed by entity name, so it stays null
        /// until a start is recorded.
        /// </summary>
        Dictionary<string, SqlDateTime> _entityTransferStartsTable;
        /// <summary>
        /// Assigned only in GetXmlReader; while it is null, GetCanDeleteItem allows every deletion.
        /// </summary>
        MoneyS5XmlDocumentReader _reader;

        public MoneyS5Connector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, relationDatabase, dataStore)
        {
            useOrderPreferenceLastChangeDate = true;
        }

        public MoneyS5Connector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, relationDatabase, dataStore)
        {
            this.relationDatabase = relationDatabase;
        }

        [ExchangeEntityMapperAttribute()]
        public Mode Conversion
        {
            get { return _conversion; }
            set { this._conversion = value; }
        }

        protected override DataProvider GetDataProvider()
        {
            return new MoneyS5DataProvider(this.Configuration, this.GetRelationDatabase());
        }

        protected override IRelationDatabase GetRelationDatabase()
        {
            return relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new MoneyS5DataTransformator(this.Configuration, this.GetRelationDatabase(), this);
        }

        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
            // Runs before each import and calls TryClear on the configured source file location.
            Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();
        }


        protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
        {
        }

        /// <summary>
        /// Only a Product, under a ConfigName that upper-cases to "PRODUCT" (so "Product" also
        /// matches), with mode 0, while the stored reader has a current transfer entity, reaches
        /// the mode check; every other case returns true.
        /// </summary>
        public override bool GetCanDeleteItem(BaseBusinessObject item, string ConfigName, Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfigItem config, int mode)
        {
            if (item is Product && _reader != null && ConfigName.ToUpper() == "PRODUCT" && mode == 0)
            {
                if (_reader.CurrentTransferEntity != null)
                {
                    // The product import mode, read from the base class, decides the outcome
                    // below.
                    Mode currentMode = this.ImportProduct;

                    switch (currentMode)
                    {
                        // Mirror imports allow deletion without looking anything up.
                        case Mode.AllMirror:
                        case Mode.AllWithFilesMirror:
                            {
                                return true;
                            }

                        // Full imports (All, AllWithFiles) allow deletion only when the product has a
                        // relation record in "Products", so products never linked to Money S5 are
                        // kept.
                        case Mode.All:
                        case Mode.AllWithFiles:
                            {
                                string id = (item as ISObjectBase).UniqueID;

                                bool relationExists = this.relationDatabase.ExistsByInShopID(id, "Products");

                                return relationExists;
                            }

                        // Any other import mode keeps the product from being deleted.
                        default:
                            {
                                return false;
                            }
                    }                    
                }
            }

            return true;
        }        
        
        #region IContinuousDataAccessProvider Members

        public override string LastTransferEntitiesName
        {
            get { return _LastTransferEntitiesName; }
            set { _LastTransferEntitiesName = value; }
        }

        public override SqlDateTime LastTransfer
        {
            get
            {
                return _LastTransfer;
            }
            set
            {
                _LastTransfer = value;
            }
        }

        public override SqlDateTime LastTransferNow
        {
            get
            {
                return _LastTransferNow;
            }
            set
            {

                _LastTransferNow = value;

            }
        }


        public override SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, string entityName)
        {
            return DBLastTransfer.getLastTransfer(dbManager, connector, entityName);
        }

        public void setLastTransfer(DBEngine dbManager, string entityName, SqlDateTime dt)
        {
            DBLastTransfer.setLastTransfer(dbManager, this, entityName, dt);
        }


        /// <summary>
        /// Only the first start time per entity is kept, and later calls for a known entity are
        /// ignored. For example, starts T1 then T2 for "Products" leave T1 stored.
        /// </summary>
        public override void SetTransferStart(string entity, SqlDateTime startTime)
        {

            if (_entityTransferStartsTable == null) _entityTransferStartsTable = new Dictionary<string, SqlDateTime>();
            if (!_entityTransferStartsTable.ContainsKey(entity))
            {
                _entityTransferStartsTable.Add(entity, startTime);
            }

        }

        /// <summary>
        /// Stores each collected start time through setLastTransfer on the engine from GetDbEngine.
        /// The table is not emptied afterwards, so a second call writes the same values again.
        /// </summary>
        public void WriteEntityTransferStarts()
        {
            if (_entityTransferStartsTable == null) return;

            foreach (string entityname in _entityTransferStartsTable.Keys)
            {
                SqlDateTime dt = _entityTransferStartsTable[entityname];

                setLastTransfer(this.GetDbEngine(), entityname, dt);
            }
        }

        #endregion

        #region IXmlInshopDocumentWriterContinuousDataAccessProvider Members

        public bool ImplementXmlWriterElementOperations
        {
            get { return true; }
        }

        public IXmlInshopDocumentWriter GetXmlWriter()
        {
            return new MoneyS5XmlDocumentWriter(this);
        }

        #endregion

        #region IXmlInshopDocumentReaderContinuousDataAccessProvider Members

        public bool ImplementXmlReaderElementOperations
        {
            get { return true; }
        }

        /// <summary>
        /// Each call builds a new reader, whose constructor reads the channel binding through
        /// getSqlDataProvider, and replaces the reader that GetCanDeleteItem consults.
        /// </summary>
        public IXmlInshopDocumentReader GetXmlReader()
        {
            _reader = new MoneyS5XmlDocumentReader(this);
            return _reader;
        }

        #endregion


        public override DBEngine GetDbEngine()
        {
            object dbObject = this.GetRelationDatabase().GetDBEngine();
            // The as cast yields null when the relation database's engine object is not a
            // DBEngine.
            return dbObject as DBEngine;
        }

        #region ISQLDataConnector Members
        public override SQLDataProvider GetSqlDataProvider()
        {
            return getSqlDataProvider();
        }

        /// <summary>
        /// Builds a new provider on every call from the CurrentChannel binding, so a channel must
        /// be current before any call.
        /// </summary>
        public MoneyS5SQLDataProvider getSqlDataProvider()
        {
            // zjisteni parametru DB
            Binding exportBinding = this.CurrentChannel.Binding;

            string dbServerName = exportBinding.GetParameterByName("SQLServerName").Value;
            string dbInstanceName = exportBinding.GetParameterByName("SQLInstanceName").Value;
            // Convert.ToBoolean accepts "True" or "False" in any case and throws a FormatException
            // on other text. The value is passed negated: true makes the provider use SQLID and
            // SQLPassword as an SQL login, and false selects integrated security.
            bool WA = Convert.ToBoolean(exportBinding.GetParameterByName("SQLAuthorization").Value);

            string User = exportBinding.GetParameterByName("SQLID").Value;
            string Password = exportBinding.GetParameterByName("SQLPassword").Value;
            string dbName = exportBinding.GetParameterByName("SQLDB").Value;

            MoneyS5PreferenceWraper wraper = new MoneyS5PreferenceWraper(this.Configuration.PreferenceWraper);

            // Trace: a log folder C:\A\B\C gives the directory C:\A\B, the cut at the last
            // separator gives C:\A, and the temp folder becomes C:\A\Temp.
            string TempPath = System.IO.Path.GetDirectoryName(this.Configuration.LogService.Folder);
            // Throws if the directory path contains no directory separator, because LastIndexOf
            // returns -1.
            TempPath = TempPath.Substring(0, TempPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            TempPath = System.IO.Path.Combine(TempPath, "Temp");
            if (!Directory.Exists(TempPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(TempPath);
                }
                catch
                {
                    // If the folder cannot be created, an empty path goes to the provider and the
                    // call does not fail.
                    TempPath = string.Empty;
                }
            }

            // Data source is "server\instance", or the server alone for an empty instance.
            MoneyS5SQLDataProvider provider = new MoneyS5SQLDataProvider(dbName, String.IsNullOrEmpty(dbInstanceName) ? dbServerName : dbServerName + "\\" + dbInstanceName, !WA, Password, User, wraper.SizeByteDBArrayToTempFile, TempPath);

            string eShopGUID = exportBinding.GetParameterByName("eShopGUID").Value;

            
            // The reader later binds this value as @eShopGUID in its SQL parameters.
            provider.eShopGUID = eShopGUID;

            return provider;
        }
        #endregion
    }
}
