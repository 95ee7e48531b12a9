/*
 * Shows one scheduled task in read-only form: its name, description, timing, the module-supplied
 * parameter editor, and run results with seven-day statistics. ShowScheduledTaskDetailInfo fills
 * every section from a ScheduledTask and keeps it in _scheduledTask. The progress, enable, cancel
 * and result handlers all read that field afterwards, so it must be called before any of them.
 * Module lookups go through TaskModulesManager, which first gives the module an infrastructure if
 * it has none. Progress arrives through UpdateTaskProgress and is applied only to the shown task,
 * and user actions go outward through the TaskChanged and TaskCancelRequested events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Scheduler.Controls;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  public partial class ScheduledTaskDetailInfo : UserControl
  {
    /// <summary>
    /// Raised after the enable/disable button has saved the task's new timing state.
    /// </summary>
    public event EventHandler TaskChanged;
    /// <summary>
    /// Raised only after the user confirms cancelling. The args carry the shown task's ID and the
    /// current warehouse.
    /// </summary>
    public event EventHandler<TaskChangedEventArgs> TaskCancelRequested;
    /// <summary>
    /// Created in code, not by the designer, and placed inside pRunProgress. Its Value and
    /// PreloadingValue are driven by UpdateTaskProgress.
    /// </summary>
    private ProgressBarEx progressBar1;
    /// <summary>
    /// The task currently shown. It stays null until ShowScheduledTaskDetailInfo runs.
    /// </summary>
    private ScheduledTask _scheduledTask;

    #region Contructors, initialize and clean up

    public ScheduledTaskDetailInfo()
    {
      InitializeComponent();

      progressBar1 = new ProgressBarEx();
      progressBar1.Top = 40;
      progressBar1.Left = 12;
      progressBar1.Height = 15;
      // Centres the bar with equal side margins. With the 370-pixel-wide pRunProgress the width is
      // 370 - 2 × 12 = 346.
      progressBar1.Width = pRunProgress.ClientSize.Width - 2 * progressBar1.Left;

      this.pRunProgress.Controls.Add(progressBar1);
      // Anchored left and right but not top, so the bar stretches horizontally as the panel
      // resizes.
      progressBar1.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);


      // Localizes only when the global infrastructure and its language manager exist. Otherwise
      // the designer texts stay.
      if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
        InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("ScheduledTasks", this);
    }
    #endregion Contructors, initialize and clean up

    #region Public methods

    /// <summary>
    /// Zobrazí informace o úkolu
    /// </summary>
    public void ShowScheduledTaskDetailInfo(ScheduledTask scheduledTask)
    {
      // Stored first because the progress, enable, cancel and result-detail handlers all work on
      // this field.
      _scheduledTask = scheduledTask;

      // Resets both bar values so progress from a previously shown task does not carry over.
      progressBar1.Value = 0;
      progressBar1.PreloadingValue = 0;
      lblNoParameters.Text = getText("TaskHasNotAnyParameters", "Úkol nemá žádné nastavitelné parametry");

      txIdent.Text = getTaskInfoName(scheduledTask);

      // A task without its own name shows the module's description of it instead, and that
      // description itself falls back to the module label.
      if (!String.IsNullOrEmpty(scheduledTask.Name))
      {
        tbScheduledTaskName.Text = scheduledTask.Name;
      }
      else
      {
        tbScheduledTaskName.Text = getTaskDescription(scheduledTask);
      }

      lblTaskDescription.Text = getTaskInfoDescription(scheduledTask);

      #region -- General --
      // Rebuilds the editor on every call and removes the old one. When no editor is found the
      // panel is hidden, which uncovers lblNoParameters lying underneath it.
      Control ctrlESt = getTaskEditor(scheduledTask.TaskBase);
      pTaskBaseParams.Controls.Clear();
      if (ctrlESt != null)
      {
        pTaskBaseParams.Controls.Add(ctrlESt);
        pTaskBaseParams.Visible = true;
      }
      else
        pTaskBaseParams.Visible = false;

      showTimingEnabled(scheduledTask);

      // Shows the date in the current culture's short format, followed by the time in 24-hour
      // form.
      this.txBaseDate.Text = scheduledTask.TaskTiming.BaseDateTime.ToShortDateString() + " " +
                        scheduledTask.TaskTiming.BaseDateTime.ToString("HH:mm");

      this.txRepeat.Text = ScheduledTaskCodeBook.getTimingText(scheduledTask.TaskTiming, false);
      this.btnCancelTask.Text = getText("btnCancelTask", "Přerušit");

      // Hidden by default. It is shown for Repeat timings that have a set restricted window,
      // listing the excluded time, and for OnceInDays timings, listing the weekdays. Every other
      // timing type leaves it hidden.
      this.pnRepeatDetail.Visible = false;
      if ((scheduledTask.TaskTiming.TimingType == TimingTypeEnum.Repeat)
        || (scheduledTask.TaskTiming.TimingType == TimingTypeEnum.OnceInDays))
      {
        if (scheduledTask.TaskTiming.TimingType != TimingTypeEnum.OnceInDays)
        {
          if ((scheduledTask.TaskTiming.RestrictedTime != null) && scheduledTask.TaskTiming.RestrictedTime.IsSet)
          {
            this.pnRepeatDetail.Visible = true;
            this.lbRepeatDetail.Text = getText("ExceptTime", "Kromě času:");
            this.txRepeatDetail.Text = getRestrictedTimeString(scheduledTask.TaskTiming);
          }
        }
        else
        {
          this.pnRepeatDetail.Visible = true;
          this.lbRepeatDetail.Text = getText("inWeekDays", "Ve dnech:");
          this.txRepeatDetail.Text = getDaysInWeekString(scheduledTask.TaskTiming);
        }
      }
      #endregion -- General --

      #region -- Results --
      this.txCurrentStatus.Text = ScheduledTaskCodeBook.getTaskStateText(scheduledTask);

      // LastRun decides whether any run data exists. Without it, the result and statistics fields
      // show placeholders and the detail button is hidden.
      if (scheduledTask.LastRun != null)
      {
        txLastRunTime.Text = scheduledTask.LastRunTime.ToShortDateString() + " " +
                          scheduledTask.LastRunTime.ToString("HH:mm");

        txLastRunResult.Text = ScheduledTaskCodeBook.getTaskResultText(scheduledTask.LastResult);
        // The detail button appears only when the run left a ResultContext for the module to
        // display.
        this.btnShowRunResult.Visible =
            (!String.IsNullOrEmpty(scheduledTask.LastRun.ResultContext));
      }
      else
      {
        txLastRunTime.Text = getText("NotExecuted", "Nespuštěno");
        txLastRunResult.Text = "—";
        this.btnShowRunResult.Visible = false;
      }

      // The progress panel stays hidden until UpdateTaskProgress receives an event for this task.
      pRunProgress.Visible = false;

      #region --StatisticsLast7Days--
      if (scheduledTask.LastRun != null)
      {
        // Each count is shown with a trailing "×", for example "5 ×".
        var lastDaysInfo = scheduledTask.getResultsForLastDays(7);
        this.txLastWeekRunCount.Text = lastDaysInfo.RunCount.ToString() + " ×";
        this.txLastWeekSuccessCount.Text = lastDaysInfo.SuccessCount.ToString() + " ×";
      }
      else
      {
        this.txLastWeekRunCount.Text = "—";
        this.txLastWeekSuccessCount.Text =  "—";
      }
      #endregion --StatisticsLast7Days--
      #endregion -- Results --
    }
    #endregion Public methods

    /// <summary>
    /// Sets the enabled text, its colour, the button caption and the current state, and does
    /// nothing when the task or its timing is null. The button's Tag stores the current Enabled
    /// value, which btnEnable_Click reads to decide which way to toggle.
    /// </summary>
    private void showTimingEnabled(ScheduledTask scheduledTask)
    {
      if ((scheduledTask == null) || (scheduledTask.TaskTiming == null))
        return;
      this.txEnabled.Text = (scheduledTask.TaskTiming.Enabled ? getText("scheduledYES", "ANO") : getText("scheduledNO", "NE"));
      this.txEnabled.ForeColor = (scheduledTask.TaskTiming.Enabled ? Color.Green : Color.Red);
      this.btnEnable.Tag = scheduledTask.TaskTiming.Enabled;
      if (scheduledTask.TaskTiming.Enabled)
        this.btnEnable.Text = getText("btnSetDisabled", "Zakázat");
      else
        this.btnEnable.Text = getText("btnSetEnabled", "Povolit");
      this.txCurrentStatus.Text = ScheduledTaskCodeBook.getTaskStateText(scheduledTask);
    }

    #region Private methods

    /// <summary>
    /// Builds the module's parameter editor for the task, configured read-only and without a title.
    /// It returns null when no module, task info or edit control type is found, and when the
    /// created object is not an ITaskBaseEdit control.
    /// </summary>
    private Control getTaskEditor(TaskBase taskBase)
    {
      ITaskBaseEdit itbe = null;
      TaskModule tm = TaskModulesManager.Instance.findModuleForTask(taskBase.TaskIdent);
      if (tm != null)
      {
        if (tm.Infrastructure == null)
          tm.Infrastructure = new TaskInfrastructure(InstanceInfo.Infrastructure);
        var info = tm.getTaskInfo(taskBase.TaskIdent, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);

				Type type = null;
				if (info != null)
					type= info.EditControlType;
				if (type == null)
					return null;

        // Creates the type from the module's assembly first and falls back to the executing
        // assembly.
        object instance = tm.AssemblyInstance.CreateInstance(type.FullName);
        if (instance == null)
          instance = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(type.FullName);
        itbe = instance as ITaskBaseEdit;

				if (itbe != null)
        {
          itbe.Init(InstanceInfo.Infrastructure);
          itbe.EditorMode = EditorModes.ReadOnly;
          itbe.ReadOnly = true;
          itbe.TaskInfo = info;
          itbe.Task = taskBase;
          itbe.TitleVisible = false;
          itbe.ShowTask();
        }
        return itbe as Control;
      }
      else
        return null;
    }

    /// <summary>
    /// Tries "MainCodebook." + key first, then the bare key, and returns def when both are empty or
    /// no language manager exists. For example, "NotExecuted" is looked up as
    /// "MainCodebook.NotExecuted" and then as "NotExecuted".
    /// </summary>
    private static string getText(string key, string def)
    {
      if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
      {
        string res = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "MainCodebook." + key);
        if (String.IsNullOrEmpty(res))
          res = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", key??"");
        if (string.IsNullOrEmpty(res))
          return def;
        else
          return res;
      }
      else
        return def;
    }


    /// <summary>
    /// Joins the culture's shortest names of the enabled days with commas. The loop checks indices
    /// 1 to 6 and maps 7 to 0, so Sunday (index 0 in .NET day arrays) comes last. With days 0, 1
    /// and 3 set, an English culture gives "Mo,We,Su".
    /// </summary>
    private string getDaysInWeekString(TaskTiming timing)
    {
      string result = string.Empty;
      for (int i = 1; i < 8; i++)
      {
        int dayOfWeek = i;
        if (dayOfWeek >= 7)
          dayOfWeek = 0;

        if (timing.getDay(dayOfWeek))
        {
          if (!string.IsNullOrEmpty(result))
            result += ",";
          result += System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames[dayOfWeek];
        }
      }

      return result;
    }

    /// <summary>
    /// Returns "from — to" in short time format. When both ends are equal it returns an empty
    /// string.
    /// </summary>
    private string getRestrictedTimeString(TaskTiming timing)
    {
      string result = string.Empty;
      if (timing.RestrictedFrom != timing.RestrictedTo)
      {
        result = timing.RestrictedFrom.ToShortTimeString() + " — " +
                  timing.RestrictedTo.ToShortTimeString();
      }

      return result;
    }
    #endregion Private methods

    /// <summary>
    /// Uses the module's task-info label, falling back to the raw TaskIdent when no module or info
    /// is found.
    /// </summary>
    string getTaskInfoName(ScheduledTask scheduledTask)
    {
      TaskModule tm = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
      if (tm != null)
      {
        if (tm.Infrastructure == null)
          tm.Infrastructure = new TaskInfrastructure(InstanceInfo.Infrastructure);
        var info = tm.getTaskInfo(scheduledTask.TaskIdent, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
        if (info != null) {
          return info.Label;
        }
      }
      return scheduledTask.TaskIdent;
    }

    /// <summary>
    /// Does the same lookup as getTaskInfoName but returns the description, with the same TaskIdent
    /// fallback.
    /// </summary>
    string getTaskInfoDescription(ScheduledTask scheduledTask)
    {
      TaskModule tm = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
      if (tm != null)
      {
        if (tm.Infrastructure == null)
          tm.Infrastructure = new TaskInfrastructure(InstanceInfo.Infrastructure);
        var info = tm.getTaskInfo(scheduledTask.TaskIdent, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
        if (info != null)
        {
          return info.Description;
        }
      }
      return scheduledTask.TaskIdent;
    }

    /// <summary>
    /// Prefers the module's description of this task instance. When that is empty or just repeats
    /// the TaskIdent, the info label is used instead. Without a module the result is empty.
    /// </summary>
    string getTaskDescription(ScheduledTask scheduledTask)
    {
      TaskModule tm = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
      if (tm != null)
      {
        if (tm.Infrastructure == null)
          tm.Infrastructure = new TaskInfrastructure(InstanceInfo.Infrastructure);

        var res = tm.getTaskDescription(scheduledTask.TaskBase);
        if (string.IsNullOrEmpty(res) || (res == scheduledTask.TaskIdent))
        {
          var info = tm.getTaskInfo(scheduledTask.TaskIdent, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
          if (info != null)
            res = info.Label;
        }
        return res;
      }
      else
        return string.Empty;
    }

    string getTaskActionName(ScheduledTask scheduledTask, string action)
    {
      TaskModule tm = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
      if (tm != null)
      {
        if (tm.Infrastructure == null)
          tm.Infrastructure = new TaskInfrastructure(InstanceInfo.Infrastructure);

        var res = tm.translateTaskAction(scheduledTask.TaskBase,action);
        return res;
        
      }
      else
        return string.Empty;
    }

    /// <summary>
    /// Splits the dotted action path, translates each segment through the module and joins the
    /// results with " - ". A separator is added only once the accumulated text is non-empty, so
    /// segments "a.b" translated to "X" and "Y" give "X - Y".
    /// </summary>
    string translateActions(string actions)
    {
      string[] actionsArr = actions.Split('.');
      List<string> convertedActions = new List<string>();
      for (int i = 0; i < actionsArr.Length; i++)
      {
        string act = actionsArr[i];
        string convAct=getTaskActionName(_scheduledTask,act);
        convertedActions.Add(convAct);
      }

      string result = string.Empty;
      foreach(string s in convertedActions)
      {
        if(!string.IsNullOrEmpty(result))
          result+=" - ";
        result += s;
      }

      return result;
    }

    /// <summary>
    /// Holds the previous event's action, with any ".preloading" suffix already removed. It is used
    /// to detect a change to a new action.
    /// </summary>
    string _lastAction;
    internal void UpdateTaskProgress(TaskProgressChangedEventArgs e)
    {
      // Only events for the current warehouse and for the displayed task are applied.
      if (e.Warehouse.Equals(InstanceInfo.Infrastructure.WarehouseInfo))
      {
        if ((_scheduledTask != null) && (e.IDScheduledTask == _scheduledTask.IDScheduledTask))
        {
          pRunProgress.Visible = true;
          string act = e.Action;
          // A percentage outside 0–100 leaves both bar values unchanged, but the phase text is
          // still updated.
          if ((e.Percentage >= 0) && (e.Percentage <= 100))
          {
            // The ".preloading" suffix routes the percentage to the preloading value. The suffix
            // is 11 characters long, so "import.preloading" becomes "import".
            if (act.EndsWith(".preloading"))
            {
              progressBar1.PreloadingValue = e.Percentage;
              act=act.Substring(0,act.Length-11);
            }
            else
            {
              // Clears the preloading value when a new action starts or the main value reaches
              // 100, so an earlier phase's preloading does not linger.
              if ((act != _lastAction) || (e.Percentage==100))
                progressBar1.PreloadingValue = 0;
              progressBar1.Value = e.Percentage;
            }
          }
          this.txCurrentPhase.Text =translateActions(act);
          _lastAction = act;
        }
      }
    }

    private void txMainPhase_TextChanged(object sender, EventArgs e)
    {
    
    }
    /// <summary>
    /// Relies on the Tag set by showTimingEnabled, so the task must have been shown with a timing.
    /// The order is: save the task, refresh the view from it, then notify listeners.
    /// </summary>
    private void btnEnable_Click(object sender, EventArgs e)
    {
      bool isEnabled=(bool)btnEnable.Tag;

      if (isEnabled)
        _scheduledTask.TaskTiming.Enabled = false;
      else
        _scheduledTask.TaskTiming.Enabled = true;

      _scheduledTask.Save();
      showTimingEnabled(_scheduledTask);
      RaiseTaskChanged();
    }

    private void RaiseTaskChanged()
    {
      if (TaskChanged != null)
      {
        TaskChanged(this, new EventArgs());
      }

    }
    private void btnCancelTask_Click(object sender, EventArgs e)
    {
      // The localized template takes the displayed task name as {0}.
      string msq = String.Format(getText("msqQueryCancelTask", "Opravdu si přejete ukončit probíhající úkol {0}?"), tbScheduledTaskName.Text);
      string caption = getText("captionQueryCancelTask", "Přerušení úlohy");
      if (MessageBox.Show(msq, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        RaiseTaskCancelRequest();
    }

    /// <summary>
    /// Any exception thrown while raising the event, including one from a handler, is caught and
    /// ignored.
    /// </summary>
    private void RaiseTaskCancelRequest()
    {
      if (TaskCancelRequested != null)
      {
        try
        {
          TaskChangedEventArgs e = new TaskChangedEventArgs();
          e.IDScheduledTask = _scheduledTask.IDScheduledTask;
          e.Warehouse = InstanceInfo.Infrastructure.WarehouseInfo;
          TaskCancelRequested(this, e);
        }
        catch
        {

        }
      }

    }

    /// <summary>
    /// Hands the run's ID and ResultContext to the task's module object for display. It returns
    /// without effect when the run is null, has no context, or no module or ITaskModule is found,
    /// and it ignores exceptions thrown by the display.
    /// </summary>
    private void showResultDetail(ScheduledTaskRun run)
    {
      if (run == null)
        return;

      if (!string.IsNullOrEmpty(run.ResultContext))
      {
        ScheduledTask t = this._scheduledTask;
        TaskModule module = TaskModulesManager.Instance.findModuleForTask(t.TaskIdent);
        if (module == null)
          return;
        ITaskModule tm = module.getModuleObject() as ITaskModule;
        if (tm == null)
          return;
        try
        {
          tm.ShowTaskRunResult(t, run.IDScheduledTaskRun, run.ResultContext);
        }
        catch (Exception)
        {

        }
      }
    }

    private void btnShowRunResult_Click(object sender, EventArgs e)
    {
      // Acts only under the same condition that made the button visible: a last run with a
      // non-empty ResultContext.
      if ((_scheduledTask.LastRun != null) && (!string.IsNullOrEmpty(_scheduledTask.LastRun.ResultContext)))
      {
        showResultDetail(_scheduledTask.LastRun);
      }
    }
  }
}
