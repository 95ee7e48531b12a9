/*
 * Reads and writes per-connector, per-entity "last transfer" timestamps kept as text rows in the
 * SVR_GARBAGE key/value table. Keys have the form LAST_TRANSFER_{connector}_{entity}. Values are
 * written as "yyyy-MM-ddTHH:mm:ss". The DataConnector overloads reduce the connector to a short
 * name and delegate to the string overloads. Every write runs a single SQL batch and then calls
 * CommitTransaction on the same DBEngine.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataConnectors
{
    public static class DBLastTransfer
    {
        public static SqlDateTime getLastTransfer(DBEngine dbManager, string connectorName, string entityName)
        {
            // Returned unchanged when the row is missing, and also stored as the default value in
            // that case.
            SqlDateTime dt = SqlDateTime.MinValue;

            //čteme z databáze
            string cmdTxt = string.Format("SELECT strValue From [SVR_GARBAGE] WHERE strKEY = 'LAST_TRANSFER_{0}_{1}'", EscapeSqlLiteral(connectorName), EscapeSqlLiteral(entityName));
            object result = dbManager.ExecuteScalar(connectorName + ".getLastTransfer", System.Data.CommandType.Text, cmdTxt, null);

            if (result != null)
            {
                string txt = result.ToString();
                try
                {
                    // First tries the exact format that setLastTransfer and the default insert
                    // write. Any other stored text falls through to Convert.ToDateTime.
                    dt = DateTime.ParseExact(txt, "yyyy-MM-ddTHH:mm:ss", null);
                }
                catch
                {
                    dt = Convert.ToDateTime(txt);
                }
            }
            else
            {
                // Casting SqlDateTime.MinValue yields the smallest date SQL Server's datetime
                // accepts, so the default row can be written with the same format as normal
                // values.
                DateTime dtt = (DateTime)dt;
                string sDate = dtt.ToString("yyyy-MM-ddTHH:mm:ss");

                //Uložíme víchozí hodnotu
                string strSQL = string.Format(@"IF NOT EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = 'LAST_TRANSFER_{0}_{1}') INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES ('LAST_TRANSFER_{0}_{1}', '{2}')",
                                               EscapeSqlLiteral(connectorName), EscapeSqlLiteral(entityName), sDate);
                dbManager.ExecuteNonQuery(connectorName + ".SaveLastTransfer", CommandType.Text, strSQL);
                // The insert is committed here, so a first call for a key leaves a persisted row
                // even if the caller never commits.
                dbManager.CommitTransaction();
            }

            return dt;
        }


        public static SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, string entityName)
        {
            String connectorName = connector.ToString();
            // Keeps the text after the last dot. For example, "A.B.XmlConnector" becomes
            // "XmlConnector". With no dot, LastIndexOf returns -1, so the whole string is kept.
            connectorName = connectorName.Substring(connectorName.LastIndexOf('.') + 1);

            return getLastTransfer(dbManager, connectorName, entityName);
        }


        public static void setLastTransfer(DBEngine dbManager, string connectorName, string entityName, SqlDateTime dt)
        {
            // The explicit cast throws SqlNullValueException when dt is SqlDateTime.Null.
            DateTime dtt = (DateTime)dt;
            string sDate = dtt.ToString("yyyy-MM-ddTHH:mm:ss");
            // One batch acts as an upsert: it inserts the key if it is absent, otherwise it
            // updates the stored value.
            string strSQL = string.Format(@"IF NOT EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = 'LAST_TRANSFER_{0}_{1}')
                                                   INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES ('LAST_TRANSFER_{0}_{1}', '{2}')
                                            ELSE
                                                   UPDATE SVR_GARBAGE SET strValue = '{2}' WHERE strKEY = 'LAST_TRANSFER_{0}_{1}'",
                                            EscapeSqlLiteral(connectorName), EscapeSqlLiteral(entityName), sDate);

            dbManager.ExecuteNonQuery(connectorName + ".setLastTransfer", CommandType.Text, strSQL);
            dbManager.CommitTransaction();
        }

        public static void setLastTransfer(DBEngine dbManager, DataConnector connector, string entityName, SqlDateTime dt)
        {
            String connectorName = connector.ToString();
            connectorName = connectorName.Substring(connectorName.LastIndexOf('.') + 1);

            setLastTransfer(dbManager, connectorName, entityName, dt);
        }


        /// <summary>
        /// Only for compatibility with old connectors version
        /// </summary>
        public static DateTime getLastExportTransfer_OldVersion(DBEngine dbManager, string entityName)
        {
            // Without a row, the result is the minimum SQL datetime, matching getLastTransfer's
            // default. Unlike getLastTransfer, this method writes nothing.
            DateTime dt = SqlDateTime.MinValue.Value;
            // The legacy key is always upper-cased, for example "product" is looked up as
            // ES_EXPORT_PRODUCT.
            entityName = entityName.ToUpper();
            string cmdTxt = string.Format("SELECT strValue From [SVR_GARBAGE] WHERE strKEY='ES_EXPORT_{0}'", EscapeSqlLiteral(entityName));
            object result = dbManager.ExecuteScalar("", System.Data.CommandType.Text, cmdTxt, null);

            if (result != null)
            {
                string sDate = result.ToString();
                try
                {
                    dt = DateTime.ParseExact(sDate, "yyyy-MM-ddTHH:mm:ss", null);
                }
                catch
                {
                    // If this parse also fails, TryParse leaves dt as DateTime.MinValue rather
                    // than the SQL minimum set above.
                    DateTime.TryParse(sDate, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat, DateTimeStyles.None, out dt);
                }
            }
            return dt;
        }

        /// <summary>
        /// Zdvojí apostrofy, aby hodnota mohla být bezpečně vložena do SQL řetězce
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each apostrophe, so "a'b" is embedded as 'a''b'. A null input stays null,
            // and string.Format then inserts it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
