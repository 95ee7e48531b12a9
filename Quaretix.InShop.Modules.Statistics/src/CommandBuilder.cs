/*
 * Builds the SQL text of a statistics report from a ReportSetting, a DBResultSetting and an
 * optional period, and returns it with its date range in a Query. getCommand resolves the
 * selection and results periods and builds the report and date conditions. It then loops over
 * union branches, asking getJoin for each branch's items table and joins and
 * createOneSelectWithConditions for its SELECT, before adding sorting, a totals statement, CTE
 * prefixes and a pre-command. Calculated columns come from a static expression table or from name
 * prefixes such as Avg, Share and DailyAvg. getCommand writes results periods, period type, period
 * and the totals flag back into the builder, so later calls on the same instance see them.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;

namespace Quaretix.InShop.Modules.Statistics {
    /// <summary>
    /// Subclasses override the protected virtual hooks (items table, joins, fixed results period,
    /// date conditions, totals joins, pre-command) to change parts of the SQL while getCommand
    /// keeps the overall order of assembly.
    /// </summary>
    public class CommandBuilder {
        /// <summary>
        /// Supplies selection name, fields, sorting, grouping, current level and date range; nearly
        /// every check lower-cases Selection before comparing, so selection names are matched
        /// case-insensitively.
        /// </summary>
        protected ReportSetting _setting = null;

        /// <summary>
        /// When set, overrides the setting's start and end dates; getCommand replaces it with the
        /// fixed results period when one is configured.
        /// </summary>
        private Period _period = null;
        /// <summary>
        /// Describes the results table (name, report id, ResTable, TextMeaning, ProcName, value
        /// fields); getCommand throws EUnknownReport when it is null.
        /// </summary>
        private DBResultSetting _dbResult = null;

        /// <summary>
        /// Cast to int and written straight into IDPeriod conditions and Totals joins; starts as
        /// the setting's ResIDPeriod and is replaced by the fixed results period's type.
        /// </summary>
        protected PeriodTypeEnum _resIDPeriod;
        /// <summary>
        /// Report id used in every STAT_Results_ShopTotals join; stays 0 unless set through
        /// ShopTotalsIDReport.
        /// </summary>
        protected int _shopTotalsIDReport;

        /// <summary>
        /// Filled by getCommand and read by getDateCondition, getResultsPeriodFields,
        /// getFixedResultsPeriod and getJoin; _prevResultsPeriod is reset to null on every call and
        /// stays null unless comparing.
        /// </summary>
        protected Period _resultsPeriod = null;
        protected Period _prevResultsPeriod = null;

        /// <summary>
        /// Only ever switched off in this class, so once getTotalSelectDisabled returns true this
        /// builder emits no totals statement on any later call either.
        /// </summary>
        private bool _TotalSelectEnabled = true;
        private bool _TotalAsSum = true;
        private bool _selPeriodParamsRequired = false;

        private bool _CompareWithPrevious = false;
        private bool _useDailyAvgForCompare = true;
        /// <summary>
        /// Adds DateFrom to the select list and GROUP BY of grouped reports that are not time
        /// series, giving one row per group and period start.
        /// </summary>
        private bool _forceGroupByTime = false;

        private string _paramsPrefix = "";

        /// <summary>
        /// When false, custom-length periods are not split into day and month parts and the plain
        /// DateFrom/DateTo range condition is used instead.
        /// </summary>
        protected bool _summarizeAbnormalPeriodEnabled = true;

        /// <summary>
        /// The value 'ENG' makes getCalculatedField swap '.CZName' for '.ENName' in country
        /// expressions; any other value keeps the expression as stored.
        /// </summary>
        public string langCode = "";

        public Int32 ShopTotalsIDReport {
            get {
                return _shopTotalsIDReport;
            }
            set {
                _shopTotalsIDReport = value;
            }
        }

        /// <summary>
        /// Read by getSelectedValue under the key 'selected'; a null table or missing entry means
        /// no detail filter.
        /// </summary>
        public Hashtable DetailParams {
            get; set;
        }

        /// <summary>
        /// Turns on the selected-value filter in createOneSelectWithConditions and switches mailing
        /// and campaign joins in getJoin to their detail forms.
        /// </summary>
        public bool isDetail {
            get; set;
        }

        /// <summary>
        /// Copies CompareWithPrevious and ResIDPeriod from the setting, so the property setters
        /// below override them per builder; a null setting fails at the first member access.
        /// </summary>
        public CommandBuilder(DBResultSetting dbResult, ReportSetting setting, Period forPeriod) {
            _setting = setting;
            _period = forPeriod;
            _CompareWithPrevious = _setting.CompareWithPrevious;
            _dbResult = dbResult;
            _resIDPeriod = _setting.ResIDPeriod;
        }

        public bool CompareWithPrevious {
            get {
                return _CompareWithPrevious;
            }
            set {
                _CompareWithPrevious = value;
            }
        }

        public bool UseDailyAvgForCompare {
            get {
                return _useDailyAvgForCompare;
            }
            set {
                _useDailyAvgForCompare = value;
            }
        }

        public bool ForceGroupByTime {
            get {
                return _forceGroupByTime;
            }
            set {
                _forceGroupByTime = value;
            }
        }

        public PeriodTypeEnum ResIDPeriod {
            get {
                return _resIDPeriod;
            }
            set {
                _resIDPeriod = value;
            }
        }

        /// <summary>
        /// ResultsPeriod and PrevResultsPeriod only hold values after getCommand has run.
        /// </summary>
        public Period ResultsPeriod {
            get {
                return _resultsPeriod;
            }
        }

        public Period PrevResultsPeriod {
            get {
                return _prevResultsPeriod;
            }
        }

        public bool SelPeriodParamsRequired {
            get {
                return _selPeriodParamsRequired;
            }
        }

        public string ParamsPrefix {
            get {
                return _paramsPrefix;
            }
            set {
                _paramsPrefix = value;
            }
        }


        public bool SummarizeAbnormalPeriodEnabled {
            get {
                return _summarizeAbnormalPeriodEnabled;
            }
            set {
                _summarizeAbnormalPeriodEnabled = value;
            }
        }

        /// <summary>
        /// Returns the first entry of Fields that isValueField accepts, or an empty string;
        /// NonZeroItemsOnly filters on this one field only.
        /// </summary>
        private string getFirstValueField() {
            foreach (string fieldName in _setting.Fields) {
                if (isValueField(fieldName)) {
                    return fieldName;
                }
            }
            return "";
        }

        /// <summary>
        /// Assembles the whole SQL batch: one SELECT per union branch, optional outer wrapping,
        /// ORDER BY, an optional totals statement after ';', and CTE and pre-command prefixes.
        /// withTotal asks for the totals statement, withSort for ORDER BY and withTop for the TOP
        /// clause.
        /// </summary>
        public virtual Query getCommand(bool withTotal, bool withSort, bool withTop) {
            // Dates come from the setting unless a period was passed to the constructor or stored
            // by an earlier call with a fixed results period.
            DateTime startDate = _setting.StartDate;
            DateTime endDate = _setting.EndDate;

            if (_period != null) {
                startDate = _period.StartDate;
                endDate = _period.EndDate;
            }

            Period prevPeriod = null;

            _prevResultsPeriod = null;
            bool splitPeriod = false;

            // selPeriod is widened by MakeOuter and copied into _resultsPeriod; whether its Type
            // is Custom decides if the range must be split into day and month parts.
            Period selPeriod = new Period(startDate, endDate, false);
            selPeriod.MakeOuter();
            _resultsPeriod = new Period(selPeriod);
            bool resultsPeriodFixed = false; // neco jako xx fiskalni kvartal
            // A fixed results period replaces the selected range with one built from the
            // results-period start and the configured type and count; _resIDPeriod and _period
            // follow it, so date conditions and any later call use the fixed range.
            if (getIsFixedResultsPeriod()) {
                _resultsPeriod = getFixedResultsPeriod();

                _resIDPeriod = _resultsPeriod.Type;
                _period = _resultsPeriod;
                startDate = _period.StartDate;
                endDate = _period.EndDate;
                splitPeriod = _resultsPeriod.Type == PeriodTypeEnum.Custom;
                resultsPeriodFixed = true;
            } else
                splitPeriod = selPeriod.Type == PeriodTypeEnum.Custom;

            DBResultSetting res = _dbResult;

            // This check runs after period resolution, so a missing DBResultSetting still leaves
            // _resultsPeriod, and possibly _period, updated before the exception.
            if (res == null) {
                throw new EUnknownReport("Unknown report requested: " + _setting.Selection);
            }

            // Widening only happens for time-series reports whose results granularity differs from
            // the selected period type; for Day and other types the dates stay as they are.
            bool addTimeCondition = _setting.ByTime && (!(_resIDPeriod == _setting.SelIDPeriod));

            if (addTimeCondition) {
                switch (_resIDPeriod) {
                    case PeriodTypeEnum.Day:
                        break;
                    case PeriodTypeEnum.Week:
                        // The start becomes MyCal's week start of startDate, and the end comes
                        // from getPeriodEndEx given the week start of endDate and endDate itself;
                        // the Month case follows the same pattern.
                        startDate = MyCal.getPeriodStartEx(SelPeriodTypeEnum.Week, startDate);
                        DateTime x = MyCal.getPeriodStartEx(SelPeriodTypeEnum.Week, endDate);
                        endDate = MyCal.getPeriodEndEx(SelPeriodTypeEnum.Week, x, endDate);
                        break;
                    case PeriodTypeEnum.Month:
                        startDate = MyCal.getPeriodStartEx(SelPeriodTypeEnum.Month, startDate);
                        DateTime y = MyCal.getPeriodStartEx(SelPeriodTypeEnum.Month, endDate);
                        endDate = MyCal.getPeriodEndEx(SelPeriodTypeEnum.Month, y, endDate);
                        break;
                    default:
                        break;
                }
            }

            // The previous period is derived from the possibly widened dates; with a fixed results
            // period it is rebuilt from its own start with the fixed type and multiplied by the
            // count, in the same way as getFixedResultsPeriod.
            if (_CompareWithPrevious) {
                prevPeriod = new Period(startDate, endDate, false).getPrevPeriod();
                _prevResultsPeriod = new Period(prevPeriod);

                if (_setting.Options.FixedResultsPeriod.HasValue) {
                    _prevResultsPeriod = new Period(PrevResultsPeriod.StartDate, asSelPeriodTypeEnum(_setting.Options.FixedResultsPeriod.Value), true);
                    if (_setting.Options.FixedResultsPeriodCount > 1)
                        _prevResultsPeriod.Multiply(_setting.Options.FixedResultsPeriodCount);
                }
            }

            // True for a Custom period on a non-time-series report with summarizing enabled; the
            // results table is then replaced by a grouped subquery that carries the split
            // day/month condition, so the plain date conditions are left empty.
            bool splitPeriodSelect = splitPeriod && !_setting.ByTime && _summarizeAbnormalPeriodEnabled;

            string dateCondition = (splitPeriodSelect) ? "" : getDateCondition((int)_resIDPeriod, _resultsPeriod, false, splitPeriodSelect);
            string prevDateCondition = (splitPeriodSelect) ? "" : getDateCondition((int)_resIDPeriod, PrevResultsPeriod, true, splitPeriodSelect);

            // e.g. PageLen 20 gives TOP 200; time-series reports always use 100.
            int iTopItems = _setting.PageLen * 10;
            if (_setting.ByTime) {
                iTopItems = 100;
            }

            bool withTextMeaningCondition = false;
            bool NonZeroItemsOnly = _setting.NonZeroItemsOnly;
            // Selections starting with 'customer' are restricted to the current root level;
            // NonZeroItemsOnly is forced for ResTable 2 results unless the report is a time
            // series.
            withTextMeaningCondition = _setting.Selection.ToLower().StartsWith("customer");
            NonZeroItemsOnly = NonZeroItemsOnly || (res.ResTable == 2 && !_setting.ByTime);

            // Collects the filters on the results table joined by AND, e.g. 'Res.IDReport=5 AND
            // Res.IDItem=12' when item 12 is selected.
            string ReportCondition = "Res.IDReport=" + res.IDReport;

            if (withTextMeaningCondition) {
                if (ReportCondition != "")
                    ReportCondition += " AND ";
                ReportCondition += "Res.IDRootLevel=" + _setting.CurrentLevel;
            }

            if (_setting.SelectedItemID > 0) {
                if (ReportCondition != String.Empty)
                    ReportCondition += " AND ";
                ReportCondition += "Res.IDItem=" + _setting.SelectedItemID;
            }

            // FullCondition and MainCondition both become date condition AND report condition;
            // they differ only when splitPeriodSelect clears FullCondition, because the summarized
            // subquery already applies both.
            string FullCondition = dateCondition;
            if (!String.IsNullOrEmpty(FullCondition) && !String.IsNullOrEmpty(ReportCondition))
                FullCondition += " AND ";
            FullCondition += ReportCondition;

            if (getTotalSelectDisabled()) {
                _TotalSelectEnabled = false;
            }

            // Taken before FullCondition may be cleared, so the non-sum totals statement always
            // keeps the report filter.
            string totalCondition = FullCondition;

            string MainCondition = dateCondition;
            if (!splitPeriodSelect) {
                if (MainCondition != "" && ReportCondition != "")
                    MainCondition += " AND ";
                MainCondition += ReportCondition;
            } else {
                FullCondition = "";
            }

            // Level-visits time series also restrict Res.IDItem to the current level; this reaches
            // only MainCondition, which getJoin puts in the ON clause of the items join.
            if (_setting.Selection.ToLower().StartsWith("levelvisits") && _setting.ByTime) {
                MainCondition += " AND Res.IDItem=" + _setting.CurrentLevel;
            }

            string UnionSQL = string.Empty;

            string T1 = "";
            string T2 = "";

            string GroupField = "";
            string OtherFields = "";
            string beforeSelect = string.Empty;

            // Entry/exit point selections, except the by-action variants, are read as a UNION ALL
            // of ten branches, one per IDAux value 0 to 9, wrapped in an outer select.
            bool selectFromEntryPoints = (_setting.Selection.ToLower().StartsWith("entrypoints") || _setting.Selection.ToLower().StartsWith("exitpoints")) && !_setting.Selection.ToLower().EndsWith("byaction");
            bool AllLevelsChild = false;

            bool unionResults = false;
            bool langSensitive = false;

            string mainResField = string.Empty;

            int loopCount = 0;
            string AliasResPrefix = "";
            string AliasAuxPrefix = "";

            string aux0Condition = "";
            string aux1Condition = "";
            string aux2Condition = "";

            string groupingExpression = "";

            // Grouping from the setting wins over DefGrouping; an empty expression means no GROUP
            // BY.
            if (_setting.Grouping != "") {
                groupingExpression = _setting.Grouping;
            } else {
                if (_setting.DefGrouping != "") {
                    groupingExpression = _setting.DefGrouping;
                }
            }

            var hasGroupingExpression = groupingExpression != "";

            // OtherFields holds extra select columns after sqlFields; a Date1 or DateFrom set here
            // is replaced at aux 0 when calculated fields exist, since that later assignment does
            // not append.
            if (groupingExpression.ToLower() == "date1") OtherFields = "Date1";

            // With forced time grouping, DateFrom joins the grouping expression unless the
            // expression is already Date1 or DateFrom.
            if (!_setting.ByTime && _forceGroupByTime && groupingExpression != "" && groupingExpression.ToLower() != "date1" && groupingExpression.ToLower() != "datefrom") {
                groupingExpression += ", DateFrom";
            }

            if (hasGroupingExpression && !_setting.ByTime && _forceGroupByTime) {
                OtherFields = "DateFrom";
            }

            // Here sum is false, so the result is 'Res.*' and the grouping expression is not used
            // by getSqlFields.
            string sqlFields = getSqlFields(res, "Res", "", false, true, groupingExpression);

            // Branches without their own name columns get ' null as name, 0 as intIDLevel, ' so
            // every UNION ALL branch exposes the same leading columns; the outer select lists them
            // as 'name, intIDLevel, '.
            if (selectFromEntryPoints) {
                loopCount = 9;
                AliasResPrefix = " null as name, 0 as intIDLevel, ";
                AliasAuxPrefix = "name, intIDLevel, ";
            }

            // By-action variants read only rows with IDText 0.
            if (_setting.Selection.ToLower() == "entrypointsbyaction" || _setting.Selection.ToLower() == "exitpointsbyaction") {
                aux0Condition = "Res.IDText=0 ";
            }

            // For referrers by search expression the IDAux=0 filter normally goes to the
            // per-branch condition; on a split period it is added to ReportCondition instead,
            // because only ReportCondition reaches the summarized subquery.
            if (_setting.Selection.ToLower() == "referersbysearchexp") {
                if (!splitPeriodSelect) {
                    aux0Condition = "Res.IDAux=0 ";
                } else {
                    aux0Condition = "";
                    aux1Condition = "Res.IDAux=0 ";

                    if (ReportCondition != "")
                        ReportCondition += "\n\t AND ";

                    ReportCondition += aux1Condition;
                }

            }

            // loopCount is 0 except for entry/exit points, so most reports run one pass. T1 and T2
            // are overwritten on each pass, and the outer select and totals statement use the last
            // pass's values.
            for (int aux = 0; aux <=loopCount; aux++) {
                // MainCondition goes into the ON clause of the items join, while FullCondition is
                // passed to the select as its WHERE filter, used only when the join chain is
                // empty.
                QueryJoin j = getJoin(res, aux, MainCondition, ReportCondition, _resultsPeriod, prevPeriod, splitPeriodSelect);

                string restrictionCondition = FullCondition;
                if (j.beforeSelect != "") {
                    // CTE texts from several branches are joined with ';' and later put in front
                    // of the whole batch.
                    if (beforeSelect != "") beforeSelect += ";";
                    beforeSelect += j.beforeSelect;
                }

                if (j.isLang)  langSensitive = true;

                // A branch without join fields gets the alias prefix so column positions match
                // across the union.
                if (j.fields == "") j.fields = AliasResPrefix;

                mainResField = j.mainResField;

                // Calculated columns and results-period literals are built only at aux 0; later
                // branches reuse the same OtherFields value unchanged.
                if (aux == 0 && getContainsCalculatedFields(_setting.DefSetting.Fields)) {
                    OtherFields = ", " + getSQLCalculatedFields(true, "Res.", "", false);
                }

                if (aux == 0 && _resultsPeriod != null) {
                    OtherFields = OtherFields + ", " + getResultsPeriodFields();
                }

                string sqlSelect = createOneSelectWithConditions(
                            res,
                            j,
                            withTop,
                            iTopItems,
                            aux,
                            NonZeroItemsOnly,
                            splitPeriodSelect,
                            selectFromEntryPoints,
                            hasGroupingExpression,
                            sqlFields,
                            OtherFields,
                            groupingExpression,
                            ReportCondition,
                            restrictionCondition,
                            aux0Condition,
                            out T1, out T2
                            );

                UnionSQL += sqlSelect;

                // Marks level-tree reports; the non-sum totals statement then restricts to the
                // current level.
                if (j.table.ToLower() == "level") {
                    AllLevelsChild = _setting.Selection.ToLower().EndsWith("bylevels") || _setting.Selection.ToLower().EndsWith("bydepartments");
                }

                if (aux < loopCount)
                    UnionSQL += "\n UNION ALL \n";
            }

            // Wraps the union in an outer select aliased Res that re-lists name, intIDLevel, the
            // fields and OtherFields; the outer TOP limits the combined rows.
            if (selectFromEntryPoints) {
                T1 = AliasAuxPrefix + sqlFields + OtherFields + " \n";
                if (withTop)
                    UnionSQL = "Select TOP " + iTopItems + " " + T1 + " FROM (" + UnionSQL + ") as Res";
                else
                    UnionSQL = "Select " + T1 + " FROM (" + UnionSQL + ") as Res";
            }

            // Uses the setting's Sorting or the result's DefaultSorting. A calculated sort field
            // is expanded with prefix 'Res.'; if that expression needs Prev while comparison is
            // off, the DefSetting sorting, or the default, is used instead.
            if (withSort) {
                string mySelect = "";
                if (_setting.Sorting == "" || _setting.Sorting == null)
                    mySelect = res.DefaultSorting;
                else
                    mySelect = _setting.Sorting;

                bool calculatedSorting = false;

                if (isCalculatedField(mySelect)) {
                    mySelect = getCalculatedField("Res.", mySelect);
                    calculatedSorting = true;

                    if (mySelect.Contains("Prev.") && !_setting.CompareWithPrevious) {
                        mySelect = _setting.DefSetting.Sorting;
                        if (String.IsNullOrEmpty(mySelect)) mySelect = res.DefaultSorting;
                        calculatedSorting = false;
                    }
                }

                // Transposed reports get no ORDER BY. Value columns are wrapped in IsNull(...,0)
                // so NULLs from the outer join sort as zero, e.g. 'VisitsCount' becomes
                // 'IsNull(Res.VisitsCount, 0)'; dimension columns from getIsXColField are sorted
                // as they are.
                if (mySelect != "" && !_setting.DefSetting.Transpone) {
                    if (!getIsXColField(mySelect)) {
                        string prefix = "";
                        if (!calculatedSorting) prefix = "Res.";
                        mySelect = "IsNull(" + prefix + mySelect + ", 0)";
                    }
                    UnionSQL += " order by " + mySelect;

                    if (_setting.SortDescending) {
                        UnionSQL += " Desc";
                    }
                }
            }

            // CTE definitions must come before the statement that uses them, so beforeSelect is
            // placed in front of the assembled select.
            if (beforeSelect != "") UnionSQL = beforeSelect + UnionSQL;

            bool validSelectionPeriod = _setting.SelIDPeriod != PeriodTypeEnum.Custom;

            string totalSelect = string.Empty;

            // The totals statement is a second result set after ';'; the single '&' evaluates both
            // sides but gives the same result as '&&' here.
            if (_TotalSelectEnabled & withTotal) {
                bool isShareField = true;

                if (!_TotalAsSum) {
                    totalSelect = "Select * from " + res.TableName + " as Res where " + totalCondition + " and Res.IDPeriod=" + (int)_setting.SelIDPeriod + " ";
                    if (AllLevelsChild) {
                        totalSelect += " and Res.IDItem=" + _setting.CurrentLevel;
                    }
                } else {
                    // In the sum form the last branch's T1 and T2 are run again as the derived
                    // table MainSelect and summed column by column, e.g. 'Sum(
                    // IsNull(VisitsCount,0)) as VisitsCount'.
                    string sumFields = getSumFields();

                    totalSelect = " Select " + sumFields + " from ( Select " + T1 + T2 + ") as MainSelect";

                    // Share columns divide each summed value by the shop totals row of the same
                    // report, period type and @StartDate/@EndDate range; without share fields no
                    // Totals join is added.
                    string shareFields = getShareFields("SumSelect.");
                    if (!String.IsNullOrEmpty(shareFields)) {
                        totalSelect =
                            "Select SumSelect.*, " + shareFields +
                            " from \n (" + totalSelect + "\n) as SumSelect  \n LEFT JOIN STAT_Results_ShopTotals as Totals ON Totals.IDReport=" + _shopTotalsIDReport +
                            " and Totals.IDPeriod=" + ((int)_resIDPeriod).ToString() + " and Totals.DateFrom=@StartDate and Totals.DateTo=@EndDate \n ";
                    }

                    // The CTE prefix is repeated because a WITH clause covers only the statement
                    // right after it, and the totals statement is a separate one.
                    totalSelect = beforeSelect + totalSelect;
                }
                UnionSQL += ";\n " + totalSelect;
            }

            // The end date handed to Query moves one day forward, e.g. a range whose last day is
            // day 30 is passed with end day 31.
            endDate = endDate.AddDays(1);
            
            // Any pre-command goes first, separated by ';'; the base class returns an empty
            // string.
            var preCommand = getPreCommand();
            if (!String.IsNullOrEmpty(preCommand))
                UnionSQL = preCommand + ";\n" + UnionSQL;


            // SelPeriod always carries the outer selection period, while Query.period is set only
            // when a fixed results period was used.
            Query q = new Query(UnionSQL, startDate, endDate, langSensitive, mainResField, OtherFields);
            q.SelPeriodParamsRequired = SelPeriodParamsRequired;
            q.SelPeriod = selPeriod;
            if (resultsPeriodFixed)
                q.period = _resultsPeriod;
            return q;
        }

        /// <summary>
        /// Clamps the value into the SqlDateTime range and formats an ODBC timestamp escape,
        /// zero-padding each part except the year, e.g. month 3 becomes '03' and millisecond 7
        /// becomes '007'.
        /// </summary>
        public static string DateTimeToSql(DateTime Value) {
            if (Value < SqlDateTime.MinValue.Value)
                Value = SqlDateTime.MinValue.Value;
            if (Value > SqlDateTime.MaxValue.Value)
                Value = SqlDateTime.MaxValue.Value;

            return "{" + String.Format("ts '{0}-{1}-{2} {3}:{4}:{5}.{6}'",
                Value.Year,
                Value.Month.ToString().PadLeft(2, '0'),
                Value.Day.ToString().PadLeft(2, '0'),
                Value.Hour.ToString().PadLeft(2, '0'),
                Value.Minute.ToString().PadLeft(2, '0'),
                Value.Second.ToString().PadLeft(2, '0'),
                Value.Millisecond.ToString().PadLeft(3, '0')) + "}";
        }

        /// <summary>
        /// Returns the results period bounds as literal columns StartResultsDate and
        /// EndResultsDate, or an empty string without a results period; getCommand adds them at aux
        /// 0.
        /// </summary>
        protected virtual string getResultsPeriodFields() {
            string retValue = String.Empty;
            if (_resultsPeriod != null) {
                retValue = DateTimeToSql(_resultsPeriod.StartDate) + " as StartResultsDate, " +
                           DateTimeToSql(_resultsPeriod.EndDate) + " as EndResultsDate";
            }
            return retValue;
        }

        /// <summary>
        /// Hook for SQL that runs before the report batch in the same command text.
        /// </summary>
        protected virtual string getPreCommand() {
            return string.Empty;
        }

        /// <summary>
        /// Builds the fixed period from the current results-period start with the configured type,
        /// and passes a count above 1 to Multiply. FixedResultsPeriod.Value throws when it has no
        /// value, so callers check getIsFixedResultsPeriod first.
        /// </summary>
        protected virtual Period getFixedResultsPeriod() {
            Period retValue = new Period(_resultsPeriod.StartDate, asSelPeriodTypeEnum(_setting.Options.FixedResultsPeriod.Value), false);
            if (_setting.Options.FixedResultsPeriodCount > 1)
                retValue.Multiply(_setting.Options.FixedResultsPeriodCount);
            return retValue;
        }

        protected virtual bool getIsFixedResultsPeriod() {
            return _setting.Options.FixedResultsPeriod.HasValue;
        }

        /// <summary>
        /// Builds one SELECT for a union branch and hands back its select list in T1 and its FROM,
        /// joins, WHERE and GROUP BY in T2. getCommand passes splitPeriodSelect as summarize,
        /// selectFromEntryPoints as unionResults, groupingExpression as groupField, FullCondition
        /// as MainCondition and the aux 0 condition as AuxCondition.
        /// </summary>
        private string createOneSelectWithConditions(DBResultSetting res, QueryJoin join, bool withTop, int iTopItems, int aux, bool NonZeroItemsOnly, bool summarize, bool unionResults, bool isGrouping, string sqlFields, string otherFields, string groupField, string ReportCondition, string MainCondition, string AuxCondition, out string T1, out string T2) {
            // Detects 'in level' selections so level rows can be limited to the current level's
            // subtree and product rows to that level's products.
            bool isLevelSub = (join.table.ToLower() == "level" && (_setting.Selection.ToLower() == "entrypointsinlevel" || _setting.Selection.ToLower() == "exitpointsinlevel"));
            bool isProductSub = (join.table.ToLower() == "product" && (_setting.Selection.ToLower().EndsWith("inlevel") || _setting.Selection.ToLower() == "entrypointsinlevel" || _setting.Selection.ToLower() == "exitpointsinlevel"));


            string condition = MainCondition;

            T1 = join.fields + sqlFields + otherFields + " \n";
            string T1Nofields = sqlFields + otherFields + "\n";

            string fromTable = res.TableName;

            // On a split period the results table is replaced by the grouped subquery from
            // getSummarizedResTable, still aliased Res, so later expressions can keep using Res
            // columns.
            if (summarize) {
                fromTable = getSummarizedResTable(res, _resultsPeriod, false, ReportCondition, join.mainResField);
            }

            // With FromItemsTable the chain starts at the items table (the mailing detail form),
            // and the results table appears inside the join chain instead of after FROM.
            if (!join.FromItemsTable) {
                T2 = "  from " + fromTable + " as Res \n " + join.fullJoin;
            } else {
                T2 = "  from " + join.table + "  \n " + join.fullJoin;
            }
            T2 += " \n ";

            // The previous-period LEFT JOIN follows the items join, so Prev rows attach to each
            // items row.
            if (_CompareWithPrevious) {
                T2 += join.prevJoin;
                T2 += " \n ";
            }

            // When a join chain exists, the same date and report filters already sit in its ON
            // clause, so they are dropped from WHERE; with no chain they stay as the WHERE filter.
            if (join.fullJoin != "") {
                condition = "";
            }

            // Level-tree and by-products reports filter on the parent level; since items come
            // through a RIGHT JOIN, this WHERE filter chooses which item rows appear.
            if (join.table.ToLower() == "level") {
                if (_setting.Selection.ToLower().EndsWith("bylevels") || _setting.Selection.ToLower().EndsWith("bydepartments")) {
                    condition = "Level.intIDParentLevel=" + _setting.CurrentLevel;
                }
            }

            if (join.table.ToLower() == "product") {
                if (_setting.Selection.ToLower().EndsWith("byproducts")) {
                    condition = "Level.intIDParentLevel=" + _setting.CurrentLevel;
                }
            }

            // Sub-tree reports limit rows by the InLevels level or by the CTE root, both joined in
            // getJoin.
            if (isProductSub) {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += "InLevels.intIDLevel=" + _setting.CurrentLevel;
            }

            if (isLevelSub) {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += "AllLevelsChildrenCTE.RootID=" + _setting.CurrentLevel;
            }

            if (AuxCondition != "") {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += AuxCondition;
            }

            // For ResTable 2 results the text meaning is enforced here unless the join already
            // placed it in its ON clause, as TextMeaningIncluded reports.
            if (_dbResult.ResTable == 2 && _dbResult.TextMeaning > 0 && !join.TextMeaningIncluded) {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += " VLOG_Texts.Meaning=" + _dbResult.TextMeaning;
            }

            // In entry/exit point unions each branch reads only rows whose IDAux equals the branch
            // index, e.g. the aux 1 branch, joined to Level, gets 'Res.IDAux=1'.
            if (unionResults) {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += " Res.IDAux=" + aux;
            }

            // Adds getJoin's where filters, such as 'intIDMailing is null', which keeps only texts
            // that have no mailing campaign.
            if (!String.IsNullOrEmpty (join.whereConditions)) {
                if (condition != "")
                    condition += "\n\t AND ";
                condition += join.whereConditions;
            }

            // Detail queries add the selected-value filter unless getJoin already placed it in a
            // join.
            if (isDetail && !join.SelectedConditionIncluded) {
                string selCondition = getSelectedCondition(_setting.Selection);

                if (!String.IsNullOrEmpty(selCondition)) {
                    if (condition != "")
                        condition += "\n\t AND ";
                    condition += selCondition;
                }

            }

            // A WHERE clause is written when there is any condition or NonZeroItemsOnly is on; the
            // non-zero test keeps rows whose first value field is above 0 now or, when comparing,
            // in Prev, e.g. '(Res.VisitsCount > 0 OR Prev.VisitsCount>0)'.
            if (condition != "" | NonZeroItemsOnly) {
                T2 += "\n where ";
                if (condition != "")
                    T2 += "(" + condition + ")";

                if (NonZeroItemsOnly) {
                    string firstField = getFirstValueField();

                    if (firstField != "") {
                        string fieldCondition;
                        if (isCalculatedField(firstField))
                            fieldCondition = getCalculatedField("Res.", firstField);
                        else
                            fieldCondition = "Res." + firstField;

                        string orIsNullCondition = String.Empty;
                        orIsNullCondition = fieldCondition + " > 0";
                        if (_CompareWithPrevious)
                            orIsNullCondition += " OR Prev." + firstField + ">0";

                        if (condition != "")
                            T2 += "\n\t AND ";
                        T2 += "(" + orIsNullCondition + ")";
                    }
                }
            }
            T2 += "\n";

            // Forced time grouping appends DateFrom here, and OtherFields also carries DateFrom in
            // that case, keeping the select list and grouping aligned.
            if (isGrouping) {
                T2 += " GROUP BY " + groupField;
                if (!_setting.ByTime && _forceGroupByTime) {
                    if (groupField != "") T2 += ", ";
                    T2 += "DateFrom";
                }

                T2 += " \n ";
            }

            // The statement is ' Select', an optional TOP with the limit, then T1 and T2.
            string sqlSelect = " Select ";

            if (withTop)
                sqlSelect += " TOP " + iTopItems;

            sqlSelect += " " + T1 + T2;
            return sqlSelect;
        }

        /// <summary>
        /// Returns DetailParams['selected'] as text, or null when the table or the entry is
        /// missing.
        /// </summary>
        protected string getSelectedValue() {
            if (DetailParams != null) {
                var selectedValue = DetailParams["selected"];
                if (selectedValue != null) return selectedValue.ToString();
            }
            return null;
        }

        /// <summary>
        /// Only results whose ProcName is 'campaigns' get a filter: the selected value compared
        /// with the text value, or with the campaign name for selections containing 'mailing'.
        /// Single quotes are doubled so the value stays inside the SQL literal; other procedures
        /// return an empty string.
        /// </summary>
        protected virtual string getSelectedCondition(string selection) {
            string condition = string.Empty;
            string selectionValue = getSelectedValue();
            if (String.IsNullOrEmpty(selectionValue)) return string.Empty;

            switch (_dbResult.ProcName.ToLower()) {
                case "campaigns":
                    condition = String.Format("VLOG_Texts.strValue='{0}'", selectionValue.Replace("'", "''"));
                    if (selection.ToLower().Contains("mailing"))
                        condition = String.Format("MailingCampaign.strCampaign='{0}'", selectionValue.Replace("'", "''"));
                    break;
                default:
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Maps period types one to one; any other value, such as Custom, becomes Day.
        /// </summary>
        private SelPeriodTypeEnum asSelPeriodTypeEnum(PeriodTypeEnum value) {
            switch (value) {
                case PeriodTypeEnum.Day:
                    return SelPeriodTypeEnum.Day;
                case PeriodTypeEnum.Week:
                    return SelPeriodTypeEnum.Week;
                case PeriodTypeEnum.Month:
                    return SelPeriodTypeEnum.Month;
                case PeriodTypeEnum.Year:
                    return SelPeriodTypeEnum.Year;
                default:
                    return SelPeriodTypeEnum.Day;
            }
        }

        /// <summary>
        /// Builds a column for every field starting with 'share', e.g. ShareVisitsCount with prefix
        /// 'SumSelect.' divides SumSelect.VisitsCount by Totals.VisitsCount when the total is above
        /// 0 and multiplies by 100.0. Entries end with a newline and are joined by commas.
        /// </summary>
        private string getShareFields(string prefix) {
            string retValue = String.Empty;
            foreach (var fieldName in _setting.Fields) {
                if (fieldName.ToLower().StartsWith("share")) {
                    string shareField = getCalculatedField(prefix, fieldName) + " as " + fieldName;
                    if (!string.IsNullOrEmpty(retValue) && !string.IsNullOrEmpty(shareField)) retValue += ", ";
                    retValue += shareField + "\n";
                }
            }

            return retValue;
        }

        /// <summary>
        /// Both lists must stay in the same order: the aliased form selects from the Totals table
        /// directly, and the alias-only form is used when the summarized Totals subquery already
        /// names its columns.
        /// </summary>
        public static string[] GetJoinedTotalsFields(bool onlyAliasNames) {
            if (onlyAliasNames) {
                return new[] {
                    "TotalsVisitsCount", "TotalsOrdersCount", "TotalsOrdersPrice", "TotalsOrdersPriceWithVat"
                };
            } else {
                return new[] {
                    "Totals.VisitsCount as TotalsVisitsCount", "Totals.OrdersCount as TotalsOrdersCount", "Totals.OrdersPrice as TotalsOrdersPrice", "Totals.OrdersPriceWithVat as TotalsOrdersPriceWithVat"
                };
            }
        }

        /// <summary>
        /// Works out the items table of a union branch and the joins around it: the RIGHT JOIN
        /// chain from the results table to the items table (prevJoin), extra joins and where
        /// filters for mailing and campaign selections, the shop totals join, and the LEFT JOIN to
        /// previous-period rows (joinConditions). Flags in the returned QueryJoin tell the caller
        /// which filters are already included.
        /// </summary>
        protected virtual QueryJoin getJoin(DBResultSetting res, int aux, string ConditionForJoin, string ReportCondition, Period SelPeriod, Period PrevPeriod, bool summarize) {
            bool isLevelSub = (_setting.Selection.ToLower().EndsWith("inlevel"));

            string beforeSelect = string.Empty;

            // getItemsTable picks the table and may supply a CTE and an alias; the linking column
            // comes from that table or alias.
            string table = getItemsTable(_setting.Selection, aux, out beforeSelect, out string alias);
            string itemsIDField = getItemsIDField(table, alias);

            string fieldNames = "";
            string joinConditions = string.Empty;

            string mainResField = "Res";

            string idField = res.IDField;
            string whereConditions = string.Empty;

            bool textMeaningIncluded = false;
            bool selectedConditionIncluded = false;

            bool FromItemsTable = false;

            // The results column that links to the items table is DateFrom for time series, IDItem
            // for result tables named '_items', otherwise res.IDField.
            if (_setting.ByTime) {
                idField = "DateFrom";
            }

            string prevResPeriodCondition = "";
            bool itemsTableJoined = false;

            if (res.TableName.ToLower().EndsWith("_items") && !_setting.ByTime) {
                idField = "IDItem";
            }

            // Day-list tables link on Date1, and the previous-period offset '+N' uses PrevPeriod's
            // day count; e.g. with a 31-day previous period the Prev join reads
            // 'DaysInPeriod.Date1=Prev.DateFrom+31', so each day meets the row 31 days before it.
            switch (table.ToLower()) {
                case "daysinperiod":
                    itemsIDField = "Date1";
                    fieldNames = "DaysInPeriod.Date1, ";

                    if (PrevPeriod != null) {
                        prevResPeriodCondition = "+" + PrevPeriod.getDaysCount().ToString();
                    }

                    break;
            }

            string onCondition = itemsIDField;

            if (String.IsNullOrEmpty(alias))
                alias = table;

            // With comparison on and no items table, a subquery over the STAT_Reports rows with
            // ProcName 'ShopTotals' stands in as MainTable so the Prev join has a row to attach
            // to; point selections link on its constant IDText 0.
            if (_CompareWithPrevious && ((table == string.Empty))) {
                table = "(Select IDReport, 0 as IDText from STAT_Reports where ProcName='ShopTotals') as MainTable";
                alias = "MainTable";
                itemsIDField = "IDReport";
                if (_setting.Selection.ToLower().Contains("points"))
                    itemsIDField = "IDText";
            }

            if (alias != "") {
                mainResField = alias;
            }

            // ConditionForJoin is placed in the ON clause of the RIGHT JOIN, so items without
            // matching results still produce a row with NULL result columns.
            string prevJoin = "";
            if (!String.IsNullOrEmpty(ConditionForJoin))
                ConditionForJoin = " AND " + ConditionForJoin;

            prevJoin = " \tRIGHT JOIN " +  table + " ON Res." + idField + "=" + alias + "." + itemsIDField + ConditionForJoin + " \n ";

            // Product and level tables need their language attribute tables joined on @Lang for
            // the Name column; at aux 0 level rows also get a HasChildren flag from an EXISTS test
            // on child levels.
            switch (table.ToLower()) {
                case "product":
                    prevJoin += " \tINNER JOIN ProductBaseLangAttrs ON Product.intIDProductBase = ProductBaseLangAttrs.intIDProductBase  and ProductBaseLangAttrs.intIDLanguage =@Lang \n ";
                    fieldNames = "ProductBaseLangAttrs.strName as Name, Product.intIDProduct, ";
                    itemsTableJoined = true;
                    mainResField = "Product";
                    onCondition = "intIDProduct";
                    if (isLevelSub) {
                        prevJoin +=" \tINNER JOIN Inlevels ON inLevels.intIDProduct=Res." + idField + " \n ";
                    }
                    break;
                case "level":
                    prevJoin += " \tINNER JOIN LevelLangAttrs ON Level.intIDLevel = LevelLangAttrs.intIDLevel and LevelLangAttrs.intIDLanguage=@Lang \n ";
                    // Sub-tree level reports join the recursive children CTE, whose text is
                    // returned as beforeSelect.
                    if (isLevelSub) {
                        prevJoin += " \tINNER JOIN AllLevelsChildrenCTE ON Level.intIDLevel=AllLevelsChildrenCTE.ChildID \n";
                        beforeSelect = getAllLevelsChildrenCTE();
                    }

                    fieldNames = "LevelLangAttrs.strName as Name, Level.intIDLevel, ";
                    if (aux == 0)
                        fieldNames += "case when exists(Select top 1 1 from Level as Children where intIDParentLevel=Level.intIDLevel) then 1 else 0 end as HasChildren, ";

                    mainResField = "Level";
                    onCondition = "intIDLevel";
                    itemsTableJoined = true;
                    break;
            }

            string selection = _setting.Selection.ToLower();
            
            // The domain text has single quotes doubled before it is placed in the literal; a null
            // domain becomes an empty string.
            if ("refsearchexpressionsfordomain".Equals(selection)) {
                prevJoin += " \tINNER JOIN VLOG_Texts as Domains ON Domains.strValue='" + (_setting.Domain ?? "").Replace("'", "''") + "' and Domains.Meaning=10 and Domains.intIDText=Res.IDAux \n ";
            } else if ("mailinglist".Equals(selection)) {
                if (_setting.ByTime)
                    prevJoin += " \tINNER JOIN VLOG_Texts ON VLOG_Texts.intIDText = Res.IDText  \n ";
                prevJoin += " \tINNER JOIN MailingCampaign ON MailingCampaign.strCampaign = VLOG_Texts.strValue \n \tINNER JOIN EXCH_Mailing as Mailing ON Mailing.intIDMailing = MailingCampaign.intIDMailing \n ";
            } else if (isMailingByTime(selection)) {
                if (_setting.ByTime) {
                    if (!isDetail)
                        prevJoin += " \tLEFT JOIN VLOG_Texts ON VLOG_Texts.intIDText = Res.IDText  \n " +
                                    " \tINNER JOIN ( EXCH_Mailing as Mailing  \n " +
                                    " \tINNER JOIN MailingCampaign ON Mailing.intIDMailing = MailingCampaign.intIDMailing  \n" +
                                    ") ON MailingCampaign.strCampaign = VLOG_Texts.strValue " +
                                    " \n";
                    else {
                        FromItemsTable = true;
                        prevJoin = " \tINNER JOIN ( EXCH_Mailing as Mailing  \n " +
                                    " \t\tINNER JOIN MailingCampaign ON Mailing.intIDMailing = MailingCampaign.intIDMailing  \n" +
                                    ") ON ";
                        prevJoin += "    " + getSelectedCondition(selection);
                        selectedConditionIncluded = true;
                        textMeaningIncluded = true;
                        prevJoin += " \tLEFT JOIN VLOG_Texts ON VLOG_Texts.Meaning=" + _dbResult.TextMeaning +
                                    " AND VLOG_Texts.strValue=MailingCampaign.strCampaign \n " +
                                    " \tLEFT JOIN STAT_Results_Texts as Res ON VLOG_Texts.intIDText = Res.IDText" +
                                    " AND Res." + idField + "=" + alias + "." + itemsIDField + ConditionForJoin + " \n ";
                    }
                } else
                    prevJoin += " \tINNER JOIN MailingCampaign ON MailingCampaign.strCampaign = VLOG_Texts.strValue \n " +
                                "\tINNER JOIN EXCH_Mailing as Mailing ON Mailing.intIDMailing = MailingCampaign.intIDMailing \n ";
            } else if ("campaignbydays".Equals(selection)) {
                // Campaign time series keep only texts without a mailing campaign, through a LEFT
                // JOIN plus the 'intIDMailing is null' filter; detail mode moves meaning and
                // selected value into the texts join.
                if (_setting.ByTime) {
                    if (!isDetail)
                        prevJoin += " \tLEFT JOIN VLOG_Texts ON VLOG_Texts.intIDText = Res.IDText  \n ";
                    else {
                        prevJoin += " \tLEFT JOIN VLOG_Texts ON VLOG_Texts.intIDText = Res.IDText and VLOG_Texts.Meaning=" + _dbResult.TextMeaning + " \n ";
                        prevJoin += "    AND " + getSelectedCondition(selection);
                        selectedConditionIncluded = true;
                        textMeaningIncluded = true;
                    }
                    prevJoin += " \tLEFT JOIN MailingCampaign ON MailingCampaign.strCampaign = VLOG_Texts.strValue  \n";

                    whereConditions = "MailingCampaign.intIDMailing is null ";
                }
            } else if ("startedmailinglist".Equals(selection)) {
                if (_setting.ByTime)
                    prevJoin += " \tINNER JOIN VLOG_Texts ON VLOG_Texts.intIDText = Res.IDText  \n ";
               
                    prevJoin +=  " \tRIGHT JOIN (MailingCampaign \n \t\t INNER JOIN EXCH_Mailing as Mailing ON Mailing.intIDMailing = MailingCampaign.intIDMailing \n ) " +
                                 "ON MailingCampaign.strCampaign = VLOG_Texts.strValue ";
                whereConditions = getDateCondition("Mailing", "Sel", 0, null, false, false, "datDateTime", "datDateTime", false);
                _selPeriodParamsRequired = true;
                if (_dbResult.TextMeaning > 0) {
                    prevJoin += "AND VLOG_Texts.Meaning=" + _dbResult.TextMeaning;
                    textMeaningIncluded = true;
                }

                prevJoin += "\n";
            } else if ("campaigns".Equals(selection) || "startedcampaigns".Equals(selection)) {
                prevJoin += " \tLEFT JOIN MailingCampaign ON MailingCampaign.strCampaign = VLOG_Texts.strValue \n";

                if (!String.IsNullOrEmpty(whereConditions))
                    whereConditions += " AND ";
                whereConditions += " (MailingCampaign.intIDMailing is null) ";
            }

            // Mailing and campaign selections join shop totals. Without summarizing, the
            // per-period Totals row is joined and its columns aliased here; with summarizing, the
            // joined subquery already carries those aliases, so only the names are listed.
            bool addTotalsJoin = getJoinToShopTotalsRequired();
            if (addTotalsJoin) {
                if (!summarize) {
                    fieldNames = fieldNames + "Totals.VisitsCount as TotalsVisitsCount, Totals.OrdersCount as TotalsOrdersCount, Totals.OrdersPrice as TotalsOrdersPrice, Totals.OrdersPriceWithVat as TotalsOrdersPriceWithVat, ";
                    prevJoin += getShopTotalsJoin(alias);
                } else {
                    string totalsDateSelCondition = getDateConditionForSummarizedShopTotals(SelPeriod, false);
                    var totalsJoin = getShopTotalsJoinSummarized(totalsDateSelCondition);
                    prevJoin += totalsJoin;

                    foreach (var item in GetJoinedTotalsFields(true)) {
                        fieldNames = fieldNames + item + ", ";
                    }
                }
            }

            // Appends the Prev columns and builds a LEFT JOIN to the results table, or to its
            // summarized subquery with 'Res.' renamed to 'Prev.', matched on the linking column,
            // any day offset and the Prev date condition.
            if (_CompareWithPrevious) {
                string prevFields = getSQLPreviousFields();
                fieldNames += prevFields;

                string previousTableName = res.TableName;
                string dateConditionPrev = string.Empty;

                if (summarize) {
                    previousTableName = getSummarizedResTable(res, PrevPeriod, true, ReportCondition.Replace("Res.", "Prev."), idField);
                    dateConditionPrev = string.Empty;
                } else
                    dateConditionPrev = getDateCondition((int)_resIDPeriod, PrevPeriod, true, false);

                if (String.IsNullOrEmpty(onCondition)) {
                    onCondition = idField;
                }

                string internalJoin = "LEFT";

                if (String.IsNullOrEmpty(mainResField) || mainResField == "Res") {
                    mainResField = "(Select IDReport from STAT_Reports where ProcName='ShopTotals') as MainTab";
                }

                joinConditions = " " + internalJoin + " JOIN " + previousTableName + " as Prev ON ";

                if (onCondition != "") {
                    if (dateConditionPrev != "") {
                        dateConditionPrev = " AND " + dateConditionPrev;
                    }

                    joinConditions += mainResField + "." + onCondition + "=Prev." + idField + prevResPeriodCondition + dateConditionPrev;
                    // The summarized subquery already applies ReportCondition, so the report id
                    // filter is added only for the plain table.
                    if (!summarize) {
                        joinConditions += " AND Prev.IDReport=" + res.IDReport;
                    }
                }
            }

            // Without an items table, which here means comparison is off, the join chain and CTE
            // are left empty, so createOneSelectWithConditions keeps its WHERE condition.
            if (table == string.Empty) {
                return new QueryJoin(string.Empty, fieldNames, string.Empty, joinConditions, string.Empty, false, idField) {
                    whereConditions = whereConditions,
                    TextMeaningIncluded = textMeaningIncluded,
                    SelectedConditionIncluded = selectedConditionIncluded,
                    FromItemsTable = FromItemsTable
                };
            } else {
                return new QueryJoin(table, fieldNames, prevJoin, joinConditions, beforeSelect, itemsTableJoined, idField) {
                    whereConditions = whereConditions,
                    TextMeaningIncluded = textMeaningIncluded,
                    SelectedConditionIncluded = selectedConditionIncluded,
                    FromItemsTable = FromItemsTable
                };
            }
        }

        protected virtual string getShopTotalsJoin(string itemsTableAlias) {
            string joinCondition = string.Empty;
            if (!_setting.ByTime)
                joinCondition = " \tLEFT JOIN STAT_Results_ShopTotals as Totals ON Totals.IDReport = " + _shopTotalsIDReport + " and Totals.IDPeriod=" + ((int)_resIDPeriod).ToString() + " and Totals.DateFrom = @StartDate and Totals.DateTo=@EndDate \n";
            else {
                joinCondition = " \tLEFT JOIN STAT_Results_ShopTotals as Totals ON Totals.IDReport = " + _shopTotalsIDReport + " and Totals.IDPeriod=" + ((int)_resIDPeriod).ToString() + " and Totals.DateFrom = " + itemsTableAlias + ".Date1 and Totals.DateTo<=@EndDate \n";
            }
            return joinCondition;
        }

        /// <summary>
        /// Matches the three mailing time-series selections.
        /// </summary>
        private bool isMailingByTime(string selection) {
            string check = selection.ToLower();
            return "mailingbydays".Equals(check) || "mailingbyweeks".Equals(check) || "mailingbymonths".Equals(check);
        }

        private bool isMailingSelection(string selection) {
            string check = selection.ToLower();
            return "mailingbydays".Equals(check) || "mailingbyweeks".Equals(check) || "mailingbymonths".Equals(check) || "mailinglist".Equals(check) || "startedmailinglist".Equals(check);
        }

        /// <summary>
        /// Together with isMailingSelection this decides getJoinToShopTotalsRequired.
        /// </summary>
        private bool isCampaingSelection(string selection) {
            string check = selection.ToLower();
            return "campaigns".Equals(check) || "startedcampaigns".Equals(check) || "campaignbydays".Equals(check) || "campaignbyweeks".Equals(check) || "campaignbymonths".Equals(check);
        }

        /// <summary>
        /// Sums every shop totals row of the report that meets the split date condition, grouped by
        /// IDReport, and joins that one row to every result row; its aliases match
        /// GetJoinedTotalsFields(true).
        /// </summary>
        protected virtual string getShopTotalsJoinSummarized(string dateCondition) {
            string joinCondition = " \tLEFT JOIN (Select IDReport, Sum(VisitsCount) as TotalsVisitsCount, "+
                "Sum(OrdersCount) as TotalsOrdersCount, Sum(OrdersPrice) as TotalsOrdersPrice, Sum(OrdersPriceWithVat) as TotalsOrdersPriceWithVat" +
                " from STAT_Results_ShopTotals as Totals WHERE Totals.IDReport = " + _shopTotalsIDReport + " and " + dateCondition + " Group by IDReport) as Totals ON Totals.IDReport=" + _shopTotalsIDReport + "\n";
            return joinCondition;
        }

        protected virtual bool getJoinToShopTotalsRequired() {
            string checkSelection = _setting.Selection.ToLower();
            var isCopaignOrMailing = isMailingSelection(checkSelection) || isCampaingSelection(checkSelection);
            return isCopaignOrMailing;
        }

        /// <summary>
        /// Shop new/old visitors and entry/exit point reports never get a totals statement.
        /// </summary>
        protected virtual bool getTotalSelectDisabled() {
            return _setting.Selection.ToLower() == "shopnewoldvisitors" || _setting.Selection.ToLower().StartsWith("entrypoint") || _setting.Selection.ToLower().StartsWith("exitpoint");
        }

        /// <summary>
        /// Name, date and text dimension columns; getCommand sorts by these without IsNull
        /// wrapping.
        /// </summary>
        public static bool getIsXColField(string field) {
            switch (field.ToLower()) {
                case "date1":
                case "strname":
                case "domain":
                case "searchexp":
                case "searchphrase":
                case "country":
                case "name":
                case "action":
                case "entrypoint":
                case "exitpoint":
                case "campaignid":
                case "mailingname":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns false for id, name, date and text dimension columns and true for anything else,
        /// so an unknown field is treated as a numeric value.
        /// </summary>
        public static bool isValueField(string fieldName) {
            switch (fieldName.ToLower()) {
                case "iditem":
                case "strname":
                case "name":
                case "intidproduct":
                case "intidlevel":
                case "date1":
                    // textove
                case "domain":
                case "country":
                case "searchphrase":
                case "searchedphrase":
                case "searchexpression":
                case "searchedexpression":
                case "searchexp":
                case "searchedexp":
                case "action":
                case "entrypoint":
                case "exitpoint":
                case "campaignid":
                case "mailingname":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only Date1 and DateFrom count; getSumFields relies on this to skip DateFrom, which
        /// isValueField accepts.
        /// </summary>
        public static bool isDateField(string fieldName) {
            var lowFieldName = fieldName.ToLower();
            switch (lowFieldName) {
                case "date1":
                case "datefrom":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the select list of the sum totals statement, reading MainSelect's column names
        /// without a table prefix. Share fields are skipped because the caller adds them after the
        /// shop totals join; with comparison each field also sums its Prev column and adds the
        /// change columns.
        /// </summary>
        private string getSumFields() {
            string sumFields = "";

            foreach (string field in _setting.Fields) {
                if (isValueField(field) && !isDateField(field)) {
                 
                    string calculatedField = field;
                    bool isValueField = true;
                    if (isAutoCalculatedField(field)) {
                        if (field.ToLower().StartsWith("share")) isValueField = false;
                        calculatedField = getCalculatedField("", field);
                    }

                    if (isValueField) {
                        if (sumFields != "") sumFields += ", ";
                        sumFields += "    Sum( IsNull(" + calculatedField + ",0)) as " + field;

                        if (_CompareWithPrevious) {
                            if (isAutoCalculatedField(field)) {
                                // The prefix 'Prev' without a dot turns base names into MainSelect
                                // column names, e.g. AvgOrdersPrice becomes PrevOrdersPrice
                                // divided by PrevOrdersCount, matching the aliases written by
                                // getSQLPreviousFields.
                                calculatedField = getCalculatedField("Prev", field);
                            }

                            sumFields += ",\n   Sum( IsNull(" + calculatedField + ",0)) as Prev" + field + "\n, ";
                            sumFields += "\t " + getSQLSumPrevRelField(field) + "\n";
                        }
                    }
                }
            }
            return sumFields;
        }

        /// <summary>
        /// Without sum or value fields this returns the prefixed star, e.g. 'Res.*'. Otherwise each
        /// value field becomes Sum(prefix.field), and AvgVisitDuration is weighted by visits:
        /// averages 60 over 10 visits and 120 over 30 give (600+3600)/40 = 105. groupFields, if
        /// any, go in front.
        /// </summary>
        private string getSqlFields(DBResultSetting res, string prefix, string aliasPrefix, bool sum, bool withAliases, string groupFields) {
            if (!sum || res.ValueFields == null) {
                if (!String.IsNullOrEmpty(prefix) && !prefix.EndsWith(".")) prefix += ".";
               return prefix + "*";
            }

            string sqlFields = String.Empty;
            string prefixDot = prefix;
            if (!String.IsNullOrEmpty(prefixDot) && !prefixDot.EndsWith(".")) prefixDot += ".";
            if (!String.IsNullOrEmpty(prefix) && prefix.EndsWith(".")) prefix = prefix.Substring(0, prefix.Length - 1);

            foreach (string field in res.ValueFields) {
                if (sqlFields != "") sqlFields += ", ";
                if (field.ToLower() != "avgvisitduration") {
                    sqlFields += "Sum(" + prefixDot + field + ")";
                } else {
                    sqlFields += "case WHEN Sum(" + prefixDot + "VisitsCount)>0 THEN Sum ( cast( " + prefixDot + "AvgVisitDuration as Float) * IsNull(" + prefixDot + "VisitsCount,0) )/ Sum(" + prefixDot + "VisitsCount) ELSE NULL END ";
                }

                if (withAliases)
                    sqlFields += " as " + aliasPrefix + field;
            }

            if (!String.IsNullOrEmpty(groupFields)) {
                sqlFields = groupFields + ", " + sqlFields;
            }

            return sqlFields;
        }

        private string getDateCondition(int IDPeriod, Period period, bool previous, bool splitPeriod) {
            string prefix = "Res";
            string parPrefix = _paramsPrefix;
            if (previous) {
                prefix = "Prev";
                parPrefix = "Prev" + _paramsPrefix;
            }

            return getDateCondition(prefix, parPrefix, IDPeriod, period, previous, splitPeriod, "DateFrom", "DateTo", true);
        }

        /// <summary>
        /// Split periods use the day/month form; otherwise an optional IDPeriod test plus a range
        /// on the given from and to columns. period is read only by the split form.
        /// </summary>
        private string getDateCondition(string prefix, string parPrefix, int IDPeriod, Period period, bool previous, bool splitPeriod, string dateFromField, string dateToField, bool includeIDPeriod) {
            string condition = "";

            if (splitPeriod) {
                condition = getAbnormalDateCondition(period, previous);
            } else {
                condition = string.Empty;
                if (includeIDPeriod)
                    condition += prefix + ".IDPeriod=" + IDPeriod;

                if (!string.IsNullOrEmpty(condition)) condition += " AND ";
                condition +=
                                     prefix + "." + dateFromField + ">=@" + parPrefix + "StartDate and " +
                                     prefix + "." + dateToField + "<=@" + parPrefix + "EndDate";
            }

            return condition;
        }

        /// <summary>
        /// Picks Prev or Res as table prefix and the matching parameter prefix, as the plain date
        /// condition does.
        /// </summary>
        private string getAbnormalDateCondition(Period period, bool previous) {
            string tabPrefix, parPrefix;
            if (previous) {
                tabPrefix = "Prev";
                parPrefix = "Prev" + _paramsPrefix;
            } else {
                tabPrefix = "Res";
                parPrefix = _paramsPrefix;
            }

            return getAbnormalDateCondition(period, tabPrefix, parPrefix);
        }

        /// <summary>
        /// Splits the period into a leading day part, a whole-month part and a trailing day part,
        /// any of which may be absent, applies MakeOuter to each, and ORs one range test per part
        /// using IDPeriod 0 for day parts and 3 for the month part, with Days1, Months and Days2
        /// start and end parameters.
        /// </summary>
        protected virtual string getAbnormalDateCondition(Period period, string tabPrefix, string parPrefix) {
            Period daysPeriod1 = null;
            Period daysPeriod2 = null;
            Period monthsPeriod = null;

            period.splitAbnormal(out daysPeriod1, out monthsPeriod, out daysPeriod2);

            string condition = "";

            if (daysPeriod1 != null) {
                daysPeriod1.MakeOuter();
                condition = "(" + tabPrefix + ".IDPeriod=0 and " +
                                                   tabPrefix + ".DateFrom>=@" + parPrefix + "Days1StartDate and " +
                                                   tabPrefix + ".DateTo<=@" + parPrefix + "Days1EndDate)";
            }

            if (monthsPeriod != null) {
                monthsPeriod.MakeOuter();
                if (condition != "")
                    condition += " OR ";
                condition += "(" + tabPrefix + ".IDPeriod=3 and " +
                                                   tabPrefix + ".DateFrom>=@" + parPrefix + "MonthsStartDate and " +
                                                   tabPrefix + ".DateTo<=@" + parPrefix + "MonthsEndDate)";
            }

            if (daysPeriod2 != null) {
                daysPeriod2.MakeOuter();
                if (condition != "")
                    condition += " OR ";
                condition += "(" + tabPrefix + ".IDPeriod=0 and " +
                                                   tabPrefix + ".DateFrom>=@" + parPrefix + "Days2StartDate and " +
                                                   tabPrefix + ".DateTo<=@" + parPrefix + "Days2EndDate)";
            }

            condition = "(" + condition + ")";

            return condition;
        }

        /// <summary>
        /// Builds a grouped derived table over the results table for a split period. The main
        /// result column leads the list and the GROUP BY, and text results also group by IDAux,
        /// e.g. 'IDText, IDAux, Sum(Res.VisitsCount) as VisitsCount'; the WHERE clause joins the
        /// split date condition and ReportCondition.
        /// </summary>
        protected virtual string getSummarizedResTable(DBResultSetting res, Period period, bool previous, string ReportCondition, string MainResField) {
            string dateCondition = "";
            string tabPrefix, dotPrefix, aliasPrefix;
            string sqlFields;
            string complexFields = "";
            if (previous) {
                tabPrefix = "Prev";
                dotPrefix = "Prev.";
                aliasPrefix = "";
            } else {
                tabPrefix = "Res";
                dotPrefix = "Res.";
                aliasPrefix = "";
            }

            sqlFields = getSqlFields(res, dotPrefix, aliasPrefix, true/*sum*/, true/*withAliases*/, "");
            if (!String.IsNullOrEmpty(MainResField)) {
                if (MainResField == "IDText") {
                    MainResField += ", IDAux";
                }
                sqlFields = MainResField + ", " + sqlFields;
            }

            // Calculated sums are added when DefSetting contains NewVisitsCount; ParInt1 is summed
            // when BoundCount is present, and ParInt2 only when a subclass asks for it.
            if (_setting.DefSetting.ContainsField("NewVisitsCount")) {
                complexFields = ", " + getSQLCalculatedFields(true/*withAliases*/, dotPrefix, aliasPrefix, true /*sum*/);
            }

            bool includeParInt1 = getIsParInt1Needed();
            if (includeParInt1) {
                complexFields += ", Sum(" + dotPrefix + "ParInt1) as " + aliasPrefix + "ParInt1";
            }

            bool includeParInt2 = getIsParInt2Needed();
            if (includeParInt2) {
                complexFields += ", Sum(" + dotPrefix + "ParInt2) as " + aliasPrefix + "ParInt2";
            }

            sqlFields += complexFields;

            string fromTable = res.TableName + " as " + tabPrefix;
            string joins = getJoinsForSummarizedResTable(res, tabPrefix);

            dateCondition = getDateConditionForSummarizedResTable(period, previous);

            string subSelectExpression = "(Select " + sqlFields + " \n" +
                                         " from " + fromTable + joins + " \n" +
                                        " where " +
                                            dateCondition + " \n" +
                                            "    and " + ReportCondition + " \n";
            if (MainResField != "")
                subSelectExpression += " Group By " + MainResField;

            subSelectExpression += ")";

            return subSelectExpression;
        }

        /// <summary>
        /// BoundCount is read from res.ParInt1 in the calculated field table, so the summarized
        /// table must carry that column.
        /// </summary>
        protected virtual bool getIsParInt1Needed() {
            return _setting.DefSetting.ContainsField("BoundCount");
        }

        protected virtual bool getIsParInt2Needed() {
            return false;
        }

        protected virtual string getDateConditionForSummarizedResTable(Period period, bool previous)
        {
            string dateCondition = getAbnormalDateCondition(period, previous);
            return dateCondition;
        }

        protected virtual string getDateConditionForSummarizedShopTotals(Period period, bool previous) {
            string tabPrefix = "Totals";
            string parPrefix = string.Empty;
            string dateCondition = getAbnormalDateCondition(period, tabPrefix, parPrefix);
            return dateCondition;
        }

        protected virtual string getJoinsForSummarizedResTable(DBResultSetting res, string tabAlias) {
            return string.Empty;
        }

        /// <summary>
        /// Chooses the items table per branch. For ResTable 2 results, countries use a table
        /// function, entry/exit points map aux 1 to Level and aux 2 to Product, and other non-time
        /// selections use VLOG_Texts; everything else is decided by the selection suffix, and an
        /// empty string means no items table.
        /// </summary>
        protected virtual string getItemsTable(string Selection, int aux, out string beforeSelect, out string alias) {
            beforeSelect = "";
            alias = "";

            bool EntryPointsAux1 = false;
            bool EntryPointsAux2 = false;

            if (_dbResult.ResTable == 2)
            {  // meaningText
                switch (_dbResult.ProcName.ToLower()) {
                    case "countries":
                        alias = "Countries";
                        return "fnSTAT_GetCountriesTable() as Countries";
                    case "entrypoints":
                    case "entrypointsbyaction":
                    case "entrypointsinlevel":
                    case "exitpoints":
                    case "exitpointsbyaction":
                    case "exitpointsinlevel":

                        switch (aux) {
                            case 1:
                                EntryPointsAux1 = true;
                                break;
                            case 2:
                                EntryPointsAux2 = true;
                                break;
                        }
                        break;
                    default:
                        if (!isTimeSelection(Selection)) return "VLOG_Texts";
                        break;
                }
            }

            if (Selection.ToLower().EndsWith("bylevels") | EntryPointsAux1) {
                return "Level";
            } else if (Selection.ToLower().EndsWith("products") | EntryPointsAux2 || Selection.ToLower().EndsWith("items")) {
                return "Product";
            } else if (Selection.ToLower().EndsWith("bydays")) {
                // Recursive CTE listing one Date1 per step from the start parameter while below
                // the end parameter; e.g. a start on day 1 and an end on day 8 yields days 1 to 7.
                // Weekly steps add 7 days and monthly ones DateAdd one month.
                beforeSelect = "with DaysInPeriod( Date1) as (" +
                            "\tselect @" + _paramsPrefix + "StartDate as Date1 union all " +
                            "\tselect Date1+1 from DaysInPeriod" +
                                "\twhere Date1+1<@" + _paramsPrefix + "EndDate)";
                return "DaysInPeriod";
            } else if (Selection.ToLower().EndsWith("byweeks")) {
                beforeSelect = "with DaysInPeriod( Date1) as (" +
                            "\tselect @" + _paramsPrefix + "StartDate as Date1 union all " +
                            "\tselect Date1+7 from DaysInPeriod" +
                                "\twhere Date1+7<@" + _paramsPrefix + "EndDate)";
                return "DaysInPeriod";
            } else if (Selection.ToLower().EndsWith("bymonths")) {
                beforeSelect = "with DaysInPeriod( Date1) as (" +
                            "\tselect @" + _paramsPrefix + "StartDate as Date1 union all " +
                            "\tselect DateAdd(month, 1, Date1) from DaysInPeriod" +
                                "\twhere DateAdd(month, 1, Date1)<@" + _paramsPrefix + "EndDate)";
                return "DaysInPeriod";
            } else if (Selection.ToLower().StartsWith("itemvisits")) {
                return "Product";
            } else return "";
        }

        private bool isTimeSelection(string selection) {
            string check = selection.ToLower();
            return check.EndsWith("bydays") || check.EndsWith("byweeks") || check.EndsWith("bymonths");
        }

        /// <summary>
        /// The Countries alias wins over the table name; the DaysInPeriod value here is replaced by
        /// Date1 in getJoin.
        /// </summary>
        private string getItemsIDField(string table, string alias) {
            if (alias.ToLower() == "countries")
                return "intIDCountry";

            switch (table.ToLower()) {
                case "level":
                    return "intIDLevel";
                case "product":
                    return "intIDProduct";
                case "daysinperiod":
                    return "DateFrom";
                case "vlog_texts":
                    return "intIDText";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Recursive CTE pairing every level with itself at lvl 0 and with each descendant; for A
        /// above B above C it yields (A,A,0), (A,B,1), (A,C,2), (B,B,0), (B,C,1), (C,C,0), and
        /// queries filter it by RootID.
        /// </summary>
        private string getAllLevelsChildrenCTE() {
            return " WITH AllLevelsChildrenCTE( RootID,ChildID,lvl) AS (" +
                    "     SELECT intIDLevel as RootID, intIDLevel as ChildID,0 " +
                    "   FROM   [Level]" +
                    " UNION ALL" +
                    " SELECT M.RootID, " +
                            " A.intIDLevel as ChildID, M.lvl+1 " +
                    " FROM [Level] as A" +
                        " INNER JOIN AllLevelsChildrenCTE as M" +
                        " ON (A.intIDParentLevel = M.ChildID)" +
                " )";
        }

        /// <summary>
        /// Fields with the prefixes avg, rel, dailyavg, share, rat or per are computed from a base
        /// field; AvgVisitDuration is excluded because getSqlFields handles it as a stored column.
        /// </summary>
        private bool isAutoCalculatedField(string field) {
            return (field.ToLower().StartsWith("avg") && field.ToLower() != "avgvisitduration") ||
                    field.ToLower().StartsWith("rel") || field.ToLower().StartsWith("dailyavg") || field.ToLower().StartsWith("share") || field.ToLower().StartsWith("rat") || field.ToLower().StartsWith("per");
        }

        /// <summary>
        /// Strips the prefix by fixed length: 15 for 'dailyavgchange_', 8 for 'dailyavg', 5 for
        /// 'share', else 3; e.g. 'RatOrdersCount' gives 'OrdersCount'. The longer prefix is tested
        /// first because it also starts with 'dailyavg'.
        /// </summary>
        private string getAutoCalculatedBaseField(string field) {
            if (field.ToLower().StartsWith("dailyavgchange_"))
                return field.Substring(15);
            else if (field.ToLower().StartsWith("dailyavg"))
                return field.Substring(8);
            else if (field.ToLower().StartsWith("share"))
                return field.Substring(5);
            else
                return field.Substring(3);
        }

        /// <summary>
        /// Maps a lower-case field name, or several comma-separated names, to a SQL expression
        /// whose 'res.' is replaced by the caller's prefix. Lookup takes the first matching row, so
        /// 'campaignid' resolves through the comma-separated row before its own.
        /// </summary>
        private static readonly string[,] calculatedFields = {{"newvisitscount", "res.VisitsCount-res.OldVisitsCount"},
            {"visitsorderingrate", "case when res.VisitsCount>0 then 100.0 * res.OrdersCount/res.VisitsCount else null end"},
            // dimensions
            {"domain", "VLOG_Texts.strValue"},
            {"country", "Countries.CZName"},
            // extra metrics
            {"boundcount", "res.ParInt1"},
            {"searchexp,searchedexp,searchedphrase,searchphrase,searchedexpression,campaignid", "VLOG_Texts.strValue"},
            {"action", "res.IDAux"},

            {"entrypoint", "res.IDAux"},
            {"exitpoint", "res.IDAux"},
            {"campaignid", "VLOG_Texts.strValue"},
            // shop visits
            {"totalvisitscount", "Total.VisitsCount"},
            {"totalorderscount", "Total.OrdersCount"},
            {"totalordersprice", "Total.OrdersPrice"},
            {"totalorderspricewithvat", "Total.OrdersPriceWithVat"},
            // mailing
            {"mailingname", "MailingCampaign.strCampaign"},
            {"senderrorcount", "Mailing.intErrors"},
            {"openedmailingcount", "res.count"},
            {"emailscount", "Mailing.intAddressesCount"},
            {"allvisitsbymailing", "res.ParInt1"},
            {"unsubscribemailingcount", "res.ParInt2"},
            {"countperemails", "case when Mailing.intAddressesCount > 0 then 100.0 * res.Count / Mailing.intAddressesCount else null end"},
            {"visitsperemails", "case when Mailing.intAddressesCount > 0 then 100.0 * res.VisitsCount / Mailing.intAddressesCount else null end"}
        };

        private bool isCalculatedField(string field) {
            return getCalculatedIndex(field) >= 0 || isAutoCalculatedField(field);
        }

        /// <summary>
        /// Tries an exact lower-case match, then each comma-separated name of the row; returns -1
        /// when nothing matches.
        /// </summary>
        private int getCalculatedIndex(string field) {
            string lwrField = field.ToLower();
            int ub = calculatedFields.GetUpperBound(0);
            for (int i = 0; i <= ub; i++) {
                if (calculatedFields[i, 0] == lwrField) return i;

                if (calculatedFields[i, 0].Contains(",")) {
                    string[] fields = calculatedFields[i, 0].Split(',');
                    foreach (string item in fields) {
                        if (item == lwrField) return i;
                    }
                }
            }

            return -1;
        }

        private bool getContainsCalculatedFields(string[] fields) {
            foreach (string field in fields) {
                if (isCalculatedField(field)) return true;
            }

            return false;
        }

        /// <summary>
        /// Table entries get 'tab.' and 'res.' replaced by Prefix and are parenthesised, e.g.
        /// NewVisitsCount with 'Prev.' gives '(Prev.VisitsCount-Prev.OldVisitsCount)'.
        /// Auto-calculated fields divide the base value by OrdersCount for price fields or by
        /// VisitsCount otherwise, share fields divide by the Totals columns, and rat, per and share
        /// are scaled by 100. Other fields just get the prefix.
        /// </summary>
        private string getCalculatedField(string Prefix, string field) {
            int index = getCalculatedIndex(field);
            string prefix = Prefix;
            if (index > -1) {
                string retValue = calculatedFields[index, 1].Replace("tab.", Prefix).Replace("res.", Prefix);
                if (langCode == "ENG") {
                    retValue = retValue.Replace(".CZName", ".ENName");
                }
                return "(" + retValue + ")";
            } else {
                if (isAutoCalculatedField(field)) {
                    string baseField = getAutoCalculatedBaseField(field);

                    if (field.ToLower().StartsWith("dailyavgchange_")) {
                        return getSQLPrevRelField(baseField, true, false);
                    } else if (field.ToLower().StartsWith("dailyavg")) {
                        // Divides by the span between the date parameters, e.g. 70 over a
                        // seven-day span gives 10.
                        return "cast(IsNull(" + Prefix + baseField + ",0) as float)/ (cast(@EndDate - @StartDate as float))";
                    } else {
                        string innerValue;
                        // A base field that is itself calculated is expanded first, so
                        // AvgNewVisitsCount divides the NewVisitsCount expression by VisitsCount.
                        if (isCalculatedField(baseField)) {
                            innerValue = getCalculatedField(Prefix, baseField);
                        } else {
                            innerValue = Prefix + baseField;
                        }

                        if (field.ToLower().StartsWith("share")) {
                            prefix = "Totals.";
                        }

                        string calculatedField;
                        if (isPriceField(baseField)) {
                            calculatedField = "CASE WHEN " + prefix + "OrdersCount>0 THEN " + innerValue + " / "
                                + prefix + "OrdersCount ELSE NULL END ";
                        } else {
                            calculatedField = "CASE WHEN " + prefix + "VisitsCount>0 THEN cast(" + innerValue
                                + " as float) / " + prefix + "VisitsCount ELSE NULL END ";
                        }

                        if (field.ToLower().StartsWith("rat")
                                || field.ToLower().StartsWith("per")
                                || field.ToLower().StartsWith("share")) {
                            calculatedField += "*100.0";
                        }

                        return calculatedField;
                    }
                } else {
                    return Prefix + field;
                }
            }
        }

        /// <summary>
        /// Any name containing 'price' is averaged per order rather than per visit.
        /// </summary>
        private bool isPriceField(string field) {
            return field.ToLower().Contains("price");
        }

        /// <summary>
        /// Lists every calculated field of DefSetting, optionally wrapped in Sum and aliased,
        /// joined by commas; getCommand uses it with 'Res.' and the summarized table with its own
        /// prefix and sums.
        /// </summary>
        private string getSQLCalculatedFields(bool withAliases, string Prefix, string aliasPrefix, bool sum) {
            string retValue = "";

            foreach (string field in _setting.DefSetting.Fields) {
                if (isCalculatedField(field)) {
                    string calculatedField = getCalculatedField(Prefix, field);
                    if (sum) {
                        calculatedField = "Sum(" + calculatedField + ")";
                    }
                    if (retValue != "") retValue += ",";
                    retValue += calculatedField;

                    if (withAliases) {
                        retValue += " as " + aliasPrefix + field;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Each value field yields Prev&lt;field&gt; plus its change columns; an auto-calculated
        /// field whose base field is not found in Fields (index -1) also gets the base field's Prev
        /// and change columns, so the sum form can reference them.
        /// </summary>
        private string getSQLPreviousFields() {
            string retValue = "";

            foreach (string field in _setting.Fields) {
                if (isValueField(field)) {
                    string calculatedField = getCalculatedField("Prev.", field);

                    retValue += calculatedField + " as Prev" + field + ",\n ";
                    retValue += getSQLPrevRelField(field) + ",\n ";

                    if (isAutoCalculatedField(field)) {
                        string baseField = getAutoCalculatedBaseField(field);
                        if (Func.getIndexInArray(_setting.Fields, baseField) == -1) {
                            string addSQL = "";
                            addSQL = getCalculatedField("Prev.", baseField) + " as Prev" + baseField + ",\n ";
                            retValue += addSQL;
                            addSQL = getSQLPrevRelField(baseField) ?? "";
                            retValue += addSQL + ",\n ";
                        }
                    }
                }
            }

            return retValue;
        }

        private string getSQLPrevRelField(string field) {
            return getSQLPrevRelField(field, false, true);
        }

        /// <summary>
        /// Percentage change: prev 80 and now 100 give 100*(100-80)/80 = 25; both zero give 0; a
        /// previous zero with a non-zero current gives 100. The daily form compares per-day values,
        /// so 310 over 31 days against 300 over 30 days gives 0. dailyavgonly returns just that
        /// form, unnamed, for DailyAvgChange_ fields.
        /// </summary>
        private string getSQLPrevRelField(string field, bool dailyavgonly, bool withNames) {
            string retValue = "";
            string prevField = getCalculatedField("Prev.", field);
            string nowField = getCalculatedField("Res.", field);
            if (!dailyavgonly) {
                retValue = "CASE " +
                    " WHEN IsNull(" + prevField + ",0)<>0 " +
                    "   THEN 100.0*(IsNull(" + nowField + ",0)-IsNull(" + prevField + ",0))/" + prevField +
                    " WHEN IsNull(" + prevField + ",0)=0 and IsNull(" + nowField + ",0) = 0 " +
                    "   THEN 0 " +
                    " ELSE 100.0 " +
                    " END";
                if (withNames)
                    retValue += " as Change_" + field;
            }
            if (_useDailyAvgForCompare) {
                if (!dailyavgonly)
                    retValue += ", ";
                retValue +=
                    " CASE " +
                    " WHEN IsNull(" + prevField + ",0)<>0 " +
                    "   THEN 100.0*(IsNull(" + nowField + ",0)/@DaysCount-IsNull(" + prevField + ",0)/@PrevDaysCount)/(" + prevField + "/@PrevDaysCount)" +
                    " WHEN IsNull(" + prevField + ",0)=0 and IsNull(" + nowField + ",0) = 0 " +
                    "   THEN 0 " +
                    " ELSE 100.0 " +
                    " END";
                if (withNames)
                    retValue += " as DailyAvgChange_" + field;
            }
            return retValue;
        }

        /// <summary>
        /// Same change formulas applied to sums over MainSelect: Prev&lt;field&gt; and
        /// &lt;field&gt;, or the prefix-free calculated expressions for auto-calculated fields.
        /// </summary>
        private string getSQLSumPrevRelField(string field) {
            string retValue = "";
            string prevField = "Prev" + field;
            string nowField = field;
            if (isAutoCalculatedField(field)) {
                prevField = getCalculatedField("Prev", field);
                nowField = getCalculatedField("", field);
            }
            retValue = "CASE " +
                " WHEN Sum(IsNull(" + prevField + ",0))<>0 " +
                "   THEN 100.0*( Sum(IsNull(" + nowField + ",0)) - Sum(IsNull(" + prevField + ",0)))/ (Sum(IsNull(" + prevField + ",0)))" +
                " WHEN Sum(IsNull(" + prevField + ",0))=0 and Sum(IsNull(" + nowField + ",0)) = 0 " +
                "   THEN 0 " +
                " ELSE 100.0 " +
                " END as Change_" + field;
            if (_useDailyAvgForCompare) {
                retValue += ", " +
                    "CASE " +
                    " WHEN Sum(IsNull(" + prevField + ",0))<>0 " +
                    "   THEN 100.0*( Sum(IsNull(" + nowField + ",0))/@DaysCount - Sum(IsNull(" + prevField + ",0))/@PrevDaysCount)/ (Sum(IsNull(" + prevField + ",0))/@PrevDaysCount)" +
                    " WHEN Sum(IsNull(" + prevField + ",0))=0 and Sum(IsNull(" + nowField + ",0)) = 0 " +
                    "   THEN 0 " +
                    " ELSE 100.0 " +
                    " END as DailyAvgChange_" + field;
            }
            return retValue;
        }

        /// <summary>
        /// True for names starting with 'prev', in any case.
        /// </summary>
        private bool isPrevField(string fieldName) {
            return fieldName.ToLower().StartsWith("prev");
        }

        /// <summary>
        /// Case-insensitive check that the name is one of the value fields in Fields.
        /// </summary>
        private bool hasPrevField(string fieldName) {
            foreach (var field in _setting.Fields) {
                if (isValueField(field)) {
                    if (field.ToLower() == fieldName.ToLower()) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
