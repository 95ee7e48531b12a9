/*
 * Drives the shop texts agenda through its Windows Forms controls on the shared Modules fixture,
 * then checks what the business layer stored. Most tests first create their own group and merchant
 * text through the layout module (NewText), open the agenda from its tree item, act on named
 * controls, and close the agenda in a finally block so later tests in the collection do not find
 * it still open. Saved is called only after closing, so the assertions see persisted state rather
 * than the form's. Tests that change the AddTexts restriction or the Designer paths restore them
 * in the same finally block, because every test shares the fixture.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The shop texts (098) from their agenda item: the merchant's own wording of a user text for the active profile and
	/// language is saved; a text without its name is refused; without the right to change settings nothing is saved.
	/// </summary>
	[Collection("Modules")]
	public class ShopTextsTests
	{
		/// <summary>
		/// Tree item handed to ShowFromTree by every test to open the agenda.
		/// </summary>
		private const int UserTextsTreeItem = 600100300;
		/// <summary>
		/// Injected by xUnit from the "Modules" collection, so all test classes in that collection
		/// share one Designer and one database.
		/// </summary>
		private readonly ModulesFixture designer;

		public ShopTextsTests(ModulesFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Builds a new LayoutModule on each call from the fixture's engine, log, cache and
		/// business core.
		/// </summary>
		private LayoutModule.LayoutModule Layout()
		{
			return new LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, designer.Infrastructure.LogObject,
				designer.Infrastructure.CacheManager, designer.Infrastructure.BusinessCore);
		}

		/// <summary>A merchant text "identifier" in its own group, with its Czech default text in the active profile.</summary>
		private void NewText(string group, string identifier)
		{
			// Each call gets a new text group, so the group name passed in must be unique; the
			// tests use a different one each.
			LayoutModule.LayoutModule layout = Layout();
			TextGroup textGroup = layout.CreateTextGroup();
			textGroup.Name = group;
			// The group's name and its TextID are both set to the same string; SelectText looks
			// the group node up by this string.
			textGroup.ISObject.TextID = group;
			UserText text = layout.CreateUserText();
			text.UserTextIdentifier = identifier;
			// SelectText finds the text node by this exact "Text " prefix, for example "Text
			// Shop_Welcome".
			text.TextID = "Text " + identifier;
			text.Category = (int)UserText.TextCategory.MerchantLabel;
			// Czech default wording: the first test expects it in tbOriginalText and the export
			// test expects it in the exported file.
			text.AddLanguageText(designer.Czech, "Welcome to the shop");
			textGroup.Add(text);
			// Save is called after Add, so the group is saved with the text already in it.
			textGroup.Save();
		}

		private static TreeNode SelectText(UserControl control, string group, string identifier)
		{
			TreeView tree = ModulesFixture.Find<TreeView>(control, "tvTexts");
			// Single throws if the group or the text is missing or appears twice, which makes the
			// test fail at selection rather than later.
			TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == group).Nodes.Cast<TreeNode>().Single(n => n.Text == "Text " + identifier);
			// The assertions that follow read the editor controls right after this, so selecting
			// the node is what loads the text into them.
			tree.SelectedNode = node;
			return node;
		}

		private UserLanguageText Saved(string identifier)
		{
			// Builds a new UserText from the identifier, so the Czech wording comes from storage
			// and not from any open form.
			return new UserText(designer.Infrastructure.BusinessCore, identifier).GetUserLanguageText(designer.Czech.IDLanguage);
		}

		[Fact]
		public void TheMerchantsOwnTextIsSavedForTheProfileAndLanguage()
		{
			NewText("Uvítání", "Shop_Welcome");
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			try
			{
				SelectText(control, "Uvítání", "Shop_Welcome");
				Assert.Equal("Welcome to the shop", ModulesFixture.Find<MKHtmlTextBox>(control, "tbOriginalText").HtmlText);
				ModulesFixture.Find<CheckBox>(control, "cbUseText").Checked = true;
				// The CRLF in this entry is expected back as "<br />": "Hello\r\nand welcome" is
				// stored as "Hello<br />and welcome".
				ModulesFixture.Find<MKHtmlTextBox>(control, "tbText").Text = "Hello\r\nand welcome";
				ModulesFixture.Find<Button>(control, "btnUpdateText").PerformClick();
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
			}
			// Read only after the agenda is closed.
			UserLanguageText saved = Saved("Shop_Welcome");
			Assert.True(saved.UseUserText);
			Assert.Equal("Hello<br />and welcome", saved.Text);
		}

		/// <summary>
		/// A group the shop's database ships (the polls' texts, without a wording of the profile and language yet) lists
		/// its texts.
		/// </summary>
		[Fact]
		public void TheTextsOfAShippedGroupAreListed()
		{
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			try
			{
				TreeView tree = ModulesFixture.Find<TreeView>(control, "tvTexts");
				TreeNode group = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Enquiry_Texts");
				// Only the node text is checked; no wording for the profile and language is
				// created first.
				Assert.Contains(group.Nodes.Cast<TreeNode>(), n => n.Text == "Thanks for a vote");
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
			}
		}

		/// <summary>
		/// Answers the file dialog with the file, leaves the exchange window to close itself and closes its result.
		/// </summary>
		private static Action<Form> FileAnswer(string file)
		{
			// WithModals calls this handler for each modal form raised while the action runs.
			return form =>
			{
				if (form.GetType().Name == "DialogForm")
				{
					// The first ComboBox with the DropDown style is the dialog's editable
					// file-name box.
					form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					// Single requires exactly one button labelled "Save" or "Open", which covers
					// both export and import dialogs.
					form.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
				}
				else if (form.GetType().Name != "ExchangeForm")
					form.Close();
			};
		}

		[Fact]
		public void ExportedTextsAreTakenBackByTheXmlImport()
		{
			NewText("Export", "Shop_Export");
			// A GUID in "N" format (32 hex digits, no hyphens) gives each run its own temporary
			// folder.
			string data = Path.Combine(Path.GetTempPath(), "ShopTextsExport_" + Guid.NewGuid().ToString("N"));
			// Both paths are saved here because ConfigureExchange changes them; the finally block
			// restores them.
			string localUser = designer.Infrastructure.DesignerPaths.LocalUser, config = designer.Infrastructure.DesignerPaths.Config;
			Stubs.ShopWebServices.ShopStandIn.ConfigureExchange(designer, data);
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			string file = Path.Combine(data, "texts.xml");
			List<string> told;
			try
			{
				SelectText(control, "Export", "Shop_Export");
				// the texts' export button: the Exchange module (by the GUID the module calls) writes them into the file
				ToolStripItem export = ModulesFixture.Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "btnExportData");
				// The file dialog gets its path from FileAnswer; the exported file is read only
				// after WithModals returns.
				DesignerWindow.WithModals(export.PerformClick, FileAnswer(file));
				string exported = File.ReadAllText(file);
				Assert.Contains("Welcome to the shop", exported);

				// the text changed in the file comes back through the XML import
				File.WriteAllText(file, exported.Replace("Text=\"\"", "Text=\"Imported welcome\"").Replace("UseUserText=\"0\"", "UseUserText=\"1\"")
					.Replace("UseUserText=\"False\"", "UseUserText=\"True\""));
				// Cast to a drop-down button because the XML and CSV imports are its drop-down
				// items.
				ToolStripDropDownButton import = (ToolStripDropDownButton)ModulesFixture.Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "btnImportData");
				told = DesignerWindow.WithModals(import.DropDownItems["btnImportXmlData"].PerformClick, FileAnswer(file));
				// the agenda shows the imported text right after the import
				SelectText(control, "Export", "Shop_Export");
				// The text is selected again before this check so that the editor shows the
				// imported wording.
				Assert.Equal("Imported welcome", ModulesFixture.Find<MKHtmlTextBox>(control, "tbText").HtmlText);
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
				designer.Infrastructure.DesignerPaths.LocalUser = localUser;
				designer.Infrastructure.DesignerPaths.Config = config;
			}
			UserLanguageText saved = Saved("Shop_Export");
			// Assert.True with a message, rather than Assert.Equal, so a failure prints what the
			// import dialogs said.
			Assert.True("Imported welcome" == saved.Text, string.Join("\n", told));
			Assert.True(saved.UseUserText);
		}

		[Fact]
		public void TextsOfACsvFileAreImported()
		{
			NewText("Import", "Shop_CsvImport");
			// The CSV row refers to the text by its numeric IDUserText, which exists only after
			// NewText has saved it.
			int idUserText = new UserText(designer.Infrastructure.BusinessCore, "Shop_CsvImport").IDUserText;
			string data = Path.Combine(Path.GetTempPath(), "ShopTextsCsv_" + Guid.NewGuid().ToString("N"));
			string localUser = designer.Infrastructure.DesignerPaths.LocalUser, config = designer.Infrastructure.DesignerPaths.Config;
			Stubs.ShopWebServices.ShopStandIn.ConfigureExchange(designer, data);
			string file = Path.Combine(data, "texts.csv");
			// One header and one semicolon-separated row, for example "<id>;<profile id>;<language
			// id>;Vítejte v obchodě;1", with UseUserText set to 1.
			File.WriteAllText(file, "IDUserText;IDProfile;IDLanguage;Text;UseUserText\r\n" + idUserText + ";" + designer.Profile.IDProfile + ";"
				+ designer.Czech.IDLanguage + ";Vítejte v obchodě;1\r\n");
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			List<string> told;
			try
			{
				ToolStripDropDownButton import = (ToolStripDropDownButton)ModulesFixture.Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "btnImportData");
				// No text is selected before the import; the row itself names the text, profile
				// and language.
				told = DesignerWindow.WithModals(import.DropDownItems["btnImportCSVData"].PerformClick, FileAnswer(file));
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
				designer.Infrastructure.DesignerPaths.LocalUser = localUser;
				designer.Infrastructure.DesignerPaths.Config = config;
			}
			UserLanguageText saved = Saved("Shop_CsvImport");
			Assert.True("Vítejte v obchodě" == saved.Text, string.Join("\n", told));
			Assert.True(saved.UseUserText);
		}

		[Fact]
		public void ATextWithoutItsNameIsNotSaved()
		{
			NewText("Košík", "Shop_Cart");
			// the name of a text can be edited where the Designer may add and remove texts
			designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "1");
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			try
			{
				SelectText(control, "Košík", "Shop_Cart");
				AVLabeledEdit name = ModulesFixture.Find<AVLabeledEdit>(control, "leTextID");
				// Clearing the name and then moving focus to the check box makes the name edit
				// lose focus before the update is clicked.
				name.Text = "";
				name.Focus();
				ModulesFixture.Find<CheckBox>(control, "cbUseText").Focus();
				ModulesFixture.Find<CheckBox>(control, "cbUseText").Checked = true;
				// ModalTexts returns the texts of the dialogs raised by the click, so the refusal
				// message can be checked.
				string dialog = ModulesFixture.ModalTexts(ModulesFixture.Find<Button>(control, "btnUpdateText").PerformClick);
				// The expected message is the localized string with ID 1511.
				Assert.Contains(designer.Infrastructure.LanguageManager.GetString(1511), dialog);
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
				// Restored to "0" so other tests run with the restriction as it was.
				designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "0");
			}
			// UseUserText is still false even though cbUseText was checked, so the refused update
			// stored nothing.
			Assert.False(Saved("Shop_Cart").UseUserText);
		}

		[Fact]
		public void TextsCannotBeRemovedWhileTheirGroupIsSelected()
		{
			NewText("Doprava", "Shop_Delivery");
			designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "1");
			UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
			try
			{
				TreeNode text = SelectText(control, "Doprava", "Shop_Delivery");
				ToolStripItem remove = ModulesFixture.Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "tsRemoveText");
				// With a text node selected, removal is allowed.
				Assert.True(remove.Enabled);
				// Selecting the text's parent group node must disable the same button.
				ModulesFixture.Find<TreeView>(control, "tvTexts").SelectedNode = text.Parent;
				Assert.False(remove.Enabled);
			}
			finally
			{
				designer.Close("LayoutModuleConfigTexts");
				designer.Infrastructure.ConfigManager.WriteValue("Restrictions", "AddTexts", "0");
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsTheTextsAreReadOnly()
		{
			NewText("Patička", "Shop_Footer");
			// Everything from opening to closing the agenda runs as an operator without rights.
			designer.AsOperatorWithoutRights(() =>
			{
				UserControl control = designer.ShowFromTree("LayoutModuleConfigTexts", UserTextsTreeItem);
				try
				{
					SelectText(control, "Patička", "Shop_Footer");
					ModulesFixture.Find<CheckBox>(control, "cbUseText").Checked = true;
					ModulesFixture.Find<Button>(control, "btnUpdateText").PerformClick();
				}
				finally
				{
					designer.Close("LayoutModuleConfigTexts");
				}
			});
			// The check box and the click went through, but no wording was stored.
			Assert.False(Saved("Shop_Footer").UseUserText);
		}
	}
}
