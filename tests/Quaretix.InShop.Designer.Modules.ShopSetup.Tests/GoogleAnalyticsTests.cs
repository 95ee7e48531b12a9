/*
 * Opens the Google Analytics settings from their tree item through SetupModulesFixture and fills
 * the enable box and the code field. It clicks the save button and reads the GoogleAnalytics tag
 * back through a new LayoutModule. Each test closes the module in finally. The read-only test runs
 * inside AsOperatorWith, which is given the settings right.
 */
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Google Analytics settings (039) from their agenda item: the tracking code saved into the layout tag
	/// GoogleAnalytics; turned on without a code nothing is saved; without the right to change they are read-only.
	/// </summary>
	[Collection("SetupModules")]
	public class GoogleAnalyticsTests
	{
		private const string Module = "GoogleAnalyticsModule";
		private const int TreeItem = 1105125;
		private readonly SetupModulesFixture designer;

		public GoogleAnalyticsTests(SetupModulesFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>The GoogleAnalytics tag as the shop reads it from the database.</summary>
		private Tag SavedTag()
		{
			LayoutModule.LayoutModule layout = new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore);
			return layout.GetTagGroups("GoogleAnalytics").Tags.FindTag("GoogleAnalytics");
		}

		private static void Fill(UserControl control, bool enabled, string code)
		{
			ModulesFixture.Find<CheckBox>(control, "chbGAEnabled").Checked = enabled;
			ModulesFixture.Find<AVLabeledEdit>(control, "txGACode").Text = code;
		}

		[Fact]
		public void TheTrackingCodeIsSavedIntoTheLayout()
		{
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				// The spaces around the code are expected to be trimmed away before it is stored.
				Fill(control, true, " UA-12345-6 ");
				ModulesFixture.Find<CheckBox>(control, "chbGAOrdersEnabled").Checked = true;
				SetupModulesFixture.Item(control, "btnSaveChanges").PerformClick();
				// After a successful save nothing is left unsaved, so the button turns disabled.
				Assert.False(SetupModulesFixture.Item(control, "btnSaveChanges").Enabled);
			}
			finally
			{
				designer.Close(Module);
			}
			Tag tag = SavedTag();
			Assert.Equal("UA-12345-6", tag.GetTagValue("Code"));
			Assert.Equal(true, tag.GetTagValue("Enabled"));
			Assert.Equal(true, tag.GetTagValue("OrdersEnabled"));
		}

		[Fact]
		public void TrackingTurnedOnWithoutACodeIsNotSaved()
		{
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			string warning;
			try
			{
				// First stores a turned-off state, so the later check of Enabled starts from a
				// known stored value.
				Fill(control, false, string.Empty);
				SetupModulesFixture.Item(control, "btnSaveChanges").PerformClick();
				Fill(control, true, "   ");
				// The code is only blanks; ModalTexts returns the text of the warning that the
				// click raises.
				warning = ModulesFixture.ModalTexts(() => SetupModulesFixture.Item(control, "btnSaveChanges").PerformClick());
				// The button stays enabled because the change was not saved.
				Assert.True(SetupModulesFixture.Item(control, "btnSaveChanges").Enabled);
			}
			finally
			{
				// the module saves on closing, which the missing code refuses again
				ModulesFixture.ModalTexts(() => designer.Close(Module));
			}
			Assert.NotNull(warning);
			// NotEqual rather than False, so a missing value passes too.
			Assert.NotEqual(true, SavedTag().GetTagValue("Enabled"));
		}

		[Fact]
		public void WithoutTheRightToChangeTheSettingsAreReadOnly()
		{
			designer.AsOperatorWith(() =>
			{
				UserControl control = designer.ShowFromTree(Module, TreeItem);
				try
				{
					Assert.False(SetupModulesFixture.Item(control, "btnSaveChanges").Available);
					Assert.False(ModulesFixture.Find<Panel>(control, "pnlGA").Enabled);
				}
				finally
				{
					designer.Close(Module);
				}
			}, "MANAGER.SETTING");
		}
	}
}
