/*
 * Wraps one lazily opened SqlConnection and an optional SqlTransaction behind many Execute, Fill
 * and Update methods that forward to the Microsoft.ApplicationBlocks.Data SqlHelper, choosing the
 * transaction overload whenever a transaction is active. Each query method runs the same sequence:
 * StartPerformanceCounterQuery stamps the start and counts the query; LogStartAction records the
 * command when a LogObject is set; EstablishInternalConnection creates or reopens the connection
 * and opens the personal data key once per session; SqlHelper runs the command; then finally
 * blocks close the log action and pass the measured duration to LogLongQuery, which keeps slow
 * queries in LongQueries. The static SqlConnectionProfiler, keyed by each engine's Guid, tracks
 * which engines currently hold an opened connection. Connection, transaction, timing, log id and
 * key flag are plain instance fields, and only QueriesLog.Add takes a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Microsoft.ApplicationBlocks.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Monitoring;
using Environment = System.Environment;

namespace Quaretix.InShop.DatabaseLayer;

public class DBEngine : IDisposable
{
    /// <summary>
    /// Marker for a missing date. It is a static field rather than a const, so an assignment
    /// anywhere changes it for the whole process.
    /// </summary>
    public static DateTime DATETIME_NULL_VALUE = DateTime.MinValue;
    /// <summary>
    /// Int32.MinValue (-2147483648) as a missing-int marker. Several ExecuteScalar overloads return
    /// it, boxed, when EstablishInternalConnection left no connection, for example because the
    /// connection string was empty.
    /// </summary>
    public const int INT_NULL_VALUE = Int32.MinValue;
    /// <summary>
    /// The smallint marker is 0, not the minimum of the type like the int marker.
    /// </summary>
    public const short SMALLINT_NULL_VALUE = 0;

    #region static třída pro profilování kolik SqlConnection.Open a .Close v rámci http požadavku.
    /// <summary>
    /// Process-wide registry of open connections, with one entry per engine Guid. Engines call
    /// Start when a connection opens and Close when it is closed or disposed. Count and GetValues
    /// therefore describe the connections that are open right now, across all requests and threads.
    /// </summary>
    public static class SqlConnectionProfiler
    {
        #region item
        /// <summary>
        /// Records where and when a connection was opened. Under ASP.NET it stores the raw request
        /// URL; elsewhere it stores the current stack trace in Url.
        /// </summary>
        public class SqlConnectionProfilerItem
        {
            public string Url { get; private set; }
            public DateTime OpeningTime { get; private set; }
            public string Reason { get; set; }

            public SqlConnectionProfilerItem(string reason)
            {
                // HttpContext.Current is null outside a web request, for example on background
                // threads or in services. The stack trace then stands in for the URL to show which
                // code opened the connection.
                if (HttpContext.Current != null)
                {
                    Url = HttpContext.Current.Request.RawUrl;
                    // The non-web branch leaves Reason unset here. Start assigns it right after
                    // construction, so entries from both branches carry the reason.
                    Reason = reason;
                }
                else
                {
                    Url = Environment.StackTrace.ToString();
                }
                // Local time. GetValues uses it only to order the entries.
                OpeningTime = DateTime.Now;
            }
        }
        #endregion

        /// <summary>
        /// One dictionary shared by every DBEngine and thread. ConcurrentDictionary keeps Start and
        /// Close calls from different requests consistent without an explicit lock.
        /// </summary>
        private static ConcurrentDictionary<Guid, SqlConnectionProfilerItem> _items = new ConcurrentDictionary<Guid, SqlConnectionProfilerItem>();

        public static void Start(Guid key, string reason)
        {
            SqlConnectionProfilerItem item = new SqlConnectionProfilerItem(reason);
            item.Reason = reason;
            // GetOrAdd keeps the first item stored for a key. If an engine opens again before
            // Close removes its entry, the earlier URL and opening time stay.
            _items.GetOrAdd(key, item);
        }

        public static void Close(Guid key)
        {
            SqlConnectionProfilerItem item;
            // Removing a missing key only returns false. Close may therefore be called for an
            // engine that never opened a connection or has already closed it.
            _items.TryRemove(key, out item);
        }

        public static int Count
        {
            get
            {
                if (_items == null)
                    return 0;
                else
                    return _items.Count;
            }
        }

        public static SqlConnectionProfilerItem[] GetValues()
        {
            // Takes a point-in-time snapshot, so Start or Close calls running in parallel do not
            // change the array that is sorted and returned.
            var a = _items.ToArray();
            List<SqlConnectionProfilerItem> l = new List<SqlConnectionProfilerItem>();
            foreach (var item in a)
            {
                l.Add(item.Value);
            }
            // Ascending OpeningTime puts the connection that has been open longest first.
            l.Sort(compareByTime);
            return l.ToArray();
        }

        private static int compareByTime(SqlConnectionProfilerItem item1, SqlConnectionProfilerItem item2)
        {
            return item1.OpeningTime.CompareTo(item2.OpeningTime);
        }        

    }
    #endregion 

    #region public static string ToSqlString(string sql)

    /// <summary>
    /// Vraci retezec se zdvojenymi apostrofy (' nahrazen '')
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    public static string ToSqlString(string sql)
    {
        // Doubles each apostrophe so the text can sit inside a T-SQL string literal. For example,
        // O'Neil becomes O''Neil. A null argument throws NullReferenceException.
        return sql.Replace("'", "''");
    }
    #endregion

    #region protected fields
    /// <summary>
    /// Set by the constructors or the ConnectionString setter. EstablishInternalConnection creates
    /// a connection only when this is non-empty.
    /// </summary>
    private string connectionString;
    /// <summary>
    /// This engine's key in SqlConnectionProfiler. The same key is reused for every reopen of the
    /// engine's connection.
    /// </summary>
    private readonly Guid _guid = Guid.NewGuid();
    /// <summary>
    /// Tallies of opens, closes and disposals, incremented next to the matching profiler Start and
    /// Close calls.
    /// </summary>
    private int _openCount = 0;
    private int _closeCount = 0;
    private int _disposeCount = 0;
    /// <summary>
    /// Created by EstablishInternalConnection. DisposeConnection and RollbackTransaction set it
    /// back to null, so the next command builds a fresh connection and a new session.
    /// </summary>
    private SqlConnection _sqlConnection = null;
    /// <summary>
    /// Non-null while a transaction is active. Every query method then sends its command through
    /// this object instead of the bare connection.
    /// </summary>
    private SqlTransaction sqlTransaction = null;
    private LogObject logObject = null;
    private PerformanceCounterProvider performanceCounterProvider = null;
    /// <summary>
    /// Id returned by the latest LogStartAction. LogFinishAction closes exactly this id, so a
    /// second LogStartAction made before the finish replaces it.
    /// </summary>
    private Guid lastMessageID;
    /// <summary>
    /// Priority sent with every log request. The LogMessagePriority setter keeps it within 1 to 10.
    /// </summary>
    private int logMessagePriority = 6;
    /// <summary>
    /// Number of queries started since construction. PageFinished reports it.
    /// </summary>
    private int _queryCount = 0;
    /// <summary>
    /// Longest single query seen. It is updated only while a performance counter provider is set.
    /// </summary>
    private TimeSpan _maxQueryDuration = new TimeSpan(0);
    /// <summary>
    /// A single start time per engine, written by StartPerformanceCounterQuery and read by
    /// FinishPerformanceCounterQuery. Only one query at a time can be timed correctly.
    /// </summary>
    private DateTime queryStartTimeStamp;
    /// <summary>
    /// Threshold in milliseconds shared by all engines. Only queries longer than 50 ms reach
    /// LongQueries.
    /// </summary>
    private static int _minLogQueryDuration = 50;
    /// <summary>
    /// Collects slow queries. See QueriesLog for how entries are ordered and trimmed.
    /// </summary>
    private QueriesLog _longQueries = new QueriesLog();
    /// <summary>
    /// When true, logLongQuery stores the full text of parameterless commands that ran under 300 ms
    /// instead of cutting it to 150 characters.
    /// </summary>
    private bool _LogFullLongQuery = false;
    /// <summary>
    /// Password for the personal data key. When it is null or empty, OpenPersonalDataKey does
    /// nothing.
    /// </summary>
    private string personalDataKeyPassword;
    /// <summary>
    /// Klic osobnich udaju je v session spojeni otevren (OpenPersonalDataKey); nove spojeni, nove heslo
    /// a zavreni klice (PersonalDataKeyClosed) ho nuluji.
    /// </summary>
    private bool personalDataKeyOpened = false;
    /// <summary>
    /// Label passed to SqlConnectionProfiler.Start at each open. The CreationReason setter appends
    /// to it with dots.
    /// </summary>
    private string _creationReason = String.Empty;
    #endregion

    #region public class QueriesLog
    /// <summary>
    /// Immutable record of one slow query: the caller's name, the command text (possibly cut or
    /// with parameters appended) and the duration.
    /// </summary>
    public class QueryLogItem
    {
        public string Cmd { get; private set; }
        public TimeSpan Duration { get; private set; }
        public string Name { get; private set; }

        public QueryLogItem(string name, string cmd, TimeSpan duration)
        {
            Cmd = cmd;
            Duration = duration;
            Name = name;
        }

    }

    /// <summary>
    /// List of slow queries with running totals. While MaxCount is between 1 and 50, it keeps only
    /// the MaxCount slowest queries, ordered slowest first. For any other MaxCount it appends
    /// queries in arrival order.
    /// </summary>
    public class QueriesLog : List<QueryLogItem>
    {
        public int MaxCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                _maxCount = value;
                // Ordering is kept only for limits of 1 to 50; any other value switches Add to
                // append mode. Setting 0 also empties the list (see below), after which Add
                // appends without any limit.
                _sorted = value <= 50 && value > 0;
                // Drops the entries beyond the new limit; in sorted mode these are the fastest
                // ones. For example, with 50 items and MaxCount = 10, indexes 10 to 49 are
                // removed.
                if (this.Count > value)
                {
                    this.RemoveRange(value, Count - value);
                }
            }
        }

        private int _maxCount = 50;

        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
        }

        public TimeSpan TotalDuration
        {
            get
            {
                return _totalDuration;
            }
        }

        /// <summary>
        /// Starts true to match the default limit of 50.
        /// </summary>
        private bool _sorted = true;
        private TimeSpan _totalDuration = new TimeSpan(0);
        private int _totalCount = 0;
        /// <summary>
        /// Guards Add only. The indexer, Count, enumeration and the MaxCount setter run without
        /// this lock.
        /// </summary>
        private object _locker = new object();

        public void Add(string queryName, string cmd, TimeSpan duration)
        {

            lock (_locker)
            {
                // The totals count every query passed in, including ones the list does not keep.
                _totalDuration += duration;
                _totalCount++;
                // Append mode. Once the list holds _maxCount items, each new item is added and
                // then removed again as the last element, so the first _maxCount queries stay.
                if (!_sorted)
                {
                    QueryLogItem newitem = new QueryLogItem(queryName, cmd, duration);
                    base.Add(newitem);
                    if (_maxCount > 0 && Count > _maxCount)
                        base.RemoveAt(Count - 1);
                }
                else
                {
                    // Sorted mode: a query enters only if there is room or it is slower than the
                    // fastest query kept, which is the last item. this[Count - 1] is read only
                    // when Count >= _maxCount >= 1, so it never indexes an empty list.
                    if (Count < _maxCount || duration > this[Count - 1].Duration)
                    {
                        bool inserted = false;
                        QueryLogItem newitem = new QueryLogItem(queryName, cmd, duration);
                        // Inserts before the first item that is strictly faster, so equal
                        // durations keep their arrival order. For example, with durations [300,
                        // 120, 80] a new 120 ms query goes to index 2, giving [300, 120, 120, 80].
                        for (int i = 0; i < Count; i++)
                        {
                            QueryLogItem item = this[i];
                            if (duration > item.Duration)
                            {
                                Insert(i, newitem);
                                inserted = true;
                                break;
                            }
                        }
                        // A query that was not inserted is no slower than any kept item. It can
                        // reach this point only when Count < _maxCount, so appending it needs no
                        // trim. An insertion can exceed the limit, so the fastest item is then
                        // dropped.
                        if (!inserted)
                            base.Add(newitem);
                        else if (_maxCount > 0 && Count > _maxCount)
                            base.RemoveAt(Count - 1);
                    }
                }
            }
        }
    }
    #endregion

    #region public properties and methods

    /// <summary>
    /// While this is null, every performance counter update and the max-duration tracking are
    /// skipped.
    /// </summary>
    public PerformanceCounterProvider PerformanceCounterProvider
    {
        set { performanceCounterProvider = value; }
        get { return performanceCounterProvider; }
    }

    /// <summary>
    /// Konstruktor bez connection stringu (nastavuje se pozdeji vlastnosti ConnectionString)
    /// </summary>
    public DBEngine()
    {
    }

    /// <summary>
    /// Konstruktor engine
    /// </summary>
    /// <param name="connectionString">Connection string do databaze</param>
    public DBEngine(string connectionString)
        : this(connectionString,null)
    {   }

    /// <summary>
    /// Konstruktor engine
    /// </summary>
    /// <param name="connectionString">Connection string do databaze</param>
    public DBEngine(string connectionString, string personalDataKeyPassword)
    {
        // These constructors leave CreationTime at 0 and have no LogObject or counter provider
        // until the properties set them.
        this.connectionString = connectionString;
        this.personalDataKeyPassword = personalDataKeyPassword;
    }

    /// <summary>
    /// Konstruktor engine
    /// </summary>
    /// <param name="connectionString">Connection string do databaze</param>
    public DBEngine(string connectionString, string personalDataKeyPassword, LogObject logObject, PerformanceCounterProvider performanceCounterMonitorInstance, string creationReason)
    {
        this.connectionString = connectionString;
        this.logObject = logObject;
        this.performanceCounterProvider = performanceCounterMonitorInstance;
        this.personalDataKeyPassword = personalDataKeyPassword;
        _creationReason = creationReason;
        // Ticks of local time, set only by this constructor.
        CreationTime = DateTime.Now.Ticks;
    }


    /// <summary>
    /// Connection string do databaze
    /// </summary>
    public string ConnectionString
    {
        get
        {
            return connectionString;
        }
        set
        {
            // string.CompareTo is a culture-sensitive comparison, and only a changed value has any
            // effect. While the field is null, the assignment always happens.
            if (connectionString == null || (connectionString.CompareTo(value) != 0))
            {
                connectionString = value;
                if (this._sqlConnection != null)
                {
                    SqlConnectionProfiler.Close(_guid);
                    // SqlConnection.ConnectionString can only be changed on a closed connection,
                    // so the connection is closed first. It is not reopened here; the next command
                    // reopens it through the not-Open branch of EstablishInternalConnection.
                    _sqlConnection.Close();
                    _closeCount++;
                    _sqlConnection.ConnectionString = connectionString;
                }
            }
        }
    }

    /// <summary>
    /// Null until the first command or OpenConnection runs. It becomes null again after
    /// DisposeConnection or RollbackTransaction.
    /// </summary>
    public SqlConnection SqlConnection
    {
        get
        {
            return _sqlConnection;
        }
    }

    /// <summary>
    /// Úroveň prioritní loggovacích záznamů (od 1 do 10)
    /// </summary>
    public int LogMessagePriority
    {
        get
        {
            return logMessagePriority;
        }
        set
        {
            // Out-of-range values are clamped instead of rejected: 0 becomes 1 and 15 becomes 10.
            if (value >= 1 && value <= 10) logMessagePriority = value;
            else if (value > 10) logMessagePriority = 10;
            else logMessagePriority = 1;
        }
    }

    /// <summary>
    /// Instance LogObjectu
    /// </summary>
    public LogObject LogObjectInstance
    {
        set
        {
            logObject = value;
        }
        get
        {
            return logObject;
        }
    }

    /// <summary>
    /// Vrací true v případě, že je aktivni SQL transakce
    /// </summary>
    public bool IsTransactionActive
    {
        get
        {
            // True from a successful BeginTransaction until the next CommitTransaction or
            // RollbackTransaction.
            return sqlTransaction != null;
        }
    }

    public QueriesLog LongQueries
    {
        // Returns the live list itself, so callers see queries as they are recorded and may change
        // MaxCount on it.
        get { return _longQueries; }
    }

    public bool LogFullLongQuery
    {
        get { return _LogFullLongQuery; }
        set { _LogFullLongQuery = value; }
    }

    public string CreationReason
    {
        get { return _creationReason; }
        set
        {
            // Builds a dotted chain. Setting "Order" on an empty reason gives "Order"; setting
            // "Save" afterwards gives "Order.Save". Each connection open passes the current value
            // to the profiler.
            if (string.IsNullOrEmpty(_creationReason))
                _creationReason = value;
            else
                _creationReason = _creationReason + "." + value;
        }
    }
    #endregion

    #region performance counter methods

    /// <summary>
    /// Counts the query and stamps its start time. Exceptions from the counter provider are
    /// swallowed, so monitoring never fails a query.
    /// </summary>
    private void StartPerformanceCounterQuery()
    {
        try
        {
            _queryCount++;
            queryStartTimeStamp = DateTime.Now;
            if (performanceCounterProvider != null)
            {
                performanceCounterProvider.IncrementCounter("SQLQueriesPerSecond");
            }
        }
        catch { }
    }

    private TimeSpan FinishPerformanceCounterQuery()
    {
        // Elapsed wall-clock time since the last StartPerformanceCounterQuery. It is computed
        // outside the try, so it is returned even if a counter update throws.
        TimeSpan duration = DateTime.Now.Subtract(queryStartTimeStamp);
        try
        {
            if (performanceCounterProvider != null)
            {
                // The average counter receives the milliseconds and its base counter rises by one
                // per query. The provider needs this pair to form an average.
                performanceCounterProvider.IncrementCounter("AverageSQLQueryDuration", Convert.ToInt64(duration.TotalMilliseconds));
                performanceCounterProvider.IncrementCounter("AverageSQLQueryDurationBaseCounter");
                // Kept only when a provider exists, which is also the only case in which
                // PageFinished reports it.
                if (duration > _maxQueryDuration)
                    _maxQueryDuration = duration;
            }
        }
        catch { }
        return duration;
    }
    #endregion

    #region log methods

    /// <summary>
    /// Opens the connection first because the log request carries the server (DataSource) and
    /// database names. If no connection results, for example with an empty connection string, the
    /// action is not logged.
    /// </summary>
    private void LogStartAction(string message, String parameters, string sqlquery)
    {
        if (_sqlConnection == null)
            EstablishInternalConnection();
        if (_sqlConnection == null) return;
        // Keeps the returned id so the matching LogFinishAction can close this action.
        if (logObject != null)
            lastMessageID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.COMMANDS, logMessagePriority, sqlquery, _sqlConnection.DataSource, _sqlConnection.Database, message, parameters));
    }
    private void LogFinishAction()
    {
        if (logObject != null)
            logObject.FinishAction(lastMessageID);
    }

    public string StackTrace { get; }

    /// <summary>
    /// Ticks of local time, set only by the five-argument constructor. It stays 0 for the other
    /// constructors.
    /// </summary>
    public long CreationTime { get; }

    /// <summary>
    /// The LogLongQuery overloads differ only in how the parameters become text. Each formats them
    /// only when the duration exceeds _minLogQueryDuration (50 ms), so fast queries pay no
    /// formatting cost.
    /// </summary>
    private void LogLongQuery(string queryName, String cmd, TimeSpan duration)
    {
        if (duration.TotalMilliseconds > _minLogQueryDuration)
        {
            logLongQuery(queryName, cmd, String.Empty, duration);
        }
    }

    private void LogLongQuery(string queryName, String cmd, object[] parameterValues, TimeSpan duration)
    {
        if (duration.TotalMilliseconds > _minLogQueryDuration)
        {
            string parameters = GetParametersString(parameterValues);
            logLongQuery(queryName, cmd, parameters, duration);
        }
    }

    private void LogLongQuery(string queryName, String cmd, SqlParameter[] parameters, TimeSpan duration)
    {
        if (duration.TotalMilliseconds > _minLogQueryDuration)
        {
            string parametersString = GetParametersString(parameters);
            logLongQuery(queryName, cmd, parametersString, duration);
        }
    }

    private void LogLongQuery(string queryName, String cmd, DataRow dataRow, TimeSpan duration)
    {
        if (duration.TotalMilliseconds > _minLogQueryDuration)
        {
            string parameters = GetParametersString(dataRow);
            logLongQuery(queryName, cmd, parameters, duration);
        }
    }

    /// <summary>
    /// Appends the parameter text to the command. Parameterless commands under 300 ms are cut to
    /// 150 characters unless LogFullLongQuery is set. For example, a 400-character SQL text running
    /// 200 ms is stored as its first 150 characters; at 350 ms it is stored whole.
    /// </summary>
    private void logLongQuery(string queryName, string cmd, string parameters, TimeSpan duration)
    {
        string c = cmd;
        if (!String.IsNullOrEmpty(parameters))
            c += " " + parameters;
        else
        {
            // zmenseni logu, orez na 150 znaku pokud neni kriticke zjisteni
            if (!_LogFullLongQuery && duration.TotalMilliseconds < 300 && c.Length > 150)
            {
                c = c.Substring(0, 150);
            }
        }

        // Adding stops once the list holds 200 entries. Commands starting with OPEN SYMMETRIC are
        // never recorded, because such text carries a WITH PASSWORD clause.
        if (_longQueries != null && _longQueries.Count < 200 && !cmd.StartsWith("OPEN SYMMETRIC"))
            _longQueries.Add(queryName, c, duration);

    }

    /// <summary>
    /// Returns an upper-cased copy of the connection string with the value of the first PASSWORD
    /// keyword, or else PWD, replaced by *****. It is used for logs and exception data. For
    /// example, "Server=x;Password=abc;" becomes "SERVER=X;PASSWORD=*****;". Without either keyword
    /// it returns an empty string, not the input.
    /// </summary>
    private string RemovePasswordFromConnectionString(string connectionString)
    {
        string connectionStringUpper = connectionString.Trim().ToUpper();
        int passwordPart = connectionStringUpper.IndexOf("PASSWORD");
        if (passwordPart == -1)
            passwordPart = connectionStringUpper.IndexOf("PWD");

        if (passwordPart > -1)
        {
            // passwordBegin is the index just past the '='. When no ';' follows, the value runs to
            // the end of the string.
            int passwordBegin = connectionStringUpper.IndexOf("=", passwordPart + 1) + 1;
            int passwordEnd = connectionStringUpper.IndexOf(";", passwordBegin + 1);
            if (passwordEnd == -1)
                passwordEnd = connectionStringUpper.Length;

            return connectionStringUpper.Substring(0, passwordBegin) + "*****" + connectionStringUpper.Substring(passwordEnd);
        }
        else
            return "";
    }

    #endregion

    #region protected methods

    /// <summary>
    /// Otevření connection k databázi
    /// </summary>
    private void EstablishInternalConnection()
    {
        // Handles three cases. With no connection object, it creates and opens one. With an object
        // that is not Open, it closes the object if needed and reopens it. With an Open
        // connection, it does nothing. Every case ends by trying to open the personal data key.
        Guid logActionID = Guid.Empty;
        if (_sqlConnection == null)
        {
            if (logObject != null)
                logActionID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.COMMANDS, logMessagePriority, RemovePasswordFromConnectionString(connectionString), string.Empty, string.Empty, this.GetType().Name + ".EstablishInternalConnection", "sqlConnection = new SqlConnection(connectionString)"));
            try
            {
                // With an empty connection string, no connection is created and _sqlConnection
                // stays null. Afterwards LogStartAction logs nothing and some ExecuteScalar
                // overloads return INT_NULL_VALUE.
                if (!String.IsNullOrEmpty(connectionString))
                {
                    _sqlConnection = new SqlConnection(connectionString);
                    _sqlConnection.Open();
                    ConnectionOpened();
                }

            }
            catch (SqlException E)
            {
                // Adds the masked connection string to the exception and rethrows with the
                // original stack. _sqlConnection keeps the object that failed to open, so the next
                // call takes the reopen branch.
                E.Data["ConnectionString"] = RemovePasswordFromConnectionString(this.connectionString);
                throw;
            }
            finally
            {
                if (logObject != null)
                    logObject.FinishAction(logActionID);
            }
        }
        else if (_sqlConnection.State != ConnectionState.Open)
        {
            if (logObject != null)
                logActionID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.COMMANDS, logMessagePriority, RemovePasswordFromConnectionString(connectionString), string.Empty, string.Empty, this.GetType().Name + ".EstablishInternalConnection", "(sqlConnection.State != ConnectionState.Open)"));
            try
            {
                // States other than Closed, such as Broken, need a Close, and a profiler removal,
                // before Open can be called again. A plain Closed connection skips both.
                if (_sqlConnection.State != ConnectionState.Closed)
                {                    
                    SqlConnectionProfiler.Close(_guid);
                    _sqlConnection.Close();
                    _closeCount++;
                }
                // Restores the engine's connection string if the connection object has none, so
                // that object can still be opened.
                if (String.IsNullOrEmpty(_sqlConnection.ConnectionString))
                    _sqlConnection.ConnectionString = connectionString;

                _sqlConnection.Open();
                ConnectionOpened();
            }
            finally
            {
                if (logObject != null)
                    logObject.FinishAction(logActionID);
            }            
        }
        // Runs on every call, but returns at once unless the key still has to be opened in the
        // current session.
        OpenPersonalDataKey();
    }

    /// <summary>
    /// Zna-li engine heslo klice osobnich udaju, otevre klic PersonalDataKey (certifikat PersonalDataCert) v session
    /// sveho spojeni, jednou za spojeni: cteni business vrstvy (DecryptByKey) i zapis (EncryptByKey) sifrovanych
    /// osobnich udaju ho potrebuji. Databaze bez klice nebo spatne heslo: cte se dal bez nej.
    /// </summary>
    private void OpenPersonalDataKey()
    {
        // Skipped when the key is already open for this session, when there is no password, or
        // when there is no open connection. ConnectionOpened clears the flag on each fresh open,
        // so every new session opens the key again.
        if (personalDataKeyOpened || String.IsNullOrEmpty(personalDataKeyPassword) || _sqlConnection == null || _sqlConnection.State != ConnectionState.Open)
            return;
        // The flag is set before the command runs, so a failed OPEN is not repeated on every later
        // command of the same session.
        personalDataKeyOpened = true;
        // Embeds the password in an N'...' literal with apostrophes doubled, the same way
        // ToSqlString does. The command carries the active transaction because SqlClient rejects
        // commands on a connection with a pending transaction unless they use it.
        using (SqlCommand command = new SqlCommand("OPEN SYMMETRIC KEY [PersonalDataKey] DECRYPTION BY CERTIFICATE [PersonalDataCert] WITH PASSWORD = N'"
            + personalDataKeyPassword.Replace("'", "''") + "'", _sqlConnection, sqlTransaction))
        {
            try
            {
                command.ExecuteNonQuery();
            }
            catch (SqlException)
            {
            }
        }
    }

    /// <summary>
    /// Klic osobnich udaju byl v session zavren (BusinessCore.CloseKey po praci, kolem ktere si ho volajici otevrel):
    /// dalsi prikaz ho otevre znovu.
    /// </summary>
    public void PersonalDataKeyClosed()
    {
        personalDataKeyOpened = false;
    }

    /// <summary>
    /// Every successful Open passes through here. It clears the key flag for the new session,
    /// registers the connection in the profiler and counts the open.
    /// </summary>
    private void ConnectionOpened()
    {
        personalDataKeyOpened = false;
        SqlConnectionProfiler.Start(_guid, _creationReason);
        _openCount++;
    }

    /// <summary>
    /// Mirrors EstablishInternalConnection with OpenAsync and logs under the same action name. Its
    /// reopen branch goes straight to OpenAsync after the optional Close.
    /// </summary>
    private async Task EstablishInternalConnectionAsync()
    {
        Guid actionID = Guid.Empty;
        if (_sqlConnection == null)
        {
            if (logObject != null)
                actionID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.COMMANDS, logMessagePriority, RemovePasswordFromConnectionString(connectionString), string.Empty, string.Empty, this.GetType().Name + ".EstablishInternalConnection", "sqlConnection = new SqlConnection(connectionString)"));
            try
            {
                if (!String.IsNullOrEmpty(connectionString))
                {
                    _sqlConnection = new SqlConnection(connectionString);
                    await _sqlConnection.OpenAsync();
                    ConnectionOpened();
                }
            }
            catch (SqlException E)
            {
                E.Data["ConnectionString"] = RemovePasswordFromConnectionString(this.connectionString);
                throw;
            }
            finally
            {
                if (logObject != null)
                    logObject.FinishAction(actionID);
            }
        }
        else if (_sqlConnection.State != ConnectionState.Open)
        {
            if (logObject != null)
                actionID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.COMMANDS, logMessagePriority, RemovePasswordFromConnectionString(connectionString), string.Empty, string.Empty, this.GetType().Name + ".EstablishInternalConnection", "(sqlConnection.State != ConnectionState.Open)"));
            try
            {
                if (_sqlConnection.State != ConnectionState.Closed)
                {                    
                    SqlConnectionProfiler.Close(_guid);
                    _sqlConnection.Close();
                    _closeCount++;
                }
                await _sqlConnection.OpenAsync();
                ConnectionOpened();
            }
            finally
            {
                if (logObject != null)
                    logObject.FinishAction(actionID);
            }
        }
        // The key is still opened with a synchronous ExecuteNonQuery here.
        OpenPersonalDataKey();
    }
    #endregion

    #region public static methods

    public static string GetParametersString(params SqlParameter[] commandParameters)
    {
        try
        {
            if (commandParameters != null)
            {
                StringBuilder parameters = new StringBuilder(string.Empty);
                foreach (SqlParameter parameter in commandParameters)
                    if (parameter != null)
                    {
                        if (parameters.Length > 0)
                            parameters.Append(", ");
                        if (parameter.Direction == ParameterDirection.Input)
                            parameters.Append("(" + parameter.DbType.ToString() + ")" + parameter.ParameterName + "=" + (parameter.Value != null ? parameter.Value.ToString().Replace(Environment.NewLine, " ") : string.Empty));
                        else if(parameter.Direction == ParameterDirection.InputOutput)
                            parameters.Append("(" + parameter.DbType.ToString() + ")[InputOutput]" + parameter.ParameterName + "=" + (parameter.Value != null ? parameter.Value.ToString().Replace(Environment.NewLine, " ") : string.Empty));
                        else if(parameter.Direction == ParameterDirection.Output)
                            parameters.Append("(" + parameter.DbType.ToString() + ")[Output]" + parameter.ParameterName);
                        else
                            parameters.Append("(" + parameter.DbType.ToString() + ")[ReturnValue]" + parameter.ParameterName);

                    }
                return parameters.ToString().Trim();
            }
            else
                return string.Empty;
        }
        catch
        { return string.Empty; }
    }

    /// <summary>
    /// A SqlParameter entry prints as "(DbType)name=value", with null or DBNull shown as "null".
    /// Any other value prints as "(TypeName)parameterN=value", where N counts only the entries that
    /// are not SqlParameters. For example, {5, "a"} gives "(Int32)parameter1=5,
    /// (String)parameter2=a".
    /// </summary>
    private string GetParametersString(params object[] parameterValues)
    {
        StringBuilder parameters = new StringBuilder(string.Empty);
        int i = 1;
        foreach (object o in parameterValues)
        {
            if (parameters.Length > 0)
                parameters.Append(", ");

            if (o is SqlParameter)
            {
                string value = "null";
                SqlParameter par = (SqlParameter)o;
                if (par.Value != null && par.Value != System.DBNull.Value)
                    value = par.Value.ToString().Replace(Environment.NewLine, " ");
                parameters.Append("(" + ((SqlParameter)o).DbType.ToString() + ")" + ((SqlParameter)o).ParameterName + "=" + value);
            }
            else
            {
                parameters.Append("(" + (o != null ? o.GetType().Name : "null") + ")parameter" + i.ToString() + "=" + (o != null ? o.ToString().Replace(Environment.NewLine, " ") : "null"));
                i++;
            }
        }
        return parameters.ToString().Trim();
    }

    /// <summary>
    /// Lists every column of the row's table as "(type)column=value". DataType.ToString gives the
    /// full type name, for example "(System.Int32)Id=7". A DBNull cell prints as empty.
    /// </summary>
    private string GetParametersString(DataRow dataRow)
    {
        StringBuilder parameters = new StringBuilder(string.Empty);
        foreach (DataColumn column in dataRow.Table.Columns)
        {
            if (parameters.Length > 0)
                parameters.Append(", ");
            parameters.Append("(" + column.DataType.ToString() + ")" + column.ColumnName.ToString() + "=" + dataRow[column].ToString().Replace(Environment.NewLine, " "));
        }
        return parameters.ToString().Trim();
    }
    #endregion

    /// <summary>
    /// Uvolneni SqlConnection
    /// </summary>
    public void DisposeConnection()
    {
        // Removes the profiler entry, disposes the connection and forgets it, so the next command
        // creates a new one. A second call finds null and does nothing.
        if (this._sqlConnection != null)
        {
            SqlConnectionProfiler.Close(_guid);
            this._sqlConnection.Dispose();
            _disposeCount++;
            this._sqlConnection = null;
        }
    }

    /// <summary>
    /// Inicializuje vazbu na instanci SqlConnection ze stringu s connection stringem ( bez zahajeni transakce)
    /// </summary>
    public void OpenConnection()
    {
        // Opens the connection, and with it the personal data key, before the first command. It
        // also creates a new connection after DisposeConnection.
        EstablishInternalConnection();
    }

    /// <summary>
    /// Ozkousi, zda je v parametru <paramref name="connectionString"/> pripojovaci retezec pro SqlConnection
    /// </summary>
    /// <param name="connectionString"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public bool CheckConnectionString(string connectionString, out string errorMessage)
    {
        // Opens and disposes a separate connection built from the argument; the engine's own
        // connection and connectionString are not touched. Any exception, including one for a
        // malformed string, returns false with its message.
        bool result = true;
        errorMessage = String.Empty;
        SqlConnection connection = null;
        try
        {
            connection = new SqlConnection(connectionString);
            connection.Open();
            SqlConnectionProfiler.Start(_guid, _creationReason);
            _openCount++;
        }
        catch (Exception E)
        {
            errorMessage = E.Message;
            result = false;
        }
        // The connection is null here only when it could not be created above.
        if (connection != null)
        {
            // Runs after both success and failure, so a connection object that failed to open is
            // still disposed.
            SqlConnectionProfiler.Close(_guid);
            connection.Dispose();
            connection = null;
            _disposeCount++;
        }
        return result;
    }

    public bool BeginTransaction()
    {
        return BeginTransaction(IsolationLevel.Unspecified);
    }

    /// <summary>
    /// Zahaji transakci
    /// </summary>
    public bool BeginTransaction(IsolationLevel isolationLevel)
    {
        // This logging call can open the connection, and it runs before the try, so an error there
        // propagates instead of producing false.
        if (logObject != null)
            LogStartAction(this.GetType().Name + ".BeginTransaction", "Isolation level: " + isolationLevel.ToString(), string.Empty);
        try
        {
            // An active transaction is rolled back first. RollbackTransaction also disposes the
            // connection, so EstablishInternalConnection below creates a fresh one, in that order.
            if (this.sqlTransaction != null)
                RollbackTransaction(); 
            // Creates the connection when missing and reopens it when it is not open.
            EstablishInternalConnection();

            // Any failure here or above yields false and no transaction instead of an exception.
            this.sqlTransaction = _sqlConnection.BeginTransaction(isolationLevel);
            return true;
        }
        catch
        {
            this.sqlTransaction = null;
            return false;
        }
        finally
        {
            
            if (logObject != null)
                LogFinishAction();
        }
    }

    /// <summary>
    /// Returns false when no transaction is active. The transaction is disposed and cleared even if
    /// Commit throws, and that exception still reaches the caller. The connection stays open for
    /// later commands.
    /// </summary>
    public bool CommitTransaction()
    {
        if (logObject != null)
            LogStartAction(this.GetType().Name + ".CommitTransaction", string.Empty, string.Empty);
        try
        {
            if (this.sqlTransaction != null)
            {
                try
                {
                    this.sqlTransaction.Commit();
                }
                finally
                {
                    try
                    {
                        // Errors from Dispose are swallowed, so they cannot replace the outcome of
                        // Commit.
                        this.sqlTransaction.Dispose();
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    this.sqlTransaction = null;
                }
                return true;
            }
            else
                return false;
        }
        finally
        {
            
            if (logObject != null)
                LogFinishAction();
        }
    }

    /// <summary>
    /// Returns false when no transaction is active. Otherwise errors from Rollback are swallowed,
    /// and then both the transaction and the whole connection are disposed. The next command
    /// therefore opens a new connection and opens the personal data key again.
    /// </summary>
    public bool RollbackTransaction()
    {
        if (logObject != null)
            LogStartAction(this.GetType().Name + ".RollbackTransaction", string.Empty, string.Empty);
        try
        {
            if (this.sqlTransaction != null)
            {
                try
                {
                    this.sqlTransaction.Rollback();
                }
                catch (Exception)
                {
                    // do nothing
                }
                sqlTransaction.Dispose();
                this.sqlTransaction = null;
                // Dropping the connection means no session state from the rolled-back work carries
                // into later commands.
                SqlConnectionProfiler.Close(_guid);
                this._sqlConnection.Dispose();
                _disposeCount++;
                this._sqlConnection = null;
                return true;
            }
            else
                return false;
        }
        finally
        {            
            if (logObject != null)
                LogFinishAction();
        }
    }

    #region ExecuteSP()
    public int ExecuteNonQuery(CommandType commandType, string commandText)
    {
        // An empty query name gives long-query entries no name.
        return ExecuteNonQuery(string.Empty, commandType, commandText);
    }

    /// <summary>
    /// Shows the pattern every query method follows. Counting starts before logging; the inner
    /// finally closes the log action; the outer finally times and records the query even when the
    /// command throws.
    /// </summary>
    public int ExecuteNonQuery(string queryName, CommandType commandType, string commandText)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", string.Empty, commandText);
            try
            {
                // The connection is opened inside the timed region, so its open time counts toward
                // the query duration.
                EstablishInternalConnection();
                // While a transaction is active, the command must go through it, because SqlClient
                // rejects commands on that connection that lack the pending transaction.
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteNonQuery(_sqlConnection, commandType, commandText);
                else
                    return SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Methods are mostly similar, just use them as your convenience (see method description below from ADO.NET documentation).
    /// ExecuteNonQuery: Executes Transact-SQL statements against the connection and returns the number of rows affected.
    /// When a trigger exists on a table being inserted or updated, the return value includes the number of rows affected by the insert or update operation and the number of rows affected by the trigger or triggers.
    /// For UPDATE, INSERT, and DELETE statements, the return value is the number of rows affected by the statement (including indirect changes caused by database triggers being invoked).
    /// For all other types of statements, the return value is -1.
    /// If a rollback occurs, the return value is also -1.
    /// ExecuteReader: Sends the CommandText to Connection, and builds a SqlDataReader.
    /// ExecuteScalar: Executes the query, and returns the first column of the first row in the result set returned by the query. Additional columns or rows are ignored
    /// ExecuteXmlReader: Sends the CommandText to the Connection and builds an XmlReader object.
    /// </summary>
    /// <param name="spName"></param>
    /// <param name="commandParameters"></param>
    /// <returns></returns>
    public int ExecuteProcedureNonQuery(string spName, params SqlParameter[] commandParameters)
    {
        // The procedure name also serves as the query name in LongQueries.
        return ExecuteNonQuery(spName, CommandType.StoredProcedure, spName, commandParameters);
    }

    public async Task<int> ExecuteProcedureNonQueryAsync(string spName, params SqlParameter[] commandParameters)
    {
        return await ExecuteNonQueryAsync(spName, CommandType.StoredProcedure, spName, commandParameters);
    }

    public int ExecuteNonQuery(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteNonQuery(string.Empty, commandType, commandText, commandParameters);
    }

    public async Task<int> ExecuteNonQueryAsync(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return await ExecuteNonQueryAsync(string.Empty, commandType, commandText, commandParameters);
    }

    /// <summary>
    /// The log action shows the parameters, but the long-query entry records only the command text.
    /// </summary>
    public int ExecuteNonQuery(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteNonQuery(_sqlConnection, commandType, commandText, commandParameters);
                else
                    return SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText, commandParameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Follows the same sequence as the synchronous overload, with awaits. Another call started on
    /// this engine during an await overwrites queryStartTimeStamp and lastMessageID.
    /// </summary>
    public async Task<int> ExecuteNonQueryAsync(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(commandParameters), commandText);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                    return await SqlHelper.ExecuteNonQueryAsync(_sqlConnection, commandType, commandText, commandParameters);
                else
                    return await SqlHelper.ExecuteNonQueryAsync(sqlTransaction, commandType, commandText, commandParameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Passes positional values for SqlHelper to map onto the procedure's parameters in order. The
    /// long-query text is the name followed by the formatted values, for example "GetOrder
    /// (Int32)parameter1=5".
    /// </summary>
    public int ExecuteSP(string spName, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        // Formatted before execution, so the record shows the values as the caller passed them
        // even if execution throws.
        string cmd = spName + " " + GetParametersString(parameterValues);
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();

                if (sqlTransaction == null)
                    return SqlHelper.ExecuteNonQuery(_sqlConnection, spName, parameterValues);
                else
                    return SqlHelper.ExecuteNonQuery(sqlTransaction, spName, parameterValues);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, cmd, duration);
        }
    }

    /// <summary>
    /// Async twin of ExecuteSP, with the same long-query text.
    /// </summary>
    public async Task<int> ExecuteSPAsync(string spName, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        string commandText = spName + " " + GetParametersString(parameterValues);
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(parameterValues), spName);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                    return await SqlHelper.ExecuteNonQueryAsync(_sqlConnection, spName, parameterValues);
                else
                    return await SqlHelper.ExecuteNonQueryAsync(sqlTransaction, spName, parameterValues);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, commandText, duration);
        }
    }

    /// <summary>
    /// Same as ExecuteSP, but the timeout goes unchanged to SqlHelper's WithTimeout call.
    /// </summary>
    public int ExecuteSPWithTimeout(string spName, int timeout, params object[] parameterValues)
    {
        string cmd = spName + " " + GetParametersString(parameterValues);
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();

                if (sqlTransaction == null)
                    return SqlHelper.ExecuteNonQueryWithTimeout(_sqlConnection, spName, timeout, parameterValues);
                else
                    return SqlHelper.ExecuteNonQueryWithTimeout(sqlTransaction, spName, timeout, parameterValues);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, cmd, duration);
        }
    }
    #endregion

    #region ExecuteDataset()
    /// <summary>
    /// Returns a DataSet that SqlHelper fills in full before returning, so the measured duration
    /// covers the whole fetch, unlike the reader methods.
    /// </summary>
    public DataSet ExecuteDataset(CommandType commandType, string commandText)
    {
        return ExecuteDataset(string.Empty, commandType, commandText);
    }

    public DataSet ExecuteDataset(string queryName, CommandType commandType, string commandText)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteDataset", string.Empty, commandText);
            try
            {
                EstablishInternalConnection();
                // Inside a transaction the command goes through the transaction object.
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteDataset(_sqlConnection, commandType, commandText);
                else
                    return SqlHelper.ExecuteDataset(sqlTransaction, commandType, commandText);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    public DataSet ExecuteDataset(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteDataset(string.Empty, commandType, commandText, commandParameters);
    }

    /// <summary>
    /// Parameters appear in the log action, but the long-query entry holds only the command text.
    /// </summary>
    public DataSet ExecuteDataset(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteDataset", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteDataset(_sqlConnection, commandType, commandText, commandParameters);
                else
                    return SqlHelper.ExecuteDataset(sqlTransaction, commandType, commandText, commandParameters);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    public DataSet ExecuteDataset(string spName, params object[] parameterValues)
    {
        // Starts as the bare name, so the finally block has text even if formatting the parameters
        // throws.
        string cmd = spName;
        StartPerformanceCounterQuery();
        try
        {
            cmd = spName + " " + GetParametersString(parameterValues);
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteDataset", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteDataset(_sqlConnection, spName, parameterValues);
                else
                    return SqlHelper.ExecuteDataset(sqlTransaction, spName, parameterValues);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, cmd, duration);
        }
    }
    #endregion

    #region ExecuteReader()

    /// <summary>
    /// Returns an open reader on the engine's connection. The caller owns it, and without MARS it
    /// has to be closed before this engine runs another command on the same connection.
    /// </summary>
    public SqlDataReader ExecuteReader(CommandType commandType, string commandText)
    {
        return ExecuteReader(string.Empty, commandType, commandText);
    }

    public SqlDataReader ExecuteReader(string queryName, CommandType commandType, string commandText)
    {
        return ExecuteReader(queryName, commandType, commandText, CommandBehavior.Default);
    }

    public async Task<SqlDataReader> ExecuteReaderAsync(string queryName, CommandType commandType, string commandText)
    {
        return await ExecuteReaderAsync(queryName, commandType, commandText, CommandBehavior.Default);
    }

    public SqlDataReader ExecuteReader(CommandType commandType, string commandText, CommandBehavior Behavior)
    {
        return ExecuteReader(string.Empty, commandType, commandText, Behavior);
    }

    /// <summary>
    /// Behavior reaches SqlHelper only without a transaction; the transaction call is made without
    /// it.
    /// </summary>
    public SqlDataReader ExecuteReader(string queryName, CommandType commandType, string commandText, CommandBehavior Behavior)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", string.Empty, commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction != null)
                    return SqlHelper.ExecuteReader(sqlTransaction, commandType, commandText);
                else
                    return SqlHelper.ExecuteReader(_sqlConnection, commandType, Behavior, commandText);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            // This duration covers executing the command and obtaining the reader, not reading its
            // rows.
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Async twin of the overload above, with the same use of Behavior.
    /// </summary>
    public async Task<SqlDataReader> ExecuteReaderAsync(string queryName, CommandType commandType, string commandText, CommandBehavior Behavior)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", string.Empty, commandText);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction != null)
                    return await SqlHelper.ExecuteReaderAsync(sqlTransaction, commandType, commandText);
                else
                    return await SqlHelper.ExecuteReaderAsync(_sqlConnection, commandType, Behavior, commandText);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Goes through ExecuteReaderTypedParams, whose long-query entries include the parameter
    /// values.
    /// </summary>
    public SqlDataReader ExecuteReader(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteReaderTypedParams(string.Empty, commandType, commandText, commandParameters);
    }

    public async Task<SqlDataReader> ExecuteReaderAsync(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return await ExecuteReaderAsync(string.Empty, commandType, commandText, commandParameters);
    }

    /// <summary>
    /// Unlike the ExecuteNonQuery overloads, this records slow queries with their SqlParameters
    /// formatted after the text.
    /// </summary>
    public SqlDataReader ExecuteReaderTypedParams(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                {
                    return SqlHelper.ExecuteReader(_sqlConnection, commandType, commandText, commandParameters);
                }

                return SqlHelper.ExecuteReader(sqlTransaction, commandType, commandText, commandParameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }
    }

    /// <summary>
    /// Async twin of ExecuteReaderTypedParams, recording slow queries the same way.
    /// </summary>
    public async Task<SqlDataReader> ExecuteReaderAsync(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {

        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(commandParameters), commandText);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                {
                    return await SqlHelper.ExecuteReaderAsync(_sqlConnection, commandType, commandText, commandParameters);
                }
                else
                    return await SqlHelper.ExecuteReaderAsync(sqlTransaction, commandType, commandText, commandParameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }
    }

    /// <summary>
    /// Treats the name as a stored procedure with explicit SqlParameters.
    /// </summary>
    public SqlDataReader ExecuteReader(string spName, params SqlParameter[] typedParameters)
    {
        return ExecuteReader(CommandType.StoredProcedure, spName, typedParameters);
    }

    /// <summary>
    /// The overloads below with fixed int, Guid or char arguments box them into an object[] for
    /// ExecuteReaderDangerous, which SqlHelper maps to the procedure's parameters by position.
    /// </summary>
    public SqlDataReader ExecuteReader(string spName, char param1)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1 });
    }

    public SqlDataReader ExecuteReader(string spName, Guid param1)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1 });
    }

    public SqlDataReader ExecuteReader(string spName, Guid param1, Int32 param2)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1, param2 });
    }

    /// <summary>
    /// Assigning string[] to object[] uses array covariance, so the caller's array itself is passed
    /// as the positional values.
    /// </summary>
    public SqlDataReader ExecuteReader(string spName, params string[] param1)
    {
        string sp = spName;
        object[] array = param1;
        return ExecuteReaderDangerous(sp, array);
    }

    public SqlDataReader ExecuteReader(string spName, Int32 param1)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1 });
    }

    public SqlDataReader ExecuteReader(string spName, Int32 param1, Int32 param2)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1, param2 });
    }
    public SqlDataReader ExecuteReader(string spName, Int32 param1, Int32 param2, Int32 param3)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1, param2, param3 });
    }

    public SqlDataReader ExecuteReader(string spName, Int32 param1, Int32 param2, Int32 param3, Int32 param4)
    {
        return ExecuteReaderDangerous(spName, new object[] { param1, param2, param3, param4 });
    }

    public SqlDataReader ExecuteReader(string spName)
    {
        // An empty array means the procedure is called with no values.
        return ExecuteReaderDangerous(spName, new object[0] { });
    }

    /// <summary>
    /// Reader for a procedure with positional values. Long-query entries show the procedure name
    /// with the formatted values appended.
    /// </summary>
    public SqlDataReader ExecuteReaderDangerous(string spName, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteReader(_sqlConnection, spName, parameterValues);
                else
                    return SqlHelper.ExecuteReader(sqlTransaction, spName, parameterValues);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, parameterValues, duration);
        }
    }

    /// <summary>
    /// Async twin of ExecuteReaderDangerous, recording slow queries the same way.
    /// </summary>
    public async Task<SqlDataReader> ExecuteReaderAsync(string spName, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(parameterValues), spName);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                    return await SqlHelper.ExecuteReaderAsync(_sqlConnection, spName, parameterValues);
                else
                    return await SqlHelper.ExecuteReaderAsync(sqlTransaction, spName, parameterValues);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, parameterValues, duration);
        }
    }
    #endregion

    #region ExecuteScalar()
    public object ExecuteScalar(CommandType commandType, string commandText)
    {
        return ExecuteScalar(string.Empty, commandType, commandText);
    }

    public async Task<object> ExecuteScalarAsync(CommandType commandType, string commandText)
    {
        return await ExecuteScalarAsync(string.Empty, commandType, commandText);
    }

    /// <summary>
    /// Returns the first column of the first row, passed back as the object that SqlHelper returns.
    /// </summary>
    public object ExecuteScalar(string queryName, CommandType commandType, string commandText)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", string.Empty, commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteScalar(_sqlConnection, commandType, commandText);
                else
                    return SqlHelper.ExecuteScalar(sqlTransaction, commandType, commandText);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    public async Task<object> ExecuteScalarAsync(string queryName, CommandType commandType, string commandText)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", string.Empty, commandText);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                    return await SqlHelper.ExecuteScalarAsync(_sqlConnection, commandType, commandText, new SqlParameter[0] {});
                else
                    return await SqlHelper.ExecuteScalarAsync(sqlTransaction, commandType, commandText, new SqlParameter[0] {});
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    public object ExecuteScalar(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteScalar(string.Empty, commandType, commandText, commandParameters);
    }

    public async Task<object> ExecuteScalarAsync(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return await ExecuteScalarAsync(string.Empty, commandType, commandText, commandParameters);
    }

    /// <summary>
    /// When EstablishInternalConnectionAsync leaves no connection, it returns INT_NULL_VALUE boxed
    /// as an int instead of running the query. Callers then receive an int in place of the query
    /// result.
    /// </summary>
    public async Task<object> ExecuteScalarAsync(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(commandParameters), commandText);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                {
                    if (_sqlConnection != null)
                    {
                        return await SqlHelper.ExecuteScalarAsync(_sqlConnection, commandType, commandText, commandParameters);
                    }
                    else
                        return DBEngine.INT_NULL_VALUE;

                }

                return await SqlHelper.ExecuteScalarAsync(sqlTransaction, commandType, commandText, commandParameters);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }
    }

    /// <summary>
    /// Synchronous twin of the method above, with the same INT_NULL_VALUE result when no connection
    /// exists and no transaction is active.
    /// </summary>
    public object ExecuteScalar(string queryName, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                {
                    if (_sqlConnection != null)
                    {
                        return SqlHelper.ExecuteScalar(_sqlConnection, commandType, commandText, commandParameters);
                    }
                    else
                        return DBEngine.INT_NULL_VALUE;

                }
                return SqlHelper.ExecuteScalar(sqlTransaction, commandType, commandText, commandParameters);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }
    }

    /// <summary>
    /// Scalar for a procedure with positional values. The long-query entry shows the name with the
    /// formatted values.
    /// </summary>
    public object ExecuteScalar(string spName, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteScalar(_sqlConnection, spName, parameterValues);
                else
                    return SqlHelper.ExecuteScalar(sqlTransaction, spName, parameterValues);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, parameterValues, duration);
        }
    }
    #endregion

    #region FillDataset()
    /// <summary>
    /// Loads results into the caller's DataSet, naming the tables after tableNames in order.
    /// Nothing is returned.
    /// </summary>
    public void FillDataset(string queryName, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".FillDataset", string.Empty, commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    SqlHelper.FillDataset(_sqlConnection, commandType, commandText, dataSet, tableNames);
                else
                    SqlHelper.FillDataset(sqlTransaction, commandType, commandText, dataSet, tableNames);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, duration);
        }
    }

    /// <summary>
    /// Same as above with SqlParameters, which also appear in the long-query entry.
    /// </summary>
    public void FillDataset(string queryName, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".FillDataset", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    SqlHelper.FillDataset(_sqlConnection, commandType, commandText, dataSet, tableNames, commandParameters);
                else
                    SqlHelper.FillDataset(sqlTransaction, commandType, commandText, dataSet, tableNames, commandParameters);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }

    }
    #endregion

    #region UpdateDataset()
    /// <summary>
    /// Runs the three commands as given. The method never calls EstablishInternalConnection and
    /// never attaches the engine's transaction, so the commands carry their own connection.
    /// </summary>
    public void UpdateDataset(SqlCommand insertCommand, SqlCommand deleteCommand, SqlCommand updateCommand, DataSet dataSet, string tableName)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".UpdateDataset", tableName, insertCommand + " / " + updateCommand + " / " + deleteCommand);
            try
            {
                SqlHelper.UpdateDataset(insertCommand, deleteCommand, updateCommand, dataSet, tableName);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            // The long-query entry uses the fixed name "UpdateDataset" and the table name as its
            // text.
            LogLongQuery("UpdateDataset", tableName, duration);
        }
    }
    #endregion

    #region ExecuteNonQueryTypedParams()
    /// <summary>
    /// SqlHelper maps the DataRow's columns to the procedure's parameters. The command runs on the
    /// engine's own connection or active transaction.
    /// </summary>
    public int ExecuteNonQueryTypedParams(SqlConnection connection, string spName, DataRow dataRow)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteNonQueryTypedParams", GetParametersString(dataRow), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteNonQueryTypedParams(_sqlConnection, spName, dataRow);
                else
                    return SqlHelper.ExecuteNonQueryTypedParams(sqlTransaction, spName, dataRow);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            // This entry records only the procedure name, without the row values.
            LogLongQuery(spName, spName, duration);
        }
    }
    #endregion

    #region ExecuteDatasetTypedParams()
    /// <summary>
    /// Same mapping of row columns to parameters; slow runs are recorded with the row values.
    /// </summary>
    public DataSet ExecuteDatasetTypedParams(SqlConnection connection, string spName, DataRow dataRow)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteDatasetTypedParams", GetParametersString(dataRow), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteDatasetTypedParams(_sqlConnection, spName, dataRow);
                else
                    return SqlHelper.ExecuteDatasetTypedParams(sqlTransaction, spName, dataRow);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, dataRow, duration);
        }
    }
    #endregion

    #region ExecuteReaderTypedParams()
    /// <summary>
    /// Returns an open reader built from the row's values; the caller is responsible for closing
    /// it.
    /// </summary>
    public SqlDataReader ExecuteReaderTypedParams(SqlConnection connection, string spName, DataRow dataRow)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReaderTypedParams", GetParametersString(dataRow), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteReaderTypedParams(_sqlConnection, spName, dataRow);
                else
                    return SqlHelper.ExecuteReaderTypedParams(sqlTransaction, spName, dataRow);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, dataRow, duration);
        }
    }
    #endregion

    #region ExecuteScalarTypedParams()
    /// <summary>
    /// Scalar result from a procedure whose parameters come from the row's columns.
    /// </summary>
    public object ExecuteScalarTypedParams(SqlConnection connection, string spName, DataRow dataRow)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalarTypedParams", GetParametersString(dataRow), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteScalarTypedParams(_sqlConnection, spName, dataRow);
                else
                    return SqlHelper.ExecuteScalarTypedParams(sqlTransaction, spName, dataRow);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, dataRow, duration);
        }
    }
    #endregion

    /// <summary>
    /// Publishes figures for the page. The query count and the longest duration are never reset, so
    /// they cover everything this engine has run since construction.
    /// </summary>
    public void PageFinished()
    {
        if (performanceCounterProvider != null)
        {
            performanceCounterProvider.SetCounterValue("SQLQueriesPerPage", _queryCount);
            performanceCounterProvider.SetCounterValue("AverageSQLQueriesPerPage", _queryCount);
            performanceCounterProvider.SetCounterValue("MaxSQLQueryDurationOnPage", Convert.ToInt64(_maxQueryDuration.TotalMilliseconds));
            // The longest duration feeds a raw counter and also an average with its base counter.
            performanceCounterProvider.IncrementCounter("AverageMaxSQLQueryDurationOnPage", Convert.ToInt64(_maxQueryDuration.TotalMilliseconds));
            performanceCounterProvider.IncrementCounter("AverageMaxSQLQueryDurationOnPageBaseCounter");
        }
    }

    /// <summary>
    /// Delegates to DisposeConnection, which drops the connection and its profiler entry.
    /// </summary>
    public void Dispose()
    {
        DisposeConnection();
    }

    #region Extension methods
    #region ExecuteReaderWithTimeout()
    /// <summary>
    /// Reader with positional values and a timeout taken from the caller. commandType is passed
    /// through to SqlHelper along with spName.
    /// </summary>
    public SqlDataReader ExecuteReaderWithTimeout(CommandType commandType, string spName, int timeout, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(parameterValues), spName);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                    return SqlHelper.ExecuteReaderWithTimeout(_sqlConnection, commandType, spName, timeout, parameterValues);
                else
                    return SqlHelper.ExecuteReaderWithTimeout(sqlTransaction, commandType, spName, timeout, parameterValues);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, parameterValues, duration);
        }
    }

    /// <summary>
    /// Async twin of ExecuteReaderWithTimeout, recording slow queries the same way.
    /// </summary>
    public async Task<SqlDataReader> ExecuteReaderWithTimeoutAsync(CommandType commandType, string spName, int timeout, params object[] parameterValues)
    {
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(parameterValues), spName);
            try
            {
                await EstablishInternalConnectionAsync();
                if (sqlTransaction == null)
                    return await SqlHelper.ExecuteReaderWithTimeoutAsync(_sqlConnection, commandType, spName, timeout, parameterValues);
                else
                    return await SqlHelper.ExecuteReaderWithTimeoutAsync(sqlTransaction, commandType, spName, timeout, parameterValues);
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(spName, spName, parameterValues, duration);
        }
    }
    #endregion

    #region ExecuteScalarWithTimeout()
    /// <summary>
    /// Methods are mostly similar, just use them as your convenience (see method description below from ADO.NET documentation).
    /// ExecuteNonQuery: Executes Transact-SQL statements against the connection and returns the number of rows affected.
    /// When a trigger exists on a table being inserted or updated, the return value includes the number of rows affected by the insert or update operation and the number of rows affected by the trigger or triggers.
    /// For UPDATE, INSERT, and DELETE statements, the return value is the number of rows affected by the statement (including indirect changes caused by database triggers being invoked).
    /// For all other types of statements, the return value is -1.
    /// If a rollback occurs, the return value is also -1.
    /// ExecuteReader: Sends the CommandText to Connection, and builds a SqlDataReader.
    /// ExecuteScalar: Executes the query, and returns the first column of the first row in the result set returned by the query. Additional columns or rows are ignored
    /// ExecuteXmlReader: Sends the CommandText to the Connection and builds an XmlReader object.
    /// </summary>
    /// <param name="queryName"></param>
    /// <param name="commandType"></param>
    /// <param name="commandText"></param>
    /// <param name="timeout"></param>
    /// <param name="commandParameters"></param>
    /// <returns></returns>
    public object ExecuteScalarWithTimeout(string queryName, CommandType commandType, string commandText, int timeout, SqlParameter[] commandParameters)
    {
        // Takes a plain array rather than params, so callers build the SqlParameter[] themselves.
        // It falls back to INT_NULL_VALUE when there is no connection and no transaction.
        StartPerformanceCounterQuery();
        try
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(commandParameters), commandText);
            try
            {
                EstablishInternalConnection();
                if (sqlTransaction == null)
                {
                    if (_sqlConnection != null)
                    {
                        return SqlHelper.ExecuteScalarWithTimeout(_sqlConnection, commandType, commandText, timeout, commandParameters);
                    }
                    else
                        return INT_NULL_VALUE;

                }

                return SqlHelper.ExecuteScalarWithTimeout(sqlTransaction, commandType, commandText, timeout, commandParameters);
            }
            finally
            {                
                if (logObject != null)
                    LogFinishAction();
            }
        }
        finally
        {
            TimeSpan duration = FinishPerformanceCounterQuery();
            LogLongQuery(queryName, commandText, commandParameters, duration);
        }
    }
    #endregion
    #endregion
    /// <summary>
    /// Heslo klice osobnich udaju, se kterym engine otevira klic v session sveho spojeni (OpenPersonalDataKey).
    /// </summary>
    public string PersonalDataKeyPassword
    {
        get { return personalDataKeyPassword; }
        // Clearing the flag makes the next command open the key again with the new password.
        set { personalDataKeyPassword = value; personalDataKeyOpened = false; }
    }
}
