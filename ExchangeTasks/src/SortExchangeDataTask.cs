/*
 * Scheduled task that files data-connector log folders into grouping subfolders. Run checks two
 * roots, the user's Documents and the machine-wide common documents folder, each under
 * InShop4\Datové konektory. moveLogsToMonthFolder resolves which connector folders to handle from
 * the task's Str1. MoveData then moves each timestamp-named folder in a connector's logging folder
 * into a sibling subfolder built from two parts of its name. Clashes and failures are recorded in
 * Message, LastPhase and LastException, and the number of moved folders is appended to Message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Microsoft.Win32;
using Quaretix.InShop.Modules.Scheduler;


namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class SortExchangeDataTask : ITask
    {
        /// <summary>
        /// Set by Stop and read by isStopping, both under a lock on this instance, so another
        /// thread can request a stop.
        /// </summary>
        private bool _stopping = false;

        private string _message;
        private Exception _lastException;
        private string _lastPhase;
        private string _ResultContext;

        private TaskInfrastructure _infrastructure;

        private bool isStopping() { lock (this) { return _stopping; } }

        public string Message { get { return _message; } }
        public Exception LastException { get { return _lastException; } }
        public string LastPhase { get { return _lastPhase; } set { _lastPhase = value; } }
        public string ResultContext { get { return _ResultContext; } set { _ResultContext = value; } }

        /// <summary>
        /// Inicializuje provozní infrastrukturu.
        /// </summary>
        /// <param name="infrastructure">Provozní infrastruktura</param>
        /// <returns>TRUE, pokud je inicializace v pořádku.</returns>
        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return true;
        }

        /// <summary>
        /// Spouští task.
        /// </summary>
        /// <param name="taskName">Jméno spuštěného tasku</param>
        /// <param name="task">Objekt tasku, popisující co a jak se má provést.</param>
        /// <returns>Výsledek provedení</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // Runs with RunID 0 and no scheduled task; these are passed down, but the move logic
            // reads only task.Str1.
            return Run(taskName, task, 0, null);
        }

        /// <summary>
        /// Spouští task.
        /// </summary>
        /// <param name="taskName">Jméno spuštěného tasku</param>
        /// <param name="task">Objekt tasku, popisující co a jak se má provést.</param>
        /// <param name="RunID">Id běhu</param>
        /// <param name="scheduledTask">Objekt tasku se složenou definicí času běhu</param>
        /// <returns>Výsledek provedení</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            TaskRunResultEnum resultCode = TaskRunResultEnum.SUCCESS;
            string DCWorkingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InShop4\\Datové konektory");
            int movedDirs = 0;
            int dirs;
            // Reset on each run; MoveData appends clash notes, and the final count is added at the
            // end.
            _message = "";
            if (Directory.Exists(DCWorkingDirectory))
            {
                resultCode = moveLogsToMonthFolder(taskName, task, RunID, scheduledTask, DCWorkingDirectory, out dirs);
                movedDirs += dirs;
            }
            // Counts add up over both roots, but the returned code is the one from the last root
            // that exists; with neither root present it stays SUCCESS.
            DCWorkingDirectory = Path.Combine(getCommonDocumentsFolder(), "InShop4\\Datové konektory");
            if (Directory.Exists(DCWorkingDirectory))
            {
                resultCode = moveLogsToMonthFolder(taskName, task, RunID, scheduledTask, DCWorkingDirectory, out dirs);
                movedDirs += dirs;
            }
            _message += string.Format("Moved {0} directories. ", movedDirs);
            return resultCode;
        }

        public void Stop() { lock (this) { _stopping = true; } }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;

        /// <summary>
        /// Static cache, so the folder resolved first is reused by every instance for the life of
        /// the process.
        /// </summary>
        static string _commonDocumentsFolder = null;
        const string RegShellPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders";

        private static string getCommonDocumentsFolder()
        {
            if (!string.IsNullOrEmpty(_commonDocumentsFolder))
                return _commonDocumentsFolder;
            try
            {
                // Any failure here, including a missing key or value, is swallowed and leads to
                // the CommonApplicationData fallback below.
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegShellPath, false);
                _commonDocumentsFolder = reg.GetValue("Common Documents") as string;
            }
            catch (Exception) { }
            if (string.IsNullOrEmpty(_commonDocumentsFolder))
            {
                _commonDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            return _commonDocumentsFolder;
        }

        public TaskRunResultEnum moveLogsToMonthFolder(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask, string RootDir, out int movedDirectories)
        {
            // Str1 chooses the connector: known aliases are matched case-insensitively, e.g.
            // "Money S3" or "moneys3" become MoneyConnector, and any other non-empty value is used
            // directly as the connector folder name.
            string dataconnectorName = task.Str1;
            movedDirectories = 0;
            TaskRunResultEnum resultCode = TaskRunResultEnum.SUCCESS;
            if (!string.IsNullOrEmpty(dataconnectorName))
            {
                if (dataconnectorName.ToLower() == "moneys5" || dataconnectorName.ToLower() == "money s5")
                    dataconnectorName = "MoneyS5Connector";
                if (dataconnectorName.ToLower() == "moneysx" || dataconnectorName.ToLower() == "money sx")
                    dataconnectorName = "MoneySxConnector";
                if (dataconnectorName.ToLower() == "money" || dataconnectorName.ToLower() == "money s3" ||
                    dataconnectorName.ToLower() == "moneys3")
                    dataconnectorName = "MoneyConnector";
                if (dataconnectorName.ToLower() == "pohoda")
                    dataconnectorName = "PohodaConnector";
                if (dataconnectorName.ToLower() == "universal")
                    dataconnectorName = "UniversalXMLConnector";
                resultCode = MoveData(RootDir, dataconnectorName, out movedDirectories);
                return resultCode;
            }

            // An empty Str1 means every connector; moved counts are summed, while the returned
            // code is the one from the last connector, UniversalXMLConnector.
            string[] connectors = "MoneyS5Connector;MoneySxConnector;MoneyConnector;PohodaConnector;UniversalXMLConnector".Split(new char[] { ';' });
            foreach (string dataconnectorname in connectors)
            {
                int moved;
                resultCode = MoveData(RootDir, dataconnectorname, out moved);
                movedDirectories += moved;
            }
            return resultCode;
        }

        private TaskRunResultEnum MoveData(string RootDir, string connectorName, out int movedDirectories)
        {
            TaskRunResultEnum resultCode = TaskRunResultEnum.SUCCESS;
            movedDirectories = 0;

            // Each connector keeps its run logs in a "Logovací služba" folder under its own folder
            // in the root.
            string LogsDir = Path.Combine(RootDir, connectorName, "Logovací služba");
            if (string.IsNullOrEmpty(LogsDir) || !Directory.Exists(LogsDir))
                return TaskRunResultEnum.SUCCESS;
            DirectoryInfo[] dirs = new DirectoryInfo(LogsDir).GetDirectories();
            List<DirectoryInfo> rootDirs = new List<DirectoryInfo>(dirs);
            // A logging folder that is missing or has no subfolders gives SUCCESS (nothing to move).
            if (rootDirs.Count <= 0)
                return TaskRunResultEnum.SUCCESS;
            List<DirectoryInfo> realDirs = new List<DirectoryInfo>();
            foreach (DirectoryInfo dir in rootDirs)
            {
                // A run folder must split into exactly six dash parts and match the
                // two-two-four-two-two-two digit pattern. The grouping subfolders created below
                // have only two parts, so later runs skip them.
                string[] dirName = dir.Name.Split(new char[] { '-' });
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\b\d\d-\d\d-\d\d\d\d-\d\d-\d\d-\d\d\b");
                if (dirName.Length == 6 && regex.IsMatch(dir.Name))
                    realDirs.Add(dir);
            }
            if (realDirs.Count <= 0)
                return TaskRunResultEnum.SUCCESS;
            foreach (DirectoryInfo dir in realDirs)
            {
                string[] dirName = dir.Name.Split(new char[] { '-' });
                // The target sits beside the source and is named from parts 1 and 2; e.g.
                // "01-02-0003-04-05-06" goes to "02-0003\01-02-0003-04-05-06".
                string targetSubdir = Path.Combine(dir.Parent.FullName, dirName[1] + "-" + dirName[2]);
                // Created outside the try, so an error while creating it leaves MoveData as an
                // exception instead of a FAILED result.
                if (!Directory.Exists(targetSubdir))
                    Directory.CreateDirectory(targetSubdir);
                try
                {
                    string targetDir = Path.Combine(targetSubdir, dir.Name);
                    // An existing target is not overwritten; the folder stays where it is and the
                    // run is marked FINISHEDWITHERROR.
                    if (Directory.Exists(targetDir))
                    {
                        resultCode = TaskRunResultEnum.FINISHEDWITHERROR;
                        _message += string.Format("Directory already exist! ({0}). ", targetDir);
                        continue;
                    }
                    Directory.Move(dir.FullName, targetDir);
                    movedDirectories++;
                    // A success never clears an earlier FINISHEDWITHERROR or FAILED within this
                    // connector.
                    resultCode = resultCode == TaskRunResultEnum.FINISHEDWITHERROR || resultCode == TaskRunResultEnum.FAILED ? resultCode : TaskRunResultEnum.SUCCESS;
                }
                catch (Exception ex)
                {
                    // Records the failing folder name and the exception for LastPhase and
                    // LastException, then continues with the next folder.
                    _lastPhase = dir.Name;
                    _lastException = ex;
                    resultCode = TaskRunResultEnum.FAILED;
                }
            }
            return resultCode;

        }

    }
}
