/*
 * A Windows Forms control that edits a TaskTiming as a one-shot run, a repeat every N days, weeks,
 * months, minutes or hours, or runs on chosen weekdays. Assigning Timing copies the model into the
 * controls under an event lock. While the user edits, handlers write TimingType and PeriodUnit
 * straight into the shared _timing, and TimingPeriodChanged shows the one matching panel of five
 * that share the same spot. The remaining fields are read back from the controls only when Timing
 * is read or AcceptData is called, through acceptValues. Edits are reported through DataChanged
 * unless the lock counter is raised.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  public partial class TimerEditControl : UserControl
  {
    /// <summary>
    /// Nesting counter for lockEvents/unlockEvents; DataChanged is raised only while it is zero, so
    /// filling controls from code does not look like a user edit.
    /// </summary>
    private int _eventsLock = 0;
    /// <summary>
    /// The model being edited; the control reads and mutates this same instance rather than a copy,
    /// so callers holding it see handler changes at once.
    /// </summary>
    private TaskTiming _timing;
    private LanguageManager _LanguageManager;

    #region construction and destruction

    /// <summary>
    /// Field initializers run before this body, so wdChecks already holds a seven-slot array when
    /// it is filled here.
    /// </summary>
    public TimerEditControl()
    {
      InitializeComponent();
      // Slot i matches AbbreviatedDayNames[i] in updateGUI, where index 0 is Sunday; that is why
      // checkWD1 goes first, and the same index is passed to getDay and setDay.
      wdChecks[0] = checkWD1;
      wdChecks[1] = checkWD2;
      wdChecks[2] = checkWD3;
      wdChecks[3] = checkWD4;
      wdChecks[4] = checkWD5;
      wdChecks[5] = checkWD6;
      wdChecks[6] = checkWD7;
    }

    private CheckBox[] wdChecks = new CheckBox[7];

    #endregion

    #region public properties

    /// <summary>
    /// Only EditorModes.Edit shows the stored base time; every other mode starts from the current
    /// time.
    /// </summary>
    public EditorModes EditorMode { get; set; }

    //---------------------------------------------------------------------------
    public TaskTiming Timing
    {
      get
      {
        // Reading the property writes the current control state into _timing first, so the getter
        // has side effects on the model.
        acceptValues();
        return _timing;
      }
      set
      {
        // The value must not be null, since showValues dereferences it right away.
        _timing = value;
        showValues();
      }
    }

    #endregion

    #region events

    //---------------------------------------------------------------------------
    public event EventHandler<EventArgs> DataChanged;

    /// <summary>
    /// Raised only by timerUpdBaseTime_Tick, and unlike DataChanged it ignores _eventsLock.
    /// </summary>
    public event EventHandler<EventArgs> DataChangedWithoutLock;

    #endregion

    #region properties

    //---------------------------------------------------------------------------
    public LanguageManager LanguageManager
    {
      get
      {
        return _LanguageManager;
      }
      set
      {
        // Null is accepted; updateGUI then skips localization but still sets the weekday captions.
        _LanguageManager = value;
        UpdateGUI();
      }
    }

    #endregion

    #region public methods

    public void UpdateGUI()
    {
      updateGUI();
    }

    #endregion

    #region private methods

    /// <summary>
    /// Keeps seconds; acceptValues trims them when the value is read back.
    /// </summary>
    public void SetCurrentTime()
    {
      dtBaseTime.Value = DateTime.Now;
    }

    //---------------------------------------------------------------------------
    private void updateGUI()
    {
      // Localizing changes control texts; the lock stops those changes from raising DataChanged.
      lockEvents();
      try
      {
        if (_LanguageManager != null)
          _LanguageManager.LocalizeControl("ScheduledTasks", this);

        // Runs after localization, so the culture's weekday abbreviations replace any localized
        // text on the seven boxes.
        for (int i = 0; i < 7; i++)
          wdChecks[i].Text = System.Globalization.CultureInfo.CurrentCulture.
            DateTimeFormat.AbbreviatedDayNames[i];
      }
      finally
      {
        unlockEvents();
      }
    }

    private string getText(string key)
    {
      // Without a manager or a selected language the result is an empty string, never null.
      if ((_LanguageManager != null) && (_LanguageManager.SelectedLanguage != null))
      {
        return _LanguageManager.GetString("ScheduledTasks", "TimerEditControl." + key);
      }
      return string.Empty;
    }

    //---------------------------------------------------------------------------
    private void showValues()
    {
      lockEvents();
      try
      {
        if (EditorMode == EditorModes.Edit)
        {
          // Only values strictly between DateTime.MinValue and one minute below DateTime.MaxValue
          // are shown; anything else, including MinValue itself, shows as MinValue in the picker.
          if ((_timing.BaseDateTime.CompareTo(DateTime.MaxValue.AddMinutes(-1)) < 0) &&
            (_timing.BaseDateTime.CompareTo(DateTime.MinValue) > 0))
            dtBaseTime.Value = _timing.BaseDateTime;
          else
            dtBaseTime.Value = DateTime.MinValue;
        }
        else
          dtBaseTime.Value = withoutSeconds(DateTime.Now);

        // Any unit ordered below Minute is replaced by Day before the controls read it.
        if (_timing.PeriodUnit < PeriodUnitEnum.Minute)
          _timing.PeriodUnit = PeriodUnitEnum.Day;

        // If this changes the box, checkEnabled_CheckedChanged runs TimingEnabledChanged, which
        // already lays out the panels from _timing.
        checkTimerEnabled.Checked = _timing.Enabled;

        // Assigning these controls runs their handlers, which overwrite TimingType and PeriodUnit
        // from the UI state. Only DataChanged is suppressed. A one-shot timing leaves the combo
        // alone, as its handler would turn it into a repeating one.
        if (_timing.TimingType != TimingTypeEnum.OnceOnly)
          comboRepeatType.SelectedIndex = getComboRepeatTypeIndex(_timing);

        // Runs after the combo so that, for a repeating timing, checking the box keeps the type
        // the combo just set; checkRepeat_CheckedChanged only promotes OnceOnly.
        checkRepeat.Checked = comboRepeatType.Enabled = 
          _timing.TimingType != TimingTypeEnum.OnceOnly;
      }
      finally
      {
        unlockEvents();
      }

      // Started after the lock is released; its first tick moves a base time that is already past
      // up to now.
      timerUpdBaseTime.Enabled = true;
    }
    //---------------------------------------------------------------------------
    private void RaiseDataChanged()
    {
      // Checked here rather than by each caller, so every handler can call this freely during
      // code-driven updates.
      if (_eventsLock == 0)
      {
        if (DataChanged != null)
          DataChanged(this, new EventArgs());
      }
    }
    //---------------------------------------------------------------------------
    private void TimingPeriodChanged()
    {
      // All five panels overlap near the same position, so all are hidden before at most one is
      // shown again.
      panelDay.Visible = false;
      panelWeek.Visible = false;
      panelMinutesHours.Visible = false;
      panelMonth.Visible = false;
      panelInDays.Visible = false;

      // The combo is usable only for repeating timings while the timer box is checked.
      comboRepeatType.Enabled = _timing.TimingType != TimingTypeEnum.OnceOnly && checkTimerEnabled.Checked;
      // If the index differs, its handler runs again and calls this method again; the index comes
      // from _timing and maps back to the same type and unit, so the nesting stops after one
      // level. For example, Repeat with Hour gives index 3, and that handler keeps Hour.
      if (comboRepeatType.Enabled)
        comboRepeatType.SelectedIndex = getComboRepeatTypeIndex(_timing);

      switch (_timing.TimingType)
      {
        case TimingTypeEnum.OnceOnly:
          checkRepeat.Checked = false;
          break;
        case TimingTypeEnum.OnceInDays:
          checkRepeat.Checked = true;
          showInDays();
          break;
        case TimingTypeEnum.Repeat:
          switch (_timing.PeriodUnit)
          {
            case PeriodUnitEnum.Hour:
            case PeriodUnitEnum.Minute:
              showMinutesHours();
              break;
            case PeriodUnitEnum.Day:
              showDays();
              break;
            case PeriodUnitEnum.Week:
              showWeek();
              break;
            case PeriodUnitEnum.Month:
              showMonth();
              break;
            // Units not listed here fall back to the minutes/hours panel.
            default:
              showMinutesHours();
              break;
          }
          break;
      }
      // Suppressed while showValues holds the lock.
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------------
    private int getComboRepeatTypeIndex(TaskTiming timing)
    {
      // Indexes follow the combo item order: 0 Daily, 1 Weekly, 2 Monthly, 3 AfterMinutesHours, 4
      // InDaysOfWeek.
      if (timing.TimingType == TimingTypeEnum.OnceInDays)
        return 4;
      if (timing.TimingType == TimingTypeEnum.Repeat)
      {
        if (timing.PeriodUnit == PeriodUnitEnum.Day)
          return 0;
        else
          if (timing.PeriodUnit == PeriodUnitEnum.Month)
            return 2;
          else
            if (timing.PeriodUnit == PeriodUnitEnum.Week)
              return 1;
            else
              if ((timing.PeriodUnit == PeriodUnitEnum.Minute) || (timing.PeriodUnit == PeriodUnitEnum.Hour))
                return 3;
      }
      // OnceOnly and any unmatched unit land on index 0, the Daily item.
      return 0;
    }

    private DateTime withoutSeconds(DateTime origin)
    {
      // Drops seconds and all smaller parts: 14:37:52.5 becomes 14:37:00 on the same date.
      return origin.Date.AddHours(origin.Hour).AddMinutes(origin.Minute);
    }

    //---------------------------------------------------------------------------
    private void acceptValues()
    {
      _timing.Enabled = checkTimerEnabled.Checked;
      _timing.BaseDateTime = withoutSeconds(dtBaseTime.Value);
      // An unchecked repeat box only sets the type; period, unit and weekday data already in
      // _timing stay as they are.
      if (!checkRepeat.Checked)
      {
        _timing.TimingType = TimingTypeEnum.OnceOnly;
      }
      else
      {
        // With no combo selection (index -1) no case matches and TimingType keeps its earlier
        // value.
        switch (comboRepeatType.SelectedIndex)
        {
          case 0:
            _timing.TimingType = TimingTypeEnum.Repeat;
            acceptDays();
            break;
          case 1:
            _timing.TimingType = TimingTypeEnum.Repeat;
            acceptWeek();
            break;
          case 2:
            _timing.TimingType = TimingTypeEnum.Repeat;
            acceptMonth();
            break;
          case 3:
            _timing.TimingType = TimingTypeEnum.Repeat;
            acceptMinutesHours();
            break;
          case 4:
            _timing.TimingType = TimingTypeEnum.OnceInDays;
            acceptInDays();
            break;
        }
      }
    }

    #region week

    //---------------------------------------------------------------------------
    private void showWeek()
    {
      panelWeek.Visible = true;
      // A period of 0, 1 or below means every week; the spinner keeps its own value and is
      // disabled.
      if (_timing.Period <= 1)
      {
        rbWeekly1.Checked = true;
        numUpDownWeek.Enabled = false;
      }
      else
      {
        rbWeekly2.Checked = true;
        numUpDownWeek.Enabled = true;
        // The designer sets the spinner's Minimum to 2, which the else branch guarantees.
        numUpDownWeek.Value = _timing.Period;
      }
    }
    //---------------------------------------------------------------------------
    private void acceptWeek()
    {
      if (rbWeekly1.Checked)
        _timing.Period = 1;
      else
      {
        _timing.Period = (int)numUpDownWeek.Value;
      }
      // The unit is fixed here because the combo handler is not the only path into this method.
      _timing.PeriodUnit = PeriodUnitEnum.Week;
      _timing.TimingType = TimingTypeEnum.Repeat;
    }
    #endregion

    #region in days

    //---------------------------------------------------------------------------
    private void showInDays()
    {
      panelInDays.Visible = true;

      // Slot i uses the same weekday index as updateGUI, so index 0 is the Sunday box.
      for (int i = 0; i < 7; i++)
        wdChecks[i].Checked = _timing.getDay(i);
    }
    //---------------------------------------------------------------------------
    private void acceptInDays()
    {
      for (int i = 0; i < 7; i++)
        _timing.setDay(i, wdChecks[i].Checked);
    }

    #endregion

    #region minutes and hours

    //---------------------------------------------------------------------------
    private void showMinutesHours()
    {
      panelMinutesHours.Visible = true;

      // Any unit other than Minute selects the second item, hours.
      if (_timing.PeriodUnit == PeriodUnitEnum.Minute)
        comboPeriodUnit1.SelectedIndex = 0;
      else
        comboPeriodUnit1.SelectedIndex = 1;

      // A period of zero or below is written back to the model as 1 before it is shown.
      if (_timing.Period <= 0)
        _timing.Period = 1;
      numMinutesHoursCount.Value = _timing.Period;

      // The except box is checked only when the restriction exists and reports IsSet; the from/to
      // values are copied whenever the restriction object exists.
      checkExceptPeriod.Checked = _timing.RestrictedTime != null && _timing.RestrictedTime.IsSet;
      if (_timing.RestrictedTime != null)
      {
        dtExceptFrom.Value = _timing.RestrictedFrom;
        dtExceptTo.Value = _timing.RestrictedTo;
      }
    }
    //---------------------------------------------------------------------------
    private void acceptMinutesHours()
    {
      if (comboPeriodUnit1.SelectedIndex == 0)
        _timing.PeriodUnit = PeriodUnitEnum.Minute;
      else
        _timing.PeriodUnit = PeriodUnitEnum.Hour;

      _timing.Period = (int)numMinutesHoursCount.Value;

      if (checkExceptPeriod.Checked)
      {
        _timing.RestrictedFrom = dtExceptFrom.Value;
        _timing.RestrictedTo = dtExceptTo.Value;
      }
      else
      {
        // Without the except box both ends get the database null date rather than C# null.
        _timing.RestrictedFrom = DBEngine.DATETIME_NULL_VALUE;
        _timing.RestrictedTo = DBEngine.DATETIME_NULL_VALUE;
      }
    }

    #endregion

    #region day

    //---------------------------------------------------------------------------
    private void showDays()
    {
      panelDay.Visible = true;
      // Same rule as showWeek: 1 or less means daily, more selects Každý with the count, and the
      // spinner's Minimum is 2.
      if (_timing.Period <= 1)
      {
        rbDaily1.Checked = true;
        numUpDownDay.Enabled = false;
      }
      else
      {
        rbDaily2.Checked = true;
        numUpDownDay.Enabled = true;
        numUpDownDay.Value = _timing.Period;
      }
    }
    //---------------------------------------------------------------------------
    private void acceptDays()
    {
      if (rbDaily1.Checked)
        _timing.Period = 1;
      else
        _timing.Period = (int)numUpDownDay.Value;

      _timing.PeriodUnit = PeriodUnitEnum.Day;
    }

    #endregion

    #region month

    //---------------------------------------------------------------------------
    private void showMonth()
    {
      panelMonth.Visible = true;
      if (_timing.Period <= 1)
      {
        rbMonthly1.Checked = true;
        numUpDownMonth.Enabled = false;
      }
      else
      {
        rbMonthly2.Checked = true;
        numUpDownMonth.Enabled = true;
        numUpDownMonth.Value = _timing.Period;
      }
      // Taken from the picker, not _timing; showValues fills the picker before the combo triggers
      // this, so a base time on the 15th shows 15.
      lblDayInMonthValue.Text = dtBaseTime.Value.Day.ToString() + ".";
    }

    //---------------------------------------------------------------------------
    private void acceptMonth()
    {
      // As with days and weeks, the first radio button stands for a period of 1.
      if (rbMonthly1.Checked)
        _timing.Period = 1;
      else
      {
        _timing.Period = (int)numUpDownMonth.Value;
      }
      _timing.PeriodUnit = PeriodUnitEnum.Month;
    }

    #endregion

    //---------------------------------------------------------------------------
    private void lockEvents()
    {
      _eventsLock++;
    }
    //---------------------------------------------------------------------------
    private void unlockEvents()
    {
      // Never drops below zero, so an extra unlock cannot leave the counter negative.
      if (_eventsLock > 0)
        _eventsLock--;
    }

    //---------------------------------------------------------------------------
    private TimingTypeEnum acceptTimingType(int comboIndex)
    {
      switch (comboIndex)
      {
        case 0:
        case 1:
        case 2:
        case 3:
          return TimingTypeEnum.Repeat;
        case 4:
          return TimingTypeEnum.OnceInDays;
        default:
          // Reached for -1, the value of an empty combo selection.
          return TimingTypeEnum.OnceOnly;
      }
    }
    //---------------------------------------------------------------------------
    private PeriodUnitEnum getDayMonthPeriodUnit(int comboIndex)
    {
      switch (comboIndex)
      {
        case 0:
          return PeriodUnitEnum.Day;
        case 1:
          return PeriodUnitEnum.Week;
        case 2:
          return PeriodUnitEnum.Month;
        case 3:
          // One combo item covers both minutes and hours; the current unit is kept when it is
          // Hour, otherwise Minute is assumed, and comboPeriodUnit1 chooses the actual unit on
          // accept.
          return _timing.PeriodUnit == PeriodUnitEnum.Hour ? PeriodUnitEnum.Hour : PeriodUnitEnum.Minute;
        default:
          return PeriodUnitEnum.Day;
      }
    }

    //---------------------------------------------------------------------------
    private void TimingEnabledChanged()
    {
      // Repeat settings can be changed only while the timer itself is enabled.
      checkRepeat.Enabled = checkTimerEnabled.Checked;
      // Re-syncs the box from the model; if this changes it, checkRepeat_CheckedChanged lays out
      // the panels once before the call below does it again.
      checkRepeat.Checked = (_timing.TimingType != TimingTypeEnum.OnceOnly);
      TimingPeriodChanged();
    }

    //---------------------------------------------------------------------------
    private void comboRepeatType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only Repeat changes the unit; choosing index 4 keeps whatever unit the model had.
      _timing.TimingType = acceptTimingType(comboRepeatType.SelectedIndex);
      if (_timing.TimingType == TimingTypeEnum.Repeat)
      {
        _timing.PeriodUnit = getDayMonthPeriodUnit(comboRepeatType.SelectedIndex);
      }
      TimingPeriodChanged();
    }
    //---------------------------------------------------------------------------
    private void checkRepeat_CheckedChanged(object sender, EventArgs e)
    {
      if (checkRepeat.Checked)
      {
        // A type that already repeats, such as OnceInDays, is kept when the box is checked.
        if (_timing.TimingType == TimingTypeEnum.OnceOnly)
          _timing.TimingType = TimingTypeEnum.Repeat;
      }
      else
        _timing.TimingType = TimingTypeEnum.OnceOnly;
      TimingPeriodChanged();
    }
    //---------------------------------------------------------------------------
    private void comboPeriodUnit1_SelectedIndexChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------------
    private void checkExceptPeriod_CheckedChanged(object sender, EventArgs e)
    {
      dtExceptFrom.Enabled = checkExceptPeriod.Checked;
      dtExceptTo.Enabled = checkExceptPeriod.Checked;
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------------
    private void rbDaily1_CheckedChanged(object sender, EventArgs e)
    {
      // The two daily radio buttons share panelDay, so this handler fires when rbDaily1 gains or
      // loses the check, and the spinner follows rbDaily2.
      numUpDownDay.Enabled = rbDaily2.Checked;
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------------
    private void rbDaily2_CheckedChanged(object sender, EventArgs e)
    {
    }
    //---------------------------------------------------------------------------
    private void rbWeekly2_CheckedChanged(object sender, EventArgs e)
    {
      numUpDownWeek.Enabled = rbWeekly2.Checked;
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------------
    private void rbWeekly1_CheckedChanged(object sender, EventArgs e)
    {
    }
    //---------------------------------------------------------------------------
    private void rbMonthly2_CheckedChanged(object sender, EventArgs e)
    {
      // The spinner is active only for the every-N-months choice; the count is read on accept.
      numUpDownMonth.Enabled = rbMonthly2.Checked;
      RaiseDataChanged();
    }
    //---------------------------------------------------------------------
    private void rbMonthly1_CheckedChanged(object sender, EventArgs e)
    {

    }
    //---------------------------------------------------------------------------
    private void checkEnabled_CheckedChanged(object sender, EventArgs e)
    {
      TimingEnabledChanged();
    }
    //---------------------------------------------------------------------------
    private void numUpDownWeek_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    /// <summary>
    /// All seven weekday boxes use this one handler; their states are read only on accept.
    /// </summary>
    private void checkWD7_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void numMinutesHoursCount_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void comboPeriodUnit1_SelectedIndexChanged_1(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void checkExceptPeriod_CheckedChanged_1(object sender, EventArgs e)
    {
      dtExceptFrom.Enabled = checkExceptPeriod.Checked;
      dtExceptTo.Enabled = checkExceptPeriod.Checked;
      RaiseDataChanged();
    }

    private void dtExceptFrom_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void dtExceptTo_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void numUpDownDay_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void numUpDownMonth_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    #endregion

    #region functions

    /// <summary>
    /// Writes the controls into the same _timing instance without returning it.
    /// </summary>
    internal void AcceptData()
    {
      acceptValues();
    }

    #endregion

    private void dtBaseTime_ValueChanged(object sender, EventArgs e)
    {
      RaiseDataChanged();
    }

    private void timerUpdBaseTime_Tick(object sender, EventArgs e)
    {
      // Turned off first, so each showValues call yields at most one adjustment.
      timerUpdBaseTime.Enabled = false;
      if ((dtBaseTime.Value < DateTime.Now))
      {
        // Model and picker are both set to the current minute, so a base time in the past moves
        // forward; one still in the future is left unchanged.
        _timing.BaseDateTime = dtBaseTime.Value = withoutSeconds(DateTime.Now);
        // Raises DataChanged, which is subject to the lock; the event below is raised regardless
        // of it.
        dtBaseTime_ValueChanged(this, new EventArgs());
        if (DataChangedWithoutLock != null)
          DataChangedWithoutLock(this, new EventArgs());
      }
    }
  }
}
