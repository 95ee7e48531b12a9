/*
 * Runs a modal setup dialog that shows one page at a time from a fixed array and gives the pages
 * shared helpers for SQL Server queries and for the warehouse list in the configuration. Each page
 * picks the next index itself through GetNextPageIndex, and the Back and Next buttons only pass on
 * which button was pressed. Pages share data through the InternalParameters table. The warehouses
 * list stays empty until ReadWarehouses is called, so duplicate checks see only what was loaded.
 * SaveWarehouse reloads the list itself before appending and saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WizardPages;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Pruvodce prvnim spustenim: najde SQL servery, necha zvolit zpusob instalace (existujici server, nova instance
	/// SQL Serveru Express, jiny server), otestuje pripojeni, zalozi databazi obchodu a ulozi sklad do konfigurace.
	/// Stranky si predavaji udaje pres InternalParameters a prechazeji mezi sebou podle indexu (WizardPageIndexes);
	/// DialogResult OK znamena zalozeny a ulozeny sklad.
	/// </summary>
	public class Wizard : Form
	{
		/// <summary>
		/// Proc sklad nelze pridat: stejny nazev nebo stejna databaze na stejnem serveru.
		/// </summary>
		public enum EnumDuplicateWareHouseReason
		{
			None,
			Name,
			Database,
		}

		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// Keyed by string, and a repeated key overwrites the earlier value. The Hashtable indexer
		/// returns null for a key that was never added.
		/// </summary>
		private Hashtable internalParameters = new Hashtable();
		/// <summary>
		/// Only GetSupportedSQLServerInstanceOnLocalMachine reads this list here; callers fill it
		/// through the SqlServerInstances property.
		/// </summary>
		private List<SQLServerInstanceInfo> sqlServerInstances = new List<SQLServerInstanceInfo>();
		/// <summary>
		/// Filled by ReadWarehouses and extended by SaveWarehouse. IsExistWareHouse compares only
		/// against the entries currently loaded.
		/// </summary>
		private List<FullWarehouseInfo> warehouses = new List<FullWarehouseInfo>();
		/// <summary>
		/// Stranky podle indexu; na volbu zpusobu instalace vedou indexy 1 i 2 (navrat), na zalozeni databaze 7 i 8.
		/// </summary>
		private IWizardPage[] pages;
		/// <summary>
		/// Tracked by page instance, not by index. Indices 1 and 2 hold the same object, so
		/// reaching index 2 after index 1 counts as a repeat show.
		/// </summary>
		private List<IWizardPage> shownPages = new List<IWizardPage>();
		/// <summary>
		/// Stays -1 until Wizard_Shown calls ShowPage(0).
		/// </summary>
		private int currentIndex = -1;

		private Label lblTitle;
		private Panel pnlPage;
		private Button btnBack;
		private Button btnNext;
		private Button btnCancel;

		public Wizard(DesignerInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
			InitializeComponent();

			// Kept in locals so that one instance can fill two slots: page1 goes in indices 1 and
			// 2, and page7 in indices 7 and 8.
			WizardPage1 page1 = new WizardPage1();
			WizardPage5 page5 = new WizardPage5();
			WizardPage7 page7 = new WizardPage7();
			// Class numbers do not match indices. For example, index 3 holds WizardPage2, index 6
			// holds WizardPage5 and index 9 holds WizardPage6.
			pages = new IWizardPage[] { new WizardPage0(), page1, page1, new WizardPage2(), new WizardPage3(), new WizardPage4(), page5, page7, page7, new WizardPage6() };
			foreach (IWizardPage page in pages)
			{
				page.Infrastructure = infrastructure;
				page.Wizard = this;
			}
			// Runs as a separate loop so that every page already has Infrastructure and Wizard set
			// before any UpdateGUI. The shared instances get UpdateGUI twice.
			foreach (IWizardPage page in pages)
				page.UpdateGUI();
			// String 0 is the localized window title. An empty result falls back to the fixed
			// product name.
			Text = infrastructure.LanguageManager.GetString(0);
			if (Text == string.Empty)
				Text = "Quaretix InShop Manager";
		}

		#region Parameters

		public Hashtable InternalParameters
		{
			get { return internalParameters; }
		}

		public void AddToInternalParameters(string key, object value)
		{
			internalParameters[key] = value;
		}

		/// <summary>
		/// Hodnota parametru; chybejici parametr da null.
		/// </summary>
		public object GetInternalParameter(string key)
		{
			return internalParameters[key];
		}

		#endregion

		#region Pages

		/// <summary>
		/// Povoli tlacitka Storno, Zpet a Dalsi.
		/// </summary>
		public void UpdateWizardButtons(bool cancelEnabled, bool backEnabled, bool nextEnabled)
		{
			btnCancel.Enabled = cancelEnabled;
			btnBack.Enabled = backEnabled;
			btnNext.Enabled = nextEnabled;
		}

		/// <summary>
		/// Zobrazi stranku s danym indexem; stranka se pri prvnim zobrazeni nastavi (PageShow(true)).
		/// </summary>
		public void ShowPage(int index)
		{
			// An out-of-range index is ignored, so the current page and currentIndex stay as they
			// are.
			if (index < 0 || index >= pages.Length)
				return;
			IWizardPage page = pages[index];
			Control control = (Control)page;
			currentIndex = index;
			// The panel is cleared only when a different control is needed. Moving from index 1 to
			// 2 keeps the same control in place.
			if (!pnlPage.Controls.Contains(control))
			{
				pnlPage.Controls.Clear();
				control.Dock = DockStyle.Fill;
				pnlPage.Controls.Add(control);
			}
			bool firstShow = !shownPages.Contains(page);
			if (firstShow)
				shownPages.Add(page);
			// Pages receive true only on their first appearance, so one-time setup can be skipped
			// on later returns.
			page.PageShow(firstShow);
		}

		private void MoveToPage(bool nextButtonPressed)
		{
			// The page decides where to go. An index equal to the current one means stay put, and
			// the page is not shown again.
			int index = pages[currentIndex].GetNextPageIndex(nextButtonPressed);
			if (index != currentIndex)
				ShowPage(index);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			MoveToPage(true);
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			MoveToPage(false);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it. The caller sees Cancel rather than
			// OK.
			DialogResult = DialogResult.Cancel;
		}

		private void Wizard_Shown(object sender, EventArgs e)
		{
			ShowPage(0);
		}

		#endregion

		#region SQL servers

		/// <summary>
		/// Nalezene instance SQL serveru (plni je uvodni stranka).
		/// </summary>
		public List<SQLServerInstanceInfo> SqlServerInstances
		{
			get { return sqlServerInstances; }
		}

		/// <summary>
		/// Prvni mistni instance podporovane verze, jinak null.
		/// </summary>
		public SQLServerInstanceInfo GetSupportedSQLServerInstanceOnLocalMachine()
		{
			// Find returns the first local instance whose version SQLInstaller accepts, or null
			// when none matches.
			return sqlServerInstances.Find(item => item.IsLocal && SQLInstaller.IsSuportedSQLVersion(item.Version));
		}

		private static string GetConnectionString(string serverName, string databaseName, bool windowsAuthentication, string uid, string pwd)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = serverName;
			// When databaseName is null or empty, Initial Catalog is left unset and the login's
			// default database is used. The server-level queries below rely on this.
			if (!string.IsNullOrEmpty(databaseName))
				builder.InitialCatalog = databaseName;
			builder.IntegratedSecurity = windowsAuthentication;
			// UserID and Password are set only for SQL authentication. With Windows authentication
			// they are left out entirely.
			if (!windowsAuthentication)
			{
				builder.UserID = uid;
				builder.Password = pwd;
			}
			return builder.ConnectionString;
		}

		/// <summary>
		/// Existuje na serveru databaze daneho jmena? Pri chybe dotazu false (se silent bez hlaseni).
		/// </summary>
		public bool DatabaseExists(string databaseName, string serverName, bool windowsAuthentication, string pwd, string uid, bool silent)
		{
			try
			{
				using (SqlConnection connection = new SqlConnection(GetConnectionString(serverName, null, windowsAuthentication, uid, pwd)))
				using (SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", connection))
				{
					command.Parameters.AddWithValue("@name", databaseName);
					connection.Open();
					return Convert.ToInt32(command.ExecuteScalar()) > 0;
				}
			}
			catch (Exception exception)
			{
				// Any exception counts as "does not exist". Message 1698 is formatted with the
				// exception text.
				if (!silent)
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697), string.Format(infrastructure.LanguageManager.GetString(1698), exception.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
				return false;
			}
		}

		/// <summary>
		/// Zustaly ve vychozi datove slozce serveru soubory databaze daneho jmena (.mdf, _log.ldf)? Jen pro server, ktery
		/// svou slozku hlasi a je na tomto pocitaci; jinak false.
		/// </summary>
		public bool ExistDBFiles(string serverName, string databaseName, bool windowsAuthentication, string uid, string pwd)
		{
			try
			{
				using (SqlConnection connection = new SqlConnection(GetConnectionString(serverName, null, windowsAuthentication, uid, pwd)))
				using (SqlCommand command = new SqlCommand("SELECT SERVERPROPERTY('InstanceDefaultDataPath')", connection))
				{
					connection.Open();
					// A NULL property value is not a string, so it becomes null here and the
					// method returns false.
					string dataPath = command.ExecuteScalar() as string;
					if (string.IsNullOrEmpty(dataPath))
						return false;
					// The server's path is checked on this computer's file system. One leftover
					// file is enough: for "Shop", either Shop.mdf or Shop_log.ldf.
					return File.Exists(Path.Combine(dataPath, databaseName + ".mdf")) || File.Exists(Path.Combine(dataPath, databaseName + "_log.ldf"));
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Uzivatelske databaze serveru.
		/// </summary>
		public string[] ReadDB(string serverName, bool windowsAuthentication, string pwd, string uid)
		{
			List<string> databases = new List<string>();
			using (SqlConnection connection = new SqlConnection(GetConnectionString(serverName, null, windowsAuthentication, uid, pwd)))
			using (SqlCommand command = new SqlCommand("SELECT name FROM sys.databases WHERE database_id > 4 ORDER BY name", connection))
			{
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
						databases.Add(reader.GetString(0));
			}
			return databases.ToArray();
		}

		/// <summary>
		/// Je databaze skladem obchodu (ma zaznam verze)? Verzi vraci ve version.
		/// </summary>
		public bool DBIsInshopStore(string databaseName, string serverName, bool windowsAuthentication, string pwd, string uid, out Version version)
		{
			// Stays null when the table has no DB row or the query raises SqlException, and both
			// cases return false. Other exception types propagate.
			version = null;
			try
			{
				using (SqlConnection connection = new SqlConnection(GetConnectionString(serverName, databaseName, windowsAuthentication, uid, pwd)))
				using (SqlCommand command = new SqlCommand("SELECT intMajorVersion, intMinorVersion, intBuild FROM APP_Version WHERE strKey = @strKey", connection))
				{
					command.Parameters.AddWithValue("@strKey", "DB");
					connection.Open();
					using (SqlDataReader reader = command.ExecuteReader())
						if (reader.Read())
							version = new Version(Convert.ToInt32(reader[0]), Convert.ToInt32(reader[1]), Convert.ToInt32(reader[2]));
				}
			}
			catch (SqlException)
			{
			}
			return version != null;
		}

		#endregion

		#region Warehouses

		/// <summary>
		/// Vychozi nazev noveho skladu.
		/// </summary>
		public string GetDefaultStoreName()
		{
			return infrastructure.LanguageManager.GetString(29);
		}

		/// <summary>
		/// Nacte sklady z konfigurace.
		/// </summary>
		public void ReadWarehouses()
		{
			FullWarehouseInfo.ReadWareHouses(warehouses, infrastructure);
		}

		/// <summary>
		/// Je uz v konfiguraci sklad s timto nazvem, nebo (je-li dana databaze) sklad s touto databazi na tomto serveru?
		/// S showMessage to uzivateli oznami.
		/// </summary>
		public bool IsExistWareHouse(string warehouseName, string serverName, string databaseName, bool showMessage, out EnumDuplicateWareHouseReason reason)
		{
			reason = EnumDuplicateWareHouseReason.None;
			foreach (FullWarehouseInfo warehouse in warehouses)
			{
				// Comparisons ignore case. The name check runs first, so a warehouse matching on
				// both name and database reports Name. The loop stops at the first warehouse that
				// conflicts.
				if (string.Compare(warehouse.WarehouseName, warehouseName, true) == 0)
					reason = EnumDuplicateWareHouseReason.Name;
				else if (databaseName != string.Empty && string.Compare(warehouse.DBServerName, serverName, true) == 0 && string.Compare(warehouse.DatabaseName, databaseName, true) == 0)
					reason = EnumDuplicateWareHouseReason.Database;
				if (reason != EnumDuplicateWareHouseReason.None)
					break;
			}
			if (reason != EnumDuplicateWareHouseReason.None && showMessage)
				StandardHTMLDialog.Show(Text, reason == EnumDuplicateWareHouseReason.Name
					? string.Format("Datový sklad s názvem '{0}' již existuje. Zvolte jiný název.", warehouseName)
					: string.Format("Databáze '{0}' na serveru '{1}' již patří jinému datovému skladu.", databaseName, serverName),
					MessageBoxButtons.OK, MessageBoxIcon.Warning, infrastructure.LanguageManager);
			return reason != EnumDuplicateWareHouseReason.None;
		}

		/// <summary>
		/// Prida novy sklad do konfigurace a ulozi ji; pripojovaci retezec odkazuje na hodnoty sekce (%SQLSERVER%...).
		/// </summary>
		public void SaveWarehouse(string serverName, string databaseName, string warehouseName, bool windowsAuthentication, string uid, string pwd, string personalDataKeyPassword)
		{
			ReadWarehouses();
			FullWarehouseInfo warehouse = new FullWarehouseInfo();
			warehouse.DBServerName = serverName;
			warehouse.DatabaseName = databaseName;
			warehouse.WarehouseName = warehouseName;
			// The default name is stored as the %DEFAULT% marker instead of the localized text.
			warehouse.WarehouseDescription = warehouseName == GetDefaultStoreName() ? "%DEFAULT%" : warehouseName;
			if (windowsAuthentication)
				warehouse.ConnectionString = "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;Integrated Security=SSPI";
			else
			{
				warehouse.ServerLogin = uid;
				warehouse.ServerPassword = pwd;
				warehouse.ConnectionString = "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%";
			}
			warehouse.PersonalDataKeyPassword = personalDataKeyPassword ?? string.Empty;
			warehouses.Add(warehouse);
			FullWarehouseInfo.SaveWarehouses(warehouses, infrastructure);
		}

		/// <summary>
		/// Nahodne heslo (24 znaku z pismen a cislic).
		/// </summary>
		public string GeneratePassword()
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			byte[] random = new byte[24];
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
				generator.GetBytes(random);
			char[] password = new char[random.Length];
			for (int i = 0; i < random.Length; i++)
				password[i] = chars[random[i] % chars.Length];
			return new string(password);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.White;
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lblTitle.Size = new System.Drawing.Size(373, 40);
			this.lblTitle.Text = "Instalace datového skladu";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlPage
			// 
			this.pnlPage.Location = new System.Drawing.Point(10, 45);
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.Size = new System.Drawing.Size(353, 325);
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(110, 380);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(80, 25);
			this.btnBack.Text = "< Zpět";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(195, 380);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(80, 25);
			this.btnNext.Text = "Další >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(283, 380);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Storno";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Wizard
			// 
			this.AcceptButton = this.btnNext;
			this.ClientSize = new System.Drawing.Size(373, 415);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Wizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Shown += new System.EventHandler(this.Wizard_Shown);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
