/*
 * Runs the catalogue export as a scheduled task by driving an ExchangeForm and its
 * ExchangeClientControl. Run builds the export settings from the task's Num1–Num3 values and calls
 * StartExchange. StartExchange sets the running flag and starts the action asynchronously, and Run
 * then pumps messages until ExchangeCompleted or a catch path clears that flag. ExchangeCompleted
 * maps the form's finish state to a TransferStatus, disposes the form and the shared
 * Exchange.InstanceInfo.Infrastructure, and releases Run. Run then copies the protocol file into a
 * timestamped log and turns the status into a TaskRunResultEnum.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{ 
  /// <summary>
  /// Úloha pro odeslání katalogu na ftp server
  /// </summary>
  public class UpdateCatalogueTask : IExchangeTask
	{
		#region fields
		/// <summary>
		/// Set by Init. PrepareExchangeForm reads it for paths, the warehouse id and a new designer
		/// infrastructure, and StartExchange reads its ConfigManager.
		/// </summary>
		private TaskInfrastructure infrastructure;
		private const string WWW_ADDRESS = "WWWAddress";

    /// <summary>
    /// Set true by ExchangeInit and cleared by ExchangeCompleted or by the catch paths in
    /// StartExchange; Run's wait loop polls it.
    /// </summary>
    bool _ExchangeRunning;

    /// <summary>
    /// If the status is still Initialization when Run ends, getTaskResult returns NOT_SET.
    /// </summary>
    TransferStatus status = TransferStatus.Initialization;

    /// <summary>
    /// Computed in ExchangeCompleted and copied into status only after the form has been disposed.
    /// </summary>
    TransferStatus lastTransferStatus = TransferStatus.None;

    ExchangeForm exchangeForm = null;

    EnumFinishState exchangeFormfinishState; //zpusob ukonceni exchange form
    
    DataTable _errorTable; //data pro nemo ze vznikly bhem Exportu dat

    /// <summary>
    /// Stays null until ExchangeCompleted copies it from the control, so Run skips the log copy
    /// when no completion arrived.
    /// </summary>
    string _ProtocolPath; //cesta k vyslednemu souboru protokolu exchange 

    /// <summary>
    /// The form is shown only when this is true; otherwise it exists but stays hidden.
    /// </summary>
    bool _Visible = false;

    Exception _lastError = null;

    string _lastMessage = string.Empty;

    string _lastPhase = "initialization";

    #endregion

    #region Properties

    public TransferStatus Status
    {
      get { return status; }
    }

    public bool ExchangeRunning
    {
      get { return _ExchangeRunning; }
      set { _ExchangeRunning = value; }
    }

    public bool Visible
    {
      get { return _Visible; }
      set { _Visible = value; }
    }
    
    #endregion
    
    public UpdateCatalogueTask()
    {

    }

    #region ITask members

    public string Message
    {
      get
      {
        return _lastMessage;
      }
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

    public string ResultContext { get; set; }

    public Exception LastException
    {
      get { return _lastError; }
    }

    /// <summary>
    /// Succeeds only when both the infrastructure and its BusinessCore are non-null.
    /// </summary>
    public bool Init(TaskInfrastructure infrastructure)
    {
      this.infrastructure = infrastructure;
      return (this.infrastructure != null && this.infrastructure.BusinessCore != null); 
    }

    public TaskRunResultEnum Run(string taskName, TaskBase task)
    {
      return Run(taskName, task, 0, null);
    }

    public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
    {
      PreExchange preExchange = new PreExchange();
      preExchange.SyncAgend = 1;      
      preExchange.ExchangeMethod = EnumExchangeMethod.ExportURL;
      // Num1 holds the ExchMode written by UpdateCatalogueTaskEdit (changes only or all). Num2 ==
      // 1 means files are included, and Num3 == 1 means the export continues after a file upload
      // error.
      preExchange.ExchangeMode = task.Num1;
      preExchange.WithFiles = task.Num2 == 1;
      preExchange.ContinueOnFilesUploadError = task.Num3 == 1;
      // Returns as soon as the action has been started; the result arrives later through
      // ExchangeCompleted.
      StartExchange(preExchange);

      // DoEvents lets the control's events run on this thread while Run waits; without it the
      // completion handler that clears the flag could not run.
      while (ExchangeRunning)
      {
        System.Threading.Thread.Sleep(100);
        Application.DoEvents();
      }

      // The log folder is created under the user's Personal folder if it is missing.
      if (System.IO.File.Exists(_ProtocolPath))
      {
        string LogPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"InShop4\Datové výměny");
        if (!System.IO.Directory.Exists(LogPath))
        {
          System.IO.Directory.CreateDirectory(LogPath);
        }
        string timestamp = getTimeStamp();
        string version = string.Empty;
        int versionnum = 0;
        string logname = System.IO.Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" + timestamp + version + ".xml";
        string fullname = System.IO.Path.Combine(LogPath, logname);
        // Avoids overwriting an existing log: if ExchangeProtocol-<timestamp>.xml exists, the name
        // becomes ExchangeProtocol-<timestamp>-1.xml, then -2, and so on.
        while (System.IO.File.Exists(fullname))
        {
          versionnum++;
          version = "-" + versionnum.ToString();
          logname = System.IO.Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" + timestamp + version + ".xml";
          fullname = System.IO.Path.Combine(LogPath, logname);
        }

        System.IO.File.Copy(_ProtocolPath, fullname);
        // Only the file name is stored, not the full path.
        ResultContext = logname;
      }
      
      return 
        getTaskResult(Status);
    }
    #endregion

    #region Events
    #region OnProgress
    public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgress;
    #endregion
    #region OnActionsCreated
    public event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;
    #endregion
    #endregion
    #region Functions

    public void Stop()
    {
      if (exchangeForm != null)
        exchangeForm.ExchangeClientControl.StopExchange();    
    }

    private string getTimeStamp()
    {
      // Uses dashes only, so the stamp can go into a file name; two runs within the same second
      // are separated by the suffix loop in Run.
      return DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss");
    }

    private string brokenRestrictions = string.Empty;
    #region StartExchange
    /// <summary>
    /// Metoda volana pouze pro centralizovany export, a posila na server URL a katalog
    /// </summary>
    private void StartExchange(PreExchange preExchange)
    {
      // In the shown code this check returns true.
      if (!CheckCommunicationSettings())
      {
        status = TransferStatus.Error;
        return;
      }
      status = TransferStatus.InProgress;

      try
      {
        bool AutoSync = false;
        bool isClient = true;

        LastPhase = "PrepareExchangeForm";
        PrepareExchangeForm(AutoSync, preExchange);
        try
        {
          // Sets the running flag before the action starts, so Run's loop has a flag to wait on.
          ExchangeInit();
          if (isClient)
          {
            // With isClient set true, the form starts minimized and the control does not show
            // error messages itself.
            exchangeForm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            exchangeForm.ExchangeClientControl.SuppressErrorMessage = true;
          }
          else
          {
            exchangeForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            exchangeForm.ExchangeClientControl.Dock = System.Windows.Forms.DockStyle.Fill;
            exchangeForm.Refresh();
          }
          exchangeForm.ExchangeClientControl.ConfigManager = infrastructure.ConfigManager;
          if (Visible) exchangeForm.Show();
          exchangeForm.ExchangeClientControl.RunActionAsync();
        }
        catch (ERemoteExchangeRunning cee)
        {
          // Disposes the form, clears the flag so Run stops waiting, and records the error for
          // LastException.
          DisposeExchangeForm();
          _ExchangeRunning = false;
          _lastError = cee;
          status = TransferStatus.Error;
        }
      }
      catch (ELocalExchangeRunning cle)
      {
        DisposeExchangeForm();
        _ExchangeRunning = false;
        _lastError = cle;
        status = TransferStatus.Error;
      }
    }

    #endregion

    #region CheckCommunicationSettings
    public bool CheckCommunicationSettings()
    {
      bool Ok = true;
      return Ok;
    }
    #endregion

    #region GetTaskResult
    /// <summary>
    /// Z aktualnich provadenych animaci vybere vysledek provedeni ulohy
    /// </summary>
    /// <returns></returns>
    private static TaskRunResultEnum getTaskResult(TransferStatus status)
    {
      // Completed and InProgress are not listed and fall through to SUCCESS.
      switch (status)
      {
        //zadna chyba
        case TransferStatus.NoChanges:
          return TaskRunResultEnum.SUCCESS;

        //zjevna chyba
        case TransferStatus.Error:
        // TransferErrors from the form is mapped to ExportWithErrorsOnCenter in ExchangeCompleted,
        // so it ends here as FAILED.
        case TransferStatus.ExportWithErrorsOnCenter:
          return TaskRunResultEnum.FAILED;

        //jine stavy
        case TransferStatus.UserCancel:
        // A user cancel or an unknown state reports CANCELLED, not FAILED.
        case TransferStatus.Unknown:
          return TaskRunResultEnum.CANCELLED;
        case TransferStatus.None:
          return TaskRunResultEnum.SUCCESS;

        //pripravne - nemelo by se dit
        case TransferStatus.Initialization:
          // Initialization means the status never changed after construction.
          return TaskRunResultEnum.NOT_SET;
        default:
          return TaskRunResultEnum.SUCCESS;
      }
    } 
    #endregion

    /// <summary>
    /// Naplni vlastnosti exchangeForm a ExchangeClientControl podle zadaneho exportModu
    /// </summary>
    ///<param name="AutoSync">true pokud jde o automaticky export (sycexporter)</param>    
    private void PrepareExchangeForm(bool AutoSync, PreExchange preExchange)
    {
      // This infrastructure is stored in the static Exchange.InstanceInfo, read again for
      // SQLConfig below, and disposed in DisposeExchangeForm.
      DesignerInfrastructure designerInfrastructure = infrastructure.createDesignerInfrastructure();
      Exchange.InstanceInfo.Infrastructure = designerInfrastructure;

      exchangeForm = new ExchangeForm(designerInfrastructure);
      exchangeForm.Infrastructure = designerInfrastructure;
      // These handlers feed completion, import errors, progress and the action list back into this
      // task.
      exchangeForm.ExchangeClientControl.OnCompletedAction += new DataExchange.ExchangeClientControl.CompletedAction(ExchangeCompleted);
      exchangeForm.ExchangeClientControl.OnSyncImportError += new DataExchange.ExchangeClientControl.SyncImportError(ExchangeError);
      exchangeForm.ExchangeClientControl.OnProgressChanged += ExchangeClientControl_OnProgressChanged;
      exchangeForm.ExchangeClientControl.OnActionsCreated += ExchangeClientControl_OnActionsCreated;

      // The protocol path becomes <LocalUser>\<WarehouseId>\ExchangeProtocol.xml; the folder is
      // created first so the control can write there.
      string StandardUserSettingPath = System.IO.Path.Combine(infrastructure.DesignerPaths.LocalUser, infrastructure.WarehouseId.ToString());
      if (!System.IO.Directory.Exists(StandardUserSettingPath)) System.IO.Directory.CreateDirectory(StandardUserSettingPath);
      exchangeForm.ExchangeClientControl.ProtocolPath = System.IO.Path.Combine(StandardUserSettingPath, "ExchangeProtocol.xml");

      // StartExchange passes AutoSync false, so the settings come from PrepareExchange.
      if (AutoSync)
        preExchange = ReadSettingForAutoSync(preExchange);
      else
      {
        preExchange.ExchangeDir = System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
        preExchange.PrepareExchange(infrastructure.WarehouseId.ToString());
      }

      exchangeForm.ExchangeClientControl.SendNewsLetter = false;
      exchangeForm.ExchangeClientControl.ShowMailingPreview = false;

      exchangeForm.ExchangeClientControl.ImportXmlSchema = preExchange.ImportTemplate;
      exchangeForm.ExchangeClientControl.ExportXmlSchema = preExchange.ExportTemplate;
      exchangeForm.ExchangeClientControl.ExchangeMethod = preExchange.ExchangeMethod;
      exchangeForm.ExchangeClientControl.ExchangeMode = preExchange.ExchangeMode;
      exchangeForm.ExchangeClientControl.ExchangeType = preExchange.ExchangeType;
      exchangeForm.ExchangeClientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
      exchangeForm.ExchangeClientControl.WithFiles = preExchange.WithFiles;
      exchangeForm.ExchangeClientControl.ContinueOnFilesUploadError = preExchange.ContinueOnFilesUploadError;
      exchangeForm.ExchangeClientControl.IsExchangeEncryption = preExchange.IsEncryption;

      // When the global setting is missing, only changed files are uploaded.
      if (Exchange.InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
        exchangeForm.ExchangeClientControl.OnlyChangedFiles = Exchange.InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
      else
        exchangeForm.ExchangeClientControl.OnlyChangedFiles = true;
    }

    /// <summary>
    /// Forwards progress to OnProgress, replacing it with the matching action's info when one is
    /// found; nothing happens without subscribers.
    /// </summary>
    private void ExchangeClientControl_OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      if (OnProgress != null)
      {
        if (_ExchangerActions != null)
        {
          MainExchanger.ActionInfo actionInfo = ActionsHelper.findActionInfo(_ExchangerActions, e);
          if (actionInfo != null)
          {
            ActionInfo actInfo = ActionsHelper.getActionInfo(_ExchangerActions, actionInfo);
            if (actInfo != null)
              _lastPhase = actInfo.Name;
            // UserState becomes the ActionInfo returned by getActionInfo, which may be null;
            // _lastPhase is updated only when it is non-null.
            System.ComponentModel.ProgressChangedEventArgs args = new System.ComponentModel.ProgressChangedEventArgs(e.ProgressPercentage, actInfo);
            OnProgress(this, args);
            return;
          }
        }
        // Used when no action list has arrived yet or no action matches; the original arguments
        // are passed on unchanged.
        OnProgress(this, e);
      }
    }

    MainExchanger.ActionInfoList _ExchangerActions;

    private void ExchangeClientControl_OnActionsCreated(object sender, MainExchanger.ActionsCreatedEventArgs e)
    {
      // Stored so the progress handler can match progress reports to actions.
      _ExchangerActions = e.Actions;
      if (OnActionsCreated != null)
      {
        OnActionsCreated(this, e);
      }
    }

    /// <summary>
    /// Metoda obsluhujici data z Import zpravy
    /// </summary>
    /// <param name="ErrorTable"></param>
    private void ExchangeError(DataTable ErrorTable)
    {
      // Status is set to Error here, but ExchangeCompleted later assigns its own mapped value to
      // status.
      _errorTable = ErrorTable;
      status = TransferStatus.Error;
    }

    private void DisposeExchangeForm()
    {
      if (exchangeForm != null)
      {
        exchangeFormfinishState = exchangeForm.finishState;
        // While an action is still running and the form is not in the Disposed state, the form is
        // kept as it is.
        if (exchangeForm.ExchangeClientControl.ActionRunning && (exchangeForm.finishState != EnumFinishState.Disposed))
        {

        }
        else
        {
          try
          {
            // Failures during de-initialisation or closing are swallowed so the finally block
            // still releases the form.
            exchangeForm.ExchangeClientControl.DeInitCore("ExchangeTasks.UpdateCatalogueTask.DisposeExchangeForm");
            exchangeForm.Close();
          }
          catch (Exception)
          {
          }
          finally
          {
            exchangeForm.Infrastructure = null;
            exchangeForm.Dispose();
            exchangeForm = null;
          }
        }
      }
      //ulozeni vsech zmen, a uvolneni instance
      if (Exchange.InstanceInfo.Infrastructure != null)
        Exchange.InstanceInfo.Infrastructure.Dispose();
      // The shared infrastructure is disposed and cleared even when the form was kept.
      Exchange.InstanceInfo.Infrastructure = null;
    }

    /// <summary>
    /// Same setup as the manual branch of PrepareExchangeForm, but with SyncAgend forced to 1 and
    /// PrepareExchangeForAutoSync.
    /// </summary>
    private PreExchange ReadSettingForAutoSync(PreExchange preExchange)
    {
      preExchange.SyncAgend = 1;

      preExchange.ExchangeDir = System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
      preExchange.PrepareExchangeForAutoSync(infrastructure.WarehouseId.ToString());
      
      return preExchange;

    }

    /// <summary>
    /// The error and phase are recorded first. If exchangeForm is already null, nothing else
    /// happens and the running flag is left as it is.
    /// </summary>
    private void ExchangeCompleted(ResultData Args)
    {
      _lastError = Args.Error;
      _lastPhase = Args.Phase;
      if (exchangeForm != null)
      {
        exchangeForm.finishState = Args.Result;

        exchangeFormfinishState = exchangeForm.finishState;
        _ProtocolPath = exchangeForm.ExchangeClientControl.ProtocolPath;
        // Maps the finish state to a TransferStatus, for example Success to Completed,
        // TransferErrors to ExportWithErrorsOnCenter, and any unlisted state to Error.
        switch (Args.Result)
        {
          // For Disposed the running flag is cleared already here, and it is cleared again after
          // the form is disposed.
          case EnumFinishState.Disposed:
            try
            {
              lastTransferStatus = TransferStatus.Completed;
              _ExchangeRunning = false;
            }
            catch (Exception exception)
            {
              ProtocolSender.Instance.LogException(exception);
            }
            break;
          case EnumFinishState.NoChanges:
            lastTransferStatus = TransferStatus.NoChanges;
            break;
          case EnumFinishState.TransferErrors:
            lastTransferStatus = TransferStatus.ExportWithErrorsOnCenter;
            break;
          case EnumFinishState.Success: //ok      
            lastTransferStatus = TransferStatus.Completed;
            break;
          case EnumFinishState.UserCancel:
            lastTransferStatus = TransferStatus.UserCancel;
            break;
          default: //error pri exportu
            lastTransferStatus = TransferStatus.Error;
            break;
        }

        // The protocol path was captured above because disposing sets exchangeForm to null.
        DisposeExchangeForm();

        status = lastTransferStatus;

        // Clearing the flag ends Run's wait loop.
        ExchangeRunning = false;
      }
    }

    internal void ExchangeInit()
    {
      _ExchangeRunning = true;
    }

    /// <summary>
    /// Throws ELocalExchangeRunning while an exchange is marked as running.
    /// </summary>
    internal void CheckExchange()
    {
      if (_ExchangeRunning)
        throw new ELocalExchangeRunning(Texts.OtherStrings[1]);
    }
    #endregion
  }
}
