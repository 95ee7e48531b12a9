using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The shop profile module (074) opened from its agenda tree item: the profile's texts and the merchant's addresses
	/// saved to the shop database, and the hidden domain tab listing the shop's aliases from the CAConnect service, with
	/// a domain's start settings sent there.
	/// </summary>
	[Collection("Layout")]
	public class ProfileTests
	{
		private static readonly Guid ProfileModuleId = new Guid("{7FB5CD47-CD44-4e56-9894-DCE832E87CAA}");
		private readonly LayoutDesigner designer;

		public ProfileTests(LayoutDesigner designer)
		{
			this.designer = designer;
		}

		private Tag MailBasic()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			return new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core).GetTag("MailBasic");
		}

		[Fact]
		public void ShopNameAndMerchantAddressesAreSavedForTheProfile()
		{
			UserControl view = designer.Open(ProfileModuleId);
			try
			{
				MarketingDesigner.Find<TextBox>(view, "txShopName").Text = "Můj obchod";
				MarketingDesigner.Find<TextBox>(view, "txMerchantReceiver").Text = "prijem@obchod.cz;sklad@obchod.cz";
				MarketingDesigner.Find<TextBox>(view, "txMerchantSender").Text = "Můj obchod <odesilatel@obchod.cz>";
				ToolStripItem save = MarketingDesigner.FindItem(view, "btnSave");
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);
			}
			finally
			{
				designer.CloseDiscarding(ProfileModuleId);
			}

			UserText shopName = new UserText(designer.Infrastructure.BusinessCore, "ShopName");
			Assert.Equal("Můj obchod", shopName.TextValue);
			Tag mail = MailBasic();
			Assert.Equal("prijem@obchod.cz;sklad@obchod.cz", mail.GetTagValue("RecipientAddress"));
			Assert.Equal("Můj obchod <odesilatel@obchod.cz>", mail.GetTagValue("SenderAddress"));
		}

		[Fact]
		public void EmptyShopNameOrWrongSenderAddressIsRefusedAndNothingSaved()
		{
			object receiverBefore = MailBasic().GetTagValue("RecipientAddress");
			UserControl view = designer.Open(ProfileModuleId);
			try
			{
				MarketingDesigner.Find<TextBox>(view, "txMerchantReceiver").Text = "jiny@obchod.cz";
				MarketingDesigner.Find<TextBox>(view, "txShopName").Text = "";
				ToolStripItem save = MarketingDesigner.FindItem(view, "btnSave");
				string shown = string.Join("\n", DesignerWindow.WithModals(() => save.PerformClick(), dialog => dialog.Close()));
				Assert.Contains(MarketingDesigner.Find<Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit>(view, "txShopName").LabelText, shown);
				Assert.True(save.Enabled);

				MarketingDesigner.Find<TextBox>(view, "txShopName").Text = "Obchod";
				MarketingDesigner.Find<TextBox>(view, "txMerchantSender").Text = "odesilatel na obchod.cz";
				shown = string.Join("\n", DesignerWindow.WithModals(() => save.PerformClick(), dialog => dialog.Close()));
				Assert.Contains(MarketingDesigner.Find<Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit>(view, "txMerchantSender").LabelText, shown);
				Assert.True(save.Enabled);
			}
			finally
			{
				designer.CloseDiscarding(ProfileModuleId);
			}
			Assert.Equal(receiverBefore, MailBasic().GetTagValue("RecipientAddress"));
		}

		/// <summary>
		/// Only the home page changed (a page of its own loaded on the welcome page tab); leaving the module and
		/// answering Yes to saving stores the page's reference with the profile.
		/// </summary>
		[Fact]
		public void HomePageChangedAloneIsSavedWhenLeavingTheModuleWithYes()
		{
			string page = Path.Combine(Path.GetTempPath(), "uvod" + Guid.NewGuid().ToString("N") + ".html");
			File.WriteAllText(page, "<html><body><h1>Vítejte</h1></body></html>");
			UserControl view = designer.Open(ProfileModuleId);
			UrlReferenceControl homePage = MarketingDesigner.Descendants(view).OfType<UrlReferenceControl>().Single();
			MarketingDesigner.Find<RadioButton>(homePage, "rbCustomPage").Checked = true;
			homePage.LoadPage(page);
			Assert.True(MarketingDesigner.FindItem(view, "btnSave").Enabled);
			DesignerWindow.WithModals(() => designer.Close(ProfileModuleId), dialog => dialog.DialogResult = DialogResult.Yes);

			string name = Path.GetFileName(page);
			object saved = designer.Infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text,
				"SELECT (SELECT COUNT(*) FROM URLReference WHERE strURLAddress = '" + name + "') + (SELECT COUNT(*) FROM URLReferenceLangAttrs WHERE strURLAddress = '" + name + "')");
			Assert.Equal(1, Convert.ToInt32(saved));
		}
		/// <summary>
		/// Opens the hidden domain tab as the user does (Ctrl+Shift+A on the tabs) and returns the list of aliases once
		/// loaded (or failed).
		/// </summary>
		private static ListView OpenDomainTab(UserControl view)
		{
			TabControl tabs = MarketingDesigner.Find<TabControl>(view, "tabControl1");
			typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(tabs, new object[] { new KeyEventArgs(Keys.Control | Keys.Shift | Keys.A) });
			tabs.SelectedTab = tabs.TabPages["tbManageDomains"];
			ListView aliases = MarketingDesigner.Find<ListView>(view, "lvAliases");
			Assert.True(LayoutDesigner.WaitFor(() => MarketingDesigner.Find<Button>(view, "btnRefresh").Enabled));
			return aliases;
		}

		[Fact]
		public void AliasesOfTheShopAreListedAndADomainsStartSettingIsSentToTheShop()
		{
			string domain = "127.0.0.1:" + designer.Port;
			UserControl view = designer.Open(ProfileModuleId);
			try
			{
				ListView aliases = OpenDomainTab(view);
				Assert.Equal(string.Empty, MarketingDesigner.Find<Label>(view, "lblStatus").Text);
				// the shop's one alias http://<domain> answers and serves this shop (the domain checker says OK); the
				// other three variants are not registered on the server
				ListViewItem item = aliases.Items.Cast<ListViewItem>().Single();
				Assert.Equal(domain, item.Text);
				Assert.Equal(new[] { "OK", "ERROR", "ERROR", "ERROR" }, Enumerable.Range(1, 4).Select(i => item.SubItems[i].Text).ToArray());

				// its start setting: the shop's language, sent to the CAConnect service
				item.Selected = true;
				bool sent = false;
				string details = string.Join("\n", DesignerWindow.WithModals(() => MarketingDesigner.Find<Button>(view, "btnSetting").PerformClick(), dialog =>
				{
					if (dialog.Name == "AliasesDetails")
					{
						ComboBox language = MarketingDesigner.Find<ComboBox>(dialog, "cmbLanguage");
						language.SelectedIndex = language.Items.Cast<object>().ToList().FindIndex(l => l is Language);
						Button close = MarketingDesigner.Find<Button>(dialog, "btnClose");
						MarketingDesigner.Find<Button>(dialog, "btnSendSetting").PerformClick();
						// the details are closed once the request has finished (Close is enabled again) and its
						// confirmation answered
						Timer closer = new Timer { Interval = 200 };
						closer.Tick += (s, e) =>
						{
							if (!close.Enabled || Application.OpenForms.Cast<Form>().Last(f => f.Visible) != dialog) return;
							closer.Dispose();
							close.PerformClick();
						};
						closer.Start();
					}
					else
					{
						// the service's answer is confirmed in a message box
						sent = true;
						dialog.Close();
					}
				}));
				Assert.Contains(domain, details);
				Assert.True(sent);
				Assert.Equal("LangTextID=" + designer.Infrastructure.DefaultLanguage.UniqueID + "&FilterByCategory=False", designer.CAConnect.StartConditions(domain));

				// the list is read again from the service, with the domain's setting
				Assert.True(LayoutDesigner.WaitFor(() => MarketingDesigner.Find<Button>(view, "btnRefresh").Enabled
					&& aliases.Items.Count == 1 && aliases.Items[0].SubItems[5].Text == designer.Infrastructure.DefaultLanguage.Name));
			}
			finally
			{
				designer.CloseDiscarding(ProfileModuleId);
			}
		}

		/// <summary>
		/// The server reports an alias with its message, then an alias of another domain without one: each domain's row
		/// tells only the messages of its own aliases.
		/// </summary>
		[Fact]
		public void AnAliasWithoutAMessageDoesNotTakeOverTheMessageOfTheAliasBefore()
		{
			designer.CAConnect.MoreAliases.Add(new[] { "http://www.obchod-a.cz", "ERROR", "Certifikát domény vypršel" });
			designer.CAConnect.MoreAliases.Add(new[] { "http://obchod-b.cz", "ERROR", "" });
			UserControl view = designer.Open(ProfileModuleId);
			try
			{
				ListView aliases = OpenDomainTab(view);
				ListViewItem withMessage = aliases.Items.Cast<ListViewItem>().Single(i => i.Text == "obchod-a.cz");
				ListViewItem withoutMessage = aliases.Items.Cast<ListViewItem>().Single(i => i.Text == "obchod-b.cz");
				Assert.Contains("http://www.obchod-a.cz: Certifikát domény vypršel", withMessage.ToolTipText);
				Assert.DoesNotContain("vypršel", withoutMessage.ToolTipText);
			}
			finally
			{
				designer.CAConnect.MoreAliases.Clear();
				designer.CloseDiscarding(ProfileModuleId);
			}
		}

		[Fact]
		public void AWrongExchangeLoginIsReportedOnTheDomainTab()
		{
			string login = designer.CAConnect.Login;
			designer.CAConnect.Login = LayoutDesigner.ServerUser + ":another";
			UserControl view = designer.Open(ProfileModuleId);
			try
			{
				ListView aliases = OpenDomainTab(view);
				Assert.Empty(aliases.Items);
				Assert.Contains(LayoutDesigner.ServerUser, MarketingDesigner.Find<Label>(view, "lblStatus").Text);
				Assert.False(MarketingDesigner.Find<Button>(view, "btnSetting").Enabled);
			}
			finally
			{
				designer.CAConnect.Login = login;
				designer.CloseDiscarding(ProfileModuleId);
			}
		}
	}
}
