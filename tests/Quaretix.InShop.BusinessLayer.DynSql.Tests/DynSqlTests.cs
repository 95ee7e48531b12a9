/*
 * Builds DynSql queries on a small business configuration written to a temporary folder. Each test
 * checks which configured query or procedure a set of filters selects, and the SQL or parameters
 * that choice yields. Each test calls Config for a folder of its own, so a test that changes the
 * configuration affects no other test. PriceHigherThan and Sql are the shared steps: one adds a
 * single Price filter, and the other renders the chosen query as one line of text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.DynSql.Tests
{
	public class DynSqlTests
	{
		private const string NS = "Quaretix.InShop.BusinessLayer.BusinessConfig.";

		/// <summary>
		/// Writes three configuration files: the typed constraints, the Products collection naming
		/// four queries, and those queries with the constraints each one accepts for filtering and
		/// ordering.
		/// </summary>
		private static BusinessLayerConfig Config()
		{
			// Each call gets a new folder named by a fresh GUID, so configurations from different
			// tests never share files.
			string dir = Path.Combine(Path.GetTempPath(), "dynsql-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "constraint_cfg.xml"), "<CONSTRAINTS Version=\"1.0.0\">"
				+ "<CONSTRAINT name=\"Price\" constrainttype=\"float\" /><CONSTRAINT name=\"ProductName\" constrainttype=\"nvarchar(200)\" />"
				+ "<CONSTRAINT name=\"PropertyID\" constrainttype=\"int\" /><CONSTRAINT name=\"PropertyValue\" constrainttype=\"nvarchar(200)\" /></CONSTRAINTS>");
			File.WriteAllText(Path.Combine(dir, "businesscollections_cfg.xml"), "<COLLECTIONS Version=\"1.0.0\">"
				+ "<COLLECTION name=\"Products\"><SQLQUERIES SubType=\"" + NS + "CollectionSqlQuery\">"
				+ "<collectionsqlquery identity=\"ProductsByName\" /><collectionsqlquery identity=\"ProductsByPrice\" /><collectionsqlquery identity=\"ProductsProc\" /><collectionsqlquery identity=\"ProductsByParam\" />"
				+ "</SQLQUERIES></COLLECTION></COLLECTIONS>");
			// ProductsByName filters only by ProductName, and only ProductsByPrice declares an
			// order-by constraint. ProductsProc is a stored procedure whose single condition uses
			// '='. ProductsByParam supports parameter search through the EXISTS template that
			// holds {PARAMCOND}.
			File.WriteAllText(Path.Combine(dir, "sqlquery_cfg.xml"), "<SQLQUERIES Version=\"1.0.0\">"
				+ "<SQLQUERY name=\"ProductsByName\" querybody=\"SELECT{FIELDS} p.* FROM Product p{WHERE}\" isrightsupported=\"false\">"
				+ "<AVALAIBLEWHERECONSTRAINTS SubType=\"" + NS + "AvailableWhereConstraint\"><availablewhereconstraint constraint=\"ProductName\" sqlexpression=\"p.strName\" fulltextexpression=\"p.strName\" /></AVALAIBLEWHERECONSTRAINTS></SQLQUERY>"
				+ "<SQLQUERY name=\"ProductsByPrice\" querybody=\"SELECT{FIELDS} p.* FROM Product p{WHERE}{ORDERBY}\" isrightsupported=\"false\">"
				+ "<AVALAIBLEWHERECONSTRAINTS SubType=\"" + NS + "AvailableWhereConstraint\"><availablewhereconstraint constraint=\"Price\" sqlexpression=\"p.decPrice\" /></AVALAIBLEWHERECONSTRAINTS>"
				+ "<AVALAIBLEORDERBYCONSTRAINTS SubType=\"" + NS + "AvalaibleOrderByConstraint\"><avalaibleorderbyconstraint constraint=\"Price\" sqlexpression=\"p.decPrice\" /></AVALAIBLEORDERBYCONSTRAINTS>"
				+ "</SQLQUERY><SQLPROCEDURE name=\"ProductsProc\" sqlname=\"PRD_GetByPrice\"><BINDOPERATOR operator=\"AND\"><CHILDITEMS>"
				+ "<whereconstraint constraint=\"Price\" operator=\"=\" sqlexpression=\"@decPrice\" /></CHILDITEMS></BINDOPERATOR></SQLPROCEDURE>"
				+ "<SQLQUERY name=\"ProductsByParam\" querybody=\"SELECT{FIELDS} p.* FROM Product p{WHERE} {ANDPARAMSEARCH}\" isrightsupported=\"false\" paramsearchsupported=\"true\">"
				+ "<AVALAIBLEWHERECONSTRAINTS SubType=\"" + NS + "AvailableWhereConstraint\"><availablewhereconstraint constraint=\"Price\" sqlexpression=\"p.decPrice\" />"
				+ "<availablewhereconstraint constraint=\"PropertyID\" sqlexpression=\"v.intIDProperty\" /><availablewhereconstraint constraint=\"PropertyValue\" sqlexpression=\"v.strValue\" />"
				+ "<availablewhereconstraint constraint=\"ParamSearchExists\" sqlexpression=\"EXISTS (SELECT * FROM ProductPropertyValue v WHERE v.intIDProduct = p.intIDProduct AND {PARAMCOND})\" /></AVALAIBLEWHERECONSTRAINTS></SQLQUERY></SQLQUERIES>");
			return new BusinessLayerConfig(dir);
		}

		private static string Sql(DynSql dynSql, int maxCount)
		{
			CommandType type;
			SqlParameter[] parameters;
			EnumProcedureType realType;
			// Asks for all rows. A positive maxCount becomes a TOP clause, as the first test's 10
			// shows, and 0 leaves it out.
			string sql = dynSql.SqlProcedure.ToSql(EnumProcedureType.ALL, out type, out parameters, out realType, maxCount);
			Assert.Equal(CommandType.Text, type);
			// Newlines in the generated text become spaces, so the expected statements can be
			// written on one line.
			return sql.Replace("\n", " ");
		}

		private static DynSql PriceHigherThan(BusinessLayerConfig config, double price)
		{
			DynSql dynSql = new DynSql(config, "products", 1, 0, 1);
			WhereFilterValue value = dynSql.FilterRoot.AddFilterValue(config.GetConstraint("Price"));
			// A lone Price filter with the HIGHER operator, which renders as 'p.decPrice > value'.
			value.CompareOperator = EnumCompareOperator.HIGHER;
			value.Value = price;
			return dynSql;
		}

		[Fact]
		public void PicksQuerySupportingFiltersAndBuildsWhereTreeAndOrdering()
		{
			BusinessLayerConfig config = Config();
			DynSql dynSql = PriceHigherThan(config, 100.5);
			// An OR group nested under the root; its two values keep the default compare operator,
			// which renders as '='.
			FilterBindOperator or = dynSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
			or.AddFilterValue(config.GetConstraint("Price")).Value = 1;
			or.AddFilterValue(config.GetConstraint("Price")).Value = 2;
			// true asks for descending order; ProductsByPrice is the only query with an order-by
			// constraint, and it is the query expected.
			dynSql.Ordering.Add(new Ordering(config.GetConstraint("Price"), true));

			Assert.Equal("ProductsByPrice", dynSql.SqlProcedure.QueryConfig.Name);
			// The 10 passed to Sql appears as TOP 10, and the root joins its own filter and the OR
			// group with AND, each wrapped in parentheses.
			Assert.Equal("SELECT   TOP 10  p.* FROM Product p  WHERE ((p.decPrice > 100.5) AND ((p.decPrice = 1) OR (p.decPrice = 2)))  ORDER BY p.decPrice DESC", Sql(dynSql, 10));

			// After clearing, only ProductsByName accepts ProductName, and the apostrophe in
			// O'Neil is doubled inside the string literal.
			dynSql.ClearConditions();
			dynSql.FilterRoot.AddFilterValue(config.GetConstraint("ProductName")).Value = "O'Neil";
			Assert.Equal("ProductsByName", dynSql.SqlProcedure.QueryConfig.Name);
			Assert.Equal("SELECT   p.* FROM Product p  WHERE ((p.strName = 'O''Neil'))", Sql(dynSql, 0));
		}

		[Fact]
		public void NotEqualToNoValueAsksForAnyValue()
		{
			BusinessLayerConfig config = Config();
			DynSql dynSql = new DynSql(config, "products", 1, 0, 1);
			WhereFilterValue value = dynSql.FilterRoot.AddFilterValue(config.GetConstraint("Price"));
			value.CompareOperator = EnumCompareOperator.NONEQUAL;
			// Not-equal to null renders as IS NOT NULL, so the query asks for rows with any price;
			// unlike the equal Price in the next test, this filter leads to a text query rather
			// than PRD_GetByPrice.
			value.Value = null;
			Assert.Equal("SELECT   p.* FROM Product p  WHERE ((p.decPrice IS NOT NULL ))", Sql(dynSql, 0));
		}

		[Fact]
		public void MatchingStoredProcedureIsCalledWithParameters()
		{
			BusinessLayerConfig config = Config();
			DynSql dynSql = new DynSql(config, "Products", 7, 0, 1);
			dynSql.FilterRoot.AddFilterValue(config.GetConstraint("Price")).Value = 5;
			CommandType type;
			SqlParameter[] parameters;
			EnumProcedureType realType;
			// A plain equal Price filter picks the procedure. ToSql returns its name, and although
			// COUNT was asked for, realType reports ALL.
			Assert.Equal("PRD_GetByPrice", dynSql.SqlProcedure.ToSql(EnumProcedureType.COUNT, out type, out parameters, out realType, 0));
			Assert.Equal(CommandType.StoredProcedure, type);
			Assert.Equal(EnumProcedureType.ALL, realType);
			// @decPrice carries the filter value named by the procedure's sqlexpression, and
			// @intSessionAccountID carries the 7 passed as the constructor's second argument.
			Assert.Equal(new[] { "@decPrice=5", "@intSessionAccountID=7" }, Array.ConvertAll(parameters, p => p.ParameterName + "=" + p.Value));
		}

		[Fact]
		public void ContainsOperatorGivesFullTextCondition()
		{
			BusinessLayerConfig config = Config();
			DynSql dynSql = new DynSql(config, "Products", 7, 0, 1);
			// The value sits inside a CONTAINSOPERATOR group and uses the CONTAINS compare
			// operator; the expected text searches p.strName once per language and joins both
			// searches with OR.
			WhereFilterValue value = dynSql.FilterRoot.AddFilterOperator(EnumBindOperator.CONTAINSOPERATOR).AddFilterValue(config.GetConstraint("ProductName"));
			value.CompareOperator = EnumCompareOperator.CONTAINS;
			value.Value = "televize";
			Assert.Equal("SELECT   p.* FROM Product p  WHERE ((CONTAINS ((p.strName),'televize', LANGUAGE 'Czech') OR CONTAINS ((p.strName),'televize', LANGUAGE 'English')))", Sql(dynSql, 0));
		}

		[Fact]
		public void EveryFullTextJoinOfNestedOperatorsGetsItsOwnAlias()
		{
			BusinessLayerConfig config = Config();
			((DynSqlConfig)config.GetSqlQuery("ProductsByName")).QueryBody = "SELECT{FIELDS} p.* FROM Product p{FULLTEXTJOIN}{WHERE}";
			DynSql dynSql = new DynSql(config, "Products", 7, 0, 1);
			FilterBindOperator and = dynSql.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
			// Three CONTAINSOPERATOR groups: two under the same AND operator and one directly
			// under the root, so the aliases must stay distinct across siblings and across levels.
			foreach (FilterBindOperator parent in new[] { and, and, dynSql.FilterRoot })
			{
				WhereFilterValue value = parent.AddFilterOperator(EnumBindOperator.CONTAINSOPERATOR).AddFilterValue(config.GetConstraint("ProductName"));
				value.CompareOperator = EnumCompareOperator.CONTAINS;
				value.Value = "televize";
			}
			string sql = Sql(dynSql, 0);
			// The three joins give the aliases FTResult, FTResult1 and FTResult2.
			Assert.Contains(" as FTResult ON ", sql);
			Assert.Contains(" as FTResult1 ON ", sql);
			Assert.Contains(" as FTResult2 ON ", sql);
		}

		[Fact]
		public void ParameterFiltersAddedAfterTheQueryWasChosenChooseAQueryWithParameterSearch()
		{
			BusinessLayerConfig config = Config();
			DynSql dynSql = PriceHigherThan(config, 10);
			// With only the Price filter, the price query is chosen. Reading SqlProcedure again
			// after parameter filters are added gives another query, so the choice follows the
			// current filters.
			Assert.Equal("ProductsByPrice", dynSql.SqlProcedure.QueryConfig.Name);

			// the colour red: the property and its value, a pair of operators
			dynSql.ParamsFilterRoot.AddFilterOperator(EnumBindOperator.AND).AddFilterValue(config.GetConstraint("PropertyID")).Value = 3;
			// ProductsByParam is the only query marked paramsearchsupported. The expected text
			// puts the pair's conditions in place of {PARAMCOND} and appends the EXISTS clause
			// after the WHERE with AND.
			dynSql.ParamsFilterRoot.AddFilterOperator(EnumBindOperator.OR).AddFilterValue(config.GetConstraint("PropertyValue")).Value = "red";
			Assert.Equal("ProductsByParam", dynSql.SqlProcedure.QueryConfig.Name);
			Assert.Equal("SELECT   p.* FROM Product p  WHERE ((p.decPrice > 10)) AND (EXISTS (SELECT * FROM ProductPropertyValue v WHERE v.intIDProduct = p.intIDProduct AND (v.intIDProperty = 3) AND ((v.strValue = 'red'))))", Sql(dynSql, 0));
		}

		[Fact]
		public void CacheKeyFollowsFilterValuesAndLimit()
		{
			BusinessLayerConfig config = Config();
			// Keys from separately built but equal filters match; a different price or a different
			// limit gives a different key.
			string key = PriceHigherThan(config, 10).SqlProcedure.ToHash(20);
			Assert.Equal(key, PriceHigherThan(config, 10).SqlProcedure.ToHash(20));
			Assert.NotEqual(key, PriceHigherThan(config, 11).SqlProcedure.ToHash(20));
			Assert.NotEqual(key, PriceHigherThan(config, 10).SqlProcedure.ToHash(30));
		}

		[Fact]
		public void QueryAllowedForOneInstanceStaysDisabledForOthers()
		{
			BusinessLayerConfig config = Config();
			// Disables the query on the shared configuration; the allowance below is set on one
			// DynSql instance only.
			config.GetSqlQuery("ProductsByName").Disabled = true;
			DynSql allowed = new DynSql(config, "Products", 1, 0, 1);
			// The key is lower case while the query is named ProductsByName, and it still lets
			// this instance use the disabled query.
			allowed.AllowedQueries = new Dictionary<string, bool> { { "productsbyname", true } };
			allowed.FilterRoot.AddFilterValue(config.GetConstraint("ProductName")).Value = "Box";
			Assert.Equal("ProductsByName", allowed.SqlProcedure.QueryConfig.Name);

			DynSql other = new DynSql(config, "Products", 1, 0, 1);
			other.FilterRoot.AddFilterValue(config.GetConstraint("ProductName")).Value = "Box";
			// Without the allowance, no query in the collection accepts ProductName, so
			// SqlProcedure is null.
			Assert.Null(other.SqlProcedure);
		}

		[Fact]
		public void StoredProcedureWithoutAssignedInListIsCalledAsWithAnEmptyList()
		{
			BusinessLayerConfig config = Config();
			// Lets the procedure take an IN list; the first ToSql runs with InArgs set to an empty
			// array.
			config.GetSqlQuery("ProductsProc").InOperatorSupported = true;
			DynSql dynSql = new DynSql(config, "Products", 7, 0, 1);
			dynSql.InArgs = new int[0];
			dynSql.FilterRoot.AddFilterValue(config.GetConstraint("Price")).Value = 5;
			SqlProcedure proc = dynSql.SqlProcedure;
			Assert.Equal("ProductsProc", proc.QueryConfig.Name);
			CommandType type;
			SqlParameter[] withEmptyList, withoutList;
			EnumProcedureType realType;
			proc.ToSql(EnumProcedureType.ALL, out type, out withEmptyList, out realType, 0);

			// Clearing the list afterwards must still give the procedure name and exactly the same
			// parameter names and values as the empty list did.
			proc.InOperatorList = null;
			Assert.Equal("PRD_GetByPrice", proc.ToSql(EnumProcedureType.ALL, out type, out withoutList, out realType, 0));
			Assert.Equal(Array.ConvertAll(withEmptyList, p => p.ParameterName + "=" + p.Value), Array.ConvertAll(withoutList, p => p.ParameterName + "=" + p.Value));
		}
	}
}
