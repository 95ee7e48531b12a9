/*
 * Defines the exception type that SQLDataProvider.CreateItemRowsObjTable throws when its query
 * fails; it only passes the usual message, inner-exception and parameterless constructors on to
 * its EXmlInshopDocumentReader base.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    using System;
    using Quaretix.InShop.Misc.XML.XPathFastReader;
    using Quaretix.InShop.DataConnectors.Configurations;
    using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;

    public class ESQLDataProvider : EXmlInshopDocumentReader
    {
        public ESQLDataProvider(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ESQLDataProvider(string message) : base(message)
        {
        }

        public ESQLDataProvider()
        {
        }
    }
}
