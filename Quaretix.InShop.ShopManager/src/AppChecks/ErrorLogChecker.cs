/*
 * Builds a health-check result from the error log: it loads recent entries through ErrorLogItem
 * and grades the count of severe ones (severity 3 or more in the last 3 days) into an error, a
 * warning or OK. It then lists up to five of the newest entries as error or warning messages. When
 * nothing severe is found, it looks up the single newest log row to say how long ago the last
 * error was. Any exception becomes a CHECK_FAILED result and is written back to the database log,
 * so the caller still gets a result object.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class ErrorLogChecker : IAppChecker
    {


        public string CheckName => "Error log";

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            result.CheckName = CheckName;
            if (options == null) options = new AppCheckOptions();
            bool withDuration = options.IncludeDuration;
            DateTime start = DateTime.Now;

            try
            {

                // Days 3 and minimum severity 1 give every entry of the last 3 days (up to 200),
                // newest row first, so items[0] below is the latest one.
                List<ErrorLogItem> items = ErrorLogItem.readErrorLog(shopMan.DBEngine, 3, 1);
                var totalCount = items.Count;
                // Counted on the full list before it is cut to five, so the number in the messages
                // covers all severe entries, not only the shown ones.
                var severeCount = items.Count(item => item.Severity >= 3);
                if (totalCount > 5) items = items.Take(5).ToList();
                if (severeCount > 5)
                {
                    result.AddError("There are {0} errors in log in last 3 days.", severeCount);
                }
                else if (severeCount > 0)
                {
                    // With 1 to 5 severe entries the grade depends on freshness: if the newest
                    // listed entry is from today it is an error, otherwise only a warning.
                    if (items[0].Time.Date == DateTime.Today)
                    {
                        result.AddError("There are {0} errors in log in last 3 days.", severeCount);
                    }
                    else
                    {
                        result.AddWarning("There are {0} errors in log in last 3 days.", severeCount);
                        
                    }
                }
                else
                {
                    result.Status = AppCheckStatus.OK;
                    ErrorLogItem oneItem = ErrorLogItem.getLastErrorLog(shopMan.DBEngine);
                    if (oneItem == null) result.AddInfo("Error log is empty");
                        else if (oneItem.Time > DateTime.Now.AddDays(-30))
                        {
                            string trimmedError = trimError(oneItem.Error);
                            TimeSpan elapsed = DateTime.Now - oneItem.Time;
                            // Placeholder 3 is the age in days rounded by f0, so an entry 10.4
                            // days old prints as 10.
                            result.AddInfo("No errors in log in last {3:f0} days, last at {0:yyyy-MM-dd H:mm} - {1}: {2}", oneItem.Time, oneItem.Action, trimmedError, elapsed.TotalDays);

                        }
                        else result.Messages.Add("INFO: No errors in log in last month");
                }  //no errors

                // Only entries logged today with severity above 2 are reported as errors; older or
                // milder ones become warnings.
                foreach (ErrorLogItem item in items)
                {
                    string value = trimError(item.Error);
                    if (item.Time.Date == DateTime.Today && item.Severity > 2)
                        result.AddError("{0:yyyy-MM-dd HH:mm} – {1}: {2}", item.Time, item.Action, value);
                    else
                        result.AddWarning("{0:yyyy-MM-dd HH:mm} – {1}: {2}", item.Time, item.Action, value);
                }

                if (withDuration)
                {
                    TimeSpan fullDuration = DateTime.Now - start;
                    result.Messages.Add(string.Format("DURATION: full {0}", fullDuration.FormatDuration()));
                }

            }
            catch (Exception e)
            {
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: " + e.Message);
                shopMan.LogToDB(string.Format("CHECK {0} FAILED: ", CheckName) + e.Message, e.ToString());
            }
            return result;
        }

        /// <summary>
        /// Keeps the message text that comes before a stack trace. It cuts at the first '  v ' or,
        /// failing that, '  at ' (both with two leading spaces), trims the rest and caps it at 250
        /// characters. A marker at index 0 is ignored, so 'Timeout expired.  at X.Y()' becomes
        /// 'Timeout expired.', while text that starts with the marker is only length-capped.
        /// </summary>
        private static string trimError(string value)
        {
           
            string result = value;
            int IX = result.IndexOf("  v ");
            if (IX == -1) IX = result.IndexOf("  at ");
            if (IX > 0) result = result.Substring(0, IX).Trim();
            if (result.Length > 250) result = result.Substring(0, 250);
            return result;
        }

        /// <summary>
        /// Runs the check synchronously on the calling thread and wraps the finished result in a
        /// completed task.
        /// </summary>
        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            return Task.FromResult(RunCheck(shopMan, options));
        }
    }

}
