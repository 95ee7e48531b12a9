/*
 * Connects the universal XML data provider and transformator to the DataConnector base and exposes
 * four Mode settings, each property marked with ExchangeEntityMapper. Both factory methods receive
 * the same Configuration and the relation database that the base constructor was given. Before an
 * export, the export template and target data locations are emptied. Import needs no preparation
 * here, because the provider's Select clears its own locations.
 */
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;
using System.Collections.Generic;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    public sealed class UniversalXMLConnector : DataConnector
    {
        private Mode _conversion;
        private Mode _importCodebooks;
        private Mode _importInvoices;
        private Mode _exportInvoices;

        public UniversalXMLConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {
            // Only the constructor that takes a configuration path turns this flag on. The
            // constructor that takes a ready Configuration leaves the base value unchanged.
            useOrderPreferenceLastChangeDate = true;
        }

        public UniversalXMLConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        {
        }

        [ExchangeEntityMapper()]
        public Mode ImportCodebooks
        {
            get
            {
                return _importCodebooks;
            }
            set
            {
                _importCodebooks = value;
            }
        }

        [ExchangeEntityMapper()]
        public Mode ImportInvoices
        {
            get
            {
                return _importInvoices;
            }
            set
            {
                _importInvoices = value;
            }
        }

        [ExchangeEntityMapper()]
        public Mode ExportInvoices
        {
            get
            {
                return _exportInvoices;
            }
            set
            {
                _exportInvoices = value;
            }
        }

        [ExchangeEntityMapper()]
        public Mode Conversion
        {
            get
            {
                return _conversion;
            }
            set
            {
                _conversion = value;
            }
        }


        /// <summary>
        /// The provider and the transformator are built separately, but they share one
        /// Configuration and one relation database instance.
        /// </summary>
        protected override DataProvider GetDataProvider()
        {
            return new UniversalXMLDataProvider(Configuration, GetRelationDatabase());
        }

        /// <summary>
        /// Returns the relation database passed to the base constructor, so every component built
        /// here uses that same instance.
        /// </summary>
        protected override IRelationDatabase GetRelationDatabase()
        {
            return base.relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new UniversalXMLDataTransformator(Configuration, GetRelationDatabase());
        }

        /// <summary>
        /// Nothing is prepared before import; Select in the provider clears the template, source,
        /// target and request locations itself.
        /// </summary>
        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
        }

        /// <summary>
        /// Both export locations are cleared before each export, so the folders hold only what this
        /// run writes, as far as TryClear manages.
        /// </summary>
        protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
        {
            Configuration.Channels.Export.Locations.TemplateLocation.TryClear();
            Configuration.Channels.Export.Locations.TargetDataLocation.TryClear();
        }
    }
}
