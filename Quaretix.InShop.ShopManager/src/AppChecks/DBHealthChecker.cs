/*
 * Runs a database health check for the shop and returns one AppCheckResult built from info,
 * warning and error messages. RunCheck goes through a fixed sequence of steps: recent connection
 * problems, database size against licence-based limits, row counts of the Session and CART_Cart
 * tables, index fragmentation, and the stored high-water marks of table IDs. Each step records its
 * name in lastAction before it runs, so a single catch can report which step failed. The private
 * helpers each run one SQL Server query through DBEngine and turn the reader rows into numbers or
 * small result classes. RunCheckAsync repeats most of the steps with fixed thresholds and the
 * async helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using System.Linq;
using System.Threading.Tasks;

namespace Quaretix.InShop.ShopManager.AppChecks;

internal class DBHealthChecker : IAppChecker {
  /// <summary>
  /// Database size limits in MB that trigger a warning, one per licence; getDefMaxDBSizeWarning
  /// picks one and web config may override it.
  /// </summary>
  private const double MAX_DBSIZE_MB_LITE_WARNING = 5000.0;
  private const double MAX_DBSIZE_MB_STANDARD_WARNING = 10000.0;
  private const double MAX_DBSIZE_MB_PROFESSIONAL_WARNING = 15000.0;
  private const double MAX_DBSIZE_MB_ENTERPRISE_WARNING = 20000.0;

  /// <summary>
  /// Database size limits in MB that trigger an error. For each licence the error limit is at least
  /// twice the warning limit, e.g. 5000 and 10000 for lite.
  /// </summary>
  private const double MAX_DBSIZE_MB_LITE_ERROR = 10000.0;
  private const double MAX_DBSIZE_MB_STANDARD_ERROR = 20000.0;
  private const double MAX_DBSIZE_MB_PROFESSIONAL_ERROR = 30000.0;
  private const double MAX_DBSIZE_MB_ENTERPRISE_ERROR = 50000.0;

  /// <summary>
  /// Row-count limits for the Session and CART_Cart tables. A count must be strictly above a limit
  /// to be reported.
  /// </summary>
  private const int MAX_SESSION_ROWS_WARNING = 1000000;
  private const int MAX_SESSION_ROWS_ERROR = 2000000;
  private const int MAX_CART_ROWS_WARNING = 2000000;
  private const int MAX_CART_ROWS_ERROR = 5000000;

  /// <summary>
  /// Average fragmentation percentages passed to the index query as its minimum; error-level
  /// results are searched first.
  /// </summary>
  private const double INDEX_FRAGMENTATION_WARNING = 90.0;
  private const double INDEX_FRAGMENTATION_ERROR = 95.0;

  /// <summary>
  /// Sums file sizes of the current database from sys.master_files, which counts 8 KB pages, so
  /// pages * 8 / 1024 gives MB: for example, 1280 pages gives 10.00 MB. Column 3 is the total that
  /// getDBSize reads.
  /// </summary>
  private const string DBSIZE_COMMAND = @"SELECT
       DB_NAME(database_id) as database_name
    , CAST(SUM(CASE WHEN type_desc = 'LOG' THEN size else 0 END) * 8. / 1024 AS DECIMAL(8, 2)) as log_size_mb
    , CAST(SUM(CASE WHEN type_desc = 'ROWS' THEN size else 0 END) * 8. / 1024 AS DECIMAL(8, 2)) as row_size_mb
    ,  CAST(SUM(size) * 8. / 1024 AS DECIMAL(8, 2)) as total_size_mb
FROM sys.master_files WITH(NOWAIT)
WHERE database_id = DB_ID()-- for current db
GROUP BY database_id";

  public string CheckName {
    get { return "DB Health"; }
  }

  /// <summary>
  /// Maps a licence name to the default warning size: null or empty is treated as lite, matching
  /// ignores case, and any unknown name falls back to the professional limit, e.g. "Standard" gives
  /// 10000 MB and "gold" gives 15000 MB.
  /// </summary>
  private double getDefMaxDBSizeWarning(string licence) {
    if (string.IsNullOrEmpty(licence)) licence = "lite";
    switch (licence.ToLower()) {
      case "lite":
        return MAX_DBSIZE_MB_LITE_WARNING;
      case "standard":
        return MAX_DBSIZE_MB_STANDARD_WARNING;
      case "professional":
        return MAX_DBSIZE_MB_PROFESSIONAL_WARNING;
      case "enterprise":
        return MAX_DBSIZE_MB_ENTERPRISE_WARNING;
      default:
        return MAX_DBSIZE_MB_PROFESSIONAL_WARNING;
    }
  }

  /// <summary>
  /// Same mapping as getDefMaxDBSizeWarning but for the error limits, with the same lite default
  /// for null or empty and the same professional fallback for unknown names.
  /// </summary>
  private double getDefMaxDBSizeError(string licence) {
    if (string.IsNullOrEmpty(licence)) licence = "lite";
    switch (licence.ToLower()) {
      case "lite":
        return MAX_DBSIZE_MB_LITE_ERROR;
      case "standard":
        return MAX_DBSIZE_MB_STANDARD_ERROR;
      case "professional":
        return MAX_DBSIZE_MB_PROFESSIONAL_ERROR;
      case "enterprise":
        return MAX_DBSIZE_MB_ENTERPRISE_ERROR;
      default:
        return MAX_DBSIZE_MB_PROFESSIONAL_ERROR;
    }
  }

  /// <summary>
  /// Synchronous check used by the app status page: a null options object is replaced by defaults,
  /// and any exception in a step turns the whole result into CHECK_FAILED instead of propagating.
  /// </summary>
  public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options) {
    AppCheckResult result = new AppCheckResult();
    result.CheckName = this.CheckName;
    result.Status = AppCheckStatus.UNKNOWN;
    if (options == null) options = new AppCheckOptions();
    // IncludeDuration adds DURATION messages; each step is timed separately, and its time is
    // reported only when it took more than one second.
    bool detailed = options.IncludeDuration;
    string lastAction = string.Empty;
    DateTime totalStart = DateTime.Now;
    TimeSpan duration;
    try {

      DateTime checkStart = DateTime.Now;

      lastAction = "checking DBConnectionStatus";
      bool detected = false;
      // Only the first entry in LastConnectionProblems is described and its duration tested, while
      // the count covers all entries that started today. Examples: two entries today give a
      // warning; one entry today lasting 3 minutes gives info; no entry today but one that ended 2
      // days ago gives info; one that ended 4 days ago falls through to "No problems".
      if (shopMan.LastConnectionProblems.Count > 0) {
        var item = shopMan.LastConnectionProblems[0];
        var todayItems = shopMan.LastConnectionProblems.FindAll(item => item.StartTime.Date == DateTime.Today);
        if (todayItems.Count > 0) {
          // A single problem today is only a warning if it lasted more than 5 minutes; two or more
          // are always a warning.
          if (todayItems.Count > 1 || item.Duration.TotalMinutes > 5) {
            result.AddWarning("{0} connection problems today, last at {1} ", todayItems.Count, item.ToString());
          } else result.AddInfo("One short connection problem today at {0} ", item.ToString());
          detected = true;
        } else {
          if ((DateTime.Now - item.EndTime).TotalDays < 3) {
            result.AddInfo("Last connection problem at {0}", item.ToString());
            detected = true;
          }
        }
      }
      // detected is set by every branch that reported a problem, so this message appears only when
      // nothing was reported.
      if (!detected) result.AddInfo("No problems with connection.");

      duration = DateTime.Now - checkStart;
      if (detailed && duration.TotalSeconds > 1)
        result.Messages.Add(string.Format("DURATION: Connection checking: {0}", StaticFunctions.FormatDuration(duration)));

      //--------------- DBSize -------------------------
      lastAction = "checking DB size";
      checkStart = DateTime.Now;

      // Size in MB from sp_spaceused, converted by convertSizeToMB.
      double dbSize = getDBSize2(shopMan.DBEngine);
      string licence = shopMan.GetLicence();
      var defMaxDBSizeWarning = getDefMaxDBSizeWarning(licence);
      var defMaxDBSizeError = getDefMaxDBSizeError(licence);
      // The licence defaults are only fallbacks; the web config keys take precedence. Example: a
      // standard licence with no overrides and dbSize 12000 is above 10000 but not above 20000, so
      // it gives a warning.
      var maxDBSizeMBWarning = shopMan.GetWebConfigValue("AppStatus.MaxDBSizeMB.Warning", defMaxDBSizeWarning);
      var maxDBSizeMBError = shopMan.GetWebConfigValue("AppStatus.MaxDBSizeMB", defMaxDBSizeError);
      // The error test comes first so a size above both limits is reported once, as an error.
      if (dbSize > maxDBSizeMBError) {
        result.AddError("DBSize={0} MB is too big (licence '{1}')", dbSize, licence);
      } else if (dbSize > maxDBSizeMBWarning) {
        result.AddWarning("DBSize={0} MB is big (licence '{1}')", dbSize, licence);
      }

      duration = DateTime.Now - checkStart;
      if (detailed && duration.TotalSeconds > 1)
        result.Messages.Add(string.Format("DURATION: DB Size checking: {0}", StaticFunctions.FormatDuration(duration)));

      //--------------- SessionSize -------------------------
      lastAction = "checking size of Session table";
      checkStart = DateTime.Now;

      // sp_spaceused called with the table name; RowsCount is compared against config-overridable
      // limits, error first, as with the DB size.
      var sessionSize = getTableSize(shopMan.DBEngine, "Session");
      int MAX_SESSION_ROWS_Error =
        shopMan.GetWebConfigValue("AppStatus.MaxSessionRows", MAX_SESSION_ROWS_ERROR);
      int MAX_SESSION_ROWS_Warning =
        shopMan.GetWebConfigValue("AppStatus.MaxSessionRows.WARNING", MAX_SESSION_ROWS_WARNING);
      if (sessionSize.RowsCount > MAX_SESSION_ROWS_Error) {
        result.AddError("Table Session has too many records: {0}", sessionSize.RowsCount);
      } else if (sessionSize.RowsCount > MAX_SESSION_ROWS_Warning) {
        result.AddWarning("Table Session has many records: {0}", sessionSize.RowsCount);
      }
      duration = DateTime.Now - checkStart;
      if (detailed && duration.TotalSeconds > 1)
        result.Messages.Add(string.Format("DURATION: Session table size: {0}", StaticFunctions.FormatDuration(duration)));

      //--------------- CartSize -------------------------
      lastAction = "checking size of CART_Cart table";
      checkStart = DateTime.Now;
      // Same pattern as the Session step, with the MaxCartRows keys and the cart constants as
      // defaults.
      var cartSize = getTableSize(shopMan.DBEngine, "CART_Cart");
      int MAX_CART_ROWS =
        shopMan.GetWebConfigValue("AppStatus.MaxCartRows", MAX_CART_ROWS_ERROR);
      int defMaxCartRows = shopMan.GetWebConfigValue("AppStatus.MaxCartRows.Warning", MAX_CART_ROWS_WARNING);
      if (cartSize.RowsCount > MAX_CART_ROWS) {
        result.AddError("Table CART_Cart has too many records: {0}", cartSize.RowsCount);
      } else if (cartSize.RowsCount > defMaxCartRows) {
        result.AddWarning("Table CART_Cart has many records: {0}", cartSize.RowsCount);
      }
      duration = DateTime.Now - checkStart;
      if (detailed && duration.TotalSeconds > 1)
        result.Messages.Add(string.Format("DURATION: CART_Cart table size: {0}", StaticFunctions.FormatDuration(duration)));


      //----------------- IndicesFragmentation --------------------
      lastAction = "checking indices fragmentation";
      checkStart = DateTime.Now;
      // The error-level query runs first; the warning-level query runs only when no table crosses
      // the error level, so a database never gets both messages for fragmentation.
      var fragmentedIndices_Error = getIndexFragmentations(shopMan.DBEngine, INDEX_FRAGMENTATION_ERROR);
      if (fragmentedIndices_Error.Tables.Count > 0) {
        var tabs = fragmentedIndices_Error.Tables;
        // At most 10 table names are listed, while the message still reports the full table and
        // index counts. Tables keep the query's order, so the most fragmented come first.
        if (tabs.Count > 10) tabs = tabs.Take(10).ToList();
        // Drops the "dbo." prefix so default-schema tables show only their name, while other
        // schemas stay qualified.
        tabs = tabs.ConvertAll(item => item.Replace("dbo.", "")).ToList();
        result.AddError("{0} tables have indices fragmented over {1} %. Indices count: {2}. Tables: {3}",
          fragmentedIndices_Error.Tables.Count, INDEX_FRAGMENTATION_ERROR, fragmentedIndices_Error.Indexes.Count, String.Join(", ", tabs));
      } else {
        var fragmentedIndices_Warning = getIndexFragmentations(shopMan.DBEngine, INDEX_FRAGMENTATION_WARNING);
        if (fragmentedIndices_Warning.Tables.Count > 0) {
          var tabs = fragmentedIndices_Warning.Tables;
          if (tabs.Count > 10) tabs = tabs.Take(10).ToList();
          tabs = tabs.ConvertAll(item => item.Replace("dbo.", "")).ToList();
          result.AddWarning("{0} tables have indices fragmented over {1} %. Indices count: {2}. Tables: {3}",
            fragmentedIndices_Warning.Tables.Count, INDEX_FRAGMENTATION_WARNING, fragmentedIndices_Warning.Indexes.Count, String.Join(", ", tabs));
        }
      }
      duration = DateTime.Now - checkStart;
      if (detailed && duration.TotalSeconds > 1)
        result.Messages.Add(string.Format("DURATION: indexes fragmentation: {0}", StaticFunctions.FormatDuration(duration)));


      //---------------------- table IDs ------------------
      lastAction = "checking max ID values";
      // This step has no per-step DURATION message; its time is only included in the full
      // duration.
      var maxIDsCheck = getMaxIDValues(shopMan.DBEngine);
      if (!maxIDsCheck.ProcedureFound) {
        result.AddWarning("ID cols check: stored procedure sp_adm_CheckIDs not found");
      } else if (maxIDsCheck.LastRun < DateTime.Now.AddDays(-3)) {
        if (maxIDsCheck.LastRun == DateTime.MinValue) result.AddWarning("ID cols check was not started, yet");
        else result.AddWarning("ID cols check was not started in last 3 days");
      } else if (maxIDsCheck.Tables.Count > 0) {
        // Tables only holds entries above 100,000,000 (filtered in getMaxIDValues), so if none
        // here exceed 1,000,000,000, every listed table falls in the warning band.
        var errIDs = maxIDsCheck.Tables.FindAll(tab => tab.Value > 1000000000);
        string msg = "ID col check: Integer overflow is near - {0} tables have ID > 1 mld.";
        List<string> tabNames;
        if (errIDs.Count > 0) {
          tabNames = errIDs.ConvertAll(tab => tab.Key);
          result.AddError(msg, string.Join(", ", tabNames));
        } else {
          msg = "ID cols check: ID is high - {0} tables have ID > 100 mil.";
          tabNames = maxIDsCheck.Tables.ConvertAll(tab => tab.Key);
          result.AddWarning(msg, string.Join(", ", tabNames));
        }
      }

      //----------------------------------
      if (detailed) {
        duration = DateTime.Now - totalStart;
        result.Messages.Add(string.Format("DURATION: full {0}", StaticFunctions.FormatDuration(duration)));
      }

      // Status is changed to OK only if it is still UNKNOWN after every step, so any status set
      // along the way is kept.
      if (result.Status == AppCheckStatus.UNKNOWN) result.Status = AppCheckStatus.OK;
    } catch (Exception ex) {
      result.Status = AppCheckStatus.CHECK_FAILED;
      result.Messages.Add("CHECK FAILED " + lastAction + ": " + ex.Message);
      // Besides the message in the result, the failure and the full exception text are written to
      // the database log.
      shopMan.LogToDB($"CHECK {this.CheckName} FAILED: " + ex.Message, ex.ToString());
    }
    return result;
  }


  /// <summary>
  /// Returns early with ProcedureFound false when the existence query says the object is missing;
  /// otherwise it reads the last run date and the per-table maximum IDs stored as SVR_Garbage rows.
  /// </summary>
  private MaxIDValuesCheckResult getMaxIDValues(DBEngine dbEngine) {
    MaxIDValuesCheckResult result = new MaxIDValuesCheckResult();
    string cmd = "SELECT CASE WHEN OBJECT_ID('sp_adm_CheckMaxIDs') IS NOT NULL THEN 1 ELSE 0 END";
    using (SqlDataReader reader = dbEngine.ExecuteReader(System.Data.CommandType.Text, cmd)) {
      if (reader.Read()) {
        result.ProcedureFound = reader.GetInt32(0) != 0;
        if (!result.ProcedureFound) return result;
      }
    }
    // DateTime.MinValue is the default when no last-run value is stored; RunCheck treats it as
    // "not started".
    result.LastRun = BusinessCore.readSVRGarbageDate(dbEngine, "CheckMaxTableIDs.Last", DateTime.MinValue);

    var tabs = new List<string[]>();
    var list = new List<KeyValuePair<string, long>>();
    // Each stored key has the form CheckMaxTableIDs.Table-<table>, with the value cast to bigint
    // in SQL, so a non-numeric value makes the query fail.
    cmd = "select strKey, cast(strValue as bigint) from SVR_Garbage where strKey like 'CheckMaxTableIDs.Table-%'";
    using (SqlDataReader reader = dbEngine.ExecuteReaderTypedParams("getMaxIDValues", 
             CommandType.Text, cmd)) {
      while (reader.Read()) {
        string key = reader.GetString(0);
        // Table name is whatever follows the fixed key prefix, e.g.
        // "CheckMaxTableIDs.Table-Orders" gives "Orders".
        string tableName = key.Substring("CheckMaxTableIDs.Table-".Length);
        long maxID = reader.GetInt64(1);
        // Only IDs above 100,000,000 are kept, so Tables lists only tables worth a warning or
        // error.
        if (maxID > 100000000) {
          KeyValuePair<string, long> item = new KeyValuePair<string, long>(tableName, maxID);
          list.Add(item);
        }
      }
    }
    result.Tables = list;
    return result;
  }

  /// <summary>
  /// Async twin of getMaxIDValues with the same steps and the same 100,000,000 filter, using async
  /// reads for every field.
  /// </summary>
  private async Task<MaxIDValuesCheckResult> getMaxIDValuesAsync(DBEngine dbEngine) {
    MaxIDValuesCheckResult result = new MaxIDValuesCheckResult();
    string cmd = "SELECT CASE WHEN OBJECT_ID('sp_adm_CheckMaxIDs') IS NOT NULL THEN 1 ELSE 0 END";
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync(System.Data.CommandType.Text, cmd)) {
      if (await reader.ReadAsync()) {
        int iValue = await reader.GetFieldValueAsync<int>(0);
        result.ProcedureFound = iValue != 0;
        if (!result.ProcedureFound) return result;
      }
    }
    result.LastRun = await BusinessCore.readSVRGarbageDateAsync(dbEngine, "CheckMaxTableIDs.Last", DateTime.MinValue);

    var tabs = new List<string[]>();
    var list = new List<KeyValuePair<string, long>>();
    cmd = "select strKey, cast(strValue as bigint) from SVR_Garbage where strKey like 'CheckMaxTableIDs.Table-%'";
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync("getMaxIDValues", 
             CommandType.Text, cmd)) {
      while (await reader.ReadAsync()) {
        string key = await reader.GetFieldValueAsync<string>(0);
        string tableName = key.Substring("CheckMaxTableIDs.Table-".Length);
        long maxID = await reader.GetFieldValueAsync<long>(1);
        if (maxID > 100000000) {
          KeyValuePair<string, long> item = new KeyValuePair<string, long>(tableName, maxID);
          list.Add(item);
        }
      }
    }
    result.Tables = list;
    return result;
  }

  /// <summary>
  /// Async variant with fixed thresholds: it does not read options, the licence or web config, and
  /// has no connection or duration steps. Failures become FAILED with an ERROR message and are not
  /// logged to the database.
  /// </summary>
  public async Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options) {
    AppCheckResult result = new AppCheckResult();
    result.CheckName = this.CheckName;
    result.Status = AppCheckStatus.UNKNOWN;
    string lastAction = "checking DB size";
    try {
      double dbSize = await getDBSize2Async(shopMan.DBEngine);
      // The size threshold here is a fixed 10 MB, with no licence-based limit.
      if (dbSize > 10) {
        result.AddWarning("DBSize={0} MB is too big", dbSize);
      }

      lastAction = "checking size of Session table";
      var sessionSize = await getTableSizeAsync(shopMan.DBEngine, "Session");
      if (sessionSize.RowsCount > 2000000) {
        result.AddError("Table Session has too many records: {0}", sessionSize.RowsCount);
      } else if (sessionSize.RowsCount > 1000000) {
        result.AddWarning("Table Session has many records: {0}", sessionSize.RowsCount);
      }

      lastAction = "checking size of CART_Cart table";
      var cartSize = await getTableSizeAsync(shopMan.DBEngine, "CART_Cart");
      if (cartSize.RowsCount > 5000000) {
        result.AddError("Table CART_Cart has too many records: {0}", cartSize.RowsCount);
      } else if (cartSize.RowsCount > 2000000) {
        result.AddWarning("Table CART_Cart has many records: {0}", cartSize.RowsCount);
      }

      lastAction = "checking indices fragmentation";
      // Only the warning-level fragmentation query runs, and every table name is listed, with no
      // limit of 10 and no prefix removed.
      var fragmentedIndices = await getIndexFragmentationsAsync(shopMan.DBEngine);
      if (fragmentedIndices.Tables.Count > 0) {
        // The table list is concatenated into the format string before formatting, leaving only
        // {0} to {2} for the arguments.
        string msg = "{0} tables have indices fragmented over {1} %. Indices count: {2}. Tables: " + string.Join(", ", fragmentedIndices.Tables);
        result.AddWarning(msg, fragmentedIndices.Tables.Count, INDEX_FRAGMENTATION_WARNING, fragmentedIndices.Indexes.Count);
      }


      lastAction = "checking max ID values";
      var maxIDsCheck = await getMaxIDValuesAsync(shopMan.DBEngine);
      if (!maxIDsCheck.ProcedureFound) {
        result.AddWarning("ID cols check: stored procedure sp_adm_CheckIDs not found");
      } else if (maxIDsCheck.LastRun < DateTime.Now.AddDays(-3)) {
        if (maxIDsCheck.LastRun == DateTime.MinValue) result.AddWarning("ID cols check was not started, yet");
        else result.AddWarning("ID cols check was not started in last 3 days");
      } else if (maxIDsCheck.Tables.Count > 0) {
        var errIDs = maxIDsCheck.Tables.FindAll(tab => tab.Value > 1000000000);
        string msg = "ID col check: Integer overflow is near - {0} tables have ID > 1 mld.";
        List<string> tabNames;
        if (errIDs.Count > 0) {
          tabNames = errIDs.ConvertAll(tab => tab.Key);
          result.AddError(msg, string.Join(", ", tabNames));
        } else {
          msg = "ID cols check: ID is high - {0} tables have ID > 100 mil.";
          tabNames = maxIDsCheck.Tables.ConvertAll(tab => tab.Key);
          result.AddWarning(msg, string.Join(", ", tabNames));
        }
      }

      // Same rule as in RunCheck: OK only if no step changed the status.
      if (result.Status == AppCheckStatus.UNKNOWN) result.Status = AppCheckStatus.OK;
    } catch (Exception ex) {
      result.Status = AppCheckStatus.FAILED;
      result.Messages.Add("ERROR " + lastAction + ": " + ex.Message);
    }
    return result;
  }

  /// <summary>
  /// Returns the current database name and throws if the query yields no row.
  /// </summary>
  private string getDBName(DBEngine dbEngine) {
    string cmd = "SELECT DB_NAME()";
    using (SqlDataReader reader = dbEngine.ExecuteReader(System.Data.CommandType.Text, cmd)) {
      if (reader.Read()) {
        string name = reader.GetString(0);
        return name;
      }
    }
    throw new Exception("DBName cannot be obtained.");
  }

  /// <summary>
  /// Reads total_size_mb (column 3) of DBSIZE_COMMAND as a double; throws when no row is returned.
  /// </summary>
  private double getDBSize(DBEngine dbEngine) {
    string cmd = DBSIZE_COMMAND;
    using (SqlDataReader reader = dbEngine.ExecuteReader("GetDBSize", System.Data.CommandType.Text, cmd)) {
      if (reader.Read()) {
        double totalSize = reader.GetDouble(3);
        return totalSize;
      }
    }
    throw new Exception("DBSize cannot be obtained.");
  }

  /// <summary>
  /// Without parameters, sp_spaceused returns database_name, database_size and unallocated space;
  /// column 1 is the size string, such as "120.50 MB", which convertSizeToMB turns into a number.
  /// </summary>
  private double getDBSize2(DBEngine dbEngine) {
    string cmd = "sp_spaceused";
    using (SqlDataReader reader = dbEngine.ExecuteReader("GetDBSize", System.Data.CommandType.Text, cmd)) {
      if (reader.Read()) {
        string dbSize = reader.GetString(1);
        double totalSize = convertSizeToMB(dbSize);
        return totalSize;
      }
    }
    throw new Exception("DBSize cannot be obtained.");
  }

  private async Task<double> getDBSize2Async(DBEngine dbEngine) {
    string cmd = "sp_spaceused";
    // Same as getDBSize2, with async execution and reads.
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync("GetDBSize2", CommandType.Text, cmd)) {
      if (await reader.ReadAsync()) {
        string dbSize = await reader.GetFieldValueAsync<string>(1);
        double totalSize = convertSizeToMB(dbSize);
        return totalSize;
      }
    }
    throw new Exception("DBSize cannot be obtained.");
  }

  /// <summary>
  /// Async form of getDBSize, reading column 3 of DBSIZE_COMMAND as a double.
  /// </summary>
  private async Task<double> getDBSizeAsync(DBEngine dbEngine) {
    string cmd = DBSIZE_COMMAND;
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync("GetDBSize", System.Data.CommandType.Text, cmd)) {
      if (await reader.ReadAsync()) {
        double totalSize = await reader.GetFieldValueAsync<double>(3);
        return totalSize;
      }
    }
    throw new Exception("DBSize cannot be obtained.");
  }

  /// <summary>
  /// Holds one sp_spaceused table row: the row count and the reserved and data sizes, already
  /// converted to MB.
  /// </summary>
  private class TableSizeResult {
    public long RowsCount { get; set; }
    public double ReservedSize { get; set; }
    public double DataSize { get; set; }
  }

  private TableSizeResult getTableSize(DBEngine dbEngine, string tableName) {
    string cmd = "sp_spaceused";
    using (SqlDataReader reader = dbEngine.ExecuteReaderTypedParams("getTableSize", 
             CommandType.StoredProcedure, cmd, new SqlParameter("@objName", tableName))) {
      if (reader.Read()) {
        string rows = reader.GetString(1);
        long iRows = Convert.ToInt64(rows);
        string reservedSize = reader.GetString(2);
        double dReservedSize = convertSizeToMB(reservedSize);
        string dataSize = reader.GetString(3);
        double dDataSize = convertSizeToMB(dataSize);
        return new TableSizeResult {
          RowsCount = iRows,
          DataSize = dDataSize,
          ReservedSize = dReservedSize
        };
      }
    }
    // Reached only when sp_spaceused returns no row; the message is shared with the DB size
    // helpers.
    throw new Exception("DBSize cannot be obtained.");
  }

  /// <summary>
  /// Async form of getTableSize with the same column layout and parsing.
  /// </summary>
  private async Task<TableSizeResult> getTableSizeAsync(DBEngine dbEngine, string tableName) {
    string cmd = "sp_spaceused";
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync(CommandType.StoredProcedure, cmd, new SqlParameter("@objName", tableName))) {
      if (await reader.ReadAsync()) {
        string rows = await reader.GetFieldValueAsync<string>(1);
        long iRows = Convert.ToInt64(rows);
        string reservedSize = await reader.GetFieldValueAsync<string>(2);
        double dReservedSize = convertSizeToMB(reservedSize);
        string dataSize = await reader.GetFieldValueAsync<string>(3);
        double dDataSize = convertSizeToMB(dataSize);
        return new TableSizeResult {
          RowsCount = iRows,
          DataSize = dDataSize,
          ReservedSize = dReservedSize
        };
      }
    }
    throw new Exception("DBSize cannot be obtained.");
  }

  /// <summary>
  /// Converts a size string to MB by its suffix: "2048 KB" becomes 2, "512.5 MB" stays 512.5, and a
  /// string with no suffix is taken as bytes, so "1048576" becomes 1. The suffix test is
  /// case-sensitive, and parsing is left to StaticFunctions.ConvertToDouble.
  /// </summary>
  private double convertSizeToMB(string value) {
    if (value.EndsWith("KB")) {
      string nvalue = value.Substring(0, value.Length - 2).Trim();
      double num = StaticFunctions.ConvertToDouble(nvalue) / 1024.0;
      return num;
    } else if (value.EndsWith("MB")) {
      string nvalue = value.Substring(0, value.Length - 2).Trim();
      double num = StaticFunctions.ConvertToDouble(nvalue);
      return num;
    }
    return StaticFunctions.ConvertToDouble(value) / (1024.0 * 1024.0);
  }

  /// <summary>
  /// Tables lists each schema-qualified table once; Indexes lists each schema.table.index, so
  /// Indexes.Count can be larger than Tables.Count.
  /// </summary>
  private class IndexFragmentationResult {
    public List<string> Tables { get; set; } = new List<string>();
    public List<string> Indexes { get; set; } = new List<string>();
  }

  /// <summary>
  /// ProcedureFound gates the rest; LastRun is MinValue when no run date is stored; Tables holds
  /// table name and max ID pairs above 100,000,000, and is null when the procedure was not found.
  /// </summary>
  private class MaxIDValuesCheckResult {
    public bool ProcedureFound { get; set; }
    public DateTime LastRun { get; set; }
    public List<KeyValuePair<string, long>> Tables { get; set; }
  }

  /// <summary>
  /// Lists indexes at or above the given fragmentation percent, skipping unnamed entries (heaps)
  /// and indexes of 100 pages or fewer. Rows come sorted by fragmentation, most fragmented first.
  /// </summary>
  private IndexFragmentationResult getIndexFragmentations(DBEngine dbEngine, double maxIndexFragmentation) {
    IndexFragmentationResult result = new IndexFragmentationResult();
    string cmd = @"select s.Name as 'Schema', T.Name as 'Table', I.Name as 'Index', DDIPS.avg_fragmentation_in_percent
from sys.dm_db_index_physical_stats( DB_ID(),null, null, null, null) as DDIPS
	INNER JOIN sys.tables as T ON T.object_id = DDIPS.object_id
	INNER JOIN sys.schemas as S ON T.schema_ID = S.schema_ID
	INNER JOIN sys.indexes as I ON I.object_id = DDIPS.object_ID and DDIPS.index_Id = I.index_id
where DDIPS.database_id = DB_ID()
	and I.name is not null
	and DDIPS.avg_fragmentation_in_percent >= @MinFragmentation
    and DDIPS.page_count > 100
order by DDIPS.avg_fragmentation_in_percent DESC";
    // Case-insensitive set of table names already added, so a table with several fragmented
    // indexes appears once in Tables but each of its indexes in Indexes.
    Dictionary<string, bool> uniqTable =
      new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
    using (SqlDataReader reader = dbEngine.ExecuteReaderTypedParams("getIndexFragmentation", System.Data.CommandType.Text, cmd,
             new SqlParameter("@MinFragmentation", maxIndexFragmentation))) {
      while (reader.Read()) {
        string schema = reader.GetString(0);
        string tabName = reader.GetString(1);
        string indexName = reader.GetString(2);
        // Tables are identified as schema.table, so equal names in different schemas are counted
        // separately.
        tabName = $"{schema}.{tabName}";
        if (!uniqTable.ContainsKey(tabName)) {
          result.Tables.Add(tabName);
          uniqTable.Add(tabName, true);
        }
        result.Indexes.Add($"{tabName}.{indexName}");
      }
    }
    return result;
  }

  /// <summary>
  /// Async form that always uses INDEX_FRAGMENTATION_WARNING as the minimum and has no page-count
  /// filter, so small indexes count as well.
  /// </summary>
  private async Task<IndexFragmentationResult> getIndexFragmentationsAsync(DBEngine dbEngine) {
    IndexFragmentationResult result = new IndexFragmentationResult();
    string cmd = @"select s.Name as 'Schema', T.Name as 'Table', I.Name as 'Index', DDIPS.avg_fragmentation_in_percent
from sys.dm_db_index_physical_stats( DB_ID(),null, null, null, null) as DDIPS
	INNER JOIN sys.tables as T ON T.object_id = DDIPS.object_id
	INNER JOIN sys.schemas as S ON T.schema_ID = S.schema_ID
	INNER JOIN sys.indexes as I ON I.object_id = DDIPS.object_ID and DDIPS.index_Id = I.index_id
where DDIPS.database_id = DB_ID()
	and I.name is not null
	and DDIPS.avg_fragmentation_in_percent >= @MinFragmentation
order by DDIPS.avg_fragmentation_in_percent DESC";
    Dictionary<string, bool> uniqTable =
      new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
    using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync(System.Data.CommandType.Text, cmd,
             new SqlParameter("@MinFragmentation", INDEX_FRAGMENTATION_WARNING))) {
      while (await reader.ReadAsync()) {
        string schema = await reader.GetFieldValueAsync<string>(0);
        string tabName = await reader.GetFieldValueAsync<string>(1);
        string indexName = await reader.GetFieldValueAsync<string>(2);
        // Same schema.table key and de-duplication as the synchronous version.
        tabName = $"{schema}.{tabName}";
        if (!uniqTable.ContainsKey(tabName)) {
          result.Tables.Add(tabName);
          uniqTable.Add(tabName, true);
        }
        result.Indexes.Add($"{tabName}.{indexName}");
      }
    }
    return result;
  }

}
