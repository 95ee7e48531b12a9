/*
 * Exercises the user-filter editors and FilterManager over a new shop database. LogIn fills the
 * database with an admin account, three delivery methods (Post disabled) and one boolean
 * constraint row for Module. It returns the logged-in infrastructure and hands back the business
 * core for queries. Two tests drive SimpleFilterConstructor inside a shown form and apply the
 * resulting filter to delivery-method collections. The third saves a tree of levels through
 * FilterManager, then edits, reloads and deletes it, and counts the rows left in the filter
 * tables.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SettingControls;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Quaretix.InShop.UserFilters;
using Xunit;
using Constraint = Quaretix.InShop.UserFilters.Constraint;

namespace Quaretix.InShop.Designer.Tests
{
	/// <summary>
	/// The user-filter editors (001) of a module whose searchable fields are in the shop database on the SQL Server
	/// stand-in, over the shop's delivery methods (Courier and Pickup offered, Post not).
	/// </summary>
	public class FilterEditorTests
	{
		/// <summary>
		/// The folder of the test assembly; LogIn reads the business configuration from its
		/// BusinessConfig subfolder.
		/// </summary>
		private static readonly string Bin = Path.GetDirectoryName(typeof(FilterEditorTests).Assembly.Location);
		/// <summary>
		/// Ties the constraint row inserted in LogIn to every filter and editor in these tests; the
		/// editors only offer constraints stored under this id.
		/// </summary>
		private static readonly Guid Module = new Guid("5B0E7A52-7C8E-4C51-9A3E-2F1C0D6B9E11");

		/// <summary>
		/// Each call builds a new database, so every test starts with exactly these three delivery
		/// methods and one constraint.
		/// </summary>
		private static DesignerInfrastructure LogIn(out BusinessCore core)
		{
			DBEngine db = new DBEngine(ShopTestDatabase.Create("DesignerFiltersTest_"));
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = "S3cret-pass";
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();
			foreach (string name in new[] { "Courier", "Post", "Pickup" })
			{
				DeliveryMethod method = new DeliveryMethod(core);
				method.Name = name;
				// Courier and Pickup are enabled and Post is not, which gives the "offered" and
				// "not offered" results expected later.
				method.Enabled = name != "Post";
				method.Save();
			}
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_Filters_Constraints (guidModuleID, strConstraint, strConstraintDescription, strDataType) " +
				"VALUES (@module, 'DeliveryMethodEnabled', 'Offered', 'System.Boolean')", new SqlParameter("@module", Module));

			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerFiltersTest");
			// Only the database, log, cache, business core, language manager and paths are given;
			// these tests need nothing else.
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(db, core.LogModule, core.Cache, null, core, new LanguageManager(),
				paths, null, null, null, null, null);
			// The session supplies the IDAccount that filters are stored under.
			infrastructure.Session = core.Login("admin", "S3cret-pass");
			return infrastructure;
		}

		/// <summary>
		/// Reads the Name of each item in collection order, so the expected arrays below also fix
		/// the order.
		/// </summary>
		private static string[] Names(BasicCollection collection)
		{
			return Enumerable.Range(0, collection.Count).Select(i => ((DeliveryMethod)collection[i]).Name).ToArray();
		}

		[Fact]
		public void ConditionChosenInTheSimpleEditorSelectsTheMatchingRows()
		{
			BusinessCore core;
			DesignerInfrastructure infrastructure = LogIn(out core);
			Filter filter = new Filter { ModuleID = Module, AccountID = infrastructure.Session.IDAccount };

			using (Form form = new Form())
			{
				// The editor works on the given filter object, so condition changes made in the
				// grid show up in filter.Levels at once.
				SimpleFilterConstructor editor = new SimpleFilterConstructor(infrastructure, Module, filter);
				form.Controls.Add(editor.Control);
				form.Show();
				// The grid is found by name among nested controls; Single fails unless exactly one
				// such control exists.
				FilterConditionGrid grid = (FilterConditionGrid)editor.Controls.Find("filterConditionGrid", true).Single();
				FilterConditionRow row = grid.Rows.Single();

				// Choosing the first and only constraint fills the row with a condition whose
				// value is true, and the grid adds a blank row after it, which makes two rows.
				row.Constraints.SelectedIndex = 0;
				Assert.Equal(2, grid.Rows.Count);
				SelectCondition condition = filter.Levels[0].SelectConditions.Single();
				Assert.Equal("DeliveryMethodEnabled", condition.Constraint.ConstraintName);
				Assert.Equal(true, condition.Value);
				// the operators offered for a flag are "=" and "<>"
				Assert.Equal(new object[] { EnumSearchOperator.ISEQUAL, EnumSearchOperator.NONEQUAL }, row.SearchOperators.Items.Cast<object>().ToArray());

				// Without filtering all three methods are returned. ApplyFilter narrows the
				// collection itself, which is why the same variable is checked afterwards.
				BasicCollection offered = core.GetDeliveryMethods(false);
				filter.ApplyFilter(offered, core);
				Assert.Equal(new[] { "Courier", "Pickup" }, Names(offered));

				// Index 1 is NONEQUAL, so "enabled <> true" leaves only Post. A fresh collection
				// is fetched because the earlier one was already narrowed.
				row.SearchOperators.SelectedIndex = 1;
				BasicCollection others = core.GetDeliveryMethods(false);
				filter.ApplyFilter(others, core);
				Assert.Equal(new[] { "Post" }, Names(others));
				// The filter's name is built from the constraint description "Offered".
				Assert.StartsWith("Offered", filter.Name);
			}
		}

		[Fact]
		public void SimpleEditorWithoutAFilterStartsANewOneOfItsModule()
		{
			BusinessCore core;
			DesignerInfrastructure infrastructure = LogIn(out core);

			using (Form form = new Form())
			{
				// With no filter given, the editor starts its own, bound to Module and with a
				// single empty level.
				SimpleFilterConstructor editor = new SimpleFilterConstructor(infrastructure, Module, null);
				form.Controls.Add(editor.Control);
				form.Show();

				Assert.Equal(Module, editor.Filter.ModuleID);
				Assert.Single(editor.Filter.Levels);
				FilterConditionGrid grid = (FilterConditionGrid)editor.Controls.Find("filterConditionGrid", true).Single();
				grid.Rows.Single().Constraints.SelectedIndex = 0;
				Assert.StartsWith("Offered", editor.Filter.Name);
			}
		}

		[Fact]
		public void SavedFilterLoadsBackWithItsTreeAndGoesWhenDeleted()
		{
			BusinessCore core;
			DesignerInfrastructure infrastructure = LogIn(out core);
			FilterManager manager = new FilterManager(infrastructure);
			// Single also checks that exactly one constraint is stored for Module.
			Constraint offered = manager.GetConstraints(Module).Single();
			Assert.Equal(typeof(bool), offered.DataType);

			Filter filter = new Filter { Name = "Offered or not", ModuleID = Module, AccountID = infrastructure.Session.IDAccount };
			FilterLevel root = new FilterLevel { LogicalOperator = EnumLogicalOperator.OR };
			root.SelectConditions.Add(new SelectCondition { Constraint = offered, SearchOperator = EnumSearchOperator.ISEQUAL, Value = true });
			FilterLevel nested = new FilterLevel { LogicalOperator = EnumLogicalOperator.NAND };
			SelectCondition withAdditional = new SelectCondition { Constraint = offered, SearchOperator = EnumSearchOperator.NONEQUAL, Value = false };
			// This constraint has no row in the database; it is built in place only to test that
			// additional conditions survive a save and reload.
			SelectCondition additional = new SelectCondition { Constraint = new Constraint { ConstraintName = "PaymentMethodEnabled", DataType = typeof(bool) }, Value = true };
			withAdditional.AdditionalConditions = new System.Collections.Generic.List<SelectCondition> { additional };
			nested.SelectConditions.Add(withAdditional);
			root.ChildLevels.Add(nested);
			filter.Levels.Add(root);
			// Saving gives the filter the ID that GetFilter uses below.
			manager.SaveFilter(filter);

			Assert.Equal(new[] { "Offered or not" }, manager.GetFilters(Module).Select(f => f.Name).ToArray());
			Filter loaded = manager.GetFilter(filter.ID);
			Assert.Equal(EnumLogicalOperator.OR, loaded.Levels.Single().LogicalOperator);
			Assert.Equal(true, loaded.Levels[0].SelectConditions.Single().Value);
			FilterLevel loadedNested = loaded.Levels[0].ChildLevels.Single();
			Assert.Equal(EnumLogicalOperator.NAND, loadedNested.LogicalOperator);
			SelectCondition loadedCondition = loadedNested.SelectConditions.Single();
			// Operator and value are compared as one array, so a mismatch reports both at once.
			Assert.Equal(new object[] { EnumSearchOperator.NONEQUAL, false }, new object[] { loadedCondition.SearchOperator, loadedCondition.Value });
			Assert.Equal(new object[] { "PaymentMethodEnabled", true }, new object[] { loadedCondition.AdditionalConditions.Single().Constraint.ConstraintName, loadedCondition.AdditionalConditions[0].Value });

			// an edited filter replaces its stored tree
			loaded.Name = "Offered";
			// With the nested level removed and the filter saved again, the stored tree is
			// replaced. The database holds only this filter, so exactly one level row may remain.
			loaded.Levels[0].ChildLevels.Clear();
			manager.SaveFilter(loaded);
			Filter reloaded = manager.GetFilter(filter.ID);
			Assert.Equal("Offered", reloaded.Name);
			Assert.Empty(reloaded.Levels.Single().ChildLevels);
			Assert.Equal(1, Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM DSG_Filters_Levels")));

			// Deleting the filter must also delete its condition rows, which the count of 0
			// checks.
			manager.DeleteFilter(reloaded);
			Assert.Empty(manager.GetFilters(Module));
			Assert.Equal(0, Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM DSG_Filters_Conditions")));
		}
	}
}
