using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  #region Service-Runtime

  /// <summary>
  /// Contain data about change in service
  /// </summary>
  public class ServiceStatusEventArgs : EventArgs
  {
    /// <summary>
    /// All service affecting properties
    /// </summary>
    public Quaretix.InShop.Modules.Scheduler.ServiceStatusEnum status;

    /// <summary>
    /// Wraps a single service status value for UI notification.
    /// </summary>
    public ServiceStatusEventArgs(Quaretix.InShop.Modules.Scheduler.ServiceStatusEnum status)
    {
      this.status = status;
    }
  }
  #endregion

  #region Tasks-Runtime

  /// <summary>
  /// Event handler object for task changes;
  /// Outher process inform about which task has changed and
  /// where.
  /// </summary>
  [Serializable()]
  public class TaskChangedEventArgs : EventArgs
  {

    /// <summary>
    /// Scheduled-task identifier
    /// </summary>
    public int IDScheduledTask;

    /// <summary>
    /// Warehouse for scheduled-task
    /// </summary>
    public Misc.Configuration.WarehouseInfo Warehouse;
  }
  #endregion

  #region Status-Runtime

  /// <summary>
  /// Event - progress task changed
  /// </summary>
  [Serializable()]
  public class TaskProgressChangedEventArgs : TaskChangedEventArgs
  {

    /// <summary>
    /// Value of task progress (percentage to progressbar)
    /// </summary>
    public int Percentage;

    /// <summary>
    /// Current action for task processing (actual subtask)
    /// </summary>
    public string MainAction;

    /// <summary>
    /// Current action for task processing (imediatly)
    /// </summary>
    public string Action;
  }
  #endregion
  #region Emit-Status

  /// <summary>
  /// This class supply data for admin form to maintain runtime status
  /// inside the scheduler service process
  /// </summary>
  [Serializable()]
  public class FormDataEventArgs : TaskProgressChangedEventArgs
  {
    /// <summary>
    /// Status of task run
    /// </summary>
    public Quaretix.InShop.Modules.Scheduler.TaskRunResultEnum lastResult = (Quaretix.InShop.Modules.Scheduler.TaskRunResultEnum)Int32.MinValue;

    /// <summary>
    /// Current service run
    /// </summary>
    public DateTime serviceRun;

    /// <summary>
    /// Icon type for application balloon Tooltip in the system tray
    /// </summary>
    public ToolTipIcon ttIcon;

    /// <summary>
    /// ProgressBar (inside a form) visible
    /// </summary>
    public bool pRunProgress = false;

    #region Strings for status-form
    /// <summary>
    /// Current task identificator
    /// </summary>
    public string currentTaskIdent = string.Empty;

    /// <summary>
    /// Actual/Current task name running 
    /// </summary>
    public string txActualTaskName = string.Empty;

    /// <summary>
    /// Actual/Current task run time
    /// </summary>
    public string txCurrentRunStarted = string.Empty;

    /// <summary>
    /// Last task run time
    /// </summary>
    public string txLastRunStarted = string.Empty;

    /// <summary>
    /// Last task runned end  time
    /// </summary>
    public string txLastRunFinished = string.Empty;

    /// <summary>
    /// Last task name runned
    /// </summary>
    public string txLastRunName = string.Empty;

    /// <summary>
    /// Next task run time
    /// </summary>
    public string txNextRunTime = string.Empty;

    /// <summary>
    /// Next task name
    /// </summary>
    public string txNextRunName = string.Empty;

    /// <summary>
    /// Last task-scheduler check time data
    /// </summary>
    public string txLastCheck = string.Empty;

    /// <summary>
    /// Last task-scheduler main result message
    /// </summary>
    public string txResMsg = string.Empty;

    /// <summary>
    /// Actual/Last task runned result
    /// TextBox (text) value
    /// </summary>
    public string txRunResult = string.Empty;

    /// <summary>
    /// Actual/Current task run-time
    /// </summary>
    public TimeSpan txRunningTime = TimeSpan.Zero;

    /// <summary>
    /// Message about session, task etc. Visible to user
    /// </summary>
    public string message = string.Empty;

    /// <summary>
    /// Task/Session was modifify
    /// </summary>
    public bool isModifify = false;
    #endregion
  }
  #endregion
}
