using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.Tasks
{
    /// <summary>
    /// Naplanovana zaloha databaze obchodu (uloha "BackupTask" planovace): zalohuje databazi i jeji souborove databaze
    /// v quiet modu (WizardPages.Backup jako pruvodce, chyby jdou do Message a LastException) do adresare Str1, do
    /// souboru pojmenovaneho podle databaze a casu spusteni (napr. Obchod_20240131_020000.bak).
    /// </summary>
    public class BackupTask : ITask
    {
        private TaskInfrastructure _infrastructure;
        private string _message;
        private Exception _lastException;
        private string _lastPhase;
        private string _resultContext;

        private bool _backupSucceeded;
        private ManualResetEvent _backupFinished;

        public string Message
        {
            get { return _message; }
        }

        public Exception LastException
        {
            get { return _lastException; }
        }

        public string LastPhase
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        public string ResultContext
        {
            get { return _resultContext; }
            set { _resultContext = value; }
        }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;

        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return true;
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            return Run(taskName, task, 0, null);
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            _message = string.Empty;
            if (string.IsNullOrEmpty(task.Str1) || !Directory.Exists(task.Str1))
            {
                _message = "Adresář pro zálohy neexistuje: " + task.Str1;
                return TaskRunResultEnum.MISCONFIGURED;
            }

            DesignerInfrastructure infrastructure = _infrastructure.createDesignerInfrastructure();
            string fileName = Path.Combine(task.Str1, string.Format("{0}_{1:yyyyMMdd_HHmmss}.bak", new SqlBackupRestoreHelper(infrastructure).GetDBName(), DateTime.Now));
            _lastPhase = fileName;
            string description = scheduledTask != null ? scheduledTask.Name : taskName;
            WizardPages.Backup backup = new WizardPages.Backup(infrastructure, false, fileName, fileName, 0, description, false);

            _backupSucceeded = false;
            _backupFinished = new ManualResetEvent(false);
            // udalosti zalohy (prubeh, dokonceni) jdou do fronty tohoto vlakna a uloha je vyvola sama, v poradi, v jakem
            // prisly, a vsechny pred svym koncem: planovac z OnProgress uklada beh na svem spojeni, ktere po konci ulohy
            // hned pouziva sam
            TaskThreadContext taskContext = new TaskThreadContext();
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(taskContext);
            try
            {
                backup.RunBackupAsync(backup_RunWorkerCompleted, backup_ProgressChanged, new SqlBackupRestoreQuietMode(true, log));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
            taskContext.RunUntil(_backupFinished);

            if (!_backupSucceeded)
                return TaskRunResultEnum.FAILED;
            _message = fileName;
            return TaskRunResultEnum.SUCCESS;
        }

        /// <summary>
        /// Probihajici BACKUP DATABASE nelze prerusit; uloha skonci, az zaloha dobehne.
        /// </summary>
        public void Stop()
        {
        }

        private void log(string message, Exception exception)
        {
            if (!string.IsNullOrEmpty(message))
                _message += message + Environment.NewLine;
            if (exception != null)
                _lastException = exception;
        }

        private void backup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgress != null)
                OnProgress(this, e);
        }

        private void backup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _backupSucceeded = e.Error == null && e.Result is bool && (bool)e.Result;
            if (e.Error != null)
                _lastException = e.Error;
            _backupFinished.Set();
        }

        /// <summary>
        /// Fronta udalosti zalohy pro vlakno ulohy: BackgroundWorker zalohy do ni posila prubeh a dokonceni, RunUntil je
        /// vyvolava ve vlakne ulohy, dokud neskonci zaloha.
        /// </summary>
        private class TaskThreadContext : SynchronizationContext
        {
            private readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> _posted = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _posted.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public void RunUntil(WaitHandle finished)
            {
                while (!finished.WaitOne(0))
                {
                    KeyValuePair<SendOrPostCallback, object> posted = _posted.Take();
                    posted.Key(posted.Value);
                }
            }
        }
    }
}
