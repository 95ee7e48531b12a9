/*
 * Works as the base DataConnectorTransformator but registers one extra XSL extension, a
 * MoneyS5XslExtension built from the same configuration, relation database and connector.
 */
using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Events;
using Quaretix.InShop.DataConnectors.LanguageResources;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.MoneyS5Connectors
{
    class MoneyS5DataTransformator : DataConnectorTransformator
    {
        public MoneyS5DataTransformator(Configuration configuration, IRelationDatabase relationDatabase, MoneyS5Connector connector)
            :base(configuration, relationDatabase)
        {
            // The extension gets the connector instance itself, not a copy of its settings.
            this.XslExtensions.Add(new XslExtensionItem(new MoneyS5XslExtension(configuration, relationDatabase, connector)));
        }
    }
}
