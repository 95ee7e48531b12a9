/*
 * Editor control for the clear-exchange-data task. ShowTask copies the TaskBase fields into the
 * controls with change events suppressed, and UpdateTask copies them back. Str1 holds the
 * connector name from the combo box, Num1 the day count, and Num2 and Num3 the two check boxes as
 * 0 or 1. Init should come first so captions are localized, and Task must be set before ShowTask
 * or UpdateTask. Edits raise DataChanged unless events are locked or the control is read-only.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  public partial class ClearExchangeDataTaskEdit : UserControl, ITaskBaseEdit
  {
    private Quaretix.InShop.Modules.Scheduler.TaskBase _task;
    private Quaretix.InShop.Modules.Scheduler.TaskInfo _taskInfo;
    private DesignerInfrastructure _infrastructure;
    private EditorModes _EditorMode;
    private ESTaskData _esTask;
    private bool _ReadOnly = false;

    protected string _textKey = "ClearExchangeDataTaskEdit";
    protected string _defTaskIdent;
    /// <summary>
    /// Nesting counter: DataChanged is suppressed while it is above zero.
    /// </summary>
    private int _eventLock = 0;

    /// <summary>
    /// Day count shown when Num1 is not positive, and the floor kept while delete-all is checked.
    /// </summary>
    private int _minimalValueDaysToDeleted = 5;

    public ClearExchangeDataTaskEdit()
    {
      InitializeComponent();
    }

    #region private methods

    private void lockEvents()
    {
      _eventLock++;
    }

    /// <summary>
    /// Never goes below zero, so an extra unlock has no effect.
    /// </summary>
    private void unlockEvents()
    {
      if (_eventLock > 0)
        _eventLock--;
    }

    /// <summary>
    /// Looks up ScheduledTasks / ClearExchangeDataTaskEdit.&lt;key&gt;. A missing infrastructure, a
    /// missing language manager or an empty result gives the default.
    /// </summary>
    private string getText(string key, string def)
    {
      if (_infrastructure != null && _infrastructure.LanguageManager != null)
      {
        string s = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
        if (string.IsNullOrEmpty(s))
          return def;
        else
          return s;
      }
      else
      {
        return def;
      }
    }

    private void UpdateGUI()
    {
      lblTaskTitle.Text = getText("lblTaskTitle", "Smazat přenosová data");
      label1.Text = getText("captionESCombo", "Pro ekon. systém");
      label2.Text = getText("captionOnlyOlder", "Jen starší než");
      label3.Text = getText("captionInDays", "dnů");
      chbDeleteAll.Text = getText("captionDeleteAll", "Odstranit celou logovací složku");
      chbMoveAll.Text = getText("captionMoveAll", "Přesunout logovací složky plánovaných úloh");
    }

    /// <summary>
    /// Events stay locked while the controls are filled, so loading a task does not raise
    /// DataChanged.
    /// </summary>
    private void showValues()
    {
      lblTaskTitle.Visible = TitleVisible;
      lockEvents();
      try
      {
        if (_task != null)
          comboBox1.SelectedIndex = getESComboIndex(_task.Str1);
        else
          comboBox1.SelectedIndex = -1;
        comboBox1.Enabled = !ReadOnly;

        // A Num1 of zero, a negative value or int.MinValue shows 5 instead.
        if (_task != null && Task.Num1 > 0)
          numericUpDown1.Value = Task.Num1;
        else
          numericUpDown1.Value = _minimalValueDaysToDeleted;
        numericUpDown1.Enabled = !ReadOnly;

        // int.MinValue is treated as unchecked. Any other nonzero value checks the box, and a
        // checked box raises the day count to at least 5.
        if (_task != null && Task.Num2 != int.MinValue)
        {
          chbDeleteAll.Checked = Convert.ToBoolean(Task.Num2);
          if (chbDeleteAll.Checked)
          {
            TestAndSetMinimalValueDaysToDeleted();
          }
        }
        else
        {
          chbDeleteAll.Checked = false;
        }
        chbDeleteAll.Enabled = !ReadOnly;

        if (_task != null && Task.Num3 != int.MinValue)
        {
          chbMoveAll.Checked = Convert.ToBoolean(Task.Num3);
        }
        else
        {
          chbMoveAll.Checked = false;
        }
        chbMoveAll.Enabled = !ReadOnly;

      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Read-only mode leaves the task untouched. Check boxes are stored as 1 or 0.
    /// </summary>
    private void acceptValues()
    {
      if (!ReadOnly)
      {
        Task.Str1 = getESConnectorName(comboBox1.SelectedIndex);
        Task.Num1 = (int)numericUpDown1.Value;
        Task.Num2 = Convert.ToInt32(chbDeleteAll.Checked);
        Task.Num3 = Convert.ToInt32(chbMoveAll.Checked);
      }
    }

    /// <summary>
    /// ESType.All and any unknown index give an empty name, which the runner reads as every
    /// connector. The other names go through the runner's lower-case match, so "Universal" becomes
    /// the UniversalXMLConnector folder.
    /// </summary>
    private string getESConnectorName(int index)
    {
      switch (index)
      {
        case (int)ESType.All:
          return String.Empty;
        case (int)ESType.MoneyS3:
          return "MoneyS3";
        case (int)ESType.MoneyS5:
          return "MoneyS5";
        case (int)ESType.Pohoda:
          return "Pohoda";
        case (int)ESType.MoneySx:
          return "MoneySx";
        case (int)ESType.Universal:
          return "Universal";
      }
      return String.Empty;
    }

    /// <summary>
    /// Case-insensitive reverse mapping that accepts several stored spellings; unknown names fall
    /// back to All. Example: "UniversalConnector" selects Universal.
    /// </summary>
    private int getESComboIndex(string esName)
    {
      switch (esName.ToLower())
      {
        case "":
          return (int)ESType.All;
        case "money":
        case "moneys3":
        case "moneyconnector":
        case "moneys3connector":
          return (int)ESType.MoneyS3;
        case "moneys5":
        case "moneys5exchange":
        case "moneys5connector":
          return (int)ESType.MoneyS5;
        case "pohoda":
        case "pohodaconnector":
        case "pohodaexchange":
          return (int)ESType.Pohoda;
        case "moneysx":
        case "moneysxexchange":
        case "moneysxconnector":
          return (int)ESType.MoneySx;
        case "universal":
        case "universalexchange":
        case "universalconnector":
          return (int)ESType.Universal;
      }
      return (int)ESType.All;
    }

    #endregion

    #region ITaskBaseEdit Members

    public Quaretix.InShop.Modules.Scheduler.TaskBase Task
    {
      get
      {
        return _task;
      }
      set
      {
        _task = value;
      }
    }

    public Quaretix.InShop.Modules.Scheduler.TaskInfo TaskInfo
    {
      set
      {
        _taskInfo = value;
      }
    }

    public EditorModes EditorMode
    {
      set
      {
        _EditorMode = value;
      }
    }

    public bool ReadOnly
    {
      get
      {
        return _ReadOnly;
      }
      set
      {
        _ReadOnly = value;
      }
    }

    public bool TitleVisible
    {
      get;
      set;
    }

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

    /// <summary>
    /// Fires only with no event lock and an editable control, and the event runs synchronously.
    /// </summary>
    private void RaiseDataChanged()
    {
      if (_eventLock == 0 && !ReadOnly)
      {
        if(DataChanged!=null)
        {
          DataChanged(this, new EventArgs());
        }
      }
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    /// <summary>
    /// With delete-all checked, a value below 5 is set back to 5. That re-enters this handler, so
    /// DataChanged can fire twice.
    /// </summary>
    private void numericUpDown1_ValueChanged(object sender, EventArgs e)
    {
      if (chbDeleteAll.Checked)
      {
        TestAndSetMinimalValueDaysToDeleted();
      }
      RaiseDataChanged();
    }

    private void label4_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Only raises the value; a value already at 5 or more is left alone.
    /// </summary>
    private void TestAndSetMinimalValueDaysToDeleted()
    {
      if (numericUpDown1.Value < _minimalValueDaysToDeleted)
      {
        numericUpDown1.Value = _minimalValueDaysToDeleted;
      }
    }

    private void chbDeleteAll_CheckedChanged(object sender, EventArgs e)
    {
      if (chbDeleteAll.Checked)
      {
        TestAndSetMinimalValueDaysToDeleted();
      }
      RaiseDataChanged();
    }

    /// <summary>
    /// Also applies the delete-all minimum before signalling the change.
    /// </summary>
    private void chbMoveAll_CheckedChanged(object sender, EventArgs e)
    {
      if (chbDeleteAll.Checked)
      {
        TestAndSetMinimalValueDaysToDeleted();
      }
      RaiseDataChanged();
    }

    #endregion
  }
}
