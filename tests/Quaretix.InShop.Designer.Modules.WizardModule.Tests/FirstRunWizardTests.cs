using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The first-run wizard of the wizard module (085) as the Designer's start opens it for a shop without its basic
	/// settings: the shop's name and the merchant's addresses saved to the shop database, the shop server's connection to
	/// the Designer's config; a wrong address refused by its page; "don't show again" keeping it closed.
	/// </summary>
	[Collection("Wizard")]
	public class FirstRunWizardTests
	{
		private readonly WizardDesigner designer;

		public FirstRunWizardTests(WizardDesigner designer)
		{
			this.designer = designer;
			designer.Infrastructure.SQLConfig.WriteValue(WizardDesigner.FirstRunSection, designer.DontShowAgainKey, false);
			designer.Infrastructure.SQLConfig.ApplyChanges();
		}

		private static void Type(Control page, string box, string text)
		{
			MarketingDesigner.Find<TextBox>(page, box).Text = text;
		}

		[Fact]
		public void TheStartOpensTheWizardWhichSavesTheShopsBasicSettingsAndServerConnection()
		{
			List<string> pages = new List<string>();
			List<string> seen = designer.Start(wizard =>
			{
				if (wizard.GetType().Name != "FirstRunWizard")
					return;
				pages.Add(WizardDesigner.CurrentPage(wizard).Name);
				WizardDesigner.Next(wizard);
				pages.Add(WizardDesigner.CurrentPage(wizard).Name);
				WizardDesigner.Next(wizard);
				UserControl page = WizardDesigner.CurrentPage(wizard);
				pages.Add(page.Name);
				Type(page, "tbShopName", "Můj obchod");
				Type(page, "txMerchantReceiver", "prijem@obchod.cz;sklad@obchod.cz");
				Type(page, "txMerchantSender", "Můj obchod <odesilatel@obchod.cz>");
				WizardDesigner.Next(wizard);
				page = WizardDesigner.CurrentPage(wizard);
				pages.Add(page.Name);
				MarketingDesigner.Find<RadioButton>(page, "rbServerExists").Checked = true;
				WizardDesigner.Next(wizard);
				page = WizardDesigner.CurrentPage(wizard);
				pages.Add(page.Name);
				Type(page, "leWWWAddress", "http://127.0.0.1:8080");
				Type(page, "leFTPAddress", "ftp://127.0.0.1");
				Type(page, "leFTPUID", "ftpuser");
				Type(page, "leFTPPWD", "ftp-pass");
				Type(page, "leServerUID", "exchange");
				Type(page, "leServerPWD", "Exch4nge");
				WizardDesigner.Next(wizard);
			});

			Assert.Equal(new[] { "WizardPageStart", "DemoDataPage", "BasicSettings", "QuestionForServer", "ServerComunicationSettings" }, pages);
			Assert.Single(seen);
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Assert.Equal("Můj obchod", new UserText(core, "ShopName").TextValue);
			Tag mail = new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core).GetTag("MailBasic");
			Assert.Equal("prijem@obchod.cz;sklad@obchod.cz", mail.GetTagValue("RecipientAddress"));
			Assert.Equal("Můj obchod <odesilatel@obchod.cz>", mail.GetTagValue("SenderAddress"));
			Assert.Equal("http://127.0.0.1:8080", designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress"));
			Assert.Equal("Exch4nge", designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "ServerPassword"));
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(designer.Infrastructure.DesignerPaths.Config, "Config", "config.xml")));
			// with the basic settings and the connection in place the next start doesn't ask again
			Assert.False(designer.FirstRunWizardNeeded());
			Assert.Empty(designer.Start(wizard => wizard.Close()));
		}

		[Fact]
		public void AWrongMerchantAddressIsRefusedByItsPageAndDontShowAgainKeepsTheWizardClosed()
		{
			new UserText(designer.Infrastructure.BusinessCore, "ShopName") { TextValue = string.Empty }.Save();
			Assert.True(designer.FirstRunWizardNeeded());

			string refused = null;
			string receiverLabel = null;
			string stayedOn = null;
			List<string> left = null;
			List<string> seen = designer.Start(wizard =>
			{
				if (wizard.GetType().Name != "FirstRunWizard")
					return;
				MarketingDesigner.Find<CheckBox>(WizardDesigner.CurrentPage(wizard), "cbDontShowAgain").Checked = true;
				WizardDesigner.Next(wizard);
				WizardDesigner.Next(wizard);
				UserControl page = WizardDesigner.CurrentPage(wizard);
				Type(page, "tbShopName", "Obchod");
				Type(page, "txMerchantReceiver", "prijem na obchod.cz");
				receiverLabel = MarketingDesigner.Find<Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit>(page, "txMerchantReceiver").LabelText;
				refused = string.Join("\n", DesignerWindow.WithModals(() => WizardDesigner.Next(wizard), dialog => dialog.Close()));
				stayedOn = WizardDesigner.CurrentPage(wizard).Name;
				// leaving the wizard unfinished, it asks whether to drop what was entered: yes
				left = DesignerWindow.WithModals(() => wizard.Close(), dialog => dialog.DialogResult = DialogResult.Yes);
			});

			Assert.Single(seen);
			Assert.Single(left);
			Assert.Contains(receiverLabel, refused);
			Assert.Equal("BasicSettings", stayedOn);
			Assert.Equal(string.Empty, new UserText(designer.Infrastructure.BusinessCore, "ShopName").TextValue ?? string.Empty);
			// the shop still lacks its name, but the user asked not to be shown the wizard again
			Assert.False(designer.FirstRunWizardNeeded());
			Assert.Empty(designer.Start(wizard => wizard.Close()));
		}
	}
}
