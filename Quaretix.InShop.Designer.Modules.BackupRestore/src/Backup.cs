/*
 * Backs up and restores the shop's SQL Server database together with its numbered file-store
 * databases, and offers this both as a Designer menu module and as a scheduler task provider.
 * BackupRestore registers the backup menu item and describes the "BackupTask" task to the
 * scheduler. MethodInvoker handles the menu click: it requires a Windows administrator process,
 * offers an elevated restart otherwise, and opens the Wizard in backup-only or backup-and-restore
 * mode. InstanceInfo holds the infrastructure shared statically by all of these and caches two
 * configuration switches. SqlBackupRestoreHelper does the database work over the infrastructure's
 * SqlConnection and reports errors either by dialogs or, in quiet mode, through a Logging
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.LanguageManager;
using Quaretix.InShop.Designer.Modules.BackupRestore;
using Quaretix.InShop.Designer.Modules.Scheduler;

using Quaretix.InShop.Designer.Codebooks;

using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;



namespace Quaretix.InShop.Designer.Modules.BackupRestore
{

    /// <summary>
    /// A singleton launch module with no client control, so CreatingInstance, Show and
    /// DisposingInstance only return true. As an ITaskModule, Init must run before getTasks or
    /// getTaskDescription, because getText dereferences _tInfrastructure without checking it.
    /// </summary>
    public class BackupRestore : IDesignerModule, Quaretix.InShop.Modules.Scheduler.ITaskModule
    {
		/// <summary>
		/// Template list of tasks. getTasks copies only TaskIdent and EditControlType from these
		/// entries and fills in the label and description afresh on each call.
		/// </summary>
		private Quaretix.InShop.Modules.Scheduler.TaskInfo[] _myTasks = new Quaretix.InShop.Modules.Scheduler.TaskInfo[] { new Quaretix.InShop.Modules.Scheduler.TaskInfo("BackupTask", typeof(Quaretix.InShop.Designer.Modules.BackupRestore.Tasks.BackupTaskEdit)) };				  

        public Guid ModuleUniqueID
        {
            get
            {
                // Fixed identity of the module; CreateMenuItems passes it as the owner of the menu
                // item.
                return new Guid("{8571DF18-0375-4b3f-A9AF-BBA4BD4A63EE}");
            }

        }

        public string ModuleName
        {
            get
            {
                // The runtime class name, so "BackupRestore" unless the class is subclassed.
                return this.GetType().Name;
            }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.Singleton;
            }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get
            {
                return DesignerModuleLayoutType.LaunchModule;
            }
        }

        public System.Windows.Forms.UserControl ClientInstance
        {
            get
            {
                return null;
            }
        }

        public bool CanDispose
        {
            get
            { return true; }
        }

        /// <summary>
        /// Stores into static InstanceInfo fields that MethodInvoker and the helper's restore
        /// dialogs read. It must run before CreateMenuItems, which reads
        /// InstanceInfo.Infrastructure.LanguageManager.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }


        public void CreateMenuItems(Menu.MenuItems menuItems)
        {
            // The item is enabled when either backup or restore is allowed. This first read also
            // caches both switches for the rest of the process.
            bool backupEnabled = InstanceInfo.CreateBackupEnabled || InstanceInfo.RestoreBackupEnabled;

            // The caption is the language manager's string 1823.
            ToolStripMenuItem mnu2 = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1823));
            mnu2.Image = Quaretix.InShop.Designer.Modules.BackupRestore.Properties.Resources.backup;
            mnu2.Enabled = backupEnabled;

            // Item 30001 goes under parent 30000 at order 10 and is shown only in the tree menu.
            // MethodInvoker.OnMenuItemClick reacts only when MenuItemID equals 30001, so the two
            // numbers must stay equal.
            menuItems.Items.Add(new Menu.MenuItemInfo(ModuleUniqueID, 30001, 30000, 10, mnu2) { Visibility = Menu.MenuItemVisibility.TreeMenu });

        }

        public void CreateTreeItems(Menu.TreeItems treeItems)
        {
        }

        public void CreateToolBars(Menu.ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            return true;
        }

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            return true;
        }

        public bool DisposingInstance()
        {
            return true;
		}
		

		/// <summary>
		/// Set by the scheduler through Init. It is separate from InstanceInfo.Infrastructure and
		/// is used only by getText for the task texts.
		/// </summary>
		private Quaretix.InShop.Modules.Scheduler.TaskInfrastructure _tInfrastructure = null;

		/// <summary>
		/// A new MethodInvoker is made for each call, so nothing is kept between calls. Its methods
		/// read the static InstanceInfo.
		/// </summary>
		public object InvokeMethod(string methodName, params object[] parameters)
		{
			MethodInvoker moduleMethodInvoker = new MethodInvoker();

			return moduleMethodInvoker.InvokeMethod(methodName, parameters);
		}

		/// <summary>
		/// Must come before getTasks, getTaskDescription and getText, which all read this
		/// infrastructure.
		/// </summary>
		public void Init(Quaretix.InShop.Modules.Scheduler.TaskInfrastructure infrastructure)
		{
			this._tInfrastructure = infrastructure;
		}

		/// <summary>
		/// Aligns the scheduler's language first. LangCode is selected when no language is chosen
		/// yet, or when it is non-empty and differs from the current one. An empty LangCode leaves
		/// an already selected language as it is.
		/// </summary>
		public List<Quaretix.InShop.Modules.Scheduler.TaskInfo> getTasks(string LangCode)
		{
            if (_tInfrastructure != null && _tInfrastructure.LanguageManager != null)
            {
                if (_tInfrastructure.LanguageManager.SelectedLanguage == null)   //Jeste nebyl nastaven jazyk
                    _tInfrastructure.LanguageManager.SelectLanguage(LangCode);
                else if (!string.IsNullOrEmpty(LangCode) && _tInfrastructure.LanguageManager.SelectedLanguage.LanguageCode != LangCode)   //Pozadavek na nastaveni jineho jazyka 
                    _tInfrastructure.LanguageManager.SelectLanguage(LangCode);
            }
            List<Quaretix.InShop.Modules.Scheduler.TaskInfo> result = new List<Quaretix.InShop.Modules.Scheduler.TaskInfo>();

			foreach(Quaretix.InShop.Modules.Scheduler.TaskInfo myT in _myTasks) {
				Quaretix.InShop.Modules.Scheduler.TaskInfo t = new Quaretix.InShop.Modules.Scheduler.TaskInfo(myT.TaskIdent);
				// getText looks up "BackupRestore.BackupTask.name" in the "ScheduledTasks"
				// section. An empty result falls back to the identifier, so a missing text gives
				// the label "BackupTask".
				t.Label = getText(myT.TaskIdent + ".name");
				if (string.IsNullOrEmpty(t.Label))
					t.Label = myT.TaskIdent;

				t.Description = getText(myT.TaskIdent + ".description");

				t.EditControlType = myT.EditControlType;

				result.Add(t);
			}


			return result;
		}

		/// <summary>
		/// Starts from the task's description text. For a backup task (ident compared in lower
		/// case) whose directory in Str1 does not exist when this is called, it returns the
		/// ".description.ErrDirectory" text instead.
		/// </summary>
		public string getTaskDescription(Quaretix.InShop.Modules.Scheduler.TaskBase task)
		{
			string result = getText(task.TaskIdent + ".description");

			if (task.TaskIdent.ToLower() == "backuptask")
			{ 
				if (!System.IO.Directory.Exists(task.Str1))
				{
					result = getText(task.TaskIdent + ".description.ErrDirectory");
				}
			}

			return result;
		}

		public void ShowTaskRunResult(Quaretix.InShop.Modules.Scheduler.ScheduledTask task, int IDRunTask, string ResultContext)
		{
			if (task.TaskIdent.ToLower() == "backuptask")
			{
			}
		}



		/// <summary>
		/// Only "backuptask", in any letter case, counts as prepared; any other ident gives false.
		/// </summary>
		public bool TaskIsPrepared(string taskIdent)
		{
			switch (taskIdent.ToLower())
			{
				case "backuptask":
				{
					return true;
				}
				default: return false;
			}
		}

		/// <summary>
		/// Both overloads return the action text unchanged.
		/// </summary>
		public string translateTaskAction(Quaretix.InShop.Modules.Scheduler.TaskBase task, string action)
		{
			return action;
		}

		public string translateTaskAction(string taskIdent, string action)
		{
			return action;
		}


		/// <summary>
		/// Without a language manager the key itself is returned, so callers always get a non-null
		/// string in that case.
		/// </summary>
		private string getText(string key)
		{
			if (_tInfrastructure.LanguageManager != null)
			{
				return _tInfrastructure.LanguageManager.GetString("ScheduledTasks", "BackupRestore." + key);
			}
			else
				return key;
		}

	}

    /// <summary>
    /// Handles the module's menu click and opens the backup wizard. All state it needs comes from
    /// InstanceInfo.
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
		/// <summary>
		/// In an administrator process, item 30001 opens the wizard, and any other item does
		/// nothing. In a non-administrator process, the user is asked (strings 0 and 3500) whether
		/// to restart; on Yes the application restarts elevated.
		/// </summary>
		public void OnMenuItemClick(Quaretix.InShop.Designer.Modules.Menu.MenuItemInfo menuItemInfo)
        {
            if (IsAdmin())
            {
                if (menuItemInfo.MenuItemID == 30001)
                {
                    // When restore is disabled by configuration or rights, only the backup part of
                    // the wizard is offered.
                    if (!InstanceInfo.RestoreBackupEnabled)
                        ShowBackup();
                    else
                    {
                        // Both backup and restore are offered. The using block disposes the modal
                        // wizard after it closes.
                        using (Wizard wizarg = new Wizard(InstanceInfo.Infrastructure, Wizard.EnumMode.BOTH))
                        {
                            wizarg.ShowDialog();
                        }
                    }
                }
            }
            else
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3500), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    if (RunAsAdministrator())
                    {
                        // The current UI thread ends only when the elevated copy actually started.
                        // If the restart fails, this instance keeps running.
                        Application.ExitThread();
                    }
                }
        }

        public void ContentTreeNodeSelected(Menu.TreeItemInfo selectedTreeItemInfo)
        {
        }

        public void ShowBackup()
        {
            using (Wizard wizarg = new Wizard(InstanceInfo.Infrastructure, Wizard.EnumMode.BACKUP))
            {
                wizarg.ShowDialog();
            }
        }

        /// <summary>
        /// Checks the current Windows token for the Administrators role. Under UAC, a process that
        /// is not elevated reports false even for an administrator account.
        /// </summary>
        private bool IsAdmin()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Starts the same executable through the shell with the "runas" verb, which needs
        /// UseShellExecute, and passes "/DisableMutex". Returns true once the process starts and
        /// false on Win32Exception; other exceptions propagate to the caller.
        /// </summary>
        private bool RunAsAdministrator()
        {

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.UseShellExecute = true;
            processInfo.WorkingDirectory = Environment.CurrentDirectory;
            processInfo.FileName = Application.ExecutablePath;
            processInfo.Verb = "runas";      // restart under elevated privs
            processInfo.Arguments = "/DisableMutex";

            try
            {
                Process.Start(processInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // the user declined the UAC prompt
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Static state shared by the module, the invoker and the helper's dialogs; there is one set
    /// per process.
    /// </summary>
    internal class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Null until first read, then fixed for the life of the process, so later configuration
        /// changes are not picked up.
        /// </summary>
        private static bool? _CreateBackupEnabled;
        private static bool? _RestoreBackupEnabled;

        public static bool CreateBackupEnabled { get { return getCreateBackupEnabled(); } }

        public static bool RestoreBackupEnabled { get { return getRestoreBackupEnabled(); } }

        /// <summary>
        /// Backup creation defaults to enabled. Only "disabled", "0" or "false" in "Backup.Save",
        /// in any letter case, disables it. For example, "False" becomes "false" and disables
        /// backup, while "off" leaves it enabled.
        /// </summary>
        private static bool getCreateBackupEnabled()
        {
            if (_CreateBackupEnabled.HasValue) return _CreateBackupEnabled.Value;
            bool value = true;
            object appSetting = System.Configuration.ConfigurationManager.AppSettings["Backup.Save"];
            if (appSetting != null)
            {
                string b = appSetting.ToString().ToLower();
                if (b == "disabled" || b == "0" || b == "false") value = false;
            }
            _CreateBackupEnabled = value;
            return value;

        }

        /// <summary>
        /// Follows the same parsing as getCreateBackupEnabled but reads "Backup.Restore". Restore
        /// additionally requires the MANAGER.SETTING.CHANGE right.
        /// </summary>
        private static bool getRestoreBackupEnabled()
        {
            if (_RestoreBackupEnabled.HasValue) return _RestoreBackupEnabled.Value;
            bool value = true;
            object appSetting = System.Configuration.ConfigurationManager.AppSettings["Backup.Restore"];
            if (appSetting != null)
            {
                string b = appSetting.ToString().ToLower();
                if (b == "disabled" || b == "0" || b == "false") value = false;
            }
            // The rights check runs only when Infrastructure is already set. Because the result is
            // cached, the first read must come after InitInfrastructure for the check to apply.
            if (value && InstanceInfo.Infrastructure != null && !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE"))
                value = false;
            _RestoreBackupEnabled = value;
            return value;

        }


    }

    /// <summary>
    /// Pro oddeleni logiky pro praci v quiet modu
    /// </summary>
    public class SqlBackupRestoreQuietMode
    {

        /// <summary>
        /// Vypnuti interaktivniho (SW tasker) zobrazeni chybove hlasky - vsechny informace se odesilaji do logu
        /// a do protokolu. Pro pouziti v single mod, tedy bez GUI
        /// </summary>
        public bool Quiet { get; set; }

        /// <summary>
        /// Callback the helper invokes as (message, exception); either argument may be null.
        /// </summary>
        public Logging Log { get; set; }

        public SqlBackupRestoreQuietMode(bool quiet)
        {
            Quiet = quiet;
            Log = null;
        }

        public SqlBackupRestoreQuietMode(bool quiet, Logging log)
        {
            Quiet = quiet;
            Log = log;
        }

        /// <summary>
        /// A null source gives non-quiet mode with no log.
        /// </summary>
        public SqlBackupRestoreQuietMode(SqlBackupRestoreQuietMode sqlbrqm)
        {
            if (sqlbrqm != null)
            {
                Quiet = sqlbrqm.Quiet;
                Log = sqlbrqm.Log;
            }
            else
            {
                Quiet = false;
                Log = null;
            }
        }
    }

    /// <summary>
    /// Runs BACKUP and RESTORE on the infrastructure's shared DbEngine connection. BackupDatabase
    /// and RestoreDatabase open that connection if needed and close it when they finish, even if it
    /// was open before. Server progress messages are turned into Progress events.
    /// </summary>
    public class SqlBackupRestoreHelper
    {
        /// <summary>
        /// The share that CreateSharedFolder creates and DeleteSharedFolder removes.
        /// GetShareFullFileName builds UNC paths under it. The trailing $ hides the share from
        /// network browse lists.
        /// </summary>
        private const string SHARE_NAME = "inshop$";
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// The percentage is the integer parsed from SQL Server's "n percent processed." messages.
        /// </summary>
        public delegate void OnProgress(object sender, int percentage);

        public event OnProgress Progress;

        /// <summary>
        /// Vypnuti interaktivniho (SW tasker) zobrazeni chybove hlasky - vsechny informace se odesilaji do logu
        /// a do protokolu. Pro pouziti v single mod, tedy bez GUI
        /// </summary>
        private bool _quiet = false;
        /// <summary>
        /// Quiet mode reports errors only through this callback. The restore trace messages sent
        /// through log(string) reach it in either mode.
        /// </summary>
        private Logging _log = null;

        public SqlBackupRestoreHelper(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// A null sqlbrqm keeps non-quiet mode with no log.
        /// </summary>
        public SqlBackupRestoreHelper(DesignerInfrastructure infrastructure, SqlBackupRestoreQuietMode sqlbrqm)
        {
            this.infrastructure = infrastructure;
            if (sqlbrqm != null)
            {
                _quiet = sqlbrqm.Quiet;
                _log = sqlbrqm.Log;
            }
        }
        public Logging Log
        {
            get
            {
                return _log;
            }
            set
            {
                _log = value;
            }
        }
        public int GetCurrentSessionID()
        {
            return Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text, "SELECT @@SPID"));
        }

        public string GetMachineName()
        {
            return (string)infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text, "SELECT SERVERPROPERTY ('MachineName')");
        }

        /// <summary>
        /// ISNULL turns a default instance's null into an empty string, so the cast to string does
        /// not receive DBNull.
        /// </summary>
        public string GetInstanceName()
        {
            return (string)infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text, "SELECT ISNULL(SERVERPROPERTY ('InstanceName'), '')");
        }

        /// <summary>
        /// Compares the server's machine name with the local one, ignoring case. For example,
        /// "SHOP01" against "shop01" gives true.
        /// </summary>
        public bool IsSqlServerOnLocalMachine()
        {
            return string.Compare(GetMachineName(), Environment.MachineName, true) == 0;
        }

        /// <summary>
        /// Slouzi k rozeznani, zda je uzivatel administrator
        /// </summary>
        /// <returns></returns>
        public bool IsUserAdministrator()
        {
            // Makes threads without an assigned principal get a WindowsPrincipal, which the next
            // line casts to. The policy applies to the whole AppDomain.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            WindowsPrincipal windowsPrincipal = (WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Creates the directory if needed, grants Everyone the 'F' permission through cacls and
        /// shares the directory as inshop$. Returns false when any step throws. The exit codes of
        /// the external tools are not read.
        /// </summary>
        public bool CreateSharedFolder(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                SetFolderPermissions(path, "Everyone", 'F');
                SetFolderSharing(path, SHARE_NAME);

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Removes the share first, then deletes the directory with all its contents. Returns false
        /// when either step throws.
        /// </summary>
        public bool DeleteSharedFolder(string path)
        {
            try
            {
                RemoveFolderSharing(SHARE_NAME);
                Directory.Delete(path, true);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Runs cacls hidden and waits for it to finish. /E edits the existing ACL instead of
        /// replacing it, and /C continues past errors. For example, C:\B, Everyone and 'F' give
        /// "\"C:\B\" /G:Everyone:F /C /E".
        /// </summary>
        public void SetFolderPermissions(string path, string username, char permissions)
        {
            ProcessStartInfo psi = new ProcessStartInfo("cacls.exe", string.Format("\"{0}\" /G:{1}:{2} /C /E", path, username, permissions));
            psi.WindowStyle = ProcessWindowStyle.Hidden;

            Process p = Process.Start(psi);
            p.WaitForExit();
        }

        /// <summary>
        /// Runs "net share" hidden and waits for it to finish. For example, inshop$ and C:\B give
        /// share "inshop$"="C:\B".
        /// </summary>
        public void SetFolderSharing(string path, string shareName)
        {
            ProcessStartInfo psi = new ProcessStartInfo("net.exe", string.Format("share \"{0}\"=\"{1}\"", shareName, path));
            psi.WindowStyle = ProcessWindowStyle.Hidden;

            Process p = Process.Start(psi);
            p.WaitForExit();
        }

        public void RemoveFolderSharing(string shareName)
        {
            ProcessStartInfo psi = new ProcessStartInfo("net.exe", string.Format("share \"{0}\" /DELETE", shareName));
            psi.WindowStyle = ProcessWindowStyle.Hidden;

            Process p = Process.Start(psi);
            p.WaitForExit();
        }

        /// <summary>
        /// Builds a path on this machine's share. For example, "db.bak" on PC1 gives
        /// \\PC1\inshop$\db.bak. The share must already exist.
        /// </summary>
        public string GetShareFullFileName(string fileName)
        {
            return @"\\" + Environment.MachineName + @"\" + SHARE_NAME + @"\" + fileName;
        }

        /// <summary>
        /// Doubles single quotes for a T-SQL string literal; for example, O'Hara becomes O''Hara.
        /// Null stays null, which string.Format writes as empty text.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for a bracketed identifier; for example, a]b is written as
        /// [a]]b].
        /// </summary>
        private static string SqlIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Backs up the configured database to destFileName, then each file-store database in
        /// filesDBs to a sibling file. For example, D:\b\shop.bak with ID 3 backs up database
        /// "&lt;name&gt;_FS_3" to D:\b\shop_FS_3.bak. Returns true on success. In quiet mode, or on
        /// the FAT32 error, it returns false. In non-quiet mode other errors are rethrown by the
        /// inner catch and reach the outer catch, which shows a dialog and returns false.
        /// </summary>
        public bool BackupDatabase(string destFileName, string mediaDescription,List<int> filesDBs)
        {
            // A trail of reached steps. It is attached to exceptions as "StrLog" and shown in the
            // error dialog to tell how far the backup got.
            string strLog = string.Empty;

            try
            {
                strLog += "BackupDatabase(Start)";
                SqlConnection connection = infrastructure.DbEngine.SqlConnection;

                try
                {
                    string dbName = this.GetDBName();
                    // STATS = 1 makes the server send a message at each percent;
                    // connection_InfoMessage turns these into Progress events.
                    connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);

                    if (connection.State != ConnectionState.Open)
                        connection.Open();

                    strLog += "SQLCmdExecuteScalar(Start)";
                    // INIT overwrites existing backup sets in the file. NOSKIP and NOFORMAT keep
                    // the media header checks. CommandTimeout is in seconds, so 6000 allows 100
                    // minutes.
                    using (SqlCommand aCommand = new SqlCommand(string.Format("BACKUP database [{0}] TO DISK = '{1}' WITH INIT, NOUNLOAD, NOSKIP, STATS = 1, NOFORMAT, MEDIADESCRIPTION = '{2}'", SqlIdentifier(dbName), SqlLiteral(destFileName), SqlLiteral(mediaDescription)), connection))
                    {
                        aCommand.CommandTimeout = 6000;
                        aCommand.ExecuteScalar();
                    }
                    string directoryName = Path.GetDirectoryName(destFileName);
                    string fileExt = Path.GetExtension(destFileName);
                    if (!fileExt.StartsWith("."))
                        fileExt = "." + fileExt;
                    string baseFileName = Path.GetFileNameWithoutExtension(destFileName);
                    foreach (int IDDB in filesDBs)
                    {
                        string filesDBName = dbName + "_FS_" + IDDB.ToString();

                        string filesDBFileName = Path.Combine(directoryName, baseFileName + "_FS_" + IDDB.ToString() + fileExt);

                        strLog += "BackupFilesDB(Start): " + filesDBName;

                        using (SqlCommand aCommand = new SqlCommand(string.Format("BACKUP database [{0}] TO DISK = '{1}' WITH INIT, NOUNLOAD, NOSKIP, STATS = 1, NOFORMAT, MEDIADESCRIPTION = '{2}'", SqlIdentifier(filesDBName), SqlLiteral(filesDBFileName), SqlLiteral(mediaDescription + ".Files." + IDDB.ToString())), connection))
                        {
                            aCommand.CommandTimeout = 6000;
                            aCommand.ExecuteScalar();
                        }

                        strLog += "BackupFilesDB(End): " + filesDBName;
                    }

                    strLog += "SQLCmdExecuteScalar(End)";
                }
                catch (SqlException sex)
                {
                    // vyjimka oznamuje, ze zaloha nebyla vytvorena, protoze cilovy disk neni naformatovan v NTFS
                    int eMsgID = sex.Number;

                    // This error reports texts 1842 and 3765 and returns false without rethrowing,
                    // in both quiet and non-quiet mode.
                    if (eMsgID == 3202)//"Write on FAT32 media is not possible"
                    {
                        if (_quiet)
                        {
                            if (_log != null)
                                _log(infrastructure.LanguageManager.GetString(1842) + " " + infrastructure.LanguageManager.GetString(3765), sex);
                        }
                        else
                        {
                            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1842), infrastructure.LanguageManager.GetString(3765) + sex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);
                        }
                        return false;
                    }
                    else
                    {
                        if (_quiet)
                        {
                            log(sex);
                        }
                        else
                        {
                            // The trail travels with the exception. After protocol logging, the
                            // rethrow is caught by the outer catch, which shows the trail in its
                            // dialog.
                            sex.Data.Add("StrLog", strLog);
                            ProtocolSender.Instance.LogException(sex, infrastructure);
                            throw;
                        }
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    if (_quiet)
                    {
                        log(ex);
                    }
                    else
                    {
                        if (!ex.Data.Contains("StrLog"))
                            ex.Data.Add("StrLog", strLog);
                        ProtocolSender.Instance.LogException(ex, infrastructure);
                        throw;
                    }
                    return false;
                }
                finally
                {
                    // Runs after success and failure alike, so the shared connection ends up
                    // closed.
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }

                strLog += "BackupDatabase(End)";

                return true;
            }
            catch (System.Exception ex)
            {
                if (_quiet)
                {
                    if (_log != null)
                        _log(infrastructure.LanguageManager.GetString(1842), ex);
                }
                else
                {
                    Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1842), ex.Message + " StrLog: " + strLog, MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);
                    ProtocolSender.Instance.LogException(ex, infrastructure, infrastructure.LanguageManager.GetString(1842));
                }
                return false;
            }
        }

        /// <summary>
        /// These overloads forward to _log with null for the missing half, and do nothing when no
        /// log is set.
        /// </summary>
        private void log(SqlException sqlEx)
        {
            if (_log != null)
                _log(null, sqlEx);
        }
        private void log(Exception ex)
        {
            if (_log != null)
                _log(null, ex);
        }
        private void log(string message)
        {
            if (_log != null)
                _log(message, null);
        }
        /// <summary>
        /// Reads DATABASENAME from the connection-string section of the current warehouse. For
        /// example, index 2 reads "Shop.DatabaseLayer.ConnectionString.2".
        /// </summary>
        public string GetDBName()
        {
            string dbName = infrastructure.ConfigManager.ReadValue(string.Format("Shop.DatabaseLayer.ConnectionString.{0}", infrastructure.WarehouseIndex), "DATABASENAME");
            return dbName;
        }
        public List<int> GetFilesDBList()
        {
            return GetFilesDBList(null);
        }
        /// <summary>
        /// Reads the file-store database IDs from DSG_SQLFS_FilesDB, either in dbName or in the
        /// connection's current database when dbName is null or empty. Any error yields the IDs
        /// read so far, possibly none.
        /// </summary>
        public List<int> GetFilesDBList(string dbName)
        {
            List<int> result = new List<int>();
            try
            {
                string cmd = "Select intID from dbo.DSG_SQLFS_FilesDB";
                if (!string.IsNullOrEmpty(dbName))
                    cmd = string.Format("use [{0}]; ", SqlIdentifier(dbName)) + cmd;
                using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader(CommandType.Text, cmd))
                {
                    while (reader.Read())
                    {
                        int IDDB = reader.GetInt32(0);
                        result.Add(IDDB);
                    }
                }
            }
            catch (Exception)
            {
                // neni zadna DB, ke ktere bychom se mohli pripojit??
            }
            return result;
        }

        public bool RestoreDatabase(string destFileName)
        {
            return RestoreDatabase(null, destFileName);
        }
        /// <summary>
        /// Opens the shared connection, restores through RestoreDatabaseInternal and closes the
        /// connection in the finally block. Every exception is reported, by dialog or log, and ends
        /// in false; only a completed restore returns true.
        /// </summary>
        public bool RestoreDatabase(string sourceDir, string destFileName)
        {
            try
            {
                log(string.Format("\rRestoreDatabase sourceDir={0}, destFileName={1}", sourceDir, destFileName));

                SqlConnection connection = infrastructure.DbEngine.SqlConnection;
                connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);

                if (connection.State != ConnectionState.Open)
                {
                    log("calling connection.Open at start");
                    connection.Open();
                    log("calling connection.State after: " + connection.State);
                }
                try
                {
                    string dbName = this.GetDBName();
                    return RestoreDatabaseInternal(destFileName, dbName,connection,true,sourceDir);
                }
                finally
                {
                    // Closes the connection even when it was already open on entry.
                    connection.Close();
                }
            }
            catch (SqlException sex)
            {
                // In non-quiet mode every SQL error is logged to the protocol before the dialog;
                // in quiet mode it goes only to the log callback.
                if (!_quiet)
                {
                    ProtocolSender.Instance.LogException(sex, infrastructure);
                }
                if (sex.Number == 3241) // 3241: System.Data.SqlClient.SqlException: Media family on device 'xy' is incorrectly formed. SQL Server cannot process this media family.
                {
                    if (_quiet)
                    {
                        if (_log != null)
                            _log(infrastructure.LanguageManager.GetString(3856), sex);
                    }
                    else
                    {
                        // These dialogs read the static InstanceInfo.Infrastructure rather than
                        // the helper's own infrastructure, so in GUI use the module must be
                        // initialized first.
                        Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3856), MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    if (_quiet)
                    {

                        if (_log != null)
                            _log(infrastructure.LanguageManager.GetString(1842), sex);
                    }
                    else
                    {
                        Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(1842) + "\n" + sex.Message, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (_quiet)
                {
                    if (_log != null)
                        _log(infrastructure.LanguageManager.GetString(1842), ex);
                }
                else
                {
                    Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1842), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);
                    ProtocolSender.Instance.LogException(ex, infrastructure, infrastructure.LanguageManager.GetString(1842));
                }
            }
            return false;
        }

        /// <summary>
        /// Restores dbName from destFileName over an existing database, whose sysfiles gives the
        /// target directory. It first turns off asynchronous statistics updates and forces
        /// single-user mode, then reads the backup's file list and restores with REPLACE, moving
        /// each file. Optionally it then restores each file-store database one level deep.
        /// Multi-user mode is restored in the finally block; errors are logged and rethrown.
        /// </summary>
        private bool RestoreDatabaseInternal(string destFileName, string dbName, SqlConnection connection,bool withFilesDBs, string sourceDir)
        {
            log("---------------------------");
            log(string.Format("..RestoreDatabaseInternal: destFileName={0}, dbName={1}, withFilesDBs={2}, sourceDir={3}", destFileName, dbName, withFilesDBs, sourceDir));

            string strCommand = string.Empty;
            bool refreshDBCache = false;

            try
            {
                log("..RestoreDatabaseInternal: getting dir, Connection.State=" + connection.State.ToString());
                // Takes the directory of the first sysfiles row with status 2, ordered by file ID.
                // The restored files are moved into this directory.
                strCommand = string.Format("use [{0}];select top 1 [filename] from sysfiles where status = 2 order by fileid", SqlIdentifier(dbName));

                string dbPath;
                using (SqlCommand aCommand = new SqlCommand(strCommand, connection))
                {
                    object obj = aCommand.ExecuteScalar();
                    dbPath = Path.GetDirectoryName(obj.ToString());
                }

                log("..RestoreDatabaseInternal: set AUTO_UPDATE_STATISTICS_ASYNC = OFF");
                strCommand = string.Format("alter database [{0}] SET AUTO_UPDATE_STATISTICS_ASYNC OFF", SqlIdentifier(dbName));

                using (SqlCommand aCommand = new SqlCommand(strCommand, connection))
                {
                    aCommand.ExecuteScalar();
                }


                log("..RestoreDatabaseInternal: set single_user, Connection.State=" + connection.State.ToString());
                // ROLLBACK IMMEDIATE rolls back other sessions' transactions and disconnects them,
                // so RESTORE can get the exclusive access it needs.
                strCommand = string.Format("alter database [{0}] set single_user with rollback immediate", SqlIdentifier(dbName));

                using (SqlCommand aCommand = new SqlCommand(strCommand, connection))
                {
                    aCommand.ExecuteScalar();
                }

                List<RestoreInfo> filesToRestore = new List<RestoreInfo>();
                log("..RestoreDatabaseInternal: calling RESTORE FILELISTONLY FROM DISK, Connection.State=" + connection.State.ToString());

                // Lists the logical and physical files of the first backup set in the file. Rows
                // of type "F" (full-text catalogs) are skipped and get no MOVE clause.
                strCommand = string.Format("use master; RESTORE FILELISTONLY  FROM DISK = '{0}' WITH FILE = 1 ", SqlLiteral(destFileName));
                using (SqlCommand aCommand = new SqlCommand(strCommand, connection))
                {
                    SqlDataReader reader = aCommand.ExecuteReader();
                    string dbType = string.Empty;
                    try
                    {
                        while (reader.Read())
                        {
                            dbType = reader.GetString(reader.GetOrdinal("Type"));
                            if (dbType != "F")
                            {
                                RestoreInfo riDB = new RestoreInfo();
                                riDB.PhysicalName = reader.GetString(reader.GetOrdinal("PhysicalName"));
                                riDB.LogicalName = reader.GetString(reader.GetOrdinal("LogicalName"));
                                filesToRestore.Add(riDB);
                            }
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }

                }

                // REPLACE lets the backup overwrite the existing database even when the backup
                // came from a database with another name. Each MOVE places a file in dbPath under
                // a name built from dbName and the file's original extension.
                string baseCmd = string.Format("use master; RESTORE database [{0}] FROM DISK = '{1}' WITH STATS = 1,REPLACE", SqlIdentifier(dbName), SqlLiteral(destFileName));
                for (int i = 0; i < filesToRestore.Count; i++)
                {
                    baseCmd += string.Format(" , Move '{0}' TO '{1}'", SqlLiteral(filesToRestore[i].LogicalName), SqlLiteral(Path.Combine(dbPath, dbName + "." + Path.GetExtension(filesToRestore[i].PhysicalName))));
                }
                strCommand = baseCmd;
                log("..Restorig DB " + dbName);
                using (SqlCommand aCommand = new SqlCommand(baseCmd, connection))
                {
                    // 3000 seconds, or 50 minutes, for the restore itself.
                    aCommand.CommandTimeout = 3000;

                    aCommand.ExecuteScalar();
                }
                log("..DB " + dbName + " restored.");

                if (withFilesDBs)
                {
                    // The IDs come from the just-restored main database, so the restored backup's
                    // own list decides which file-store databases follow.
                    List<int> filesDBList = GetFilesDBList(dbName);
                    string rdDirName = Path.GetDirectoryName(destFileName);
                    log("..RestoreDatabaseInternal: restoring filesDBs: " + string.Join(",", filesDBList.ToArray()) + ", Connection.State = " + connection.State.ToString());
                    foreach (int IDDB in filesDBList)
                    {
                        string restoreDBName = dbName + "_FS_" + IDDB.ToString();
                        string restoreDestFileName = GetFilesDBBackupName(destFileName, IDDB);
                        string restoreDBDestBaseFileName = Path.GetFileName(restoreDestFileName);

                        // A missing file-store database is created empty first, because the
                        // recursive restore queries its sysfiles and alters it.
                        CreateFilesDBWhenNotExists(restoreDBName, connection);

                        // With sourceDir, each file-store backup is copied next to the main backup
                        // file, replacing any earlier copy. For example, E:\src, D:\b\shop.bak and
                        // ID 3 copy E:\src\shop_FS_3.bak to D:\b\shop_FS_3.bak.
                        if (!string.IsNullOrEmpty(sourceDir))
                        {
                            string restoreSourceFileName = Path.Combine(sourceDir, restoreDBDestBaseFileName);
                            if (restoreSourceFileName != restoreDestFileName)
                            {
                                if (File.Exists(restoreDestFileName))
                                    File.Delete(restoreDestFileName);
                                File.Copy(restoreSourceFileName, restoreDestFileName);
                            }
                        }

                        // withFilesDBs is false here, so the recursion stops after one level. An
                        // exception here aborts the remaining file-store databases.
                        RestoreDatabaseInternal(restoreDestFileName, restoreDBName, connection,false,null);

                    }

                }

                refreshDBCache = true;

            }
            catch (Exception ex)
            {
                log("ERROR in RestoreDatabaseInternal: " + ex.Message + "\n  LastCommand: " + strCommand);
                log(ex);
                throw;
            }
            finally
            {
                // Runs whether or not the restore succeeded, so the database does not stay in
                // single-user mode after a failure.
                log("..RestoreDatabaseInternal: set multi_user, Connection.State=" + connection.State.ToString());

                string multi_user_command = string.Format("use master; alter database [{0}] set multi_user with rollback immediate", SqlIdentifier(dbName));
                if (refreshDBCache)
                    strCommand = multi_user_command;

                using (SqlCommand aCommand = new SqlCommand(multi_user_command, connection))
                {
                    aCommand.ExecuteScalar();
                }
                log("..RestoreDatabaseInternal: set multi_user finished");
            }
            return true;
        }

        /// <summary>
        /// Creates an empty database with default settings when no sysdatabases name matches, with
        /// or without brackets. The name is quoted as a literal for the check and as an identifier
        /// for CREATE.
        /// </summary>
        private void CreateFilesDBWhenNotExists(string filesDBName, SqlConnection connection)
        {
            log("..RestoreDatabaseInternal: CreateFilesDBWhenNotExists " + filesDBName);
            string strCommand = string.Format("use master; IF NOT EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = '{0}' OR name = '{0}')) CREATE database [{1}]", SqlLiteral(filesDBName), SqlIdentifier(filesDBName));

            using (SqlCommand aCommand = new SqlCommand(strCommand, connection))
            {
                aCommand.CommandTimeout = 3000;
                aCommand.ExecuteScalar();
            }
            log("..RestoreDatabaseInternal: CreateFilesDBWhenNotExists " + filesDBName + " succeeded");
        }

        /// <summary>
        /// Builds the file-store backup name next to the main file. For example, D:\b\shop.bak and
        /// 3 give D:\b\shop_FS_3.bak. A name without an extension gives D:\b\shop_FS_3.
        /// </summary>
        internal string GetFilesDBBackupName(string mainBackupFileName, int IDDB)
        {
            string fileExt = Path.GetExtension(mainBackupFileName);
            if (!string.IsNullOrEmpty(fileExt) && !fileExt.StartsWith("."))
                fileExt = "." + fileExt;
            string baseFileName = Path.GetFileNameWithoutExtension(mainBackupFileName);
            string dir = Path.GetDirectoryName(mainBackupFileName);

            baseFileName = baseFileName + "_FS_" + IDDB.ToString() + fileExt;
            return Path.Combine(dir, baseFileName);
        }

        /// <summary>
        /// Raises Progress only when it has subscribers. The integer before the first space is
        /// parsed; for example, "10 percent processed." reports 10.
        /// </summary>
        private void connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            if (Progress != null)
            {
                if (e.Message != null && e.Message.IndexOf(" percent processed.") > -1)
                {
                    Progress(this, int.Parse(e.Message.Substring(0, e.Message.IndexOf(" "))));
                }
            }
        }

        /// <summary>
        /// Compares SYSTEM_USER, ignoring case, with each MemberName returned by
        /// sp_helpsrvrolemember for the role. It is true only when the login itself is listed.
        /// </summary>
        public bool IsLoggedUserInServerRole(string role)
        {
            string loggedUser = Convert.ToString(infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text, "SELECT SYSTEM_USER"));

            using (SqlDataReader reader = infrastructure.DbEngine.ExecuteReader(CommandType.Text, string.Format("sp_helpsrvrolemember '{0}'", SqlLiteral(role))))
            {
                while (reader.Read())
                {
                    if (string.Compare(Convert.ToString(reader["MemberName"]), loggedUser, true) == 0)
                    {

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the login to a fixed server role. Errors from the server propagate to the caller.
        /// </summary>
        public void AddUserToServerRole(string userName, string role)
        {
            infrastructure.DbEngine.ExecuteNonQuery(System.Data.CommandType.Text, string.Format("sp_addsrvrolemember '{0}', '{1}'", SqlLiteral(userName), SqlLiteral(role)));
        }

        /// <summary>
        /// Removes the login from a fixed server role. Errors propagate as in AddUserToServerRole.
        /// </summary>
        public void RemoveUserFromServerRole(string userName, string role)
        {
            infrastructure.DbEngine.ExecuteNonQuery(System.Data.CommandType.Text, string.Format("sp_dropsrvrolemember '{0}', '{1}'", SqlLiteral(userName), SqlLiteral(role)));
        }
        /// <summary>
        /// One non-full-text row of RESTORE FILELISTONLY, which becomes one MOVE clause.
        /// </summary>
        class RestoreInfo
        {
            public string PhysicalName = string.Empty;
            public string LogicalName = string.Empty;
        }
    }

}
