using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Text;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.ModuleInterfaces;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  public partial class ModuleControl : UserControl
  {
    #region private

    /// <summary>
    /// delegat pro invokaci aktualizace gridu ve formu. 
    /// </summary>
    private delegate void RefreshGridDelegate();

    // odkaz na kodebook
    private ScheduledTaskCodeBook codebook = null; 

    // odkaz na detail tasku, pokud je zobrazen
    private Quaretix.InShop.Designer.Modules.Scheduler.Controls.ScheduledTaskDetail fullDetail = null; 

    // status bar control se stavem Microsoft služby.
    private MSServiceStatusPanel msServiceStatusPanel = null;

    #endregion

    /// <summary>
    /// Vytvoří modul, kodebook s tasky a panel se stavem služby.
    /// </summary>
    public ModuleControl()
    {
      InitializeComponent();

      codebook = new ScheduledTaskCodeBook();
      CodebookHelper.InstantiateCodebook(pModuleContent, true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker,
        new CodebookParameter[] 
        { 
          new CodebookParameter("ShowDetailClientArea", true), 
          new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID) 
        });
      codebook.OnGridSelectionChanged += new EventHandler(scheduledTaskCodebook_OnGridSelectionChanged);
      codebook.RefreshGrid();
      // The detail pane is built only after the first RefreshGrid, so it can show whatever row the
      // grid selected. It must exist before the progress subscription below, since that handler
      // calls into fullDetail.
      ShowScheduledTaskDetail();
      codebook.ServiceButtonClicked += new EventHandler(codebook_ServiceButtonClicked);

      // panel se stavem služby
      msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.Domain, "scheduletasks_enabled", InstanceInfo.Infrastructure);
      msServiceStatusPanel.OnChangeState += new EventHandler(msServiceStatusPanel_OnChangeState);
      msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
      msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
      // Runs the state handler once by hand, because OnChangeState fires only on later changes.
      // Without this call the content panel would keep its designer default (enabled) until the
      // first state change.
      msServiceStatusPanel_OnChangeState(this, EventArgs.Empty);
      msServiceStatusPanel.Dock = DockStyle.Top;
      pModuleHeader.Controls.Add(msServiceStatusPanel);

      // Subscribed last, once fullDetail exists. A progress event that arrived earlier would reach
      // a null detail.
      if (InstanceInfo.Infrastructure.TaskServiceController != null)
        InstanceInfo.Infrastructure.TaskServiceController.TaskProgressChanged += new EventHandler<TaskProgressChangedEventArgs>(TaskServiceController_TaskProgressChanged);
    }

    /// <summary> 
    /// Uvolní použité prostředky.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (serviceTimer != null)
        serviceTimer.Enabled = false;
      // The controller belongs to the shared infrastructure and can outlive this control. Removing
      // with a new delegate works because delegates compare equal by target and method.
      if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.TaskServiceController != null)
        InstanceInfo.Infrastructure.TaskServiceController.TaskProgressChanged -= new EventHandler<TaskProgressChangedEventArgs>(TaskServiceController_TaskProgressChanged);
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region public

    /// <summary>
    /// Zobrazí detail (aktualizuje) o zvoleném tasku a to včetně souvisejících tasků
    /// </summary>
    public void ShowScheduledTaskDetail()
    {
      try
      {
        // The detail control is created once and reused. Later calls only reload its content and
        // visibility.
        if (fullDetail == null)
        {
          fullDetail = new Quaretix.InShop.Designer.Modules.Scheduler.Controls.ScheduledTaskDetail();
          
          // nastavení lokace a velikosti
          fullDetail.Left = 0;
          fullDetail.Top = 0;
          // Sized to the client area before the anchor is set, so anchoring keeps it filling the
          // area when that area is resized.
          fullDetail.Size = codebook.DetailClientArea.ClientSize;
          
          // přidání do detailClientArea
          codebook.DetailClientArea.Controls.Add(fullDetail);
          
          // nastavení kotvy
          fullDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          fullDetail.TaskChanged += new EventHandler(fullDetail_TaskChanged);
          fullDetail.TaskCancelRequested += new EventHandler<TaskChangedEventArgs>(fullDetail_TaskCancelRequested);
        }

        // With no selection, or a selection that is not a ScheduledTask, the detail is hidden
        // instead of showing stale data.
        ScheduledTask task = codebook.GetSelectedObject() as ScheduledTask;

        if (task != null)
        {
          // zobrazení detailu tasku a podtasků v grid
          fullDetail.ShowScheduledTaskInfo(task);
          fullDetail.Visible = true;
        }
        else
          fullDetail.Visible = false;
      }
      catch (Exception ex)
      {
        // Errors while showing the detail are logged and not rethrown, so a selection change
        // cannot break the screen.
        Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }      
    }

    /// <summary>
    /// Obsluha požadavku na zrušení běžícího tasku.
    /// </summary>
    void fullDetail_TaskCancelRequested(object sender, TaskChangedEventArgs e)
    {
      // požádat server service o zrušení tasku
      if(InstanceInfo.Infrastructure.TaskServiceController != null)
      {
        // Only the task id is sent; the service does the cancelling. With no controller the
        // request is silently dropped.
        InstanceInfo.Infrastructure.TaskServiceController.CancelTask(e.IDScheduledTask);
      }
    }

    /// <summary>
    /// Obsluha události, kdy se změnil task a je nutné obnovit grid 
    /// </summary>
    void fullDetail_TaskChanged(object sender, EventArgs e)
    {
      // Only the selected row is redrawn, which keeps the grid's selection and scroll position
      // that a full refresh could lose.
      int idx = (codebook.GetSelectedObject() as ScheduledTask).CollectionIndex;
      codebook.DataGrid.InvalidateRow(idx);
    }


    /// <summary>
    /// Obnoví seznam úloh (změna stavu úlohy ve službě); z jiného vlákna přes BeginInvoke.
    /// </summary>
    public void RefreshGrid()
    {
      if (InvokeRequired)
        BeginInvoke(new RefreshGridDelegate(codebook.RefreshGrid));
      else
        codebook.RefreshGrid();
    }

    /// <summary>
    /// Vrací referenci na kodebook
    /// </summary>
    public ScheduledTaskCodeBook CodeBook
    { get { return codebook; } }


    /// <summary>
    /// Při uvolnění z paměti zastaví časovač služby.
    /// </summary>
    ~ModuleControl()
    {
      if (serviceTimer != null)
        serviceTimer.Enabled = false;
      serviceTimer = null;
    }

    /// <summary>
    /// Je-li modul aktivován pro provoz, vrací true 
    /// </summary>
    public bool? IsModuleActivated
    {
      get
      {
        // pokud je service v chybovém režimu nebo je příliš dlouho do poslední kontroly, provede se znovu zjištění stavu služby
        if(msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.Error || 
          msServiceStatusPanel.LastCheck < DateTime.Now.AddHours(-12))
        {
          // Asynchronous, so the value returned below still reflects the state from before this
          // check. The check runs when the last result was Error or is older than 12 hours; a
          // check at 20:00 is redone for a result from before 08:00.
          msServiceStatusPanel.CheckServiceStatusAsync(null, null);
        }

        // používáme předem vypočtenou hodnotu aktivace
        if (msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.Error)
          return null;
        else if (msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.Run)
          return true; 
        else
          return false;
      }
    }

    #region metody pro získání statistických informací - vyvoláváno externě

    /// <summary>
    /// vrací nejbližší plánovaný efektivní task
    /// </summary>
    /// <returns>spouštěný task nebo null, pokud není nalezen task</returns>
    internal static ScheduledTask GetNextPlannedTask(TaskBase taskBase)
    {
      //dohledání všech active tasků
      ScheduledTaskCollection tasks = GetActivePlannedTasks(taskBase);
      // The search starts at MaxValue so any real time wins. An empty set returns null, and on
      // equal times the first task found is kept. For tasks planned at 10:00, 08:30 and 08:30, the
      // first 08:30 task is returned.
      DateTime nearest = DateTime.MaxValue;
      ScheduledTask taskRet = null;
      for (int i = 0; i < tasks.Count; i++)
      {
        ScheduledTask task = tasks[i] as ScheduledTask;
        if (task.NextPlannedTime < nearest)
        {
          nearest = task.NextPlannedTime;
          taskRet = task;
        }
      }
      return taskRet;
    }

    /// <summary>
    /// vrací poslední spouštěný task
    /// </summary>
    /// <returns>naposledy spouštěný task nebo null, pokud není nalezen task</returns>
    internal static ScheduledTask GetLastRunnedTask(TaskBase taskBase)
    {
      //dohledání všech active tasků
      ScheduledTaskCollection tasks = GetActivePlannedTasks(taskBase);
      // The search starts at MinValue, so a task whose LastRunTime is still MinValue is never
      // picked. If no active task has run yet, the result is null.
      DateTime last = DateTime.MinValue;
      ScheduledTask taskRet = null;
      for (int i = 0; i < tasks.Count; i++)
      {
        ScheduledTask task = tasks[i] as ScheduledTask;
        if (task.LastRunTime > last)
        {
          last = task.LastRunTime;
          taskRet = task;
        }
      }
      return taskRet;
    }

    /// <summary>
    /// Dohledá a vrací poslední běh tasku, který:
    /// - Začal od včerejška, a
    /// - Jeho stav je chybný
    /// </summary>
    internal static ScheduledTaskRun GetLastErrRun(TaskBase taskBase)
    {
      // The window starts at midnight of the previous day, not 24 hours back. A call at 14:00 on
      // the 10th covers runs from 00:00 on the 9th onward.
      ScheduledTaskRunCollection runs = GetRunCollection(taskBase, DateTime.Today.AddDays(-1));
      runs.MaxCount = 100;

      if (runs.Count == 0)
        return null;

      // projdeme všechny běhy (max. 100) a hledáme běh s chybným stavem
      for(int i = 0; i < runs.Count; i++)
      {
        ScheduledTaskRun run = runs[i];
        // The first run in the collection's order that has an error result is returned. ERROR,
        // EXCEPTION and PARTIAL_ERROR count as errors; CANCEL does not.
        if(run.TaskResult == TaskRunResultEnum.FAILED
          || run.TaskResult == TaskRunResultEnum.FAILED
          || run.TaskResult == TaskRunResultEnum.FINISHEDWITHERROR)
        {
          return run;
        }
      }

      return null;
    }

    /// <summary>
    /// Dohledá a vrací poslední běh tasku, který:
    /// - Začal během posledních 30 dnů, a
    /// - Jeho stav je chybný, zrušený nebo stále běží
    /// </summary>
    internal static ScheduledTaskRun GetLastFinishedRun(TaskBase taskBase)
    {
      ScheduledTaskRunCollection runs = GetRunCollection(taskBase, DateTime.Today.AddDays(-30));
      // Only one run is examined, so the result depends on which run comes first in the
      // TaskRunStart ordering. Unlike the error search above, CANCEL and IN_PROGRESS also qualify
      // here.
      runs.MaxCount = 1;

      if (runs.Count == 0)
        return null;

      // projdeme všechny běhy (max. 1) a hledáme běh s chybným stavem
      for (int i = 0; i < runs.Count; i++)
      {
        ScheduledTaskRun run = runs[i];
        if (run.TaskResult == TaskRunResultEnum.CANCELLED
          || run.TaskResult == TaskRunResultEnum.FAILED
          || run.TaskResult == TaskRunResultEnum.FAILED
          || run.TaskResult == TaskRunResultEnum.FINISHEDWITHERROR
          ||
          run.TaskResult == TaskRunResultEnum.NOT_SET)
        {
          return run;
        }
      }

      return null;
    }

    #endregion

    #region metody private


    /// <summary>
    /// Vrací migrační sadu spuštěných tasků od zadaného datumu, splňující zadaný ident a klíče, pokud nejsou null
    /// </summary>
    /// <param name="taskBase">null nebo relevantní, filter</param>
    /// <param name="from">od</param>
    /// <returns>null if not found</returns>
    internal static ScheduledTaskRunCollection GetRunCollection(TaskBase taskBase, DateTime from)
    {
      BusinessCore bc = InstanceInfo.Infrastructure.BusinessCore;
      ScheduledTaskRunCollection runs = new ScheduledTaskRunCollection(bc, "LastRuns");
      // Newest run first: both run lookups above take the first match as the last run.
      runs.ViewFilter.Ordering.Add(new Ordering(bc.Config.GetConstraint("TaskRunStart"), true));

      //filtrace podle času
      FilterBindOperator andBind = runs.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
      WhereFilterValue runBeginConditionFromValue = andBind.AddFilterValue(bc.Config.GetConstraint("TaskRunStart"));
      runBeginConditionFromValue.Value = from;
      runBeginConditionFromValue.CompareOperator = EnumCompareOperator.HIGHEREQUAL;

      // With a null taskBase, runs of every task inside the time window are returned.
      if (taskBase == null)
        return runs.GetView() as ScheduledTaskRunCollection;
      else
      {
        WhereFilterValue taskIdentWFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskIdent"));
        taskIdentWFV.Value = taskBase.TaskIdent;
        taskIdentWFV.CompareOperator = EnumCompareOperator.ISEQUAL;

        // int.MinValue marks a numeric key as unset and a null string marks a string key as unset.
        // An unset key adds no condition, so it matches any value.
        if (taskBase.Num1 != int.MinValue)
        {
          WhereFilterValue num1WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum1"));
          num1WFV.Value = taskBase.Num1;
          num1WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Num2 != int.MinValue)
        {
          WhereFilterValue num2WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum2"));
          num2WFV.Value = taskBase.Num2;
          num2WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Num3 != int.MinValue)
        {
          WhereFilterValue num3WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum3"));
          num3WFV.Value = taskBase.Num3;
          num3WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str1 != null)
        {
          WhereFilterValue num1WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr1"));
          num1WFV.Value = taskBase.Str1;
          num1WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str2 != null)
        {
          WhereFilterValue num2WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr2"));
          num2WFV.Value = taskBase.Str2;
          num2WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str3 != null)
        {
          WhereFilterValue num3WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr3"));
          num3WFV.Value = taskBase.Str3;
          num3WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

 
        return runs.GetView() as ScheduledTaskRunCollection;
      }
    }



    /// <summary>
    /// Vrací migrační sadu aktivních plánovaných tasků, který splňuje zadaný ident a klíče, pokud nejsou null
    /// </summary>
    /// <returns>null if not found</returns>
    private static ScheduledTaskCollection GetActivePlannedTasks(TaskBase taskBase)
    {
      BusinessCore bc = InstanceInfo.Infrastructure.BusinessCore;
      ScheduledTaskCollection tasks = new ScheduledTaskCollection(bc, "PlannedTasks"); 
      
      //filtrace podle aktivace
      FilterBindOperator andBind = tasks.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
      WhereFilterValue isActiveConditionValue = andBind.AddFilterValue(bc.Config.GetConstraint("IsEnabled"));
      // 1 is the enabled flag value, so disabled tasks never count as planned or last run.
      isActiveConditionValue.Value = 1;
      isActiveConditionValue.CompareOperator = EnumCompareOperator.ISEQUAL;

      // With a null taskBase, every enabled task is returned.
      if (taskBase == null)
        return tasks.GetView() as ScheduledTaskCollection;
      else
      {
        WhereFilterValue taskIdentWFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskIdent"));
        taskIdentWFV.Value = taskBase.TaskIdent;
        taskIdentWFV.CompareOperator = EnumCompareOperator.ISEQUAL;

        if (taskBase.Num1 != int.MinValue)
        {
          WhereFilterValue num1WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum1"));
          num1WFV.Value = taskBase.Num1;
          num1WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Num2 != int.MinValue)
        {
          WhereFilterValue num2WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum2"));
          num2WFV.Value = taskBase.Num2;
          num2WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Num3 != int.MinValue)
        {
          WhereFilterValue num3WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskNum3"));
          num3WFV.Value = taskBase.Num3;
          num3WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str1 != null)
        {
          WhereFilterValue num1WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr1"));
          num1WFV.Value = taskBase.Str1;
          num1WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str2 != null)
        {
          WhereFilterValue num2WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr2"));
          num2WFV.Value = taskBase.Str2;
          num2WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        if (taskBase.Str3 != null)
        {
          WhereFilterValue num3WFV = andBind.AddFilterValue(bc.Config.GetConstraint("TaskStr3"));
          num3WFV.Value = taskBase.Str3;
          num3WFV.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        return tasks.GetView() as ScheduledTaskCollection;
      }
    }

    #endregion
    #endregion

    #region service

    /// <summary>
    /// Obsluha události, kdy je startována služba.
    /// </summary>
    void startService()
    {
      if (InstanceInfo.Infrastructure.TaskServiceController != null)
        InstanceInfo.Infrastructure.TaskServiceController.StartService();
    }

    /// <summary>
    /// Obsluha události, kdy je zastavena služba.
    /// </summary>
    void stopService()
    {
      if (InstanceInfo.Infrastructure.TaskServiceController != null)
        InstanceInfo.Infrastructure.TaskServiceController.StopService();
    }

    /// <summary>
    /// Obsluha události, kdy je kliknuto na tlačítko pro start/stop služby.
    /// </summary>
    void codebook_ServiceButtonClicked(object sender, EventArgs e)
    {
      try
      {
        // Error is handled like Running, so the button stops a service in error. Any status other
        // than Error, Running or Stopped leaves the click with no effect.
        if (codebook.ServiceStatus == ServiceStatusEnum.Error || codebook.ServiceStatus == ServiceStatusEnum.Running)
          // služba jede, zrušíme ji
          stopService();
        else if (codebook.ServiceStatus == ServiceStatusEnum.Stopped )
          // služba je vypnuta, spustíme ji
          startService();
      }
      catch (Exception)
      {
        string info = "Spouštět a zastavovat službu smí jen administrátor";

          // The built-in Czech strings are used when the language manager gives no text for the
          // key.
          MessageBox.Show(getText("msgPermissionMissingForServiceStateChange", info),
            getText("captionPermissionMissing", "Nedostatečná oprávnění"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Vrací lokalizovaný text pro zadaný klíč, není-li k dispozici, vrací výchozí text.
    /// </summary>
    private string getText(string key, string def)
    {
      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        // Keys are looked up as "MainCodeBook." plus the key in the "ScheduledTasks" section. A
        // null or empty result falls back to the default text.
        string text = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "MainCodeBook." + key);
        if (string.IsNullOrEmpty(text))
          return def;
        else
          return text;
      }
      else
        return def;
    }

    #endregion

    private void TaskServiceController_TaskProgressChanged(object sender, TaskProgressChangedEventArgs e)
    {
      // obsluha události ve službě, posílá se procento průběhu tasku

      // event ale probíhá asynchronně (v background thread), nemůžeme aktualizovat zobrazení - používáme BeginInvoke
      this.fullDetail.BeginInvoke
        (new UpdateTaskProgressDelegate(this.fullDetail.UpdateTaskProgress), new object[] { e });
    }


    private delegate void UpdateTaskProgressDelegate(TaskProgressChangedEventArgs args);



    private void scheduledTaskCodebook_OnGridSelectionChanged(object sender, EventArgs e)
    {
      try
      {
        // ShowScheduledTaskDetail already logs its own errors. This catch also covers anything
        // thrown outside its try block.
        ShowScheduledTaskDetail();
      }
      catch (Exception exception)
      {
        ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Při změně stavu microsoft služby, modul je buď zpřístupněn nebo znepřístupněn.
    /// </summary>
    private void msServiceStatusPanel_OnChangeState(object sender, EventArgs e)
    {
      if (msServiceStatusPanel != null)
        pModuleContent.Enabled = msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.Run;
    }

  }
}
