/*
 * Tests backup and restore on the shop database of the shared Designer fixture. The backup task is
 * loaded by name from the module assembly and run into a fresh folder. The test checks the info
 * sector at the end of the .bak, changes the DB minor version and restores the backup to get the
 * old value back. A file that is no backup must fail with message 3856 and leave the database
 * alone. The menu item opens the wizard, which a timer drives through a backup. DbMinorVersion is
 * the marker compared before and after.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.Tests
{
	/// <summary>
	/// The BackupRestore module (040) in the Designer (ModuleManager loads it from Modules/), its backup task as the
	/// scheduler's task loader hands it over (TaskModule.getTaskExecutor on the module's assembly), and the restore of
	/// SqlBackupRestoreHelper, on the shop database of the SQL Server stand-in.
	/// </summary>
	[Collection("Designer")]
	public class BackupRestoreTests
	{
		/// <summary>
		/// Identifies the module in the manager's module and menu lists.
		/// </summary>
		private static readonly Guid BackupRestoreId = new Guid("{8571DF18-0375-4b3f-A9AF-BBA4BD4A63EE}");
		private readonly DesignerFixture designer;

		public BackupRestoreTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		private int DbMinorVersion()
		{
			// Reads the DB row of APP_Version; a restore shows up as this number returning to its
			// backed-up value.
			return Convert.ToInt32(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT intMinorVersion FROM APP_Version WHERE strKey = 'DB'"));
		}

		[Fact]
		public void BackupTaskWritesABackupThatTheRestoreBringsBack()
		{
			string dir = Path.Combine(Path.GetTempPath(), "BackupTaskTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The assembly instance is set by hand, so getTaskExecutor finds BackupTask in the
			// already loaded module assembly.
			TaskModule module = new TaskModule("Quaretix.InShop.Designer.Modules.BackupRestore", new string[] { "BackupTask" });
			module.AssemblyInstance = typeof(SqlBackupRestoreHelper).Assembly;
			ITask task = module.getTaskExecutor("BackupTask");
			TaskInfrastructure infrastructure = new TaskInfrastructure(designer.Infrastructure);
			// The warehouse is set before Init hands the infrastructure to the task.
			infrastructure.WarehouseId = designer.Infrastructure.WarehouseIndex;
			task.Init(infrastructure);
			TaskBase taskBase = new TaskBase(designer.Infrastructure.BusinessCore);
			taskBase.TaskIdent = "BackupTask";
			// Str1 carries the target folder for the backup file.
			taskBase.Str1 = dir;
			int before = DbMinorVersion();

			Assert.Equal(TaskRunResultEnum.SUCCESS, task.Run("BackupTask", taskBase, 0, null));
			// The folder is new, so exactly one .bak must be in it, and the task's Message reports
			// its path.
			string file = Directory.GetFiles(dir, "*.bak").Single();
			Assert.Equal(file, task.Message);
			// the info sector appended to the backup ends with the identifier
			byte[] content = File.ReadAllBytes(file);
			// After dropping the identifier and the eight bytes before it, the remaining bytes
			// read as UTF-8 with trailing whitespace trimmed end with the settings XML.
			Assert.EndsWith("</settings>", Encoding.UTF8.GetString(content, 0, content.Length - Wizard.BACKUP_FILE_IDENTIFIER.Length - 8).TrimEnd());
			Assert.Equal(Wizard.BACKUP_FILE_IDENTIFIER, Encoding.ASCII.GetString(content, content.Length - Wizard.BACKUP_FILE_IDENTIFIER.Length, Wizard.BACKUP_FILE_IDENTIFIER.Length));

			// Raising the marker by 7 after the backup makes the restore visible: before + 7 goes
			// back to before.
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "UPDATE APP_Version SET intMinorVersion = intMinorVersion + 7 WHERE strKey = 'DB'");
			Assert.Equal(before + 7, DbMinorVersion());
			List<string> log = new List<string>();
			// The failure callback collects message and exception, and the joined log becomes the
			// assertion message if the restore fails.
			SqlBackupRestoreHelper helper = new SqlBackupRestoreHelper(designer.Infrastructure, new SqlBackupRestoreQuietMode(true, (message, exception) => log.Add(message + exception)));
			Assert.True(helper.RestoreDatabase(file), string.Join("\n", log));
			Assert.Equal(before, DbMinorVersion());
			Directory.Delete(dir, true);
		}

		[Fact]
		public void RestoreOfAFileThatIsNoBackupFailsWithTheMalformedMediaMessage()
		{
			// GetTempFileName creates an empty file, which is then filled with text that is no
			// backup.
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "no backup");
			int before = DbMinorVersion();
			List<string> messages = new List<string>();
			SqlBackupRestoreHelper helper = new SqlBackupRestoreHelper(designer.Infrastructure, new SqlBackupRestoreQuietMode(true, (message, exception) => messages.Add(message)));

			Assert.False(helper.RestoreDatabase(file));
			// The expected message is looked up by number, so it matches whatever language is
			// selected.
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(3856), messages);
			Assert.Equal(before, DbMinorVersion());
			File.Delete(file);
		}

		[Fact]
		public void ModuleLoadsWithItsMenuItemWhoseWizardMakesABackup()
		{
			Assert.True(designer.Manager.ModuleExists(BackupRestoreId));
			// Single requires exactly one menu item 30001 of this module.
			MenuItemInfo item = designer.Manager.MenuItems.Items.Single(m => m.ModuleID == BackupRestoreId && m.MenuItemID == 30001);
			Assert.True(item.ToolStripItem.Enabled);
			string file = Path.Combine(Path.GetTempPath(), "BackupWizardTest_" + Guid.NewGuid().ToString("N") + ".bak");

			// a timer drives the modal wizard: file name, Start, then Close once the backup has finished
			Form shown = null;
			bool restoreOffered = false, started = false;
			string result = null;
			Timer timer = new Timer { Interval = 50 };
			DateTime deadline = DateTime.Now.AddSeconds(60);
			timer.Tick += (sender, e) =>
			{
				// The first visible modal form is kept once found, so later ticks keep working on
				// the same wizard.
				shown = shown ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				// Keep polling until the wizard appears or 60 seconds pass.
				if (shown == null && DateTime.Now < deadline) return;
				// First tick with the wizard: note whether restore is offered, type the file name
				// and press Start once.
				if (shown != null && !started)
				{
					restoreOffered = shown.Controls["rbRestore"].Visible;
					shown.Controls["txtFile"].Text = file;
					((Button)shown.Controls["btnStart"]).PerformClick();
					started = true;
					return;
				}
				// btnStart stays disabled while the backup runs, so the timer waits until it is
				// enabled again or time is up.
				if (shown != null && !shown.Controls["btnStart"].Enabled && DateTime.Now < deadline) return;
				timer.Dispose();
				if (shown == null) return;
				result = shown.Controls["lblResult"].Text;
				// Closing the wizard ends its modal loop, so InvokeModuleMethod returns and the
				// assertions run.
				shown.Close();
			};
			timer.Start();
			designer.Manager.InvokeModuleMethod(BackupRestoreId, "OnMenuItemClick", item);

			// an administrator with the right to change settings gets backup and restore
			Assert.IsType<Wizard>(shown);
			Assert.True(restoreOffered);
			// The result label must show string 1870, the text of a finished backup.
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString(1870), result);
			byte[] content = File.ReadAllBytes(file);
			Assert.Equal(Wizard.BACKUP_FILE_IDENTIFIER, Encoding.ASCII.GetString(content, content.Length - Wizard.BACKUP_FILE_IDENTIFIER.Length, Wizard.BACKUP_FILE_IDENTIFIER.Length));
			File.Delete(file);
		}
	}
}
