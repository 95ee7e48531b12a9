using System;
using System.Linq;
using System.Data.SqlClient;

namespace Quaretix.InShop.Modules.Statistics
{
	/// <summary>
	/// MonthPart exists only in PeriodTypeEnum, while Quorter exists only in SelPeriodTypeEnum.
	/// </summary>
	public enum PeriodTypeEnum { Day, MonthPart, Week, Month, Year, Custom };
	public enum SelPeriodTypeEnum { Day, Month, Quorter, Year, Custom, Week  };
	/// <summary>
	/// Represents a report period
	/// </summary>
	public class Period
	{
		public PeriodTypeEnum Type;
		public SelPeriodTypeEnum SelType;
		public DateTime StartDate;
		public DateTime EndDate;
		/// <summary>
		/// specifies if enddate is outside the period
		/// </summary>
		private bool Outer;
		/// <summary>
		/// inits the period with given limits
		/// </summary>
		/// <param name="from">the begining of the period</param>
		/// <param name="to">the end of the period</param>
		/// <param name="outer">true - if the end date is not in the period</param>
		public Period(DateTime from, DateTime to, bool outer)
		{
			StartDate = from;
			EndDate = to;
			Type = getPeriodTypeByBounds(StartDate, EndDate, outer);
			SelType = getSelPeriodTypeByBounds(StartDate, EndDate,outer);
			Outer = outer;		
		}
		/// <summary>
		/// inits the period with given dates and type
		/// </summary>
		/// <param name="from">the begining of the period</param>
		/// <param name="aSelType">type of the period, i.e. year, month or day</param>
		/// <param name="outer">true - if the end date is not in the period</param>
		public Period(DateTime from, SelPeriodTypeEnum aSelType, bool outer)
		{
			// The end is computed as inclusive first, so the type is classified with ex false
			// before MakeOuter moves the end out by one day.
			StartDate = from;
			EndDate = MyCal.getPeriodEndEx(aSelType, from, from);
			SelType = aSelType;
			Type = getPeriodTypeByBounds(StartDate, EndDate, false);
			Outer = outer;
			if (outer) MakeOuter();
		}
		public Period(Period source)
		{
			StartDate = source.StartDate;
			EndDate = source.EndDate;
			Type = source.Type;
			SelType = source.SelType;
			Outer = source.Outer;
		}

