using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Tests;
using Quaretix.InShop.Modules.Custom.AutoGrouping;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Tests
{
	/// <summary>
	/// The autogrouping settings (053) as the Designer runs them: ModuleManager loads the module from Modules/, other
	/// modules open its settings window through the inter-module invoker; the window edits the shop's settings section
	/// "Autogrouping" (the settings model of 047). Modal windows are answered on a timer, as a user would.
	/// </summary>
	[Collection("Designer")]
	public class AutoGroupingSettingsTests : IDisposable
	{
		private readonly DesignerFixture designer;

		public AutoGroupingSettingsTests(DesignerFixture designer)
		{
			this.designer = designer;
			// the shop's settings: grouping switched off, one rule
			AllGroupingOptions options = new AllGroupingOptions();
			options.MainStoreAggregateSigns = new List<AllGroupingOptions.AggregableSign>();
			options.MainStoreAggregateNumbers = new List<AllGroupingOptions.AggregableNumber>();
			options.Enabled = false;
			options.GroupingRules[0].Name = "Velikosti";
			GlobalSettSection section = designer.Infrastructure.BusinessCore.GetGlobalSettSection("Autogrouping");
			if (section == null)
			{
				section = designer.Infrastructure.BusinessCore.CreateGlobalSettSection();
				section.SectionCode = "Autogrouping";
			}
			options.Save(section);
		}

		public void Dispose()
		{
			CloseForms();
		}

		private AllGroupingOptions Stored()
		{
			AllGroupingOptions options = new AllGroupingOptions();
			options.Load(designer.Infrastructure.BusinessCore.GetGlobalSettSection("Autogrouping"));
			return options;
		}

		private List<string> ShowSettings(string method, Action<Form> user)
		{
			return WithModals(() => designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("AutoGroupingSettings", true, method), user);
		}

		[Fact]
		public void SettingsWindowShowsTheRulesAndSavesTheSwitchedOnGrouping()
		{
			int rows = -1;
			ShowSettings("ShowWindow", form =>
			{
				rows = Find<DataGridView>(form, "dgRules").Rows.Count;
				Find<CheckBox>(form, "chkEnabled").Checked = true;
				Click(form, "btnSaveAndClose");
			});

			Assert.Equal(1, rows);
			AllGroupingOptions stored = Stored();
			Assert.True(stored.Enabled);
			Assert.Equal("Velikosti", stored.GroupingRules[0].Name);
		}

		[Fact]
		public void RuleMadeThroughTheWizardIsAddedToTheRulesAndSaved()
		{
			// the wizard's options page lists the shop's languages, headed by the default one
			BusinessCore core = designer.Infrastructure.BusinessCore;
			if (core.GetDefaultLanguage() == null)
				ShopTestDatabase.AddCzechLanguageAndProfile(core.DBEngineMod);
			int rows = -1;
			ShowSettings("ShowWindow", form =>
			{
				if (form.Name == "FormAGSettings")
					form.BeginInvoke(new Action(() =>
					{
						Click(form, "btnAddRule");
						rows = Find<DataGridView>(form, "dgRules").Rows.Count;
						Click(form, "btnSaveAndClose");
					}));
				else if (form.Name == "GroupingRuleWizard")
				{
					// the field of the common value; the main product offered: an existing one, found by Sign1
					Find<ComboBox>(CurrentPage(form), "cbField").Text = "CatalogueNumber";
					Click(form, "btnNext");
					Click(form, "btnNext");
					Find<ComboBox>(CurrentPage(form), "cbField").Text = "Sign1";
					// conditions, property bindings and options as offered; the last Next finishes
					for (int page = 0; page < 4; page++)
						Click(form, "btnNext");
				}
				else
					form.Close();
			});

			Assert.Equal(2, rows);
			GroupingRule rule = Stored().GroupingRules[1];
			Assert.Equal("Pravidlo 2", rule.Name);
			Assert.Equal("CatalogueNumber", rule.GroupingValue.ValueField);
			Assert.Equal("Sign1", rule.MainSetting.GroupingValueField.ValueField);
		}

		[Fact]
		public void EditedRuleOfTheFirstLanguageKeepsItsDefaultLanguageSetting()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			if (core.GetDefaultLanguage() == null)
				ShopTestDatabase.AddCzechLanguageAndProfile(core.DBEngineMod);
			// the rule groups by the first language listed (Czech, CS) and takes the default language's missing values
			Language czech = core.GetDefaultLanguage();
			if (string.IsNullOrEmpty(czech.Code))
			{
				czech.Code = "CS";
				czech.Save();
			}
			string language = czech.Code;
			AllGroupingOptions options = Stored();
			GroupingRule velikosti = options.GroupingRules[0];
			velikosti.GroupingValue.ValueField = "CatalogueNumber";
			velikosti.MainSetting.GroupingValueField.ValueField = "Sign1";
			velikosti.LanguageCode = language;
			velikosti.UseDefLanguage = true;
			options.Save(core.GetGlobalSettSection("Autogrouping"));
			ShowSettings("ShowWindow", form =>
			{
				if (form.Name == "FormAGSettings")
					form.BeginInvoke(new Action(() =>
					{
						DataGridView rules = Find<DataGridView>(form, "dgRules");
						rules.CurrentCell = rules.Rows[0].Cells[0];
						Click(form, "btnEditRule");
						Click(form, "btnSaveAndClose");
					}));
				else if (form.Name == "GroupingRuleWizard")
				{
					// every page as it is shown; the last Next finishes
					for (int page = 0; page < 6; page++)
						Click(form, "btnNext");
				}
				else
					form.Close();
			});

			GroupingRule rule = Stored().GroupingRules[0];
			Assert.Equal(language, rule.LanguageCode);
			Assert.True(rule.UseDefLanguage);
		}

		[Fact]
		public void StatusCheckOfAShopOnHttpsLogsInOverTls()
		{
			// the shop's web services on https at its own port: the first byte the check sends there
			TcpListener shop = new TcpListener(IPAddress.Loopback, 0);
			shop.Start();
			Task<int> first = Task.Run(() =>
			{
				using (TcpClient client = shop.AcceptTcpClient())
					return client.GetStream().ReadByte();
			});
			ConfigManager config = designer.Infrastructure.ConfigManager;
			config.WriteValue("Shop.Connection.0", "WWWAddress", "https://127.0.0.1:" + ((IPEndPoint)shop.LocalEndpoint).Port);
			config.WriteValue("Shop.Connection.0", "HTTPSIsEnabled", "TRUE");
			config.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
			config.WriteValue("Shop.Connection.0", "ServerPassword", "heslo");
			designer.Infrastructure.ShopInfoChanged();
			try
			{
				ShowSettings("ShowWindow", form =>
				{
					if (form.Name == "FormAGSettings")
						Click(form, "btnCheckStatus");
					form.Close();
				});
				Assert.True(first.Wait(10000));
				// a TLS handshake (0x16), not the login as plain HTTP
				Assert.Equal(0x16, first.Result);
			}
			finally
			{
				shop.Stop();
				config.DeleteSection("Shop.Connection.0");
				designer.Infrastructure.ShopInfoChanged();
			}
		}

		/// <summary>The wizard's page shown now (each page holds its own boxes of the same names).</summary>
		private static Control CurrentPage(Form wizard)
		{
			return (Control)((WizardModule.DefaultWizard)wizard).CurrentPage;
		}

		[Fact]
		public void ReadOnlyWindowOffersNoSavingAndKeepsTheSettings()
		{
			bool saveOffered = true;
			ShowSettings("ShowWindowReadOnly", form =>
			{
				saveOffered = Find<Button>(form, "btnSaveAndClose").Visible;
				Find<CheckBox>(form, "chkEnabled").Checked = true;
				form.Close();
			});

			Assert.False(saveOffered);
			Assert.False(Stored().Enabled);
		}

		[Fact]
		public void GroupingIsNotStartedWhileTheChangedSettingsAreNotSentToTheShop()
		{
			List<string> seen = ShowSettings("ShowWindow", form =>
			{
				if (form.Name != "FormAGSettings")
				{
					form.Close();
					return;
				}
				Find<CheckBox>(form, "chkEnabled").Checked = true;
				// the button stands on the options tab; clicked after this answer, so that the message it opens is
				// answered too
				TabPage options = Find<TabPage>(form, "tpOptions");
				((TabControl)options.Parent).SelectedTab = options;
				form.BeginInvoke(new Action(() =>
				{
					Click(form, "btnDoGrouping");
					form.Close();
				}));
			});

			Assert.Contains(seen, text => text.Contains("have not been sent"));
			Assert.True(Stored().Enabled);
			Assert.True(designer.Infrastructure.BusinessCore.GetGlobalSettSection("Autogrouping").ChangedAndNotSend);
		}
	}
}
