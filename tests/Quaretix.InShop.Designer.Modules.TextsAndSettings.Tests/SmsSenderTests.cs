/*
 * Opens the SMS sender module from its tree item, fills its controls and saves through the
 * toolbar, then reads the results back through a new LayoutModule: settings from the "SMSSender"
 * tag group and state texts from the "SMSSender_InfoMail" text group. Save searches every
 * descendant tool strip for the save button, so the module's own toolbar and the embedded text
 * control's toolbar are both covered. Closings that may raise a dialog run inside ModalTexts, and
 * tests that raise the AddTexts restriction reset it to "0" in finally.
 */
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The SMS sender (003) from its agenda item: the gateway account and the order states that send an SMS are saved
	/// into the layout's SMSSender tags, each state gets its SMS text in the text group SMSSender_InfoMail; an enabled
	/// sender without its login is not saved.
	/// </summary>
	[Collection("Modules")]
	public class SmsSenderTests
	{
		/// <summary>
		/// Tree item handed to ShowFromTree to open the module.
		/// </summary>
		private const int SmsTreeItem = 900122;
		private readonly ModulesFixture designer;

		public SmsSenderTests(ModulesFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Each call builds a new LayoutModule, so the tags it returns are the stored ones rather
		/// than the form's state.
		/// </summary>
		private TagGroups Settings()
		{
			return new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore).GetTagGroups("SMSSender");
		}

		/// <summary>
		/// Picks the first gateway in the list (index 0); the first test then expects that
		/// gateway's name in the SMSGate tag.
		/// </summary>
		private static void Enable(UserControl control, string login)
		{
			ModulesFixture.Find<CheckBox>(control, "cbEnableSMSSender").Checked = true;
			ModulesFixture.Find<ComboBox>(control, "cbGateList").SelectedIndex = 0;
			ModulesFixture.Find<AVLabeledEdit>(control, "avleLogin").Text = login;
			ModulesFixture.Find<AVLabeledEdit>(control, "avlePassword").Text = "sms-pass";
		}

		private static ToolStripButton Save(UserControl control)
		{
			// the embedded text group control has a toolStrip1 of its own
			return ModulesFixture.Descendants(control).OfType<ToolStrip>().Select(t => t.Items["btnSaveChanges"]).OfType<ToolStripButton>().Single();
		}

		[Fact]
		public void GatewayAndTheStatesSendingAnSmsAreSavedAndEachStateHasItsText()
		{
			UserControl control = designer.ShowFromTree("SMSSenderModule", SmsTreeItem);
			try
			{
				Enable(control, "shop-sms");
				ModulesFixture.Find<RadioButton>(control, "rbOwnSetting").Checked = true;
				AVCheckedListBox states = ModulesFixture.Find<AVCheckedListBox>(control, "lbStates");
				// the items are the shop-texts module's OrderStateInfo
				int shipped = states.Items.Cast<object>().ToList().FindIndex(s => (bool)s.GetType().GetField("IsBuiltIn").GetValue(s)
					&& (EnumOrderState)s.GetType().GetField("builtInState").GetValue(s) == EnumOrderState.Shipped);
				states.SetItemChecked(shipped, true);
				Save(control).PerformClick();
				// A disabled save button after the click shows that no changes are left pending.
				Assert.False(Save(control).Enabled);
			}
			finally
			{
				designer.Close("SMSSenderModule");
			}
			TagGroups settings = Settings();
			Tag sender = settings.Tags.FindTag("SMSSender");
			Assert.Equal(true, sender.GetTagValue("Enabled"));
			Assert.Equal("Dreamcom–Axima", sender.GetTagValue("SMSGate"));
			Assert.Equal("shop-sms", sender.GetTagValue("Login"));
			Tag orderStates = settings.Tags.FindTag("SMSSender_OrderStates");
			// SMSWidthMail is expected false after the save.
			Assert.Equal(false, orderStates.GetTagValue("SMSWidthMail"));
			Assert.Equal(true, orderStates.GetTagValue("SendSMSToCustomer_ShippedOrder"));
			TextGroup texts = new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore).GetTextGroup("SMSSender_InfoMail");
			Assert.NotNull(texts.GetUserText("SMSChangeState_Shipped"));
			// The Canceled state was never checked, yet its text must exist too.
			Assert.NotNull(texts.GetUserText("SMSChangeState_Canceled"));
		}

		[Fact]
		public void AnSmsTextCannotBeRemovedWhileItsGroupIsSelected()
		{
			designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "1");
			UserControl control = designer.ShowFromTree("SMSSenderModule", SmsTreeItem);
			try
			{
				// The texts tree is on its own tab, which is selected before the tree is used.
				ModulesFixture.Find<TabControl>(control, "tcSMSSender").SelectedTab = ModulesFixture.Find<TabPage>(control, "tpSMSSenderTexts");
				TreeView tree = ModulesFixture.Find<TreeView>(control, "tvTexts");
				ToolStripItem remove = ModulesFixture.Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "tsRemoveText");
				// Selects the first text of the first group.
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Assert.True(remove.Enabled);
				tree.SelectedNode = tree.Nodes[0];
				Assert.False(remove.Enabled);
			}
			finally
			{
				// Closing runs inside ModalTexts so that any dialog raised while closing is
				// answered and does not block the test.
				ModulesFixture.ModalTexts(() => designer.Close("SMSSenderModule"));
				designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "0");
			}
		}

		[Fact]
		public void AnEnabledSenderWithoutItsLoginIsNotSaved()
		{
			UserControl control = designer.ShowFromTree("SMSSenderModule", SmsTreeItem);
			// The stored login and enabled flag are taken before editing and compared after
			// closing, so the test does not depend on what earlier tests saved.
			object savedLogin = Settings().Tags.FindTag("SMSSender").GetTagValue("Login");
			object savedEnabled = Settings().Tags.FindTag("SMSSender").GetTagValue("Enabled");
			try
			{
				Enable(control, "");
				string dialog = ModulesFixture.ModalTexts(Save(control).PerformClick);
				// The expected refusal is the localized string with ID 3561.
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(3561), dialog);
				// The button stays enabled because the refused changes are still pending.
				Assert.True(Save(control).Enabled);
			}
			finally
			{
				// the module saves on closing, which the missing login refuses again
				ModulesFixture.ModalTexts(() => designer.Close("SMSSenderModule"));
			}
			Assert.Equal(savedLogin, Settings().Tags.FindTag("SMSSender").GetTagValue("Login"));
			Assert.Equal(savedEnabled, Settings().Tags.FindTag("SMSSender").GetTagValue("Enabled"));
		}
	}
}
