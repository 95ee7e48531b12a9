using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer after login (MarketingDesigner) with the shop's default profile in Czech as the active profile and
	/// the personal data key (UpgradeDB/installdbkeys.sql, its password the shop's), as the setup gives a new shop them,
	/// and the folder of the Designer's config (DesignerPaths.Config). Start runs ModuleManager.CreatePermanentModules
	/// as frmMain.CreateUI does, before the main window is shown.
	/// </summary>
	public class WizardDesigner : MarketingDesigner
	{
		public static readonly Guid WizardModuleId = new Guid("{E803EFC0-CD0B-11DE-8A39-0800200C9A66}");
		public const string FirstRunSection = "Modules.WizardModule.FirstRunWizard";
		public readonly string DontShowAgainKey = string.Format("DontShowFirstRunWizardAgain.{0}.{1}", Environment.MachineName, Environment.UserName);
		public readonly Profile Profile;
		public readonly string PersonalDataKeyPassword = "Klic-" + Guid.NewGuid().ToString("N");

		public WizardDesigner()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Profile = new Profile(core);
			Profile.Name = "Výchozí profil";
			Profile.IsDefault = true;
			Profile.TextID = "DEFAULT";
			Profile.Save();
			ProfileLanguage language = new ProfileLanguage(core);
			language.IDProfile = Profile.IDProfile;
			language.Language = Infrastructure.DefaultLanguage;
			language.IsDefault = true;
			language.Save();
			core.ActiveProfile = Profile;

			// as the setup wizard's WizardPage7.CreateEncryptionKeys
			SqlConnectionStringBuilder server = new SqlConnectionStringBuilder(Infrastructure.DbEngine.ConnectionString);
			CommandExecutor keys = new CommandExecutor();
			keys.LoadCommandsFromFile(Path.Combine(Path.GetDirectoryName(Bin), "UpgradeDB", "installdbkeys.sql"));
			keys.ReplaceTable["<DBNAME>"] = server.InitialCatalog;
			keys.ReplaceTable["<PERSONALDATAKEYPASSWORD>"] = PersonalDataKeyPassword;
			server.Remove("Initial Catalog");
			keys.ConnectionString = server.ConnectionString;
			keys.ExecuteCommands();
			core.PersonalDataKeyPassword = PersonalDataKeyPassword;

			Infrastructure.DesignerPaths.Config = Path.Combine(Path.GetTempPath(), "WizardModuleTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(Infrastructure.DesignerPaths.Config, "Config"));
		}

		/// <summary>
		/// The Designer's start as frmMain.CreateUI makes it (CreatePermanentModules with the main window not shown yet),
		/// the wizard module not running and no agenda shown before; each modal window opened meanwhile is handed once to answer. Returns the
		/// captions and texts of the windows seen.
		/// </summary>
		public List<string> Start(Action<Form> answer)
		{
			// no agenda shown yet, as after the Designer's start
			Close(WizardModuleId);
			MainForm.Hide();
			try
			{
				return DesignerWindow.WithModals(() => Manager.CreatePermanentModules(), answer);
			}
			finally
			{
				MainForm.Show();
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != MainForm).ToList())
					form.Dispose();
			}
		}

		/// <summary>
		/// The module's answer to the Designer's start (a new instance of the module, as at a new start).
		/// </summary>
		public bool FirstRunWizardNeeded()
		{
			Manager.DisposeModuleInstance(WizardModuleId);
			return (bool)Manager.InvokeModuleMethod(WizardModuleId, "ShowFirstRunWizardNeeded");
		}

		/// <summary>
		/// The page the wizard shows (DefaultWizard.CurrentPage; the module's types are known only inside its DLL).
		/// </summary>
		public static UserControl CurrentPage(Form wizard)
		{
			return (UserControl)wizard.GetType().GetProperty("CurrentPage").GetValue(wizard);
		}

		/// <summary>
		/// Next (Finish on the last page) as the user clicks it.
		/// </summary>
		public static void Next(Form wizard)
		{
			DesignerWindow.Click(wizard, "btnNext");
			Application.DoEvents();
		}
	}

	[CollectionDefinition("Wizard")]
	public class WizardCollection : ICollectionFixture<WizardDesigner>
	{
	}
}
