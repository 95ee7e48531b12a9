/*
 * Checks that visit logging and the daily statistics job keep up. It first requires the live visit
 * tables to exist and stops with FAILED if one is missing. It then compares the newest visit
 * timestamp with ShopManager's in-memory page counter, so silence in the log counts as a problem
 * only when pages were actually served. Finally, CountingStatus reads the newest STAT_CountedDays
 * row to grade how long ago counting ran, whether it succeeded and how far the last successful day
 * lags. The step variable names the current phase, so a failure message says where the exception
 * happened.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class StatsChecker : IAppChecker
    {
        /// <summary>
        /// Tables that checkLiveTables requires; any missing one fails the whole check.
        /// </summary>
        private static string[] _liveTables = new string[]
            {
                "VLOG_VisitsLive",
                "VLOG_VisitActionsLive"
            };

        public string CheckName => "Statistics and visit log";

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            result.CheckName = CheckName;
            if (options == null) options = new AppCheckOptions();
            bool withDuration = options.IncludeDuration;
            DateTime start = DateTime.Now;

            // Updated before each phase so the catch block can report which phase threw.
            string step = "checking live tables";
            try
            {
                checkLiveTables(result, shopMan.DBEngine);
                // A missing table ends the check early, before the later phases and the duration
                // message.
                if (result.Status == AppCheckStatus.FAILED)
                {
                    return result;
                }

                step = "checking last visit date";
                DateTime lastDate = getLastVisitDate(shopMan.DBEngine);

                // MinValue means neither visit table returned a row.
                if (lastDate == DateTime.MinValue)
                {
                    result.AddError("No records in VisitLog!");
                }
                else
                {
                    TimeSpan span = DateTime.Now - lastDate;
                    int pagesLast24hours = ShopManager.Pages24HoursCounter.GetCount();
                    // Over a day old, it is an error only if the page counter saw more than one
                    // page in the last 24 hours; otherwise the site was idle and it is only info.
                    if (span.TotalDays > 1)
                    {
                        if (pagesLast24hours > 1)
                        {
                            result.AddError("Last visit in log was recorded more than {0:f0} days ago!", span.TotalDays);
                        }
                        else
                        {
                            result.AddInfo("No visits in last 24 hours at all.", span.TotalDays);
                        }
                    }
                    else if (span.TotalHours > 6)
                    {
                        // Between 6 hours and a day old, with pages served in 24 hours, a positive
                        // GetLastCount(6) makes it a warning, otherwise info. Example: a last
                        // record 8 hours old, 100 pages counted and GetLastCount(6) returning 3
                        // give 'more than 8 hours ago'.
                        if (pagesLast24hours > 1)
                        {
                            int lastMinutesLatestCount = ShopManager.Pages24HoursCounter.GetLastCount(6);
                            if (lastMinutesLatestCount > 0)
                            {
                                result.AddWarning("Last visit in log was recorded more than {0:f0} hours ago", span.TotalHours);
                            }
                            else
                            {
                                result.AddInfo("No visits in last 6 hours, last record in visit log is {0:f0} hours old.", span.TotalHours);
                            }
                        }
                        else
                        {
                            result.AddInfo("No visits in last 24 hours at all.", span.TotalDays);
                        }
                    }
                    else
                    {
                        result.AddInfo("There are fresh records in VisitLog");

                        step = "counting yesterday visits";
                        // Only reached when the log is fresh; zero permanent visits since
                        // yesterday's midnight gives a warning.
                        int todayCount = getYesterdayVisitsCount(shopMan.DBEngine);
                        if (todayCount == 0)
                        {
                            result.AddWarning("There are not any records for yesterday in permanent VisitLog");
                        }
                    }
                }

                step = "reading stats counting status";
                CountingStatus status = new CountingStatus(shopMan.DBEngine);
                // lastRun is the LastStartTime of the newest counted day.
                TimeSpan statsRun = DateTime.Now - status.lastRun;
                // Over 24 hours is a warning and over 48 an error; e.g. 30 hours prints 'more than
                // 30 hours', and 72 hours prints 'more than 3 days'.
                if (statsRun.TotalHours > 24)
                {
                    if (statsRun.TotalHours > 48)
                    {
                        result.AddError("Stats counting was launched before more than {0:f0} days", statsRun.TotalDays);
                    }
                    else
                    {
                        result.AddWarning("Stats counting was launched before more than {0:f0} hours", statsRun.TotalHours);
                    }
                }

                // lastError stays null when STAT_Errors has no row for that day, leaving the
                // message without error text.
                if (!status.lastSucceeded)
                {
                    result.AddError("Stats counting FAILED with error: " + status.lastError);
                }
                else result.AddInfo("Last Stats counting SUCCEEDED at {0:yyyy-MM-dd H:mm} for day: {1:yyyy-MM-dd}", status.lastSuccessRun, status.lastCountedDay);
                // Measured from the ForDay value of the last successful row; if that holds
                // midnight three days ago, the span exceeds 2 days and an error is added.
                TimeSpan statsSuccessCount = DateTime.Now - status.lastSuccessDay;

                if (statsSuccessCount.TotalDays > 2)
                {
                    result.AddError("Stats counting is for more than 2 days behind. Last successfull day: {0:yyyy-MM-dd}", status.lastSuccessDay);
                }


                // Only a result whose status is still unset becomes OK.
                if (result.Status == AppCheckStatus.UNKNOWN) result.Status = AppCheckStatus.OK;
                if (withDuration)
                {
                    TimeSpan fullDuration = DateTime.Now - start;
                    result.Messages.Add(string.Format("DURATION: full {0}", fullDuration.FormatDuration()));
                }
            }
            catch (Exception e)
            {
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: error while " + step + ": " + e.Message);
                shopMan.LogToDB(string.Format("CHECK {0} FAILED: ", CheckName) + e.Message, e.ToString());
            }
            return result;

        }

        /// <summary>
        /// Snapshot of the statistics job, read once in the constructor: the newest counted day
        /// and, when that day did not finish, its error text and the newest finished day.
        /// </summary>
        internal class CountingStatus
        {
            public DateTime lastCountedDay;
            public DateTime lastRun;
            public int lastAttempts;
            public bool lastSucceeded;
            public DateTime lastSuccessDay;
            public DateTime lastSuccessRun;
            public string lastError;

            public CountingStatus(DatabaseLayer.DBEngine engine)
            {
                string sql = "Select TOP 1 * from STAT_CountedDays order by ForDay Desc";
                SqlDataReader reader = engine.ExecuteReader(System.Data.CommandType.Text, sql);

                // Column ordinals are taken once and reused for the later query on the same table,
                // which selects the same columns with SELECT *.
                int idxFor = reader.GetOrdinal("ForDay");
                int idxStart = reader.GetOrdinal("StartTime");
                int idxLast = reader.GetOrdinal("LastStartTime");
                int idxFinished = reader.GetOrdinal("Finished");
                int idxAttempts = reader.GetOrdinal("AttemptCount");

                lastSucceeded = false;
                // With no row, lastSucceeded stays false and the date fields keep
                // DateTime.MinValue.
                if (reader.HasRows)
                {
                    reader.Read();
                    lastCountedDay = reader.GetDateTime(idxFor);
                    lastRun = reader.GetDateTime(idxLast);
                    lastSucceeded = reader.GetBoolean(idxFinished);
                    // GetInt16 requires AttemptCount to be a smallint column.
                    lastAttempts = reader.GetInt16(idxAttempts);
                }
                // Closed before the variable is reassigned to the next query's reader.
                reader.Close();

                // Only on failure are two more queries run: one for the logged error of that same
                // ForDay and one for the newest row with Finished = 1.
                if (!lastSucceeded)
                {

                    sql = "Select TOP 1 * from STAT_Errors WHERE ForDay=@ForDay";
                    SqlParameter[] parameters = { new SqlParameter("@ForDay", DbType.DateTime) { Value = lastCountedDay } };
                    reader = engine.ExecuteReader(CommandType.Text, sql, parameters);
                    if (reader.HasRows)
                    {
                        reader.Read();
                        lastError = reader["Msg"].ToString();

                    }
                    reader.Close();

                    sql = "Select TOP 1 * from STAT_CountedDays WHERE Finished = 1 order by ForDay Desc";
                    reader = engine.ExecuteReader(CommandType.Text, sql);
                    if (reader.HasRows)
                    {
                        reader.Read();
                        lastSuccessDay = reader.GetDateTime(idxFor);
                        lastSuccessRun = reader.GetDateTime(idxLast);
                    }
                    reader.Close();
                }
                else
                {
                    // When the newest day finished, it is also the last success, so no extra
                    // queries are needed.
                    lastSuccessDay = lastCountedDay;
                    lastSuccessRun = lastRun;
                }
            }

        }

        /// <summary>
        /// Checks every listed table without stopping at the first gap, so each missing one gets
        /// its own message and the status becomes FAILED.
        /// </summary>
        static void checkLiveTables(AppCheckResult result, DatabaseLayer.DBEngine dbEngine)
        {
            foreach (string tableName in StatsChecker._liveTables)
            {
                if (!existsTable(dbEngine, tableName))
                {
                    result.Status = AppCheckStatus.FAILED;
                    result.Messages.Add(string.Format("Table {0} is missing", tableName));
                }
            }
        }

        /// <summary>
        /// The query returns 1 when OBJECT_ID resolves the name and 0 otherwise; only 1 counts as
        /// present.
        /// </summary>
        static bool existsTable(DatabaseLayer.DBEngine dbEngine, string tableName)
        {

            string sql = "select case when OBJECT_ID(@tableName) IS NOT NULL THEN 1 ELSE 0 END";
            object scalar = dbEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@tableName", tableName));
            int exists = scalar.ConvertToInt(0);
            return exists == 1;

        }


        /// <summary>
        /// Returns the later of two values: the newest live visit (end time, else start) and the
        /// newest permanent visit (last time, else start), each taken by highest visit id. A null
        /// scalar leaves that side at MinValue, so MinValue overall means both queries returned
        /// nothing.
        /// </summary>
        DateTime getLastVisitDate(DatabaseLayer.DBEngine dbEngine)
        {
            string sql = "select top 1 IsNull(datEndDate, datStartDate) from VLOG_VisitsLive WITH (NOLOCK) ORDER BY intIDVisit desc";
            object scalar = dbEngine.ExecuteScalar(CommandType.Text, sql);
            DateTime liveVisitTime = DateTime.MinValue;
            if (scalar != null) liveVisitTime = Convert.ToDateTime(scalar);

            sql = "select TOP 1 IsNull(datLastDate, datStartDate) from VLOG_Visits WITH (NOLOCK) ORDER BY intIDVisit desc";
            scalar = dbEngine.ExecuteScalar(CommandType.Text, sql);
            DateTime visitTime = DateTime.MinValue;
            if (scalar != null) visitTime = Convert.ToDateTime(scalar);

            if (visitTime > liveVisitTime) return visitTime;

            return liveVisitTime;
        }

        /// <summary>
        /// Counts permanent visits that started after DateTime.Today minus 24 hours, which is
        /// midnight at the start of yesterday; at 14:00 it covers yesterday plus today so far.
        /// </summary>
        int getYesterdayVisitsCount(DatabaseLayer.DBEngine dbEngine)
        {
            string sql = "select Count(*) from VLOG_Visits WITH (NOLOCK) where datStartDate > @since";
            object scalar = dbEngine.ExecuteScalar(CommandType.Text,
                sql, new SqlParameter("@since", DateTime.Today.AddHours(-24)));

            int result = 0;
            if (scalar != null) result = Convert.ToInt32(scalar);
            return result;
        }

        /// <summary>
        /// Runs the check synchronously and wraps the finished result in a completed task.
        /// </summary>
        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            return Task.FromResult(RunCheck(shopMan, options));
        }
    }
}
