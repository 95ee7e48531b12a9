/*
 * Pohoda-specific data connector. It plugs a PohodaDataProvider and a PohodaDataTransformator,
 * both built over the same Configuration and relation database, into the DataConnector base. It
 * exposes three Mode properties marked with ExchangeEntityMapperAttribute. Before an import runs,
 * it switches how product levels are imported according to the UseStorageTreeAsLevels preference.
 */
using System.Collections.Generic;
using System.Xml.Xsl;

using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Log.File;

namespace Quaretix.InShop.PohodaConnectors
{
    public sealed class PohodaConnector : DataConnector
    {
        #region member

        private Mode _listAccountingUnit;
        private Mode _conversion;

        //Mode for import codebook.
        private Mode _importCodebooks;
        #endregion member

        public PohodaConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {
            // Only the path-based constructor sets this flag; the Configuration-based constructor
            // below leaves the base value as it is.
            base.useOrderPreferenceLastChangeDate = true;
        }

        public PohodaConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        { }

        [ExchangeEntityMapperAttribute]
        public Mode ListAccountingUnit
        {
            get { return _listAccountingUnit; }
            set { _listAccountingUnit = value; }
        }

        [ExchangeEntityMapperAttribute]
        public Mode ImportCodebooks
        {
            get { return _importCodebooks; }
            set { _importCodebooks = value; }
        }


        [ExchangeEntityMapperAttribute]
        public Mode Conversion 
        {
            get { return _conversion; }
            set { _conversion = value; }
        }

        protected override DataProvider GetDataProvider()
        {
            // A new provider is built on each call, sharing the connector's Configuration and
            // relation database.
            return new PohodaDataProvider(Configuration, GetRelationDatabase());
        }

        protected override IRelationDatabase GetRelationDatabase()
        {
            return relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new PohodaDataTransformator(Configuration, GetRelationDatabase());
        }

        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
            PohodaPreferenceWraper pService = Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
            foreach (var item in items)
            {
                // For every entity named ImportProduct, exactly one of the two level sources is
                // enabled. With the preference true, the Levels route of the Product transfer runs
                // and the separate Levels transfer is disabled; with false it is the other way
                // round. Both casts to Transform throw if the transfer is of another type.
                if (item.Name == "ImportProduct")
                {
                    ((Transform)item.GetTransferByID("Product")).GetRouteByID("Levels").IsEnable = pService.UseStorageTreeAsLevels;
                    ((Transform)item.GetTransferByID("Levels")).IsEnable = !pService.UseStorageTreeAsLevels;
                }
            }
        }
    }
}
