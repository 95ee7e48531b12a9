using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Tests
{
	/// <summary>
	/// The Designer over a shop made by the setup's installer (UpgradeDB/installdb.sql with the shop's start data), its
	/// default profile and language active as frmMain makes them after the login.
	/// </summary>
	public class InstalledShopDesigner : DesignerFixture
	{
		protected override string CreateShopDatabase()
		{
			return InstalledShop.Create("DesignerInstalledShop_");
		}

		protected override void LoggedIn()
		{
			// frmMain takes the Designer's bin folder from its config (Shop.Directories/Bin)
			Infrastructure.DesignerPaths.Bin = Bin;
			BusinessCore core = Infrastructure.BusinessCore;
			Quaretix.InShop.LayoutModule.Profile profile = new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core)
				.GetProfiles().Cast<Quaretix.InShop.LayoutModule.Profile>().Single(p => p.IsDefault);
			core.ActiveProfile = profile;
			Infrastructure.DefaultLanguage = profile.ProfileLanguages[0].Language;
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
		}
	}

	[CollectionDefinition("InstalledShop")]
	public class InstalledShopCollection : ICollectionFixture<InstalledShopDesigner>
	{
	}

	[Collection("InstalledShop")]
	public class InstalledShopTests
	{
		private static readonly Guid SkinsModuleId = new Guid("{4DA283AF-F7F1-4445-868B-40DFC243E9EF}");
		private readonly InstalledShopDesigner designer;

		public InstalledShopTests(InstalledShopDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// The skins module opens from its tree item on the shop's start skin, the default one of the profile.
		/// </summary>
		[Fact]
		public void TheSkinsModuleOpensOnTheStartSkin()
		{
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == SkinsModuleId);
			using (Form host = new Form { Width = 1100, Height = 800 })
			{
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				host.Controls.Add(container);
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl clientArea) => clientArea = container.ContentPanel;
				host.Show();
				designer.Manager.ShowModule(SkinsModuleId, item);
				try
				{
					ModuleControl module = (ModuleControl)designer.Manager.GetModuleInfo(SkinsModuleId).ModuleInstance.ClientInstance;
					Application.DoEvents();

					ListBox skins = (ListBox)typeof(ModuleControl).GetField("lbSkins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(module);
					Quaretix.InShop.LayoutModule.Skin skin = Assert.IsType<Quaretix.InShop.LayoutModule.Skin>(skins.SelectedItem);
					Assert.Equal("default", skin.TemplateSet.Directory);
					Assert.Same(skin, skins.Items.Cast<Quaretix.InShop.LayoutModule.Skin>().Single());
				}
				finally
				{
					// the module's view is the one ModuleManager shows next (also to the other tests of the assembly)
					designer.Manager.DisposeModuleInstance(SkinsModuleId);
				}
			}
		}
	}
}
