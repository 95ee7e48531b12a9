/*
 * Reports on the scheduler by querying enabled tasks and the task runs of the last 24 hours
 * through the business-layer collections. No enabled task gives a warning, and no run at all gives
 * an error. Otherwise, failing runs (result code 2 or above, cancelled ones excluded) are listed,
 * up to five, and they decide between FAILED and WITHPROBLEMS. Exceptions become CHECK_FAILED and
 * are logged to the database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class ScheduledTasksChecker : IAppChecker
    {
        public string CheckName => "Scheduled Tasks";

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            result.CheckName = CheckName;
            if (options == null) options = new AppCheckOptions();
            bool withDuration = options.IncludeDuration;
            result.Status = AppCheckStatus.UNKNOWN;

            DateTime start = DateTime.Now;
            try
            {
                ScheduledTaskCollection tasks = new ScheduledTaskCollection(shopMan.BusinessCore, "ActiveTasks");
                // The collection is filtered to enabled tasks before Count is read.
                tasks.setBoolFilterCondition("IsEnabled", true);
                int tasksCount = tasks.Count;
                if (tasks.Count == 0)
                {
                    result.AddWarning("There is not any active scheduled task");
                }
                else // tasks are OK
                {
                    ScheduledTaskRunCollection runs = new ScheduledTaskRunCollection(shopMan.BusinessCore, "TaskRuns");
                    // The window is relative to the application clock: runs started within 24
                    // hours before now.
                    runs.setFilterCondition("TaskRunStart", DateTime.Now.AddHours(-24), EnumCompareOperator.GreaterThanOrEquals);
                    runs.setOrdering("TaskRunStart", true);
                    // runsCount keeps the total before the result filter is added below; it is the
                    // denominator for the FAILED versus WITHPROBLEMS decision.
                    int runsCount = runs.Count;
                    if (runs.Count > 0)
                    {
                        // Adds a second condition on the same collection, narrowing it to runs
                        // whose result code is 2 or higher; the following Count and indexer reads
                        // are made with this condition in place.
                        runs.setFilterCondition("TaskRunResult", 2, EnumCompareOperator.GreaterThanOrEquals);
                        bool failed = runs.Count > 0;
                        if (failed)
                        {
                            List<FailedTask> failures = new List<FailedTask>();
                            // Walks the matching runs in the ordering set above, skips cancelled
                            // ones and stops after collecting five failures.
                            for (int ix = 0; ix < runs.Count; ix++)
                            {
                                ScheduledTaskRun run = runs[ix];
                                TaskRunResultEnum status = run.TaskResult;
                                if (status != TaskRunResultEnum.CANCELLED)
                                {
                                    FailedTask ftask = new FailedTask { TaskName = run.ScheduledTask.Name, StartAt = run.Run, Error = run.LastErrorDesc };
                                    failures.Add(ftask);
                                    if (failures.Count >= 5) break;
                                }
                            }

                            if (failures.Count > 0)
                            {
                                // FAILED when the collected failures equal all runs of the window,
                                // WITHPROBLEMS otherwise. For example, 4 runs that all fail give
                                // FAILED, while 10 runs with 3 failing give WITHPROBLEMS.
                                if (failures.Count == runsCount)
                                {
                                    result.Status = AppCheckStatus.FAILED;
                                }
                                else
                                {
                                    result.Status = AppCheckStatus.WITHPROBLEMS;
                                }
                                foreach (FailedTask f in failures)
                                {
                                    // Each message is one error line, with the run's error text
                                    // trimmed by trimError.
                                    result.AddError("Task '{0}' started at {1:yyyy-MM-dd H:mm} FAILED, message: {2}", f.TaskName, f.StartAt, trimError(f.Error));

                                }
                            }
                            else
                            {
                                // Reached when every run with a result code of 2 or above was
                                // cancelled; it only adds a warning and lists nothing.
                                result.AddWarning("some tasks were cancelled");
                            }
                        }
                        else  // all ok
                        {
                            // No run in the window matched the failure filter, so the total from
                            // before that filter is reported as succeeded.
                            result.Status = AppCheckStatus.OK;
                            result.AddInfo("All {0} tasks succeeded in last 24 hours", runsCount);
                        }

                    }
                    else
                    {
                        result.AddError("No task was executed in last 24 hours");
                    }
                }  // tasks are OK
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
        /// Uses the same trimming as the error log check: it keeps the text before the first '  v '
        /// or '  at ' stack marker, ignoring a marker at index 0, and caps the result at 350
        /// characters.
        /// </summary>
        private static string trimError(string value)
        {
            string result = value;
            int IX = result.IndexOf("  v ");
            if (IX == -1) IX = result.IndexOf("  at ");
            if (IX > 0) result = result.Substring(0, IX).Trim();
            if (result.Length > 350) result = result.Substring(0, 350);
            return result;
        }

        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            return Task.FromResult(RunCheck(shopMan, options));
        }

        /// <summary>
        /// Holds the fields of one failed run until its error message is formatted.
        /// </summary>
        class FailedTask
        {
            public string TaskName { get; set; }
            public DateTime StartAt { get; set; }
            public string Error { get; set; }
        }



    }
}
