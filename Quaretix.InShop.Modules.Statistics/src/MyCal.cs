/*
 * Renders an ASP.NET Calendar subclass that picks a statistics reporting period. The period can be
 * a day, week, month, quarter, year or free from-to range, shown as a month grid, a year grid of
 * quarters and months, or two date boxes. The chosen range lives in fStartDate and fEndDate and is
 * mirrored into the base SelectedDates list: setSelectedDatesByStartEnd pushes the bounds into the
 * list (again at PreRender) and OnSelectionChanged pulls them back. Clickable elements post back
 * string arguments built from day codes counted from 1 Jan 2000, which RaisePostBackEvent decodes
 * or hands to the base Calendar, while the view dropdown and the from-to boxes arrive through
 * LoadPostData. Period objects supply the period kind, the neighbouring periods and the future
 * checks.
 */
namespace Quaretix.InShop.Modules.Statistics
{
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Globalization;
    using System.Threading;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class MyCal : System.Web.UI.WebControls.Calendar, IPostBackEventHandler, IPostBackDataHandler
    {
        /// <summary>
        /// Culture date formatting info, assigned at the start of Render from the current thread
        /// culture and read by the title, day-header and first-day-of-week code, so those can only
        /// run after Render has set it.
        /// </summary>
        private DateTimeFormatInfo dateInfo;
        private ViewPeriodTypeEnum fPeriodType = ViewPeriodTypeEnum.Month;
        /// <summary>
        /// First and last day of the selected range, both inclusive; setSelectedDatesByStartEnd
        /// turns them into the SelectedDates list and OnSelectionChanged copies the list's ends
        /// back into them.
        /// </summary>
        private DateTime fStartDate = DateTime.Today;
        private DateTime fEndDate = DateTime.Today;
        /// <summary>
        /// True only in month view; Render uses it to choose the month grid rather than the year or
        /// custom output.
        /// </summary>
        private bool fStandard = true;
        /// <summary>
        /// Base date for the numeric day codes in postback arguments: a date is sent as its
        /// whole-day distance from 1 Jan 2000, so 1 Jan 2000 is 0 and 1 Jan 2007 is 2557.
        /// </summary>
        private static DateTime dateZenith = new DateTime(2000, 1, 1);

        /// <summary>
        /// Composite format strings used by getDescription; each gets the period's start date, and
        /// the week and quarter formats get a number as argument 0 first.
        /// </summary>
        private string _dateFormat = "{0:d/M/yyyy}";
        private string _weekFormat = "{0}. týden {1:yyyy}";
        private string _monthFormat = "{0:MMMM yyyy}";
        private string _quorterFormat = "{0}. čtvrtletí {1:yyyy}";
        private string _yearFormat = "Rok {0:yyyy}";

        /// <summary>
        /// When empty, RenderYear labels the quarter links Q1 to Q4 followed by a colon; otherwise
        /// this text is used as the label of every quarter link.
        /// </summary>
        private string _selectQuoterText = "";

        private string _periodTypeText = "Kalendář: ";
        private string _DisplayMonthText = "Měsíční";
        private string _DisplayYearText = "Roční";
        private string _DisplayOwnText = "Od-do";
        private string _dateFromText = "Od:";
        private string _dateToText = "Do:";

        private string _selectWeekTitle = "Vybrat týden";
        private string _selectFutureWeekText = "";
        private string _selectFutureWeekTitle = "Nelze vybrat období v budoucnu";
        private string _selectMonthTitle = "Vybrat celý měsíc";

        /// <summary>
        /// Image markup with an application-relative "~/" prefix, which RenderPrevNextPeriod
        /// replaces with the application path before writing.
        /// </summary>
        private string _nextPeriodText = "<img src=\"~/images/stats/next.gif\" alt=\"\">";
        private string _prevPeriodText = "<img src=\"~/images/stats/prev.gif\" alt=\"\">";
        private string _nextPeriodTitle = "Přejít na následující období: ";
        private string _prevPeriodTitle = "Přejít na předchozí období: ";

        private string _prevMonthTitle = "Zobrazit předchozí kalendář";
        private string _nextMonthTitle = "Zobrazit následující kalendář";

        private string _selectedPeriodTitle = "Vybrané období";

        private int daysInAWeek = 7;

        /// <summary>
        /// Gates every selection of dates after today: day cells, week and month selectors,
        /// year-grid months and the next-period link are all disabled for the future unless this is
        /// true.
        /// </summary>
        private bool _futureSelectionEnabled = false; // lze vybrat v budoucnu
        /// <summary>
        /// When true, the view selector also offers the custom from-to option.
        /// </summary>
        private bool _ownCalendarTypeEnabled = false; // muze uzivatel pouzit vlastni obdobi od-do
        private bool _debugEnabled = false; // debug mod k zobrza. vysledku tech. controlu
        private string _debug = "";



        /// <summary>
        /// Starts in month view without snapping any selection, then builds the image texts from
        /// the default titles.
        /// </summary>
        public MyCal() {
            setPeriodType(fPeriodType, false);
            updateTexts();
        }


        /// <summary>
        /// Rebuilds the base Calendar's image-based selector and navigation texts so their tooltips
        /// carry the current title fields; the title setters call it after each change. The "~/"
        /// prefixes stay in place until Render resolves them.
        /// </summary>
        private void updateTexts() {
            SelectWeekText = "<img src=\"~/images/stats/selectWeek.gif\" alt=\"\" title=\"" + _selectWeekTitle + "\">";
            SelectFutureWeekText = "<img src=\"~/images/stats/selectWeek_grey.gif\" alt=\"\" title=\"" + _selectFutureWeekTitle + "\">";
            SelectMonthText = "<img src=\"~/images/stats/selectMonth.gif\" alt=\"\" title=\"" + _selectMonthTitle + "\">";
            PrevMonthText = "<img src=\"~/images/stats/prevMonth.gif\" alt=\"\" title=\"" + _prevMonthTitle + "\">";
            NextMonthText = "<img src=\"~/images/stats/nextMonth.gif\" alt=\"\" title=\"" + _nextMonthTitle + "\">";
        }


        /// <summary>
        /// Maps a view to the period kind used for snapping: month and year views snap to those
        /// units, and any other view keeps dates as given.
        /// </summary>
        public static SelPeriodTypeEnum ViewToSelPeriodType(ViewPeriodTypeEnum value) {
            switch (value) {
                case ViewPeriodTypeEnum.Month:
                    return SelPeriodTypeEnum.Month;
                case ViewPeriodTypeEnum.Year:
                    return SelPeriodTypeEnum.Year;
                default:
                    return SelPeriodTypeEnum.Custom;
            }
        }


        /// <summary>
        /// Setting the view through this property never moves the selected dates; only
        /// DoViewChanged asks setPeriodType to snap them.
        /// </summary>
        public ViewPeriodTypeEnum PeriodType {
            get {
                return this.fPeriodType;
            }
            set {
                setPeriodType(value, false);
            }
        }


        /// <summary>
        /// Sets both bounds and rebuilds SelectedDates to cover every day between them, without
        /// raising SelectionChanged.
        /// </summary>
        public void SetDates(DateTime StartDate, DateTime EndDate) {
            this.fStartDate = StartDate;
            this.fEndDate = EndDate;
            setSelectedDatesByStartEnd();
        }


        /// <summary>
        /// Month view also forces DayWeekMonth selection so day, week and month selectors appear;
        /// other views keep the last SelectionMode. With updateSelection, a range that Period
        /// classifies as Custom is snapped to the view's unit: in month view, 15 Mar to 20 May
        /// becomes start 1 Mar and end 1 Mar plus one month minus one day, 31 Mar. SelectedDates is
        /// rebuilt only when a bound actually moves.
        /// </summary>
        private void setPeriodType(ViewPeriodTypeEnum value, bool updateSelection) {
            fPeriodType = value;
            if (fPeriodType == ViewPeriodTypeEnum.Month) {
                fStandard = true;
                this.SelectionMode = CalendarSelectionMode.DayWeekMonth;
            }
            else {
                fStandard = false;
            }

            if (updateSelection) {
                // The custom view has no unit to snap to, so its range is kept as it is.
                if (fPeriodType != ViewPeriodTypeEnum.Custom) {
                    Period period = new Period(fStartDate, fEndDate, false);
                    if (period.SelType == SelPeriodTypeEnum.Custom) {
                        DateTime start = getPeriodStart(fStartDate);
                        DateTime end = getPeriodEndEx(ViewToSelPeriodType(fPeriodType), start, fEndDate);
                        if ((start != fStartDate) || (end != fEndDate)) {
                            fStartDate = start;
                            fEndDate = end;
                            setSelectedDatesByStartEnd();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Recomputes the end from the current start under the current view's unit; in the custom
        /// view the end is kept.
        /// </summary>
        private void UpdateEndDate() {
            fEndDate = getPeriodEnd(fStartDate, fEndDate);
        }


        /// <summary>
        /// Maps the posted view name to the enum, with unknown names falling back to month view,
        /// applies it and raises PeriodTypeChanged. Snapping is requested only when going to month
        /// view with more than 31 selected days, that is when the selection can't lie within a
        /// single month.
        /// </summary>
        private void DoViewChanged(string type) {
            ViewPeriodTypeEnum periodType;
            switch (type) {
                case "custom":
                    periodType = ViewPeriodTypeEnum.Custom;
                    break;
                case "year":
                    periodType = ViewPeriodTypeEnum.Year;
                    break;
                case "month":
                    periodType = ViewPeriodTypeEnum.Month;
                    break;
                default:
                    periodType = ViewPeriodTypeEnum.Month;
                    break;
            }
            if (periodType != fPeriodType || true) {
                bool updateSelection = (periodType == ViewPeriodTypeEnum.Month) && SelectedDates.Count > 31 ? true : false;
                setPeriodType(periodType, updateSelection);
                EventArgs e = new EventArgs();
                this.OnPeriodTypeChanged(e);
            }
        }


        /// <summary>
        /// Lets the base class raise its event, then takes the first and last entries of
        /// SelectedDates as the new bounds; it needs at least one selected date, and it relies on
        /// the list being in date order as setSelectedDatesByStartEnd builds it.
        /// </summary>
        protected override void OnSelectionChanged() {
            base.OnSelectionChanged();
            fStartDate = SelectedDates[0];
            fEndDate = SelectedDates[SelectedDates.Count - 1];
        }


        /// <summary>
        /// Builds the label used in the prev/next bar, in tooltips and in the year grid, choosing
        /// the format by the period's kind. For a quarter starting 1 Apr, getQuorter gives 2, so
        /// _quorterFormat receives 2 and the start date. Custom ranges join two formatted dates
        /// with " - ", and an unknown kind gives an empty string.
        /// </summary>
        public string getDescription(Period period) {
            switch (period.SelType) {
                case SelPeriodTypeEnum.Day:
                    return String.Format(_dateFormat, period.StartDate);
                case SelPeriodTypeEnum.Week:
                    return String.Format(_weekFormat, period.getWeekOfYear(), period.StartDate);
                case SelPeriodTypeEnum.Month:
                    return String.Format(_monthFormat, period.StartDate);
                case SelPeriodTypeEnum.Quorter:
                    return String.Format(_quorterFormat, getQuorter(period.StartDate), period.StartDate);
                case SelPeriodTypeEnum.Year:
                    return String.Format(_yearFormat, period.StartDate);
                case SelPeriodTypeEnum.Custom:
                    return String.Format(_dateFormat, period.StartDate) + " - " + String.Format(_dateFormat, period.EndDate);
                default:
                    return "";
            }
        }


        /// <summary>
        /// The month the grid shows: VisibleDate, or TodaysDate while VisibleDate is still unset
        /// (DateTime.MinValue).
        /// </summary>
        private DateTime DisplayDate {
            get {
                DateTime date = VisibleDate;
                if (date == DateTime.MinValue)
                    date = TodaysDate;
                return date;
            }
        }


        /// <summary>
        /// The grid's first column: the control's FirstDayOfWeek unless it is Default, otherwise
        /// the culture's. The cast works because FirstDayOfWeek.Sunday to Saturday have the
        /// DayOfWeek values 0 to 6. It reads dateInfo, so it can be used only during Render.
        /// </summary>
        private DayOfWeek DisplayFirstDayOfWeek {
            get {
                if (FirstDayOfWeek != FirstDayOfWeek.Default)
                    return (DayOfWeek)FirstDayOfWeek;
                else
                    return dateInfo.FirstDayOfWeek;
            }
        }


        /// <summary>
        /// All grid date arithmetic goes through the current culture's calendar, so month and
        /// day-of-month values follow that calendar.
        /// </summary>
        private System.Globalization.Calendar GetGlobalCalendar() {
            return DateTimeFormatInfo.CurrentInfo.Calendar;
        }


        /// <summary>
        /// Snaps a date to the start of its period under the current view.
        /// </summary>
        private DateTime getPeriodStart(DateTime value) {
            return getPeriodStartEx(ViewToSelPeriodType(fPeriodType), value);
        }


        /// <summary>
        /// Snaps a date back to the first day of the period that contains it; Day, Custom and
        /// unknown kinds return it unchanged.
        /// </summary>
        static public DateTime getPeriodStartEx(SelPeriodTypeEnum PeriodType, DateTime value) {
            switch (PeriodType) {
                case SelPeriodTypeEnum.Day:
                    return value;
                case SelPeriodTypeEnum.Week:
                    // Weeks start on Monday: a Wednesday (weekday 3) moves by 1 - 3 = -2 days, and
                    // a Sunday (weekday 7 here) moves by -6.
                    return value.AddDays(1 - getDayOfWeek(value.DayOfWeek));
                case SelPeriodTypeEnum.Month:
                    return value.AddDays(-value.Day + 1);
                case SelPeriodTypeEnum.Quorter:
                    // Quarters first go to the 1st of the month, then back by (month - 1) mod 3
                    // months: 17 May gives 1 May, month index 4, remainder 1, so 1 Apr.
                    DateTime date1 = value.AddDays(-value.Day + 1);
                    int month = date1.Month - 1;
                    int rest = month % 3;
                    return date1.AddMonths(-rest);
                case SelPeriodTypeEnum.Year:
                    // 15 Feb is day 46 of the year, so it moves back 45 days to 1 Jan.
                    return value.AddDays(-value.DayOfYear + 1);
                case SelPeriodTypeEnum.Custom:
                    return value;
                default:
                    return value;
            }
        }


        /// <summary>
        /// Converts DayOfWeek, where Sunday is 0, to a Monday-based 1 to 7 scale by mapping Sunday
        /// to 7, so weeks run Monday to Sunday in the period arithmetic.
        /// </summary>
        private static int getDayOfWeek(DayOfWeek dayOfWeek) {
            int result = (int)dayOfWeek;
            if (result == 0)
                return 7;
            else
                return result;
        }


        /// <summary>
        /// True only on Mondays.
        /// </summary>
        public static bool isWeekStart(DateTime value) {
            return getDayOfWeek(value.DayOfWeek) == 1;
        }


        private bool isMonthStart(DateTime value) {
            return value.Day == 1;
        }


        /// <summary>
        /// Period end under the current view, from an already snapped start.
        /// </summary>
        private DateTime getPeriodEnd(DateTime periodStart, DateTime periodEnd) {
            return getPeriodEndEx(ViewToSelPeriodType(fPeriodType), periodStart, periodEnd);
        }


        /// <summary>
        /// Computes a period's last day from its first day, so periodStart must already be snapped
        /// by getPeriodStartEx; an unsnapped 15 Jan in month mode would end on 14 Feb. Month
        /// example: 1 Feb 2021 plus one month is 1 Mar, minus one day is 28 Feb. Only Custom and
        /// unknown kinds use periodEnd, and they return it unchanged.
        /// </summary>
        static public DateTime getPeriodEndEx(SelPeriodTypeEnum PeriodType, DateTime periodStart, DateTime periodEnd) {
            switch (PeriodType) {
                case SelPeriodTypeEnum.Day:
                    return periodStart;
                case SelPeriodTypeEnum.Week:
                    return periodStart.AddDays(6);
                case SelPeriodTypeEnum.Month:
                    return periodStart.AddMonths(1).AddDays(-1);
                case SelPeriodTypeEnum.Quorter:
                    return periodStart.AddMonths(3).AddDays(-1);
                case SelPeriodTypeEnum.Year:
                    return periodStart.AddYears(1).AddDays(-1);
                case SelPeriodTypeEnum.Custom:
                    return periodEnd;
                default:
                    return periodEnd;
            }
        }


        /// <summary>
        /// Recomputes IsSelectable so that days lying wholly in the future can't be picked unless
        /// future selection is on. This runs before the base class raises DayRender, so handlers of
        /// that event see the adjusted value and can still change it.
        /// </summary>
        protected override void OnDayRender(TableCell cell, CalendarDay day) {
            Period period = new Period(day.Date, day.Date, false);
            day.IsSelectable = _futureSelectionEnabled || !period.IsAllInFuture;
            if (day.IsWeekend && !day.IsSelected) {
            }
            if ((day.Date.CompareTo(fStartDate) >= 0) && (day.Date.CompareTo(fEndDate) <= 0)) {
            }
            if (period.getNextPeriod().IsAllInFuture) {
            }
            base.OnDayRender(cell, day);
        }


        /// <summary>
        /// Rebuilds SelectedDates from the bounds, one entry per day inclusive, but only when the
        /// list is empty or its first or last entry differs; 1 to 3 Mar gives three entries. A
        /// reversed range collapses to the single start day because the end is moved onto the
        /// start.
        /// </summary>
        protected void setSelectedDatesByStartEnd() {
            bool update = false;
            if ((SelectedDates != null) && (SelectedDates.Count > 0)) {
                if ((fStartDate != SelectedDates[0]) || (fEndDate != SelectedDates[SelectedDates.Count - 1])) {
                    update = true;
                }
            }
            else {
                update = true;
            }

            if (update) {
                SelectedDates.Clear();
                int cnt = 0;
                if (fEndDate.CompareTo(fStartDate) < 0)
                    fEndDate = fStartDate;
                while (fStartDate.AddDays(cnt).CompareTo(fEndDate) <= 0) {
                    DateTime value = fStartDate.AddDays(cnt);
                    SelectedDates.Add(value);
                    cnt++;
                }
            }
        }


        /// <summary>
        /// Selects 1 Jan to 31 Dec of year y, or of the current year when y isn't positive, then
        /// raises SelectionChanged through the override, which copies the same bounds back.
        /// </summary>
        private void selectYear(int y) {
            if (y <= 0)
                y = DateTime.Today.Year;
            fStartDate = new DateTime(y, 1, 1);
            fEndDate = fStartDate.AddYears(1).AddDays(-1);
            setSelectedDatesByStartEnd();

            OnSelectionChanged();
        }


        /// <summary>
        /// Selects daysCount days starting dayNumber days after dateZenith: day 2557 with count 120
        /// gives 1 Jan 2007 to 30 Apr 2007. A count of 0 puts the end before the start, which
        /// setSelectedDatesByStartEnd collapses to one day.
        /// </summary>
        private void selectRange(int dayNumber, int daysCount) {
            fStartDate = dateZenith.AddDays(dayNumber);
            fEndDate = fStartDate.AddDays(daysCount - 1);
            setSelectedDatesByStartEnd();
            OnSelectionChanged();
        }


        /// <summary>
        /// A week-selector link is shown only for rows starting on or before today, unless future
        /// selection is allowed.
        /// </summary>
        private bool getWeekSelectorLinkEnabled(DateTime date) {
            return _futureSelectionEnabled || !(date.CompareTo(DateTime.Today) > 0);
        }


        /// <summary>
        /// Resynchronises SelectedDates with the bounds after all postback handlers have run, so
        /// the grid shows any bounds they changed.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            setSelectedDatesByStartEnd();
            base.OnPreRender(e);
        }


        /// <summary>
        /// Wraps text in a postback hyperlink that carries arg, or returns the text bare when
        /// hasLink is false or there is no Page to build the script. The link color falls back from
        /// foreColor to the control's ForeColor and then to black.
        /// </summary>
        private string BuildLink(string arg, string text, Color foreColor, bool hasLink) {
            string str = string.Empty;
            hasLink = (this.Page != null) && hasLink;
            if (hasLink) {
                str = "<a href=\"";
                str = str + this.Page.ClientScript.GetPostBackClientHyperlink(this, arg);
                str = str + "\"";
                Color color = !foreColor.IsEmpty ? foreColor : (this.ForeColor.IsEmpty ? Color.Black : this.ForeColor);
                str = str + " style=color:" + ColorTranslator.ToHtml(color);
                str = str + ">";
                str = str + text;
                str = str + "</a>";
            }
            else {
                str = str + text;
            }
            return str;
        }


        /// <summary>
        /// Day code for postback arguments: whole days since 1 Jan 2000, so 2 Jan 2000 gives 1 and
        /// earlier dates give negative numbers.
        /// </summary>
        private int GetDaysFromZenith(DateTime date) {
            return date.Subtract(dateZenith).Days;
        }


        /// <summary>
        /// Gives the same day code as GetDaysFromZenith, counted from 1 Jan 2007 plus that date's
        /// offset from 1 Jan 2000: seven years, of which 2000 and 2004 are leap years, make 7 × 365
        /// + 2 = 2557.
        /// </summary>
        private int getDayNumber(DateTime value) {
            DateTime dtBase = new DateTime(2007, 1, 1);
            return (value - dtBase).Days + 2557; // 1.1.2007 = 2557
        }


        /// <summary>
        /// Draws the month grid as one table that copies the base control's spacing, style,
        /// attributes and ID. Caption, title row, day header and day rows are written in that
        /// order; the Table object supplies only the begin and end tags, and the rows go straight
        /// to the writer.
        /// </summary>
        protected virtual void RenderStandard(HtmlTextWriter writer) {
            Table table = new Table();
            table.CellSpacing = base.CellSpacing;
            table.CellPadding = base.CellPadding;
            if (base.ControlStyleCreated) {
                table.ControlStyle.CopyFrom(base.ControlStyle);
            }
            table.CopyBaseAttributes(this);
            table.ID = this.ID;
            if (base.ShowGridLines) {
                table.GridLines = GridLines.Both;
            }
            table.RenderBeginTag(writer);
            if (base.Caption != "") {
                WriteCaption(writer);
            }
            if (base.ShowTitle) {
                WriteTitle(writer);
            }
            if (base.ShowDayHeader) {
                WriteDayHeader(writer);
            }
            WriteDays(writer);
            table.RenderEndTag(writer);
        }


        /// <summary>
        /// Align is added before the begin tag so the writer puts it on the caption element.
        /// </summary>
        private void WriteCaption(HtmlTextWriter writer) {
            if (CaptionAlign != TableCaptionAlign.NotSet) {
                writer.AddAttribute(HtmlTextWriterAttribute.Align, CaptionAlign.ToString());
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Caption);
            writer.Write(Caption);
            writer.RenderEndTag();
        }


        /// <summary>
        /// The title row spans 8 columns when there is a week-selector column and 7 otherwise. It
        /// holds a nested full-width table: a 15% prev link, the 70% month name, then the same cell
        /// object reused, right-aligned, for the next link. Prev/next links post "V" plus the day
        /// code of the 1st of the neighbouring month. The title background falls back to silver
        /// when TitleStyle sets none.
        /// </summary>
        private void WriteTitle(HtmlTextWriter writer) {
            TableCell nextPrevCell = null;
            TableCell titleCell = new TableCell();
            Table titleTable = new Table();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            titleCell.ColumnSpan = HasWeekSelectors(SelectionMode) ? 8 : 7;
            if ((TitleStyle != null) && !TitleStyle.IsEmpty && !TitleStyle.BackColor.IsEmpty) {
                titleCell.BackColor = TitleStyle.BackColor;
            }
            else {
                titleCell.BackColor = Color.Silver;
            }
            titleCell.RenderBeginTag(writer);
            titleTable.Width = Unit.Percentage(100);
            if ((TitleStyle != null) && !TitleStyle.IsEmpty) {
                titleTable.ApplyStyle(TitleStyle);
            }
            titleTable.RenderBeginTag(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (ShowNextPrevMonth) {
                nextPrevCell = new TableCell();
                nextPrevCell.ApplyStyle(NextPrevStyle);
                nextPrevCell.Width = Unit.Percentage(15);
                DateTime prevMonth = GetGlobalCalendar().AddMonths(DisplayDate, -1);
                // Moves to the 1st of the month reached: from 31 Mar, AddMonths(-1) gives 28 Feb,
                // and subtracting 28 - 1 = 27 days gives 1 Feb.
                prevMonth = GetGlobalCalendar().AddDays(prevMonth, -GetGlobalCalendar().GetDayOfMonth(prevMonth) + 1);
                nextPrevCell.RenderBeginTag(writer);
                writer.Write(BuildLink("V" + GetDaysFromZenith(prevMonth), GetNextPrevFormatText(prevMonth, false), nextPrevCell.ForeColor, this.Enabled));
                nextPrevCell.RenderEndTag(writer);
            }
            TableCell monthCell = new TableCell();
            monthCell.Width = Unit.Percentage(70);
            monthCell.HorizontalAlign = HorizontalAlign.Center;
            monthCell.RenderBeginTag(writer);
            string monthText = dateInfo.GetMonthName(GetGlobalCalendar().GetMonth(DisplayDate));
            if (TitleFormat == TitleFormat.MonthYear) {
                monthText = monthText + " " + DisplayDate.Year.ToString();
            }
            writer.Write(monthText);
            monthCell.RenderEndTag(writer);
            if (ShowNextPrevMonth) {
                DateTime nextMonth = GetGlobalCalendar().AddMonths(DisplayDate, 1);
                nextMonth = GetGlobalCalendar().AddDays(nextMonth, -GetGlobalCalendar().GetDayOfMonth(nextMonth) + 1);
                nextPrevCell.HorizontalAlign = HorizontalAlign.Right;
                nextPrevCell.RenderBeginTag(writer);
                writer.Write(BuildLink("V" + GetDaysFromZenith(nextMonth), GetNextPrevFormatText(nextMonth, true), nextPrevCell.ForeColor, this.Enabled));
                nextPrevCell.RenderEndTag(writer);
            }
            writer.RenderEndTag();
            titleTable.RenderEndTag(writer);
            titleCell.RenderEndTag(writer);
            writer.RenderEndTag();
        }


        /// <summary>
        /// Month names are used when NextPrevFormat asks for them; any other format uses the image
        /// texts.
        /// </summary>
        private string GetNextPrevFormatText(DateTime date, bool next) {
            string text;
            switch (NextPrevFormat) {
                case NextPrevFormat.FullMonth:
                    text = dateInfo.GetMonthName(GetGlobalCalendar().GetMonth(date));
                    break;
                case NextPrevFormat.ShortMonth:
                    text = dateInfo.GetAbbreviatedMonthName(GetGlobalCalendar().GetMonth(date));
                    break;
                default:
                    text = next ? NextMonthText : PrevMonthText;
                    break;
            }
            return text;
        }


        /// <summary>
        /// Writes the weekday header row, starting with a corner cell that lines up with the
        /// week-selector column. In DayWeek mode the corner cell is empty. In DayWeekMonth mode it
        /// links to the whole displayed month with "R" + the 1st's day code + its day count, so a
        /// 31-day month ends in "31" and February in "28" or "29".
        /// </summary>
        private void WriteDayHeader(HtmlTextWriter writer) {
            DayOfWeek startDayOfWeek = this.DisplayFirstDayOfWeek;
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            TableCell cell;
            if (SelectionMode == CalendarSelectionMode.DayWeek) {
                cell = new TableCell();
                cell.HorizontalAlign = HorizontalAlign.Center;
                cell.ApplyStyle(this.DayHeaderStyle);
                cell.RenderBeginTag(writer);
                cell.RenderEndTag(writer);
            }
            else if (SelectionMode == CalendarSelectionMode.DayWeekMonth) {
                TableCell monthCell = new TableCell();
                monthCell.ApplyStyle(SelectorStyle);
                monthCell.HorizontalAlign = HorizontalAlign.Center;
                monthCell.RenderBeginTag(writer);
                DateTime firstMonthDate = new DateTime(DisplayDate.Year, DisplayDate.Month, 1);
                int just = DateTime.DaysInMonth(DisplayDate.Year, DisplayDate.Month);
                writer.Write(BuildLink("R" + GetDaysFromZenith(firstMonthDate) + just.ToString(), SelectMonthText, DayHeaderStyle.ForeColor, this.Enabled));
                monthCell.RenderEndTag(writer);
            }
            // Day names start at DisplayFirstDayOfWeek and wrap from Saturday (6) to Sunday (0)
            // until the start day comes round again, so exactly seven cells are written.
            int dayOfWeek = (int)startDayOfWeek;
            int week = (int)startDayOfWeek;
            while (true) {
                DayOfWeek dow = (DayOfWeek)dayOfWeek;
                string dayName = dateInfo.GetDayName(dow);
                if (UseAccessibleHeader) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Abbr, dayName);
                    writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                    cell = new TableHeaderCell();
                }
                else {
                    cell = new TableCell();
                }
                cell.HorizontalAlign = HorizontalAlign.Center;
                cell.ApplyStyle(this.DayHeaderStyle);
                cell.RenderBeginTag(writer);
                switch (DayNameFormat) {
                    case DayNameFormat.FirstLetter:
                        dayName = dayName.Substring(0, 1);
                        break;
                    case DayNameFormat.FirstTwoLetters:
                        dayName = dayName.Substring(0, 2);
                        break;
                    case DayNameFormat.Full:
                        break;
                    // Formats not handled above, such as Short, use the culture's abbreviated day
                    // name.
                    default:
                        dayName = dateInfo.GetAbbreviatedDayName(dow);
                        break;
                }
                writer.Write(dayName);
                cell.RenderEndTag(writer);
                if (dayOfWeek < (daysInAWeek - 1)) {
                    dayOfWeek++;
                }
                else {
                    dayOfWeek = 0;
                }
                if (dayOfWeek == week) {
                    break;
                }
            }
            writer.RenderEndTag();
        }


        /// <summary>
        /// Finds the first grid cell by stepping back from the 1st of the month to the grid's first
        /// weekday. If the 1st already falls on that weekday, a whole week is prepended so the grid
        /// always starts in the previous month. Rows of seven are written until 42 days from the
        /// first cell are done, so every month shows six rows: March 2021 starts on a Monday, so
        /// with Monday first the grid runs from 22 Feb to 4 Apr.
        /// </summary>
        private void WriteDays(HtmlTextWriter writer) {
            DateTime visibleDateFirstDayInMonth = new DateTime(DisplayDate.Year, DisplayDate.Month, 1);
            int cnt = 0;
            for (; cnt < daysInAWeek; cnt++) {
                if (visibleDateFirstDayInMonth.DayOfWeek == DisplayFirstDayOfWeek) {
                    break;
                }
                visibleDateFirstDayInMonth = GetGlobalCalendar().AddDays(visibleDateFirstDayInMonth, -1);
            }
            if (cnt == 0)
                visibleDateFirstDayInMonth = GetGlobalCalendar().AddDays(visibleDateFirstDayInMonth, -1 * daysInAWeek);
            TableCell weekSelectorCell = null;
            DateTime tmp = GetGlobalCalendar().AddDays(visibleDateFirstDayInMonth, 6 * daysInAWeek);
            while (true) {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (HasWeekSelectors(SelectionMode)) {
                    if (weekSelectorCell == null) {
                        weekSelectorCell = new TableCell();
                        weekSelectorCell.ApplyStyle(SelectorStyle);
                        weekSelectorCell.HorizontalAlign = HorizontalAlign.Center;
                        weekSelectorCell.Width = Unit.Percentage(GetCellWidth());
                    }
                    weekSelectorCell.RenderBeginTag(writer);
                    if (getWeekSelectorLinkEnabled(visibleDateFirstDayInMonth)) {
                        // Each row's selector picks seven days from the row's first cell, sent as
                        // "R" + day code + "07".
                        writer.Write(BuildLink("R" + GetDaysFromZenith(visibleDateFirstDayInMonth) + "07", SelectWeekText, weekSelectorCell.ForeColor, this.Enabled));
                    }
                    else {
                        writer.Write(_selectFutureWeekText);
                    }
                    weekSelectorCell.RenderEndTag(writer);
                }
                for (int dayIndex = 0; dayIndex < daysInAWeek; dayIndex++) {
                    WriteDay(visibleDateFirstDayInMonth, writer);
                    visibleDateFirstDayInMonth = GetGlobalCalendar().AddDays(visibleDateFirstDayInMonth, 1);
                }
                writer.RenderEndTag();
                if (visibleDateFirstDayInMonth >= tmp) break;

            }
        }


        /// <summary>
        /// Builds the CalendarDay and lets OnDayRender, and DayRender handlers through it, adjust
        /// it. Styles are then layered so that set properties of a later CopyFrom win, in the order
        /// day, weekend, today, other month, selected. Selected days default to a silver background
        /// and white text unless SelectedDayStyle overrides them.
        /// </summary>
        private void WriteDay(DateTime date, HtmlTextWriter writer) {
            Style style = new Style();
            TableCell cell = new TableCell();
            CalendarDay day = new CalendarDay(date, IsWeekEnd(date.DayOfWeek), date == TodaysDate, SelectedDates.Contains(date), GetGlobalCalendar().GetMonth(VisibleDate) != GetGlobalCalendar().GetMonth(date), date.Day.ToString());
            day.IsSelectable = SelectionMode != CalendarSelectionMode.None;
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Width = Unit.Percentage(GetCellWidth());
            LiteralControl ctrl = new LiteralControl(day.DayNumberText);
            cell.Controls.Add(ctrl);
            OnDayRender(cell, day);
            if ((DayStyle != null) && !DayStyle.IsEmpty) {
                style.CopyFrom(DayStyle);
            }
            if (day.IsWeekend && (WeekendDayStyle != null) && !WeekendDayStyle.IsEmpty) {
                style.CopyFrom(WeekendDayStyle);
            }
            if (day.IsToday && (TodayDayStyle != null) && !TodayDayStyle.IsEmpty) {
                style.CopyFrom(TodayDayStyle);
            }
            if (day.IsOtherMonth && (OtherMonthDayStyle != null) && !OtherMonthDayStyle.IsEmpty) {
                style.CopyFrom(OtherMonthDayStyle);
            }
            if (day.IsSelected && this.Enabled) {
                style.BackColor = System.Drawing.Color.Silver;
                style.ForeColor = System.Drawing.Color.White;
                if ((SelectedDayStyle != null) && !SelectedDayStyle.IsEmpty) {
                    style.CopyFrom(SelectedDayStyle);
                }
            }
            cell.ApplyStyle(style);
            // The literal is rewritten only after styling so the link color follows the cell's
            // final ForeColor. Its argument is the bare day code, which RaisePostBackEvent hands
            // to the base class, and the day is a link only when it is selectable and the control
            // is enabled.
            ctrl.Text = BuildLink(GetDaysFromZenith(date).ToString(), day.DayNumberText, cell.ForeColor, day.IsSelectable && this.Enabled);
            cell.RenderControl(writer);
        }


        /// <summary>
        /// Sets dateInfo from the current culture before anything else, because the title and
        /// header code read it. The image texts get "~/" replaced with the application path; once
        /// replaced no "~/" remains, so a later Render changes nothing more. Output is one div
        /// holding the prev/next bar, then the month grid (month view), the year grid (year view)
        /// or nothing (custom view), then the from-to inputs and the view selector.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            dateInfo = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
            PrevMonthText = PrevMonthText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
            NextMonthText = NextMonthText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
            writer.Write("<div class=\"calendar\">");
            RenderPrevNextPeriod(writer);
            if (fStandard) {
                SelectWeekText = SelectWeekText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
                SelectFutureWeekText = SelectFutureWeekText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
                // The whole-month selector is hidden when VisibleDate lies after today and future
                // selection is off.
                if (_futureSelectionEnabled || !(VisibleDate.CompareTo(DateTime.Today) > 0))
                    SelectMonthText = SelectMonthText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
                else
                    SelectMonthText = "";
                RenderStandard(writer);
            }
            else {
                switch (fPeriodType) {
                    case ViewPeriodTypeEnum.Year:
                        RenderYear(writer);
                        break;
                    case ViewPeriodTypeEnum.Custom:
                        break;
                    default:
                        RenderStandard(writer);
                        break;
                }
            }
            RenderCustom(writer);
            RenderSelector(writer);
            if (_debugEnabled) {
            }
            writer.Write("<span>" + _debug + "</span>");
            writer.Write("</div>");
        }


        /// <summary>
        /// The select's name is the control's UniqueID, so its value comes back to LoadPostData
        /// under postDataKey. Its onchange posts back with an empty argument, which
        /// RaisePostBackEvent ignores, so the view change takes effect in LoadPostData. The custom
        /// option is listed only when _ownCalendarTypeEnabled is set.
        /// </summary>
        private void RenderSelector(HtmlTextWriter writer) {
            string postUrl = "javascript:" + this.Page.ClientScript.GetPostBackEventReference(this, "");
            string text = "";
            string selected = "";

            text = "<div class=\"periodType\">" + _periodTypeText + "<select class=\"periodType\" name=\"" + this.UniqueID + "\"" + " onchange=\"" + postUrl + "\"" + " id=\"" + this.ClientID + "\"" + "> \n";
            if (fPeriodType == ViewPeriodTypeEnum.Month) selected = " selected=\"selected\""; else selected = "";
            text += "\t<option value=\"month\"" + selected + ">" + _DisplayMonthText + "&nbsp;&nbsp;</option>\n";
            selected = "";
            if (fPeriodType == ViewPeriodTypeEnum.Year) selected = " selected=\"selected\""; else selected = "";
            text += "\t<option value=\"year\"" + selected + ">" + _DisplayYearText + "</option>\n";
            selected = "";
            if (_ownCalendarTypeEnabled) {
                if (fPeriodType == ViewPeriodTypeEnum.Custom) selected = " selected=\"selected\""; else selected = "";
                text += "\t<option value=\"custom\"" + selected + ">" + _DisplayOwnText + "</option>\n";
            }
            text += "</select></div>";

            writer.Write(text);
        }


        /// <summary>
        /// Writes a bar with a link to the previous period, the current period's label and a link
        /// to the next period; both links are range postbacks built from the selection's
        /// neighbours. When the next period lies wholly in the future and future selection is off,
        /// the next link becomes the grey image without a link.
        /// </summary>
        private void RenderPrevNextPeriod(HtmlTextWriter writer) {
            Period period = new Period(fStartDate, fEndDate, false);
            Period prevPeriod = period.getPrevPeriod();

            Period nextPeriod = period.getNextPeriod();

            string prevPeriodPostUrl = getPostBackUrl("R", prevPeriod);
            string nextPeriodPostUrl = getPostBackUrl("R", nextPeriod);

            string prevTitle = _prevPeriodTitle + " " + getDescription(prevPeriod);
            string nextTitle = _nextPeriodTitle + " " + getDescription(nextPeriod);

            _nextPeriodText = _nextPeriodText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");
            _prevPeriodText = _prevPeriodText.Replace("~/", this.Page.Request.ApplicationPath.TrimEnd('/') + "/");

            string result = "<table class=\"PrevNextSelection\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\"><tr>" +
                "<td>" + "<a href=\"" + prevPeriodPostUrl + "\"" + " title=\"" + prevTitle + "\">" + _prevPeriodText + "</a></td>" +
                "<td align=\"center\" title=\"" + _selectedPeriodTitle + "\">" + getDescription(period) + "</td>";

            if (_futureSelectionEnabled || !nextPeriod.IsAllInFuture) {
                result += "<td width=\"10\"><a href=\"" + nextPeriodPostUrl + "\"" + " title=\"" + nextTitle + "\">" + _nextPeriodText + "</a></td>";
            }
            else {
                result += "<td width=\"10\">" + _nextPeriodText.Replace("next.gif", "next_grey.gif") + "</td>";
            }
            result += "</tr></table>";
            writer.Write(result);
        }


        /// <summary>
        /// Only "V", in any case, gives a script URL carrying "V" + day code; any other op gives an
        /// empty string.
        /// </summary>
        private string getPostBackUrl(string Op, DateTime date) {
            string s1 = getDayNumber(date).ToString();
            if (Op.ToUpper() == "V") { // view - zapne view na vybrany mesic
                return "javascript:" + this.Page.ClientScript.GetPostBackEventReference(this, Op + s1);
            }
            else return "";
        }


        /// <summary>
        /// Encodes a period as "R" + start day code + two-digit day count: a 5-day period gives
        /// "05" and a 91-day quarter gives "91". A count of three or more digits can't fit in two,
        /// so it becomes "Range-start-count", which RaisePostBackEvent handles itself. Year periods
        /// always take the "Year-yyyy" form through the recursive call.
        /// </summary>
        private string getPostBackUrl(string Op, Period period) {
            string s1 = getDayNumber(period.StartDate).ToString();
            string s2 = period.getDaysCount().ToString();
            if (s2.Length == 1) s2 = "0" + s2;
            if (s2.Length > 2) s2 = "-1";

            if (Op.ToUpper() == "R") { // range - urcity den od i do
                if (period.SelType != SelPeriodTypeEnum.Year)
                    return "javascript:" + this.Page.ClientScript.GetPostBackEventReference(this, s2 == "-1" ? "Range-" + s1 + "-" + period.getDaysCount() : Op + s1 + s2);
                else
                    return getPostBackUrl("Year", period);
            }
            else if (Op.ToUpper() == "YEAR") { // rok od 1.1.do 31.12.
                return "javascript:" + this.Page.ClientScript.GetPostBackEventReference(this, "Year-" + period.StartDate.Year);
            }
            else return "";
        }


        /// <summary>
        /// Year view: a header with links to the previous and next years (as "V" postbacks to their
        /// 1 Jan, omitted for a year lying wholly in the future) and the displayed year, whose link
        /// selects the whole year. Below it, four rows each start with a quarter link followed by
        /// that quarter's three months.
        /// </summary>
        private void RenderYear(HtmlTextWriter writer) {
            string options = "<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">";
            string prevPeriodPostUrl = "";
            string nextPeriodPostUrl = "";

            string zx;
            string zy;
            string sel_postUrl;
            string sel_ax = "";
            string sel_nx = "";
            string addClass = "";
            string dopl = "";



            Period lastPeriodYear = new Period(new DateTime(DisplayDate.Year - 1, 1, 1), SelPeriodTypeEnum.Year, false);
            if (!lastPeriodYear.IsAllInFuture) {
                prevPeriodPostUrl =
                        "<a href=\"" +
                        getPostBackUrl("V", new DateTime(DisplayDate.Year - 1, 1, 1)) +
                        "\">" + this.PrevMonthText + "</a>";
            }

            Period nextPeriodYear = new Period(new DateTime(DisplayDate.Year + 1, 1, 1), SelPeriodTypeEnum.Year, false);
            if (!nextPeriodYear.IsAllInFuture) {
                nextPeriodPostUrl =
                        "<a href=\"" +
                        getPostBackUrl("V", new DateTime(DisplayDate.Year + 1, 1, 1)) +
                        "\">" + this.NextMonthText + "</a>";
            }

            Period selectedYear = new Period(new DateTime(DisplayDate.Year, 1, 1), SelPeriodTypeEnum.Year, false);
            if (!selectedYear.IsAllInFuture) {
                sel_ax = "<a href=\"" +
                getPostBackUrl("Year", selectedYear)
                + "\">";
                sel_nx = "</a>";
            }
            string selectedYearPostUrl = sel_ax + DisplayDate.Year + sel_nx;

            // _yearFormat receives the link markup as a string; a string argument ignores the
            // "yyyy" specifier, so the markup is inserted as it is.
            options += "<tr class=\"header\">\n<td colspan=\"4\"><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr>" +
                "<td width=\"5%\">" + prevPeriodPostUrl + "</td><td align=\"center\">" + String.Format(_yearFormat, selectedYearPostUrl) + "</td>" +
                "<td align=\"right\" width=\"5%\">" + nextPeriodPostUrl + "</td></tr></table></td>\n</tr>\n";
            DateTime tmpDate;
            Period tmpPeriod;
            bool existQuorter = false;
            Period selPeriod = new Period(fStartDate, fEndDate, false);
            for (int i = 1; i <= 12; i++) {
                // Months 1, 4, 7 and 10 start a row, and i / 3 + 1 gives 1, 2, 3 and 4 for them,
                // so the labels read Q1 to Q4. A quarter's day count (90 to 92) always has two
                // digits, so the "R" form needs no padding beyond what is shown.
                if (i % 3 == 1) {
                    tmpDate = new DateTime(DisplayDate.Year, 1, 1);
                    tmpDate = tmpDate.AddMonths(i - 1);
                    tmpPeriod = new Period(tmpDate, SelPeriodTypeEnum.Quorter, false);
                    zx = getDayNumber(tmpDate).ToString();
                    zy = tmpPeriod.getDaysCount().ToString();
                    if (zy.Length == 1) zy = "0" + zy;
                    sel_postUrl = "javascript:" + this.Page.ClientScript.GetPostBackEventReference(this, "R" + zx + zy);
                    sel_ax = "<a href=\"" + sel_postUrl + "\"" +
                        " title=\"" + getDescription(tmpPeriod) + "\">";
                    sel_nx = "</a>";
                    string q = "Q" + (i / 3 + 1).ToString(); // Q tady znamena ze se ma zobrazit "Q" a ne str. _selectQuoterText == ""
                    string q_suf = "";
                    if (_selectQuoterText != "") { // povoleny jiny text nez Q
                        q = _selectQuoterText;
                    }
                    else { // nahradni text q
                        q_suf = ":"; // tady se pak vypise Q2:
                    }
                    addClass = "";
                    if (selPeriod.isEqual(tmpPeriod)) existQuorter = true;
                    options += "<tr><td>" + sel_ax + q + sel_nx + q_suf + "</td>";
                }
                tmpDate = new DateTime(DisplayDate.Year, 1, 1);
                tmpDate = tmpDate.AddMonths(i - 1);
                tmpPeriod = new Period(tmpDate, SelPeriodTypeEnum.Month, false);
                sel_postUrl = getPostBackUrl("R", tmpPeriod);
                sel_ax = "<a href=\"" + sel_postUrl + "\"" +
                     " title=\"" + getDescription(tmpPeriod) + "\">";
                sel_nx = "</a>";
                // existQuorter carries over from month to month: once the selection equals the
                // quarter or a month, that month and the following ones are marked until a month
                // starts after the selection's end. A selected quarter therefore highlights its
                // three months, and a selected month highlights only itself.
                if (selPeriod.isEqual(tmpPeriod)) existQuorter = true;
                if (selPeriod.EndDate.CompareTo(tmpPeriod.StartDate) < 0) existQuorter = false; // pokud konec obdobi je pred mesicem
                addClass = "";
                if (existQuorter) {
                    addClass = "selectedDay";
                }
                // Months lying wholly in the future lose their link and get the "future" class,
                // which is joined to "selectedDay" with a space when both apply.
                if (tmpPeriod.IsAllInFuture) {
                    sel_postUrl = ""; sel_ax = ""; sel_nx = "";
                    if (addClass != "") addClass += " ";
                    addClass += "future";
                }
                dopl = "";
                if (addClass != "") dopl = " class=\"" + addClass + "\"";
                options += "<td" + dopl + ">&nbsp;" + sel_ax + String.Format("{0:MMMM}", tmpPeriod.StartDate) + sel_nx + "</td>";
                if (i % 3 == 0) {
                    options += "</tr>\n";
                }
            }

            options += "</table>";
            writer.Write(options);
        }


        /// <summary>
        /// Writes from and to text boxes named UniqueID + separator + DateFrom and DateTo, the keys
        /// LoadPostData reads, filled with the bounds in d/M/yyyy form. An OK button posts back
        /// with an empty argument, so the typed dates take effect through LoadPostData.
        /// </summary>
        private void RenderCustom(HtmlTextWriter writer) {
            writer.Write("<div class=\"custom\">");

            writer.Write(_dateFromText);
            writer.WriteBeginTag("input");
            writer.WriteAttribute("type", "text");
            writer.WriteAttribute("size", "12");
            writer.WriteAttribute("name", this.UniqueID + this.ClientIDSeparator + "DateFrom");
            writer.WriteAttribute("id", this.ClientID + this.ClientIDSeparator + "DateFrom");
            writer.WriteAttribute("value", String.Format("{0:d/M/yyyy}", fStartDate));
            writer.Write('>');
            writer.Write("<br />");
            writer.Write(_dateToText);
            writer.WriteBeginTag("input");
            writer.WriteAttribute("type", "text");
            writer.WriteAttribute("size", "12");
            writer.WriteAttribute("name", this.UniqueID + this.ClientIDSeparator + "DateTo");
            writer.WriteAttribute("id", this.ClientID + this.ClientIDSeparator + "DateTo");
            writer.WriteAttribute("value", String.Format("{0:d/M/yyyy}", fEndDate));
            writer.Write('>');
            string javascript = this.Page.ClientScript.GetPostBackEventReference(this, "");
            writer.WriteBeginTag("input");
            writer.WriteAttribute("type", "button");
            writer.WriteAttribute("onclick", javascript);
            writer.WriteAttribute("name", this.UniqueID);
            writer.WriteAttribute("id", this.ClientID + this.ClientIDSeparator + "ok");
            writer.WriteAttribute("value", "OK");
            writer.Write('>');
            writer.Write("</div>");
        }


        #region viewstate
        protected override void RenderContents(HtmlTextWriter writer) {
            base.RenderContents(writer);
        }


        public override void RenderBeginTag(HtmlTextWriter writer) {
            base.RenderBeginTag(writer);
        }


        public override void RenderControl(HtmlTextWriter writer) {
            base.RenderControl(writer);
        }


        protected override void RenderChildren(HtmlTextWriter writer) {
            base.RenderChildren(writer);
        }


        public override void RenderEndTag(HtmlTextWriter writer) {
            base.RenderEndTag(writer);
        }
        #endregion

        #region Eventy
        /// <summary>
        /// The weekend is fixed to Saturday and Sunday, whatever the culture.
        /// </summary>
        private bool IsWeekEnd(DayOfWeek day) {
            return (day == DayOfWeek.Saturday || day == DayOfWeek.Sunday);
        }
        #endregion

        #region Texty
        public string SelectQuoterText {
            get { return _selectQuoterText; }
            set { _selectQuoterText = value; }
        }
        public string PeriodTypeText { get { return _periodTypeText; } set { _periodTypeText = value; } }
        public string DateFromText { get { return _dateFromText; } set { _dateFromText = value; } }
        public string DateToText { get { return _dateToText; } set { _dateToText = value; } }
        /// <summary>
        /// Percent width of each day cell: 12 when there is a week-selector column, which also gets
        /// 12 (8 × 12 = 96), and 14 without it (7 × 14 = 98).
        /// </summary>
        private double GetCellWidth() {
            return (HasWeekSelectors(SelectionMode) ? 12 : 14);
        }
        #endregion


        /// <summary>
        /// Quarter number 1 to 4 as month / 3 rounded up: May gives 5 / 3 = 1, and 1 × 3 &lt; 5
        /// raises it to 2; June gives 6 / 3 = 2 with no rise.
        /// </summary>
        private int getQuorter(DateTime value) {
            int mesic = value.Month;
            int q = mesic / 3;
            if (q * 3 < mesic) q = q + 1;
            return q;
        }

        #region properties
        public string DisplayMonthText { get { return _DisplayMonthText; } set { _DisplayMonthText = value; } }
        public string DisplayYearText { get { return _DisplayYearText; } set { _DisplayYearText = value; } }
        public string DisplayOwnText { get { return _DisplayOwnText; } set { _DisplayOwnText = value; } }
        /// <summary>
        /// Title setters call updateTexts so the base Calendar's image texts pick up the new
        /// tooltip.
        /// </summary>
        public string SelectWeekTitle { get { return _selectWeekTitle; } set { _selectWeekTitle = value; updateTexts(); } }
        public string SelectFutureWeekTitle { get { return _selectFutureWeekTitle; } set { _selectFutureWeekTitle = value; updateTexts(); } }
        public string SelectFutureWeekText { get { return _selectFutureWeekText; } set { _selectFutureWeekText = value; } }
        public string SelectMonthTitle { get { return _selectMonthTitle; } set { _selectMonthTitle = value; updateTexts(); } }
        public string SelectedPeriodTitle { get { return _selectedPeriodTitle; } set { _selectedPeriodTitle = value; updateTexts(); } }

        public string NextPeriodTitle { get { return _nextPeriodTitle; } set { _nextPeriodTitle = value; updateTexts(); } }
        public string PrevPeriodTitle { get { return _prevPeriodTitle; } set { _prevPeriodTitle = value; updateTexts(); } }
        public string PrevMonthTitle { get { return _prevMonthTitle; } set { _prevMonthTitle = value; updateTexts(); } }
        public string NextMonthTitle { get { return _nextMonthTitle; } set { _nextMonthTitle = value; updateTexts(); } }
        public string DateFormat { get { return _dateFormat; } set { _dateFormat = value; } }
        public string WeekFormat { get { return _weekFormat; } set { _weekFormat = value; } }
        public string MonthFormat { get { return _monthFormat; } set { _monthFormat = value; } }
        public string QuorterFormat { get { return _quorterFormat; } set { _quorterFormat = value; } }
        public string YearFormat { get { return _yearFormat; } set { _yearFormat = value; } }


        /// <summary>
        /// Uses the same backing field as SelectQuoterText, so both names read and write one value.
        /// </summary>
        public string SelectQuorterText {
            get { return _selectQuoterText; }
            set { _selectQuoterText = value; }
        }
        #endregion properties


        #region Events
        public event EventHandler PeriodTypeChanged;
        /// <summary>
        /// Raises PeriodTypeChanged only when a handler is attached.
        /// </summary>
        private void OnPeriodTypeChanged(EventArgs e) {
            if (PeriodTypeChanged == null) {
            }
            else {
                PeriodTypeChanged(this, e);
            }
        }
        #endregion events


        #region Custom period implementation
        /// <summary>
        /// Dispatches postback arguments. View names switch the view. Empty arguments from the view
        /// selector and the OK button do nothing here, since their data is applied in LoadPostData.
        /// "Year-yyyy" and "Range-start-count" are decoded here, and anything else, such as a bare
        /// day code or the "R" and "V" forms, goes to the base Calendar.
        /// </summary>
        protected override void RaisePostBackEvent(string eventArgument) {
            switch (eventArgument) {
                case "custom":
                case "year":
                case "month":
                    DoViewChanged(eventArgument);
                    break;
                case "":
                    break;
                default:
                    if (eventArgument.StartsWith("Year-")) {
                        selectYear(Func.asInteger(eventArgument.Substring(5)));
                    }
                    else if (eventArgument.StartsWith("Range-")) {
                        // "Range-2557-120" splits into "2557" and "120", the start day code and
                        // the day count.
                        string[] parts = eventArgument.Substring(6).Split('-');
                        selectRange(Func.asInteger(parts[0]), Func.asInteger(parts[1]));
                    }
                    else {
                        base.RaisePostBackEvent(eventArgument);
                    }
                    break;
            }
        }


        /// <summary>
        /// Applies posted data at once. A recognised view name from the selector switches the view.
        /// Then, when both boxes are non-empty and parse with Convert.ToDateTime under the current
        /// culture, a changed pair replaces the bounds, rebuilds SelectedDates and raises
        /// SelectionChanged. It always returns false, so the page never calls
        /// RaisePostDataChangedEvent.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection) {
            string newPeriodType = postCollection[postDataKey];
            if ((newPeriodType == "year") || (newPeriodType == "month") || (newPeriodType == "custom")) {
                DoViewChanged(newPeriodType);
            }
            string newDateFrom = postCollection[postDataKey + this.ClientIDSeparator + "DateFrom"];
            string newDateTo = postCollection[postDataKey + this.ClientIDSeparator + "DateTo"];
            if (!String.IsNullOrEmpty(newDateFrom) && !String.IsNullOrEmpty(newDateTo)) {
                // Both values are parsed before either bound is assigned, so a failure in the
                // second one leaves the range unchanged.
                try {
                    DateTime fnewdf = Convert.ToDateTime(newDateFrom);
                    DateTime fnewdt = Convert.ToDateTime(newDateTo);
                    if ((fnewdf != fStartDate) || (fnewdt != fEndDate)) {
                        fStartDate = fnewdf;
                        fEndDate = fnewdt;
                        setSelectedDatesByStartEnd();
                        OnSelectionChanged();
                    }
                }
                catch (Exception) {
                    return false;
                }

            }
            return false;
        }


        /// <summary>
        /// Nothing to do here: LoadPostData applies all changes itself and returns false.
        /// </summary>
        public void RaisePostDataChangedEvent() {
        }
        #endregion Custom period implementation        
    }
}
