/*
 * Records one logging session at a time in static state. Start builds a LogProtocol, chooses and
 * creates a log folder with optional backup subfolders, and sets the logProcess flag. While that
 * flag is set, the message, transform and backup methods append to the protocol; when it is clear,
 * they do nothing. Finish merges the transfer records, settles the final state, writes
 * LogProtocol.xml into the folder and raises LogFinish. LogManagerListener turns connector and
 * transform events into these calls, and LogService and Backup carry the folder and retry settings
 * read from configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using System.Threading;

namespace Quaretix.InShop.DataConnectors.Log
{
    /// <summary>
    /// This class stand for writing log of operation.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Log's file name
        /// </summary>
        public const string LogProtocol = "LogProtocol.xml";

        /// <summary>
        /// Log's worker
        /// </summary>
        private static LogProtocol logProtocol;

        /// <summary>
        /// Actual logging service
        /// </summary>
        private static LogService logService;

        /// <summary>
        /// Actual transformation
        /// </summary>
        private static TransformSection actualTransform;

        /// <summary>
        /// Delegate for log manager event handler.
        /// </summary>
        /// <param name="e"></param>
        public delegate void LogManagerEventHandler(LogManagerEventArgs e);

        /// <summary>
        /// Occurs in Start (just after)
        /// </summary>
        public static event LogManagerEventHandler LogStart;

        /// <summary>
        /// Occurs in Finish (before the end)
        /// </summary>
        public static event LogManagerEventHandler LogFinish;
        /// <summary>
        /// Gate for the whole session: set in Start once the folder is chosen, and cleared at the
        /// top of Finish or when Start fails. Because it is a single static flag, only one session
        /// can be open per process.
        /// </summary>
        private static bool logProcess = false;

        /// <summary>
        /// Treats the call as a fresh start, so it throws if a session is already open.
        /// </summary>
        internal static void Start(Action action, Configuration setting, IEnumerable<ExchangeEntity> exchangeEntites, DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo)
        {
            Start(action, setting, exchangeEntites, dataStore, invokeInfo, false);
        }
        /// <summary>
        /// Start logging
        /// </summary>
        /// <param name="action">Wich action</param>
        /// <param name="setting">Actual setting</param>
        internal static void Start(Action action, Configuration setting, IEnumerable<ExchangeEntity> exchangeEntites,
            DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo, bool canContinue)
        {
            // When a session is open, a continuing call (canContinue true) joins it silently, and
            // any other call is rejected.
            if (logProcess)
            {
                if (!canContinue)
                    throw new Exceptions.DataConnectorException("Logování je aktuálně používané někým jiným. Pro ukončení logování je zapotřebí zavolat metodu Finish.");
                else
                    return;  //tato akce pokracuje
            }
                
            try
            {
                // With logging disabled, the method returns before logProcess is set, so every
                // later logging call is ignored and Finish returns early.
                if (!setting.LogService.IsEnable)
                    return;

                #region sesit logovaci protokol
                logProtocol = new LogProtocol();
                logProtocol.Header.Action = action;
                logProtocol.Header.Start = DateTime.Now;
                if (dataStore != null)
                    logProtocol.Header.DataStore = dataStore;

                if (invokeInfo != null)
                    logProtocol.Header.InvokeInfo = invokeInfo;

                // Every exchange entity is listed in the header by name and mode;
                // AddExchangeEntityInfo can add more later.
                foreach (var entity in exchangeEntites)
                {
                    logProtocol.Header.ExchangeEntityInfos.Add(new ExchangeEntityInfo(entity.Name, entity.Mode));
                }
                #endregion
                // Kept in a static field so that Finish and the backup methods can reach the
                // folder and backup settings without the configuration.
                logService = setting.LogService;

                // CurrentFolder falls back to Folder while unset, so equality means no session
                // folder has been chosen yet. A subfolder named by the current time
                // (day-month-year-hour-minute-second) is then created under Folder. It stays on
                // this LogService instance, so later sessions with the same configuration reuse
                // it.
                if (logService.CurrentFolder == logService.Folder || String.IsNullOrEmpty(logService.CurrentFolder))
                    logService.CurrentFolder = Path.Combine(logService.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                
                // Set before the backup below, because BackupFile and TryBackupFile do nothing
                // while the flag is false.
                logProcess = true;

                // pokud adresar neexistuje, pokusi se jej vytvorit, pokud ma k tomu pravo :-)
                if (!Directory.Exists(logService.CurrentFolder))
                    Directory.CreateDirectory(logService.CurrentFolder);

                if (logService.Backup.IsEnable)
                {
                    // One subfolder per BackupFolder name; BackupFile builds its target path from
                    // the same enum name.
                    foreach (string folderName in Enum.GetNames(typeof(BackupFolder)))
                    {
                        Directory.CreateDirectory(Path.Combine(logService.CurrentFolder, folderName));
                    }

                    // v kazde relaci zalohuji konfiguracni soubor
                    BackupFile(BackupFolder.Miscellaneously, setting.Path);
                }

                // Raised only after the folder exists, so handlers can rely on LogFolder.
                OnLogStart(new LogManagerEventArgs() { Action = action, LogFolder = logService.CurrentFolder });
            }
            catch (Exception exc)
            {
                // Any failure during setup leaves no session open, so a later Start is not
                // rejected.
                logProcess = false;
                throw exc;
            }
        }

        /// <summary>
        /// Finish logging
        /// </summary>
        public static void Finish(States completeState, IEnumerable<ExchangeEntity> exchangeEntites)
        {
            // Cleared first, so logging calls made from LogFinish handlers, or after this point,
            // are ignored.
            logProcess = false;

            // Returns without raising LogFinish when no enabled session was started.
            if (logService == null || !logService.IsEnable)
                return;

            string logProtocolPath = Path.Combine(logService.CurrentFolder, LogProtocol);
          
            // Errors while merging records or writing the file are swallowed, and LogFinish is
            // still raised with the path where the file was expected.
            try
            {
                logProtocol.Header.End = DateTime.Now;
                logProtocol.Header.ResultState = completeState;

                // slouceni marginalnich informaci za vsechny exchngentity do hlavicky
                if (exchangeEntites != null)
                {
                    // Groups transfer records by key across all entities and transfers. For
                    // example, 3 "Orders" records from one entity and 2 from another, one of them
                    // not Success, give one table with Count 5 and Unsuccess 1.
                    Dictionary<string, TransferRecordTable> transferRecordsTable = new Dictionary<string, TransferRecordTable>();
                    foreach (var exchngEnt in exchangeEntites)
                    {
                        foreach (var transfer in exchngEnt.Transfers)
                        {
                            foreach (KeyValuePair<string, List<TransferRecord>> k in transfer.TransferRecords)
                            {
                                // A table is added even when its record list is null or empty, so
                                // it still appears in the header with Count 0.
                                if (!transferRecordsTable.ContainsKey(k.Key))
                                    transferRecordsTable.Add(k.Key, new TransferRecordTable(k.Key, new List<TransferRecord>()));

                                if (k.Value != null && k.Value.Count > 0)
                                    transferRecordsTable[k.Key].TransferRecords.AddRange(k.Value);
                            }
                        }
                    }

                    foreach (TransferRecordTable trt in transferRecordsTable.Values)
                    {
                        trt.Count = trt.TransferRecords.Count;
                        trt.Unsuccess = trt.TransferRecords.FindAll(tr => tr.TransferState != States.Success).Count;
                        logProtocol.Header.TransferRecordTables.Add(trt);
                    }
                }

                // Only a Success result is adjusted. Errors anywhere turn it into WithErrors;
                // otherwise warnings turn it into SuccessWithWarnings. A Failed result is kept as
                // passed in.
                if (completeState == States.Success)
                {
                    if (logProtocol.HasErrors)
                        logProtocol.Header.ResultState = States.WithErrors;
                    else if (logProtocol.HasWarnings)
                        logProtocol.Header.ResultState = States.SuccessWithWarnings;
                }
                
                // File.Create overwrites an existing protocol in the same folder, as happens when
                // sessions reuse CurrentFolder.
                XmlSerializer ser = new XmlSerializer(typeof(LogProtocol));
                using (Stream file = System.IO.File.Create(logProtocolPath))
                {
                    ser.Serialize(file, logProtocol);
                }
            }
            catch
            {
                //empty
            }

            // The event arguments are read from the session before the static fields are cleared
            // below.
            LogManagerEventArgs args = new LogManagerEventArgs();
            args.Action = logProtocol.Header.Action;
            args.LogFolder = logService.CurrentFolder;
            args.LogProtocolPath = logProtocolPath;
            args.CompleteState = completeState;
           
            // Clearing all session state lets the next Start begin without a stale transform
            // section or protocol.
            actualTransform = null;
            logService = null;
            logProtocol = null;

            OnLogFinish(args);
        }

        /// <summary>
        /// Loads log file from disk
        /// </summary>
        /// <param name="file">Full file name to log file</param>
        /// <returns>Log protocol</returns>
        public static LogProtocol Load(string file)
        {
            // Unlike LoadHeader, this deserializes the whole protocol and lets I/O and XML
            // exceptions reach the caller; FileMode.Open throws if the file does not exist.
            LogProtocol result = null;

            XmlSerializer ser = new XmlSerializer(typeof(LogProtocol));
            using (Stream fi = System.IO.File.Open(file, FileMode.Open))
            {
                result = (LogProtocol)ser.Deserialize(fi);
            }
            return result;
        }

        public static void DataProviderMessage(MessageType type, string message)
        {
            DataProviderMessage(type, message, null);
        }
        public static void DataProviderMessage(MessageType type, string message, Exception error)
        {
            if (!logProcess)
                return;

            // Goes into the data-provider section whatever transform is currently active.
            logProtocol.DataProviderSection.Messages.Add(new Message(type, message, error));
        }

        //da se pouzit zatim jen pro Header nejsme v transformaci
        public static void LogMessage(MessageType type, string message)
        {
            // Header-level message with no exception attached.
            LogMessage(type, message, null);
        }

        public static void AddExchangeEntityInfo(ExchangeEntityInfo item)
        {
            if (!logProcess)
                return;

            // An entry counts as a duplicate only when both Name and Mode match, so the same
            // entity in a different mode is added again.
            bool exists = false;
            foreach (ExchangeEntityInfo ee in logProtocol.Header.ExchangeEntityInfos)
            {
                if (ee.Name == item.Name && ee.Mode == item.Mode)
                {
                    exists = true;
                    break;
                }
            }
            if(!exists)
                logProtocol.Header.ExchangeEntityInfos.Add(item);
        }

        //da se pouzit zatim jen pro Header nejsme v transformaci
        public static void LogMessage(MessageType type, string message, Exception error)
        {
            if (!logProcess)
                return;

            // Header-level messages also receive the warnings from failed backups in
            // TryBackupFile.
            logProtocol.Header.Messages.Add(new Message(type, message, error));
        }

        public static void Transform(string sourceDataFile, string styleSheet, string targetDataFile)
        {
            if (!logProcess)
                return;

            // Becomes the target of every following TransformMessage call until the next Transform
            // call or Finish.
            actualTransform = new TransformSection();
            actualTransform.SourceDataFile = sourceDataFile;
            actualTransform.StyleSheet = styleSheet;
            actualTransform.TargetDataFile = targetDataFile;

            logProtocol.TransformSection.Add(actualTransform);
        }

        public static void TransformMessage(string message)
        {
            // Defaults to an Info message with no exception.
            TransformMessage(MessageType.Info, message, null);
        }

        public static void TransformMessage(MessageType type, string message)
        {
            TransformMessage(type, message, null);
        }

        public static void TransformMessage(MessageType type, string message, Exception error)
        {
            if (!logProcess)
                return;

            // Messages that arrive before any Transform call get a transform section with empty
            // file names, so they are not lost.
            if (actualTransform == null)
                Transform(String.Empty, String.Empty, String.Empty);

            actualTransform.Messages.Add(new Message(type, message, error));
        }

        /// <summary>
        /// Backup file
        /// </summary>
        /// <param name="backupFolder">Type of backup folder</param>
        /// <param name="file">file name</param>
        public static void BackupFile(BackupFolder backupFolder, string file)
        {
            if (!logProcess)
                return;

            // Only the file name is kept. For example, SourceFiles with "data\in.xml" goes to
            // CurrentFolder\SourceFiles\in.xml, and a later file with the same name overwrites it.
            TryBackupFile(file, Path.Combine(Path.Combine(logService.CurrentFolder, backupFolder.ToString()), new FileInfo(file).Name));
        }

        /// <summary>
        /// Try backup file. After error new attempt will be made.
        /// </summary>
        /// <param name="sourceFileName">The file to copy.</param>
        /// <param name="destFileName">The name of the destination file.</param>
        private static void TryBackupFile(string sourceFileName, string destFileName)
        {
            // Also returns when backups are disabled, although Start creates no backup subfolders
            // in that case.
            if (!logProcess || !logService.Backup.IsEnable)
                return;

            int attempt = 0;
            Exception error = null;

            // The loop runs Attempt times. With the defaults (10 attempts, 1000 ms) it waits at
            // most 9 times, about 9 seconds, before giving up. A value of zero or less skips the
            // loop and goes straight to the warning.
            while (attempt++ < logService.Backup.Attempt)
            {
                // The first attempt runs immediately; the pause applies only between retries.
                if (attempt > 1)
                    Thread.Sleep(logService.Backup.StayTime);

                try
                {
                    System.IO.File.Copy(sourceFileName, destFileName, true);
                }
                catch (Exception exc)
                {
                    error = exc;
                    continue;
                }

                // Success ends the method without logging anything.
                return;
            }

            // The warning carries the last exception's message, or nothing if no copy was tried.
            logProtocol.Header.Messages.Add(new Message(MessageType.Warning, String.Format("Záloha souboru {0} do {1} se nezdařila. {2}", sourceFileName, destFileName, error != null ? error.Message : String.Empty)));
        }

        #region Events invoke methods

        /// <summary>
        /// The handler runs on the caller's thread inside Start's try block, so an exception it
        /// throws also ends the session.
        /// </summary>
        private static void OnLogStart(LogManagerEventArgs e)
        {
            if (LogManager.LogStart != null)
            {
                LogManager.LogStart(e);
            }
        }

        private static void OnLogFinish(LogManagerEventArgs e)
        {
            if (LogManager.LogFinish != null)
            {
                LogManager.LogFinish(e);
            }
        }
        #endregion
    }

    /// <summary>
    /// Log service
    /// </summary>
    public class LogService
    {
        /// <summary>
        /// Configuration of the log output, deserialized together with the connector configuration.
        /// </summary>
        private bool _isEnable;
        private string _folder;
        private string _oldFolder;
        private string _currentFolder;
        private Backup _backup;

        public LogService()
        {
            // Created here so Backup settings can be read even when the configuration omits the
            // element.
            this.Backup = new Backup();
        }

        /// <summary>
        /// Log service is enabled.
        /// </summary>
        [XmlAttribute]
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                _isEnable = value;
            }
        }

        /// <summary>
        /// Log folder
        /// </summary>
        [XmlAttribute]
        public string Folder
        {
            get
            {
                return _folder;
            }
            set
            {
                _folder = value;
            }
        }

        /// <summary>
        /// Old log folder
        /// </summary>
        public string OldFolder
        {
            get
            {
                return _oldFolder;
            }
            set
            {
                _oldFolder = value;
            }
        }

        /// <summary>
        /// Current log folder (UNCONFIGURABLE property)
        /// </summary>
        [XmlIgnore]
        public string CurrentFolder
        {
            get
            {
                // With no session folder set, the configured Folder is returned, which is the case
                // Start checks for.
                if (String.IsNullOrEmpty(_currentFolder))
                    return _folder;
                else
                    return _currentFolder;
            }
            set
            {
                _currentFolder = value;
            }
        }

        /// <summary>
        /// Backup
        /// </summary>
        [XmlElement]
        public Backup Backup
        {
            get
            {
                return _backup;
            }
            set
            {
                _backup = value;
            }
        }
    }

    /// <summary>
    /// Backup
    /// </summary>
    public class Backup
    {
        public const int DefaultAttempt = 10;
        public const int DefaultStayTime = 1000;
        private bool _isEnable;
        /// <summary>
        /// Nullable backing fields tell an unset value apart from an explicit one, so an absent
        /// attribute falls back to the defaults above.
        /// </summary>
        private int? _attempt;
        private int? _stayTime;

        /// <summary>
        /// Backup is enabled
        /// </summary>
        [XmlAttribute]
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                _isEnable = value;
            }
        }

        /// <summary>
        /// Number of attempt (default = 10)
        /// </summary>
        [XmlAttribute]
        public int Attempt
        {
            get
            {
                return _attempt ?? DefaultAttempt;
            }
            set
            {
                _attempt = value;
            }
        }

        /// <summary>
        /// Stay time in ms (default = 1000ms)
        /// </summary>
        [XmlAttribute]
        public int StayTime
        {
            get
            {
                return _stayTime ?? DefaultStayTime;
            }
            set
            {
                _stayTime = value;
            }
        }
    }

    /// <summary>
    /// Log manager event arguments
    /// </summary>
    public class LogManagerEventArgs : EventArgs
    {
        private string _logFolder;
        private string _logProtocolPath;
        private Action _action;
        /// <summary>
        /// Left null in LogStart arguments; Finish fills it with the state it was called with, not
        /// the adjusted header state.
        /// </summary>
        private States? completeState;
        /// <summary>
        /// Final state of the logged action
        /// </summary>
        public States? CompleteState
        {
            get { return completeState; }
            set { completeState = value; }
        }
        /// <summary>
        /// Action
        /// </summary>
        public Action Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }
        /// <summary>
        /// Log's folder
        /// </summary>
        public string LogFolder
        {
            get
            {
                return _logFolder;
            }
            set
            {
                _logFolder = value;
            }
        }
        /// <summary>
        /// Log protocol's path
        /// </summary>
        public string LogProtocolPath
        {
            get
            {
                return _logProtocolPath;
            }
            set
            {
                _logProtocolPath = value;
            }
        }
    }

    /// <summary>
    /// Log's manager listener
    /// </summary>
    internal class LogManagerListener : IDataConnectorListener, DataTransformLayer.ITransformListener
    {
        /// <summary>
        /// Each listener carries its own configuration and data-store details and passes them to
        /// LogManager.Start.
        /// </summary>
        private Configuration actualConfiguration;
        private DataStoreInfo _dataStore;
        private ExchangeInvokeInfo _invokeInfo;
        internal LogManagerListener(Configuration configuration, DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo)
        {
            actualConfiguration = configuration;
            _dataStore = dataStore;  // nemusi si je pamatovat v globalnim kontextu, hodi se pro detaily mimo connector
            _invokeInfo = invokeInfo;
        }

        #region IDataConnectorListener Members

        public void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e)
        {
            // A begin event that is not the first passes canContinue true, so it joins the open
            // session instead of throwing. Action identifiers other than Import and Export are
            // ignored.
            if (e.ActionIdentifier == ActionsIdentifier.Import)
                LogManager.Start(Action.Import, actualConfiguration, e.ExchangeEntites, _dataStore, _invokeInfo, !e.IsFirst);
            else
                if (e.ActionIdentifier == ActionsIdentifier.Export)
                {
                    LogManager.Start(Action.Export, actualConfiguration, e.ExchangeEntites, _dataStore, _invokeInfo, !e.IsFirst);
                }
        }

        /// <summary>
        /// Known completions add a data-provider message. The session ends only when the event
        /// reports the whole execution as completed.
        /// </summary>
        public void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e)
        {
            switch (e.ActionIdentifier)
            {
                case ActionsIdentifier.DataProviderSelectData:
                    LogManager.DataProviderMessage(MessageType.Info, "Výběr dat dokončen.");
                    break;
                case ActionsIdentifier.DataProviderUpdateData:
                    LogManager.DataProviderMessage(MessageType.Info, "Aktualizace dat dokončena.");
                    break;
                case ActionsIdentifier.Export:
                    // Only continuous providers report the final send here; other senders get no
                    // message.
                    if (sender is IContinuousDataAccessProvider && e.IsExecuteCompleted)
                        LogManager.DataProviderMessage(MessageType.Info, "Odeslání dat do ES dokončeno.");
                    break;
                case ActionsIdentifier.Import:
                    if (sender is IContinuousDataAccessProvider && e.IsExecuteCompleted)
                        LogManager.DataProviderMessage(MessageType.Info, "Import dat z ES dokončen.");
                    break;
            }

            if (e.IsExecuteCompleted)
                LogManager.Finish(e.State, e.ExchangeEntites);
        }

        /// <summary>
        /// Any failure ends the session as Failed, after a message for the three action kinds that
        /// have one.
        /// </summary>
        public void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e)
        {
            switch (e.ActionIdentifier)
            {
                case ActionsIdentifier.TransformData:
                    LogManager.TransformMessage(MessageType.Error, e.Exception.GetBaseException().Message, e.Exception);
                    break;
                case ActionsIdentifier.DataProviderSelectData:
                    var msg = "Výběr dat selhal: ";
                    if (e.Exception != null)
                        msg += " " + e.Exception.Message;
                    LogManager.DataProviderMessage(MessageType.Error, msg, e.Exception);
                    break;
                case ActionsIdentifier.DataProviderUpdateData:
                    var msg2 = "Aktualizace dat selhala";
                    if (e.Exception != null)
                        msg2 += ": " + e.Exception.Message;
                    LogManager.DataProviderMessage(MessageType.Error, msg2, e.Exception);
                    break;
            }

            LogManager.Finish(States.Failed, e.ExchangeEntites);
        }

        /// <summary>
        /// Opens a transform section first, so the messages and backups that follow belong to it.
        /// </summary>
        public void BeforeTransformHandler(object sender, DataTransformLayer.TransformEventArgs e)
        {
            LogManager.Transform(e.SourceDataFile, e.StyleSheetFile, e.TargetDataFile);

            // zaloha souboru pouzitych pro transformaci
            if (e.CheckExistSourceDataFile) // odbacuju se stejnym parametrm jak u transformace (je to fuj ...)
            {
                // The source is backed up only when the transformation itself checks that the
                // source file exists.
                LogManager.BackupFile(BackupFolder.SourceFiles, e.SourceDataFile);
            }

            // pouze kopirovani
            if (e.JustCopy)
                LogManager.TransformMessage(String.Format("Zdrojový soubor {0} nemá být transformován, ale pouze zkopírován jako {1}.", e.SourceDataFile, e.TargetDataFile));
            else // stylesheet
            {
                // A stylesheet is backed up only for real transformations, not when the file is
                // just copied.
                if (e.StyleSheetFile != null)
                    LogManager.BackupFile(BackupFolder.StyleSheet, e.StyleSheetFile);
            }
        }

        /// <summary>
        /// The target file is backed up unless the transform marked it as discarded.
        /// </summary>
        public void AfterTransformHandler(object sender, DataTransformLayer.TransformEventArgs e)
        {
            // zaloha cileoveho souboru
            if (!e.DiscardTargetDataFile)
                LogManager.BackupFile(BackupFolder.TargetFiles, e.TargetDataFile);
        }

        /// <summary>
        /// Empty messages are dropped and the rest are trimmed, then logged as Info in the active
        /// transform section.
        /// </summary>
        public void XsltMessageEncounteredHandler(object sender, XsltMessageEncounteredEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.Message))
                LogManager.TransformMessage(e.Message.Trim());
        }

        #endregion
    }
}
