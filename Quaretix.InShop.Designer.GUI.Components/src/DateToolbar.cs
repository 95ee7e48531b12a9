/*
 * Lets the user pick a reporting period (a whole year, month, week, day, custom range or a preset
 * such as today or the last N days) and switch a date filter on or off, raising DateChanged when
 * either changes. All state flows through the Period property: its setter stores the value,
 * updateToolbarByPeriod redraws the year, month and week buttons, the date pickers and the preset
 * menu, and dateChanged then raises the event. UI handlers build a new Period from the buttons or
 * pickers, assign it, and call userChangedPeriod, which marks the change as the user's and may
 * switch the filter on. The eventLock counter holds back DateChanged and picker feedback while the
 * code itself rewrites controls. Menu item Tags carry the data: month and week numbers on the
 * split button items, and Period objects on the preset items.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components.Properties;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public partial class DateToolbar : UserControl
    {
        /// <summary>
        /// The period the toolbar shows and reports. It is null only until the constructor's first
        /// assignment, and updateToolbarByPeriod replaces a null value with the current year before
        /// drawing.
        /// </summary>
        private Period _period;
        /// <summary>
        /// Localizer for texts and format templates; while it is null, getText returns each lookup
        /// key unchanged.
        /// </summary>
        private LanguageManager langManager;
        /// <summary>
        /// Day mode shows dtPicker1 alone and Custom mode shows both pickers.
        /// setPeriodSelectionType creates each picker and its ToolStripControlHost on first need,
        /// so both may be null until then, and code touching them must check for null or run after
        /// that switch.
        /// </summary>
        private NullableDateTimePicker dtPicker1;
        private ToolStripControlHost dtPickerHolder1;
        private NullableDateTimePicker dtPicker2;
        private ToolStripControlHost dtPickerHolder2;
        /// <summary>
        /// Decides which controls are shown: the month button, the week button, one picker or two.
        /// It starts as YearMonth to match the designer layout, where the week button is hidden and
        /// the month button visible.
        /// </summary>
        private PeriodSelectionTypeEnum _periodSelectionType = PeriodSelectionTypeEnum.YearMonth;
        /// <summary>
        /// A nesting counter rather than a flag: setShorthandPeriod locks, and the redraw it
        /// triggers locks again, so events resume only after every lock has been released.
        /// </summary>
        private int eventLock = 0;
        /// <summary>
        /// Year the week menu was last built for. createWeekMenuItems records it only when a
        /// LanguageManager is set, and the week part of the redraw rebuilds the menu whenever the
        /// selected year differs from it.
        /// </summary>
        private int _weeksForYear = 0;
        /// <summary>
        /// Set by user actions; nothing in this class sets it back to false. WasUserChange combines
        /// it with _userChangeInPast, which only the caller sets.
        /// </summary>
        private bool _userChange = false;
        private bool _userChangeInPast = false;
        /// <summary>
        /// Preset matching the current period. showShorthandPeriodInMenu recomputes it after every
        /// redraw and sets it to None when no preset matches.
        /// </summary>
        private ShorthandPeriodEnum _shorthandPeriod = ShorthandPeriodEnum.None;

        /// <summary>
        /// Order matters here: the year items must exist before the first Period assignment because
        /// the redraw looks up and checks the year item, and the preset Tags must be set before it
        /// so showShorthandPeriodInMenu can match them.
        /// </summary>
        public DateToolbar()
        {
            this.InitializeComponent();
            this.createDefaultYearItems();

            // Both defaults are in place before the first period is set; with AutoActivateOnChange
            // on, any later user change switches the filter on.
            AutoActivateOnChange = true;
            ActiveFilterColor = Color.Red;
            // Each preset item carries its Period, computed once from today's date when the
            // control is built; showShorthandPeriodInMenu checks the item whose Tag equals the
            // current period. The last-N-days Tags use the same three-argument construction as
            // getLastDaysPeriod, so Equals can match them.
            tsItemPeriodToday.Tag = new Period(DateTime.Today, PeriodTypeEnum.Day);
            tsItemPeriodYesterday.Tag = new Period(DateTime.Today.AddDays(-1), PeriodTypeEnum.Day);
            tsItemPeriodThisWeek.Tag = new Period(DateTime.Today.Year, Period.GetWeekNumber(DateTime.Today), PeriodTypeEnum.Week);
            DateTime lastWeek = DateTime.Today.AddDays(-7);
            tsItemPeriodLastWeek.Tag = new Period(lastWeek.Year, Period.GetWeekNumber(lastWeek), PeriodTypeEnum.Week);
            tsItemPeriodThisMonth.Tag = new Period(DateTime.Today.Year, DateTime.Today.Month);
            DateTime lastMonth = DateTime.Today.AddMonths(-1);
            tsItemPeriodLastMonth.Tag = new Period(lastMonth.Year, lastMonth.Month);
            tsItemPeriodLast90Days.Tag = new Period(DateTime.Today.AddDays(-90), DateTime.Today, true);
            tsItemPeriodLast30Days.Tag = new Period(DateTime.Today.AddDays(-30), DateTime.Today, true);
            tsItemPeriodLast10Days.Tag = new Period(DateTime.Today.AddDays(-10), DateTime.Today, true);
            tsItemPeriodLast3Days.Tag = new Period(DateTime.Today.AddDays(-3), DateTime.Today, true);
            tsItemPeriodLast7Days.Tag = new Period(DateTime.Today.AddDays(-7), DateTime.Today, true);
            // _period is still null, so the setter always runs and draws the toolbar; DateChanged
            // has no subscribers yet, so nobody is notified.
            Period = Period.getCurrentPeriod(PeriodTypeEnum.Year);
        }

        #region Events
        /// <summary>
        /// Raised by dateChanged after the Period setter accepts a new value or the filter button's
        /// checked state changes, but not while eventLock is above zero. A user change that also
        /// auto-activates the filter raises it twice: once for the period and once for the filter.
        /// </summary>
        public event EventHandler DateChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning a non-null manager localizes the control, appends the culture's month names to
        /// the month menu, rebuilds the week menu for the current period, puts the week label back
        /// on the button in week periods and re-marks the matching preset.
        /// </summary>
        public LanguageManager LanguageManager
        {
            get { return langManager; }
            set
            {
                langManager = value;
                if (langManager != null)
                {
                    langManager.LocalizeControl(this);
                    createMonthMenuItems();
                    createWeekMenuItems(_period);
                    if (_period.PeriodType == PeriodTypeEnum.Week) showWeekPeriodOnButton();
                    showShorthandPeriodInMenu();
                }
            }
        }
        /// <summary>
        /// Runs the full mode switch only when the value differs; assigning the current mode does
        /// nothing.
        /// </summary>
        public PeriodSelectionTypeEnum PeriodSelectionType
        {
            get { return _periodSelectionType; }
            set
            {
                if (value != _periodSelectionType) setPeriodSelectionType(value);
            }
        }
        /// <summary>
        /// The setter applies the preset through setShorthandPeriod every time, even when it equals
        /// the current one.
        /// </summary>
        public ShorthandPeriodEnum ShorthandPeriod
        {
            get { return _shorthandPeriod; }
            set { setShorthandPeriod(value); }
        }

        /// <summary>
        /// The setter ignores a value equal to the current period, so reassigning it neither
        /// redraws nor raises DateChanged. On a change it stores the value, redraws through
        /// updateToolbarByPeriod and then raises DateChanged; the redraw may itself change
        /// PeriodSelectionType to suit the period's type.
        /// </summary>
        public Period Period
        {
            get { return _period; }
            set
            {
                if ((_period == null) || !_period.Equals(value))
                {
                    _period = value;
                    updateToolbarByPeriod();
                    dateChanged();
                }
            }
        }

        /// <summary>
        /// True if the user changed anything during the control's life or the caller marked a
        /// change through the setter; the setter cannot clear the internal flag.
        /// </summary>
        public bool WasUserChange
        {
            get { return _userChange || _userChangeInPast; }
            set { _userChangeInPast = value; }
        }

        /// <summary>
        /// When true, userChangedPeriod checks the filter button on any user change.
        /// </summary>
        public bool AutoActivateOnChange { get; set; }
        /// <summary>
        /// Colour of the period label and the selected-period label while the filter is on.
        /// </summary>
        public Color ActiveFilterColor { get; set; }

        /// <summary>
        /// Setting it changes the button's Checked, which runs tsFilterActive_CheckedChanged and so
        /// restyles the button and raises DateChanged.
        /// </summary>
        public bool IsFilterActive
        {
            get { return getIsFilterActive(); }
            set { tsFilterActive.Checked = value; }
        }
        #endregion
        #region Public functions

        /// <summary>
        /// Accepts either a range, split at the first ',' or '-' with each half read by
        /// DateTime.Parse (which throws on text it cannot read), or a keyword compared
        /// case-insensitively; unknown keywords leave the period as it is. A date that itself
        /// contains '-' would be cut inside that date, so ranges need dates written without it.
        /// Neither path calls userChangedPeriod, so the filter is not auto-activated and
        /// WasUserChange is not set.
        /// </summary>
        public void SetFilterFromString(string dateFilter)
        {
            int p = dateFilter.IndexOfAny(new char[] { ',', '-' });
            if (p > -1)
            {
                string from = dateFilter.Substring(0, p);
                string to = dateFilter.Substring(p + 1);
                DateTime dFrom = DateTime.Parse(from);
                DateTime dTo = DateTime.Parse(to);
                try
                {
                    // The range goes through the same three-argument constructor as the
                    // last-N-days presets and the custom pickers.
                    Period = new Period(dFrom, dTo, true);
                }
                finally { }
            }
            else
            {
                // This keyword set has last10days, last30days and lastyear but no last90days or
                // last3months, unlike ParsePeriod's set.
                switch (dateFilter.ToLower())
                {
                    case "today":
                        setShorthandPeriod(ShorthandPeriodEnum.Today);
                        break;
                    case "yesterday":
                        setShorthandPeriod(ShorthandPeriodEnum.Yesterday);
                        break;
                    case "lastweek":
                        setShorthandPeriod(ShorthandPeriodEnum.LastWeek);
                        break;
                    case "thisweek":
                        setShorthandPeriod(ShorthandPeriodEnum.ThisWeek);
                        break;
                    case "thismonth":
                        setShorthandPeriod(ShorthandPeriodEnum.ThisMonth);
                        break;
                    case "lastmonth":
                        setShorthandPeriod(ShorthandPeriodEnum.LastMonth);
                        break;
                    case "last10days":
                        setShorthandPeriod(ShorthandPeriodEnum.Last10Days);
                        break;
                    case "last30days":
                        setShorthandPeriod(ShorthandPeriodEnum.Last30Days);
                        break;
                    case "last3days":
                        setShorthandPeriod(ShorthandPeriodEnum.Last3Days);
                        break;
                    case "last7days":
                        setShorthandPeriod(ShorthandPeriodEnum.Last7Days);
                        break;
                    case "thisyear":
                        setShorthandPeriod(ShorthandPeriodEnum.ThisYear);
                        break;
                    case "lastyear":
                        setShorthandPeriod(ShorthandPeriodEnum.LastYear);
                        break;
                }
            }
        }

        #endregion
        #region Private functions
        private bool getIsFilterActive()
        {
            return tsFilterActive.Checked;
        }
        /// <summary>
        /// Getter: true when the current period is a whole year. Setter: ignored in Day mode; true
        /// converts the current period to a Year period, false converts it to the type
        /// getDefaultPeriodType gives for the mode, except in Custom mode, where false leaves the
        /// period as it is.
        /// </summary>
        private bool IsAllYear
        {
            get { return _period.PeriodType == PeriodTypeEnum.Year; }
            set
            {
                if (PeriodSelectionType != PeriodSelectionTypeEnum.Day)
                {
                    if (value)
                        Period = new Period(_period, PeriodTypeEnum.Year);
                    else
                    {
                        PeriodTypeEnum pt = getDefaultPeriodType(PeriodSelectionType);
                        if (PeriodSelectionType != PeriodSelectionTypeEnum.Custom) Period = new Period(_period, pt);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a mode to the period type its navigation steps through: Day and Week to themselves,
        /// YearMonth and Custom to Month. tsBtnLastMonth_Click and IsAllYear use it when leaving a
        /// whole-year period.
        /// </summary>
        private PeriodTypeEnum getDefaultPeriodType(PeriodSelectionTypeEnum selection)
        {
            switch (selection)
            {
                case PeriodSelectionTypeEnum.Day:
                    return PeriodTypeEnum.Day;
                case PeriodSelectionTypeEnum.Week:
                    return PeriodTypeEnum.Week;
                default:
                    return PeriodTypeEnum.Month;
            }
        }
        /// <summary>
        /// Hides and unchecks every mode-specific control, then shows and checks only those of the
        /// new mode, and finally converts the current period to the mode's type and assigns it,
        /// which redraws the toolbar. Custom mode skips that assignment, so the existing range
        /// stays as it is and is edited through the two pickers.
        /// </summary>
        private void setPeriodSelectionType(PeriodSelectionTypeEnum value)
        {
            bool isUpdatePeriodOnSwitch = true;
            PeriodSelectionTypeEnum _old = _periodSelectionType;
            _periodSelectionType = value;

            tsBtnWeek.Visible = false;
            tsBtnMonth.Visible = false;
            // The period button shows the localized template filled with the localized mode name.
            tsBtnPeriod.Text = string.Format(getText("tsBtnPeriod"), getText("SelectionTypeName." + value.ToString()));
            if (dtPickerHolder1 != null) dtPickerHolder1.Visible = false;
            if (dtPickerHolder2 != null) dtPickerHolder2.Visible = false;
            // Month is the fallback type; the Week, Day and Custom cases replace it.
            PeriodTypeEnum pt = PeriodTypeEnum.Month;
            tsItemPeriodYearMonths.Checked = false;
            tsItemPeriodWeeks.Checked = false;
            tsItemPeriodDays.Checked = false;
            Period tmp = null;
            switch (value)
            {
                case PeriodSelectionTypeEnum.YearMonth:
                    tsBtnMonth.Visible = true;
                    tsItemPeriodYearMonths.Checked = true;
                    break;
                case PeriodSelectionTypeEnum.Week:
                    tsBtnWeek.Visible = true;
                    pt = PeriodTypeEnum.Week;
                    tsItemPeriodWeeks.Checked = true;
                    // Entering week mode rebuilds the week menu from the current period converted
                    // to a week, and keeps that converted period in tmp so the lines below assign
                    // it instead of building another.
                    if ((_old != value) && (value == PeriodSelectionTypeEnum.Week))
                    {
                        tmp = new Period(_period, pt);
                        createWeekMenuItems(tmp);
                    }
                    break;
                case PeriodSelectionTypeEnum.Day:
                    tsItemPeriodDays.Checked = true;
                    // The picker and its host are created on first entry into Day or Custom mode
                    // and kept afterwards; later switches only change Visible. Index 12 in the
                    // designer's item order puts the picker after tsBtnPrevMonth and the hidden
                    // tsBtnWeek, just before tsBtnMonth, and dtPicker2 inserted at 13 lands right
                    // after it.
                    if (dtPicker1 == null)
                    {
                        dtPicker1 = new NullableDateTimePicker();
                        dtPicker1.NullValue = "";
                        dtPickerHolder1 = new ToolStripControlHost(dtPicker1);
                        tsSelectPeriod.Items.Insert(12, dtPickerHolder1);
                        dtPicker1.ValueChanged += new EventHandler(dtPicker_ValueChanged);
                    }
                    dtPickerHolder1.Visible = true;
                    pt = PeriodTypeEnum.Day;
                    break;
                case PeriodSelectionTypeEnum.Custom:
                    tsItemPeriodDays.Checked = true;
                    // Custom mode needs both pickers; dtPicker1 may already exist from an earlier
                    // Day switch, so each is created only if still null.
                    if (dtPicker1 == null)
                    {
                        dtPicker1 = new NullableDateTimePicker();
                        dtPicker1.NullValue = "";
                        dtPickerHolder1 = new ToolStripControlHost(dtPicker1);
                        tsSelectPeriod.Items.Insert(12, dtPickerHolder1);
                        dtPicker1.ValueChanged += new EventHandler(dtPicker_ValueChanged);
                    }
                    if (dtPicker2 == null)
                    {
                        dtPicker2 = new NullableDateTimePicker();
                        dtPicker2.NullValue = "";
                        dtPickerHolder2 = new ToolStripControlHost(dtPicker2);
                        tsSelectPeriod.Items.Insert(13, dtPickerHolder2);
                        dtPicker2.ValueChanged += new EventHandler(dtPicker_ValueChanged);
                    }
                    dtPickerHolder1.Visible = true;
                    dtPickerHolder2.Visible = true;
                    pt = PeriodTypeEnum.Day;
                    // The current range is not reassigned, so entering Custom mode by itself
                    // neither redraws the toolbar nor raises DateChanged.
                    isUpdatePeriodOnSwitch = false;
                    break;
            }
            // For every case except a week switch, which already filled tmp, the current period is
            // converted to the mode's type; when no period exists yet in YearMonth mode, the
            // current year is used instead.
            if (tmp == null)
            {
                if ((_period == null) && (PeriodSelectionType == PeriodSelectionTypeEnum.YearMonth))
                        tmp = Period.getCurrentPeriod(PeriodTypeEnum.Year);
                else tmp = new Period(_period, pt);
            }
            if (isUpdatePeriodOnSwitch) Period = tmp;
        }
        /// <summary>
        /// The redraw assigns picker values under lockEvents, so those assignments are ignored here
        /// and only an edit made while unlocked builds a new period. In Day mode the period is the
        /// picked day; in Custom mode it runs from the first to the second picker. The change is
        /// then counted as the user's.
        /// </summary>
        private void dtPicker_ValueChanged(object sender, EventArgs e)
        {
            if (eventLock == 0)
            {
                if (PeriodSelectionType == PeriodSelectionTypeEnum.Day)
                {
                    Period = new Period(dtPicker1.Value, PeriodTypeEnum.Day);
                }
                if (PeriodSelectionType == PeriodSelectionTypeEnum.Custom)
                {
                    Period = new Period(dtPicker1.Value, dtPicker2.Value, true);
                }
                userChangedPeriod();
            }
        }
        /// <summary>
        /// A surplus unlockEvents leaves the counter at zero instead of making it negative, so the
        /// next lockEvents still holds events back.
        /// </summary>
        private void lockEvents() { eventLock++; }
        private void unlockEvents() { if (eventLock > 0) eventLock--; }
        /// <summary>
        /// Redraws everything from _period: the year, month, week and picker controls, the
        /// selected-period label, the mode check marks and the preset check mark.
        /// showShorthandPeriodInMenu runs last so that a matching preset's name replaces the mode
        /// name showPeriodTypeInMenu has just put on tsBtnPeriod. Every mode currently goes through
        /// the same redraw routine.
        /// </summary>
        private void updateToolbarByPeriod()
        {
            if (_period == null)
                _period = Period.getCurrentPeriod(PeriodTypeEnum.Year);
            switch (_periodSelectionType)
            {
                case PeriodSelectionTypeEnum.YearMonth:
                    updateYearMonthToolbarByPeriod();
                    break;
                case PeriodSelectionTypeEnum.Week:
                    updateYearMonthToolbarByPeriod();
                    break;
                case PeriodSelectionTypeEnum.Day:
                    updateYearMonthToolbarByPeriod();
                    break;
                default:
                    updateYearMonthToolbarByPeriod();
                    break;
            }
            lblSelectedPeriod.Text = _period.ToString();
            showPeriodTypeInMenu();
            bool isInShortuct = showShorthandPeriodInMenu();
        }
        /// <summary>
        /// Falls back to the key itself when no LanguageManager is set, so the format templates
        /// built from it then show the key text.
        /// </summary>
        private string getText(string key)
        {
            if (LanguageManager != null)
            {
                return LanguageManager.GetString(this, key);
            }
            else return key;
        }
        /// <summary>
        /// Runs under lockEvents so the picker and menu changes it makes neither raise DateChanged
        /// nor come back through dtPicker_ValueChanged; the finally block releases the lock even if
        /// a step throws. The period-type blocks below may change PeriodSelectionType, which
        /// re-enters setPeriodSelectionType and possibly the Period setter and this method, all
        /// while the lock is still held.
        /// </summary>
        private void updateYearMonthToolbarByPeriod()
        {
            lockEvents();
            try
            {
                // The selected year is whatever tsBtnYear.Text holds; addNewYear is true when the
                // period starts in another year, meaning the year button has to move.
                int selectedYear = getSelectedYear();
                bool addNewYear = (selectedYear != _period.from.Year);
                // A week crossing the new year keeps the selected year: for a week from late
                // December to early January with the later year selected, the period contains that
                // year's January 1, so the year button stays put although from lies in the earlier
                // year.
                if (addNewYear && (_period.PeriodType == PeriodTypeEnum.Week))
                {
                    if (_period.Contains(new DateTime(selectedYear, 1, 1)))
                    {
                        addNewYear = false;
                    }
                }

                ToolStripMenuItem foundYearMenuItem = findYearMenuItem(selectedYear);
                if (foundYearMenuItem != null) foundYearMenuItem.Checked = true;

                // Outside the current year, month and week items take their button's colour; in
                // the current year, only the item for today's month or week is turned blue. Items
                // without a Tag, such as the whole-year entries, are skipped by the Tag checks.
                if (_period.from.Year != DateTime.Today.Year)
                {
                    foreach (ToolStripItem item in tsBtnMonth.DropDownItems)
                    {
                        item.ForeColor = tsBtnMonth.ForeColor;
                    }
                    foreach (ToolStripItem item in tsBtnWeek.DropDownItems)
                    {
                        item.ForeColor = tsBtnWeek.ForeColor;
                    }
                }
                else
                {
                    foreach (ToolStripItem item in tsBtnMonth.DropDownItems)
                    {
                        if ((item.Tag != null) && ((int)item.Tag == DateTime.Today.Month))
                        {
                            item.ForeColor = Color.Blue;
                        }
                    }
                    foreach (ToolStripItem item in tsBtnWeek.DropDownItems)
                    {
                        if ((item.Tag != null) && ((int)item.Tag == Period.GetWeekNumber(DateTime.Today)))
                        {
                            item.ForeColor = Color.Blue;
                        }
                    }
                }

                // Moves the year button to the period's start year, first adding any missing years
                // so the menu stays contiguous. The Tag keeps the year as a number, but
                // getSelectedYear reads the Text.
                if (addNewYear)
                {
                    ToolStripMenuItem yearItem = findYearMenuItem(_period.from.Year);
                    clearChecksFromYears(yearItem);
                    if (yearItem == null)
                    {
                        yearItem = createMissingYearItems(_period.from.Year);
                    }
                    yearItem.Checked = true;
                    tsBtnYear.Text = yearItem.Text;
                    tsBtnYear.Tag = _period.from.Year;
                }
                // A whole-year period puts the whole-year entry's text (item 0) on the month
                // button, unchecks it and every month and week item, and in Day mode sets the
                // picker to DateTime.MinValue.
                if (_period.PeriodType == PeriodTypeEnum.Year)
                {
                    tsBtnYear.Visible = true;
                    tsBtnMonth.Text = tsBtnMonth.DropDownItems[0].Text;
                    tsBtnMonth.Checked = false;
                    tsBtnNextYear.Enabled = _period.NextPeriod.from <= DateTime.Today;
                    if (PeriodSelectionType == PeriodSelectionTypeEnum.Day)
                    {
                        if (dtPicker1 != null) dtPicker1.Value = DateTime.MinValue;
                    }
                    foreach (ToolStripItem item in tsBtnMonth.DropDownItems)
                    {
                        if (item is ToolStripMenuItem) (item as ToolStripMenuItem).Checked = false;
                    }
                    foreach (ToolStripItem item in tsBtnWeek.DropDownItems)
                    {
                        if (item is ToolStripMenuItem) (item as ToolStripMenuItem).Checked = false;
                    }

                }
                // Item index equals month number: index 0 is the whole-year entry and
                // createMonthMenuItems appends months 1 to 12 after it, so March sits at index 3
                // with Tag 3. The count check builds the month items if no LanguageManager has
                // done so yet.
                if (_period.PeriodType == PeriodTypeEnum.Month)
                {
                    // A month period arriving in another mode, for instance from a preset,
                    // switches to YearMonth first so the month button is the one shown.
                    if (PeriodSelectionType != PeriodSelectionTypeEnum.YearMonth) 
                        PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;

                    tsBtnYear.Visible = true;
                    if (tsBtnMonth.DropDownItems.Count < 12) createMonthMenuItems();
                    ToolStripMenuItem menuItem = tsBtnMonth.DropDownItems[_period.from.Month] as ToolStripMenuItem;
                    tsBtnMonth.Text = menuItem.Text;
                    tsBtnMonth.Checked = true;
                    menuItem.Checked = true;
                    tsBtnMonth.Tag = _period.from.Month;

                    clearChecksFromMonths(menuItem);

                    // Tool tips fill localized templates with the neighbouring periods' start
                    // dates; the next arrow is enabled only once the next month has begun.
                    tsBtnNextMonth.ToolTipText = String.Format(getText("NextMonthToolTip"), _period.NextPeriod.from);
                    tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevMonthToolTip"), _period.PrevPeriod.from);
                    tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
                    tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentMonthToolTip"), _period.from);
                }
                // The week menu is rebuilt when the year changed or when it was built for another
                // year. Week n sits at index n for the same reason as months.
                if (_period.PeriodType == PeriodTypeEnum.Week)
                {
                    if (PeriodSelectionType != PeriodSelectionTypeEnum.Week) 
                        PeriodSelectionType = PeriodSelectionTypeEnum.Week;
                    tsBtnYear.Visible = true;
                    int yearValue = getSelectedYear();
                    if (addNewYear || (yearValue != _weeksForYear))
                        createWeekMenuItems(_period);

                    int week = _period.getWeekOfYear(yearValue);
                    ToolStripMenuItem menuItem = null;
                    // The current year's menu ends at today's week, so a week index beyond the
                    // last item leaves menuItem null; tsBtnWeek.Tag still receives the computed
                    // number, and clearChecksFromWeeks(null) then removes every check.
                    if ((week >= 0) && (week < tsBtnWeek.DropDownItems.Count))
                    {
                        menuItem = tsBtnWeek.DropDownItems[week] as ToolStripMenuItem;
                        tsBtnWeek.Text = menuItem.Text;
                        menuItem.Checked = true;
                    }
                    tsBtnWeek.Checked = true;
                    tsBtnWeek.Tag = week;
                    clearChecksFromWeeks(menuItem);

                    tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
                    tsBtnNextMonth.ToolTipText = String.Format(getText("NextWeekToolTip"), _period.NextPeriod.ToString());
                    tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevWeekToolTip"), _period.PrevPeriod.ToString());
                    tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentWeekToolTip"), _period.ToString());
                }
                // dtPicker1 exists by now: if the mode was not yet Day, the switch just above
                // created it.
                if (_period.PeriodType == PeriodTypeEnum.Day)
                {
                    if (PeriodSelectionType != PeriodSelectionTypeEnum.Day) 
                        PeriodSelectionType = PeriodSelectionTypeEnum.Day;
                    tsBtnYear.Visible = true;
                    dtPicker1.Value = _period.from;
                    tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
                    tsBtnNextMonth.ToolTipText = String.Format(getText("NextDayToolTip"), _period.NextPeriod.ToString());
                    tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevDayToolTip"), _period.PrevPeriod.ToString());
                    tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentDayToolTip"), _period.ToString());
                }
                // Runs for a Custom period and whenever Custom mode is active. The year controls
                // are hidden, the second picker shows the day before _period.to (a to on the 11th
                // shows the 10th), and the next arrow is enabled only while to is before today.
                if ((_period.PeriodType == PeriodTypeEnum.Custom) || (PeriodSelectionType == PeriodSelectionTypeEnum.Custom))
                {
                    if (PeriodSelectionType != PeriodSelectionTypeEnum.Custom)
                        PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
                    tsBtnYear.Visible = false;
                    dtPicker1.Value = _period.from;
                    dtPicker2.Value = _period.to.AddDays(-1);
                    tsBtnNextMonth.Enabled = _period.to < DateTime.Today;
                    tsBtnNextMonth.ToolTipText = String.Format(getText("NextCustomPeriodToolTip"), _period.NextPeriod.ToString());
                    tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevCustomPeriodToolTip"), _period.PrevPeriod.ToString());
                    tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentCustomPeriodToolTip"), _period.ToString());
                }
                // The year arrows act only on whole-year periods; they stay visible together with
                // the year button but are disabled for other types.
                tsBtnPrevYear.Enabled = _period.PeriodType == PeriodTypeEnum.Year;
                tsBtnNextYear.Enabled = _period.PeriodType == PeriodTypeEnum.Year;
                tsBtnPrevYear.Visible = tsBtnYear.Visible;
                tsBtnNextYear.Visible = tsBtnYear.Visible;
                // The back-to-current arrow is enabled when the period neither equals the current
                // period of its type nor contains today, and always for a whole year, whose click
                // jumps to the current period of the mode's default type.
                Period tmpPeriod = Period.getCurrentPeriod(_period.PeriodType);
                tsBtnLastMonth.Enabled = ((!_period.Equals(tmpPeriod)) && (!_period.Contains(DateTime.Today)))
                    || (_period.PeriodType == PeriodTypeEnum.Year);
                // The previous and next arrows appear for month, week and day periods and in
                // Custom mode, but not for a whole year, which uses the year arrows.
                bool isPrevNextVisible = (_period.PeriodType == PeriodTypeEnum.Month)
                    || (_period.PeriodType == PeriodTypeEnum.Week) || (_period.PeriodType == PeriodTypeEnum.Day)
                    || (_periodSelectionType == PeriodSelectionTypeEnum.Custom);
                tsBtnPrevMonth.Visible = isPrevNextVisible;
                tsBtnNextMonth.Visible = isPrevNextVisible;
                tsBtnLastMonth.Visible = true;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Matches by text, so it finds an item only if its text is the plain year number; returns
        /// null when none matches.
        /// </summary>
        private ToolStripMenuItem findYearMenuItem(int year)
        {
            foreach (ToolStripMenuItem item in tsBtnYear.DropDownItems)
            {
                if (item.Text == year.ToString())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Extends the year menu so it stays a contiguous, newest-first list that reaches the
        /// requested year, and returns that year's item. With items Y, Y-1, Y-2 and a request for
        /// Y+2, first Y+1 and then Y+2 are inserted at the top; a request for Y-4 appends Y-3 and
        /// then Y-4 at the bottom. A year inside the existing range returns null.
        /// </summary>
        private ToolStripMenuItem createMissingYearItems(int year)
        {
            int min = int.MaxValue, max = int.MinValue;
            foreach (ToolStripMenuItem item in tsBtnYear.DropDownItems)
            {
                int value = int.Parse(item.Text);
                if (value > max) max = value;
                if (value < min) min = value;
            }
            ToolStripMenuItem select = null;
            if (year > max)
            {
                for (int y = max + 1; y <= year; y++)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = y.ToString();
                    item.Click += new EventHandler(yearMenuItem_Click);
                    tsBtnYear.DropDownItems.Insert(0, item);
                    if (y == year)
                    {
                        select = item;
                    }
                    if (y == DateTime.Now.Year) item.ForeColor = Color.Blue;
                }
                return select;
            }
            if (year < min)
            {
                for (int y = min - 1; y >= year; y--)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = y.ToString();
                    item.Click += new EventHandler(yearMenuItem_Click);
                    tsBtnYear.DropDownItems.Add(item);
                    if (y == year) select = item;
                    if (y == DateTime.Now.Year) item.ForeColor = Color.Blue;
                }
                return select;
            }
            return null;
        }

        /// <summary>
        /// Starts the year menu with the current year and the two before it, newest first, the
        /// current year in blue.
        /// </summary>
        private void createDefaultYearItems()
        {
            tsBtnYear.DropDownItems.Clear();
            for (int i = 0; i < 3; i++)
            {
                int val = DateTime.Today.Year - i;
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = val.ToString();
                item.Click += new EventHandler(yearMenuItem_Click);
                tsBtnYear.DropDownItems.Add(item);
                if (val == DateTime.Now.Year) item.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Appends twelve items after the whole-year entry, tagged 1 to 12, so month n ends up at
        /// index n as the redraw expects. MonthNames holds thirteen entries to allow for
        /// thirteen-month calendars; the loop reads only the first twelve. The current month is
        /// coloured blue.
        /// </summary>
        private void createMonthMenuItems()
        {
            for (int m = 0; m < 12; m++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[m];
                item.Click += new EventHandler(monthMenuItem_Click);
                item.Tag = m + 1;
                tsBtnMonth.DropDownItems.Add(item);
                if (m + 1 == DateTime.Now.Month) item.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Keeps only item 0, the whole-year entry, then appends weeks 1 to 53 of the selected
        /// year, each tagged with its number, stopping after the week that contains today. A past
        /// year therefore lists all 53 weeks, while the current year ends at this week.
        /// </summary>
        private void createWeekMenuItems(Period currentPeriod)
        {
            for (int i = tsBtnWeek.DropDownItems.Count - 1; i > 0; i--) tsBtnWeek.DropDownItems.RemoveAt(i);
            int year = getSelectedYear();
            if (LanguageManager != null) _weeksForYear = year;
            for (int i = 1; i < 54; i++)
            {
                Period week = new Period(year, i, PeriodTypeEnum.Week);
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = string.Format(getText("WeekMenuItem"), i, week.ToString());
                item.Click += new EventHandler(weekMenuItem_Click);
                item.Tag = i;
                // Evaluated as (currentPeriod is not null and equals the week) or the week equals
                // the current Period; with null passed in, only the current Period can check an
                // item.
                if ((currentPeriod != null) && week.Equals(currentPeriod) || (week.Equals(this.Period)))
                    item.Checked = true;

                tsBtnWeek.DropDownItems.Add(item);
                if (week.Contains(DateTime.Today))
                {
                    item.ForeColor = Color.Blue;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the clicked month's text and number onto the button and checks the button, which
        /// getSelectedMonth requires before it returns the Tag; updatePeriod then builds the month
        /// period from the year button and that Tag.
        /// </summary>
        private void monthMenuItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            tsBtnMonth.Text = item.Text;
            tsBtnMonth.Tag = item.Tag;
            item.Checked = true;
            clearChecksFromMonths(item);
            tsBtnMonth.Checked = true;
            updatePeriod();
        }

        /// <summary>
        /// Same steps as monthMenuItem_Click for weeks; the Tag holds the week number that
        /// updateWeekPeriod reads.
        /// </summary>
        private void weekMenuItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            tsBtnWeek.Text = item.Text;
            tsBtnWeek.Tag = item.Tag;
            item.Checked = true;
            clearChecksFromWeeks(item);
            tsBtnWeek.Checked = true;
            updatePeriod();
        }

        /// <summary>
        /// Unchecks every item but the given one; passing null unchecks them all. The year and week
        /// versions below follow the same rule.
        /// </summary>
        private void clearChecksFromMonths(ToolStripMenuItem selectedItem)
        {
            foreach (ToolStripMenuItem item in tsBtnMonth.DropDownItems)
            {
                if (item.Checked && (item != selectedItem)) item.Checked = false;
            }
        }

        private void clearChecksFromYears(ToolStripMenuItem selectedItem)
        {
            foreach (ToolStripMenuItem item in tsBtnYear.DropDownItems)
            {
                if (item.Checked && (item != selectedItem)) item.Checked = false;
            }
        }

        private void clearChecksFromWeeks(ToolStripMenuItem selectedItem)
        {
            foreach (ToolStripMenuItem item in tsBtnWeek.DropDownItems)
            {
                if (item.Checked && (item != selectedItem)) item.Checked = false;
            }
        }

        /// <summary>
        /// Unchecking both split buttons makes getSelectedMonth and getSelectedWeek return 0, so
        /// updatePeriod builds a whole-year period for the clicked year. In week mode the week menu
        /// is rebuilt first, reading the year from tsBtnYear.Text, which has just been updated.
        /// </summary>
        private void yearMenuItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            tsBtnYear.Text = item.Text;
            item.Checked = true;
            foreach (ToolStripMenuItem it in tsBtnYear.DropDownItems)
            {
                if (it.Checked && (it != item)) it.Checked = false;
            }
            tsBtnMonth.Checked = false;
            tsBtnWeek.Checked = false;

            if (PeriodSelectionType == PeriodSelectionTypeEnum.Week) createWeekMenuItems(null);
            updatePeriod();
        }

        /// <summary>
        /// Acts only on whole-year periods and steps one year back; in week mode the week menu is
        /// rebuilt before the step, from the year the button shows at that moment.
        /// </summary>
        private void tsBtnPrevYear_Click(object sender, System.EventArgs e)
        {
            if (_period.PeriodType == PeriodTypeEnum.Year)
            {
                if (PeriodSelectionType == PeriodSelectionTypeEnum.Week) createWeekMenuItems(null);
                Period = _period.PrevPeriod;
                userChangedPeriod();
            }
        }

        /// <summary>
        /// Mirror of tsBtnPrevYear_Click, one year forward.
        /// </summary>
        private void tsBtnNextYear_Click(object sender, System.EventArgs e)
        {
            if (_period.PeriodType == PeriodTypeEnum.Year)
            {
                if (PeriodSelectionType == PeriodSelectionTypeEnum.Week) createWeekMenuItems(null);
                Period = _period.NextPeriod;
                userChangedPeriod();
            }
        }

        /// <summary>
        /// Steps to PrevPeriod for month, week, day and custom periods; whole years are left alone
        /// here because they have their own arrows.
        /// </summary>
        private void tsBtnPrevMonth_Click(object sender, EventArgs e)
        {
            if ((_period.PeriodType == PeriodTypeEnum.Month) || (_period.PeriodType == PeriodTypeEnum.Week)
                || (_period.PeriodType == PeriodTypeEnum.Day) || (_period.PeriodType == PeriodTypeEnum.Custom))
            {
                Period = _period.PrevPeriod;
                userChangedPeriod();
            }
        }

        private void tsBtnNextMonth_Click(object sender, EventArgs e)
        {
            if ((_period.PeriodType == PeriodTypeEnum.Month) || (_period.PeriodType == PeriodTypeEnum.Week)
                || (_period.PeriodType == PeriodTypeEnum.Day) || (_period.PeriodType == PeriodTypeEnum.Custom))
            {
                Period = _period.NextPeriod;
                userChangedPeriod();
            }
        }

        /// <summary>
        /// Jumps to the period containing today. Month, week and day periods go to today's period
        /// of the same type; a whole year goes to today's period of the mode's default type, so in
        /// YearMonth mode it becomes this month. In Custom mode the range keeps its length and ends
        /// today: a range whose DaysCount is 14 becomes today minus 14 days to today.
        /// </summary>
        private void tsBtnLastMonth_Click(object sender, EventArgs e)
        {
            if ((_period.PeriodType == PeriodTypeEnum.Month) || (_period.PeriodType == PeriodTypeEnum.Week)
                || (_period.PeriodType == PeriodTypeEnum.Day))
            {
                Period = Period.getCurrentPeriod(_period.PeriodType);
                userChangedPeriod();
            }
            else if (_period.PeriodType == PeriodTypeEnum.Year)
            {
                PeriodTypeEnum pt = getDefaultPeriodType(PeriodSelectionType);
                Period = Period.getCurrentPeriod(pt);
                userChangedPeriod();
            }
            else if (PeriodSelectionType == PeriodSelectionTypeEnum.Custom)
            {
                int d = _period.DaysCount;
                Period = new Period(DateTime.Today.AddDays(-d), DateTime.Today, true);
                userChangedPeriod();
            }
        }

        /// <summary>
        /// Switches icon, texts and colours between active and inactive, then raises DateChanged so
        /// listeners learn about filter toggles as well as period changes; while events are locked
        /// the event is held back.
        /// </summary>
        private void tsFilterActive_CheckedChanged(object sender, EventArgs e)
        {
            if (tsFilterActive.Checked)
            {
                tsFilterActive.Image = Resources.filterCalendar_16x16;
                tsPeriodToolbarLabel.ForeColor = ActiveFilterColor;
                lblSelectedPeriod.ForeColor = ActiveFilterColor;
                tsFilterActive.Text = getText("tsFilterActive.IsActive");
                tsFilterActive.ToolTipText = getText("tsFilterActive.ToolTip.Deactivate");
            }
            else
            {
                tsFilterActive.Image = Resources.filterCalendarOff_16x16;
                tsFilterActive.ForeColor = SystemColors.ControlText;
                lblSelectedPeriod.ForeColor = SystemColors.ControlText;
                tsPeriodToolbarLabel.ForeColor = SystemColors.ControlText;
                tsFilterActive.Text = getText("tsFilterActive.IsInActive");
                tsFilterActive.ToolTipText = getText("tsFilterActive.ToolTip.Activate");
            }
            dateChanged();
        }

        /// <summary>
        /// Only YearMonth and Week modes rebuild the period from the buttons; Day and Custom
        /// periods come from the pickers. Either way the change is counted as the user's.
        /// </summary>
        private void updatePeriod()
        {
            switch (_periodSelectionType)
            {
                case PeriodSelectionTypeEnum.YearMonth:
                    updateYearMonthPeriod();
                    break;
                case PeriodSelectionTypeEnum.Week:
                    updateWeekPeriod();
                    break;
            }
            userChangedPeriod();
        }

        /// <summary>
        /// Marks a user change and, with AutoActivateOnChange on, checks the filter button, which
        /// raises DateChanged again through tsFilterActive_CheckedChanged.
        /// </summary>
        private void userChangedPeriod()
        {
            _userChange = true;
            if (AutoActivateOnChange && (!IsFilterActive)) tsFilterActive.Checked = true;
        }

        /// <summary>
        /// The year button's text is the source of the selected year; int.Parse throws if it is not
        /// a plain number.
        /// </summary>
        private int getSelectedYear()
        {
            return int.Parse(tsBtnYear.Text);
        }

        /// <summary>
        /// Returns 0, meaning the whole year, unless the month button is checked and its Tag is an
        /// int; tsMonth0_Click and yearMenuItem_Click uncheck the button to select the whole year.
        /// getSelectedWeek applies the same rule to the week button.
        /// </summary>
        private int getSelectedMonth()
        {
            if (tsBtnMonth.Checked)
            {
                return (tsBtnMonth.Tag is int) ? (int)(tsBtnMonth.Tag) : 0;
            }
            else return 0;
        }

        private int getSelectedWeek()
        {
            if (tsBtnWeek.Checked)
            {
                return (tsBtnWeek.Tag is int) ? (int)(tsBtnWeek.Tag) : 0;
            }
            else return 0;
        }

        /// <summary>
        /// A month of 0 means no month is selected, so the whole selected year becomes the period;
        /// updateWeekPeriod does the same with week 0.
        /// </summary>
        private void updateYearMonthPeriod()
        {
            int year = getSelectedYear();
            int month = getSelectedMonth();
            if (month > 0) Period = new Period(year, month);
            else Period = new Period(year);
        }

        private void updateWeekPeriod()
        {
            int year = getSelectedYear();
            int week = getSelectedWeek();
            if (week > 0) Period = new Period(year, week, PeriodTypeEnum.Week);
            else Period = new Period(year);
        }
        /// <summary>
        /// Puts the text of the item at the period's week index on the week button without touching
        /// any checks; out-of-range weeks leave the text as it is.
        /// </summary>
        private void showWeekPeriodOnButton()
        {
            int year = getSelectedYear();
            int week = _period.getWeekOfYear(year);
            ToolStripMenuItem menuItem = null;
            if ((week >= 0) && (week < tsBtnWeek.DropDownItems.Count))
            {
                menuItem = tsBtnWeek.DropDownItems[week] as ToolStripMenuItem;
                tsBtnWeek.Text = menuItem.Text;
            }
        }

        /// <summary>
        /// Raises DateChanged only while no lock is held.
        /// </summary>
        private void dateChanged()
        {
            if (eventLock == 0)
            {
                if (DateChanged != null)
                    DateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Walks the period menu and checks only the preset items, recognised by a Period Tag,
        /// whose period equals the current one; the other presets lose their check. The matched
        /// item names the button, and _shorthandPeriod is derived from the period itself; with no
        /// match it becomes None. Returns whether any preset matched.
        /// </summary>
        private bool showShorthandPeriodInMenu()
        {
            bool found = false;
            foreach (ToolStripItem item in tsBtnPeriod.DropDownItems)
            {
                if ((item is ToolStripMenuItem) && (item.Tag != null) && (item.Tag is Period))
                {
                    Period per = item.Tag as Period;
                    if (this.Period.Equals(per))
                    {
                        tsBtnPeriod.Text = item.Text;
                        found = true;
                        (item as ToolStripMenuItem).Checked = true;
                        _shorthandPeriod = getShorthandPeriodEnum(per);
                    }
                    else
                    {
                        (item as ToolStripMenuItem).Checked = false;
                    }
                }
            }
            if (!found) _shorthandPeriod = ShorthandPeriodEnum.None;
            return found;
        }

        /// <summary>
        /// Classifies a period against today's date rather than by menu item. A day period starting
        /// today is Today; one whose to equals today is Yesterday. Week and month periods are this
        /// or last depending on whether they or their next period contain now. Custom periods are
        /// compared with freshly built last-N-days ranges; years and anything else give None.
        /// </summary>
        private ShorthandPeriodEnum getShorthandPeriodEnum(Period period)
        {
            if (period == null) return ShorthandPeriodEnum.None;
            switch (period.PeriodType)
            {
                case PeriodTypeEnum.Day:
                    if (period.from == DateTime.Today) return ShorthandPeriodEnum.Today;
                    if (period.to == DateTime.Today) return ShorthandPeriodEnum.Yesterday;
                    break;
                case PeriodTypeEnum.Week:
                    if (period.Contains(DateTime.Now)) return ShorthandPeriodEnum.ThisWeek;
                    if (period.NextPeriod.Contains(DateTime.Now)) return ShorthandPeriodEnum.LastWeek;
                    break;
                case PeriodTypeEnum.Month:
                    if (period.Contains(DateTime.Now)) return ShorthandPeriodEnum.ThisMonth;
                    if (period.NextPeriod.Contains(DateTime.Now)) return ShorthandPeriodEnum.LastMonth;
                    break;
                case PeriodTypeEnum.Custom:
                    Period pm3 = getLastDaysPeriod(3);
                    if (period.Equals(pm3)) return ShorthandPeriodEnum.Last3Days;
                    if (period.Equals(getLastDaysPeriod(7))) return ShorthandPeriodEnum.Last7Days;
                    if (period.Equals(getLastDaysPeriod(10))) return ShorthandPeriodEnum.Last10Days;
                    if (period.Equals(getLastDaysPeriod(30))) return ShorthandPeriodEnum.Last30Days;
                    if (period.Equals(getLastDaysPeriod(90))) return ShorthandPeriodEnum.Last90Days;
                    break;
            }
            return ShorthandPeriodEnum.None;
        }

        /// <summary>
        /// Relies on the designer order of the first four period menu items: months, weeks, days,
        /// custom. Clears their checks, then checks the one for the current mode and puts its text
        /// on tsBtnPeriod.
        /// </summary>
        private void showPeriodTypeInMenu()
        {
            for (int i = 0; i < 4; i++)
            {
                ToolStripItem item = tsBtnPeriod.DropDownItems[i];
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    menuItem.Checked = false;
                }
            }
            ToolStripMenuItem checkItem = null;
            switch (PeriodSelectionType)
            {
                case PeriodSelectionTypeEnum.YearMonth:
                    checkItem = tsBtnPeriod.DropDownItems[0] as ToolStripMenuItem;
                    break;
                case PeriodSelectionTypeEnum.Week:
                    checkItem = tsBtnPeriod.DropDownItems[1] as ToolStripMenuItem;
                    break;
                case PeriodSelectionTypeEnum.Day:
                    checkItem = tsBtnPeriod.DropDownItems[2] as ToolStripMenuItem;
                    break;
                case PeriodSelectionTypeEnum.Custom:
                    checkItem = tsBtnPeriod.DropDownItems[3] as ToolStripMenuItem;
                    break;
            }
            if (checkItem != null)
            {
                tsBtnPeriod.Text = checkItem.Text;
                checkItem.Checked = true;
            }
        }

        #endregion
        #region Events
        /// <summary>
        /// Selects the whole year: Tag 0 and an unchecked button make getSelectedMonth return 0, so
        /// updatePeriod sets the whole selected year.
        /// </summary>
        private void tsMonth0_Click(object sender, EventArgs e)
        {
            tsBtnMonth.Tag = 0;
            tsBtnMonth.Text = tsMonth0.Text;
            tsBtnMonth.Checked = false;
            clearChecksFromMonths(null);
            updatePeriod();
        }
        /// <summary>
        /// The button does not toggle itself on click, so the handler flips Checked, which runs
        /// tsFilterActive_CheckedChanged and raises DateChanged; the toggle counts as a user
        /// change.
        /// </summary>
        private void tsFilterActive_Click(object sender, EventArgs e)
        {
            _userChange = true;
            tsFilterActive.Checked = !tsFilterActive.Checked;
        }

        private void tsBtnYear_ButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles a click on the button face: with a month selected it switches the filter on if
        /// it is off and auto-activation is on, and otherwise returns to the whole year; with no
        /// month selected it opens the month list.
        /// </summary>
        private void tsBtnMonth_ButtonClick(object sender, EventArgs e)
        {
            int m = getSelectedMonth();
            if (m != 0)
            {
                if (!tsFilterActive.Checked && (AutoActivateOnChange)) tsFilterActive.Checked = true;
                else tsMonth0_Click(this, e);
            }
            else
            {
                tsBtnMonth.ShowDropDown();
            }
        }

        /// <summary>
        /// Counts as a user change. The mode switch runs only if the mode differs, and the button
        /// text is then set to this item's text, replacing any preset name the redraw put there.
        /// </summary>
        private void tsItemPeriodWeeks_Click(object sender, EventArgs e)
        {
            _userChange = true;
            PeriodSelectionType = PeriodSelectionTypeEnum.Week;
            tsBtnPeriod.Text = tsItemPeriodWeeks.Text;
        }

        /// <summary>
        /// Same rules as tsBtnMonth_ButtonClick, applied to the week button and the week menu's
        /// whole-year entry.
        /// </summary>
        private void tsBtnWeek_ButtonClick(object sender, EventArgs e)
        {
            int w = getSelectedWeek();
            if (w != 0)
            {
                if (!tsFilterActive.Checked && (AutoActivateOnChange)) tsFilterActive.Checked = true;
                else tsBtnWeek0_Click(this, e);
            }
            else
            {
                tsBtnWeek.ShowDropDown();
            }
        }

        /// <summary>
        /// Whole-year entry of the week menu, handled as tsMonth0_Click handles it for months.
        /// </summary>
        private void tsBtnWeek0_Click(object sender, EventArgs e)
        {
            tsBtnWeek.Tag = 0;
            tsBtnWeek.Text = tsBtnWeek0.Text;
            tsBtnWeek.Checked = false;
            clearChecksFromWeeks(null);
            updatePeriod();
        }

        private void tsItemPeriodYearMonths_Click(object sender, EventArgs e)
        {
            _userChange = true;
            PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;
            tsBtnPeriod.Text = tsItemPeriodYearMonths.Text;
        }

        private void tsItemPeriodDays_Click(object sender, EventArgs e)
        {
            _userChange = true;
            PeriodSelectionType = PeriodSelectionTypeEnum.Day;
            tsBtnPeriod.Text = tsItemPeriodDays.Text;
        }

        private void tsPeriodYearsMonths_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Preset handlers apply the preset and then count it as a user change, which may switch
        /// the filter on.
        /// </summary>
        private void tsItemPeriodToday_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Today);
            userChangedPeriod();
        }

        private void tsItemPeriodYesterday_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Yesterday);
            userChangedPeriod();
        }

        private void tsItemPeriodThisWeek_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.ThisWeek);
            userChangedPeriod();
        }

        private void tsItemPeriodLastWeek_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.LastWeek);
            userChangedPeriod();
        }

        private void tsItemPeriodThisMonth_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.ThisMonth);
            userChangedPeriod();
        }

        private void tsItemPeriodLastMonth_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.LastMonth);
            userChangedPeriod();
        }

        private void tsItemPeriodLast30Days_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Last30Days);
            userChangedPeriod();
        }

        private void tsItemPeriodLast10Days_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Last10Days);
            userChangedPeriod();
        }

        private void tsItemPeriodLast3Days_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Last3Days);
            userChangedPeriod();
        }

        /// <summary>
        /// Range from N days before today to today, built exactly as the constructor's preset Tags
        /// so Equals matches them; for 7 it runs from today minus 7 days to today.
        /// </summary>
        private static Period getLastDaysPeriod(int daysCount)
        {
            return new Period(DateTime.Today.AddDays(-daysCount), DateTime.Today, true);
        }

        /// <summary>
        /// The mode switch runs under a lock, so its conversion of the old period neither raises
        /// DateChanged nor fires picker events; the preset's period is assigned after unlocking, so
        /// listeners hear once, about the final period. The assignment sits in finally and so runs
        /// even if the switch throws. The redraw it triggers recomputes _shorthandPeriod.
        /// </summary>
        private void setShorthandPeriod(ShorthandPeriodEnum value)
        {
            _shorthandPeriod = value;
            PeriodSelectionTypeEnum periodSelectionType;
            Period period = null;
            lockEvents();
            try
            {
                period = GetPeriod(value, out periodSelectionType);
                PeriodSelectionType = periodSelectionType;
            }
            finally
            {
                unlockEvents();
                Period = period;
            }
        }

        /// <summary>
        /// Maps a preset to its period and to the mode that shows it: last-N-days presets to
        /// Custom, months and years to YearMonth, weeks to Week, days to Day. Any other value, None
        /// included, yields today in Day mode. It is static and touches no control, which lets
        /// ParsePeriod reuse it.
        /// </summary>
        private static Period GetPeriod(ShorthandPeriodEnum value, out PeriodSelectionTypeEnum periodSelectionType)
        {
            Period per;
            switch (value)
            {
                case ShorthandPeriodEnum.Last3Days:
                    periodSelectionType = PeriodSelectionTypeEnum.Custom;
                    per = getLastDaysPeriod(3);
                    break;
                case ShorthandPeriodEnum.Last7Days:
                    periodSelectionType = PeriodSelectionTypeEnum.Custom;
                    per = getLastDaysPeriod(7);
                    break;
                case ShorthandPeriodEnum.Last10Days:
                    periodSelectionType = PeriodSelectionTypeEnum.Custom;
                    per = getLastDaysPeriod(10);
                    break;
                case ShorthandPeriodEnum.Last30Days:
                    periodSelectionType = PeriodSelectionTypeEnum.Custom;
                    per = getLastDaysPeriod(30);
                    break;
                case ShorthandPeriodEnum.Last90Days:
                    periodSelectionType = PeriodSelectionTypeEnum.Custom;
                    per = getLastDaysPeriod(90);
                    break;
                case ShorthandPeriodEnum.LastMonth:
                    periodSelectionType = PeriodSelectionTypeEnum.YearMonth;
                    DateTime lastMonth = DateTime.Today.AddMonths(-1);
                    per = new Period(lastMonth.Year, lastMonth.Month);
                    break;
                case ShorthandPeriodEnum.ThisMonth:
                    periodSelectionType = PeriodSelectionTypeEnum.YearMonth;
                    per = new Period(DateTime.Today.Year, DateTime.Today.Month);
                    break;
                case ShorthandPeriodEnum.ThisYear:
                    periodSelectionType = PeriodSelectionTypeEnum.YearMonth;
                    per = new Period(DateTime.Today.Year);
                    break;
                case ShorthandPeriodEnum.LastYear:
                    periodSelectionType = PeriodSelectionTypeEnum.YearMonth;
                    per = new Period(DateTime.Today.Year - 1);
                    break;
                case ShorthandPeriodEnum.LastWeek:
                    periodSelectionType = PeriodSelectionTypeEnum.Week;
                    DateTime lastWeek = DateTime.Today.AddDays(-7);
                    per = new Period(lastWeek.Year, Period.GetWeekNumber(lastWeek), PeriodTypeEnum.Week);
                    break;
                case ShorthandPeriodEnum.ThisWeek:
                    periodSelectionType = PeriodSelectionTypeEnum.Week;
                    per = new Period(DateTime.Today.Year, Period.GetWeekNumber(DateTime.Today), PeriodTypeEnum.Week);
                    break;
                case ShorthandPeriodEnum.Yesterday:
                    periodSelectionType = PeriodSelectionTypeEnum.Day;
                    per = new Period(DateTime.Today.AddDays(-1), PeriodTypeEnum.Day);
                    break;
                default: // ShorthandPeriodEnum.Today:
                    periodSelectionType = PeriodSelectionTypeEnum.Day;
                    per = new Period(DateTime.Today, PeriodTypeEnum.Day);
                    break;
            }
            return per;
        }

        /// <summary>
        /// Only switches the mode; the current period is kept and the two pickers are shown for
        /// editing.
        /// </summary>
        private void tsItemPeriodCustom_Click(object sender, EventArgs e)
        {
            PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
        }

        /// <summary>
        /// Converts a filter string to a Period without changing the toolbar. The result defaults
        /// to the current month, which is also returned when a range does not split into exactly
        /// two parts, either part fails DateTime.TryParse, or the keyword is unknown. A range uses
        /// the two-argument constructor, not the three-argument one that SetFilterFromString uses.
        /// </summary>
        public Period ParsePeriod(string dateFilter)
        {
            Period res = new Period(DateTime.Today.Year, DateTime.Today.Month);
            int p = dateFilter.IndexOfAny(new char[] { ',', '-' });
            if (p != -1)
            {
                // Split cuts at every ',' and '-', so a date written with '-' gives more than two
                // parts and the default is kept.
                string[] values = dateFilter.Split(new char[] { ',', '-' });
                if (values.Length == 2)
                {
                    DateTime from;
                    if (DateTime.TryParse(values[0], out from))
                    {
                        DateTime to;
                        if (DateTime.TryParse(values[1], out to))
                        {
                            res = new Period(from, to);
                        }
                    }
                }
            }
            else
            {
                PeriodSelectionTypeEnum pst;
                switch (dateFilter.ToLower())
                {
                    case "today":
                        res = GetPeriod(ShorthandPeriodEnum.Today, out pst);
                        break;
                    case "yesterday":
                        res = GetPeriod(ShorthandPeriodEnum.Yesterday, out pst);
                        break;
                    case "last3days":
                        res = GetPeriod(ShorthandPeriodEnum.Last3Days, out pst);
                        break;
                    case "last90days":
                        res = GetPeriod(ShorthandPeriodEnum.Last90Days, out pst);
                        break;
                    case "last7days":
                        res = GetPeriod(ShorthandPeriodEnum.Last7Days, out pst);
                        break;
                    case "thisweek":
                        res = GetPeriod(ShorthandPeriodEnum.ThisWeek, out pst);
                        break;
                    case "lastweek":
                        res = GetPeriod(ShorthandPeriodEnum.LastWeek, out pst);
                        break;
                    case "thismonth":
                        res = GetPeriod(ShorthandPeriodEnum.ThisMonth, out pst);
                        break;
                    case "lastmonth":
                        res = GetPeriod(ShorthandPeriodEnum.LastMonth, out pst);
                        break;
                    // Starts at the month two PrevPeriod steps before last month and ends at
                    // tm.to, the end of the current month.
                    case "last3months":
                        Period lm = GetPeriod(ShorthandPeriodEnum.LastMonth, out pst);
                        Period lastOfThree = lm.PrevPeriod.PrevPeriod;
                        Period tm = new Period(DateTime.Today.Year, DateTime.Today.Month);
                        res = new Period(lastOfThree.from, tm.to);
                        break;
                    case "thisyear":
                        res = GetPeriod(ShorthandPeriodEnum.ThisYear, out pst);
                        break;
                }
            }
            return res;
        }

        private void tsItemPeriodLast7Days_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Last7Days);
            userChangedPeriod();
        }

        private void tsItemPeriodLast90Days_Click(object sender, EventArgs e)
        {
            setShorthandPeriod(ShorthandPeriodEnum.Last90Days);
            userChangedPeriod();
        }
        #endregion

    }
}
