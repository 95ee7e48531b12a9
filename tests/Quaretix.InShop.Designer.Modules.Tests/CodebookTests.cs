/*
 * Builds a Designer infrastructure for a chosen login over a shop database from
 * ModuleManagerTests.CreateShop. It puts a LanguagesCodebook into a form with
 * CodebookHelper.InstantiateCodebook and edits a language through the codebook's MasterEditForm.
 * Two logins use the same database in turn. One is granted the settings change right: its rename
 * is saved and shown. The other has no such right: its codebook is read-only and its rename is
 * refused with a red warning.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The languages codebook over the shop database on the SQL Server stand-in, shown as a module shows it
	/// (CodebookHelper.InstantiateCodebook), with accounts whose rights come from AccountRight.
	/// </summary>
	public class CodebookTests
	{
		/// <summary>
		/// The session must exist before LoadConfig, because SQLConfig takes the account id from
		/// it.
		/// </summary>
		private static DesignerInfrastructure LogIn(BusinessCore core, string username)
		{
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerCodebookTest");
			SQLConfig sqlConfig = new SQLConfig(core.DBEngineMod);
			FormPlacementManager placement = new FormPlacementManager { DBEngine = core.DBEngineMod, SQLConfig = sqlConfig };
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, null, core,
				new LanguageManager(), paths, null, placement, sqlConfig, null, null);
			infrastructure.Session = core.Login(username, "S3cret-pass");
			sqlConfig.AccountID = infrastructure.Session.IDAccount;
			sqlConfig.LoadConfig();
			return infrastructure;
		}

		private static string[] names(LanguagesCodebook codebook)
		{
			// Reads the Name cell of every grid row, in row order.
			return Enumerable.Range(0, codebook.DataGrid.RowCount).Select(i => (string)codebook.DataGrid.Rows[i].Cells["Name"].Value).ToArray();
		}

		/// <summary>
		/// Opens the editor of the language through the codebook and renames it there.
		/// </summary>
		private static MasterEditForm rename(LanguagesCodebook codebook, Language language, string name)
		{
			// Fails at once if the language is not in the grid; GetOpenedMasterForm then finds the
			// editor that EditItem opened for that id.
			Assert.True(codebook.SelectItem(language.IDLanguage));
			codebook.EditItem();
			MasterEditForm editor = codebook.GetOpenedMasterForm(language.IDLanguage);
			Assert.NotNull(editor);
			TextBox edtName = (TextBox)editor.Controls.Find("edtName", true).Single();
			// Checks that the editor loaded the current name before overwriting it.
			Assert.Equal(language.Name, edtName.Text);
			edtName.Text = name;
			editor.Save();
			return editor;
		}

		[Fact]
		public void LanguagesCodebookListsEditsAndSavesLanguagesOnlyWithTheSettingsRight()
		{
			BusinessCore core = ModuleManagerTests.CreateShop();
			Language cs = new Language(core);
			cs.Name = "Čeština";
			cs.Code = "CS";
			cs.IsDefault = true;
			cs.Save();
			Language en = new Language(core);
			en.Name = "English";
			en.Code = "EN";
			en.Save();
			Account editor = ModuleManagerTests.NewAccount(core, "editor", EnumRole.Customer, null);
			// Only editor is granted the change right; viewer is created with no grant.
			ModuleManagerTests.Grant(core, "intIDAccount", editor.IDAccount, "MANAGER.SETTING.CHANGE");
			ModuleManagerTests.NewAccount(core, "viewer", EnumRole.Customer, null);

			using (Form form = new Form())
			{
				LanguagesCodebook codebook = new LanguagesCodebook();
				CodebookHelper.InstantiateCodebook(form, true, codebook, LogIn(core, "editor"), null);
				form.Show();
				Assert.False(codebook.ReadOnly);
				Assert.Equal(new[] { "Čeština", "English" }, names(codebook));

				MasterEditForm edit = rename(codebook, en, "Angličtina");
				// A new Language object reads the stored name, apart from the grid.
				Assert.Equal("Angličtina", new Language(core, en.IDLanguage).Name);
				// the codebook was refreshed after the save and still shows the edited row selected
				Assert.Equal(new[] { "Čeština", "Angličtina" }, names(codebook));
				Assert.Equal(en.IDLanguage, ((Language)codebook.GetSelectedObject()).IDLanguage);
				edit.ForceClose();
			}

			using (Form form = new Form())
			{
				LanguagesCodebook codebook = new LanguagesCodebook();
				CodebookHelper.InstantiateCodebook(form, true, codebook, LogIn(core, "viewer"), null);
				form.Show();
				Assert.True(codebook.ReadOnly);
				Assert.Equal(new[] { "Čeština", "Angličtina" }, names(codebook));

				// The local object is brought in line with the stored name, because rename checks
				// that the editor shows language.Name.
				en.Name = "Angličtina";
				MasterEditForm edit = rename(codebook, en, "Anglický jazyk");
				Assert.Equal("Angličtina", new Language(core, en.IDLanguage).Name);
				// The refused save leaves a red warning as the selected panel item, and the stored
				// name and the grid stay unchanged.
				Assert.Equal(WarningPanelStyle.Red, edit.WarningPanel.SelectedItem.Style);
				Assert.Equal(new[] { "Čeština", "Angličtina" }, names(codebook));
				edit.ForceClose();
			}
		}
	}
}
