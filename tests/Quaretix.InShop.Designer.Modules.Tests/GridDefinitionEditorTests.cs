/*
 * Each test creates its own shop database, a BusinessCore and an admin account. It then inserts a
 * grid and its default columns into DSG_Grids and DSG_GridColumns. A ModuleManager is wired with a
 * DesignerInfrastructure and a logged-in session before GridDefinitionEditorForm is opened. The
 * first test moves and hides columns, saves, and loads the layout into a new AVDataGrid for the
 * admin account. The second checks the value name box of a namedvalue column after a layout reset
 * answered by a timer.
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
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Xunit;

// ModuleManager hands its infrastructure to the static InstanceInfo, which the dialog reads: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The grid layout dialog (048) over a grid whose default columns are in the shop database on the SQL Server
	/// stand-in; the infrastructure reaches the dialog through ModuleManager as in the Designer.
	/// </summary>
	public class GridDefinitionEditorTests
	{
		/// <summary>
		/// Folder of the test assembly; the BusinessConfig folder is looked up beside it.
		/// </summary>
		private static readonly string Bin = Path.GetDirectoryName(typeof(GridDefinitionEditorTests).Assembly.Location);

		[Fact]
		public void MovedAndHiddenColumnIsSavedForTheAccountAndLoadsIntoTheGrid()
		{
			DBEngine db = new DBEngine(ShopTestDatabase.Create("DesignerGridLayoutTest_"));
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = "S3cret-pass";
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();
			// Grid 7 with three default columns: Code, Name and Price at display indexes 0, 1 and
			// 2, with widths 80, 200 and 90.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_Grids (intID, strName) VALUES (7, 'Articles')");
			foreach (object[] c in new[] { new object[] { "Code", 0, 80 }, new object[] { "Name", 1, 200 }, new object[] { "Price", 2, 90 } })
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_GridColumns (intGridID, strName, intDisplayIndex, intWidth) VALUES (7, @name, @index, @width)",
					new SqlParameter("@name", c[0]), new SqlParameter("@index", c[1]), new SqlParameter("@width", c[2]));

			ModuleManager manager = new ModuleManager();
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerGridLayoutTest");
			SQLConfig sqlConfig = new SQLConfig(db);
			FormPlacementManager placement = new FormPlacementManager { DBEngine = db, SQLConfig = sqlConfig };
			// The infrastructure is set on the manager before the dialog opens, so the dialog can
			// reach it; the session is the admin login.
			manager.DesignerInfrastructure = new DesignerInfrastructure(db, core.LogModule, core.Cache, null, core, new LanguageManager(), paths,
				null, placement, sqlConfig, new GlobalUtils(), manager);
			manager.DesignerInfrastructure.Session = core.Login("admin", "S3cret-pass");

			AVDataGrid grid = new AVDataGrid { Name = "gridArticles" };
			// Only the id ties this grid to the rows inserted above.
			grid.GridDefinition.ID = 7;
			using (GridDefinitionEditorForm form = new GridDefinitionEditorForm())
			{
				form.Show();
				form.LoadDefinition(grid, "Articles");
				ListView list = (ListView)form.Controls.Find("lvColumns", true).Single();
				Assert.Equal(new[] { "Code", "Name", "Price" }, list.Items.Cast<ListViewItem>().Select(i => ((GridColumn)i.Tag).Name).ToArray());

				// Focusing Code and pressing Down moves it one place, so Code, Name, Price becomes
				// Name, Code, Price, the order the reload checks.
				list.Items[0].Focused = true;
				ToolStrip tools = (ToolStrip)form.Controls.Find("toolStrip1", true).Single();
				tools.Items["tsDown"].PerformClick();
				// After the move, index 2 is still Price, and unchecking it hides that column.
				list.Items[2].Checked = false;
				form.SaveDefinition();
			}

			AVDataGrid reloaded = new AVDataGrid();
			reloaded.GridDefinition.ID = 7;
			reloaded.GridDefinition.DBEngine = db;
			// The account id makes the reload read the admin's saved layout and not only the
			// defaults.
			reloaded.GridDefinition.AccountID = admin.IDAccount;
			reloaded.GridDefinition.RefreshColumns();
			reloaded.LoadStructureFromGridDefinition();
			Assert.Equal(new[] { "Name", "Code", "Price" }, reloaded.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToArray());
			Assert.False(reloaded.Columns["Price"].Visible);
			// Code keeps its default width of 80 through the save.
			Assert.Equal(80, reloaded.Columns["Code"].Width);

			// another variation of the grid keeps the defaults
			reloaded.GridDefinition.GridVariation = 1;
			reloaded.GridDefinition.RefreshColumns();
			Assert.Equal(new[] { "Code", "Name", "Price" }, reloaded.GridDefinition.Columns.Select(c => c.Name).ToArray());
		}

		[Fact]
		public void NameBoxOfANamedValueColumnIsHiddenAfterTheLayoutIsReset()
		{
			DBEngine db = new DBEngine(ShopTestDatabase.Create("DesignerGridNamedValueTest_"));
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = "S3cret-pass";
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_Grids (intID, strName) VALUES (8, 'Orders')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_GridColumns (intGridID, strName, intDisplayIndex, strTypeSpec) VALUES (8, 'Number', 0, NULL)");
			// Number has no type spec; Note is a namedvalue column, whose selection shows the
			// value name box.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO DSG_GridColumns (intGridID, strName, intDisplayIndex, strTypeSpec) VALUES (8, 'Note', 1, 'namedvalue')");

			ModuleManager manager = new ModuleManager();
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerGridNamedValueTest");
			SQLConfig sqlConfig = new SQLConfig(db);
			FormPlacementManager placement = new FormPlacementManager { DBEngine = db, SQLConfig = sqlConfig };
			manager.DesignerInfrastructure = new DesignerInfrastructure(db, core.LogModule, core.Cache, null, core, new LanguageManager(), paths,
				null, placement, sqlConfig, new GlobalUtils(), manager);
			manager.DesignerInfrastructure.Session = core.Login("admin", "S3cret-pass");

			AVDataGrid grid = new AVDataGrid { Name = "gridOrders" };
			grid.GridDefinition.ID = 8;
			using (GridDefinitionEditorForm form = new GridDefinitionEditorForm())
			{
				form.Show();
				form.LoadDefinition(grid, "Orders");
				ListView list = (ListView)form.Controls.Find("lvColumns", true).Single();
				Control nameBox = form.Controls.Find("leValueName", true).Single();
				list.Items[1].Focused = true;
				// Focused and Selected are both set on Note so the dialog shows that column's
				// details, including the name box.
				list.Items[1].Selected = true;
				Assert.True(nameBox.Visible);

				// the layout reset to the defaults (its question answered Yes) reloads the columns: none is selected
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
					if (question == null) return;
					timer.Dispose();
					question.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				((ToolStrip)form.Controls.Find("toolStrip1", true).Single()).Items["tsReset"].PerformClick();
				// After the reset reloads the columns no item is focused, so the name box is
				// hidden.
				Assert.Null(list.FocusedItem);
				Assert.False(nameBox.Visible);
				nameBox.Text = "Poznámka";
			}
		}
	}
}
