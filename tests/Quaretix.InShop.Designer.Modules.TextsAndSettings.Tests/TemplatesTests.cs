/*
 * Opens the templates sub-module by its GUID through the module manager rather than through a tree
 * item, then compares its text-group tree and profile list with the layout's data and the
 * fixture's single profile.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The templates sub-module (027), which has no agenda item: another module opens it by its GUID. It lists the text
	/// groups of the layout and the shop's profiles.
	/// </summary>
	[Collection("Modules")]
	public class TemplatesTests
	{
		private static readonly Guid TemplatesId = new Guid("{711F4A13-E470-47be-9B6D-D1076F40DF86}");
		private readonly ModulesFixture designer;

		public TemplatesTests(ModulesFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void OpenedByItsGuidItListsTheTextGroupsAndProfiles()
		{
			// No tree item carries this module ID, so the module can only be opened by its GUID.
			Assert.DoesNotContain(designer.Manager.TreeItems.Items, t => t.ModuleID == TemplatesId);
			designer.Manager.ShowModule(TemplatesId);
			try
			{
				UserControl control = designer.Shown(designer.Manager.GetModuleInfo(TemplatesId));
				TreeView texts = ModulesFixture.Find<TreeView>(control, "tvTexts");
				string[] groups = texts.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				Assert.Contains("Heureka", groups);
				Assert.Contains("SMS sender", groups);
				// The number of top-level nodes must equal the layout's text group count, one node
				// per group.
				Assert.Equal(new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
					designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore).GetTextGroups().Count, groups.Length);
				ComboBox profiles = ModulesFixture.Find<ComboBox>(control, "cbProfiles");
				// The fixture has exactly one profile, and it is selected by default.
				Assert.Equal(1, profiles.Items.Count);
				Assert.Equal(0, profiles.SelectedIndex);
			}
			finally
			{
				designer.Close(TemplatesId);
			}
		}
	}
}
