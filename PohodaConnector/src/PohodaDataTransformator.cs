/*
 * Transformation stage for the Pohoda connector. The base DataConnectorTransformator gets a
 * PohodaXslExtension over the same configuration and relation database, and its ConnectorTypeName
 * is set to the PohodaConnector type name.
 */
using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

using System.Xml.XPath;
using System.Xml.Xsl;

namespace Quaretix.InShop.PohodaConnectors
{
    class PohodaDataTransformator : DataConnectorTransformator
    {
        public PohodaDataTransformator(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            base.XslExtensions.Add(new XslExtensionItem(new PohodaXslExtension(configuration, relationDatabase)));
            
            // typeof(...).Name yields the plain string PohodaConnector, without namespace.
            base.ConnectorTypeName = typeof(PohodaConnector).Name;
        }
    }
}
