/*
 * Builds the summary of scheduled-task runs that goes into a report mail. evaluateData sets a time
 * window ending now from the configured period. It then collects run results either for the single
 * task named by IDScheduledTask or for every task in the scheduled task collection, after
 * filtering by connector name and agenda flags. Per-task results go into _taskResults and the
 * totals into _aggregatedResults. createMailBody renders these through the language's HTML
 * template when one exists, or else as plain text built from localized strings with built-in
 * defaults. Stop sets a locked flag that evaluateData checks between tasks and that makes it
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Modules.Scheduler;
using System.Data;
using System.IO;
using Quaretix.InShop.Designer.Printing;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class ESReportSummary
    {
        /// <summary>
        /// Supplies the business core for loading tasks and the language manager for texts and
        /// template paths.
        /// </summary>
        private TaskInfrastructure _infrastructure;
        private ESReportTaskSetting _setting;
        private TimeInterval _timeInterval;
        /// <summary>
        /// Results per task. In single-task mode the task is added even with zero runs. In
        /// all-tasks mode only tasks with RunCount &gt; 0 are added.
        /// </summary>
        private Dictionary<ScheduledTask, AggregatedTaskRunResults> _taskResults;
        /// <summary>
        /// Totals for the report. In single-task mode this is that task's own results object.
        /// Otherwise every included task's results are added into it.
        /// </summary>
        AggregatedTaskRunResults _aggregatedResults;

        /// <summary>
        /// Read and written only under lock(this), so Stop can be called from another thread while
        /// evaluateData runs.
        /// </summary>
        private bool _stopping = false;

        public ESReportSummary(TaskInfrastructure infrastructure, ESReportTaskSetting setting)
        {
            _infrastructure = infrastructure;
            _setting = setting;
        }

        public TimeInterval TimeInterval
        {
            get { return _timeInterval; }
        }

        public void Stop()
        {
            lock (this)
            {
                _stopping = true;
            }
        }

        private bool isStopping()
        {
            lock (this)
                return _stopping;
        }


        /// <summary>
        /// Rebuilds both result containers from scratch on each call and returns false only when a
        /// stop is seen. Both fields are assigned before any stop check, so after any call they are
        /// non-null.
        /// </summary>
        private bool evaluateData()
        {
            _taskResults = new Dictionary<ScheduledTask, AggregatedTaskRunResults>();
            _aggregatedResults = new AggregatedTaskRunResults();

            TimeInterval aInterval = getTimeInterval(_setting.Period);
            _timeInterval = aInterval;

            // The interval is stored before this check, so TimeInterval is valid even when
            // evaluation is cancelled.
            if (isStopping()) return false;

            if (_setting.IDScheduledTask > 0)
            {
                ScheduledTask aTask = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);
                AggregatedTaskRunResults aResults = aTask.getResultsForPeriod(aInterval);
                _aggregatedResults = aResults;
                _taskResults.Add(aTask, aResults);
            }
            else
            {
                ScheduledTaskCollection aTaskCollection = new ScheduledTaskCollection(_infrastructure.BusinessCore, "ScheduledTasksCollection");
                for (int i=0;i<aTaskCollection.Count;i++)
                {
                    if (isStopping()) return false;

                    ScheduledTask aTask = aTaskCollection[i] as ScheduledTask;

                    // With a connector name such as "FooDataConnector", getESName yields "Foo",
                    // and only a task whose TaskIdent equals "fooexchange" (case-insensitive) is
                    // kept.
                    if (!string.IsNullOrEmpty(_setting.ConnectorName))
                    {
                        string aConnectorName = getESName(_setting.ConnectorName);
                        if (aTask.TaskIdent.ToLower() != aConnectorName.ToLower()+"exchange") { continue; }
                    }

                    // Agenda filtering applies only to exchange tasks; any other task passes
                    // through to the run-count check.
                    if (aTask.TaskIdent.ToLower().EndsWith("exchange"))
                    {
                        ESTaskData aESData = new ESTaskData(aTask.TaskBase);
                        // Agends is matched by substring, so a value containing both "catalog" and
                        // "order" keeps only tasks that have both the Catalog and Orders flags.
                        if (!string.IsNullOrEmpty(_setting.Agends))
                        {
                            if (_setting.Agends.ToLower().Contains("catalog") && (!aESData.Catalog)) { continue; }
                            if (_setting.Agends.ToLower().Contains("order") && (!aESData.Orders)) continue;
                            if (_setting.Agends.ToLower().Contains("customer") && (!aESData.Customers)) continue;
                        }
                    }

                    AggregatedTaskRunResults aResults = aTask.getResultsForPeriod(aInterval);
                    if (aResults.RunCount > 0)
                    {
                        _taskResults.Add(aTask, aResults);

                        _aggregatedResults.Add(aResults);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Strips a trailing "dataconnector" first and then a trailing "exchangetask", both
        /// case-insensitive. For example, "XExchangeTaskDataConnector" becomes "XExchangeTask" and
        /// then "X".
        /// </summary>
        private string getESName(string connectorName)
        {
            string aConnectorName = connectorName;
            if (aConnectorName.ToLower().EndsWith("dataconnector")) aConnectorName = aConnectorName.Substring(0, aConnectorName.Length - "dataconnector".Length);
            if (aConnectorName.ToLower().EndsWith("exchangetask")) aConnectorName = aConnectorName.Substring(0, aConnectorName.Length - "exchangetask".Length);
            return aConnectorName;
        }

        /// <summary>
        /// The window ends at the current local time. Month uses AddMonths, so it goes back one
        /// calendar month rather than a fixed number of days. A period outside the three cases
        /// leaves From as the new TimeInterval had it.
        /// </summary>
        private TimeInterval getTimeInterval(ESReportTaskSetting.PeriodEnum period)
        {
            TimeInterval aInterval = new TimeInterval();
            aInterval.To = DateTime.Now;
            switch (period)
            {
                case ESReportTaskSetting.PeriodEnum.Day:
                    aInterval.From = aInterval.To.AddDays(-1);
                    break;
                case ESReportTaskSetting.PeriodEnum.Week:
                    aInterval.From = aInterval.To.AddDays(-7);
                    break;
                case ESReportTaskSetting.PeriodEnum.Month:
                    aInterval.From = aInterval.To.AddMonths(-1);
                    break;
            }
            return aInterval;
        }

        /// <summary>
        /// Looks up "MailReport.Body." + key in the "ScheduledTasks" section and returns def when
        /// there is no language manager or the text is empty.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string aText = _infrastructure.LanguageManager.GetString("ScheduledTasks", "MailReport.Body." + key);
                if (string.IsNullOrEmpty(aText)) return def;
                else return aText;
            }
            else return def;
        }


        private string getTaskName(ScheduledTask scheduledTask)
        {
            if (!string.IsNullOrEmpty(scheduledTask.Name)) return scheduledTask.Name;
            else return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
        }


        /// <summary>
        /// The template path is LanguageDirectory/Templates/&lt;language code&gt;/ESTaskReport.htm.
        /// When it is missing, the plain-text body is returned and isHtml stays false.
        /// </summary>
        internal string createMailBody(out bool isHtml)
        {
            isHtml = false;
            string templatesDir = System.IO.Path.Combine(_infrastructure.LanguageManager.LanguageDirectory, "Templates");
            templatesDir = System.IO.Path.Combine(templatesDir, _infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            string file = System.IO.Path.Combine(templatesDir, "ESTaskReport.htm");
            if (!System.IO.File.Exists(file))
            {
                isHtml = false;
                return createDefMailBody();
            }

            // Data is evaluated only on the first call; later calls reuse the stored results.
            if (_aggregatedResults == null) evaluateData();

            isHtml = true;
            string aBody = parseTemplate(file);
            return aBody;
        }

        /// <summary>
        /// The summary collection holds a single entry only when the totals show at least one run.
        /// That entry carries the report's task, or null when covering all tasks, plus the time
        /// window. With no runs it is empty.
        /// </summary>
        private string parseTemplate(string templateFile)
        {
            AggregatedTaskRunResultsCollection aSummary;
            if (_aggregatedResults.RunCount>0)
            {
                ScheduledTask aTask = null;
                if (_setting.IDScheduledTask > 0)
                {
                    aTask = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);
                }
                aSummary = new AggregatedTaskRunResultsCollection(new TaskAggregatedResults[] { new TaskAggregatedResults(aTask, _aggregatedResults, _timeInterval) });
            }
            else aSummary = new AggregatedTaskRunResultsCollection(new TaskAggregatedResults[0]);

            aSummary.Tag = "summary";
            aSummary.First();

            List<TaskAggregatedResults> aList = new List<TaskAggregatedResults>();
            // Unnamed tasks get their descriptive name written into the task object itself, so the
            // template sees a name for each entry.
            foreach (ScheduledTask aTask in _taskResults.Keys)
            {
                if (string.IsNullOrEmpty(aTask.Name))
                    aTask.Name = getTaskName(aTask);

                // Per-task entries get no interval; only the summary entry carries the time
                // window.
                aList.Add(new TaskAggregatedResults(aTask, _taskResults[aTask], null));
            }

            AggregatedTaskRunResultsCollection aTasks = new AggregatedTaskRunResultsCollection(aList.ToArray());
            aTasks.Tag = "tasks";

            PrintingCore aCore = new PrintingCore();
            // Templates are resolved from the same language-specific directory as the main
            // template.
            aCore.TemplatesDir = System.IO.Path.GetDirectoryName(templateFile);
            aCore.Collections.Add(aSummary);
            aCore.Collections.Add(aTasks);

            string aBody = aCore.ParseTemplate(templateFile, true);
            return aBody;
        }

        /// <summary>
        /// Returns null when evaluation is stopped. The title is chosen in priority order: single
        /// task, then connector, then the common title.
        /// </summary>
        private string createDefMailBody()
        {
            if (_taskResults == null)
                if (!evaluateData()) return null;

            string aBody = getText("CommonTitle", "SOUHRNNÝ PŘEHLED O VYKONANÝCH PLÁNOVANÝCH ÚLOHÁCH");
            // Stays empty unless a single task is configured; the no-run line for that task uses
            // it.
            string aTaskName = string.Empty;
            if (_setting.IDScheduledTask > 0)
            {
                ScheduledTask aTask = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);
                aTaskName = getTaskName(aTask);

                aBody = string.Format(getText("TitleForTask", "SOUHRNNÝ PŘEHLED O SPUŠTĚNÍCH ÚLOHY {0}"), aTaskName);
            }
            else if (!string.IsNullOrEmpty(_setting.ConnectorName))
            {
                string ESName = getESName(_setting.ConnectorName);
                aBody = string.Format(getText("TitleForES", "SOUHRNNÝ PŘEHLED O PLÁNOVANÝCH DATOVÝCH VÝMĚNÁCH s ES {0}"), ESName);
            }

            aBody += "\n\n";
            aBody += string.Format(getText("InTimePeriod", "Ve sledovaném období {0} - {1}"), _timeInterval.From, _timeInterval.To)+" ";
            aBody += "\n";
            if (_setting.IDScheduledTask > 0)
            {
                if (_aggregatedResults.RunCount == 0)
                {
                    aBody += string.Format(getText("oneTaskNoRun", "nebyl úkol {0} spuštěn"), aTaskName);
                }
                else
                {
                    aBody += string.Format(getText("oneTaskStart", "byl úkol {0} ")+" ", aTaskName);
                    aBody += "\n";
                    AggregatedTaskRunResults aTaskResults = _aggregatedResults;
                    aBody += string.Format(getText("TaskRunSummary", "Spuštěn celkem:     {0} x, naposledy: {1}  s výsledkem: {2}"),
                        aTaskResults.RunCount, aTaskResults.LastRun, aTaskResults.LastResult);
                    aBody += "\n";
                    aBody += string.Format(getText("SuccessRunCount", "Počet úspěšných:    {0} x,  naposledy: {1}"),
                        aTaskResults.SuccessCount, aTaskResults.LastSuccess);
                    aBody += "\n";
                    // The failure count sums three outcomes; for example, 2 failed, 1
                    // misconfigured and 0 with errors prints 3.
                    aBody += string.Format(getText("FailedRunCount", "Počet neúspěšných:  {0} x,  naposledy: {1}"),
                        aTaskResults.FailedCount + aTaskResults.MisconfiguredCount + aTaskResults.WithErrorsCount, aTaskResults.LastErrorTime);
                    aBody += "\n";
                    // The last error line is added only when a message exists, indented by nine
                    // spaces.
                    if (!string.IsNullOrEmpty(aTaskResults.LastErrorMessage))
                        aBody += "         "+string.Format(getText("LastErrorMessage", "Poslední chyba:  {0}"), aTaskResults.LastErrorMessage);
                    aBody += "\n";
                }
            }
            else
            {
                if (_aggregatedResults.RunCount == 0)
                {
                    aBody += getText("MoreTasksNoRun", "nebyla spuštěna žádná plánovaná úloha");
                }
                else
                {
                    // The count is the number of tasks in _taskResults, which in this mode holds
                    // only tasks that ran at least once.
                    aBody += string.Format( getText("MoreTasksStart", "bylo alespoň 1x spuštěno {0} různých plánovaných úloh:"), _taskResults.Count);
                    aBody += "\n\n";
                    foreach (ScheduledTask aTask in _taskResults.Keys)
                    {
                        AggregatedTaskRunResults aTaskResults = _taskResults[aTask];
                        aTaskName = getTaskName(aTask);

                        aBody += string.Format(getText("MoreTasksOneStart", "Úkol {0}")+" ", aTaskName);
                        aBody += "\n";
                        aBody += "-------------------------------------------------------------------------------------";
                        aBody += "\n";
                        aBody += string.Format(getText("TaskRunSummary", "Spuštěn celkem:     {0} x, naposledy: {1}  s výsledkem: {2}"),
                            aTaskResults.RunCount, aTaskResults.LastRun, aTaskResults.LastResult);
                        aBody += "\n";
                        aBody += string.Format(getText("SuccessRunCount", "Počet úspěšných:    {0} x,  naposledy: {1}"),
                            aTaskResults.SuccessCount, aTaskResults.LastSuccess);
                        aBody += "\n";
                        aBody += string.Format(getText("FailedRunCount", "Počet neúspěšných:  {0} x,  naposledy: {1}"),
                            aTaskResults.FailedCount + aTaskResults.MisconfiguredCount + aTaskResults.WithErrorsCount, aTaskResults.LastErrorTime);
                        aBody += "\n";
                        if (!string.IsNullOrEmpty(aTaskResults.LastErrorMessage))
                            aBody += "         "+string.Format( getText("LastErrorMessage", "Poslední chyba:  {0}"), aTaskResults.LastErrorMessage);
                        aBody += "\n";
                        aBody += "\n";
                    }
                }
            }

            return aBody;
        }


    }
}
