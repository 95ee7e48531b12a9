/*
 * Tests the surcharges view opened through designer.Open, whose single BaseCodebook lists the
 * surcharges of one group. A new surcharge is entered in the MasterEditForm that AddItem opens,
 * then read back through BusinessCore.GetDiscounts with the Paid discount type. Refusals are read
 * from the message box that AnswerNextDialog closes with a timer. The group settings dialog opens
 * from a tool strip item found by its localized text and is filled in by another timer; its
 * results are checked in the EXTRAPAY settings section and in the layout's user text.
 * DefaultProfile runs first, because the group's label is stored per profile and language.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// Surcharges (031) opened from their agenda tree item: the codebook of one surcharge group, its editor in the
	/// master edit form and the group's settings dialog.
	/// </summary>
	[Collection("Marketing")]
	public class ExtraPayTests
	{
		private static readonly Guid ExtraPayId = new Guid("{A1BD0C09-FC05-41b7-A0C1-0EC7B3316058}");
		private readonly MarketingDesigner designer;

		public ExtraPayTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		private static BaseCodebook Codebook(Control view)
		{
			// Single fails if the view holds no codebook or more than one.
			return MarketingDesigner.Descendants(view).OfType<BaseCodebook>().Single();
		}

		private static Form OpenForm<T>() where T : Form
		{
			// DoEvents lets the form opened by the preceding call become visible. OpenForms keeps
			// the order in which forms were opened, so Last picks the newest visible form of that
			// type.
			Application.DoEvents();
			return Application.OpenForms.OfType<T>().Last(f => f.Visible);
		}

		/// <summary>
		/// Answers the next message box (StandardHTMLDialog) with its first button and returns its texts.
		/// </summary>
		private static Func<string> AnswerNextDialog()
		{
			// Set by the tick, and stays null until a modal dialog has been found.
			string texts = null;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// Any visible modal form counts, so the timer has to be armed just before the
				// click that raises the message box.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				if (dialog == null) return;
				// One answer per call: the timer is disposed at the first dialog it finds.
				timer.Dispose();
				// Joins the Text of every control in the dialog with newlines, so callers can
				// search the whole message with Contains.
				texts = string.Join("\n", MarketingDesigner.Descendants(dialog).Select(c => c.Text));
				dialog.Close();
			};
			timer.Start();
			// The returned function disposes the timer even if no dialog came, and in that case
			// returns null.
			return () => { timer.Dispose(); return texts; };
		}

		/// <summary>
		/// The shop's default profile in the Designer's language, as the setup gives a new shop one (Database/StartData/StartData.sql):
		/// the group's label is kept per profile and language.
		/// </summary>
		private void DefaultProfile()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			// ExecuteScalar yields an int only when a default profile exists, since MIN over no
			// rows gives a database null. The profile and its language are therefore created once,
			// and later calls return early.
			if (core.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, "SELECT MIN(intIDProfile) FROM LAY_Profile WHERE bitIsDefault = 1") is int)
				return;
			Quaretix.InShop.LayoutModule.Profile profile = new Quaretix.InShop.LayoutModule.Profile(core);
			profile.Name = "Výchozí profil";
			profile.IsDefault = true;
			profile.TextID = "DEFAULT";
			profile.Save();
			Quaretix.InShop.LayoutModule.ProfileLanguage language = new Quaretix.InShop.LayoutModule.ProfileLanguage(core);
			language.IDProfile = profile.IDProfile;
			// The Designer's default language, because the group's label is kept per language.
			language.Language = designer.Infrastructure.DefaultLanguage;
			language.IsDefault = true;
			language.Save();
		}

		[Fact]
		public void SurchargeOfTheChosenGroupIsAddedInItsEditorAndTheGroupSettingsSaved()
		{
			DefaultProfile();
			UserControl view = designer.Open(ExtraPayId);
			try
			{
				BaseCodebook codebook = Codebook(view);
				// The group must start empty here, so this test relies on no surcharge having been
				// saved before it.
				Assert.Equal(0, codebook.DataGrid.RowCount);
				codebook.AddItem();
				Form form = OpenForm<MasterEditForm>();
				MarketingDesigner.Find<AVLabeledEdit>(form, "leDescription").Text = "Recyklační poplatek";
				MarketingDesigner.Find<RadioButton>(form, "rbProcent").Checked = true;
				MarketingDesigner.Find<LabeledCurrencyEdit>(form, "ceProcentValue").Value = 5;
				MarketingDesigner.Find<Button>(form, "btnOK").PerformClick();
				Assert.True(form.IsDisposed);

				DiscountCollection discounts = designer.Infrastructure.BusinessCore.GetDiscounts();
				discounts.DiscountType = EnumDiscountType.Paid;
				Discount saved = Assert.Single(discounts.Cast<Discount>());
				// A surcharge is stored as a negative discount: 5 entered as a percentage becomes
				// Value -5 with IsAbsolute false, and the description becomes the text ID.
				Assert.Equal(-5, saved.Value);
				Assert.False(saved.IsAbsolute);
				Assert.Equal("Recyklační poplatek", saved.ISObject.TextID);
				Assert.Equal(1, codebook.DataGrid.RowCount);
				// listed in the fee's columns: its description, its kind and its value (a percentage in both values)
				Assert.Equal(new[] { "Recyklační poplatek", designer.Infrastructure.LanguageManager.GetString(2471), "5 %", "5 %" },
					codebook.DataGrid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue).Trim()));

				// the settings of the group, saved in its subsection of EXTRAPAY
				Timer timer = new Timer { Interval = 50 };
				// The settings dialog is modal, so a timer armed before the opening click fills it
				// in. The tick checks one-per-item, chooses rbOnlyVolumeDiscount, clears
				// chbDefault, sets the label text and confirms with button2.
				timer.Tick += (sender, e) =>
				{
					Form settings = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
					if (settings == null) return;
					timer.Dispose();
					MarketingDesigner.Find<CheckBox>(settings, "chbOnePerItem").Checked = true;
					MarketingDesigner.Find<RadioButton>(settings, "rbOnlyVolumeDiscount").Checked = true;
					MarketingDesigner.Find<CheckBox>(settings, "chbDefault").Checked = false;
					MarketingDesigner.Find<MKHtmlTextBox>(settings, "lTagText").HtmlText = "Recyklace";
					MarketingDesigner.Find<Button>(settings, "button2").PerformClick();
				};
				timer.Start();
				// The tool strip item is found by its localized text rather than by a control
				// name, and the click does not return until the dialog closes.
				MarketingDesigner.FindItem(view, designer.Infrastructure.LanguageManager.GetString(2501)).PerformClick();
				GlobalSettSection section = designer.Infrastructure.BusinessCore.GetGlobalSettSection("EXTRAPAY");
				// The values sit under the Paid subsection: ONEPERITEM is true from the checkbox,
				// and DISCOUNTONEXTRAPAY must be 2 after rbOnlyVolumeDiscount was chosen.
				Assert.True(section.FindValue("Paid", "ONEPERITEM", false));
				Assert.Equal(2, section.FindValue("Paid", "DISCOUNTONEXTRAPAY", 0));
				// and the group's label in the shop, the user text of the layout
				Quaretix.InShop.LayoutModule.UserText label = new Quaretix.InShop.LayoutModule.UserText(designer.Infrastructure.BusinessCore, "settlingextrapay_Label");
				// The text typed into lTagText is saved as the user text settlingextrapay_Label,
				// with UseUserText turned on.
				Assert.True(label.UserLanguageText.UseUserText);
				Assert.Equal("Recyklace", label.UserLanguageText.Text);
			}
			finally
			{
				designer.Close(ExtraPayId);
			}
		}

		[Fact]
		public void SurchargeWithoutAValueOrADescriptionIsNotSaved()
		{
			UserControl view = designer.Open(ExtraPayId);
			try
			{
				BaseCodebook codebook = Codebook(view);
				// Counted first, because earlier tests may already have saved surcharges.
				int before = codebook.DataGrid.RowCount;
				codebook.AddItem();
				Form form = OpenForm<MasterEditForm>();
				MarketingDesigner.Find<RadioButton>(form, "rbProcent").Checked = true;
				MarketingDesigner.Find<AVLabeledEdit>(form, "leDescription").Text = "Bez hodnoty";
				// Armed before the click: with no value, btnOK must show a message box whose texts
				// contain string 2482.
				Func<string> refusal = AnswerNextDialog();
				MarketingDesigner.Find<Button>(form, "btnOK").PerformClick();
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(2482), refusal());

				// Second case: a value but an empty description, which must be refused with string
				// 2483.
				MarketingDesigner.Find<LabeledCurrencyEdit>(form, "ceProcentValue").Value = 3;
				MarketingDesigner.Find<AVLabeledEdit>(form, "leDescription").Text = "";
				refusal = AnswerNextDialog();
				MarketingDesigner.Find<Button>(form, "btnOK").PerformClick();
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(2483), refusal());
				// After both refusals the editor is still open, and closing it with ForceClose
				// must leave the row count unchanged.
				Assert.False(form.IsDisposed);
				((MasterEditForm)form).ForceClose();
				Assert.Equal(before, codebook.DataGrid.RowCount);
			}
			finally
			{
				designer.Close(ExtraPayId);
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsNoSurchargeIsAdded()
		{
			Action logBack = designer.LoginWithRights("MANAGER.SETTING");
			try
			{
				UserControl view = designer.Open(ExtraPayId);
				try
				{
					BaseCodebook codebook = Codebook(view);
					// With this login the codebook is read-only and btnAdd is disabled. AddItem
					// called directly must open no form, which the count of open forms shows.
					Assert.True(codebook.ReadOnly);
					Assert.False(MarketingDesigner.FindItem(view, "btnAdd").Enabled);
					int forms = Application.OpenForms.Count;
					codebook.AddItem();
					Assert.Equal(forms, Application.OpenForms.Count);
				}
				finally
				{
					designer.Close(ExtraPayId);
				}
			}
			finally
			{
				logBack();
			}
		}
	}
}