		/// <summary>
		/// returns period type by specified dates
		/// </summary>
		/// <param name="from">beginning of the period</param>
		/// <param name="to">end of the period</param>
		/// <param name="ex">true - if the end date is not in the period</param>
		/// <returns></returns>
		public PeriodTypeEnum getPeriodTypeByBounds(System.DateTime from, System.DateTime to, bool ex)
		{
			int ender = -1;
			int starter = 0;
			if (ex)
			{
				ender = 0;
				starter = 1;
			}
			if (StartDate.AddDays(starter) == EndDate)
			{
				return PeriodTypeEnum.Day;
			}
			else if (from.DayOfYear == 1 && from.AddYears(1).AddDays(ender) == to) return PeriodTypeEnum.Year;
			else if (MyCal.isWeekStart(StartDate) && EndDate == StartDate.AddDays(7).AddDays(ender))
			{
				return PeriodTypeEnum.Week;
			}
			else
			{
				if ((StartDate.Day == 1
					&& StartDate.AddMonths(1).AddDays(ender) == EndDate))
				{					
					return PeriodTypeEnum.Month;
				}
				else
				{
					return PeriodTypeEnum.Custom;
				}
			}
		}	
		/// <summary>
		/// returns type by specified dates
		/// </summary>
		/// <param name="from">beginning of the period</param>
		/// <param name="to">end of the period</param>
		/// <param name="ex">true - if the end date is not in the period</param>
		/// <returns></returns>
		public SelPeriodTypeEnum getSelPeriodTypeByBounds(System.DateTime from, System.DateTime to, bool ex)
		{
			int ender = -1;
			int starter = 0;
			if (ex)
			{
				ender = 0;
				starter = 1;
			}
			if (StartDate.AddDays(starter) == EndDate)
			{
				return SelPeriodTypeEnum.Day;
			}
			else if (from.DayOfYear == 1 && from.AddYears(1).AddDays(ender) == to) return SelPeriodTypeEnum.Year;
			else if (MyCal.isWeekStart(StartDate) && EndDate == StartDate.AddDays(7).AddDays(ender))
			{
				return SelPeriodTypeEnum.Week;
			}
			else
			{
				if ((StartDate.Day == 1
					&& StartDate.AddMonths(1).AddDays(ender) == EndDate))
				{
					return SelPeriodTypeEnum.Month;
				}
				else
				{
					if ((StartDate.Day == 1
						&& StartDate.AddMonths(3).AddDays(ender) == EndDate)
						&& StartDate.Month % 3 == 1)
					{
						return SelPeriodTypeEnum.Quorter;
					}
					else
					{
						return SelPeriodTypeEnum.Custom;
					}
				}
			}
		}
		/// <summary>
		/// This method computes the [approximate] number of days for the 
		/// specified PeriodEnum type. This number is used for dates outside of the range.
		/// It adds/subtracts the number of days that are specified by this function.
		/// </summary>
		/// <param name="PeriodType"> EPeriodEnum [in]: specifying Year, Month, etc.
		/// </param>
		/// <returns>short: the [approximate] number of days for specified PeriodEnum type </returns>
		public static int getApproxDaysCount(PeriodTypeEnum PeriodType)
		{
			switch (PeriodType)
			{
				case PeriodTypeEnum.Day:
					return 1;
				case PeriodTypeEnum.Week:
					return 7;
				case PeriodTypeEnum.MonthPart:
					return 10;
				case PeriodTypeEnum.Month:
					return 30;
				default:
					return 1;
			}
		}

