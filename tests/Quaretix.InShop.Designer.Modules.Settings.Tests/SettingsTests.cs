/*
 * Opens the settings agenda's pages from their tree items in the shared SettingsDesigner, changes
 * controls by name and checks what is stored in the global settings sections, the friendly URL
 * tags or the live settings objects. The fixture is shared by the whole "Settings" collection, so
 * the agenda and stored values carry from one test to the next; tests toggle values instead of
 * setting them and close the agenda at their end, where Close answers No to any question about
 * unsaved changes. Windows a step shows are closed and returned as text, so a test can require
 * none, exactly one, or check its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.BusinessLayer.TempProductReservations;
using Quaretix.InShop.Misc.Cache;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The settings agenda (049) in the Designer: its pages opened from their tree items, the SEO page saved into its
	/// settings section and the friendly URLs' domain tags, its check of the target domain, the e-shop page's default
	/// country and its link switched alone saved when the agenda closes, the GDPR page's stored repeat of the
	/// confirmation request, the price rules' stored verification level of VAT payers, and the agenda read-only without
	/// the right to change settings.
	/// </summary>
	[Collection("Settings")]
	public class SettingsTests
	{
		/// <summary>
		/// Tree item numbers of the settings module, passed to ShowPage to open the matching page.
		/// </summary>
		private const int SeoItem = 900140;
		private const int EShopItem = 900150;
		private const int PriceRulesItem = 900130;
		private const int ReservationsItem = 900170;
		/// <summary>
		/// One fixture instance for the whole collection, so pages and settings changed here are
		/// seen by later tests.
		/// </summary>
		private readonly SettingsDesigner designer;

		public SettingsTests(SettingsDesigner designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void EveryPageOpensFromItsTreeItemWithoutAnError()
		{
			// Each item must open with no window shown and give a page implementing
			// ISettingsInterface, looked up by name.
			foreach (int item in new[] { 900100, 900110, 900120, 900130, SeoItem, EShopItem, 900170, 900200 })
			{
				List<string> modals;
				UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, item, out modals);
				// The failure message names the item and joins the captions and messages of the
				// windows it showed.
				Assert.True(modals.Count == 0, item + ": " + string.Join(" | ", modals));
				Assert.True(page != null && page.GetType().GetInterface("ISettingsInterface") != null, "no page for " + item);
			}
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void ConnectionTestOfTheServerSettingsReachesTheShop()
		{
			// the shop's exchange service (stand-in) with the exchange account of the server settings
			string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ConnectionTest_" + Guid.NewGuid().ToString("N"));
			List<string> told = new List<string>();
			// The using block stops the shop's service once the test is done, also when an
			// assertion fails.
			using (ShopStandIn.Start(designer, new ExchangeService(data, "exchange", "vymena")))
			{
				ShopStandIn.ConfigureExchange(designer, data);
				List<string> modals;
				UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, 900100, out modals);

				// "Verify connection with server": the Exchange module (by the GUID the page calls) logs in to the shop,
				// the settings module tells the result
				DesignerWindow.WithModals(() =>
				{
					DesignerWindow.Find<Button>(page, "btnTestConnection").PerformClick();
					for (DateTime deadline = DateTime.Now.AddSeconds(60); told.Count == 0 && DateTime.Now < deadline; )
						Application.DoEvents();
				}, form =>
				{
					// Records the text of every control in the window, so the result message is
					// captured whatever window shows it, then closes it.
					told.Add(string.Join(" ", SettingsDesigner.Descendants(form).Select(c => c.Text)));
					form.Close();
				});
				designer.Close(SettingsDesigner.SettingsId);
			}

			// Exactly one window must have appeared, and its text must hold language string 1811.
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(1811), Assert.Single(told));
		}

		[Fact]
		public void SeoSettingsAreSavedIntoTheirSectionAndTheDomainRedirection()
		{
			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, SeoItem, out modals);
			CheckBox lowercase = DesignerWindow.Find<CheckBox>(page, "cbLowercaseAll");
			// Toggled rather than set, since an earlier test may have saved either state into the
			// shared database.
			lowercase.Checked = !lowercase.Checked;
			DesignerWindow.Find<RadioButton>(page, "rbDomainRedirection3").Checked = true;
			DesignerWindow.Find<TextBox>(page, "tbTargetDomain").Text = "www.obchod.cz";

			// Save asserts the save button is enabled, then clicks it and returns any windows
			// shown.
			modals = designer.Save(SettingsDesigner.SettingsId);

			Assert.Empty(modals);
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Assert.Equal(lowercase.Checked, core.GetGlobalSettSection("SEOSETTINGS").FindValue("FRIENDLYURL", "LOWERCASEALL"));
			// A separate LayoutModule built on its own cache manager reads the FriendlyURL tag
			// group and its FriendlyURLDomains tag.
			Quaretix.InShop.LayoutModule.Tag domains = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine,
				designer.Infrastructure.LogObject, new CacheManager("CacheEmpty", "CacheEmpty"), core).GetTagGroups("FriendlyURL").Tags.FindTag("FriendlyURLDomains");
			Assert.Equal("www.obchod.cz", domains.GetTagValue("TargetDomain"));
			// The stored redirection is 3, the number of the radio button checked above.
			Assert.Equal(3, Convert.ToInt32(domains.GetTagValue("DomainRedirection")));
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void SeoTargetDomainWithAPathIsRefusedAndNothingIsSaved()
		{
			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, SeoItem, out modals);
			// The stored value is read before the change, to prove later that the refused save
			// left it alone.
			object before = designer.Infrastructure.BusinessCore.GetGlobalSettSection("SEOSETTINGS").FindValue("FRIENDLYURL", "REMOVEDIACRITICS");
			CheckBox diacritics = DesignerWindow.Find<CheckBox>(page, "cbRemoveDiacritics");
			diacritics.Checked = !diacritics.Checked;
			DesignerWindow.Find<RadioButton>(page, "rbDomainRedirection3").Checked = true;
			DesignerWindow.Find<TextBox>(page, "tbTargetDomain").Text = "www.obchod.cz/eshop";

			modals = designer.Save(SettingsDesigner.SettingsId);

			// The single window is the refusal of the domain with a path; the section keeps its
			// earlier value.
			Assert.Single(modals);
			Assert.Equal(before, designer.Infrastructure.BusinessCore.GetGlobalSettSection("SEOSETTINGS").FindValue("FRIENDLYURL", "REMOVEDIACRITICS"));
			// The controls are put back before closing, so the page no longer holds the refused
			// values.
			diacritics.Checked = !diacritics.Checked;
			DesignerWindow.Find<RadioButton>(page, "rbDomainRedirection0").Checked = true;
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void EShopSettingsOfferTheShopsCountryOfThePriceSettings()
		{
			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, EShopItem, out modals);

			Assert.Empty(modals);
			TextBox country = DesignerWindow.Find<TextBox>(page, "tbCountry");
			// The text box carries the Country object in its Tag; its ID must match the country
			// the fixture stored as DEFAULTCOUNTRY.
			Assert.Equal(designer.Country.IDCountry, ((Country)country.Tag).IDCountry);
			// StartsWith allows more text after the country's name.
			Assert.StartsWith("Česko", country.Text);
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void EShopLinkSwitchedAloneIsSavedWhenTheAgendaCloses()
		{
			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, EShopItem, out modals);
			CheckBox enabled = DesignerWindow.Find<CheckBox>(page, "chESEnabled");
			bool wanted = !enabled.Checked;
			enabled.Checked = wanted;

			// Nothing is saved explicitly: closing the agenda must store the switched value.
			designer.Close(SettingsDesigner.SettingsId);

			// If the section is missing, "?." yields null and the comparison with the bool fails.
			Assert.Equal(wanted, designer.Infrastructure.BusinessCore.GetGlobalSettSection("ESSETTINGS")?.FindValue("ESSETTINGS", "ESEnabled"));
		}

		[Fact]
		public void GdprPageShowsTheStoredRepeatOfTheConfirmationRequest()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			// The setting is stored through GDPRBasicSetting before the page opens, so the page
			// must read it back.
			GDPRBasicSetting basic = new GDPRBasicSetting();
			basic.Load(core);
			basic.RepeatConfirmationEnabled = true;
			basic.Save(core);

			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, 900200, out modals);

			Assert.True(DesignerWindow.Find<CheckBox>(page, "chkRepeatConfirmation").Checked);
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void PriceRulesShowTheSavedVerificationLevelOfVatPayers()
		{
			// the first choice (a VAT payer's number may be forwarded unverified) under the enum name the page saves it by
			GlobalSettSection priceSettings = designer.Infrastructure.BusinessCore.GetGlobalSettSection("PRICESETTINGS");
			// Stored under the enum member's name, the form the page saves it in; the page must
			// then select its first entry, index 0.
			priceSettings.SetValue("INTERNATIONAL", "REGISTERED_FOR_VAT_VERIFICATION_LEVEL", EnumTaxPayerVerificationLevel.CanBeForwardedUnverified.ToString());
			priceSettings.Save();

			List<string> modals;
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, PriceRulesItem, out modals);

			Assert.Equal(0, DesignerWindow.Find<ComboBox>(page, "cbVATRegistrationVerificationLevel").SelectedIndex);
			designer.Close(SettingsDesigner.SettingsId);
		}

		[Fact]
		public void AReservationRuleEditedAndConfirmedKeepsItsMinimumActionDiscount()
		{
			// a rule for products in an action with a discount of at least 15 %
			TempProductReservationsSettings settings = designer.Infrastructure.BusinessCore.TempProductReservationsSettings;
			TempProductReservationsSetting setting = new TempProductReservationsSetting();
			setting.ForProducts.Add(new ActionDiscountProductCondition(15, false, null));
			settings.Add(setting);
			try
			{
				List<string> modals;
				UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, ReservationsItem, out modals);
				DataGridView grid = DesignerWindow.Find<DataGridView>(page, "dgProductReservations");
				// The grid row is found by its Tag holding this very rule object.
				int row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == setting).Index;

				// the rule's edit button (column 4) opens its window, confirmed with OK unchanged
				DesignerWindow.WithModals(() => typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(grid, new object[] { new DataGridViewCellEventArgs(4, row) }), form => DesignerWindow.Click(form, "btnOk"));

				// After OK the rule still holds exactly one condition of this type, with the
				// minimum discount still 15.
				ActionDiscountProductCondition condition = Assert.IsType<ActionDiscountProductCondition>(Assert.Single(setting.ForProducts));
				Assert.Equal((double?)15, condition.MinDiscount);
				designer.Close(SettingsDesigner.SettingsId);
			}
			finally
			{
				settings.Remove(setting);
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsThePagesAreReadOnly()
		{
			// The agenda is closed first so that its pages are created anew under the changed
			// rights.
			designer.Close(SettingsDesigner.SettingsId);
			// LoginWithRights returns the action that restores the earlier login, run in finally
			// whatever the outcome.
			Action back = designer.LoginWithRights("MANAGER.SETTING");
			try
			{
				List<string> modals;
				UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.SettingsId, SeoItem, out modals);
				// ReadOnly is read through ISettingsInterface found by name, since the interface
				// is not referenced here.
				Assert.True((bool)page.GetType().GetInterface("ISettingsInterface").GetProperty("ReadOnly").GetValue(page));
				// A change on a read-only page must still leave the save button disabled.
				DesignerWindow.Find<CheckBox>(page, "cbLowercaseAll").Checked ^= true;
				ToolStripItem save = SettingsDesigner.Descendants(designer.Manager.GetModuleInfo(SettingsDesigner.SettingsId).ModuleInstance.ClientInstance)
					.OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).First(i => i.Name == "btnSaveChanges");
				Assert.False(save.Enabled);
				designer.Close(SettingsDesigner.SettingsId);
			}
			finally
			{
				back();
			}
		}
	}
}
