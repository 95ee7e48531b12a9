using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The menu items the modules register, as ModuleManager sorts them before it builds the menu.
	/// </summary>
	public class MenuItemsTests
	{
		[Fact]
		public void SortedMenuFollowsTheRankOfItsItems()
		{
			Guid module = Guid.NewGuid();
			MenuItems menu = new MenuItems();
			menu.Items.Add(new MenuItemInfo(module, 1, -1, 30, new ToolStripMenuItem("Orders")));
			menu.Items.Add(new MenuItemInfo(module, 2, -1, 10, new ToolStripMenuItem("File")));
			menu.Items.Add(new MenuItemInfo(module, 3, -1, 20, new ToolStripMenuItem("Edit")));
			menu.SortItemsByRank();
			Assert.Equal(new[] { "File", "Edit", "Orders" }, menu.Items.Select(i => i.ToolStripItem.Text).ToArray());
		}
	}
}