		/// <summary>
		/// this method will make the end of the period outside
		/// </summary>
		public void MakeOuter()
		{
			if (!Outer)
			{
                EndDate = EndDate.AddDays(1);
				Outer = true;
			}
		}
		/// <summary>
		/// this method will make the end of the period inside
		/// </summary>
		public void MakeInner()
		{
			if (Outer)
			{
                EndDate = EndDate.AddDays(-1);
				Outer = false;
			}
		}
		/// <summary>
		/// this method computes a number of days within the period
		/// </summary>
		/// <returns>short: Number of days within the specified time period</returns>
		public int getDaysCount()
		{
			// Counts whole days only, e.g. 1 to 8 March is 7 days when outer and 8 days when
			// inner.
			TimeSpan ts = EndDate.Subtract(StartDate);
			int result = ts.Days;
			//если дата конца периода включается в период,
			//то необходимо добавить еще 1 день
			if (!Outer) result++;
			return result;
		}
		/// <summary>
		/// prolongs the period with specified ammount
		/// </summary>
		/// <param name="count"></param>
		public void Extent(int count)
		{
			Period np = getNextPeriod(count);
			EndDate = np.EndDate;
			Type = getPeriodTypeByBounds(StartDate, EndDate, Outer);
			SelType = getSelPeriodTypeByBounds(StartDate, EndDate, Outer);
		}
		/// <summary>
		/// the current period has been sorted by from dates
		/// the next is the period with begin date greater than begin date
		/// of current
		/// </summary>
		/// <returns></returns>
		public Period getNextPeriod()
		{
			return getNextPeriod(1);
		}
		/// <summary>
		/// returns the following period with specified distance
		/// </summary>
		/// <param name="count">how many periods to skip</param>
		/// <returns></returns>
		public Period getNextPeriod(int count)
		{
			int subter = 0;
			if (!Outer) subter = -1;

			switch (SelType)
			{
				case SelPeriodTypeEnum.Day:
					return new Period(StartDate.AddDays(count), EndDate.AddDays(count), Outer);
				case SelPeriodTypeEnum.Week:
					return new Period(StartDate.AddDays(7*count), EndDate.AddDays(7*count), Outer);
				case SelPeriodTypeEnum.Month:
			{
				// Month, quarter and year ends are rebuilt from the start date so month lengths
				// stay right, e.g. 1 Feb to 1 Mar moves to 1 Mar to 1 Apr.
				return new Period(StartDate.AddMonths(count), StartDate.AddMonths(1 + count).AddDays(subter), Outer);
			}
				
				case SelPeriodTypeEnum.Quorter:
			{
				return new Period(StartDate.AddMonths(3*count), StartDate.AddMonths(3 + 3*count).AddDays(subter), Outer);
			}
				
				case SelPeriodTypeEnum.Year:
			{
				return new Period(StartDate.AddYears(count), StartDate.AddYears(1 + count).AddDays(subter), Outer);
			}
				
				case SelPeriodTypeEnum.Custom:
			{
				{
					// Custom steps begin at the first day after the period.
					DateTime from = EndDate.AddDays(-subter);
					int days = getDaysCount()* count;
					DateTime to = EndDate.AddDays(-subter).AddDays(days);
					return new Period(from, to, Outer);
				}
				
			}
				default:
					return new Period(EndDate.AddDays(-subter), EndDate.AddDays(-subter).AddDays(getDaysCount()*count), Outer);
			}
		}
		/// <summary>
		/// the current period has been sorted by from dates
		/// the next is the period with begin date less than begin date
		/// of current
		/// </summary>
		/// <returns></returns>
		public Period getPrevPeriod()
		{
			int subter = 0;
			if (!Outer)
			{
				subter = -1;
			}
			
			switch (SelType)
			{
				case SelPeriodTypeEnum.Day:
			{
				return new Period(StartDate.AddDays(-1), EndDate.AddDays(-1), Outer);
			}
				
				case SelPeriodTypeEnum.Week:
			{
				return new Period(StartDate.AddDays(-7), EndDate.AddDays(-7), Outer);
			}
				
				case SelPeriodTypeEnum.Month:
				{
					// The previous period ends at this start, or one day before it when the end is
					// inclusive, so the two periods do not overlap.
					return new Period(StartDate.AddMonths(-1), StartDate.AddDays(subter), Outer);
				}
				
				case SelPeriodTypeEnum.Quorter:
				{
					return new Period(StartDate.AddMonths(-3), StartDate.AddDays(subter), Outer);
				}

				case SelPeriodTypeEnum.Year:
					return new Period(StartDate.AddYears(-1), StartDate.AddDays(subter), Outer);
				
				case SelPeriodTypeEnum.Custom:
				{
					return new Period(StartDate.AddDays(-getDaysCount()), StartDate.AddDays(subter), Outer);
				}
				
				default:
					return new Period(StartDate.AddDays(-getDaysCount()), StartDate.AddDays(subter), Outer);
			}			
		}

		/// <summary>
		/// returns the week of year of the period start
		/// </summary>
		/// <returns></returns>
		public int getWeekOfYear()
		{
			// Day 1 to 7 is week 1 and day 8 is week 2; this does not follow calendar week rules.
			int day = StartDate.DayOfYear;
			int val = day / 7;
			if (val * 7 < StartDate.DayOfYear) val++;
			return val;
		}

