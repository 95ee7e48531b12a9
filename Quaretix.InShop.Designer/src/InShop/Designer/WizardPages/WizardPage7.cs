/*
 * Runs the final upgrade step of the wizard. When shown, it builds a CommandExecutor from the
 * upgrade install script and picks a database name that is not yet in use. It fills the executor's
 * replace table with that name, the store-section markers and the compatibility level, then runs
 * the script. It then runs a second key script, which saves the generated personal-data key
 * password and the warehouse to configuration. The commandExecutor field, created by
 * PrepareCommandExecutor, is the shared state that every later step reads. Both executors report
 * progress to the bar, and failures either end the application thread, offer an elevated restart,
 * set DialogResult.Cancel or go back to the page stored in ReturnIndex.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Management;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Shared.Core;
using Quaretix.InShop.Types;
using System.Globalization;

namespace Quaretix.InShop.Designer.WizardPages
{
	/// <summary>
	/// Stránka, na kterou je přesměrován uživatel pokud je spuštěna DOSTERM/IShopDesigner v režimu UPGRADE, tato stránka se zobrazuje na samém konci wizardu, kdy se již
	/// neřeší zadávání parametrů ohledně konfigurace.
	/// </summary>
	public class WizardPage7 : System.Windows.Forms.UserControl, IWizardPage
	{

		/// <summary>
		/// Supplies the language strings and the application root path, so it must be set before
		/// PageShow or UpdateGUI runs.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		private Wizard wizard;
		/// <summary>
		/// Rebuilt on every PageShow by PrepareCommandExecutor; its ReplaceTable carries the
		/// database name, UID and PWD on to CreateEncryptionKeys and SaveWarehouseToConfig.
		/// </summary>
		private CommandExecutor commandExecutor;

		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Label lblInstalling;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public WizardPage7()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Předá objekt, jehož prostřednictvím se získávají avšechny systémové informace.
		/// </summary>
		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		/// <summary>
		/// Předá objekt samotného průvodce.
		/// </summary>
		public Wizard Wizard
		{
			get { return wizard; }
			set { wizard = value; }
		}



		/// <summary>
		/// Zobrazení okna.
		/// </summary>
		/// <param name="firstShow"></param>
		public void PageShow(bool firstShow)
		{
			// All three button flags are false while the work runs; the success and handled-error
			// paths later pass true as the first flag.
			wizard.UpdateWizardButtons(false, false, false);
				
			// zobrazení Splash stránky
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1702);
			// The work below blocks the UI thread, so pending messages are pumped here to let the
			// label repaint first.
			Application.DoEvents();

			// Must run before the replace table is read on the following lines, because it creates
			// the executor that owns that table.
			PrepareCommandExecutor();
			
          
			try
			{
				string fileName = Path.Combine(
                   infrastructure.DesignerPaths.ApplicationRoot, "UpgradeDB\\installdb.sql.rep");
				
				string DBName = (string)commandExecutor.ReplaceTable["<DBNAME>"];

				// Store support defaults to on when the wizard holds no EnableStore parameter.
				bool enablestore = true;
				if (wizard.InternalParameters.ContainsKey("EnableStore"))
					enablestore = (bool)wizard.InternalParameters["EnableStore"];
			
				bool BaseExists = false;
				// The name is rebuilt only when StoreName differs from the default store name,
				// ignoring case; for example "Sklad Nový" gives "Sklad_Novy_inshop".
				if (wizard.InternalParameters.ContainsKey("StoreName"))
				{
					string DefaultStore = wizard.InternalParameters["StoreName"].ToString();
					if (DefaultStore.ToLower() != wizard.GetDefaultStoreName().ToLower())
						DBName = CreateDBName(wizard.InternalParameters["StoreName"].ToString()) + "_inshop";
				}

				// Despite its name, BaseExists ends up true only when the name is free: VerifyDB
				// reports no such database, and ExistDBFiles reports no such files.
				BaseExists = VerifyDB(DBName);
				if (BaseExists)
					BaseExists = !wizard.ExistDBFiles(wizard.GetInternalParameter("ServerName").ToString(), DBName, (bool)wizard.GetInternalParameter("WA"),
						wizard.GetInternalParameter("UID").ToString(), wizard.GetInternalParameter("PWD").ToString());

				// Appends 1, 2, 3 and so on to the base name until a free one is found, so a taken
				// "Shop_inshop" leads to "Shop_inshop1". The exception after 1000 tries is caught
				// by the general handler below.
				if (!BaseExists)
				{
					string OriginalDBName = DBName;
					int BaseCounter = 0;
					while (!BaseExists)
					{
						BaseCounter++;
						if (BaseCounter > 1000)
							throw new Exception("Maximal attempts of creating db name overloaded!");
                        
						DBName = OriginalDBName + BaseCounter.ToString();
						BaseExists = VerifyDB(DBName);
						if (BaseExists)
							BaseExists = !wizard.ExistDBFiles(wizard.GetInternalParameter("ServerName").ToString(),
								DBName, (bool)wizard.GetInternalParameter("WA"), wizard.GetInternalParameter("UID").ToString(), wizard.GetInternalParameter("PWD").ToString());
					}
				}

				// Written back so that script substitution, the key script and
				// SaveWarehouseToConfig all use the chosen name.
				commandExecutor.ReplaceTable["<DBNAME>"] = DBName;
				if (enablestore)
				{
					commandExecutor.ReplaceTable.Add("<STARTENABLESTORE>", string.Empty);
					commandExecutor.ReplaceTable.Add("<ENDENABLESTORE>", string.Empty);
				}
				else
				{
					commandExecutor.ReplaceTable.Add("<STARTENABLESTORE>", "/*");
					commandExecutor.ReplaceTable.Add("<ENDENABLESTORE>", "*/");
				}
				// The compatibility level has to be in the replace table before CreateDatabase
				// runs the script.
				UpgradeReplaceTableBySqlProductVersion();
				// provedení skriptu
				CreateDatabase();

				// CreateDatabase catches its own errors and reports the outcome only through
				// wizard.DialogResult, so the SqlException handler below deals with errors from
				// the name checks and earlier steps.
				if (wizard.DialogResult == DialogResult.OK)
				{
					wizard.UpdateWizardButtons(true, false, false);
					wizard.DialogResult = DialogResult.OK;
				}
			}
			catch (SqlException SQLException)
			{
				// When the user is already admin or elevation is not allowed, error 53 still
				// offers a restart. If that is declined or fails, the code falls through: error 87
				// and all other numbers show a message and end the application thread.
				if (OSSecurity.IsAdmin() || !OSSecurity.RightsElevationAllowed)
				{
					DialogResult result;
					// pouze na tuto chybu je smysl restartovat jako admin
					if ((SQLException.Number == 53))
					{
						result = MessageBox.Show(infrastructure.LanguageManager.GetString(3506), SQLException.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if (result == DialogResult.Yes)
						{
							if (OSSecurity.RestartElevated())
							{
								Application.ExitThread();
								return;
							}
						}
					}
					if (SQLException.Number == 87)
					{
						MessageBox.Show(infrastructure.LanguageManager.GetString(3508) + "\n" + SQLException.Message, SQLException.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Application.ExitThread();
						return;
					}
					MessageBox.Show(SQLException.Message, SQLException.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					Application.ExitThread();
					return;
				}
				else
				{
					// When elevation is possible, any SqlException offers a restart. If it is
					// declined or fails, the method returns without ending the thread.
					DialogResult result = MessageBox.Show(
						infrastructure.LanguageManager.GetString(3502)+"\n"+
						SQLException.Number + "\n" +
						SQLException.Message,
						infrastructure.LanguageManager.GetString(2282),
						MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Yes)
					{
						if (OSSecurity.RestartElevated())
						{
							Application.ExitThread();
						}
					}
				}
				
			}
			catch (Exception exception)
			{
				// Also reached when the 1000-attempt name limit is hit.
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697), string.Format(infrastructure.LanguageManager.GetString(1698), exception.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
				wizard.ShowPage((int)wizard.GetInternalParameter("ReturnIndex"));
			}
		}

		/// <summary>
		/// Takes the version from the ProductVersion parameter, or else queries SERVERPROPERTY. It
		/// walks down from the major version to 1 and copies the first &lt;CMPTLEVELn&gt; value it
		/// finds into &lt;CMPTLEVEL&gt;, and only does so if that key exists. For "15.0.2000.5", if
		/// the table holds &lt;CMPTLEVEL13&gt; and &lt;CMPTLEVEL11&gt; but no 14 or 15, it uses 13.
		/// If no key matches, &lt;CMPTLEVEL&gt; is left unchanged.
		/// </summary>
		private void UpgradeReplaceTableBySqlProductVersion()
		{
			string sqlProductVersion = string.Empty;
			if (wizard.InternalParameters.ContainsKey("ProductVersion"))
			{ 
				sqlProductVersion = (string)wizard.InternalParameters["ProductVersion"]; 
			}
			if (String.IsNullOrEmpty(sqlProductVersion))
			{
				try
				{
					using (SqlConnection conn = new SqlConnection(commandExecutor.ConnectionString))
					{
						using (SqlCommand command = new SqlCommand("SELECT SERVERPROPERTY('ProductVersion') AS ProductVersion", conn))
						{
							command.Connection.Open();
							using (SqlDataReader reader = command.ExecuteReader())
							{
								if (reader.Read())
								{
									string tmpProductVersion = reader["ProductVersion"].ToString();
									// A version read from the server is used only if SQLInstaller
									// accepts it; otherwise it stays empty and no level is set. A
									// version taken from the parameter skips this check.
									if (SQLInstaller.IsSuportedSQLVersion(tmpProductVersion))
									{
									  sqlProductVersion = tmpProductVersion;
									}
								}

								command.Connection.Close();
							}
						}
					}
				}
				catch (Exception SQLexception)
				{
					// The error is shown but not rethrown, so PageShow goes on to run the script
					// with <CMPTLEVEL> as it was.
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697), string.Format(infrastructure.LanguageManager.GetString(1698), SQLexception.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
				}
			}
			if (!String.IsNullOrEmpty(sqlProductVersion))
			{
				string[] tmpStringsa = sqlProductVersion.Split('.');
				if (tmpStringsa.Length > 0)
				{
					int verMax;
					if (int.TryParse(tmpStringsa[0], out verMax))
					{
						for (int i = verMax; i > 0; i--)
						{
							string key = "<CMPTLEVEL" + i.ToString() + ">";
							if(commandExecutor.ReplaceTable.ContainsKey(key))
							{
								if (commandExecutor.ReplaceTable.ContainsKey("<CMPTLEVEL>"))
								{
									commandExecutor.ReplaceTable["<CMPTLEVEL>"] = commandExecutor.ReplaceTable[key];
								}
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Aktualizace GUI.
		/// </summary>
		public void UpdateGUI()
		{
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1702);
		}

		/// <summary>
		/// Vrací index následující stránky.
		/// </summary>
		/// <param name="nextBottonPressed"></param>
		/// <returns></returns>
		public int GetNextPageIndex(bool nextBottonPressed)
		{
			// Returns -1 whichever button was pressed.
			return -1;
		}

		/// <summary>
		/// Decomposes the text with FormD and drops every NonSpacingMark character, which strips
		/// accents. It then turns spaces, '-', '.', '/' and ':' into underscores and keeps all
		/// other characters; "Café-Praha 2" becomes "Cafe_Praha_2".
		/// </summary>
		public string CreateDBName(string Name)
		{
			Name = Name.Normalize(NormalizationForm.FormD);
			StringBuilder test = new StringBuilder();
			for (int i = 0; i < Name.Length; i++)
			{
				if (CharUnicodeInfo.GetUnicodeCategory(Name[i]) != UnicodeCategory.NonSpacingMark)
					test.Append(Name[i]);
			}
			test = test.Replace(" ", "_");
			test = test.Replace("-", "_");
			test = test.Replace(".", "_");
			test = test.Replace("/", "_");
			test = test.Replace(":", "_");
			return test.ToString();
		}

		/// <summary>
		/// Returns true when wizard.DatabaseExists reports that the database is absent, meaning the
		/// name is free to use.
		/// </summary>
		public bool VerifyDB(string dbname)
		{
			// existuje soubor databáze?
			return !wizard.DatabaseExists(dbname, wizard.GetInternalParameter("ServerName").ToString(), (bool)wizard.GetInternalParameter("WA"),
				wizard.GetInternalParameter("PWD").ToString(), wizard.GetInternalParameter("UID").ToString(), true);
		}

		#region Private Methods

		/// <summary>
		/// Připraví objekt CommandExecutor pro následné vykonání.
		/// </summary>
		private void PrepareCommandExecutor()
		{
			// Creates a fresh executor on each call. With WA false it uses SQL login from UID and
			// PWD, and otherwise Trusted_Connection. Neither connection string names a catalog. It
			// then loads installdb.sql and attaches the progress handler.
			string fileName;
			
			// vytvoření objektu
			commandExecutor = new CommandExecutor();

			// nastavení spojovacího řetězce
			if (!((bool)wizard.GetInternalParameter("WA")))
			{
				commandExecutor.ConnectionString = string.Format("Data Source={0};User ID={1};Password={2}",
					wizard.GetInternalParameter("ServerName"), wizard.GetInternalParameter("UID"), wizard.GetInternalParameter("PWD"));
			}
			else
			{
				commandExecutor.ConnectionString = string.Format("Data Source={0};Trusted_Connection=yes",
					wizard.GetInternalParameter("ServerName"));
			}
				
			fileName = Path.Combine(
				infrastructure.DesignerPaths.ApplicationRoot, "UpgradeDB\\installdb.sql");
			commandExecutor.LoadCommandsFromFile(fileName);

			// nastavení událostí
			commandExecutor.Progress += new CommandExecutor.OnProgress(commandExecutor_Progress);
		}

		/// <summary>
		/// Probíhá vytvoření nové databáze.
		/// </summary>
		private void CreateDatabase()
		{
			// The key script runs only after the main script succeeds. A failure in either one,
			// including in SaveWarehouseToConfig, ends in CreateDatabaseExceptionHandler with
			// DialogResult.Cancel, even if the main script has already run.
			try
			{
				// vykonání příkazů
				this.commandExecutor.ExecuteCommands();
                    
				// The personal data key is created in the new database with a new password, which
				// is stored in the parameters before SaveWarehouseToConfig reads it back from there.
				CreateEncryptionKeys();

				wizard.UpdateWizardButtons(true, false, false);
				wizard.DialogResult = DialogResult.OK;
			}
			catch (SqlException exception)
			{
				// For error 262 the message is always shown. A restart is offered only when
				// elevation is allowed, and it is attempted only for a non-admin user who answers
				// Yes. Every other outcome reaches the common handler.
				if ((exception.Number == 262))
				{
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67), exception.Number + " - " + infrastructure.LanguageManager.GetString(67), MessageBoxButtons.OK);
					if (OSSecurity.RightsElevationAllowed)
					{
						DialogResult result = StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67), infrastructure.LanguageManager.GetString(3503), System.Windows.Forms.MessageBoxButtons.YesNo);
						if ((result == DialogResult.Yes) && !(OSSecurity.IsAdmin()))
						{
							if (OSSecurity.RestartElevated())
							{
								Application.ExitThread();
								return;
							}
						}
					}
					CreateDatabaseExceptionHandler(exception);
				}
				else
				{
					// zobrazíme chybovou hlášku a vrátíme se na 6stránku
					CreateDatabaseExceptionHandler(exception);
				}
			}
			catch (Exception exception)
			{
				// zobrazíme chybovou hlášku a vrátíme se na 6stránku
				CreateDatabaseExceptionHandler(exception);
			}
		}

		/// <summary>
		/// Vytvoří šifrovací klíče v existující databázi.
		/// </summary>
		private void CreateEncryptionKeys()
		{
			string password;
			string FileName;
			CommandExecutor ce;

			// The password goes into the parameters before the script runs, because
			// SaveWarehouseToConfig reads it back from there inside the transaction below.
			password = wizard.GeneratePassword();
			wizard.AddToInternalParameters("PersonalDataKeyPassword", password);
			ce = new CommandExecutor();
			
			FileName = Path.Combine(
				infrastructure.DesignerPaths.ApplicationRoot, "UpgradeDB\\installdbkeys.sql");

			// Shares the main executor's connection string and database name so the keys land in
			// the database just created.
			ce.ConnectionString = commandExecutor.ConnectionString;
			ce.LoadCommandsFromFile(FileName);
				
			ce.ReplaceTable["<DBNAME>"] = commandExecutor.ReplaceTable["<DBNAME>"];
			ce.ReplaceTable["<MASTERKEYPASSWORD>"] = "<MASTER_KEY_PASSWORD>";
			// Single quotes are doubled so the password can sit inside a T-SQL string literal in
			// the key script.
			ce.ReplaceTable["<PERSONALDATAKEYPASSWORD>"] = password.Replace("'", "''");				
				
			// nastavení událostí
			ce.Progress += new CommandExecutor.OnProgress(commandExecutor_Progress);

			using (SqlConnection conn = new SqlConnection(ce.ConnectionString))
			{
				conn.Open();

				try
				{
					// Commit happens only after both the key script and SaveWarehouseToConfig
					// return. Any exception rolls back and is rethrown to CreateDatabase.
					SqlTransaction tr = conn.BeginTransaction();
					try
					{
						// vykonání příkazů
						ce.ExecuteCommands();

						// uložení skladu do konfigurace aplikace
						SaveWarehouseToConfig();
						
						tr.Commit();
					}
					catch (System.Exception)
					{
						tr.Rollback();
						throw;
					}

				}
				finally
				{
					conn.Close();
				}
			}
		}
				
		/// <summary>
		/// Obslužná metoda pro vznik chyby v databázi.
		/// </summary>
		/// <param name="exception"></param>
		private void CreateDatabaseExceptionHandler(Exception exception)
		{
			// Shows the main executor's ActualCommand even when the failure came from the key
			// script's separate executor, followed by the full exception text.
			StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1704), string.Format(infrastructure.LanguageManager.GetString(1705), commandExecutor.ActualCommand + "<BR><BR>" + exception.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
			wizard.UpdateWizardButtons(true, false, false);
			wizard.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Přidá sklad jako výchozí do parametrů desktopové či web aplikace.
		/// </summary>
		private void SaveWarehouseToConfig()
		{
			// zobrazení Splash stránky
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1703);
			// Repaints the new label text before the blocking save call.
			Application.DoEvents();

			string serverName = wizard.GetInternalParameter("ServerName").ToString();
			string DBName = (string)commandExecutor.ReplaceTable["<DBNAME>"];
			// UID and PWD come from the main executor's replace table, not from the wizard
			// parameters that the connection string used.
			string UID = commandExecutor.ReplaceTable["<UID>"].ToString();
			string PWD = commandExecutor.ReplaceTable["<PWD>"].ToString();
			bool WA = (bool)wizard.GetInternalParameter("WA");
			string WarehouseName = (string)wizard.GetInternalParameter("StoreName");
			string PersonalDataKeyPassword = (string)wizard.GetInternalParameter("PersonalDataKeyPassword");

			// uložení skladu do konfigurace aplikace
			try
			{
				// Only UnauthorizedAccessException is caught and shown without a rethrow, so the
				// enclosing transaction still commits. Any other exception propagates and rolls it
				// back.
				wizard.SaveWarehouse(serverName, DBName, WarehouseName, WA, UID, PWD, PersonalDataKeyPassword);
			}
			catch (UnauthorizedAccessException)
			{
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67),
					infrastructure.LanguageManager.GetString(67), MessageBoxButtons.OK);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Probíhá vykonání příkazů.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="index"></param>
		/// <param name="max"></param>
		private void commandExecutor_Progress(object sender, int index, int max)
		{
			// nastavení maxima
			this.pbProgress.Maximum = max;
			// nastavení status update
			this.pbProgress.Value = index;
			// Handles progress from both executors. Maximum is set before Value so that Value
			// falls within the new range, and DoEvents repaints the bar because execution holds
			// the UI thread.
			Application.DoEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is only disposed on an explicit Dispose and when it was
			// created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbProgress
            // 
            this.pbProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbProgress.Location = new System.Drawing.Point(50, 140);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(253, 16);
            this.pbProgress.TabIndex = 4;
            // 
            // lblInstalling
            // 
            this.lblInstalling.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstalling.Location = new System.Drawing.Point(50, 120);
            this.lblInstalling.Name = "lblInstalling";
            this.lblInstalling.Size = new System.Drawing.Size(253, 20);
            this.lblInstalling.TabIndex = 5;
            this.lblInstalling.Text = "Instaluje se sqlserver...";
            this.lblInstalling.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lblInstalling);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage7";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
