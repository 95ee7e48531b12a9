/*
 * Holds one plain message entry and renders it with ToString as a single semicolon-separated line
 * that starts with M. Each constructor fills whatever it is not given with defaults: DefaultLog,
 * DateTime.Now, Information, 0 for shop and user, and an empty description. It clamps any priority
 * argument through PriorityBoundariesChecker.CheckBoundary, and finishes by calling SetMessageID,
 * so each instance gets its own fresh GUID. Properties can change every field afterwards,
 * including the ID. ToString reads the fields only when it is called and passes text fields
 * through QuoteString, so embedded semicolons or line breaks cannot split the record.
 */
using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// V pripade, ze se bude chtit vytvorit instance nove tridy, ktera implementuje rozhrani IMessageLogRequest, nove implementovana
    /// trida musi v metode ToString() vracet data pro logfile v nasledujicim tvaru:
    /// Prvni znak: vzdy se pouzije v metode <B>ToString()</B> znak 'M'
    /// Druhy znak: strednik ';'
    /// Dalsi polozky oddelene strednikem: Priority;ID;TimeStamp;ShopID;UserID;Machine name;LogType;Message;Description
    /// </summary>
    public class MessageLogRequest : IMessageLogRequest
    {
        /// <summary>
        /// ToString does not write this. Constructors without a LogFileIdentifier argument use
        /// DefaultLog.
        /// </summary>
        private LogFileIdentifier logFileID;
        /// <summary>
        /// Kept within 1..10 by CheckBoundary in the constructors and by the clamping Priority
        /// setter.
        /// </summary>
        private int priority;
        /// <summary>
        /// 0 when a constructor takes no user ID.
        /// </summary>
        private int userID;
        /// <summary>
        /// Message and description go through QuoteString, so null is written as an empty field.
        /// </summary>
        private string message;
        private string description;
        /// <summary>
        /// Rendered as d.M.yyyy HH:mm:ss.fff. That text contains a space, so the field is always
        /// quoted.
        /// </summary>
        private DateTime timeStamp;
        /// <summary>
        /// Written as its integer value, not its name.
        /// </summary>
        private LogRequestType requestType;
        /// <summary>
        /// Filled with Guid.NewGuid() by SetMessageID at the end of each constructor. ToString
        /// writes it upper-case, which never needs quoting.
        /// </summary>
        private Guid messageID;
        /// <summary>
        /// 0 unless a constructor with a shop argument is used or ShopID is set.
        /// </summary>
        private int shopID;

        #region Konstruktory

        /// <summary>
        /// Sets priority 5 directly, without CheckBoundary, which is within the 1..10 range.
        /// Message and description start empty rather than null.
        /// </summary>
        public MessageLogRequest()
        {
            logFileID = LogFileIdentifier.DefaultLog;
            priority = 5;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            userID = 0;
            shopID = 0;
            message = String.Empty;
            description = String.Empty;
            SetMessageID();
        }
        /// <summary>
        /// The time stamp is taken as given. Shop and user stay 0.
        /// </summary>
        public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Same as the overload above, but targets DefaultLog.
        /// </summary>
        public MessageLogRequest(int priority, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Uses the construction time as time stamp.
        /// </summary>
        public MessageLogRequest(int priority, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Empty description, current time, the given type.
        /// </summary>
        public MessageLogRequest(int priority, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Shortest form: Information, empty description, current time, DefaultLog.
        /// </summary>
        public MessageLogRequest(int priority, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Unlike the action request, overloads like this take a description without a type; the
        /// type then defaults to Information.
        /// </summary>
        public MessageLogRequest(int priority, string message, string description)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            shopID = 0;
            userID = 0;
            SetMessageID();
        }
        /// <summary>
        /// First overload with a user ID; shop stays 0.
        /// </summary>
        public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// DefaultLog variants with a user ID follow, in the same pattern as the ones without.
        /// </summary>
        public MessageLogRequest(int priority, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Current time as time stamp.
        /// </summary>
        public MessageLogRequest(int priority, int userID, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Empty description; the type is passed in.
        /// </summary>
        public MessageLogRequest(int priority, int userID, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Information type, empty description.
        /// </summary>
        public MessageLogRequest(int priority, int userID, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// Description given, Information type, current time.
        /// </summary>
        public MessageLogRequest(int priority, int userID, string message, string description)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            shopID = 0;
            SetMessageID();
        }
        /// <summary>
        /// From here on both IDs are set. Shop comes before user, and both are int, so swapped
        /// arguments compile and land in each other's field.
        /// </summary>
        public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Same as above, but with the current time.
        /// </summary>
        public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Log file, shop and user are given; the type is Information and the time is the current
        /// one.
        /// </summary>
        public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description)
        {
            this.logFileID = logFileIdetifier;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }

        /// <summary>
        /// DefaultLog counterparts of the shop-and-user overloads follow.
        /// </summary>
        public MessageLogRequest(int priority, int shopID, int userID, string message, string description, DateTime timeStamp, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            this.timeStamp = timeStamp;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Current time as time stamp.
        /// </summary>
        public MessageLogRequest(int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Empty description; the type is passed in.
        /// </summary>
        public MessageLogRequest(int priority, int shopID, int userID, string message, LogRequestType requestType)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            this.requestType = requestType;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Information type, empty description, current time.
        /// </summary>
        public MessageLogRequest(int priority, int shopID, int userID, string message)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = String.Empty;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }
        /// <summary>
        /// Description given, Information type, current time.
        /// </summary>
        public MessageLogRequest(int priority, int shopID, int userID, string message, string description)
        {
            logFileID = LogFileIdentifier.DefaultLog;
            this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
            this.message = message;
            this.description = description;
            timeStamp = DateTime.Now;
            requestType = LogRequestType.Information;
            this.userID = userID;
            this.shopID = shopID;
            SetMessageID();
        }

        #endregion

        #region Metody rozhrani - IMessageLogRequest

        /// <summary>
        /// Identifikuje file do ktereho se pozadavek zaloguje
        /// </summary>
        public LogFileIdentifier LogFileID
        {
            get { return logFileID; }
            // Changing this does not alter the rendered line, because ToString leaves it out.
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
                // Clamps like CheckBoundary: 0 becomes 1, 11 becomes 10, and 4 stays 4.
                if (value < PriorityBoundariesChecker.minBoundaryValue)
                    priority = PriorityBoundariesChecker.minBoundaryValue;
                else if (value > PriorityBoundariesChecker.maxBoundaryValue)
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
            // Quoted in the output if it holds a space, a quote or a semicolon, or if it is 100 or
            // more characters long.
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
            // Not refreshed automatically; a reused instance keeps its old time unless this is
            // set.
            set { timeStamp = value; }
        }
        /// <summary>
        /// Urcuje zavaznost hlaseni
        /// </summary>
        public LogRequestType RequestType
        {
            get { return requestType; }
            // Rendered as the integer value of the enum.
            set { requestType = value; }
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
        /// Vrati GUID unikatni pro tento message request
        /// </summary>
        public Guid MessageID
        {
            get { return messageID; }
            // Replacing the ID after construction is allowed; ToString writes whichever value is
            // current at that moment.
            set { messageID = value; }
        }

        #endregion

        #region Prepsana metoda ToString()

        /// <summary>
        /// Prepsana metoda ToString() ktera vraci radky do log filu.
        /// Prvni znak: vzdy se pouzije znak 'M'
        /// Druhy znak: strednik ';'
        /// Dalsi polozky oddelene strednikem: Priority;ID;TimeStamp;ShopID;UserID;Machine name;LogType;Message;Description
        /// </summary>
        public override string ToString()
        {
            // L1: Priority;L2: ID;L3: TimeStamp;L4: ShopID;L5: UserID;L6: Machine name;L7: LogType;L8: Message;L9: Description
            return String.Format(
                "M;{0};{1};{2};{3};{4};{5};{6};{7};{8}",
                priority, QuoteString(messageID.ToString().ToUpper()), QuoteString(this.timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description));
        }
        /// <summary>
        /// The other request classes hold their own identical copy of this method, so a change to
        /// the quoting must be repeated in each one for their lines to stay alike.
        /// </summary>
        private string QuoteString(string s)
        {
            // Null and empty both give an empty field, e.g. ...;Msg; when the description is
            // empty.
            if (s == null || s == String.Empty)
                return "";
            // Short values without a quote, a space or a semicolon stay bare. Example: "Sale42" stays Sale42,
            // while "a b" becomes "a b" in quotes. Any string of 100 or more characters is always
            // quoted.
            if (s.Length < 100 && s.IndexOf('"') == -1 && s.IndexOf(' ') == -1 && s.IndexOf(';') == -1)
                return s.Replace("\r\n", "\t").Replace('\r', '\t').Replace('\n', '\t');
            // Inner quotes are doubled inside the surrounding quotes. Example: ab"c becomes
            // "ab""c". CRLF, CR and LF are turned into a tab in both branches, so a record stays on one line.
            return "\"" + s.Replace("\r\n", "\t").Replace('\r', '\t').Replace('\n', '\t').Replace("\"", "\"\"") + "\"";
        }
        #endregion

        /// <summary>
        /// Called as the last step of each constructor, so every instance carries its own
        /// identifier from the start.
        /// </summary>
        private void SetMessageID()
        {
            // A new random GUID is drawn per instance, so two requests with identical content
            // still get different IDs.
            messageID = System.Guid.NewGuid();
        }
    }
}
