/*
 * Supplies the SqlAsXmlDocumentReader base with the query formatting and SQL parameters it runs
 * source queries with, taking values from the connector's state. The SQL provider is fetched from
 * the connector once, at construction. CreateSqlParameters binds @LastTransfer and @eShopGUID, and
 * getLastTransferParameterValue turns the first of these back into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Data.SqlClient;

using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Utils;
using Quaretix.InShop.BusinessLayer;



using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.MoneyS5Connectors
{
    class MoneyS5XmlDocumentReader : SqlAsXmlDocumentReader
    {
        private MoneyS5Connector _connector;
        private MoneyS5SQLDataProvider _sqlProvider;

        public MoneyS5XmlDocumentReader(MoneyS5Connector connector)
            : base(connector)
        {
            _connector = connector;          
            // The provider is taken once, so later changes to the channel binding are not seen by
            // this reader.
            _sqlProvider = _connector.getSqlDataProvider();
        }

        public override string getFormatedQuery(string Query, string Column)
        {
            // Query is a format string whose {0} receives Column; any other braces in Query must
            // be doubled, or String.Format throws.
            return String.Format(Query, Column);
        }

        public override void CreateSqlParameters()
        {
            List<SqlParameter> lstParams = new List<SqlParameter>();

            // Order matters: getLastTransferParameterValue reads index 0 as this parameter.
            lstParams.Add(new SqlParameter("@LastTransfer", _connector.LastTransfer));
            lstParams.Add(new SqlParameter("@eShopGUID", _sqlProvider.eShopGUID));
            

            base.SqlParametrs = lstParams.ToArray();
        }

        public override String getSqlParametrToLog()
        {
            return String.Empty;            
        }


        public override String getLastTransferParameterValue()
        {            
            // This relies on CreateSqlParameters having run; otherwise SqlParametrs holds no
            // parameters to read.
            SqlParameter param = base.SqlParametrs[0];

            // A DBNull value gives an empty string; otherwise the SqlDateTime is formatted with
            // the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss.
            if (param.Value != System.DBNull.Value)
            {
                System.Data.SqlTypes.SqlDateTime sqldt = (System.Data.SqlTypes.SqlDateTime)param.SqlValue;
                return ((DateTime)sqldt).ToString("s");
            }
            else
            {
                return "";
            }           
        }        
    }
}
