/*
 * Lets the user edit a catalogue-upload task: export mode, whether files are included, and whether
 * to continue after an upload error. ShowTask copies the task's Num1, Num2 and Num3 into the
 * controls. UpdateTask writes them back unless the control is read-only. Every control change
 * raises DataChanged, but only while the event lock counter is zero.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  public partial class UpdateCatalogueTaskEdit : UserControl, ITaskBaseEdit
  {
    #region fields

    private TaskBase _task;
    private TaskInfo _taskInfo;
    private DesignerInfrastructure _infrastructure;
    private bool _ReadOnly = false;
    private EditorModes _EditorMode;
    protected string _textKey = "UpdateCatalogueTaskEdit";
    protected string _defTaskIdent;
    /// <summary>
    /// Counts lock requests; DataChanged is raised only at zero.
    /// </summary>
    private int _eventLock = 0;

    #endregion

    #region constructor
    public UpdateCatalogueTaskEdit()
    {
      InitializeComponent();
      TitleVisible = true;
      // Replaces the default text key with the runtime type name, so derived controls look up
      // texts under their own prefix.
      _textKey = this.GetType().Name;
    }

    public string DefTaskIdent
    {
      get { return _defTaskIdent; }
      set { _defTaskIdent = value; }
    }

    #endregion

    #region texts

    private void lockEvents()
    {
      _eventLock++;
    }

    private void unlockEvents()
    {
      // Never goes below zero, so an extra unlock does no harm.
      if (_eventLock > 0)
        _eventLock--;
    }

    private string getText(string key, string def)
    {
      if (_infrastructure != null && _infrastructure.LanguageManager != null)
      {
        // Looks up "ScheduledTasks" with a key such as "UpdateCatalogueTaskEdit.Title"; the
        // default is returned when the text is missing or empty, or when no language manager is
        // set.
        string txt = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
        if (string.IsNullOrEmpty(txt)) return def;
        return txt;
      }
      else
        return def;
    }
    #endregion

    #region properties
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
    #endregion

    #region interface ITaskBaseEdit Members

    public void Init(DesignerInfrastructure infrastructure)
    {
      this._infrastructure = infrastructure;
    }

    public event EventHandler DataChanged;

    public bool TitleVisible { get; set; }

    public void ShowTask()
    {
      ExchMode mode = (ExchMode)_task.Num1;
      // Any Num1 other than ExchMode.Changes selects "all".
      rbModeChanges.Checked = mode == ExchMode.Changes;
      rbModeAll.Checked = !rbModeChanges.Checked;
      // In read-only mode only the checked radio button stays enabled, so the choice remains
      // readable.
      rbModeChanges.Enabled = rbModeChanges.Checked || !_ReadOnly;
      rbModeAll.Enabled = rbModeAll.Checked || !_ReadOnly;
      chkWithFiles.Checked = _task.Num2 == 1;
      chkWithFiles.Enabled = !_ReadOnly;
      // The continue option counts as checked only when files are included and Num3 is 1.
      chbContinueOnFilesFTPError.Checked = chkWithFiles.Checked && (_task.Num3 == 1);
      chbContinueOnFilesFTPError.Enabled = chkWithFiles.Checked && !ReadOnly;
      if (TitleVisible)
      {
        // A TaskInfo label, when one is set, takes precedence over the task identifier.
        label1.Text = _task.TaskIdent;
        if (_taskInfo != null)
          label1.Text = _taskInfo.Label;
      }
      label1.Visible = TitleVisible;
    }

    public void UpdateTask()
    {
      // In read-only mode the task is left unchanged.
      if (!ReadOnly)
      {
        ExchMode mode = ExchMode.Changes;
        if (rbModeAll.Checked) mode = ExchMode.All;
        _task.Num1 = (int)mode;
        if (chkWithFiles.Checked)
          _task.Num2 = 1;
        else
          _task.Num2 = 0;
        // Num3 is stored from the checkbox state whether or not the checkbox is enabled.
        if (chbContinueOnFilesFTPError.Checked)
          _task.Num3 = 1;
        else
          _task.Num3 = 0;
      }
    }

    #endregion

    #region check items

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void RaiseDataChanged()
    {
      if (_eventLock == 0)
      {
        if (DataChanged != null)
        {
          EventArgs eArg = new EventArgs();
          DataChanged(this, eArg);
        }
      }
    }

    #endregion

    private void rbModeChanges_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void rbModeAll_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void chkWithFiles_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
      // Enables the continue option only while files are included and the control is editable.
      chbContinueOnFilesFTPError.Enabled = chkWithFiles.Checked && !ReadOnly;
    }

    private void chbContinueOnFilesFTPError_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }
  }
}
