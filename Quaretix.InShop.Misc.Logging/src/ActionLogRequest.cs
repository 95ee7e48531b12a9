/*
 * Holds one action log entry and renders it with ToString as a single semicolon-separated line,
 * either an AS (start) or an AF (finish) record. Each constructor fills whatever it is not given
 * with defaults: DefaultLog, the current local time, Information, 0 for shop and user, and an
 * empty description. Each priority argument is clamped through
 * PriorityBoundariesChecker.CheckBoundary. No constructor takes ActionType, ActionID, Result or
 * Duration, so the caller assigns them through properties before the line is rendered. ToString
 * reads the fields only when it is called, picks the layout from ActionType, and passes each text
 * field through QuoteString, so that embedded semicolons or line breaks cannot split a record.
 */
using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// V pripade, ze se bude chtit vytvorit instance nove tridy, ktera implementuje rozhrani IActionLogRequest, nove implementovana
    /// trida musi v metode ToString() vracet data pro logfile v nasledujicim tvaru:
    /// Prvni znaky: vzdy se pouzije v metode <B>ToString()</B> 'AS' pro ActionStart nebo 'AF' pro ActionFinish
    /// Dalsi znak: strednik ';'
    /// Dalsi polozky oddelene strednikem: Priority;ID;TimeStamp;ShopID;UserID;Machine name;LogType;Message;Description
    /// U 'AF' nasleduji jeste Result;Duration
    /// </summary>
    public class ActionLogRequest : IActionLogRequest
    {
        /// <summary>
        /// No constructor sets this, so it keeps the default Guid until ActionID is assigned. Both
        /// the AS and the AF layout write it as the second field.
        /// </summary>
        private Guid actionID;
        /// <summary>
        /// ToString does not write this. Constructors without a LogFileIdentifier argument use
        /// LogFileIdentifier.DefaultLog.
        /// </summary>
        private LogFileIdentifier logFileID;
        /// <summary>
        /// Kept within 1..10: constructors pass it through CheckBoundary and the Priority setter
        /// clamps the same way, so 0 becomes 1 and 15 becomes 10.
        /// </summary>
        private int priority;
        /// <summary>
        /// Message and description pass through QuoteString, so a null value here becomes an empty
        /// field rather than an exception.
        /// </summary>
        private string message;
        private string description;
        /// <summary>
        /// Rendered as d.M.yyyy HH:mm:ss.fff. That text always contains a space, so QuoteString
        /// always wraps this field in quotes.
        /// </summary>
        private DateTime timeStamp;
        /// <summary>
        /// Only the AF line shows this, multiplied by 1000. The value -1.0 gives an empty field. No
        /// constructor sets it, so it renders as 0 unless Duration is assigned.
        /// </summary>
        private double duration;
        /// <summary>
        /// Written into the line as its integer value, not as the enum name.
        /// </summary>
        private LogRequestType requestType;
        /// <summary>
        /// Selects the layout in ToString: ActionStart gives the AS line, and any other value gives
        /// the AF line. No constructor sets it.
        /// </summary>
        private ActionType actionType;
        private int userID;
        private int shopID;
        /// <summary>
        /// Only the AF line shows this, via its own ToString(); null is written as (void).
        /// </summary>
        private object result;

        #region Konstruktory

        /// <summary>
        /// Sets priority 10 directly, without CheckBoundary, which is the top of the allowed range.
        /// Message and description start empty rather than null.
        /// </summary>
        public ActionLogRequest()
        {
            logFileID = LogFileIdentifier.DefaultLog;
            priority = 10;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            userID = 0;
            shopID = 0;
            message = String.Empty;
            description = String.Empty;
        }
        /// <summary>
        /// The time stamp is taken as given instead of DateTime.Now. User and shop stay 0.
        /// </summary>
        public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            userID = 0;
            shopID = 0;
        }
        /// <summary>
        /// Same as the previous overload, except that the request goes to DefaultLog.
        /// </summary>
        public ActionLogRequest(int priority, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            userID = 0;
            shopID = 0;
        }
        /// <summary>
        /// The time stamp is the moment of construction, not the moment the line is later rendered
        /// or written.
        /// </summary>
        public ActionLogRequest(int priority, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            userID = 0;
            shopID = 0;
        }
        /// <summary>
        /// Description is String.Empty, which QuoteString renders as an empty field.
        /// </summary>
        public ActionLogRequest(int priority, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            userID = 0;
            shopID = 0;
        }
        /// <summary>
        /// Shortest form: Information type, empty description, current time, default log file.
        /// </summary>
        public ActionLogRequest(int priority, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            userID = 0;
            shopID = 0;
        }        
        
        /// <summary>
        /// First group of overloads taking a user ID; shop is still 0.
        /// </summary>
        public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
        }
        /// <summary>
        /// Same as the overload above, but with the current time as time stamp.
        /// </summary>
        public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
        }
        /// <summary>
        /// Without a request type the entry is Information.
        /// </summary>
        public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            shopID = 0;
        }

        /// <summary>
        /// DefaultLog variants with a user ID follow, in the same pattern as the overloads without
        /// one.
        /// </summary>
        public ActionLogRequest(int priority, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
        }
        public ActionLogRequest(int priority, int userID, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
        }
        /// <summary>
        /// Empty description, current time, the given type.
        /// </summary>
        public ActionLogRequest(int priority, int userID, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
        }
        /// <summary>
        /// Information type, empty description, current time.
        /// </summary>
        public ActionLogRequest(int priority, int userID, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            shopID = 0;
        }

        /// <summary>
        /// From here on the overloads set both IDs. Shop comes before user, and both are int, so
        /// swapping the two arguments still compiles and silently puts each value in the other
        /// field.
        /// </summary>
        public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
        }

        /// <summary>
        /// As above, but written to DefaultLog.
        /// </summary>
        public ActionLogRequest(int priority, int shopID, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
        }
        /// <summary>
        /// The current time is taken as time stamp.
        /// </summary>
        public ActionLogRequest(int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
        }
        /// <summary>
        /// Empty description; the type is passed in.
        /// </summary>
        public ActionLogRequest(int priority, int shopID, int userID, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
        }
        /// <summary>
        /// Information type, empty description, current time.
        /// </summary>
        public ActionLogRequest(int priority, int shopID, int userID, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            this.shopID = shopID;
        }

        #endregion

        #region Metody rozhrani - IActionLogRequest
        /// <summary>
        /// Identifikuje log file do ktereho se pozadavek zaloguje 
        /// </summary>
        public LogFileIdentifier LogFileID
        {
            get { return logFileID; }
            // Changing this after construction has no effect on the rendered line, because
            // ToString does not include it.
            set { logFileID = value; }
        }
        /// <summary>
        /// Priorita udalosti, ktera je prave logovana
        /// </summary>
        public int Priority
        {
            get { return priority; }
            // Clamps exactly as CheckBoundary does: -3 becomes 1, 42 becomes 10, and 7 stays 7. A
            // caller therefore never sees an out-of-range priority read back.
            set 
            { 
                if(value < PriorityBoundariesChecker.minBoundaryValue) 
                    priority = PriorityBoundariesChecker.minBoundaryValue; 
                else if(value > PriorityBoundariesChecker.maxBoundaryValue)
                    priority = PriorityBoundariesChecker.maxBoundaryValue;
                else
                    priority = value;
            }
        }
        /// <summary>
        /// Hlavni popis udalosti
        /// </summary>
        public string Message
        {
            get { return message; }
            // A value containing ';', a space or a quote, or a value of 100 or more characters, is
            // written in quotes.
            set { message = value; }
        }
        /// <summary>
        /// Muzeme zde uvest detailnejsi popis udalosti
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Cas udalosti - pokud neni nastaven, je automaticky nastaven na cas vytvoreni instance nove tridy
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            // The time stamp is never refreshed automatically, so a request reused for a later
            // event keeps the old time unless this is set.
            set { timeStamp = value; }
        }
        /// <summary>
        /// Doba behu zalogovane akce
        /// </summary>
        public double Duration
        {
            // Multiplied by 1000 in ToString, so 0.25 is written as 250. Assign -1.0 to leave the
            // field empty.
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
            // Must be set to ActionStart for an AS line. Leaving it at its default picks the AF
            // layout unless that default is ActionStart.
            get { return actionType; }
            set { actionType = value; }
        }
        /// <summary>
        /// Unikatni identifikator dvojIce ActionStart / ActionFinish
        /// </summary>
        public Guid ActionID
        {
            // Written upper-case: 36 hex digits and hyphens with no space, quote or semicolon, so
            // the field is never quoted.
            get { return actionID; }
            set { actionID = value; }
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
        /// Vysledek akce
        /// </summary>
        public object Result
        {
            get { return result; }
            // The value's ToString() is taken when the line is rendered, not when it is assigned.
            set { result = value; }
        }
        #endregion

        #region Prepsana metoda ToString()

        /// <summary>
        /// Prepsana metoda ToString() ktera vraci radky do log filu.
        /// Prvni znaky: 'AS' pro ActionStart nebo 'AF' pro ActionFinish, pak strednik ';'
        /// Dalsi polozky oddelene strednikem: Priority;ID;TimeStamp;ShopID;UserID;Machine name;LogType;Message;Description
        /// U 'AF' nasleduji jeste Result;Duration
        /// </summary>
        public override string ToString()
        {
            // Duration text is built first, because only the AF layout uses it as its last field.
            string sDuration;
            // The exact comparison with -1.0 means only that value gives an empty DURATION field.
            // Any other value is multiplied by 1000 and formatted with en-US, so the decimal
            // separator is a dot whatever the thread culture is; for example 0.25 gives 250.
            if (duration == -1.0)
                sDuration = String.Empty;
            else
                sDuration = (duration * 1000d).ToString(new System.Globalization.CultureInfo("en-US"));
            // L1: Priority;L2: ID;L3: TimeStamp;L4: ShopID;L5: UserID;L6: Machine name;L7: LogType;L8: Message;L9: Description;
            if(actionType == ActionType.ActionStart)
                return String.Format(
                    "AS;{0};{1};{2};{3};{4};{5};{6};{7};{8}",
                    priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(this.timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description));
            
            // AF;PRIOR;GUID;TIMESTAMP;SHOPID;USERID;MACHINE;TYPE;MESSAGE;DESCRIPTION;RESULT;DURATION

            return String.Format(
                "AF;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}",
                priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(this.timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description), QuoteString((result != null) ? result.ToString() : "(void)"), sDuration);
        }
        /// <summary>
        /// The same quoting rules as MessageLogRequest apply. Null or empty becomes an empty field.
        /// Values of 100 or more characters, or containing a space, a quote or a semicolon, are quoted with
        /// inner quotes doubled. CRLF, CR and LF become a tab.
        /// </summary>
        private string QuoteString(string s)
        {
            // Null and empty both produce nothing between the two semicolons, e.g. ...;Msg;; when
            // the description is empty.
            if (s == null || s == String.Empty)
                return "";
            // The bare branch still replaces line breaks. "x\ny" becomes x, a tab, then y, with no
            // quotes, because a tab is not one of the characters that force quoting.
            if (s.Length < 100 && s.IndexOf('"') == -1 && s.IndexOf(' ') == -1 && s.IndexOf(';') == -1)
                return s.Replace("\r\n","\t").Replace('\r', '\t').Replace('\n', '\t');
            // CRLF is replaced before lone CR and LF, so "a\r\nb" yields one tab between a and b
            // rather than two. Quote doubling comes last and only touches characters that were
            // already quotes.
            return "\"" + s.Replace("\r\n", "\t").Replace('\r', '\t').Replace('\n', '\t').Replace("\"", "\"\"") + "\"";
        }

        #endregion
    }
}
