using System;
using System.Data;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Statistics.Tests
{
	/// <summary>
	/// The shop manager's test site with the statistics module in its modules folder and the counted visits of the
	/// two cameras: in March 2024 (the month and two of its days) and in February.
	/// </summary>
	public class StatisticsSiteFixture : ShopSiteFixture
	{
		public const string StatisticsModule = "Quaretix.InShop.Modules.Statistics.dll";

		public StatisticsSiteFixture()
		{
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(StatisticsSiteFixture).Assembly.Location), StatisticsModule),
				Path.Combine(SiteFolder, "bin", "Modules", StatisticsModule));
			BusinessCore core = CreateCore();
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, @"INSERT INTO STAT_Results_Items (IDReport, IDPeriod, DateFrom, DateTo, IDItem, VisitsCount, OrdersCount, OrdersPrice)
				SELECT R.IDReport, V.IDPeriod, V.DateFrom, V.DateTo, P.intIDProduct, V.VisitsCount, V.OrdersCount, V.OrdersPrice
				FROM STAT_Reports R, Product P INNER JOIN ProductBase B ON B.intIDProductBase = P.intIDProductBase, (
					SELECT 'CAM-1' AS Code, 3 AS IDPeriod, '2024-03-01 00:00:00.000' AS DateFrom, '2024-03-31 00:00:00.000' AS DateTo, 10 AS VisitsCount, 2 AS OrdersCount, 9980.0 AS OrdersPrice
					UNION ALL SELECT 'CAM-2', 3, '2024-03-01 00:00:00.000', '2024-03-31 00:00:00.000', 4, 1, 3990.0
					UNION ALL SELECT 'CAM-1', 0, '2024-03-05 00:00:00.000', '2024-03-05 00:00:00.000', 6, 1, 4990.0
					UNION ALL SELECT 'CAM-2', 0, '2024-03-07 00:00:00.000', '2024-03-07 00:00:00.000', 4, 1, 3990.0
					UNION ALL SELECT 'CAM-1', 3, '2024-02-01 00:00:00.000', '2024-02-29 00:00:00.000', 7, 0, 0.0) V
				WHERE R.ProcName = 'ItemVisits' AND B.strCatalogueNumber = V.Code");
		}

		public string Report(string query)
		{
			return Site.Get("statistics.aspx", query);
		}
	}

	public class StatisticsSiteTests : IClassFixture<StatisticsSiteFixture>
	{
		private readonly StatisticsSiteFixture _Site;

		public StatisticsSiteTests(StatisticsSiteFixture site)
		{
			_Site = site;
			Assert.Equal("True|", _Site.Request("op=register&module=" + StatisticsSiteFixture.StatisticsModule));
		}

		private string[] report(string query)
		{
			string answer = _Site.Report(query);
			Assert.True(answer.StartsWith("True|\n--\n"), answer);
			return answer.Split('\n');
		}

		[Fact]
		public void MonthReportReturnsTheMonthsResults()
		{
			string[] lines = report("report=ItemVisits&from=2024-03-01&period=month");
			// the cameras by their visits in March, then the totals
			Assert.StartsWith("Fotoaparát;", lines[2]);
			Assert.Contains(";10;;2;9980;", lines[2]);
			Assert.StartsWith("Kompakt;", lines[3]);
			Assert.Contains(";4;;1;3990;", lines[3]);
			Assert.Equal(new[] { "--", "14;3;13970" }, new[] { lines[4], lines[5] });
		}

		[Fact]
		public void PeriodOfDaysSumsTheDaysResults()
		{
			// ten days of March: the two counted days, not the month
			string[] lines = report("report=ItemVisits&from=2024-03-01&to=2024-03-10");
			Assert.Equal("10;2;8980", lines[lines.Length - 1]);
		}

		[Fact]
		public void PeriodOverTheTurnOfTwoYearsSumsTheWholeMonthsBetween()
		{
			// mid-December 2023 to mid-January 2025: the counted months of 2024 between the edge days
			string[] lines = report("report=ItemVisits&from=2023-12-15&to=2025-01-15");
			Assert.Equal("21;3;13970", lines[lines.Length - 1]);
		}

		[Fact]
		public void ReportTheShopDoesNotCountIsRefused()
		{
			Assert.StartsWith("False|EUnknownReport", _Site.Report("report=Weather&from=2024-03-01&period=month"));
		}
	}
}
