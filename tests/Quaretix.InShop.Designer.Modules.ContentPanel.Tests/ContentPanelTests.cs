/*
 * Tests the agenda tree of the content panel module on the shared Designer fixture. ShownPanel
 * fills the tree items and hosts the panel in a new form, but only when no hosted instance exists,
 * so tests reuse and change the same panel. The tests check the tree built from the loaded
 * modules, and that selecting an item activates its module as recorded in the fixture's CoreCalls.
 * They also check history back and forward, favourites surviving a dispose and reload through
 * SQLConfig, and pinning with no search result selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The agenda tree of ContentPanel (088), filled as frmMain fills it (InvokeModuleMethod("ContentPanel", "CreateTreeItems",
	/// TreeItems)) with the items AboutBox (107) registered while ModuleManager loaded the modules.
	/// </summary>
	[Collection("Designer")]
	public class ContentPanelTests
	{
		private static readonly Guid AboutBoxId = new Guid("{88f9b369-720f-4483-ab45-06c92c4941aa}");
		private readonly DesignerFixture designer;

		public ContentPanelTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>The ContentPanel control with its tree built, shown in a form (in the Designer: its dock panel).</summary>
		private UserControl ShownPanel()
		{
			ModuleInfo panel = designer.Manager.GetModuleInfo("ContentPanel");
			// Rebuilt when the module has no instance, or its control is no longer hosted in a
			// form, as after DisposeModuleInstance.
			if (panel.ModuleInstance == null || panel.ModuleInstance.ClientInstance.FindForm() == null)
			{
				designer.Manager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", designer.Manager.TreeItems);
				Form form = new Form();
				form.Controls.Add(panel.ModuleInstance.ClientInstance);
				form.Show();
				// Lets the new form handle its pending messages before the tests query its
				// controls.
				Application.DoEvents();
			}
			return panel.ModuleInstance.ClientInstance;
		}

		private static TreeView Tree(Control panel)
		{
			return (TreeView)panel.Controls.Find("tvModules", true).Single();
		}

		private static string Selected(Control panel)
		{
			// Each node's Tag holds its TreeItemInfo; this throws when no node is selected.
			return ((TreeItemInfo)Tree(panel).SelectedNode.Tag).ItemID.ToString();
		}

		private object[] LastActivation()
		{
			// Each recorded call is an array of name, module id and tree item; Last throws if no
			// activation was recorded.
			return designer.CoreCalls.Last(c => (string)c[0] == "ActivateModule");
		}

		[Fact]
		public void LoadedModulesFillTheAgendaTree()
		{
			// Exactly these three modules are loaded, compared in name order.
			Assert.Equal(new[] { "AboutBox", "CodebookContainer", "ContentPanel" }, designer.Manager.Modules.Select(m => m.ModuleName).OrderBy(n => n).ToArray());
			Assert.Contains(designer.Manager.MenuItems.Items, m => m.ModuleID == AboutBoxId && m.ToolStripItem.Text == "About...");

			TreeView tree = Tree(ShownPanel());
			Assert.Equal(new[] { "Marketing", "Settings", "Accounting systems", "Data exchange" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text.Trim()).ToArray());
			Assert.Equal(new[] { "Statistics" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			// the codebooks' agendas (CodebookContainer) beside AboutBox's groups, the processing reasons in the GDPR group
			Assert.Equal(new[] { "Languages", "Country list", "Currencies", "Manufacturers", "Suppliers", "Product properties", "Rates for sales tax (VAT)",
				"Global settings", "Order settings", "GDPR" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			// Indexes 7, 8 and 9 of the Settings group are Global settings, Order settings and
			// GDPR, with their own children.
			Assert.Equal(new[] { "Price lists" }, tree.Nodes[1].Nodes[7].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			Assert.Equal(new[] { "Payment methods", "Delivery methods" }, tree.Nodes[1].Nodes[8].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			Assert.Equal(new[] { "Processing reasons of personal data" }, tree.Nodes[1].Nodes[9].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
		}

		[Fact]
		public void SelectionActivatesTheOwningModuleAndHistoryGoesBackAndForward()
		{
			Control panel = ShownPanel();
			// Showing item 11006 of the module selects it and activates the module with that tree
			// item.
			designer.Manager.InvokeModuleMethod("ContentPanel", "ShowTreeItem", AboutBoxId, 11006);
			Assert.Equal(AboutBoxId, LastActivation()[1]);
			Assert.Equal(11006, ((TreeItemInfo)LastActivation()[2]).ItemID);

			// a link names the module and the item (here by its number)
			designer.Manager.InterModuleMethodInvoker.FollowLink("AboutBox.10002");
			Assert.Equal("10002", Selected(panel));

			Button back = (Button)panel.Controls.Find("btnHistoryBack", true).Single();
			Button forward = (Button)panel.Controls.Find("btnHistoryForward", true).Single();
			// Back goes to 11006 and activates it again; forward becomes enabled because a later
			// entry exists.
			back.PerformClick();
			Assert.Equal("11006", Selected(panel));
			Assert.Equal(11006, ((TreeItemInfo)LastActivation()[2]).ItemID);
			Assert.True(forward.Enabled);
			forward.PerformClick();
			Assert.Equal("10002", Selected(panel));
			// At the newest entry there is nothing ahead, so forward is disabled.
			Assert.False(forward.Enabled);
		}

		[Fact]
		public void FavouritesAreKeptInSqlConfigForTheNextStart()
		{
			Control panel = ShownPanel();
			TreeNode statistics = Tree(panel).Nodes[0].Nodes[0];
			statistics.ContextMenu.MenuItems[0].PerformClick();   // pin to favourites
			ListView favourites = (ListView)panel.Controls.Find("ltvFavorite", true).Single();
			Assert.Equal(new[] { "Statistics" }, favourites.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

			// Disposing the module instance lets it store its favourites; ApplyChanges writes the
			// config before it is read back.
			designer.Manager.DisposeModuleInstance(designer.Manager.GetModuleInfo("ContentPanel").ModuleUniqueID);
			SQLConfig config = designer.Infrastructure.SQLConfig;
			config.ApplyChanges();
			// Favourites are stored per machine and user, as the ids of the pinned items;
			// Statistics is 11006.
			Assert.Equal("11006", config.ReadString("Modules.GUI.ContentPanelControl", string.Format("FavoriteAgends.{0}.{1}", Environment.MachineName, Environment.UserName)));

			// The disposed instance is not hosted any more, so ShownPanel builds a new one, which
			// loads the stored favourites.
			favourites = (ListView)ShownPanel().Controls.Find("ltvFavorite", true).Single();
			Assert.Equal(new[] { "Statistics" }, favourites.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
		}

		[Fact]
		public void PinInTheSearchResultsWithNothingSelectedLeavesTheFavourites()
		{
			Control panel = ShownPanel();
			ListView favourites = (ListView)panel.Controls.Find("ltvFavorite", true).Single();
			// Counted first, because earlier tests may have already pinned items to the shared
			// panel.
			int pinned = favourites.Items.Count;
			ListView results = (ListView)panel.Controls.Find("ltvResult", true).Single();
			// Precondition: no search result is selected.
			Assert.Empty(results.SelectedItems);
			results.ContextMenu.MenuItems[0].PerformClick();   // pin to favourites
			Assert.Equal(pinned, favourites.Items.Count);
		}
	}
}
