/*
 * Evaluates the shop's recent page and restart counters and grades its availability as errors,
 * warnings and info lines in one AppCheckResult. RunCheck reads every counter from static
 * ShopManager members once, turns them into percentages per time window, and compares those with
 * fixed thresholds. Each rule adds a message, and the message calls can move the result status.
 * The OK summary and the per-metric details are added only if no rule has moved the status off
 * UNKNOWN. Metrics with nothing to report are collected and combined into one closing info line.
 * Any exception turns the whole result into CHECK_FAILED and is logged to the database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    /// <summary>
    /// Checker which checks app wide health from the view of availability and reliability.
    /// </summary>
    internal class AvailabilityChecker : IAppChecker
    {
        public string CheckName
        {
            get => "Availability";
        }


        /// <summary>
        /// Always returns a result and never throws. Problems found in the counters become
        /// messages, and a failure while reading them becomes status CHECK_FAILED.
        /// </summary>
        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            result.CheckName = CheckName;

            // A null options argument is replaced with a default instance so that the
            // IncludeDuration read below needs no null check.
            if (options == null)
                options = new AppCheckOptions();

            bool IsTest = options.IncludeDuration;
            DateTime dtStart = DateTime.Now;

            // This text goes into the CHECK FAILED message. It is never reassigned, so every
            // failure reports the same action.
            string responsibleAction = "checking counters";

            try
            {
                // Each counter is read exactly once into a local, so all later rules and messages
                // use these same values.
                int ErrorPages24hCount   = ShopManager.ErrorPages24HoursCounter.GetCount();
                int ErrorPages1hCount    = ShopManager.ErrorPages1HourCounter.GetCount();
                int Pages24hCount        = ShopManager.Pages24HoursCounter.GetCount();
                int Pages1hCount         = ShopManager.Pages1HourCounter.GetCount();
                int Pages10minCount      = ShopManager.Pages10MinsCounter.GetCount();

                int UnfinishedPages1hCount   = ShopManager.UnfinishedPages1HourCounter.GetCount();
                // Percentage of unfinished pages in the last hour, left at 0 when no pages were
                // counted so that an empty window never warns. Example: 3 unfinished of 120 pages
                // gives 2.5, which is above the 2 % threshold.
                double UnfinishedPages1hRate = 0;
                if (Pages1hCount > 0)
                    UnfinishedPages1hRate = 100.0 * UnfinishedPages1hCount / Pages1hCount;

                // The 24-hour unfinished count adds the one-hour counter to the 24-hour counter
                // before dividing by Pages24hCount. Example: 2 + 3 = 5 over 400 pages gives 1.25
                // %, which is above the 1 % threshold.
                int UnfinishedPages24hCount = ShopManager.UnfinishedPages24HoursCounter.GetCount() + UnfinishedPages1hCount;
                double UnfinishedPages24hRate = 0;
                if (Pages24hCount > 0)
                    UnfinishedPages24hRate = 100.0 * UnfinishedPages24hCount / Pages24hCount;

                int StartWaitPages10minCount = ShopManager.StartingWaitPages10MinsCounter.GetCount();
                int StartWaitPages1hCount    = ShopManager.StartingWaitPages1HourCounter.GetCount();
                int StartWaitPages24hCount   = ShopManager.StartingWaitPages24HoursCounter.GetCount();

                int Long30sPages10minCount   = ShopManager.Long30sPages10MinsCounter.GetCount();
                int Long10sPages10minCount   = ShopManager.Long10sPages10MinsCounter.GetCount();
                int Long30sPages1hCount      = ShopManager.Long30sPages1HourCounter.GetCount();
                int Long10sPages1hCount      = ShopManager.Long10sPages1HourCounter.GetCount();
                int Long30sPages24hCount     = ShopManager.Long30sPages24HoursCounter.GetCount();
                int Long10sPages24hCount     = ShopManager.Long10sPages24HoursCounter.GetCount();

                // Long-page rates are float percentages for each window, and a zero page count
                // leaves them at 0. Example: 2 pages over 30 s out of 50 in ten minutes gives 4 %,
                // which falls in the warning band (above 1, not above 10).
                float Long30sPages10minRate  = 0f;
                if (Pages10minCount > 0)
                    Long30sPages10minRate = 100f * Long30sPages10minCount / Pages10minCount;

                float Long30sPages1hRate = 0f;
                if (Pages1hCount > 0)
                    Long30sPages1hRate = 100f * Long30sPages1hCount / Pages1hCount;

                float Long30sPages24hRate = 0f;
                if (Pages24hCount > 0)
                    Long30sPages24hRate = 100f * Long30sPages24hCount / Pages24hCount;

                float Long10sPages10minRate  = 0f;
                if (Pages10minCount > 0)
                    Long10sPages10minRate = 100f * Long10sPages10minCount / Pages10minCount;

                float Long10sPages1hRate = 0f;
                if (Pages1hCount > 0)
                    Long10sPages1hRate = 100f * Long10sPages1hCount / Pages1hCount;

                float Long10sPages24hRate = 0f;
                if (Pages24hCount > 0)
                    Long10sPages24hRate = 100f * Long10sPages24hCount / Pages24hCount;

                int Restart24hCount = ShopManager.Restart24HoursCounter.GetCount();
                int Restart1hCount = ShopManager.Restart1HourCounter.GetCount();
                // Either limit alone triggers the warning. Four restarts in the last hour warn
                // even when the 24-hour count is also 4.
                if (Restart1hCount > 3 || Restart24hCount > 5)
                {
                    result.AddWarning("Too much application restarts, in last 24 hours: {0}, in last hour: {1}", Restart24hCount, Restart1hCount);
                }

                // CRITICAL: failed pages rate is high (1h or 24h)
                float FailedPages24hRate = 100f;
                // The rate starts at 100, drops to 0 when there are no errors, and is computed
                // only when pages were counted. So errors with a zero page count read as 100 %.
                // Example: 4 errors and 0 pages give 100 %.
                if (ErrorPages24hCount == 0)
                    FailedPages24hRate = 0f;
                if (Pages24hCount > 0)
                    FailedPages24hRate = 100f * ErrorPages24hCount / Pages24hCount;
                float FailedPages1hRate = 100f;
                if (ErrorPages1hCount == 0)
                    FailedPages1hRate = 0f;
                if (Pages1hCount > 0)
                    FailedPages1hRate = 100f * ErrorPages1hCount / Pages1hCount;

                // Names of metrics that had nothing to report in 24 hours. They are joined into a
                // single info message near the end.
                List<String> noDisplayingItems = new List<String>();

                // The hour window is tested first and yields an error; the 24-hour window only
                // warns. Example: 15 errors out of 100 pages in the hour give 15.0 %, which is an
                // error, and the 24-hour test is then skipped.
                if (FailedPages1hRate > 10f)
                {
                    result.AddError("Too high failed pages rate in last hour: {0:f1} %, error pages: {1}", FailedPages1hRate, ErrorPages1hCount);
                }
                else if (FailedPages24hRate > 10f)
                {
                    result.AddWarning("Too high failed pages rate in 24 hours: {0:f1} %, error pages: {1}", FailedPages24hRate, ErrorPages24hCount);
                }
                else
                {
                    if (ErrorPages24hCount == 0)
                        noDisplayingItems.Add("Failed pages");
                    else
                        result.AddInfo("Failed pages rate in 24 hours: {0:f1} %, in last hour: {1:f1} %", FailedPages24hRate, FailedPages1hRate);
                }
                
                
                // Skipped once the status is FAILED, so an error is not followed by further
                // unfinished-page warnings.
                if (UnfinishedPages1hRate > 2 && result.Status != AppCheckStatus.FAILED)
                {
                    result.AddWarning("Too high Unfinished pages rate in last hour: {0:f1} %", UnfinishedPages1hRate);
                }

                // WARNING: unfinished pages rate is higher
                if (UnfinishedPages24hRate > 1 && result.Status != AppCheckStatus.FAILED)
                    result.AddWarning("Too high Unfinished pages rate in 24 hours: {0:f1} %", UnfinishedPages24hRate);
                else if (UnfinishedPages24hCount > 0)
                    result.AddInfo("Unfinished pages in 24 hours: {0}, in last hour: {1}", UnfinishedPages24hCount, UnfinishedPages1hCount);
                else
                {
                    // Reached only when the 24-hour unfinished count is 0. With status FAILED, a
                    // high 24-hour rate falls through to the info line instead of a warning.
                    noDisplayingItems.Add("Unfinished pages");
                }

                // Only the ten-minute count can warn, and only when it is above 10. The hour and
                // 24-hour counts appear only in the OK summary.
                if (StartWaitPages10minCount > 0)
                {
                    // WARN
                    if (StartWaitPages10minCount > 10)
                    {
                        result.AddWarning("Too much requests rejected for templates lock pages: {0}", StartWaitPages10minCount);
                    }
                }

                // Records that the over-30 s error fired, so the over-10 s warning below is
                // suppressed.
                bool IsVeryLongPagesRateCritical = false;
                // Rate rules apply only after the app has run for more than 60 seconds since
                // AppStartTime. Before that, only a raw count above 10 pages over 30 s in ten
                // minutes warns.
                if ((DateTime.Now - ShopManager.AppStartTime).TotalSeconds > 60)
                {
                    // CRITICAL - long pages rate is high (30 sec or 10 sec) (10 mins or 1h or 24h)
                    if (Long30sPages10minRate > 10 || Long30sPages1hRate > 10)
                    {
                        IsVeryLongPagesRateCritical = true;
                        result.AddError("Too high rate of very long pages (>30s): in last 10 mins: {0:f1} %, in last hour: {1:f1} %, 24 hours: {2:f1} %", Long30sPages10minRate, Long30sPages1hRate, Long30sPages24hRate);
                    }
                    // WARNING - long pages rate is higher (30 sec or 10 sec) (10 mins or 1h or 24h)
                    else if (Long30sPages10minRate > 1 || Long30sPages1hRate > 1)
                    {
                        result.AddWarning("High rate of very long pages (>30s): in last 10 mins: {0:f1} %, in last hour: {1:f1} %, 24 hours: {2:f1} %", Long30sPages10minRate, Long30sPages1hRate, Long30sPages24hRate);
                    }

                    // The over-10 s error does not depend on the over-30 s result. Only the
                    // over-10 s warning is withheld after the over-30 s error.
                    if (Long10sPages10minRate > 10 || Long10sPages1hRate > 10)
                    {
                        result.AddError("Too high rate of long pages (>10s): in last 10 mins: {0:f1} %, in last hour: {1:f1} %", Long10sPages10minRate, Long10sPages1hRate);
                    }
                    else if (IsVeryLongPagesRateCritical == false && (Long10sPages10minRate > 1 || Long10sPages1hRate > 1))
                    {
                        result.AddWarning("High rate of long pages (>10s): in last 10 mins: {0:f1} %, in last hour: {1:f1} %", Long10sPages10minRate, Long10sPages1hRate);
                    }
                }
                else
                {
                    // On app start-up WARN
                    if (Long30sPages10minCount > 10)
                    {
                        result.AddWarning("Very long pages (>30s) in last 10 mins: {0}!", Long30sPages10minCount);
                    }
                }

                // default result - do not inform user
                if (result.Status == AppCheckStatus.UNKNOWN)
                {
                    // The summary and per-metric info lines are added only when no earlier rule
                    // changed the status.
                    result.Status = AppCheckStatus.OK;

                    result.AddInfo("Pages count in last 10 mins: {0}, last hour: {1}, 24 hours: {2}", Pages10minCount, Pages1hCount, Pages24hCount);

                    // Any rejection in any of the three windows prints all three counts. Otherwise
                    // the metric is noted as absent.
                    if (StartWaitPages1hCount + StartWaitPages10minCount + StartWaitPages24hCount > 0)
                        result.AddInfo("Rejected requests for templates lock in 10 mins: {0}, last hour: {1}, 24 hours: {2}", StartWaitPages10minCount, StartWaitPages1hCount, StartWaitPages24hCount);
                    else
                    {
                        noDisplayingItems.Add("Rejected requests for templates lock");
                    }

                    // Only one long-page line is shown: the over-30 s counts if any occurred in 24
                    // hours, else the over-10 s counts.
                    if (Long30sPages24hCount > 0)
                        result.AddInfo("Very long pages (>30s) in last 10 mins: {0}, in last hour: {1}, 24 hours: {2}", Long30sPages10minCount, Long30sPages1hCount, Long30sPages24hCount);
                    else if (Long10sPages24hCount > 0)
                        result.AddInfo("Long pages (>30s) in last 10 mins: {0}, in last hour: {1}, 24 hours: {2}", Long10sPages10minCount, Long10sPages1hCount, Long10sPages24hCount);
                    else
                    {
                        noDisplayingItems.Add("Very long pages");
                    }

                    // The restart counts appear only when at least one restart happened in 24
                    // hours.
                    if (Restart24hCount > 0)
                        result.AddInfo("App Restarts in last hour: {0}, in 24 hours: {1}", Restart1hCount, Restart24hCount);
                }

                // Example: ["Failed pages", "Unfinished pages"] becomes "No Failed pages, no
                // Unfinished pages in last 24 hours".
                if (noDisplayingItems.Count > 0)
                {
                    result.AddInfo("No " + String.Join(", no ", noDisplayingItems) + " in last 24 hours");
                }


                // When IncludeDuration is set, the elapsed time since dtStart is added straight to
                // Messages rather than through AddInfo.
                if (IsTest)
                {
                    TimeSpan duration = DateTime.Now - dtStart;
                    result.Messages.Add(String.Format("DURATION: full {0}", duration.FormatDuration()));
                }
            }
            catch (Exception ex)
            {
                // Any exception overrides the status set so far. Messages added before the failure
                // remain in the result.
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: Error while " + responsibleAction + ": " + ex.Message);

                // The only use of shopMan, since the counters are read from static ShopManager
                // members.
                shopMan.LogToDB(String.Format("CHECK {0} FAILED: ", CheckName) + ex.Message, ex.ToString());
            }

            return result;
        }


        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            throw new NotImplementedException();
        }
    }
}
