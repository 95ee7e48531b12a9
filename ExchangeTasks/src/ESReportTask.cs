/*
 * Implements a scheduler task that builds the report summary, saves a copy of the body to a
 * timestamped file in the application data directory, and mails it through the shop's mail web
 * service. Credentials and the web address come from the config section for the current warehouse.
 * The recipient and sender fall back through stored settings to built-in values. Run returns
 * SUCCESS, CANCELLED or FAILED, and leaves the reason in Message or LastException and the stage in
 * LastPhase.
 */
using System;
using System.Text;
using Quaretix.InShop.Modules.Scheduler;
using System.ComponentModel;
using System.Data;
using Quaretix.InShop.DataConnectors;
using System.IO;
using Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.inshopMailService;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    class ESReportTask : ITask
    {
        private string _message;
        public string Message
        {
            get { return _message; }
        }

        private Exception _lastException = null;
        public Exception LastException
        {
            get { return _lastException; }
        }

        private string _lastPhase;
        public string LastPhase 
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        private string _ResultContext;
        public string ResultContext 
        {
            get { return _ResultContext; }
            set { _ResultContext = value; }
        }

        private TaskInfrastructure _infrastructure;
        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;

            return true;
        }

        /// <summary>
        /// The settings are read from the task itself, so no ScheduledTask is needed.
        /// </summary>
        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // The two-argument overload delegates to the full one with a zero run ID and no
            // scheduled task.
            return Run(taskName, task, 0, null);
        }

        private bool _stopping = false;

        /// <summary>
        /// Held only while the body is built, so that isStopping can forward a stop request to it.
        /// </summary>
        ESReportSummary _report;

        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            try
            {
                ESReportTaskSetting aSetting = new ESReportTaskSetting(task);
                _report = new ESReportSummary(_infrastructure, aSetting);

                bool isHtml = false;
                _lastPhase = "create body";
                string aBody = _report.createMailBody(out isHtml);
                // Only a null body combined with a stop request returns CANCELLED. A null body
                // without a stop continues on to be written and sent.
                if (aBody == null && isStopping())
                {
                    return TaskRunResultEnum.CANCELLED;
                }
                // Clearing the report here means later isStopping calls no longer forward to it.
                _report = null;

                // The name uses local time down to seconds (yyyy-MM-dd-HH-mm-ss), and a file with
                // the same name is overwritten.
                writeToFile(aBody, string.Format("ReportBody-{0:yyyy-MM-dd-HH-mm-ss}.txt", DateTime.Now));

                if (isStopping())
                {
                    return TaskRunResultEnum.CANCELLED;
                }

                _lastPhase = "get setting";
                ScheduledTaskSettings aSettings = new ScheduledTaskSettings();
                string recipient = "report@mail.example";
                string newRecipient = recipient;
                // For warehouse index 3 the section is "Shop.Connection.3". When the section is
                // missing, user, password and web address are empty strings.
                string userName = "Shop.Connection." + _infrastructure.Warehouse.WarehouseIndex.ToString();
                string user = _infrastructure.ConfigManager.SectionExists(userName) ? _infrastructure.ConfigManager.ReadValue(userName, "ServerUser") : string.Empty;
                string password = _infrastructure.ConfigManager.SectionExists(userName) ? _infrastructure.ConfigManager.ReadValue(userName, "ServerPassword") : string.Empty;
                string webaddress = _infrastructure.ConfigManager.SectionExists(userName) ? _infrastructure.ConfigManager.ReadValue(userName, "WWWAddress") : string.Empty;
                string sender = string.Format("no_reply@{0}", webaddress);
                string newSender = sender;
                // Any exception while reading a setting is swallowed, and the value already chosen
                // stays in place. The recipient falls back from report recipient, to email
                // recipient, to the built-in default.
                try
                {
                    newRecipient = aSettings.Report_recipient;
                    if (string.IsNullOrEmpty(newRecipient)) newRecipient = aSettings.Email_recipient;
                    if (string.IsNullOrEmpty(newRecipient)) newRecipient = recipient;
                }
                catch { }
                try
                {
                    newSender = aSettings.Email_sender;
                    if (string.IsNullOrEmpty(newSender)) newSender = sender;
                }
                catch { }

                // Looks up "MailReport.subject", without the ".Body" segment the summary's texts
                // use.
                string subject = getText("subject", "Report o plánovaných úlohách inShop");

                _lastPhase = "sending";

                MailService aSender = new MailService();

                aSender.Url = _infrastructure.ShopInfo.getWebServiceUrl("MailService.asmx");

                RequestResult aResult = aSender.SendMail(user, password, newSender, newRecipient, subject, aBody, isHtml);
                
                if (aResult.Result)
                    return TaskRunResultEnum.SUCCESS;

                // A service-side failure leaves the service's error text in Message, while an
                // exception instead sets LastException.
                _message = aResult.Error;
                return TaskRunResultEnum.FAILED;
            }
            catch (Exception exc)
            {
                _lastException = exc;
                return TaskRunResultEnum.FAILED;
            }
        }

        public void Stop()
        {
            lock (this)
                _stopping = true;
        }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;

        /// <summary>
        /// Each call also forwards the stop to a report still being built, even before Stop was
        /// requested.
        /// </summary>
        private bool isStopping()
        {
            lock (this)
            {
                if (_report != null) _report.Stop();
                return _stopping;
            }
        }

        /// <summary>
        /// Creates the application data directory if needed and writes the text with a fresh writer
        /// that replaces any existing content.
        /// </summary>
        private void writeToFile(string text, string fileName)
        {
            string aDirectory = _infrastructure.DesignerPaths.Appdata;
            if (!Directory.Exists(aDirectory)) Directory.CreateDirectory(aDirectory);
            string file = Path.Combine(aDirectory, fileName);
            using (StreamWriter sw = new StreamWriter(file, false))
            {
                sw.Write(text);
            }
        }

        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string aText = _infrastructure.LanguageManager.GetString("ScheduledTasks", "MailReport."+key);
                if (string.IsNullOrEmpty(aText)) return def;
                else return aText;
            }
            else return def;
        }

    }
}
