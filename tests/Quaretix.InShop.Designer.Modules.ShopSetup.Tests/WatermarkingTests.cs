/*
 * Shows the watermark settings from their tree item and fills the nested setting controls, each
 * found by container name and control name. It saves with the toolbar button and reads
 * AllWatermarkingSettings back from the business core. The read-only test opens the same item as
 * an operator given the settings right, then checks the save button and the settings control.
 */
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Watermarking;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The watermark settings (014 over 067's model) from their tree item: the sizes' settings saved into the section
	/// WATERMARKING, a change of the large pictures passed down to the sizes that keep the inherited value; without
	/// the right to change they are read-only.
	/// </summary>
	[Collection("SetupModules")]
	public class WatermarkingTests
	{
		private const string Module = "Watermarking";
		private const int TreeItem = 2014;
		private readonly SetupModulesFixture designer;

		public WatermarkingTests(SetupModulesFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Finds the container first, so equally named controls inside each size's setting control
		/// are told apart.
		/// </summary>
		private static T Find<T>(UserControl control, string setting, string name) where T : Control
		{
			return ModulesFixture.Find<T>(ModulesFixture.Find<Control>(control, setting), name);
		}

		[Fact]
		public void TheSettingsAreSavedAndPassedDownToTheSmallerSizes()
		{
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				Find<CheckBox>(control, "settingControl1", "chkEnabled").Checked = true;
				// The asserts expect this text in ThumbSetting and SmallSetting, and
				// settingControl1's text in PictureSetting. It is set before settingControl1's, so
				// the later change to the large pictures reaches only sizes still inheriting.
				Find<TextBox>(control, "settingControl2", "tbText").Text = "Náhled";
				Find<TextBox>(control, "settingControl1", "tbText").Text = "Obchod";
				ModulesFixture.Find<CheckBox>(control, "chkUseSmallSetting").Checked = true;
				ModulesFixture.Find<NumericUpDown>(control, "numSmallWidth").Value = 120;
				SetupModulesFixture.Item(control, "btnSaveChanges").PerformClick();
			}
			finally
			{
				designer.Close(Module);
			}
			AllWatermarkingSettings saved = new AllWatermarkingSettings();
			saved.Load(designer.Infrastructure.BusinessCore);
			Assert.True(saved.IsLoaded);
			Assert.True(saved.Enabled);
			Assert.Equal("Obchod", saved.PictureSetting.Text);
			Assert.Equal("Náhled", saved.ThumbSetting.Text);
			Assert.Equal("Náhled", saved.SmallSetting.Text);
			Assert.True(saved.UseSmallSetting);
			Assert.Equal(120, saved.SmallPictureWidth);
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
					// The settings control is found by its type name, and Single fails if there is
					// not exactly one.
					Assert.False(ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "AllWatermarkSettingsControl").Enabled);
				}
				finally
				{
					designer.Close(Module);
				}
			}, "MANAGER.SETTING");
		}
	}
}
