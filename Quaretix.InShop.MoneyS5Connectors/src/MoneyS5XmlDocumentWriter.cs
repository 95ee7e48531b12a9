/*
 * Adapts the SQL-to-XML document writer to the Money S5 connector, passing the connector to the
 * base constructor and keeping a typed reference in _connector.
 */
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.XsltExtensions.XPath;
using Quaretix.InShop.DataConnectors.Log;
using System.Data.Common;
using Quaretix.InShop.DataConnectors.XsltExtensions;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.Xml.Xsl;
using System.Data.SqlTypes;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.MoneyS5Connectors.Utils;
using Quaretix.InShop.DataConnectors.Dictionary;
using Quaretix.InShop.DataConnectors.Relations;


namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5XmlDocumentWriter : SqlAsXmlDocumentWriter
    {
        /// <summary>
        /// Same connector object that was given to the base, held here with its Money S5 type.
        /// </summary>
        MoneyS5Connector _connector;
        
        public MoneyS5XmlDocumentWriter(MoneyS5Connector connector): base(connector)
        {
            _connector = connector;
        }


    }
}
