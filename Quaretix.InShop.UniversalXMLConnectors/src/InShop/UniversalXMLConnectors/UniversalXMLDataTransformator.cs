/*
 * A transformator for the universal XML connector: it registers the universal XML XSLT extension,
 * built from the same configuration and relation database, and sets the connector type name to
 * "UniversalXMLConnector".
 */
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.UniversalXMLConnectors
{
	internal class UniversalXMLDataTransformator : DataConnectorTransformator
	{
		public UniversalXMLDataTransformator(Configuration configuration, IRelationDatabase relationDatabase)
			: base(configuration, relationDatabase)
		{
			base.XslExtensions.Add(new XslExtensionItem(new UniversalXMLXslExtension(configuration, relationDatabase)));
			base.ConnectorTypeName = typeof(UniversalXMLConnector).Name;
		}
	}
}
