/*
 * Models a half-open span of time, with from inclusive and to exclusive, and classifies it as a
 * calendar year, month, Monday-based week, single day or custom span. The constructors and the
 * static helpers getFrom, getTo and getCurrentPeriod align a date to the start of a period type
 * and derive the exclusive end from that start. The PeriodType property works out the type again
 * from the two fields on every read, so NextPeriod, PrevPeriod and ToString follow the current
 * field values. Because both fields are public and writable, changing one can turn a month into a
 * custom span. Week numbering treats the week containing 1 January as week 1.
 */
using System;
using System.Globalization;

namespace Quaretix.InShop.Designer.GUI.Components {
    /// <summary>
    /// Reprezentuje časové období
    /// </summary>
    public class Period {
        /// <summary>
        /// Od
        /// </summary>
        public DateTime from;
        /// <summary>
        /// Do
        /// </summary>
        public DateTime to;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="from">Od</param>
        /// <param name="to">Do</param>
        public Period(DateTime from, DateTime to) {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="from">Od</param>
        /// <param name="to">Do</param>
        public Period(DateTime from, DateTime to, bool expandTo) {
            this.from = from;
            // With expandTo set, to is treated as an inclusive last day and moved one day later to
            // become the exclusive end. For example, the 5th to the 7th becomes the 5th to the
            // 8th, so Contains accepts every moment of the 7th when to is at midnight.
            if (expandTo)
                this.to = to.AddDays(1);
            else
                this.to = to;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="Year">Rok</param>
        /// <param name="Month">Měsíc</param>
        public Period(int Year, int Month) {
            from = new DateTime(Year, Month, 1);
            to = from.AddMonths(1);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="Year">Rok</param>
        /// <param name="WeekOrMonth"></param>
        /// <param name="type"></param>
        public Period(int Year, int WeekOrMonth, PeriodTypeEnum type) {

            // Here WeekOrMonth is a week number: week 1 is the Monday-started week that contains 1
            // January, even if it begins in December of the previous year.
            if (type == PeriodTypeEnum.Week) {

                DateTime firstYearDay = new DateTime(Year, 1, 1);
                int firstYearWeekDay = getWeekDay(firstYearDay);
                // getWeekDay gives Monday 1 to Sunday 7, so going back weekday minus one days
                // reaches the Monday on or before 1 January. If 1 January is a Wednesday (3), the
                // week starts two days earlier, on 30 December.
                DateTime firstWeekFirstDay = firstYearDay.AddDays(1 - firstYearWeekDay);
                DateTime firstWeekLastDay = firstWeekFirstDay.AddDays(7);
                Period seekedPeriod = new Period(firstWeekFirstDay, firstWeekLastDay);

                // Each NextPeriod call sees a midnight Monday start and a seven-day length,
                // classifies it as Week and moves exactly seven days. Week N therefore starts
                // 7*(N-1) days after week 1, and a WeekOrMonth of 1 or less keeps week 1.
                for (int i = 1; i < WeekOrMonth; i++) {
                    seekedPeriod = seekedPeriod.NextPeriod;
                }
                from = seekedPeriod.from;
                to = seekedPeriod.to;

            } else if (type == PeriodTypeEnum.Month) {
                // The month must be 1 to 12, otherwise the DateTime constructor throws
                // ArgumentOutOfRangeException.
                DateTime start = new DateTime(Year, WeekOrMonth, 1);
                from = start;
                to = start.AddMonths(1);
            } else {
                // This constructor handles only Week and Month; Year, Day and Custom throw.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="Year">Rok</param>
        public Period(int Year) {
            from = new DateTime(Year, 1, 1);
            to = from.AddYears(1);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="from"></param>
        /// <param name="type"></param>
        public Period(DateTime from, PeriodTypeEnum type) {
            this.from = from;
            // from is used as given, without aligning it to the start of the type. A Month period
            // started on the 15th therefore ends on the 15th of the next month and is classified
            // as Custom.
            to = getTo(from, type);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="source"></param>
        /// <param name="periodType"></param>
        public Period(Period source, PeriodTypeEnum periodType) {
            // When the source span covers today, the result is the current period of the requested
            // type, such as the current week, rather than the week in which source starts.
            if (source.Contains(DateTime.Today)) {
                Period act = getCurrentPeriod(periodType);
                from = act.from;
                to = act.to;
            } else {
                // Otherwise the start of source is aligned down to the start of the requested
                // type, and the end is derived from that aligned start.
                from = getFrom(source.from, periodType);
                to = getTo(from, periodType);
            }
        }

        /// <summary>
        /// Vrací typ období
        /// </summary>
        public PeriodTypeEnum PeriodType {
            get { return getPeriodType(); }
        }

        /// <summary>
        /// Vrací následující období
        /// </summary>
        public Period NextPeriod {
            get { return getNextPeriod(); }
        }

        /// <summary>
        /// Vrací předchozí období
        /// </summary>
        public Period PrevPeriod {
            get { return getPrevPeriod(); }
        }

        /// <summary>
        /// Vrací aktuální období
        /// </summary>
        /// <param name="type">Typ období</param>
        /// <returns>Aktuální období</returns>
        public static Period getCurrentPeriod(PeriodTypeEnum type) {
            // Results start at today's midnight. Month, Custom and any unknown value all give the
            // current calendar month.
            DateTime start;
            int weekday;
            switch (type) {
                case PeriodTypeEnum.Year:
                    start = new DateTime(DateTime.Today.Year, 1, 1);
                    return new Period(start, start.AddYears(1));
                case PeriodTypeEnum.Week:
                    weekday = getWeekDay(DateTime.Today);
                    start = DateTime.Today.AddDays(1 - weekday);
                    return new Period(start, start.AddDays(7));
                case PeriodTypeEnum.Day:
                    return new Period(DateTime.Today, DateTime.Today.AddDays(1));
                case PeriodTypeEnum.Month:
                case PeriodTypeEnum.Custom:
                default://PeriodTypeEnum.Month
                    // Going back Day minus one days reaches the 1st of the month; on the 17th that
                    // is 16 days.
                    start = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
                    return new Period(start, start.AddMonths(1));
            }
        }

        /// <summary>
        /// Vrací počátek období
        /// </summary>
        /// <param name="date">Datum</param>
        /// <param name="type">Typ období</param>
        /// <returns>Počátek období</returns>
        public static DateTime getFrom(DateTime date, PeriodTypeEnum type) {
            DateTime from;
            switch (type) {
                case PeriodTypeEnum.Year:
                    // This branch and the Week and Month branches keep the time of day of date. A
                    // date with a time part therefore gives a start that getPeriodType will not
                    // classify as Year, Month, Week or Day.
                    from = date.AddDays(-date.DayOfYear + 1);
                    break;
                case PeriodTypeEnum.Week:
                    int week = getWeekDay(date);
                    from = date.AddDays(1 - week);
                    break;
                case PeriodTypeEnum.Day:
                    from = date;
                    break;
                case PeriodTypeEnum.Month:
                case PeriodTypeEnum.Custom:
                default:
                    from = date.AddDays(-date.Day + 1);
                    break;
            }
            return from;
        }

        /// <summary>
        /// Vrací konec období
        /// </summary>
        /// <param name="start">Počátek období</param>
        /// <param name="type">Typ období</param>
        /// <returns>Konec období</returns>
        public static DateTime getTo(DateTime start, PeriodTypeEnum type) {
            // The end is exclusive. Custom and unknown types get a one-month length, matching
            // getFrom and getCurrentPeriod.
            switch (type) {
                case PeriodTypeEnum.Year:
                    return start.AddYears(1);
                case PeriodTypeEnum.Week:
                    return start.AddDays(7);
                case PeriodTypeEnum.Day:
                    return start.AddDays(1);
                case PeriodTypeEnum.Month:
                case PeriodTypeEnum.Custom:
                default:
                    return start.AddMonths(1);
            }
        }

        /// <summary>
        /// Získá den v týdnu
        /// </summary>
        /// <param name="day">Den</param>        
        /// <returns>Den v týdnu</returns>
        private static int getWeekDay(DateTime day) {
            // DayOfWeek counts Sunday as 0, so Sunday is remapped to 6 before the final +1, giving
            // Monday 1 through Sunday 7.
            int result = ((int)(day.DayOfWeek)) - 1;
            if (result < 0)
                result = 6;
            return result + 1;
        }

        /// <summary>
        /// Vrací počet dní
        /// </summary>
        /// <returns>Počet dní</returns>
        private int getDaysCount() {
            // Only whole days are counted and leftover hours are dropped; a month period gives 28
            // to 31.
            return (to - from).Days;
        }

        /// <summary>
        /// Vrací typ periody (rok, měsíc, týden či den)
        /// </summary>
        /// <returns>Typ periody</returns>
        private PeriodTypeEnum getPeriodType() {
            // Each named type needs a midnight start and an exact calendar length from it. A span
            // that fails all four checks, such as two days, is Custom.
            if (from.TimeOfDay.TotalHours == 0 && from.DayOfYear == 1 && from.AddYears(1) == to)
                return PeriodTypeEnum.Year;

            if (from.TimeOfDay.TotalHours == 0 && from.Day == 1 && from.AddMonths(1) == to)
                return PeriodTypeEnum.Month;

            if (from.TimeOfDay.TotalHours == 0 && from.DayOfWeek == DayOfWeek.Monday && from.AddDays(7) == to)
                return PeriodTypeEnum.Week;

            if (from.TimeOfDay.TotalHours == 0 && from.AddDays(1) == to)
                return PeriodTypeEnum.Day;

            return PeriodTypeEnum.Custom;
        }

        /// <summary>
        /// Vrací následující období
        /// </summary>
        /// <returns>Následující období</returns>
        private Period getNextPeriod() {
            // The type is worked out again here, so the step size depends on how the current
            // bounds are classified.
            switch (PeriodType) {
                case PeriodTypeEnum.Year:
                    return new Period(from.AddYears(1), to.AddYears(1));
                case PeriodTypeEnum.Month:
                    return new Period(from.AddMonths(1), to.AddMonths(1));
                case PeriodTypeEnum.Week:
                    return new Period(from.AddDays(7), to.AddDays(7));
                case PeriodTypeEnum.Day:
                    return new Period(from.AddDays(1), to.AddDays(1));
                default://PeriodTypeEnum.Custom
                    // A custom span is followed by one of the same length starting at its end, so
                    // the 3rd to the 13th gives the 13th to the 23rd. AddDays takes the fractional
                    // TotalDays, so partial days are kept.
                    TimeSpan length = to - from;
                    return new Period(to, to.AddDays(length.TotalDays));
            }
        }

        /// <summary>
        /// Vrací předchozí období
        /// </summary>
        /// <returns>Předchozí období</returns>
        private Period getPrevPeriod() {
            switch (PeriodType) {
                case PeriodTypeEnum.Year:
                    return new Period(from.AddYears(-1), to.AddYears(-1));
                case PeriodTypeEnum.Month:
                    return new Period(from.AddMonths(-1), to.AddMonths(-1));
                case PeriodTypeEnum.Week:
                    return new Period(from.AddDays(-7), to.AddDays(-7));
                case PeriodTypeEnum.Day:
                    return new Period(from.AddDays(-1), to.AddDays(-1));
                default://PeriodTypeEnum.Custom
                    var length = to - from;
                    // The previous custom span ends where this one starts and has the same length.
                    return new Period(from.AddDays(-length.TotalDays), from);
            }
        }

        /// <summary>
        /// A week that starts in year - 1 and ends in year is reported as week 1 of year. In every
        /// other case, the culture week number of from is returned.
        /// </summary>
        internal int getWeekOfYear(int year) {
            if (year == from.Year && year == to.Year) {
                return GetWeekNumber(from);
            } else if (from.Year == year - 1 && to.Year == year) {
                return 1;
            } else if (to.Year == year + 1 && from.Year == year) {
                return GetWeekNumber(from);
            } else return GetWeekNumber(from);
        }
        public static int GetWeekNumber(DateTime dtPassed) {
            CultureInfo ciCurr = CultureInfo.CurrentCulture;
            // CalendarWeekRule.FirstDay with Monday makes week 1 the week containing 1 January,
            // the same rule the week constructor uses. A week starting in late December gets the
            // previous year's last number here, which getWeekOfYear replaces with 1.
            int weekNum = ciCurr.Calendar.GetWeekOfYear(dtPassed, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            return weekNum;
        }


        public int DaysCount {
            get { return getDaysCount(); }
        }

        /// <summary>
        /// Vrací, zda období obsahuje zadané datum
        /// </summary>
        /// <param name="dateTime">Datum</param>        
        public bool Contains(DateTime dateTime) {
            // from is inclusive and to exclusive, so a day period does not contain the following
            // midnight.
            return from <= dateTime && to > dateTime;
        }

        /// <summary>
        /// Porovnání na rovnost
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) {
            // Two periods are equal when both bounds match exactly, including the time of day.
            if (obj is Period) {
                Period period = obj as Period;
                return to == period.to && from == period.from;
            }
            else {
                // For any other object, including null, this falls back to reference equality,
                // which is false for a non-Period.
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Textová reprezentace
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Day periods show a single date. Other periods show the last included day by stepping
            // one minute back from the exclusive end, so a month from the 1st to the next 1st
            // prints the last day of the month.
            if (PeriodType == PeriodTypeEnum.Day)
                return from.ToShortDateString();
            else
                return from.ToShortDateString() + " — " + to.AddMinutes(-1).ToShortDateString();
        }
    }
}
