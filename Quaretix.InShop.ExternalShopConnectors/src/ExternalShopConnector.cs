/*
 * Plugs the external-shop import into the generic DataConnector pipeline. The base class gets a
 * new ExternalShopDataProvider to fetch source files and a new ExternalShopDataTransformator for
 * the XSL transformation, both built from the same Configuration and relation database. Before an
 * import runs, the import source file location is cleared. Any export request fails at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.ExternalShopConnectors
{
    public sealed class ExternalShopConnector : DataConnector
    {
        public ExternalShopConnector(String configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {

        }

        public ExternalShopConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        {

        }

        #region from DataConnector

        protected override DataProvider GetDataProvider()
        {
            // A new provider is built on every call, so no state from an earlier selection carries
            // over.
            return new ExternalShopDataProvider(Configuration, GetRelationDatabase());
        }

        protected override IRelationDatabase GetRelationDatabase()
        {
            // Returns the database the base class received in the constructor; the provider and
            // the transformator both get it through this method.
            return relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new ExternalShopDataTransformator(Configuration, GetRelationDatabase());
        }

        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
            // Clearing first means the import sees only the files fetched for this run, not ones
            // left by an earlier run.
            Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();
        }

        protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
        {
            // Throwing here stops an export before the base class does any export work.
            throw new Exception("Export is not supported!");
        }

        #endregion
    }
}
