/*
 * Tests the about module through its menu on the shared Designer fixture. FirstWindowOf runs a
 * command that opens a modal window while a timer gathers the texts of all its controls, then
 * closes the window or clicks a named button. The about box must show the database name and its
 * size. The update check runs against a local service stub on port 8093 that reports a build. The
 * same build as the entry assembly gives the "latest build" message; a higher one gives a
 * question, answered with no.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Stubs.ProductsUpdatingService;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// AboutBox (107) as the Designer's menu calls it: the about box on the shop database of the SQL Server stand-in,
	/// and the update check through the ProductsUpdatingService stand-in (on the client's default port 8093).
	/// </summary>
	[Collection("Designer")]
	public class AboutBoxTests
	{
		private static readonly Guid AboutBoxId = new Guid("{88f9b369-720f-4483-ab45-06c92c4941aa}");
		private readonly DesignerFixture designer;

		public AboutBoxTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>Runs the menu command while a timer reads the texts of the first window it opens and closes it.</summary>
		private string FirstWindowOf(Action command, string button = null)
		{
			string texts = null;
			Timer timer = new Timer { Interval = 50 };
			DateTime deadline = DateTime.Now.AddSeconds(30);
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				if (form == null && DateTime.Now < deadline) return;
				timer.Dispose();
				if (form == null) return;
				texts = string.Join("\n", Descendants(form).Select(c => c.Text));
				// Clicking a named button, such as noButton, answers the question instead of just
				// closing the window.
				if (button != null) ((Button)form.Controls.Find(button, true).Single()).PerformClick();
				else form.Close();
			};
			timer.Start();
			command();
			return texts;
		}

		/// <summary>
		/// Depth-first, each control before its children; the form's own title is not included,
		/// since the walk starts at the form's children.
		/// </summary>
		internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in Descendants(c)) yield return d;
			}
		}

		[Fact]
		public void AboutBoxReportsTheDatabaseAndItsSize()
		{
			// The menu strip is built only when empty, because other tests share the fixture's
			// manager.
			if (designer.Manager.MenuStrip.Items.Count == 0) designer.Manager.CreateMenuItems();
			ToolStripItem about = designer.Manager.MenuItems.Items.Single(m => m.ModuleID == AboutBoxId && m.MenuItemID == 20001).ToolStripItem;

			string texts = FirstWindowOf(() => about.PerformClick());
			Assert.Contains(designer.Infrastructure.WarehouseInfo.DBName, texts);
			// The size is printed with two decimals after a Czech label.
			Assert.Matches(@"Velikost DB: \d+\.\d\d MB", texts);
		}

		[Fact]
		public void UpdateCheckAsksOnlyWhenTheServiceHasANewerBuild()
		{
			// A menu item for command 20003 under 20000 is built directly instead of taken from
			// the menu.
			MenuItemInfo check = new MenuItemInfo(AboutBoxId, 20003, 20000, 0, new ToolStripMenuItem());
			string version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
			// The stub answers with a product line holding a version and a download link,
			// separated by '='.
			using (ProductsUpdatingServiceStub service = new ProductsUpdatingServiceStub(8093, "Inshop50_Manager:public=" + version + "=http://127.0.0.1/same.exe"))
			{
				service.Start();
				string texts = FirstWindowOf(() => designer.Manager.InvokeModuleMethod(AboutBoxId, "OnMenuItemClick", check));
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(2458), texts);   // the latest build
			}
			// The entry assembly's version with ".1" appended counts as a newer build, so the
			// download question is asked.
			using (ProductsUpdatingServiceStub service = new ProductsUpdatingServiceStub(8093, "Inshop50_Manager:public=" + version + ".1=http://127.0.0.1/newer.exe"))
			{
				service.Start();
				string texts = FirstWindowOf(() => designer.Manager.InvokeModuleMethod(AboutBoxId, "OnMenuItemClick", check), "noButton");
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(2454), texts);   // download the newer build?
			}
		}
	}
}
