/*
 * Builds the SQL fragments that the base CommandBuilder assembles into mailing-campaign
 * statistics. Results are tied to a mailing by matching text values to campaign names, and limited
 * to a window from one day before the mailing to 28 days after it. In detail mode the window is
 * anchored to @MailingStart, which getPreCommand declares and fills. Otherwise each row uses its
 * own mailing's datDateTime through alias M or Mailing.
 */
using System;
using System.Linq;
using Quaretix.InShop.Charts;

namespace Quaretix.InShop.Modules.Statistics
{
	public class MailingListCommandBuilder : CommandBuilder 
	{
		public MailingListCommandBuilder(DBResultSetting dbResultSetting, ReportSetting setting, Period forPeriod) : base(dbResultSetting,setting, forPeriod) { 
			
		}
		protected override string getDateConditionForSummarizedResTable(Period period, bool previous)
		{
			// Example: for a mailing on March 10, rows from March 9 through April 7 qualify, since
			// both ends must fall inside the window.
			string result = "Res.DateFrom >= DateAdd(day, -1, M.datDateTime) and Res.DateTo<= DateAdd(day, 28, M.datDateTime)";
			return result;
		}
		protected override string getJoinsForSummarizedResTable(DBResultSetting res, string tabAlias)
		{
			string joins = "\r\n" +
				"\t INNER JOIN VLOG_Texts as T ON Res.IDText = T.intIDText " + "\r\n";
			// The date condition refers to M, so the C and M joins must stay in this fragment for
			// it to resolve.
			joins += "\t INNER JOIN MailingCampaign as C ON C.strCampaign = T.strValue "+ "\r\n";
			joins += "\t INNER JOIN EXCH_Mailing as M ON M.intIDMailing = C.intIDMailing " + "\r\n";
			return joins;
		}		
		protected override string getDateConditionForSummarizedShopTotals(Period period, bool previous)
		{
			// The @MailingStart variable exists only if getPreCommand's declaration runs earlier
			// in the same batch.
			if (isDetail) return "Totals.IDPeriod = 0 and Totals.DateFrom >= DateAdd(day, -1, @MailingStart) and Totals.DateTo <= DateAdd(day, 28, @MailingStart)";
			else
			{
				return "Totals.IDPeriod = 0 and Totals.DateFrom >= DateAdd(day, -1, M.datDateTime) and Totals.DateTo <= DateAdd(day, 28, M.datDateTime)";
			}
		}
		protected override string getShopTotalsJoinSummarized(string dateCondition)
		{
			string intMailingField = string.Empty;
			// Outside detail mode the subquery pairs totals with EXCH_Mailing and groups per
			// mailing, so each mailing gets its own totals row.
			if (!isDetail) intMailingField = "M.intIDMailing, ";
			
			string joins = " \tLEFT JOIN (Select IDReport, "+
				 intMailingField +
				"Sum(VisitsCount) as TotalsVisitsCount, Sum(OrdersCount) as TotalsOrdersCount, Sum(OrdersPrice) as TotalsOrdersPrice, Sum(OrdersPriceWithVat) as TotalsOrdersPriceWithVat \n";
			joins += " from STAT_Results_ShopTotals as Totals \n";
			if (!isDetail)
			{
				joins += "\t , EXCH_Mailing as M   \n";
			}
			joins += "WHERE Totals.IDReport = " + _shopTotalsIDReport + "  and " + dateCondition + "\n";
			joins += "GROUP BY IDReport " + intMailingField + ") as Totals ON Totals.IDReport=" + _shopTotalsIDReport + "\n";
			// Mailing is the alias of the outer query, not of this subquery.
			if (!isDetail) joins += "   AND Totals.intIDMailing=Mailing.intIDMailing \n";

			return joins;
		}
		protected override string getResultsPeriodFields()
		{
			string fields = string.Empty;
			if (isDetail)
			{
				
				fields = "@MailingStart as StartResultsDate, DateAdd(day, 28, @MailingStart) as EndResultsDate";
			}
			else
			{
				fields = "Mailing.datDateTime as StartResultsDate, DateAdd(day, 28, Mailing.datDateTime) as EndResultsDate";
			}
			return fields;
		}
		protected override string getPreCommand()
		{
			// Declares @MailingStart in detail mode and sets it when a campaign is selected; the
			// detail conditions that use the variable need this declaration to run.
			if (isDetail && DetailParams.ContainsKey("selected"))
			{
				string val = getSelectedValue();
				string beginning = "Declare @MailingStart datetime; \n";
				beginning += "Select @MailingStart = Mailing.datDateTime \n";
				beginning += "FROM Exch_Mailing as Mailing \n";
				beginning += "   INNER JOIN MailingCampaign ON Mailing.intIDMailing = MailingCampaign.intIDMailing \n";
				// Single quotes are doubled so the campaign value stays inside the literal, and
				// null becomes an empty name. If no campaign matches, @MailingStart stays NULL.
				beginning += "WHERE MailingCampaign.strCampaign='" + (val ?? string.Empty).Replace("'", "''") + "'; \n";
				
				return beginning;
			}
			if (isDetail) return "Declare @MailingStart datetime; \n";
			
			return string.Empty;
		}
		protected override bool getJoinToShopTotalsRequired()
		{
			return isDetail;
		}
		protected override bool getIsFixedResultsPeriod()
		{
			return true;
		}
		protected override Period getFixedResultsPeriod()
		{
			if (_setting.Options.FixedResultsPeriod.HasValue) return base.getFixedResultsPeriod();
			else
			{
				// When no fixed period is configured, it starts from a one-day outer period at the
				// report start. Multiply(28) then pushes its end out and retypes it as Custom.
				Period period = new Period(_setting.StartDate, SelPeriodTypeEnum.Day, true);
				

				period.Multiply(28);
				return period;
			}
		}

		protected override bool getIsParInt1Needed()
		{
			return true;
		}
		protected override bool getIsParInt2Needed()
		{
			return true;
		}
	}
}
