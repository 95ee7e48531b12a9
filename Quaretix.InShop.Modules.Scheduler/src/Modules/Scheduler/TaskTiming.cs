/*
 * Describes when a scheduled task may run and parses that from text. TimeInterval tests a time of
 * day against a restricted window that may cross midnight. TaskTiming wraps a TaskTimingAttributes
 * record: each getter calls CheckAttributes with the attribute name before reading, and each
 * setter stores the return of SetAttrribute. The weekday set is packed into one integer mask, with
 * bit 0 for Sunday through bit 6 for Saturday. FromString builds an instance from name=value pairs
 * and maps names of units, types and days onto the enums.
 */
using System;
using System.Collections;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Scheduler {
	public class TimeInterval {
		public DateTime From;
		public DateTime To;

		/// <summary>
		/// An endpoint counts as set only when it lies strictly between DateTime.MinValue and
		/// DateTime.MaxValue. Setting either endpoint is enough.
		/// </summary>
		public bool IsSet {
			get { return IsSetFrom || IsSetTo; }
		}
		public bool IsSetFrom {
			get { return From > DateTime.MinValue && From < DateTime.MaxValue; }
		}
		public bool IsSetTo {
			get { return To > DateTime.MinValue && To < DateTime.MaxValue; }
		}
		public bool IsOverMidnight {
			get { return this.From.TimeOfDay > this.To.TimeOfDay; }
		}
		/// <summary>
		/// Získá informaci, zda se poskytnutý čas nachází v zakázaném intervalu.
		/// </summary>
		/// <param name="baseTime">Poskytnutý čas pro posouzení.</param>
		/// <returns>Je-li true, zadaný čas se nachází v zakázaném intervalu časů.
		/// False v případě, že zadaný čas je mimo zakázaný interval.</returns>
		public bool IsInRestrictedTime(DateTime baseTime) {
			if (IsSet) {
				return getIsInInterval(baseTime);
			} else return false; // nekontrolujeme, není nastaven čas
		}

		/// <summary>
		/// Only the time of day is compared, and both bounds are inclusive. For 08:00–17:00, 17:00
		/// is inside and 17:01 is not. For 22:00–06:00 (over midnight), 23:00 and 05:00 are inside
		/// and 12:00 is not. If From equals To, only that exact time matches.
		/// </summary>
		public bool getIsInInterval(DateTime time) {
			if (!IsOverMidnight) {
				return (time.TimeOfDay.CompareTo(this.From.TimeOfDay) >= 0) && (!(time.TimeOfDay.CompareTo(this.To.TimeOfDay)>0));
			} else {
				return (time.TimeOfDay.CompareTo(this.From.TimeOfDay) >= 0) || (!(time.TimeOfDay.CompareTo(this.To.TimeOfDay) > 0));
			}
		}
		/// <summary>
		/// Uses short time strings, while ToString prints the full date and time. Both return " - "
		/// when nothing is set.
		/// </summary>
		public string getString() {
			return IsSet ? From.ToShortTimeString() + " - " + To.ToShortTimeString() : " - ";
		}
		public override string ToString()
		{
 			return IsSet ? From.ToString() + " - " + To.ToString() : " - ";
		}
	}

	public class TaskTimingAttributes : BaseAttributes {
		/// <summary>
		/// Integer fields use Int32.MinValue for "not set". DaysInWeek 0 means no day is allowed.
		/// </summary>
		public int IDTaskTiming = Int32.MinValue;
		public int Period = Int32.MinValue;
		public int PeriodUnit = Int32.MinValue;
		public int TimingType = Int32.MinValue;
		public DateTime RestrictedFrom = DBEngine.DATETIME_NULL_VALUE;
		public DateTime RestrictedTo = DBEngine.DATETIME_NULL_VALUE;
		public DateTime BaseDateTime;
		public int DaysInWeek = 0;
		public bool Enabled = true;
		public int TimeToLive = 60;
		public override int GetPrimaryKey() {
			return IDTaskTiming;
		}
		public override void SetPrimaryKey(int Value) {
			IDTaskTiming = Value;
		}
	}

	public class TaskTiming : BaseBusinessObject {
		TaskTimingAttributes _Attributes = new TaskTimingAttributes();
		protected override BaseAttributes Attributes { get { return _Attributes; } }
		/// <summary>
		/// Builds the record only when none exists, so existing attribute values are kept.
		/// </summary>
		protected override void CreateAttributes() {
			if (_Attributes == null) _Attributes = new TaskTimingAttributes();
		}
		public int IDTaskTiming {
			get { CheckAttributes("IDTaskTiming"); return _Attributes.IDTaskTiming; }
			set { _Attributes.IDTaskTiming = SetAttrribute(ref _Attributes.IDTaskTiming, value); }
		}
		TimeInterval _RestrictedTime = new TimeInterval();
		/// <summary>
		/// One cached TimeInterval is refilled from the stored attributes on every read. Changing
		/// From or To on the returned object therefore does not persist, and the next read
		/// overwrites it; assign an interval back through the setter instead. Assigning null stores
		/// DateTime.MinValue for both ends.
		/// </summary>
		public TimeInterval RestrictedTime {
			get {
				CheckAttributes("RestrictedFrom");
				_RestrictedTime.From = _Attributes.RestrictedFrom;
				CheckAttributes("Restrictedto");
				_RestrictedTime.To = _Attributes.RestrictedTo;
				return _RestrictedTime;
			}
			set {
				_Attributes.RestrictedFrom = SetAttrribute(
				  ref _Attributes.RestrictedFrom, value != null ? value.From : DateTime.MinValue);
				_Attributes.RestrictedTo = SetAttrribute(
				  ref _Attributes.RestrictedTo, value != null ? value.To : DateTime.MinValue);
			}
		}
		/// <summary>
		/// Base date and time for time selection.
		/// </summary>
		public DateTime BaseDateTime {
			get { CheckAttributes("BaseDateTime"); return _Attributes.BaseDateTime; }
			set { _Attributes.BaseDateTime = SetAttrribute(ref _Attributes.BaseDateTime, value); }
		}
		/// <summary>
		/// Navrhovana perioda pro spousteni aktivity. Pro DayInWeek se ignoruje - omezuje se dagovou masku.
		/// </summary>
		public int Period {
			get { CheckAttributes("Period"); return _Attributes.Period; }
			set { _Attributes.Period = SetAttrribute(ref _Attributes.Period, value); }
		}
		public TimingTypeEnum TimingType {
			// The stored int is cast directly, so the unset Int32.MinValue becomes a value outside
			// the enum. The human-readable switches below then return an empty string.
			get { CheckAttributes("TimingType"); return (TimingTypeEnum)_Attributes.TimingType; }
			set { _Attributes.TimingType = SetAttrribute(ref _Attributes.TimingType, (int)value); }
		}
		public PeriodUnitEnum PeriodUnit {
			get { CheckAttributes("PeriodUnit"); return (PeriodUnitEnum)_Attributes.PeriodUnit; }
			set { _Attributes.PeriodUnit = SetAttrribute(ref _Attributes.PeriodUnit, (int)value); }
		}
		public bool Enabled {
			get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
			set { _Attributes.Enabled = SetAttrribute(ref _Attributes.Enabled, value); }
		}
		public DateTime RestrictedFrom {
			get { CheckAttributes("RestrictedFrom"); return _Attributes.RestrictedFrom; }
			set { _Attributes.RestrictedFrom = SetAttrribute(ref _Attributes.RestrictedFrom, value); }
		}
		public DateTime RestrictedTo {
			get { CheckAttributes("RestrictedTo"); return _Attributes.RestrictedTo; }
			set { _Attributes.RestrictedTo = SetAttrribute(ref _Attributes.RestrictedTo, value); }
		}

		BitArray _DaysInWeek = new BitArray(7);

		/// <summary>
		/// Dny v tydnu, kdy muze uloha bezet. Indexy od 0 = nedele do 6 = sobota.
		/// </summary>
		BitArray DaysInWeek {
			// Unpacks the mask bit by bit. For a mask of 5: 5 % 2 = 1 sets Sunday and leaves 4; 4
			// % 4 = 0 leaves Monday clear; 4 % 8 = 4 sets Tuesday. The shared _DaysInWeek array is
			// overwritten and returned.
			get {
				CheckAttributes("DaysInWeek");

				int i = _Attributes.DaysInWeek;
				int divider = 2;
				int iszero;

				for (int test = 0; test < 7; test++) {
					iszero = i % divider;
					_DaysInWeek[test] = iszero > 0;
					i -= i % divider;
					divider *= 2;
				}

				return _DaysInWeek;
			}
			set {
				// Packs the seven flags with doubling weights, so Monday (index 1) and Friday
				// (index 5) give 2 + 32 = 34.
				int i = 0;
				int marker = 1;
				for (int z = 0; z < 7; z++) {
					if (value[z]) {
						i += marker;
					}
					marker *= 2;
				}
				_Attributes.DaysInWeek = SetAttrribute(ref _Attributes.DaysInWeek, i);
			}
		}

		public void setDays(BitArray values) {
			DaysInWeek = values;
		}
		/// <summary>
		/// The index must be 0 to 6, or the BitArray indexer throws ArgumentOutOfRangeException.
		/// </summary>
		public void setDay(int index, bool value) {
			// Refreshes the cached array from the stored mask, writes into it, then packs it back.
			DaysInWeek[index] = value;
			DaysInWeek = _DaysInWeek;
		}
		/// <summary>
		/// Returns the cached array itself, rebuilt from the mask on each call.
		/// </summary>
		public BitArray getDays() {
			return DaysInWeek;
		}
		public bool getDay(int index) {
			return DaysInWeek[index];
		}

		public string periodToHumanString() {
			return periodToHumanString(false);
		}

		/// <summary>
		/// Returns a Czech label for the period unit, or an empty string for any other value,
		/// including the unset one.
		/// </summary>
		public string periodToHumanString(bool plural) {
			switch (PeriodUnit) {
				case PeriodUnitEnum.Day:
					return plural ? "Den" : "Dny";
				case PeriodUnitEnum.Hour:
					return plural ? "Hodina" : "Hodiny";
				case PeriodUnitEnum.Minute:
					return plural ? "Minuta" : "Minuty";
				case PeriodUnitEnum.Month:
					return plural ? "Měsíc" : "Měsíce";
				case PeriodUnitEnum.Week:
					return plural ? "Týden" : "Týdny";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Returns a Czech label for the timing type, or an empty string for an unset or unknown
		/// value.
		/// </summary>
		public string typeToHumanString() {
			switch (TimingType) {
				case TimingTypeEnum.OnceInDays:
					return "Jednou denně";
				case TimingTypeEnum.OnceOnly:
					return "Pouze jednou";
				case TimingTypeEnum.Repeat:
					return "V intervalu";
				default:
					return string.Empty;
			}
		}

		public int TimeToLive {
			get { CheckAttributes("TimeToLive"); return _Attributes.TimeToLive; }
			set { _Attributes.TimeToLive = SetAttrribute(ref _Attributes.TimeToLive, value); }

		}

		public TaskTiming(BusinessCore inBusinessCore, int PrimaryKey)
		  : base(inBusinessCore, PrimaryKey) {
		}
		public TaskTiming(BusinessCore inBusinessCore, ObjectData Data, string Property)
		  : base(inBusinessCore, Data, Property) {
		}
		public TaskTiming(BusinessCore inBusinessCore)
		  : base(inBusinessCore) {
		}

		/// <summary>
		/// Matching ignores case, and any unrecognised text falls back to Repeat.
		/// </summary>
		private static TimingTypeEnum strToTimingType(string value) {
			switch (value.ToLower()) {
				case "onceindays":
					return TimingTypeEnum.OnceInDays;
				case "onceonly":
					return TimingTypeEnum.OnceOnly;
				case "repeat":
				default:
					return TimingTypeEnum.Repeat;
			}
		}


		/// <summary>
		/// Matching ignores case, and anything other than hour or day maps to Minute.
		/// </summary>
		private static PeriodUnit strToPeriodUnit(string value) {
			switch (value.ToLower()) {
				case "minute":
				default:
					return global::Quaretix.InShop.Modules.Scheduler.PeriodUnit.Minute;
				case "hour":
					return global::Quaretix.InShop.Modules.Scheduler.PeriodUnit.Hour;
				case "day":
					return global::Quaretix.InShop.Modules.Scheduler.PeriodUnit.Day;
			}
		}

		/// <summary>
		/// Accepts the singular and plural forms "hour(s)" and "day(s)". Any other unrecognised
		/// text maps to Minute.
		/// </summary>
		private static PeriodUnitEnum strToPeriodUnitEnum(string value) {
			switch (value.ToLower()) {
				case "minute":
					return PeriodUnitEnum.Minute;
				case "hour":
				case "hours":
					return PeriodUnitEnum.Hour;
				case "day":
				case "days":
					return PeriodUnitEnum.Day;
				case "week":
					return PeriodUnitEnum.Week;
				case "month":
					return PeriodUnitEnum.Month;
				default:
					return PeriodUnitEnum.Minute;
			}
		}

		/// <summary>
		/// Null or empty input returns null. Pairs may be separated by '&amp;' or ';', and names
		/// are matched without regard to case. Unknown names are ignored, and unparsable numbers,
		/// dates or times leave the field unchanged. Because pairs are applied in order, a later
		/// "base" or "time" replaces an earlier one. An example input is
		/// "type=repeat&amp;unit=hours&amp;periods=2&amp;daysinweek=mon|fri".
		/// </summary>
		public static TaskTiming FromString(BusinessCore core, string timing) {
			if (String.IsNullOrEmpty(timing)) return null;
			TaskTiming result = new TaskTiming(core);
			String[] pairs = timing.Split(new char[] { '&', ';' });
			// Repeat is the default, used when no type pair is present.
			result.TimingType = TimingTypeEnum.Repeat;

			foreach (var pair in pairs) {
				var p = TaskBase.SplitNameValue(pair);
				string name = p.Key;
				string value = p.Value;
				switch (name.ToLower()) {
					case "type":
					case "timingtype":
						result.TimingType = strToTimingType(value);
						break;

					case "periodunit":
					case "unit":
						result.PeriodUnit = strToPeriodUnitEnum(value);
						break;

					case "periods":
						int x;
						if (Int32.TryParse(value, out x)) result.Period = x;
						break;

					case "base":
						DateTime b;
						if (DateTime.TryParse(value, out b)) result.BaseDateTime = b;
						break;

					case "time":
						TimeSpan t;
						// A time of day is anchored to today's date when the string is parsed.
						if (TimeSpan.TryParse(value, out t)) result.BaseDateTime = DateTime.Today.Add(t);
						break;

					case "daysinweek":
						result.DaysInWeekFromString(value);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// All seven days are cleared first, so only the listed days remain allowed. An unknown
		/// entry, including an empty value, makes StrToDayIndex throw ArgumentException out of
		/// FromString.
		/// </summary>
		private void DaysInWeekFromString(string days) {
			for (int i = 0; i < 7; i++) setDay(i, false);

			string[] values = days.Split(new char[] { '|' });
			foreach (var value in values) {
				var day = StrToDayIndex(value);
				setDay(day, true);
			}
		}

		static int StrToDayIndex(string aDay) {
			int ivalue = -1;
			// The numbers 1 to 7 run Monday to Sunday, and 7 maps to index 0 (Sunday) to match the
			// bit layout. A "0" fails the range check, reaches the switch and throws.
			if (int.TryParse(aDay, out ivalue) && ivalue > 0 && ivalue <= 7) {
				return ((ivalue == 7) ? 0 : ivalue);
			} else {
				// Day names are matched in lower case, in English and in Czech, with or without
				// diacritics. Each returns an index from 0 for Sunday to 6 for Saturday.
				switch (aDay.ToLower()) {
					case "mo":
					case "mon":
					case "monday":
					case "po":
					case "pon":
					case "pondeli":
					case "pondělí":
						return 1;
					case "tu":
					case "tue":
					case "tuesday":
					case "ut":
					case "utery":
					case "út":
					case "úterý":
						return 2;
					case "we":
					case "wed":
					case "wednesday":
					case "st":
					case "streda":
					case "středa":
						return 3;
					case "th":
					case "thu":
					case "thursday":
					case "ct":
					case "ctvrtek":
					case "čt":
					case "čtvrtek":
						return 4;
					case "fr":
					case "fri":
					case "friday":
					case "pa":
					case "patek":
					case "pá":
					case "pátek":
						return 5;
					case "sa":
					case "sat":
					case "saturday":
					case "so":
					case "sobota":
						return 6;
					case "su":
					case "sun":
					case "sunday":
					case "ne":
					case "nedele":
					case "neděle":
						return 0;
					default:
						throw new ArgumentException("Neznamy den: " + aDay);
				}
			}
		}
	}

	/// <summary>
	/// TimingType and PeriodUnit values are stored as these enums' integer values, so the declared
	/// order must not change.
	/// </summary>
	public enum TimingTypeEnum { Repeat, OnceOnly, OnceInDays }
	public enum PeriodUnitEnum { Minute, Hour, Day, Week, Month }
	public enum PeriodUnit { Minute, Hour, Day }
}
