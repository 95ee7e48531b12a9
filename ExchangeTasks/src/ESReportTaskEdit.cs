/*
 * Edits the settings of an ES report task: the reporting period and which runs it covers, which is
 * all tasks, one scheduled task, or one ES connector with an optional agenda. Init stores the
 * designer infrastructure, localizes the captions and fills the task list. ShowTask then wraps the
 * current TaskBase in a new ESReportTaskSetting and loads it into the controls, and UpdateTask
 * writes the controls back into that same setting object. So Init must come before ShowTask, and
 * ShowTask before UpdateTask. A lock counter suppresses DataChanged while values are loaded in
 * code, and read-only mode both disables the inputs and stops DataChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  public partial class ESReportTaskEdit : UserControl, ITaskBaseEdit
  {
    protected string _defTaskIdent;
    /// <summary>
    /// Pairs a scheduled task with its display name; the combo box shows each item through
    /// ToString.
    /// </summary>
    private class ScheduledTaskItem
    {
      public ScheduledTask task;
      public string Name;
      public ScheduledTaskItem(ScheduledTask task, string name)
      {
        Name = name;
        this.task = task;
      }
      public override string ToString()
      {
        return Name;
      }
    }

    TaskBase _task;
    TaskInfo _taskInfo;
    DesignerInfrastructure _infrastructure;
    EditorModes _EditorMode;
    bool _ReadOnly = false;

    /// <summary>
    /// Created anew on every ShowTask; UpdateTask writes into this same instance.
    /// </summary>
    ESReportTaskSetting _taskSetting;

    public ESReportTaskEdit()
    {
      InitializeComponent();
    }

    #region ITaskBaseEdit Members
    protected string _textKey = "ReportESTaskEdit";

    public TaskBase Task
    {
      get { return _task; }
      set { _task = value; }
    }

    public TaskInfo TaskInfo
    {
      set { _taskInfo = value; }
    }

    public EditorModes EditorMode
    {
      set { _EditorMode = value; }
    }

    public bool ReadOnly
    {
      get { return _ReadOnly; }
      set { _ReadOnly = value; }
    }

    public bool TitleVisible { get; set; }

    public event EventHandler DataChanged;

    public void Init(DesignerInfrastructure infrastructure)
    {
      _infrastructure = infrastructure;
      UpdateGUI();
    }

    public void ShowTask()
    {
      showValues();
    }

    public void UpdateTask()
    {
      acceptValues();
    }

    #endregion

    /// <summary>
    /// Fires only while no lock is held and the control is editable, so loading values in
    /// showValues or in a read-only editor never reports a change.
    /// </summary>
    private void RaiseDataChanged()
    {
      if ((_eventLock == 0) && (ReadOnly == false))
      {
        if (DataChanged != null)
        {
          DataChanged(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// Counts nested lockEvents calls. unlockEvents never takes it below zero, so an extra unlock
    /// does no harm.
    /// </summary>
    private int _eventLock = 0;

    private void lockEvents()
    {
      _eventLock++;
    }
    private void unlockEvents()
    {
      if (_eventLock > 0)
        _eventLock--;
    }

    /// <summary>
    /// Looks up the key in the "ScheduledTasks" section with the _textKey prefix, so "radioOneTask"
    /// becomes "ReportESTaskEdit.radioOneTask". It returns def when the infrastructure or language
    /// manager is missing or the translation is empty.
    /// </summary>
    private string getText(string key, string def)
    {
      if ((_infrastructure != null) && (_infrastructure.LanguageManager != null))
      {
        string languageKey = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
        if (string.IsNullOrEmpty(languageKey))
          return def;
        return languageKey;
      }
      else
        return def;
    }

    /// <summary>
    /// Prefers the name the user gave the task; an unnamed task is described from its TaskBase by
    /// ExchangeTasksModule.
    /// </summary>
    private string getTaskName(ScheduledTask scheduledTask)
    {
      if (!string.IsNullOrEmpty(scheduledTask.Name))
        return scheduledTask.Name;
      else
        return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
    }

    private void UpdateGUI()
    {
      lblTaskTitle.Text = getText("lblTaskTitle", "Poslat zprávu o vykonaných úlohách");
      lblAgend.Text = getText("captionComboAgend", "Agenda");
      lblLastPeriod.Text = getText("captionLastPeriod", "Za poslední");

      rbAllTasks.Text = getText("radioAllTasks", "pro všechny úkoly");
      rbOneTask.Text = getText("radioOneTask", "jen pro vybraný úkol");
      rbOneES.Text = getText("radioOneES", "jen pro vybraný ES");

      fillComboTasks();
    }

    /// <summary>
    /// Lists every scheduled task except those whose TaskIdent is "ESReport", so a report can
    /// target only other kinds of task. It needs _infrastructure, which is why it runs from Init.
    /// </summary>
    private void fillComboTasks()
    {
      comboOneTask.Items.Clear();

      ScheduledTaskCollection coll = new ScheduledTaskCollection(_infrastructure.BusinessCore, "AllScheduledTasks");
      List<ScheduledTaskItem> items = new List<ScheduledTaskItem>();
      for (int index = 0; index < coll.Count; index++)
      {
        ScheduledTask task = coll[index] as ScheduledTask;
        if (task.TaskIdent != "ESReport")
          items.Add(new ScheduledTaskItem(task, getTaskName(task)));
      }
      comboOneTask.Items.AddRange(items.ToArray());
    }

    private void showValues()
    {
      //Объект, содержащий настройки отчета
      _taskSetting = new ESReportTaskSetting(_task);

      lblTaskTitle.Visible = TitleVisible;

      //Блокируем события, чтобы при инициализации полей ввода не срабатывали события их изменения
      lockEvents();
      try
      {
        // The period enum's numeric value is used directly as the combo index, so its order must
        // match the items den, týden, měsíc (0, 1, 2).
        comboPeriod.SelectedIndex = (int)_taskSetting.Period;
        comboPeriod.Enabled = !ReadOnly;

        //Определяем, для какого задания проводить отчет
        rbAllTasks.Checked = _taskSetting.IDScheduledTask <= 0 && String.IsNullOrEmpty(_taskSetting.ConnectorName);
        // The radios follow a fixed precedence: a positive IDScheduledTask means one task;
        // otherwise a non-empty ConnectorName means one ES; otherwise all tasks. For example, ID 0
        // with ConnectorName "Pohoda" checks rbOneES and selects comboES index 2.
        rbOneTask.Checked = _taskSetting.IDScheduledTask > 0;
        rbOneES.Checked = _taskSetting.IDScheduledTask <= 0 && !String.IsNullOrEmpty(_taskSetting.ConnectorName);
        // In read-only mode only the checked radio stays enabled, so the stored choice stays
        // readable but can't change.
        rbAllTasks.Enabled = !ReadOnly || rbAllTasks.Checked;
        rbOneTask.Enabled = !ReadOnly || rbOneTask.Checked;
        rbOneES.Enabled = !ReadOnly || rbOneES.Checked;

        //Выделяем данные конектора
        if (rbOneES.Checked)
          comboES.SelectedIndex = getESComboIndex(_taskSetting.ConnectorName);
        else
          comboES.SelectedIndex = -1;
        comboES.Enabled = !ReadOnly;

        //Выделяем задание
        if (rbOneTask.Checked)
          comboOneTask.SelectedIndex = getComboOneTaskIndex(_taskSetting.IDScheduledTask);
        else
          comboOneTask.SelectedIndex = -1;
        comboOneTask.Enabled = !ReadOnly;

        //Выделяем агенду
        comboAgend.SelectedIndex = getComboAgendIndex(_taskSetting.Agends);
        // The agenda applies only to the one-ES choice; rbOneES_CheckedChanged keeps this in step
        // after loading.
        comboAgend.Enabled = !ReadOnly && rbOneES.Checked;
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Searches the combo items by ID and returns -1 when the stored task isn't listed, for
    /// instance an ESReport task. That leaves the combo with no selection.
    /// </summary>
    private int getComboOneTaskIndex(int IDScheduledTask)
    {
      for (int i = 0; i < comboOneTask.Items.Count; i++)
      {
        if (comboOneTask.Items[i] is ScheduledTaskItem)
        {
          ScheduledTaskItem item = comboOneTask.Items[i] as ScheduledTaskItem;
          if (item.task.IDScheduledTask == IDScheduledTask)
            return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Does nothing in read-only mode, and writes into the _taskSetting built by showValues.
    /// </summary>
    private void acceptValues()
    {
      if (!ReadOnly)
      {
        _taskSetting.Period = (ESReportTaskSetting.PeriodEnum)comboPeriod.SelectedIndex;

        // If one-task mode is checked but nothing is selected, 0 is stored, and showValues later
        // reads 0 as not one-task.
        if (rbOneTask.Checked && comboOneTask.SelectedItem is ScheduledTaskItem)
          _taskSetting.IDScheduledTask = ((ScheduledTaskItem)comboOneTask.SelectedItem).task.IDScheduledTask;
        else
          _taskSetting.IDScheduledTask = 0;

        if (rbOneES.Checked)
        {
          _taskSetting.ConnectorName = getESConnectorName(comboES.SelectedIndex);
        }
        else
        {
          _taskSetting.ConnectorName = String.Empty;
        }

        // Agends is written whichever radio is checked, even though its combo is enabled only in
        // one-ES mode.
        _taskSetting.Agends = getSelectedAgend(comboAgend.SelectedIndex);
      }
    }

    /// <summary>
    /// Index -1 (nothing selected) and index 0 (all agendas) both store an empty string.
    /// </summary>
    private string getSelectedAgend(int index)
    {
      switch (index)
      {
        case -1://не определен
        case 0://все Агенды
          return String.Empty;
        case 1://каталог
          return "catalog";
        case 2://заказы
          return "orders";
        case 3://клиенты
          return "customers";
        default:
          return String.Empty;
      }
    }

    /// <summary>
    /// Matches substrings of the lower-cased value and returns the first hit, so "Orders,Customers"
    /// gives 2. An empty value gives -1, not 0, so "all agendas" loads as no selection.
    /// </summary>
    private int getComboAgendIndex(string agends)
    {
      agends = agends.ToLower();
      if (agends.Contains("catalog"))
        return 1;
      if (agends.Contains("order"))
        return 2;
      if (agends.Contains("customer"))
        return 3;
      return -1;
    }

    /// <summary>
    /// Writes a fixed name for each system, and getESComboIndex maps it back: index 1 gives
    /// "MoneyS5", which reads back as 1.
    /// </summary>
    private string getESConnectorName(int index)
    {
      switch (index)
      {
        case -1://не определен
          return String.Empty;
        case 0:
          return "MoneyS3";
        case 1:
          return "MoneyS5";
        case 2:
          return "Pohoda";
        default:
          return String.Empty;
      }
    }

    /// <summary>
    /// Ignores case and accepts several aliases for each system. Any unknown name gives -1, which
    /// leaves comboES unselected.
    /// </summary>
    private int getESComboIndex(string esName)
    {
      switch (esName.ToLower())
      {
        case "money":
        case "moneys3":
        case "moneyconnector":
        case "moneys3connector":
          return 0;
        case "moneys5":
        case "moneys5exchange":
        case "moneys5connector":
          return 1;
        case "pohoda":
        case "pohodaconnector":
        case "pohodaexchange":
          return 2;
        default:
          return -1;
      }
    }

    #region Events
    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void numericUpDown1_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void label4_Click(object sender, EventArgs e)
    {
    }

    private void comboPeriod_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void rbAllTasks_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void rbOneTask_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void rbOneES_CheckedChanged(object sender, EventArgs e)
    {
      // Runs on both check and uncheck, so the agenda combo follows the radio as the user
      // switches.
      comboAgend.Enabled = !ReadOnly && rbOneES.Checked;
      RaiseDataChanged();
    }

    private void comboOneTask_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void comboAgend_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    #endregion
  }
}
