/*
 * Declares a WMI event class for SQL action records. Each public field, including the query text,
 * parameters, server and database, becomes a property of the fired event.
 */
using System.Management;
using System.Management.Instrumentation;

namespace Quaretix.InShop.Misc.Logging
{
    public class WMISQLActionLogRequest : BaseEvent
    {
        public int LogFileID;
        public int Priority;
        public string Message;
        public string SqlQuery;
        public string SqlParameters;
        public string SqlDatabaseName;
        public string SqlServerName;
        public long TimeStamp;
        public int RequestType;
        public string ActionID;
        public int ShopID;
        public int UserID;
        public double Duration;
        public bool ActionType;
    }
}
