/*
 * Exercises the Heureka settings agenda through its controls and reads the results back from the
 * layout's Heureka tag. HeurekaTag builds a new LayoutModule on each call, so it reads stored
 * values, not what the open agenda holds. The first test writes the codebook file the agenda lists
 * and saves filled settings. The second shows that an enabled certificate without an ID is refused
 * with a message and leaves the tag unchanged. The third opens the agenda as an operator without
 * rights and expects disabled controls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Heureka module (021+097) from its agenda item: the main profile's Heureka ID and certificate switch are saved
	/// into the layout's Heureka tag; the cart codebook comes from the shop's heurekaservice.asmx (the stand-in).
	/// </summary>
	[Collection("Modules")]
	public class HeurekaTests
	{
		/// <summary>
		/// Tree item that opens the module through ShowFromTree.
		/// </summary>
		private const int HeurekaTreeItem = 1105127;
		private readonly ModulesFixture designer;

		public HeurekaTests(ModulesFixture designer)
		{
			this.designer = designer;
		}

		private Tag HeurekaTag()
		{
			LayoutModule.LayoutModule layout = new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore);
			// Both the tag group and the tag within it are named "Heureka".
			return layout.GetTagGroups("Heureka").Tags.FindTag("Heureka");
		}

		[Fact]
		public void CertificateSettingsAreSavedIntoTheLayoutAndTheCodebookComesFromTheShop()
		{
			Directory.CreateDirectory(Path.Combine(designer.ServicesData, "heureka"));
			// Only payment_type, delivery_type and order_state carry one code each; the other
			// sections are empty lists.
			File.WriteAllText(Path.Combine(designer.ServicesData, "heureka", "codes.json"),
				"{\"payment_type\":{\"codes\":[{\"code\":\"7\",\"title\":\"Platba ze služby\"}]},\"delivery_type\":{\"codes\":[{\"code\":\"9\",\"title\":\"Doprava ze služby\"}]},"
				+ "\"order_state\":{\"codes\":[{\"code\":\"3\",\"title\":\"přijata\"}]},\"payment_state\":{\"codes\":[]},\"delivery_time\":{\"codes\":[]}}");
			UserControl control = designer.ShowFromTree("HeurekaModule", HeurekaTreeItem);
			try
			{
				DataGridView deliveries = ModulesFixture.Find<DataGridView>(control, "dgwDeliveries");
				// The column's data source items are read through reflection on a property named
				// title.
				IEnumerable<string> deliveryTypes = ((System.Collections.IEnumerable)((DataGridViewComboBoxColumn)deliveries.Columns["colDeliveryType"]).DataSource)
					.Cast<object>().Select(c => (string)c.GetType().GetProperty("title").GetValue(c, null));
				// The only delivery_type code in the file must be offered.
				Assert.Equal(new[] { "Doprava ze služby" }, deliveryTypes);

				ModulesFixture.Find<CheckBox>(control, "chbHeurekaEnabled").Checked = true;
				ModulesFixture.Find<ComboBox>(control, "cbHeurekaServer").Text = "heureka.cz";
				ModulesFixture.Find<TextBox>(control, "txHeurekaId").Text = "HK-4711";
				ToolStripButton save = (ToolStripButton)ModulesFixture.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"];
				save.PerformClick();
				// After a successful save nothing is pending, so the button is disabled.
				Assert.False(save.Enabled);
			}
			finally
			{
				designer.Close("HeurekaModule");
			}
			Tag tag = HeurekaTag();
			Assert.Equal("HK-4711", tag.GetTagValue("ID"));
			// Enabled is stored as a boolean, compared here as a boxed true.
			Assert.Equal(true, tag.GetTagValue("Enabled"));
			Assert.Equal("heureka.cz", tag.GetTagValue("Requestserver"));
		}

		[Fact]
		public void EnabledCertificateWithoutItsIdIsNotSaved()
		{
			// The stored values are taken first, because earlier tests in the collection may have
			// changed them.
			object savedId = HeurekaTag().GetTagValue("ID"), savedEnabled = HeurekaTag().GetTagValue("Enabled");
			UserControl control = designer.ShowFromTree("HeurekaModule", HeurekaTreeItem);
			try
			{
				ModulesFixture.Find<TextBox>(control, "txHeurekaId").Text = "";
				// Toggling and then setting true makes a change even when the box was already
				// checked, since setting the same value raises no change.
				ModulesFixture.Find<CheckBox>(control, "chbHeurekaEnabled").Checked = !ModulesFixture.Find<CheckBox>(control, "chbHeurekaEnabled").Checked;
				ModulesFixture.Find<CheckBox>(control, "chbHeurekaEnabled").Checked = true;
				ToolStripButton save = (ToolStripButton)ModulesFixture.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"];
				// ModalTexts runs the click and returns the text of the dialogs it raises.
				string dialog = ModulesFixture.ModalTexts(save.PerformClick);
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(3528), dialog);
				// Nothing was saved, so the changes stay pending.
				Assert.True(save.Enabled);
			}
			finally
			{
				// closing with unsaved changes asks whether to save them; the question is left unanswered
				ModulesFixture.ModalTexts(() => designer.Close("HeurekaModule"));
			}
			// The tag keeps the values taken before the test.
			Assert.Equal(savedId, HeurekaTag().GetTagValue("ID"));
			Assert.Equal(savedEnabled, HeurekaTag().GetTagValue("Enabled"));
		}

		[Fact]
		public void WithoutTheSettingOrMarketingRightTheSettingsAreReadOnly()
		{
			designer.AsOperatorWithoutRights(() =>
			{
				UserControl control = designer.ShowFromTree("HeurekaModule", HeurekaTreeItem);
				try
				{
					// Both the settings panel and the server combo must be disabled.
					Assert.False(ModulesFixture.Find<Panel>(control, "pnlHeureka").Enabled);
					Assert.False(ModulesFixture.Find<ComboBox>(control, "cbHeurekaServer").Enabled);
				}
				finally
				{
					ModulesFixture.ModalTexts(() => designer.Close("HeurekaModule"));
				}
			});
		}
	}
}
