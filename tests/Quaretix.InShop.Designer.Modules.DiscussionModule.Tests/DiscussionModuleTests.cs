using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules.Discussions;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule.Tests
{
	/// <summary>
	/// The discussions module (036) opened from its tree item: the product discussion switched on for the shop's profile
	/// with its access and required entries, saved into the forum and the layout's discussion tags; switched off again.
	/// </summary>
	[Collection("Marketing")]
	public class DiscussionModuleTests : IDisposable
	{
		private static readonly Guid DiscussionsId = new Guid("{BDDD0C09-FC05-41b7-A0C1-0EF7B341BB57}");
		private readonly MarketingDesigner designer;

		public DiscussionModuleTests(MarketingDesigner designer)
		{
			this.designer = designer;
			// the forum is switched on per profile: the shop's profile is the active one after the login
			BusinessCore core = designer.Infrastructure.BusinessCore;
			if (core.ActiveProfile == null)
			{
				Profile profile = new Profile(core) { Name = "Obchod", IsDefault = true };
				profile.Save();
				core.ActiveProfile = profile;
			}
		}

		public void Dispose()
		{
			designer.Close(DiscussionsId);
		}

		private UserControl Shown()
		{
			UserControl view = designer.Open(DiscussionsId);
			Assert.True(view.Enabled);
			return view;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return MarketingDesigner.Find<T>(parent, name);
		}

		private static void Save(UserControl view)
		{
			ToolStripItem save = Find<ToolStrip>(view, "tsScript").Items["btnSaveChanges"];
			Assert.True(save.Enabled);
			save.PerformClick();
			Assert.False(save.Enabled);
		}

		private bool EnabledForShop()
		{
			Forum forum = new Forum(designer.Infrastructure.BusinessCore, "PRODUCTDISCUSSION", 1, true);
			return forum.ForumInProfileCollection.ForumIsDefinedForProfile(designer.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
		}

		private Tag DiscussionTag(string name)
		{
			LayoutModule.LayoutModule layout = new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore);
			return layout.GetTagGroups("Discussions").Tags.FindTag(name);
		}

		[Fact]
		public void DiscussionIsSwitchedOnWithItsAccessAndEntriesAndSaved()
		{
			UserControl view = Shown();
			CheckBox enabled = Find<CheckBox>(view, "chbDiscEnabled");
			Assert.False(enabled.Checked);
			Assert.False(Find<TabControl>(view, "tcSettings").Enabled);
			// the shipped access: everyone writes; the name is a required entry
			Assert.True(Find<RadioButton>(view, "rbDiscShowAll").Checked);
			Assert.True(Find<CheckBox>(view, "chbDiscName").Checked);

			enabled.Checked = true;
			Assert.True(Find<TabControl>(view, "tcSettings").Enabled);
			Find<RadioButton>(view, "rbDiscWriteLogin").Checked = true;
			Find<CheckBox>(view, "chbDiscName").Checked = false;
			Save(view);

			Assert.True(EnabledForShop());
			Assert.Equal("writelogin", DiscussionTag("Disc_Settings").GetTagValue("AccessType"));
			Assert.Equal(false, DiscussionTag("ObligedEntriesForDiscussion").GetTagValue("Name"));
			Assert.Equal(true, DiscussionTag("ObligedEntriesForDiscussion").GetTagValue("Email"));

			// shown again, the module reads back what was saved; switched off, the shop's profile loses the forum
			Dispose();
			view = Shown();
			enabled = Find<CheckBox>(view, "chbDiscEnabled");
			Assert.True(enabled.Checked);
			Assert.True(Find<RadioButton>(view, "rbDiscWriteLogin").Checked);
			Assert.False(Find<CheckBox>(view, "chbDiscName").Checked);
			enabled.Checked = false;
			Save(view);
			Assert.False(EnabledForShop());
		}

		/// <summary>
		/// A user who may see the marketing agendas but not change them changes nothing: the save button stays off.
		/// </summary>
		[Fact]
		public void UserWithoutTheRightToChangeCannotSave()
		{
			Action admin = designer.LoginWithRights("MANAGER.MARKETING");
			try
			{
				UserControl view = Shown();
				Find<RadioButton>(view, "rbDiscShowLogin").Checked = true;
				Assert.False(Find<ToolStrip>(view, "tsScript").Items["btnSaveChanges"].Enabled);
			}
			finally
			{
				Dispose();
				admin();
			}
			Assert.NotEqual("showlogin", DiscussionTag("Disc_Settings").GetTagValue("AccessType"));
		}
	}
}
