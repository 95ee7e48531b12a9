/*
 * Serves one action, StatisticsReport. It reads the report's definition from STAT_Reports, turns
 * the from, to and period parameters into a date range, and lets CommandBuilder produce the SQL.
 * It then binds only the parameters that SQL mentions and returns the executed DataSet under
 * ResultData["report"], together with the page identifier and the templates that show it.
 * Initialize must run before ProcessAction, because every database call goes through the stored
 * infrastructure. The metadata getters return fixed strings and numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Quaretix.InShop.Modules.Statistics
{
    /// <summary>
    /// The statistics module of the shop: the action StatisticsReport runs a report (a row of STAT_Reports, named by
    /// the parameter report) for a period (from, and to or the period's type period: day, week, month, year) with
    /// the SQL of CommandBuilder and gives its rows and totals as the DataSet ResultData["report"], shown by the
    /// template set's templates layout and statistics (main bar); a report the shop does not count raises
    /// EUnknownReport.
    /// </summary>
    public class StatisticsModule : IInShopModule, IInShopModuleActionProcessor
    {
        /// <summary>
        /// Set by Initialize and null until then, so ProcessAction and the lookups below depend on
        /// that call having happened first.
        /// </summary>
        private InShopModuleInfrastructure _Infrastructure = null;

        #region IInShopModule Members

        public string GetModuleName()
        {
            return "Statistics";
        }

        public string GetModuleDescription()
        {
            return "Statistiky návštěvnosti a objednávek";
        }

        public string GetAuthor()
        {
            return "Quaretix a. s.";
        }

        public string GetCompany()
        {
            return "Quaretix a. s.";
        }

        public string GetCopyright()
        {
            return "© Quaretix a. s.";
        }

        public int GetMajorVersion()
        {
            return 1;
        }

        public int GetMinorVersion()
        {
            return 0;
        }

        public string GetActivationKey()
        {
            return "1234567890";
        }

        #endregion

        #region IInShopModuleActionProcessor Members

        public bool RegisterActionProcessor()
        {
            return true;
        }

        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
            return true;
        }

        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            List<InShopModuleActionInfo> actions = new List<InShopModuleActionInfo>();
            InShopModuleActionInfo action = new InShopModuleActionInfo("StatisticsReport", "Vrátí výsledky statistiky za období");
            action.ActionParameters.Add(new InShopModuleActionInfoParam("report", "Název statistiky (STAT_Reports.ProcName)", string.Empty, true));
            action.ActionParameters.Add(new InShopModuleActionInfoParam("from", "Začátek období (yyyy-MM-dd)", string.Empty, true));
            action.ActionParameters.Add(new InShopModuleActionInfoParam("to", "Konec období (yyyy-MM-dd)", string.Empty, false));
            // period carries "month" as its default, the same fallback ProcessAction uses when to
            // is empty.
            action.ActionParameters.Add(new InShopModuleActionInfoParam("period", "Typ období bez konce (day, week, month, year)", "month", false));
            actions.Add(action);
            return actions;
        }

        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            // No page identifiers are claimed, so the module only answers its action.
            return new List<InshopModulePageIdentifierInfo>();
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
            // The comparison ignores case through ToLower, and any other action gets a result left
            // at its defaults.
            if (actionName.ToLower() != "statisticsreport")
                return result;

            ReportSetting setting = new ReportSetting();
            // A missing report parameter becomes an empty string, which matches no ProcName and
            // leaves dbResult null.
            setting.Selection = (string)parameters.GetValue("report", typeof(string), string.Empty);
            DBResultSetting dbResult = getDBResultSetting(setting.Selection);
            // from must be exactly yyyy-MM-dd; ParseExact throws FormatException otherwise,
            // including for an absent (empty) value.
            setting.StartDate = DateTime.ParseExact((string)parameters.GetValue("from", typeof(string), string.Empty), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            string to = (string)parameters.GetValue("to", typeof(string), string.Empty);
            if (to != string.Empty)
                setting.EndDate = DateTime.ParseExact(to, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            else
            {
                // period is parsed case-insensitively, so "Week" and "week" both work; an unknown
                // name makes Enum.Parse throw ArgumentException.
                SelPeriodTypeEnum periodType = (SelPeriodTypeEnum)Enum.Parse(typeof(SelPeriodTypeEnum), (string)parameters.GetValue("period", typeof(string), "month"), true);
                setting.EndDate = new Period(setting.StartDate, periodType, false).EndDate;
            }
            // Whatever type Period reports for the range becomes the selection period; for a
            // Custom range the results are grouped by Day, and for any other type by that type
            // itself.
            Period period = new Period(setting.StartDate, setting.EndDate, false);
            setting.SelIDPeriod = period.Type;
            setting.ResIDPeriod = period.Type == PeriodTypeEnum.Custom ? PeriodTypeEnum.Day : period.Type;
            if (dbResult != null)
                setting.Fields = dbResult.ValueFields;
            setting.SortDescending = true;

            CommandBuilder builder = new CommandBuilder(dbResult, setting, null);
            // This is the ID of the ShopTotals report, or 0 when STAT_Reports has no such row.
            builder.ShopTotalsIDReport = getIDReport("ShopTotals");
            Query query = builder.getCommand(true, true, true);

            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            // Values come from query.period, the period as the builder settled it, not from
            // setting. Each one is added only when the SQL text names it, so one list serves every
            // report's SQL.
            addParameter(sqlParameters, query.sql, "@StartDate", query.period.StartDate);
            addParameter(sqlParameters, query.sql, "@EndDate", query.period.EndDate);
            addParameter(sqlParameters, query.sql, "@Lang", _Infrastructure.BusinessCore.ActiveLanguage.IDLanguage);
            addParameter(sqlParameters, query.sql, "@DaysCount", query.period.getDaysCount());
            // a period of other than whole days, weeks, months or years is summed from its days and whole months
            Period firstDays, months, lastDays;
            // The split works on builder.ResultsPeriod, and a part passed on as null binds
            // nothing.
            builder.ResultsPeriod.splitAbnormal(out firstDays, out months, out lastDays);
            addPeriodParameters(sqlParameters, query.sql, "Days1", firstDays);
            addPeriodParameters(sqlParameters, query.sql, "Months", months);
            addPeriodParameters(sqlParameters, query.sql, "Days2", lastDays);
            // The SQL runs as text with the collected parameters, and the DataSet is stored as
            // returned for the templates.
            result.ResultData["report"] = _Infrastructure.BusinessCore.DBEngineMod.ExecuteDataset(CommandType.Text, query.sql, sqlParameters.ToArray());
            result.PageIdentifier = "statistics";
            // the page of the report: the template set's layout with its main bar "statistics"
            result.TemplatesPath = new System.Collections.Hashtable();
            result.TemplatesPath["layout"] = "layout.ascx";
            result.TemplatesPath["mainbar"] = "statistics.ascx";
            result.Result = true;
            return result;
        }

        #endregion

        /// <summary>
        /// The report of the name from STAT_Reports; null for a report the shop does not count.
        /// </summary>
        private DBResultSetting getDBResultSetting(string procName)
        {
            // ProcName is passed as a SQL parameter rather than joined into the text, and only the
            // first matching row is read.
            DataSet ds = _Infrastructure.BusinessCore.DBEngineMod.ExecuteDataset(CommandType.Text,
                "SELECT IDReport, ProcName, ResTable, TextMeaning, ValueFields, DefaultSorting FROM STAT_Reports WHERE ProcName = @ProcName",
                new SqlParameter("@ProcName", procName));
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow row = ds.Tables[0].Rows[0];
            DBResultSetting setting = new DBResultSetting();
            setting.IDReport = Convert.ToInt32(row["IDReport"]);
            setting.ProcName = Convert.ToString(row["ProcName"]);
            setting.ResTable = Convert.ToInt32(row["ResTable"]);
            setting.TextMeaning = Convert.ToInt32(row["TextMeaning"]);
            // ValueFields is comma-separated, and RemoveEmptyEntries drops blanks from doubled or
            // trailing commas: "a,,b," gives a and b. Spaces around names are kept.
            setting.ValueFields = Convert.ToString(row["ValueFields"]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            setting.DefaultSorting = Convert.ToString(row["DefaultSorting"]);
            return setting;
        }

        private int getIDReport(string procName)
        {
            object id = _Infrastructure.BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT IDReport FROM STAT_Reports WHERE ProcName = @ProcName", new SqlParameter("@ProcName", procName));
            // ExecuteScalar's null (no row) and DBNull (a NULL column) both map to 0.
            return id == null || id is DBNull ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// The bounds of a part of the period (its end outside it) the report's SQL uses.
        /// </summary>
        private static void addPeriodParameters(List<SqlParameter> parameters, string sql, string name, Period period)
        {
            if (period == null)
                return;
            // MakeOuter runs before the bounds are read, so the bound end is the outer one the SQL
            // uses.
            period.MakeOuter();
            // Names are built from the prefix, so Days1 gives @Days1StartDate and @Days1EndDate.
            addParameter(parameters, sql, "@" + name + "StartDate", period.StartDate);
            addParameter(parameters, sql, "@" + name + "EndDate", period.EndDate);
        }

        /// <summary>
        /// A parameter the report's SQL uses.
        /// </summary>
        private static void addParameter(List<SqlParameter> parameters, string sql, string name, object value)
        {
            // A case-insensitive substring test decides, so a name the SQL never mentions is not
            // bound.
            if (sql.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                parameters.Add(new SqlParameter(name, value));
        }
    }
}
