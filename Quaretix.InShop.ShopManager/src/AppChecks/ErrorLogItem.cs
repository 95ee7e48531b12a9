/*
 * Reads rows of the Log_Errors table into plain ErrorLogItem objects. One query lists recent
 * entries above a severity threshold. Two lookups return only the newest row, either overall or
 * for one module and optional action within a day window. Rows are ranked newest first by their
 * row id, not by their timestamp, and the single-row lookups return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class ErrorLogItem
    {
        public DateTime Time;
        public int IDModule;
        public string Action;
        public string Error;
        /// <summary>
        /// Filled only by readErrorLog; the single-row lookups do not select it, so it stays 0 on
        /// their items.
        /// </summary>
        public int Severity;

        /// <summary>
        /// Returns at most 200 entries logged within the last days days, measured from the database
        /// server clock by GetDate, with severity at least minSeverity, newest row id first. It
        /// returns an empty list when none match. For example, days 3 and minSeverity 1 keep
        /// everything from the last 72 hours.
        /// </summary>
        public static List<ErrorLogItem> readErrorLog(DatabaseLayer.DBEngine dbEngine, int days, int minSeverity)
        {
            List<ErrorLogItem> result = new List<ErrorLogItem>();
            string sql = "SELECT TOP 200 datDateTime, intIDModule, strAction, strError, intSeverity from Log_Errors WHERE datDateTime > DateAdd(day, -@days, GetDate()) and intSeverity >= @minSeverity order by intIDRow desc";
            // Both values go in as SQL parameters, and the using block disposes the reader even if
            // reading a row throws.
            using (SqlDataReader reader = dbEngine.ExecuteReader(System.Data.CommandType.Text, sql,
                        new SqlParameter("@days", days),
                        new SqlParameter("@minSeverity", minSeverity)))
            {

                while (reader.Read())
                {
                    DateTime dateTime = reader.GetDateTime(0);
                    int module = reader.GetInt32(1);
                    // GetString and GetInt32 need non-NULL columns; a NULL in any selected column
                    // makes the read throw instead of producing an item.
                    string action = reader.GetString(2);
                    string error = reader.GetString(3);
                    int severity = reader.GetInt32(4);
                    ErrorLogItem item = new ErrorLogItem
                    {
                        Time = dateTime,
                        IDModule = module,
                        Action = action,
                        Error = error,
                        Severity = severity
                    };
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches the newest row of the whole table regardless of age or severity, or null when
        /// the table is empty.
        /// </summary>
        public static ErrorLogItem getLastErrorLog(DatabaseLayer.DBEngine dbEngine)
        {
            string sql = "SELECT TOP 1 datDateTime, intIDModule, strAction, strError from Log_Errors order by intIDRow desc";
            using (SqlDataReader reader = dbEngine.ExecuteReader(System.Data.CommandType.Text, sql))
            {
                if (reader.Read())
                {
                    DateTime dateTime = reader.GetDateTime(0);
                    int module = reader.GetInt32(1);
                    string action = reader.GetString(2);
                    string error = reader.GetString(3);
                    ErrorLogItem item = new ErrorLogItem
                    {
                        Time = dateTime,
                        IDModule = module,
                        Action = action,
                        Error = error
                    };
                    return item;
                }
            }

            return null;

        }



        /// <summary>
        /// Works like the other lookup but is limited to one module, resolved from its name by
        /// GetIDModule, and to rows newer than daysCount days. A null or empty action matches every
        /// action because the SQL treats a NULL parameter as empty; any other action must match
        /// exactly.
        /// </summary>
        public static ErrorLogItem getLastErrorLog(ShopManager shopMan, string ModuleName, string action, int daysCount)
        {
            string sql = @"SELECT TOP 1 datDateTime, intIDModule, strAction, strError 
from Log_Errors 
WHERE intIDModule = @IDModule and (IsNull(@action, '') = '' or strAction = @action)
    and datDateTime > DateAdd(day, -@daysCount, GetDate())
order by intIDRow desc";
            int idModule = shopMan.GetIDModule(ModuleName);
            // A null action is sent as DBNull.Value, because ADO.NET does not send a parameter
            // whose Value is null as SQL NULL.
            using (SqlDataReader reader = shopMan.DBEngine.ExecuteReader(System.Data.CommandType.Text, sql, new SqlParameter("@IDModule", idModule), new SqlParameter("@action", (object)action ?? DBNull.Value), new SqlParameter("@daysCount", daysCount)))
            {
                if (reader.Read())
                {
                    DateTime dateTime = reader.GetDateTime(0);
                    // idModule is reused for the id read back from the row, which the WHERE clause
                    // makes equal to the requested one.
                    idModule = reader.GetInt32(1);
                    string actionName = reader.GetString(2);
                    string error = reader.GetString(3);
                    ErrorLogItem item = new ErrorLogItem
                    {
                        Time = dateTime,
                        IDModule = idModule,
                        Action = actionName,
                        Error = error
                    };
                    return item;
                }
            }

            return null;
        }
    }
}