		/// <summary>
		/// returns whether the period has been closed
		/// </summary>
		/// <returns></returns>
		public bool isClosed()
		{
			// An outer end is the first day after the period, so the period is closed once that
			// moment has passed; an inner end needs one more day.
			if (Outer) return EndDate.CompareTo(DateTime.Now) <= 0;
			else return EndDate.AddDays(1).CompareTo(DateTime.Now) <=0;
		}
		private bool getIsAllInFuture()
		{
			return StartDate.CompareTo(DateTime.Now)>0;
		}
		public bool IsAllInFuture
		{
			get
			{
				return getIsAllInFuture();
			}
		}
		/// <summary>
		/// A running period is cut off after today, keeping its inner or outer form; closed or
		/// future periods are returned as they are.
		/// </summary>
		public Period getClosedPeriod()
		{
			if (isClosed() || IsAllInFuture) return this;
			else
			{
				Period newPeriod = new Period(StartDate, DateTime.Today.AddDays(1), true);
				if (!Outer) newPeriod.MakeInner();
				return newPeriod;
			}
		}
		public bool isEqual(Period value)
		{
			return StartDate == value.StartDate && EndDate == value.EndDate && Outer == value.Outer;
		}
		/// <summary>
		/// Splits into a partial first month, whole months and a partial last month; a part is null
		/// when it is empty, and whole months at either edge are merged into months.
		/// </summary>
		public void splitAbnormal(out Period firstDays, out Period months, out Period lastDays)
		{
			Period tested = new Period(this);
			tested.MakeInner();
			DateTime th;
			// First day of the start month; the month after it, minus one day, gives the last day
			// of the start month.
			DateTime th2 = tested.StartDate.AddDays(-tested.StartDate.Day+1);
			th2 = th2.AddMonths(1);
			th = th2.AddDays(-1);
			firstDays = new Period(tested.StartDate, th, tested.Outer);
			//если дата начала последнего месяца меньше даты начала первого и последнего дня
			//явно выходим за рамки первого дня и надо обрезать до конца периода
			if (firstDays.EndDate > tested.EndDate) firstDays.EndDate = tested.EndDate;
			if (firstDays.EndDate.Month != tested.EndDate.Month || firstDays.EndDate.Year != tested.EndDate.Year)
				lastDays = new Period(tested.EndDate.AddDays(-tested.EndDate.Day+1), tested.EndDate, tested.Outer);
			else
			{
				lastDays = new Period(firstDays);
			}
			// A period inside one month gives only firstDays, so months and lastDays are null.
			if (firstDays.isEqual(lastDays))
			{
				lastDays = null;
				months = null;
			}
			else
			{
				double th21 = 0;
				double th23 = 0;
				if (!tested.Outer)
				{
					th21 = 1;
					th23 = -1;
				}
				th2 = firstDays.EndDate.AddDays(th21);
				// A middle range exists only when the day after firstDays is in a different month
				// from lastDays.
				if (th2.Month != lastDays.StartDate.Month || th2.Year != lastDays.StartDate.Year)
				{
					months = new Period(firstDays.EndDate.AddDays(th21), lastDays.StartDate.AddDays(th23), tested.Outer);
				}
				else
					months = null;
				if (firstDays.Type == PeriodTypeEnum.Month)
				{
					if (months == null)
					{
						months = firstDays;
					}
					else
					{
						months.StartDate = firstDays.StartDate;
					}
					firstDays = null;
				}
				if (lastDays.Type == PeriodTypeEnum.Month)
				{
					if (months != null)
					{
						months.EndDate = lastDays.EndDate;
					}
					else
					{
						months = lastDays;
					}
					lastDays = null;
				}
			}
		}

		/// <summary>
		/// Stretches the end to cover count periods; count 1 leaves it unchanged, and for count
		/// above 1 the type becomes Custom.
		/// </summary>
		internal void Multiply(int count)
		{
			switch (Type)
			{
				case PeriodTypeEnum.Custom:
					// Custom periods grow by their own length, e.g. 3 days times 4 gives 12 days.
					int daysCount = getDaysCount();
              EndDate = EndDate.AddDays(daysCount * (count - 1));
					break;
				case PeriodTypeEnum.Day:
              EndDate = EndDate.AddDays(count - 1);
					break;
				case PeriodTypeEnum.Week:
              EndDate = EndDate.AddDays(7*(count - 1));
					break;
				case PeriodTypeEnum.Month:
              EndDate = StartDate.AddMonths(count).AddDays(Outer ? 0 : -1);
					break;
				case PeriodTypeEnum.Year:
					EndDate = EndDate.AddYears(count - 1);
					break;
			}
			if (count > 1) { Type = PeriodTypeEnum.Custom; SelType = SelPeriodTypeEnum.Custom; }
		}
	}
}
