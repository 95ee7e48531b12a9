/*
 * Writer for this connector that adds no behaviour of its own to SqlAsXmlDocumentWriter. Its
 * constructor passes the connector to the base class and keeps a typed reference to it.
 */
using Quaretix.InShop.DataConnectors.DataHolderEntity;
using Quaretix.InShop.DataConnectors.DataHolderEntity.AttributeHolderEntity;
using Quaretix.InShop.DataConnectors.DataHolderEntity.HolderEntity;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using System.Data.SqlClient;

namespace Quaretix.InShop.MoneySxConnectors
{
    public class MoneySxXmlDocumentWriter : SqlAsXmlDocumentWriter
    {
        private MoneySxConnector _connector;

        public MoneySxXmlDocumentWriter(MoneySxConnector connector)
            : base(connector)
        {
            this._connector = connector;
        }
    }
}
