using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// An action record for a database query. It implements the same interface as ActionLogRequest
    /// but writes the SQL query, parameters, server name and database name in place of a single
    /// Description field.
    /// </summary>
    public class SQLActionLogRequest : IActionLogRequest
    {
        private Guid actionID;
        private LogFileIdentifier logFileID;
        private int priority;
        private string parameters;
        private DateTime timeStamp;
        private double duration;
        private LogRequestType requestType;
        private ActionType actionType;
        private int userID;
        private int shopID;
        private string message;
        private string sqlQuery;
        private string sqlServerName;
        private string sqlDatabaseName;
        private Object result;

        /// <summary>
        /// The description argument is stored as the query parameters and is returned through
        /// Description. ActionID, ActionType, Duration and Result are left at their defaults for
        /// the caller to fill. ShopID and UserID start at 0.
        /// </summary>
        public SQLActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, string sqlQuery, string sqlServerName, string sqlDatabaseName, string message, string description)
        {
            this.logFileID = logFileIdetifier;
            // The priority is clamped to 1–10 like the other request types.
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.parameters = description;
            this.sqlQuery = sqlQuery;
            this.sqlDatabaseName = sqlDatabaseName;
            this.sqlServerName = sqlServerName;
            // The timestamp is taken at construction, so it marks when the request object was
            // built.
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            shopID = 0;
            userID = 0;
        }
        
        #region Metody rozhrani - IActionLogRequest

        /// <summary>
        /// Identifikuje log file do ktereho se pozadavek zaloguje 
        /// </summary>
        public LogFileIdentifier LogFileID
        {
            get { return logFileID; }
            set { logFileID = value; }
        }
        /// <summary>
        /// Priorita udalosti, ktera je prave logovana
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set
            {
                // Clamps exactly like CheckBoundary.
                if (value < PriorityBoundariesChecker.minBoundaryValue)
                    priority = PriorityBoundariesChecker.minBoundaryValue;
                else if (value > PriorityBoundariesChecker.maxBoundaryValue)
                    priority = PriorityBoundariesChecker.maxBoundaryValue;
                else
                    priority = value;
            }
        }
        /// <summary>
        /// K cemu je query urceno?
        /// </summary>
        public string Description
        {
            // Description reads and writes the parameters field. Text set here appears in the
            // Parameters column of the log line.
            get { return parameters; }
            set { parameters = value; }
        }
        /// <summary>
        /// Cas udalosti - pokud neni nastaven, je automaticky nastaven na cas vytvoreni instance nove tridy
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        /// <summary>
        /// Doba behu zalogovane akce
        /// </summary>
        public double Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        /// <summary>
        /// Urcuje zavaznost hlaseni
        /// </summary>
        public LogRequestType RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }
        /// <summary>
        /// Urcuje o jaky typ Action se jedna ActionStart/ActionFinish
        /// </summary>
        public ActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }
        /// <summary>
        /// Unikatni identifikator dvojIce ActionStart / ActionFinish
        /// </summary>
        public Guid ActionID
        {
            get { return actionID; }
            set { actionID = value; }
        }
        /// <summary>
        /// SQL otazka
        /// </summary>
        public string SQLQuery
        {
            // This value is written twice in each line, as field 9 and as field 13 after the tag.
            get { return sqlQuery; }
            set { sqlQuery = value; }
        }
        /// <summary>
        /// Nazev serveru
        /// </summary>
        public string SqlServerName
        {
            get { return sqlServerName; }
            set { sqlServerName = value; }
        }
        /// <summary>
        /// ID uzivatele, ktery udalost vyvolal. Hodnota 0 - neurceno
        /// </summary>
        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        /// <summary>
        /// ID prodejny, na ktere byla udalost vyvolana. Hodnota 0 - neurceno
        /// </summary>
        public int ShopID
        {
            get { return shopID; }
            set { shopID = value; }
        }
        /// <summary>
        /// Popis okolnosti provedeni, nazev procedury atp.
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        /// <summary>
        /// Nazev DB nad kterou se vola SQL
        /// </summary>
        public string SqlDatabaseName
        {
            get { return sqlDatabaseName; }
            set { sqlDatabaseName = value; }
        }
        /// <summary>
        /// Vysledek SQL zprávy
        /// </summary>
        public Object Result
        {
            // Written only in AF lines. A null result is written as (void).
            get { return result; }
            set { result = value; }
        }
        #endregion

        #region Prepsana metoda ToString()

        /// <summary>
        /// Prepsana metoda ToString() ktera vraci radky do log filu.
        /// Prvni znaky: 'AS' pro ActionStart nebo 'AF' pro ActionFinish, pak strednik ';'
        /// Dalsi polozky oddelene strednikem: Priority;ID;TimeStamp;ShopID;UserID;Machine name;LogType;Message;SQLQuery;Parameters;ServerName;DatabaseName;SQLQuery
        /// U 'AF' nasleduji jeste Result;Duration
        /// </summary>
        public override string ToString()
        {
            // The same duration rules as ActionLogRequest apply. Exactly -1.0 gives an empty
            // field, and other values are seconds times 1000 in en-US format. An AS line has 13
            // fields after the tag. An AF line has 15, adding Result and Duration. Any type other
            // than ActionStart is written as AF.
            string sDuration;
            if (duration == -1.0)
                sDuration = String.Empty;
            else
                sDuration = (duration * 1000d).ToString(new System.Globalization.CultureInfo("en-US"));
            // L1: Priority;L2: ID;L3: TimeStamp;L4: ShopID;L5: UserID;L6: Machine name;L7: LogType;L8: Message;L9: SQLQuery;L10: Parameters;L11: ServerName;L12: DatabaseName;L13: SQLQuery
            if (actionType == ActionType.ActionStart)
                return String.Format(
                    "AS;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}",
                    priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(this.timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(sqlQuery), QuoteString(parameters), QuoteString(sqlServerName), QuoteString(sqlDatabaseName), QuoteString(sqlQuery));

            // AF: stejne polozky jako AS, navic RESULT;DURATION

            return String.Format(
                "AF;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14}",
                priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(this.timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(sqlQuery), QuoteString(parameters), QuoteString(sqlServerName), QuoteString(sqlDatabaseName), QuoteString(sqlQuery), QuoteString((result != null) ? result.ToString() : "(void)"), sDuration);
        }
        /// <summary>
        /// The same quoting as the other request types. A long query of 100 or more characters is
        /// always quoted, and its CRLFs, CRs and LFs become tabs, so it stays on one line.
        /// </summary>
        private string QuoteString(string s)
        {
            if (s == null || s == String.Empty)
                return "";
            if (s.Length < 100 && s.IndexOf('"') == -1 && s.IndexOf(' ') == -1 && s.IndexOf(';') == -1)
                return s.Replace("\r\n", "\t").Replace('\r', '\t').Replace('\n', '\t');
            return "\"" + s.Replace("\r\n", "\t").Replace('\r', '\t').Replace('\n', '\t').Replace("\"", "\"\"") + "\"";
        }

        #endregion
    }
}
