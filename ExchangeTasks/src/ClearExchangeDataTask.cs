/*
 * Cleans old connector log data on a schedule. Run looks at two exchange roots, one under the
 * current user's documents folder and one under the common documents folder. If asked,
 * SortExchangeDataTask moves logs first, then deleteDataInRoot runs for each root that exists.
 * deleteDataInRoot picks one connector folder or walks a fixed list, RemoveData walks that
 * connector's log folder, RemoveDataInDirOrAllDir uses the timestamp in each folder name to decide
 * between deleting the folder and deleting only old files, and DeleteFiles removes files by last
 * write time. Stop sets a locked flag that the loops poll, while counts and errors build up in
 * _message, _lastPhase and _lastException.
 */
using System;
using System.Linq;
using System.IO;
using Quaretix.InShop.Modules.Scheduler;
using Microsoft.Win32;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  /// <summary>
  /// Run state lives in the instance: _message, _lastPhase, _lastException and _stopping. Run
  /// resets only _message, so the other values carry over from an earlier run of the same instance.
  /// </summary>
  public class ClearExchangeDataTask : ITask
  {

    #region variables

    // address of Windows registry
    private const string RegShellPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders";

    /// <summary>
    /// Written by Stop and read through isStopping, both under lock(this). Nothing in this class
    /// resets it.
    /// </summary>
    private bool _stopping = false;

    /// <summary>
    /// Rebuilt on each run. It is cleared at the start of Run, appended to by the delete steps with
    /// error text and per-root summaries, and finished with the totals.
    /// </summary>
    private string _message;
    /// <summary>
    /// Holds only the most recent exception caught while deleting; each new one overwrites the
    /// last.
    /// </summary>
    private Exception _lastException;
    /// <summary>
    /// Last place worked on. It is either a connector.folder(.subfolder) path, set by progress
    /// reporting when a handler is attached, or the path that failed.
    /// </summary>
    private string _lastPhase;

    private string _ResultContext;
    private TaskInfrastructure _infrastructure;

    //name of the Common Documents folder for this PC
    private static string _commonDocumentsFolder;

    #endregion

    #region methods

    /// <summary>
    /// Reads the stop flag under the same lock Stop uses; it is polled before each connector, log
    /// folder and file.
    /// </summary>
    private bool isStopping()
    {
      lock (this)
      {
        return _stopping;
      }
    }

    //Function can obtain path of Common Documents folder, for example this:
    //  c:\DOCUMENTS AND SETTINGS\ALL USERS\Dokumenty
    private static string getCommonDocumentsFolder()
    {
      //try check if data folder is determined - not null is OK
      if (!string.IsNullOrEmpty(_commonDocumentsFolder))
        return _commonDocumentsFolder; //!!!

      //else obtain value from registry:
      try
      {
        //open registry
        RegistryKey regkey = Registry.LocalMachine.OpenSubKey(RegShellPath, false);

        //determine name of the Common Documents folder for this PC in registry
        _commonDocumentsFolder = regkey.GetValue("Common Documents") as String;
      }
      catch (Exception){ }

      //On Windows Vista this can be NULL - then get default value for this OS GetSpecialFolder:
      if (string.IsNullOrEmpty(_commonDocumentsFolder))
      {
        _commonDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      }

      //return found value
      return _commonDocumentsFolder;
    }

    #endregion

    #region ITask Members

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
      get
      {
        return _lastPhase;
      }
      set
      {
        _lastPhase = value;
      }
    }


    public string ResultContext
    {
      get
      {
        return _ResultContext;
      }
      set
      {
        _ResultContext = value;
      }
    }

    /// <summary>
    /// Only stores the infrastructure and always reports success.
    /// </summary>
    public bool Init(TaskInfrastructure infrastructure)
    {
      _infrastructure = infrastructure;
      return true;
    }

    /// <summary>
    /// Shorthand run with RunID 0 and no scheduled task; those two values are only passed on to the
    /// move and delete steps.
    /// </summary>
    public TaskRunResultEnum Run(string taskName, TaskBase task)
    {
      return Run(taskName, task, 0, null);
    }

    /// <summary>
    /// Num3 nonzero turns on the move step. result keeps the move outcome of the last root that was
    /// moved, result1 the delete outcome of the user-documents root, and result2 that of the common
    /// root.
    /// </summary>
    public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
    {
      TaskRunResultEnum result1 = TaskRunResultEnum.SUCCESS;
      TaskRunResultEnum result2 = TaskRunResultEnum.SUCCESS;
      TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
      string exchangeFolder;

      _message = "";
      int totalDeletedFiles, clearedDirectories, movedDirectories;
      int deletedFiles, directories, checkedDirectories, movedDir;
      bool bMoveAll = Convert.ToBoolean(task.Num3);
      totalDeletedFiles = 0;
      clearedDirectories = 0;
      movedDirectories = 0;

      //first check if old style folder exists...
      exchangeFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"InShop4\Datové konektory");

      // Location under the current user's documents folder; the whole root is skipped when it does
      // not exist.
      if (System.IO.Directory.Exists(exchangeFolder))
      {
        if (bMoveAll)
        {
          SortExchangeDataTask task1 = new SortExchangeDataTask();

          // In each root, the move runs before the deletion.
          result = task1.moveLogsToMonthFolder(taskName, task, RunID, scheduledTask, exchangeFolder, out movedDir);

          movedDirectories = movedDirectories + movedDir;

        }

        result1 = deleteDataInRoot(taskName, task, RunID, scheduledTask, exchangeFolder, out deletedFiles, out directories, out checkedDirectories);
        totalDeletedFiles = totalDeletedFiles + deletedFiles;
        clearedDirectories = clearedDirectories + directories;
      }

      //..and check all docs one: 

      //get folder of the "All User Documents":
      exchangeFolder = System.IO.Path.Combine(getCommonDocumentsFolder(), @"InShop4\Datové konektory");

      // If the common root is missing, result2 takes result1 so that the first root's outcome is
      // still reported.
      if (System.IO.Directory.Exists(exchangeFolder))
      {
        if (bMoveAll)
        {
          SortExchangeDataTask task1 = new SortExchangeDataTask();

          result = task1.moveLogsToMonthFolder(taskName, task, RunID, scheduledTask, exchangeFolder, out movedDir);

          movedDirectories = movedDirectories + movedDir;

        }

        result2 = deleteDataInRoot(taskName, task, RunID, scheduledTask, exchangeFolder, out deletedFiles, out directories, out checkedDirectories);
        totalDeletedFiles = totalDeletedFiles + deletedFiles;
        clearedDirectories = clearedDirectories + directories;
      }
      else
        result2 = result1;

      // Merging: FAILED from the first root or from a move wins, then FINISHEDWITHERROR from those
      // same two; otherwise result2 stands. Example: result1 SUCCESS, move FINISHEDWITHERROR and
      // result2 SUCCESS give FINISHEDWITHERROR.
      if (result1 == TaskRunResultEnum.FAILED || result == TaskRunResultEnum.FAILED)
        result2 = TaskRunResultEnum.FAILED;
      if (result2 != TaskRunResultEnum.FAILED && (result1 == TaskRunResultEnum.FINISHEDWITHERROR || result == TaskRunResultEnum.FINISHEDWITHERROR))
        result2 = TaskRunResultEnum.FINISHEDWITHERROR;

      if(bMoveAll)
      _message += String.Format("Moved {0} directories. ", movedDirectories);
      // These totals cover both roots. In the all-connectors case, deleteDataInRoot has already
      // appended its own per-root line ahead of them.
      _message += String.Format("Deleted {0} files in {1} directories", totalDeletedFiles, clearedDirectories);
      return result2;
    }

    /// <summary>
    /// Builds a zero-padded month folder name: month 3 becomes "03" and month 11 stays "11",
    /// followed by a hyphen and the year as given.
    /// </summary>
    private string getMonthYearDirName(int loadYear, int loadMonth)
    {
      string sMonth = loadMonth.ToString();
      if (sMonth.Length == 1)
        sMonth = "0" + sMonth;

      string dirName = sMonth + "-" + loadYear.ToString();

      return dirName;
    }

    /// <summary>
    /// Num1 is the minimum age in days, and 0 or int.MinValue becomes 5. A negative value is kept
    /// as is: it skips the folder-name age test and makes every file old enough in DeleteFiles.
    /// Num2 nonzero means whole log folders are deleted. An empty Str1 means all connectors.
    /// taskName, RunID and scheduledTask are not used here.
    /// </summary>
    private TaskRunResultEnum deleteDataInRoot(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask, string RootDir, out int totalDeletedFiles, out int clearedDirectories, out int checkedDirectories)
    {
      string esName = task.Str1;
      int minDaysOld = task.Num1;
      if ((minDaysOld == 0) || (minDaysOld == int.MinValue))
        minDaysOld = 5;
      bool bDeleteAll = Convert.ToBoolean(task.Num2);

      totalDeletedFiles = 0;
      clearedDirectories = 0;
      checkedDirectories = 0;

      if (!string.IsNullOrEmpty(esName))
      {
        // Case-insensitive match of stored or spaced display names to folder names. Any other
        // value is used as the folder name unchanged. A folder that is missing yields SUCCESS with
        // zero counts.
        if (esName.ToLower() == "moneys5" || esName.ToLower() == "money s5")
          esName = "MoneyS5Connector";
        if (esName.ToLower() == "moneysx" || esName.ToLower() == "money sx")
          esName = "MoneySxConnector";
        if (esName.ToLower() == "money" || esName.ToLower() == "money s3" || esName.ToLower() == "moneys3")
          esName = "MoneyConnector";
        if (esName.ToLower() == "pohoda")
          esName = "PohodaConnector";
        if (esName.ToLower() == "universal")
          esName = "UniversalXMLConnector";

        // Only the one named connector folder is processed, and no summary line is added to
        // _message on this path.
        string exchangeRoot = System.IO.Path.Combine(RootDir, esName);
        TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;

        result = RemoveData(exchangeRoot, minDaysOld, bDeleteAll, out clearedDirectories, out totalDeletedFiles, out checkedDirectories);

        return result;
      }
      else
      {
        //delete logs for all connectors
        string[] connectors = "MoneyS5Connector;MoneySxConnector;MoneyConnector;PohodaConnector;UniversalXMLConnector".Split(';');

        TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;

        int directories, deFiles, checkedDir;
        // A connector's counts are added even when it fails. Any non-SUCCESS result,
        // FINISHEDWITHERROR included, ends the loop, so connectors later in the list are skipped.
        foreach (string sCon in connectors)
        {
          string exchangeRoot = System.IO.Path.Combine(RootDir, sCon);
          result = RemoveData(exchangeRoot, minDaysOld, bDeleteAll, out directories, out deFiles, out checkedDir);

          clearedDirectories = clearedDirectories + directories;
          totalDeletedFiles = totalDeletedFiles + deFiles;
          checkedDirectories = checkedDirectories + checkedDir;

          if (result != TaskRunResultEnum.SUCCESS)
            break;

          // Stop is checked after each connector. CANCELLED returns without the summary line.
          if (isStopping())
            return TaskRunResultEnum.CANCELLED; //!!!
        }

        // Example: 4 files deleted in 2 directories with 6 checked appends "Deleted 4 files in 2
        // directories, checked 6 directories. ".
        _message += String.Format("Deleted {0} files in {1} directories, checked {2} directories. ", totalDeletedFiles, clearedDirectories, checkedDirectories);

        return result;
      }
    }

    /// <summary>
    /// Walks one connector's log folder. Month folders (seven-character names) have each child
    /// handled, and other folders are handled directly. The counts start at zero and are
    /// accumulated by reference. An absent log folder gives SUCCESS.
    /// </summary>
    private TaskRunResultEnum RemoveData(string connectorRoot, int minDaysOld, bool bDeleteAll, out int clearedDirectories, out int totalDeletedFiles, out int checkedDirectories)
    {
      totalDeletedFiles = 0;
      clearedDirectories = 0;
      checkedDirectories = 0;


      string logDir = System.IO.Path.Combine(connectorRoot, "Logovací služba");

      if (!System.IO.Directory.Exists(logDir))
      {
        return TaskRunResultEnum.SUCCESS;
      }

      // Only immediate subfolders are listed, so files lying directly in the log folder are not
      // touched.
      string[] subLogDirs = System.IO.Directory.GetDirectories(logDir);

      TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;

      // Running index over outer and inner folders, used only for progress reporting.
      int i = 0;
      string currConnectorName = System.IO.Path.GetFileName(connectorRoot);

      bool wasSomeErrors = false;

      foreach (string dir in subLogDirs)
      {
        i++;
        if (isStopping())
          return TaskRunResultEnum.CANCELLED; //!!!

        string yearDirName = System.IO.Path.GetFileName(dir);

        // Only the length is tested, so any seven-character name is treated as a month folder.
        if (yearDirName.Length == 7) //something like directory file name "MM-YYYY"
        {
          //this can be directory of the ese month - subfolders define runs:
          string[] subLogInnerDirs = System.IO.Directory.GetDirectories(dir);

          foreach (string ldir in subLogInnerDirs)
          {
            i++;
            if (isStopping())
              return TaskRunResultEnum.CANCELLED; //!!!

            TaskRunResultEnum resultInner = RemoveDataInDirOrAllDir(currConnectorName, ldir, i, subLogDirs.Length, minDaysOld, bDeleteAll, ref clearedDirectories, ref totalDeletedFiles, ref checkedDirectories, ref wasSomeErrors);

            // FINISHEDWITHERROR is remembered and the walk goes on. Any other non-ok result, such as a stop,
            // returns at once.
            if (resultInner != TaskRunResultEnum.SUCCESS)
            {
              result = resultInner;
              if (result != TaskRunResultEnum.FINISHEDWITHERROR)
                return result; //!!!
            }
          }

          //..now try to delete "MM-YYYY" folder:
          subLogDirs = null;
          // Re-read after the inner walk to see whether any run folders are left in this month
          // folder.
          subLogDirs = System.IO.Directory.GetDirectories(dir);

          // A month folder is removed only in delete-all mode and only when no subfolders remain.
          // The non-recursive Directory.Delete also needs it to hold no files.
          if (subLogDirs.Length == 0 & bDeleteAll)
          {
            System.IO.Directory.Delete(dir); //get rid of empty folder
          }
        }
        else //something like directory file name "DD-MM-YYYY-HH-NN-SS"
        {
          //for this basic directory old style logs are saved
          TaskRunResultEnum resultInner = RemoveDataInDirOrAllDir(currConnectorName, dir, i, subLogDirs.Length, minDaysOld, bDeleteAll, ref clearedDirectories, ref totalDeletedFiles, ref checkedDirectories, ref wasSomeErrors);

          if (resultInner != TaskRunResultEnum.SUCCESS)
          {
            result = resultInner;
            if (result != TaskRunResultEnum.FINISHEDWITHERROR)
              return result; //!!!
          }
        }
      }
        //on the end solve also wasSomeErrors ...
        if (result == TaskRunResultEnum.SUCCESS & wasSomeErrors)
        return TaskRunResultEnum.FINISHEDWITHERROR;
        else
        return result;
    }

    /// <summary>
    /// Handles one run folder, and the age test uses the folder name, not file times. A name that
    /// does not parse as dd-MM-yyyy-HH-mm-ss (local time), or a minDaysOld that is not positive,
    /// lets the folder through. Example: with minDaysOld 5, a name 3 days old is skipped and one 10
    /// days old is processed.
    /// </summary>
    private TaskRunResultEnum RemoveDataInDirOrAllDir(string connectorName, string dir, int index, int dirsCount, int minDaysOld, bool bDeleteAll, ref int clearedDirectories, ref int totalDeletedFiles, ref int checkedDirectories, ref bool wasError)
    {
      TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;;
      string logDir = System.IO.Path.GetFileName(dir);

      //check log creating date - it is saved in folder name string:
      DateTime logTime;
      System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
      bool isTimeOk = true;

      if (minDaysOld > 0 && DateTime.TryParseExact(logDir, "dd-MM-yyyy-HH-mm-ss", culture, System.Globalization.DateTimeStyles.AssumeLocal, out logTime))
      {

        // <= 0 means the timestamp plus minDaysOld has reached now, so a folder exactly minDaysOld
        // days old already qualifies.
        bool b = (logTime.AddDays(minDaysOld).CompareTo(DateTime.Now) <= 0);
        if (!b)
          isTimeOk = false;
      }

      if (isTimeOk)
      {
        // Every folder that passes the age test counts as checked, whether or not anything is then
        // deleted.
        checkedDirectories = checkedDirectories + 1;
        ReportLog(index, dirsCount, connectorName, logDir);

        if (bDeleteAll)
        {
          try
          {
            // Recursive delete. Only a successful delete is counted. A failure returns FINISHEDWITHERROR,
            // which RemoveData records before continuing.
            System.IO.Directory.Delete(dir, true);

            clearedDirectories = clearedDirectories + 1;
          }
          catch (Exception e)
          {
            _lastPhase = dir;
            _message += String.Format("{0}, directory: {1}. ", e.Message, dir);
            _lastException = e;
            wasError = true;
            return TaskRunResultEnum.FINISHEDWITHERROR;
          }
        }
        else
        {
          // Without delete-all, only files directly in TargetFiles and SourceFiles are removed,
          // each filtered again by its own last write time. The run folder and its other contents
          // stay.
          string tfDir = System.IO.Path.Combine(dir, "TargetFiles");
          int tfDeletedFiles = 0, sfDeletedFiles = 0;

          if (System.IO.Directory.Exists(tfDir))
          {
            result = DeleteFiles(connectorName, logDir, tfDir, minDaysOld, out tfDeletedFiles);
            totalDeletedFiles = totalDeletedFiles + tfDeletedFiles;
            // CANCELLED and FAILED are passed up and end the walk. FINISHEDWITHERROR is carried only
            // through wasError.
            if (result != TaskRunResultEnum.SUCCESS && result != TaskRunResultEnum.FINISHEDWITHERROR)
              return result;

            if (result == TaskRunResultEnum.FINISHEDWITHERROR)
              wasError = true;
          }
          string sfDir = System.IO.Path.Combine(dir, "SourceFiles");

          if (System.IO.Directory.Exists(sfDir))
          {
            result = DeleteFiles(connectorName, logDir, sfDir, minDaysOld, out sfDeletedFiles);
            totalDeletedFiles = totalDeletedFiles + sfDeletedFiles;

            if (result != TaskRunResultEnum.SUCCESS && result != TaskRunResultEnum.FINISHEDWITHERROR)
              return result;

            if (result == TaskRunResultEnum.FINISHEDWITHERROR)
              wasError = true;
          }

          // The folder counts as cleared if at least one file was removed from either subfolder.
          if (tfDeletedFiles + sfDeletedFiles > 0)
            clearedDirectories = clearedDirectories + 1;
        }
      }

      result = TaskRunResultEnum.SUCCESS;

      return result;
    }

    /// <summary>
    /// Deletes top-level files whose last write time is at least minDaysOld days ago. Subfolders
    /// are not entered, and one failing file does not stop the rest. The result is SUCCESS with no
    /// failures, FINISHEDWITHERROR on failures with some deletions, and FAILED on failures with none.
    /// </summary>
    private TaskRunResultEnum DeleteFiles(string connectorName, string logDir, string dir, int minDaysOld, out int deletedFiles)
    {
      string[] files = System.IO.Directory.GetFiles(dir);

      int cnt = 0;
      // fileNum counts every file for progress; cnt counts only deleted files.
      int fileNum = 0;

      bool wasSomeErrors = false;
      string subDirName = System.IO.Path.GetFileName(dir);

      deletedFiles = 0;

      foreach (string file in files)
      {
        if (isStopping())
          return TaskRunResultEnum.CANCELLED; //!!!

        fileNum++;

        try
        {
          string fname = System.IO.Path.GetFileName(file);
          // Progress is reported for each file before the age test, so files too new to delete
          // still advance it.
          ReportFile(fileNum, files.Length, connectorName, logDir, subDirName);

          // Example: with minDaysOld 5, a file last written 7 days ago is deleted and one written
          // 2 days ago is kept.
          if (File.GetLastWriteTime(file).AddDays(minDaysOld).CompareTo(DateTime.Now) <= 0)
          {
            System.IO.File.Delete(file);
            cnt++;
          }
        }
        catch (Exception e)
        {
          _lastPhase = dir;
          // Appended with no trailing separator, unlike the directory error message.
          _message += String.Format("{0}, file: {1}", e.Message, file);
          _lastException = e;
          wasSomeErrors = true;
        }
      }

      deletedFiles = cnt;

      // Example: one locked file and two files too new to delete give cnt 0 and FAILED, which then
      // ends the caller's walk.
      if (!wasSomeErrors)
        return TaskRunResultEnum.SUCCESS;
      else
        if (cnt > 0)
        return TaskRunResultEnum.FINISHEDWITHERROR;
      else
        return TaskRunResultEnum.FAILED;
    }

    /// <summary>
    /// Reports position/maxCount as a rounded percentage: position 3 of 4 gives 75. The phase is
    /// updated only when a handler is attached.
    /// </summary>
    private void ReportLog(int position, int maxCount, string connectorName, string logDir)
    {
      if (OnProgress != null)
      {
        _lastPhase = connectorName + "." + logDir;
        double pom = 100.0 * position / maxCount;
        int pos = (int)Math.Round(pom);
        System.ComponentModel.ProgressChangedEventArgs ev = new System.ComponentModel.ProgressChangedEventArgs(pos, null);
        OnProgress(this, ev);
      }
    }

    /// <summary>
    /// Same calculation as ReportLog for the per-file pass, with the subfolder name added to the
    /// phase.
    /// </summary>
    private void ReportFile(int position, int maxCount, string connectorName, string logDir, string subdir)
    {
      if (OnProgress != null)
      {
        _lastPhase = connectorName + "." + logDir + "." + subdir;
        double pom = 100.0 * position / maxCount;
        int pos = (int)Math.Round(pom);
        System.ComponentModel.ProgressChangedEventArgs ev = new System.ComponentModel.ProgressChangedEventArgs(pos, null);
        OnProgress(this, ev);
      }
    }

    /// <summary>
    /// Only requests a stop; loops return CANCELLED at their next check. The flag is never cleared,
    /// so later runs of this instance stop at the first check.
    /// </summary>
    public void Stop()
    {
      lock (this)
      {
        _stopping = true;
      }
    }

    /// <summary>
    /// Invoked directly on the thread running the task, with no user state in the arguments.
    /// </summary>
    public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgress;

    #endregion
  }
}
