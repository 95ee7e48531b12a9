/*
 * Exercises the user filters. A Filter holds FilterLevels of SelectConditions joined by a logical
 * operator, survives a round trip through XML, and with ApplyFilter narrows a BasicCollection in
 * place. The database tests first save delivery methods or accounts through a BusinessCore on a
 * fresh test database. They then filter a newly loaded collection and compare the names left, in
 * the collection's order. Condition builds one condition from a constraint name, data type,
 * operator and value.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Quaretix.InShop.UserFilters;
using Xunit;

namespace Quaretix.InShop.UserFilters.Tests
{
	public class FilterTests
	{
		private static SelectCondition Condition(string constraint, Type type, EnumSearchOperator op, object value)
		{
			SelectCondition condition = new SelectCondition();
			condition.Constraint = new Constraint();
			condition.Constraint.ConstraintName = constraint;
			condition.Constraint.DataType = type;
			condition.SearchOperator = op;
			condition.Value = value;
			return condition;
		}

		[Fact]
		public void FilterSurvivesXmlRoundTrip()
		{
			Filter filter = new Filter();
			filter.Name = "Cheap goods";
			filter.ModuleID = Guid.NewGuid();
			filter.SelectedIDs = new[] { 3, 7 };
			FilterLevel level = new FilterLevel();
			level.LogicalOperator = EnumLogicalOperator.NOR;
			// The two values have different types, a double and a string, so the round trip must
			// keep each value's type as well as its text.
			level.SelectConditions.Add(Condition("Price", typeof(double), EnumSearchOperator.LESS, 99.5));
			level.SelectConditions.Add(Condition("Name", typeof(string), EnumSearchOperator.LIKE, "box"));
			filter.Levels.Add(level);

			Filter loaded = new Filter();
			// ToXml gives a document. Its root element is loaded into a new Filter, so nothing is
			// carried over from the original object.
			loaded.LoadFromXml(filter.ToXml().DocumentElement);

			Assert.Equal("Cheap goods", loaded.Name);
			Assert.Equal(filter.ModuleID, loaded.ModuleID);
			Assert.Equal(new[] { 3, 7 }, loaded.SelectedIDs);
			FilterLevel loadedLevel = Assert.Single(loaded.Levels);
			Assert.Equal(EnumLogicalOperator.NOR, loadedLevel.LogicalOperator);
			// Comparing object arrays requires 99.5 to come back as a double, not as the string
			// "99.5".
			Assert.Equal(new object[] { 99.5, "box" }, loadedLevel.SelectConditions.Select(c => c.Value).ToArray());
			Assert.Equal(EnumSearchOperator.LESS, loadedLevel.SelectConditions[0].SearchOperator);
			Assert.Equal(typeof(double), loadedLevel.SelectConditions[0].Constraint.DataType);
		}

		[Fact]
		public void ApplyFilterRestrictsCollectionAndNegatesNorLevels()
		{
			string bin = Path.GetDirectoryName(typeof(FilterTests).Assembly.Location);
			// Each test passes its own name prefix to ShopTestDatabase.Create, so the delivery
			// methods and accounts saved here do not mix between tests.
			DBEngine db = new DBEngine(ShopTestDatabase.Create("UserFiltersTest_"));
			Hashtable settings = new Hashtable();
			// The business configuration is read from the BusinessConfig folder next to the test
			// assembly.
			settings.Add("ConfigPath", Path.Combine(bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			foreach (string name in new[] { "Courier", "Post", "Pickup" })
			{
				DeliveryMethod method = new DeliveryMethod(core);
				method.Name = name;
				// Only Post is saved disabled; Courier and Pickup are enabled.
				method.Enabled = name != "Post";
				method.Save();
			}

			Filter filter = new Filter();
			FilterLevel level = new FilterLevel();
			level.SelectConditions.Add(Condition("DeliveryMethodEnabled", typeof(bool), EnumSearchOperator.ISEQUAL, true));
			filter.Levels.Add(level);
			BasicCollection enabled = core.GetDeliveryMethods(false);
			// ApplyFilter removes the non-matching items from the collection it is given, leaving
			// Courier and Pickup in saved order.
			filter.ApplyFilter(enabled, core);
			Assert.Equal(new[] { "Courier", "Pickup" }, Enumerable.Range(0, enabled.Count).Select(i => ((DeliveryMethod)enabled[i]).Name).ToArray());

			// The same level, now negated with NOR, is applied to a freshly loaded collection,
			// because the first one is already narrowed. It leaves only Post.
			level.LogicalOperator = EnumLogicalOperator.NOR;
			BasicCollection others = core.GetDeliveryMethods(false);
			filter.ApplyFilter(others, core);
			Assert.Equal(new[] { "Post" }, Enumerable.Range(0, others.Count).Select(i => ((DeliveryMethod)others[i]).Name).ToArray());
		}

		private static BusinessCore Core(string name)
		{
			string bin = Path.GetDirectoryName(typeof(FilterTests).Assembly.Location);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(bin, "BusinessConfig"));
			return new BusinessCore(new DBEngine(ShopTestDatabase.Create(name)), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
		}

		[Fact]
		public void ChildLevelIsGroupedUnderItsParentLevel()
		{
			BusinessCore core = Core("UserFiltersNested_");
			foreach (string name in new[] { "Courier", "Post" })
			{
				DeliveryMethod method = new DeliveryMethod(core);
				method.Name = name;
				method.Enabled = name != "Post";
				method.Save();
			}

			// disabled OR (enabled): every method
			FilterLevel level = new FilterLevel();
			level.LogicalOperator = EnumLogicalOperator.OR;
			level.SelectConditions.Add(Condition("DeliveryMethodEnabled", typeof(bool), EnumSearchOperator.ISEQUAL, false));
			// The child level's condition is grouped under its parent. With OR, disabled OR
			// enabled keeps both saved methods.
			FilterLevel child = new FilterLevel();
			child.SelectConditions.Add(Condition("DeliveryMethodEnabled", typeof(bool), EnumSearchOperator.ISEQUAL, true));
			level.ChildLevels.Add(child);
			Filter filter = new Filter();
			filter.Levels.Add(level);
			BasicCollection all = core.GetDeliveryMethods(false);
			filter.ApplyFilter(all, core);
			Assert.Equal(new[] { "Courier", "Post" }, Enumerable.Range(0, all.Count).Select(i => ((DeliveryMethod)all[i]).Name).ToArray());
		}

		[Fact]
		public void OlderThanDaysComparesWithTheDateThatManyDaysAgo()
		{
			BusinessCore core = Core("UserFiltersOlder_");
			foreach (int days in new[] { 60, 1 })
			{
				Account account = core.CreateAccount();
				account.Username = "seen" + days;
				// One account was last seen 60 days ago and one 1 day ago, on either side of the
				// 30-day limit used below.
				account.LastAccess = DateTime.Now.AddDays(-days);
				account.Save();
			}

			Filter filter = new Filter();
			FilterLevel level = new FilterLevel();
			// For OLDER, the value is a number of days given as a double. 30.0 keeps the accounts
			// whose LastAccess lies before the date 30 days back, which is only seen60.
			level.SelectConditions.Add(Condition("LastAccess", typeof(DateTime), EnumSearchOperator.OLDER, 30.0));
			filter.Levels.Add(level);
			BasicCollection accounts = core.GetAccountCollection();
			filter.ApplyFilter(accounts, core);
			Assert.Equal(new[] { "seen60" }, Enumerable.Range(0, accounts.Count).Select(i => ((Account)accounts[i]).Username).ToArray());
		}

		[Fact]
		public void NegativeRangeTypedIntoAFilterFillsBothBounds()
		{
			FilterLevel level = new FilterLevel();
			// Two Price conditions with no value form the lower and upper bound that the typed
			// range fills.
			level.SelectConditions.Add(Condition("Price", typeof(double), EnumSearchOperator.HIGHEREQUAL, null));
			level.SelectConditions.Add(Condition("Price", typeof(double), EnumSearchOperator.LESSEQUAL, null));
			Filter filter = new Filter();
			filter.Levels.Add(level);
			// In "-5-3", the leading minus belongs to the first number and the second hyphen
			// separates the bounds. This gives -5.0 for HIGHEREQUAL and 3.0 for LESSEQUAL, both
			// doubles as the condition's type requires.
			filter.SetValueInConditions("-5-3", true);
			Assert.Equal(new object[] { -5.0, 3.0 }, level.SelectConditions.Select(c => c.Value).ToArray());
		}
	}
}
