/*
 * Main window of the designer application and the code that starts it up. CreateInfrastructure
 * builds the shared services (paths, configuration, log, cache, database engine, business core,
 * module manager) into the static Designer fields; DoLogin then picks a warehouse, checks and
 * upgrades its database, settles the personal data key password and logs the user in.
 * LoadConfigFromDatabaseForAccount, SetActiveLanguage, SetDefaultCurrency and LoadModules follow,
 * and CreateUI builds the menus, toolbars, tree and status bar, so the calls must come in this
 * order. Modules reach the window through CoreMethodInvoker and get their screen areas from
 * ModuleManager_OnClientAreaNeeded. Closing or logging out saves window and module settings and
 * disposes the modules.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Exceptions;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Monitoring;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Global;
using Quaretix.InShop.Designer.Properties;
using System.Runtime.InteropServices;
using System.Security;

namespace Quaretix.InShop.Designer
{
	//************************************************
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Section and key formats in the SQL configuration; the keys are filled with the machine
		/// name and the Windows user name, so each user on each computer keeps a separate window
		/// position and ask-before-close setting.
		/// </summary>
		private const string CONFIG_SECTION_NAME = "frmMain";
		private const string LEFT_COMPUTER_USER_KEY = "frmMainLeft.{0}.{1}";
		private const string TOP_COMPUTER_USER_KEY = "frmMainTop.{0}.{1}";
		private const string ASK_BEFORE_CLOSED_KEY = "AskBeforeClosed.{0}.{1}";

		/// <summary>
		/// When set, CheckVersion treats an up-to-date database as one that needs a data upgrade.
		/// </summary>
		private bool _ForceUpdate;
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private System.Windows.Forms.ToolStrip toolStripLeft;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStrip toolStripRight;
		private System.Windows.Forms.ToolStrip toolStripBottom;
		private System.Windows.Forms.Panel clientPanel;
		private Quaretix.InShop.Designer.GUI.Components.AVDataGrid avDataGrid1;
		/// <summary>
		/// The area handed to modules that ask for the Client layout; it raises OnPanelActivated
		/// when clicked, which hides unfocused dock panels.
		/// </summary>
		private ModuleClientPanel moduleClientPanel;
		private System.Windows.Forms.HelpProvider helpProvider1;
		public bool SpecialUpgradeData
		{
			get { return _SpecialUpgradeData; }
			set { _SpecialUpgradeData = value; }
		}
		/// <summary>
		/// When set, CheckVersion runs the installer's special data upgrade on a database that is
		/// already up to date.
		/// </summary>
		private bool _SpecialUpgradeData = false;
		/// <summary>
		/// Passed to the installer as CanContinueOnExistingObject before each version check.
		/// </summary>
		private bool _canSkipExistingObject = false;
		/// <summary>
		/// Set before CreateUI to get the extra Debug menu in CreateMenuItems.
		/// </summary>
		private bool _debugMode = false;
		private bool NetTrafficEnabled = true;
		/// <summary>
		/// Warehouse picked by DoLogin; the personal data key password methods write into it and
		/// AskForLogin shows its names. It is null until DoLogin has chosen a warehouse, and
		/// DoLogin resets it to null at each start.
		/// </summary>
		FullWarehouseInfo warehouseInfo = null;
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// KeyPreview is turned on below, so frmMain_KeyDown sees keys before the focused child
		/// control does; the Load, Shown, FormClosing and KeyDown handlers are wired here too.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.toolStripBottom = new System.Windows.Forms.ToolStrip();
			this.clientPanel = new System.Windows.Forms.Panel();
			this.moduleClientPanel = new ModuleClientPanel();
			this.toolStripLeft = new System.Windows.Forms.ToolStrip();
			this.toolStripRight = new System.Windows.Forms.ToolStrip();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.avDataGrid1 = new Quaretix.InShop.Designer.GUI.Components.AVDataGrid();
			this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
			this.toolStripContainer.RightToolStripPanel.SuspendLayout();
			this.toolStripContainer.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.clientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.avDataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.toolStripBottom);
			this.toolStripContainer.BottomToolStripPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolStripPanelPaint);
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.clientPanel);
			this.toolStripContainer.ContentPanel.Padding = new System.Windows.Forms.Padding(3);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(932, 645);
			this.toolStripContainer.ContentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripContainer_ContentPanel_Paint);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// toolStripContainer.LeftToolStripPanel
			// 
			this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStripLeft);
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			// 
			// toolStripContainer.RightToolStripPanel
			// 
			this.toolStripContainer.RightToolStripPanel.Controls.Add(this.toolStripRight);
			this.toolStripContainer.Size = new System.Drawing.Size(984, 694);
			this.toolStripContainer.TabIndex = 0;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuStrip);
			this.toolStripContainer.TopToolStripPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolStripPanelPaint);
			// 
			// toolStripBottom
			// 
			this.toolStripBottom.AllowMerge = false;
			this.toolStripBottom.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripBottom.Location = new System.Drawing.Point(0, 0);
			this.toolStripBottom.Name = "toolStripBottom";
			this.toolStripBottom.Size = new System.Drawing.Size(984, 25);
			this.toolStripBottom.Stretch = true;
			this.toolStripBottom.TabIndex = 1;
			this.toolStripBottom.Text = "toolStrip1";
			// 
			// clientPanel
			// 
			this.clientPanel.Controls.Add(this.moduleClientPanel);
			this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clientPanel.Location = new System.Drawing.Point(3, 3);
			this.clientPanel.Name = "clientPanel";
			this.clientPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.clientPanel.Size = new System.Drawing.Size(926, 639);
			this.clientPanel.TabIndex = 0;
			this.clientPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.clientPanel_Paint);
			// 
			// moduleClientPanel
			// 
			this.moduleClientPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.moduleClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.moduleClientPanel.Location = new System.Drawing.Point(0, 3);
			this.moduleClientPanel.Name = "moduleClientPanel";
			this.moduleClientPanel.Size = new System.Drawing.Size(926, 633);
			this.moduleClientPanel.TabIndex = 0;
			this.moduleClientPanel.OnPanelActivated += new System.EventHandler(this.moduleClientPanel_OnPanelActivated);
			this.moduleClientPanel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.moduleClientPanel_HelpRequested);
			this.moduleClientPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.moduleClientPanel_Paint);
			// 
			// toolStripLeft
			// 
			this.toolStripLeft.AllowMerge = false;
			this.toolStripLeft.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripLeft.Location = new System.Drawing.Point(0, 0);
			this.toolStripLeft.Name = "toolStripLeft";
			this.toolStripLeft.Size = new System.Drawing.Size(26, 645);
			this.toolStripLeft.Stretch = true;
			this.toolStripLeft.TabIndex = 0;
			this.toolStripLeft.Text = "toolStrip1";
			// 
			// toolStripRight
			// 
			this.toolStripRight.AllowMerge = false;
			this.toolStripRight.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripRight.Location = new System.Drawing.Point(0, 0);
			this.toolStripRight.Name = "toolStripRight";
			this.toolStripRight.Size = new System.Drawing.Size(26, 645);
			this.toolStripRight.Stretch = true;
			this.toolStripRight.TabIndex = 1;
			this.toolStripRight.Text = "toolStrip2";
			// 
			// menuStrip
			// 
			this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(984, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip";
			this.menuStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.menuStrip_Paint);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "C:\\Projekty\\inshop4_2_4\\bin\\Debug\\Manager\\help\\cs-CZ\\i4help.chm";
			// 
			// avDataGrid1
			// 
			this.avDataGrid1.AllowUserToAddRows = false;
			this.avDataGrid1.AllowUserToDeleteRows = false;
			this.avDataGrid1.AllowUserToOrderColumns = true;
			this.avDataGrid1.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(225)))), ((int)(((byte)(219)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.avDataGrid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.avDataGrid1.BackgroundColor = System.Drawing.SystemColors.Window;
			this.avDataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.avDataGrid1.CheckBoxesEnabled = false;
			this.avDataGrid1.Collection = null;
			this.avDataGrid1.ColumnHeaders = null;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.avDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.avDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.avDataGrid1.DefaultCellStyle = dataGridViewCellStyle3;
			this.avDataGrid1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.avDataGrid1.EmptyText = "nejsou záznamy";
			this.avDataGrid1.EnableSorting = true;
			this.avDataGrid1.Location = new System.Drawing.Point(165, 162);
			this.avDataGrid1.Name = "avDataGrid1";
			this.avDataGrid1.PageSize = 5000;
			this.avDataGrid1.ReadOnly = true;
			this.avDataGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.avDataGrid1.RowHeadersVisible = false;
			this.avDataGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.avDataGrid1.ShowEditingIcon = false;
			this.avDataGrid1.Size = new System.Drawing.Size(240, 150);
			this.avDataGrid1.SortDirection = Quaretix.InShop.Designer.GUI.Components.SortDirection.Ascending;
			this.avDataGrid1.SortedColumn = -1;
			this.avDataGrid1.TabIndex = 1;
			this.avDataGrid1.Text = "avDataGrid1";
			this.avDataGrid1.VirtualMode = true;
			this.avDataGrid1.VisibleColumns = null;
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 694);
			this.Controls.Add(this.toolStripContainer);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "frmMain";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text = "frmMain";
			this.Activated += new System.EventHandler(this.frmMain_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.LeftToolStripPanel.PerformLayout();
			this.toolStripContainer.RightToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.RightToolStripPanel.PerformLayout();
			this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.PerformLayout();
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.clientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.avDataGrid1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		/// <summary>
		/// Proměnná zapínající režim spuštění programů (standardní nebo debug)
		/// </summary>
		public bool DebugMode
		{
			get { return _debugMode; }
			set { _debugMode = value; }
		}

		public bool ForceUpdate
		{
			get { return _ForceUpdate; }
			set { _ForceUpdate = value; }
		}

		public bool CanSkipExistingObject
		{
			get { return _canSkipExistingObject; }
			set { _canSkipExistingObject = value; }
		}

		/// <summary>
		/// Vytváří grafické prostředí hlavního okna
		/// </summary>
		public void InitializeComponents()
		{
			// Runs from CreateUI after login: CoreMethodInvoker reaches the window through
			// Designer.frmMain, and the placement lookup below needs the Session that TryLogin
			// sets.
			Designer.frmMain = this;

			toolStripBottom.Visible = false;
			toolStripLeft.Visible = false;
			toolStripRight.Visible = false;

			clientPanel.Padding = new Padding(0, 0, 0, 0);

			Designer.Infrastructure.FormPlacementManager.LoadFormPlacement(this, Designer.Infrastructure.Session.UserAccount.IDAccount);
		}

		/// <summary>
		/// Zajišťuje vykreslení podkladu panelů s nástrojovými lištami
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripPanelPaint(object sender, PaintEventArgs e)
		{
			DoPaintBackgroundGradient(sender, e);
		}

		/// <summary>
		/// Obecná metoda vykreslující podklad
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoPaintBackgroundGradient(object sender, PaintEventArgs e)
		{
			// The gradient spans the sender's whole client rectangle while only the clip rectangle
			// is filled, so a partial repaint matches the full gradient; an empty clip is skipped.
			// The sender is used as a ScrollableControl, which all the panels and strips wired to
			// this method are.
			if (e != null && e.ClipRectangle.Height > 0 && e.ClipRectangle.Width > 0)
			{
				ColorElementData current = ThemeColorManager.GetColorElementData(ColorElement.Form);

				e.Graphics.FillRectangle(
					new System.Drawing.Drawing2D.LinearGradientBrush(
					(sender as ScrollableControl).ClientRectangle,
					current.FirstColor, current.SecondColor, current.GradientAngle),
					e.ClipRectangle);
			}
		}

		/// <summary>
		/// Vytváří objekty tvořící infrastrukturu aplikace
		/// </summary>
		public void CreateInfrastructure()
		{
			// Without a run mode, configuration and temporary files stay next to the program.
			CreateInfrastructure(Program.AppRunMode.singleuser);
		}

		/// <summary>
		/// Vytváří objekty tvořící infrastrukturu aplikace
		/// </summary>
		public void CreateInfrastructure(Program.AppRunMode runMode)
		{
			// Builds every shared service in dependency order and stores them in
			// Designer.Infrastructure; every later startup step reads that object. A missing
			// config.xml throws EConfigFileNoExists, and a non-numeric cache setting makes
			// Int32.Parse throw, so both stop startup.
			Designer.SetSplashStatusMessage("Vytvářím infrastrukturu...");

			#region Cesty k adresářum

			DesignerPaths DesignerPaths = new DesignerPaths();
			// The application root is the parent of the startup folder: a startup folder
			// "root\bin" gives "root". If no separator is left, as with a bare drive "C:", one is
			// appended to make "C:\".
			DesignerPaths.ApplicationRoot = Application.StartupPath.Substring(0, Application.StartupPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			// pridani lomitka
			if (DesignerPaths.ApplicationRoot.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
				DesignerPaths.ApplicationRoot = DesignerPaths.ApplicationRoot + System.IO.Path.DirectorySeparatorChar;

			// AppData
			string _appdata = Application.CommonAppDataPath;
			// Application.CommonAppDataPath creates a folder ending in the product version; it is
			// deleted here, ignoring failures, and only its parent is kept as Appdata.
			if (System.IO.Directory.Exists(_appdata))
			{
				try
				{
					System.IO.Directory.Delete(_appdata, true);
				}
				catch (Exception)
				{
				}
			}
			DesignerPaths.Appdata = _appdata.Substring(0, _appdata.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

			// LocalAppData
			string _local = Application.LocalUserAppDataPath;
			// The same is done for the per-user local folder, whose parent becomes LocalUser.
			if (System.IO.Directory.Exists(_local))
			{
				try
				{
					System.IO.Directory.Delete(_local, true);
				}
				catch (Exception)
				{
				}
			}
			DesignerPaths.LocalUser = _local.Substring(0, _local.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

			#region Nahrani konfiguraku

			string Config = DesignerPaths.ApplicationRoot;
			string tempPath = System.IO.Path.GetTempPath();
			string tempUserPath = System.IO.Path.GetTempPath();
			// In multiuser mode the configuration is read from the user's local folder and both
			// temporary roots become LocalUser\Temp; in singleuser mode the configuration sits
			// under the application root and the system temporary folder is used.
			if (runMode == Program.AppRunMode.multiuser)
			{
				Config = DesignerPaths.LocalUser;
				tempUserPath = System.IO.Path.Combine(DesignerPaths.LocalUser, "Temp");
				tempPath = System.IO.Path.Combine(DesignerPaths.LocalUser, "Temp");
			}

			DesignerPaths.Config = Config;

			string globalConfigPath = System.IO.Path.Combine(Config, "Config\\config.xml");
			ConfigManager ConfigManager = null;
			#endregion

			if (System.IO.File.Exists(globalConfigPath))
			{
				ConfigManager = new ConfigManager();
				ConfigManager.LoadConfig(globalConfigPath);
				// Bin, Modules and Languages are placed under the application root, Log under the
				// user's local folder, and Temp and Cache under the temporary roots chosen above.
				DesignerPaths.Bin = global::System.IO.Path.Combine(DesignerPaths.ApplicationRoot, ConfigManager.ReadValue("Shop.Directories", "Bin"));
				DesignerPaths.Modules = global::System.IO.Path.Combine(DesignerPaths.ApplicationRoot, ConfigManager.ReadValue("Shop.Directories", "Modules"));
				DesignerPaths.Languages = global::System.IO.Path.Combine(DesignerPaths.ApplicationRoot, ConfigManager.ReadValue("Shop.Directories", "Languages"));
				DesignerPaths.Log = global::System.IO.Path.Combine(DesignerPaths.LocalUser, ConfigManager.ReadValue("Shop.Directories", "Log"));
				DesignerPaths.Temp = global::System.IO.Path.Combine(tempUserPath, ConfigManager.ReadValue("Shop.Directories", "Temp"));
				DesignerPaths.Cache = global::System.IO.Path.Combine(tempPath, ConfigManager.ReadValue("Shop.Directories", "Cache"));
			}
			else
				throw new EConfigFileNoExists(globalConfigPath);

			// make the folders if they don't exist
			if (!System.IO.Directory.Exists(DesignerPaths.Appdata)) System.IO.Directory.CreateDirectory(DesignerPaths.Appdata);
			if (!System.IO.Directory.Exists(DesignerPaths.Log)) System.IO.Directory.CreateDirectory(DesignerPaths.Log);
			if (!System.IO.Directory.Exists(DesignerPaths.LocalUser)) System.IO.Directory.CreateDirectory(DesignerPaths.LocalUser);
			if (!System.IO.Directory.Exists(DesignerPaths.Temp)) System.IO.Directory.CreateDirectory(DesignerPaths.Temp);
			if (!System.IO.Directory.Exists(DesignerPaths.Cache)) System.IO.Directory.CreateDirectory(DesignerPaths.Cache);
			
			// A configuration with only a numbered connection section 0 gets a Default section
			// copied from it; WriteValue gets false as its last argument for the keys cs,
			// description and shopname and true for every other key.
			if (!ConfigManager.SectionExists("Shop.DatabaseLayer.ConnectionString.Default"))
				if (ConfigManager.SectionExists("Shop.DatabaseLayer.ConnectionString.0"))
				{
					System.Collections.Hashtable userKeys = ConfigManager.ReadValues("Shop.DatabaseLayer.ConnectionString.0");
					foreach (string key in userKeys.Keys)
					{
						bool written = true;
						switch (key.ToLower().Trim())
						{
							case "cs":
								written = false;
								break;
							case "description":
								written = false;
								break;
							case "shopname":
								written = false;
								break;
						}
						ConfigManager.WriteValue("Shop.DatabaseLayer.ConnectionString.Default", key, userKeys[key].ToString(), written);
					}
				}
			#endregion

			#region Nahrani logu
			LogObject LogObject = new LogObject(true, DesignerPaths.Log);
			#endregion

			#region Nahrani cache

			CacheManager CacheManager = new CacheManager(ConfigManager.ReadValue("Shop.Cache", "DiskImplementationName"), ConfigManager.ReadValue("Shop.Cache", "MemoryImplementationName"), DesignerPaths.Cache, DesignerPaths.Log, null);
			#endregion

			#region Nahrani DB enginu
			// The engine starts without a connection string; UpdateDBEngineConnectionString fills
			// it in for the chosen warehouse during login.
			DBEngine DBEngine = new DBEngine(string.Empty, string.Empty, LogObject, null, "Designer.CreateInfrastructure");
			#endregion

			#region Vytvoreni language manageru
			LanguageManager LanguageManager = new LanguageManager();
			LanguageManager.LanguageDirectory = DesignerPaths.Languages;
			#endregion

			#region Vytvoreni business coru
			Hashtable businessCoreSettings = new Hashtable();
			string businessCoreConfigPath = ConfigManager.ReadValue("Shop.Directories.BusinessCore", "Config");
			// A value containing a double backslash or a colon, such as a UNC share or a drive
			// path, is used as it is; anything else, such as "BusinessConfig", is taken relative
			// to the application root.
			if (businessCoreConfigPath.IndexOf(@"\\") >= 0 || businessCoreConfigPath.IndexOf(":") >= 0)
			{
				businessCoreSettings.Add("ConfigPath", businessCoreConfigPath);
			}
			else
			{
				businessCoreSettings.Add("ConfigPath", System.IO.Path.Combine(DesignerPaths.ApplicationRoot, businessCoreConfigPath));
			}

			BusinessCore BusinessCore = new BusinessCore(DBEngine, LogObject, CacheManager, businessCoreSettings);

			// The version of the running executable is handed to the business core, which checks
			// its configuration files against it.
			Version currentVersion = System.Reflection.Assembly.LoadFile(Application.ExecutablePath).GetName().Version;
			BusinessCore.CheckConfigVersion(currentVersion);

			// The business core removes the stored files of deleted products and categories
			// through this remover.
			BusinessCore.FileRemovers = new Quaretix.InShop.Designer.FilesRemoving.ManagerFileRemover(DBEngine);

			if (ConfigManager != null)
			{
				createCryptoProvider(BusinessCore, ConfigManager);
			}
			#endregion

			#region Nahrani config provideru

			ConfigManager GlobalAppSettings = new ConfigManager(true);
			// The global settings file lives in Appdata; when it is missing the settings object
			// stays empty, and SetDefaultCurrency later reads the default currency code from it.
			string AppSettingsFile = System.IO.Path.Combine(DesignerPaths.Appdata, ConfigManager.ReadValue("Shop.Files", "GlobalApplicationSettings"));
			if (System.IO.File.Exists(AppSettingsFile))
				GlobalAppSettings.LoadConfig(AppSettingsFile);
			#endregion

			#region Nahrani FormPlacementManager
			FormPlacementManager FormPlacementManager = new FormPlacementManager();
			FormPlacementManager.DBEngine = DBEngine;
			#endregion

			#region Nahrani ModuleManageru
			// The module manager raises loading progress, core method calls and client area
			// requests back into this form, and it gets the form's tool strips, menu and container
			// to place module items in.
			Designer.ModuleManager = new ModuleManager();
			Designer.ModuleManager.ModulesDirectory = DesignerPaths.Modules;
			Designer.ModuleManager.OnModuleLoading += new ModuleManager.ModuleLoad(ModuleManager_OnModuleLoading);
			Designer.ModuleManager.OnCoreActionArrived += new ModuleManager.CoreActionArrived(ModuleManager_OnCoreActionArrived);
			Designer.ModuleManager.CoreModuleName = Designer.ModuleName;
			Designer.ModuleManager.CoreModuleUniqueID = Designer.ModuleUniqueID;
			Designer.ModuleManager.OnClientAreaNeeded += new ModuleManager.ClientAreaNeeded(ModuleManager_OnClientAreaNeeded);
			Designer.ModuleManager.LeftToolStrip = toolStripLeft;
			Designer.ModuleManager.BottomToolStrip = toolStripBottom;
			Designer.ModuleManager.RightToolStrip = toolStripRight;
			Designer.ModuleManager.MenuStrip = menuStrip;
			Designer.ModuleManager.ToolStripContainer = toolStripContainer;
			#endregion

			#region Nahrani SQLConfigu
			SQLConfig SQLConfig = new SQLConfig(DBEngine);
			FormPlacementManager.SQLConfig = SQLConfig;
			// Priorities that are missing or not numbers leave the log object's own values
			// unchanged, because TryParse fails and nothing is assigned.
			LogObject.WMIEventsEnabled = ConfigManager.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1";
			int monitoringValue;
			if (int.TryParse(ConfigManager.ReadValue("Shop.Monitoring", "MinimalMessagePriority"), out monitoringValue))
				LogObject.MinimalMessagePriority = monitoringValue;

			if (int.TryParse(ConfigManager.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"), out monitoringValue))
				LogObject.MinimalSQLMessagePriority = monitoringValue;

			if (int.TryParse(ConfigManager.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"), out monitoringValue))
				LogObject.MinimalWMIMessagePriority = monitoringValue;

			LogObject.EnableCodeLogging = ConfigManager.ReadValue("Shop.Monitoring", "DeepFunctionLogging") == "1";

			#endregion

			#region Doplneni vlastnosti CacheManageru
			CacheManager.MaxCacheMemoryCapacity = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
			CacheManager.MaxCacheDiskCapacity = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));
			CacheManager.RemoveFactorMemory = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
			CacheManager.RemoveFactorDisk = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
			CacheManager.PriorityWeight = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
			CacheManager.UsageWeight = Int32.Parse(ConfigManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
			CacheManager.UseMemoryTableTypes = ConfigManager.ReadValue("Shop.Cache", "UseMemoryTableTypes") == "1";
			CacheManager.UseDiskTableTypes = ConfigManager.ReadValue("Shop.Cache", "UseDiskTableTypes") == "1";
			#endregion

			#region Nahrani managera infrastruktury designeru
			// From here on Designer.Infrastructure is set; the module manager and the
			// infrastructure are then linked both ways.
			Designer.Infrastructure = new DesignerInfrastructure(DBEngine, LogObject, CacheManager, ConfigManager, BusinessCore,
				LanguageManager, DesignerPaths, GlobalAppSettings, FormPlacementManager, SQLConfig, new GlobalUtils(), Designer.ModuleManager);

			// task service controller
			Designer.Infrastructure.TaskServiceController = new TaskServiceController();
			Designer.Infrastructure.TaskServiceController.Init(Designer.Infrastructure);

			// Both changes are passed on to every module as broadcast method calls.
			Designer.Infrastructure.OnActiveLanguageChanged += new EventHandler(Infrastructure_OnActiveLanguageChanged);
			Designer.Infrastructure.OnDefaultCurrencyChanged += new EventHandler(Infrastructure_OnDefaultCurrencyChanged);

			Designer.ModuleManager.DesignerInfrastructure = Designer.Infrastructure;
			Designer.Infrastructure.InterModuleMethodInvoker = Designer.ModuleManager.InterModuleMethodInvoker;
			// spravce uzivatelskych filtru sdileny ciselniky modulu
			Designer.Infrastructure.SetObjectToHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager, new FilterManager(Designer.Infrastructure));

			#endregion

			#region Help Provider

			Designer.Infrastructure.HelpProvider = helpProvider1;

			#endregion
		}

		private IInShopCryptoProvider createCryptoProvider(BusinessCore BusinessCore, ConfigManager ConfigManager)
		{
			try
			{
				// The type may be given as "TypeName, AssemblyName"; for "My.Provider, MyAsm" the
				// type becomes "My.Provider" and the assembly "MyAsm", unless the Assembly key
				// already names one. Without an assembly name no provider is created.
				string type = ConfigManager.ReadValue("Shop.CryptoProvider", "Type");
				if (String.IsNullOrEmpty(type))
					type = "IInShopCryptoProvider";
				string assemblyName = ConfigManager.ReadValue("Shop.CryptoProvider", "Assembly");
				// if AssemblyQualifiedName was specified, it is used to override assembly in file system
				if (type.Contains(","))
				{
					string[] fqat = type.Split(',');
					if (fqat.Length > 1)
					{
						type = fqat[0].Trim();
						if (String.IsNullOrEmpty(assemblyName))
							assemblyName = fqat[1].Trim();
					}
				}
				if (!String.IsNullOrEmpty(assemblyName))
				{
					System.Runtime.Remoting.ObjectHandle handle = Activator.CreateInstance(assemblyName, type);
					if (handle != null)
					{
						// An object that does not implement the provider interface leaves the
						// business core's CryptoProvider null; a provider that does is initialized
						// with the business core and this form before it is assigned.
						IInShopCryptoProvider cryptoProvider = handle.Unwrap() as IInShopCryptoProvider;
						if (cryptoProvider != null)
							cryptoProvider.Initialize(BusinessCore, this);
						BusinessCore.CryptoProvider = cryptoProvider;
					}
				}
				return null;
			}
			catch (Exception exc)
			{
				// Any failure is only logged at debug level and startup continues without a
				// provider; the provider reaches callers through BusinessCore.CryptoProvider, and
				// the return value is null on every path.
				BusinessCore.WriteMessage("Exception initializing CryptoProvider: " + exc.Message, 1, LogRequestType.DEBUG_NOT_NESTED);
				return null;
			}
		}


		private void Infrastructure_OnDefaultCurrencyChanged(object sender, EventArgs e)
		{
			// Sent to modules through the same broadcast target as language changes, with no extra
			// arguments.
			Designer.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_",
				"DefaultCurrencyChanged");
		}
		/// <summary>
		/// Nastavuje defaultní jazyk
		/// </summary>
		public void SetActiveLanguage()
		{
			//
			// Vyhledani jazyku z GlobalSettings nebo main-config (default [CS])
			//
			string ActiveLanguageTextID = Designer.Infrastructure.ConfigManager.ReadValue("Shop.Application", "DefaultLanguageID");
			// The default language is the first match of: the language saved in the account's SQL
			// configuration, the profile language whose external ID equals the configured
			// DefaultLanguageID (ignoring case), the business core's default when the profile has
			// no languages, the first profile language marked default, and finally the first
			// profile language. int.MinValue marks that no language was saved.
			int ActiveLanguageID = int.MinValue;

			#region Nastaveni defaultniho a aktivniho jazyku

			// Nacteni z profilu
			if (Designer.Infrastructure.SQLConfig.ValueExists("core.Settings", "ActiveLanguage"))
				ActiveLanguageID = Designer.Infrastructure.SQLConfig.ReadInteger("core.Settings", "ActiveLanguage");

			// Nastaveni jazyka do Infrastructure
			bool assigned;
			LayoutModule.LayoutModule layouModule = new LayoutModule.LayoutModule(Designer.Infrastructure.DbEngine, Designer.Infrastructure.LogObject, Designer.Infrastructure.CacheManager, Designer.Infrastructure.BusinessCore);

			LayoutModule.ProfileCollection profiles = layouModule.GetProfiles();
			
			// When several profiles are marked default, the last one becomes active because the
			// loop does not stop at the first.
			for (int i = 0; i < profiles.Count; i++)
			{
				if ((profiles[i] as LayoutModule.Profile).IsDefault)
				{
					Designer.Infrastructure.BusinessCore.ActiveProfile = profiles[i] as BusinessLayer.ISObjectBase;
				}
			}

			assigned = false;
			LayoutModule.ProfileLanguageCollection languages = (Designer.Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile).ProfileLanguages;
			if (ActiveLanguageID > 0)
			{
				// Nasetveni jazyka na profil
				for (int iLang = 0; iLang < languages.Count; iLang++)
					if (languages[iLang].IDLanguage == ActiveLanguageID)
					{
						Designer.Infrastructure.DefaultLanguage = languages[iLang].Language;
						assigned = true;
						break;
					}
			}

			if (!assigned)
			{

				for (int iLang = 0; iLang < languages.Count; iLang++)
					if (String.Compare(languages[iLang].Language.ISObject.ExternalID, ActiveLanguageTextID, true) == 0)
					{
						Designer.Infrastructure.DefaultLanguage = languages[iLang].Language;
						assigned = true;
						break;
					}
			}
			// Vyzvednuti korene
			if (!assigned && languages.Count == 0)
			{
				Designer.Infrastructure.DefaultLanguage = Designer.Infrastructure.BusinessCore.GetDefaultLanguage();
				assigned = true;
			}
			else if (!assigned)
			{
				// Vyzvednuti prvniho default jazyka
				for (int iLang = 0; iLang < languages.Count; iLang++)
					if (languages[iLang].IsDefault)
					{
						Designer.Infrastructure.DefaultLanguage = languages[iLang].Language;
						assigned = true;
						break;
					}
			}
			// This last fallback can only run with at least one language, since an empty list was
			// assigned the business core's default above.
			if (!assigned)
				Designer.Infrastructure.DefaultLanguage = languages[0].Language;

			// Jazyk z globalnich parametru programu
			bool active = false;
			// The active language is the saved one when the profile still has it; otherwise it
			// equals the default language chosen above.
			if (ActiveLanguageID > 0)
			{
				// Nasetveni jazyka na profil
				for (int iLang = 0; iLang < languages.Count; iLang++)
					if (languages[iLang].IDLanguage == ActiveLanguageID)
					{
						Designer.Infrastructure.ActiveLanguage = languages[iLang].Language;
						active = true;
						break;
					}
			}
			if (!active)
			{
				Designer.Infrastructure.ActiveLanguage = Designer.Infrastructure.DefaultLanguage;
			}

			#endregion
		}

		private void Infrastructure_OnActiveLanguageChanged(object sender, EventArgs e)
		{
			// Modules receive the new active language as the argument of the broadcast call.
			Designer.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_",
				"ActiveLanguageChanged", Designer.Infrastructure.ActiveLanguage);
		}

		// Spravci modulu
		public void CreateMenuItems()
		{
			Designer.ModuleManager.CreateMenuItems();
			// The Debug menu is added only when DebugMode was set before CreateUI; the stop item
			// starts disabled.
			if (_debugMode)
			{
				ToolStripMenuItem debugMenu = new ToolStripMenuItem("Debug");
				debugMenu.Name = "DebugMenuItem";
				menuStrip.Items.Add(debugMenu);
				
				ToolStripMenuItem profilerStart = new ToolStripMenuItem("Profile start", null, profileStartMenuClick);
				profilerStart.Name = "ProfileStart";
				debugMenu.DropDownItems.Add(profilerStart);

				ToolStripMenuItem profilerStop = new ToolStripMenuItem("Profile stop", null, profileStopMenuClick);
				profilerStop.Name = "ProfileStop";
				profilerStop.Enabled = false;
				debugMenu.DropDownItems.Add(profilerStop);
			}
		}

		private void profileStartMenuClick(object sender, EventArgs args)
		{
		}

		private void profileStopMenuClick(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Returns null when the Debug menu does not exist, as when debug mode is off, or when no
		/// item has the given name.
		/// </summary>
		private ToolStripMenuItem getDebugMenuItem(string name)
		{
			ToolStripMenuItem debugMenu = null;
			foreach (ToolStripMenuItem menu in menuStrip.Items)
			{
				if (menu.Name == "DebugMenuItem")
				{
					debugMenu = menu;
					break;
				}
			}
			
			if (debugMenu != null)
			{
				foreach (ToolStripMenuItem item in debugMenu.DropDownItems)
				{
					if (item.Name == name)
						return item;
				}
			}
			return null;
		}

		public void CreateTreeItemsInContentPanel()
		{
			// The module manager's collected tree items are handed to the ContentPanel module to
			// build its tree.
			Designer.ModuleManager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", Designer.ModuleManager.TreeItems);
		}

		public void CreateToolBars()
		{
			// Saved toolbar settings are applied only after all toolbars exist.
			Designer.ModuleManager.CreateToolBars();
			Designer.ModuleManager.LoadToolBarSettings();
		}

		private void ModuleManager_OnClientAreaNeeded(object sender, DesignerModuleLayoutType mi, ref ScrollableControl clientArea)
		{
			// Client goes to the module panel; Content, Detail, Footer, Header and TraySearchArea
			// go to the form itself; Left, Right and Toolbar go to the matching tool strip panels;
			// any other layout goes to the client panel.
			switch (mi)
			{
				case DesignerModuleLayoutType.Client:
					clientArea = moduleClientPanel;
					break;
				case DesignerModuleLayoutType.Content:
				case DesignerModuleLayoutType.Detail:
				case DesignerModuleLayoutType.Footer:
				case DesignerModuleLayoutType.Header:
					clientArea = this;
					break;
				case DesignerModuleLayoutType.Left:
					clientArea = toolStripContainer.LeftToolStripPanel;
					break;
				case DesignerModuleLayoutType.Right:
					clientArea = toolStripContainer.RightToolStripPanel;
					break;
				case DesignerModuleLayoutType.Toolbar:
					clientArea = toolStripContainer.TopToolStripPanel;
					break;
				case DesignerModuleLayoutType.TraySearchArea:
					clientArea = this;
					break;
				default:
					clientArea = this.clientPanel;
					break;
			}
		}

		private void ModuleManager_OnCoreActionArrived(object sender, string methodName, ref object result, params object[] parameters)
		{
			// A new invoker is made for each call; the result goes back to the module manager
			// through the ref parameter.
			CoreMethodInvoker invoker = new CoreMethodInvoker();
			result = invoker.InvokeMethod(methodName, parameters);
		}

		private void UpdateDBEngineConnectionString(int connectionStringID)
		{
			// The section's CS template has %SQLSERVER%, %DATABASENAME%, %UID% and %PWD% replaced
			// by the section's own values, so "Data Source=%SQLSERVER%" with SQLSERVER "srv\inst"
			// becomes "Data Source=srv\inst".
			string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", connectionStringID);
			string connectionString = Designer.Infrastructure.ConfigManager.ReadValue(section, "CS");
			connectionString = connectionString.Replace(string.Format("%{0}%", "SQLSERVER"), Designer.Infrastructure.ConfigManager.ReadValue(section, "SQLSERVER"));
			connectionString = connectionString.Replace(string.Format("%{0}%", "DATABASENAME"), Designer.Infrastructure.ConfigManager.ReadValue(section, "DATABASENAME"));
			connectionString = connectionString.Replace(string.Format("%{0}%", "UID"), Designer.Infrastructure.ConfigManager.ReadValue(section, "UID"));
			connectionString = connectionString.Replace(string.Format("%{0}%", "PWD"), Designer.Infrastructure.ConfigManager.ReadValue(section, "PWD"));
			System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
			string personalDataKeyPassword = Designer.Infrastructure.ConfigManager.ReadValue(section, "PersonalDataKeyPassword");
			// This application name is what CheckConnection counts connected workstations by, so
			// the licence limit on managers depends on it.
			builder.ApplicationName = "QuaretixInShopManager";
			connectionString = builder.ConnectionString;
			Designer.Infrastructure.DbEngine.ConnectionString = connectionString;
			Designer.Infrastructure.DbEngine.PersonalDataKeyPassword = personalDataKeyPassword;
			// CheckDatabaseServer and the status bar read the warehouse section through this
			// index.
			Designer.Infrastructure.WarehouseIndex = connectionStringID;
		}

		public void LoadConfigFromDatabaseForAccount(int accountID)
		{
			// The splash shows "first name surname", trimmed, when the account has a subject with
			// an address, and the user name otherwise.
			string userName;
			var account = Designer.Infrastructure.BusinessCore.UserSession.UserAccount;
			if (account.Subject != null && account.Subject.ContactAddress != null)
				userName = string.Format("{0} {1}", account.Subject.ContactAddress.FirstName, account.Subject.ContactAddress.Surname).Trim();
			else
				userName = account.Username;
			Designer.SetSplashStatusMessage(string.Format(Designer.Infrastructure.LanguageManager.GetString(31), userName));
			// The SQL configuration must be loaded for the account before SetActiveLanguage and
			// frmMain_Load read saved values from it.
			Designer.Infrastructure.SQLConfig.AccountID = accountID;
			Designer.Infrastructure.SQLConfig.LoadConfig();
		}

		public bool DoLogin(string uid, string pwd, int warehouseIndex)
		{
			return DoLogin(uid, pwd, warehouseIndex, true);
		}

		public bool DoLogin(string uid, string pwd, int warehouseIndex, bool starting)
		{
			Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1975));
			Cursor.Current = Cursors.Default;
			WarehouseHelper warehouseHelper = new WarehouseHelper(Designer.Infrastructure);
			warehouseInfo = null;
			// -1 opens warehouse selection with the caller's starting flag and -2 with starting
			// false; an index inside the list uses that warehouse directly; any other value, such
			// as 5 with three warehouses, starts over with -1.
			if (warehouseIndex == -1)
			{
				if (!warehouseHelper.SelectWarehouse(out warehouseInfo, out warehouseIndex, starting))
					return false;
			}
			else if (warehouseIndex == -2)
			{
				if (!warehouseHelper.SelectWarehouse(out warehouseInfo, out warehouseIndex, false))
					return false;
			}
			else if (warehouseIndex >= 0 && warehouseIndex <= warehouseHelper.Warehouses.Count - 1)
			{
				warehouseInfo = warehouseHelper.Warehouses[warehouseIndex];
			}
			else
				return DoLogin(uid, pwd, -1);

			bool result = false;
			bool finished = false;
			// A login and password remembered for the warehouse replace the passed ones, but only
			// when both are non-empty; with none given, the automatic login from the configuration
			// is tried next.
			if (warehouseInfo.UserLogin != string.Empty && warehouseInfo.UserPassword != string.Empty)
			{
				uid = warehouseInfo.UserLogin;
				pwd = warehouseInfo.UserPassword;
			}
			if (uid == string.Empty && pwd == string.Empty)
			{
				if (Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "AutomaticLogin") == "1")
				{
					uid = Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
					pwd = Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
				}
			}

			frmLogin loginForm = new frmLogin();
			try
			{
				loginForm.WarehouseName = warehouseInfo.WarehouseName;
				loginForm.ServerName = warehouseInfo.DBServerName;
				while (!finished)
				{
					// 0 = zruseno, 1 = z dialogu, 2 = predane udaje
					int loginSource = 0;
					// Holding Ctrl ignores any given credentials, and holding Shift shows the
					// dialog even when they exist; otherwise given credentials are tried without a
					// dialog.
					bool credentialsGiven = (uid != string.Empty || pwd != string.Empty) && (Control.ModifierKeys & Keys.Control) != Keys.Control;
					if (!credentialsGiven || (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
					{
						if (loginForm.ShowDialog() == DialogResult.OK)
						{
							// A remembered login is written to the warehouse's connection section
							// and config.xml is saved at once.
							if (loginForm.RememberLogin)
							{
								warehouseInfo.UserLogin = loginForm.Username;
								warehouseInfo.UserPassword = loginForm.Password;
								string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", warehouseIndex);
								Designer.Infrastructure.ConfigManager.WriteValue(section, "BusinessLayerUID", warehouseInfo.UserLogin.Trim(), true);
								Designer.Infrastructure.ConfigManager.WriteValue(section, "BusinessLayerPWD", warehouseInfo.UserPassword.Trim(), true);
								string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
								Designer.Infrastructure.ConfigManager.SaveConfig(configPath);
							}
							loginSource = 1;
						}
					}
					else
						loginSource = 2;

					if (loginSource != 0)
					{
						// TryLogin returns 1 on success, 0 to try again, and 2 to go back to
						// warehouse selection, which here is a nested DoLogin with starting false;
						// any other value ends the login as failed.
						short loginResult = TryLogin(loginSource == 1 ? loginForm.Username : uid, loginSource == 1 ? loginForm.Password : pwd, warehouseIndex);
						if (loginResult == 1)
						{
							loginForm.SaveLastUsername();
							Designer.Infrastructure.BusinessCore.UserSession.UserNest = Designer.Infrastructure.BusinessCore.GetNest("Server");
							result = true;
							finished = true;
						}
						else if (loginResult == 0)
							finished = false;
						else if (loginResult == 2)
						{
							result = DoLogin(uid, pwd, -1, false);
							finished = true;
						}
						else
						{
							finished = true;
							result = false;
						}
					}
					else
						finished = true;
					// Clearing the credentials makes every later pass through the loop show the
					// dialog, so a failed automatic login falls back to asking the user.
					pwd = uid = string.Empty;
				}
			}
			finally
			{
				loginForm.Dispose();
			}
			return result;
		}

		/// <summary>
		/// "/upgradeallowed" yields the name itself and counts as true, "upgradeallowed=1" is true,
		/// and "upgradeallowed=0" or an absent parameter is false.
		/// </summary>
		private static bool GetBoolAppParam(string aName)
		{
			string value = GetAppParam(aName);
			if (string.IsNullOrEmpty(value))
				return false;
			return value == "1" || value.ToLower() == aName.ToLower();
		}

		/// <summary>
		/// Reads the process command line, whose first entry is the program path. Accepted forms
		/// are "name=value" (split at the first '=' only, so the value may contain more), "/name",
		/// "-name" and a bare "name", all compared without case; the first match wins.
		/// </summary>
		private static string GetAppParam(string aName)
		{
			string[] args = Environment.GetCommandLineArgs();
			if (args == null)
				return null;
			foreach (string arg in args)
			{
				if (arg.Contains("="))
				{
					string[] parts = arg.Split(new char[] { '=' }, 2);
					if (parts[0].ToLower() == aName.ToLower())
						return parts[1];
				}
				else if (arg.StartsWith("/"))
				{
					if (arg.ToLower() == "/" + aName.ToLower())
						return aName;
				}
				else if (arg.StartsWith("-"))
				{
					if (arg.ToLower() == "-" + aName.ToLower())
						return aName;
				}
				else if (arg.ToLower() == aName.ToLower())
					return aName;
			}
			return null;
		}

		private short CheckVersion(string uid, string pwd, int warehouseIndex)
		{
			// Returns 0 to go on with login and 1 to stop; TryLogin turns a 1 into a return to
			// warehouse selection.
			InshopInstaller.VersionInfo dbVersion = default(InshopInstaller.VersionInfo);
			Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1650));
			Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			bool upgradeAllowed = GetBoolAppParam("upgradeallowed");
			string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
			InshopInstaller installer = new InshopInstaller(configPath, warehouseIndex.ToString(), uid, pwd);
			installer.CanContinueOnExistingObject = _canSkipExistingObject;
			EnumVersionStatus status = installer.CheckVersion(appVersion.Major, appVersion.Minor, appVersion.Build, ref dbVersion);
			// With ForceUpdate set, an up-to-date database is sent through the data upgrade below.
			if (status == EnumVersionStatus.UpToDate && _ForceUpdate)
				status = EnumVersionStatus.NeedUpgradeData;

			switch (status)
			{
				case EnumVersionStatus.NotInstalled:
					installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
					try
					{
						installer.RunInstall(uid, pwd, appVersion.Major, appVersion.Minor, appVersion.Build);
					}
					catch (EInstallDataError)
					{
						// When installing the data fails, the user may save the installer's
						// protocol.xml from the local application data folder; the method still
						// returns 1.
						if (MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString(3521), Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							SaveFileDialog saveDialog = new SaveFileDialog();
							saveDialog.Filter = "Protokoly|*.xml";
							if (saveDialog.ShowDialog() == DialogResult.OK)
							{
								string protocolPath = System.IO.Path.Combine(Application.LocalUserAppDataPath, "protocol.xml");
								if (System.IO.File.Exists(protocolPath))
								{
									try
									{
										System.IO.File.Copy(protocolPath, saveDialog.FileName);
									}
									catch (UnauthorizedAccessException exc)
									{
										// An access error while copying offers a restart with
										// raised rights, but only to a non-administrator on a
										// system that allows raising rights; otherwise the error
										// is just shown.
										if (OSSecurity.IsAdmin() || !OSSecurity.RightsElevationAllowed)
										{
											MessageBox.Show(exc.Message, Designer.Infrastructure.LanguageManager.GetString(3522), MessageBoxButtons.OK, MessageBoxIcon.Hand);
										}
										else if (MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString(3523) + "\n" + exc.Source + "\n" + exc.Message,
											Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
										{
											if (OSSecurity.RestartElevated(false, true))
												Application.ExitThread();
										}
									}
								}
							}
						}
						return 1;
					}
					catch (Exception exc)
					{
						MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()), Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return 1;
					}
					return 0;

				case EnumVersionStatus.NeedUpgrade:
					// The question is skipped when the command line allows upgrades.
					if (!upgradeAllowed && StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(2134), Designer.Infrastructure.LanguageManager.GetString(2135),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, Designer.Infrastructure.LanguageManager) != DialogResult.Yes)
						return 1;

					// At most two passes: the second happens only after a password policy failure
					// on the first.
					int attempt = 0;
					while (attempt <= 1)
					{
						// Databases older than 4.7.10 get a newly generated personal data key
						// password, while newer ones must already have a valid one, which the user
						// may have to type in.
						bool olderThanEncryption = dbVersion.CompareTo(new InshopInstaller.VersionInfo(4, 7, 10)) < 0;
						short passwordResult;
						if (olderThanEncryption)
							passwordResult = CheckOrCreatePersonalDataKeyPassword(installer);
						else
							passwordResult = CheckOrInsertPersonalDataKeyPassword(installer);
						if (passwordResult != 0)
							return passwordResult;

						installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
						try
						{
							installer.Upgrade(uid, pwd, appVersion.Major, appVersion.Minor, appVersion.Build);
							return 0;
						}
						catch (Exception exc)
						{
							// A failure whose message, or whose inner exception's message,
							// contains both "policy" and "complex" is taken as a rejected
							// password; for a database older than 4.7.10 on the first pass the
							// password is reset and the upgrade retried with a new one.
							bool passwordPolicyError = (exc.Message.Contains("policy") && exc.Message.Contains("complex"))
								|| (exc.InnerException != null && exc.InnerException.Message.Contains("policy") && exc.InnerException.Message.Contains("complex"));
							if (passwordPolicyError && olderThanEncryption && attempt == 0)
							{
								Designer.Infrastructure.BusinessCore.ResetPersonalDataKeyPassword();
								if (warehouseInfo != null)
									warehouseInfo.PersonalDataKeyPassword = null;
								attempt++;
							}
							else
							{
								MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()), Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return 1;
							}
						}
					}
					return 0;

				case EnumVersionStatus.NeedUpgradeData:
					// Called before the upgrade in both the data upgrade and up-to-date cases.
					installer.SpecialUpgradeDb();
					installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
					try
					{
						InshopInstaller.VersionInfo targetVersion = new InshopInstaller.VersionInfo(appVersion.Major, appVersion.Minor, appVersion.Build);
						installer.UpgradeData(uid, pwd, string.Empty, targetVersion);
						// After the data upgrade the personal data key password must check out; a
						// non-zero result is passed on before the password rehash check runs.
						short passwordResult = CheckOrInsertPersonalDataKeyPassword(installer);
						if (passwordResult != 0)
							return passwordResult;
						installer.CheckPasswordsRehashed();
					}
					catch (Exception exc)
					{
						MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()), Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return 1;
					}
					return 0;

				case EnumVersionStatus.NeedTransformData:
					installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
					try
					{
						// The transformation starts from the database version the check reported.
						installer.UpgradeTransformData(dbVersion);
						short passwordResult = CheckOrInsertPersonalDataKeyPassword(installer);
						if (passwordResult != 0)
							return passwordResult;
						installer.CheckPasswordsRehashed();
					}
					catch (Exception exc)
					{
						MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()), Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return 1;
					}
					return 0;

				case EnumVersionStatus.NewerDatabase:
					Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1654));
					StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(1654), Designer.Infrastructure.LanguageManager.GetString(1655),
						MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
					// A database newer than the program always stops the login.
					return 1;

				case EnumVersionStatus.UpToDate:
					installer.SpecialUpgradeDb();
					if (SpecialUpgradeData)
					{
						installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
						try
						{
							installer.SpecialUpgradeData(uid, pwd);
						}
						catch (Exception exc)
						{
							MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()), Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							// A failed special data upgrade is shown but returns 0, so login still
							// goes on.
							return 0;
						}
					}
					// Even an up-to-date database must have a valid personal data key password
					// before login continues.
					short checkResult = CheckOrInsertPersonalDataKeyPassword(installer);
					if (checkResult != 0)
						return checkResult;
					installer.CheckPasswordsRehashed();
					return 0;

				default:
					return 0;
			}
		}

		private short CheckOrCreatePersonalDataKeyPassword(InshopInstaller installer)
		{
			// Acts only when the business core has no password. A non-administrator either exits
			// when raising rights is not allowed, or is asked to restart with raised rights;
			// declining or a failed restart continues in the current process.
			if (string.IsNullOrEmpty(Designer.Infrastructure.BusinessCore.PersonalDataKeyPassword))
			{
				if (!OSSecurity.IsAdmin())
				{
					string message;
					if (!OSSecurity.RightsElevationAllowed)
					{
						message = Designer.Infrastructure.LanguageManager.GetString("errUpgradeRequiresRightsElevation");
						MessageBox.Show(message, Designer.Infrastructure.LanguageManager.GetString(3522), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Application.ExitThread();
						return 1;
					}
					message = Designer.Infrastructure.LanguageManager.GetString("msgUpgradeRequiresRightsElevationAndWillBeRestarted");
					if (MessageBox.Show(message, Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
					{
						if (OSSecurity.RestartElevated(false, true))
						{
							Application.ExitThread();
							return 1;
						}
					}
				}
				if (warehouseInfo != null)
				{
					// An existing warehouse password is never overwritten: the method throws
					// instead. The new random password goes to the warehouse record, which is
					// saved, to the business core and to the installer.
					if (!string.IsNullOrEmpty(warehouseInfo.PersonalDataKeyPassword))
						throw new ArgumentException("Pozor, přepisuje se již existující heslo.");
					warehouseInfo.PersonalDataKeyPassword = BusinessLayer.Encryption.AesEncryption.GenerateRNGPassword(24);
					Designer.Infrastructure.BusinessCore.PersonalDataKeyPassword = warehouseInfo.PersonalDataKeyPassword;
					FullWarehouseInfo.SaveExistingWarehouse(Designer.Infrastructure, warehouseInfo);
					installer.PersonalDataKeyPassword = warehouseInfo.PersonalDataKeyPassword;
				}
				else
					throw new EInstallError("Heslo nelze uložit. Chybí informace o datovém skladu!");
			}
			return 0;
		}

		private short CheckOrInsertPersonalDataKeyPassword(InshopInstaller installer)
		{
			EnumCheckPersonalDataKeyPassword checkResult;
			string password = Designer.Infrastructure.BusinessCore.PersonalDataKeyPassword;
			string enteredPassword = null;
			// Loops until the installer accepts the password. The reason selects the message key:
			// "errPersonalDataKeyPassword" + "invalid" + "_RequiresRightsElevation" gives
			// "errPersonalDataKeyPasswordinvalid_RequiresRightsElevation".
			while ((checkResult = installer.CheckPersonalDataKeyPassword(password)) != EnumCheckPersonalDataKeyPassword.Valid)
			{
				string reason = "missing";
				if (checkResult == EnumCheckPersonalDataKeyPassword.Invalid)
					reason = "invalid";

				if (!OSSecurity.IsAdmin())
				{
					string message;
					if (!OSSecurity.RightsElevationAllowed)
					{
						message = Designer.Infrastructure.LanguageManager.GetString("errPersonalDataKeyPassword" + reason + "_RequiresRightsElevation");
						MessageBox.Show(message, Designer.Infrastructure.LanguageManager.GetString(3522), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Application.ExitThread();
						return 1;
					}
					message = Designer.Infrastructure.LanguageManager.GetString("errPersonalDataKeyPassword" + reason + "_RightsElevationRequiredAndWillBeRestarted");
					if (MessageBox.Show(message, Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
					{
						if (OSSecurity.RestartElevated(false, true))
						{
							Application.ExitThread();
							return 1;
						}
					}
				}

				string caption = Designer.Infrastructure.LanguageManager.GetString(0);
				string prompt = Designer.Infrastructure.LanguageManager.GetString("errPersonalDataKeyPassword" + reason);
				string query = Designer.Infrastructure.LanguageManager.GetString("queryInsertPersonalDataKeyPassword");
				if (InputQuery.Show(caption, prompt, prompt, query, string.Empty, Designer.Infrastructure, out enteredPassword))
				{
					// A rejected entry becomes the password checked at the top of the loop, which
					// fails again and asks once more; cancelling the input returns 1.
					password = enteredPassword;
					if (installer.CheckPersonalDataKeyPassword(enteredPassword) == EnumCheckPersonalDataKeyPassword.Valid)
					{
						// An accepted password is stored in the business core, the installer and
						// the saved warehouse record; without a warehouse record it cannot be
						// saved and the method throws.
						Designer.Infrastructure.BusinessCore.PersonalDataKeyPassword = password;
						installer.PersonalDataKeyPassword = password;
						if (warehouseInfo != null)
						{
							warehouseInfo.PersonalDataKeyPassword = password;
							FullWarehouseInfo.SaveExistingWarehouse(Designer.Infrastructure, warehouseInfo);
						}
						else
							throw new EInstallError("Heslo nelze uložit. Chybí informace o datovém skladu!");
						return 0;
					}
				}
				else
					return 1;
			}
			return 0;
		}

		private short ApplySqlPatches(string uid, string pwd, int warehouseIndex)
		{
			try
			{
				Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
				InshopInstaller installer = new InshopInstaller(configPath, warehouseIndex.ToString(), uid, pwd);
				installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
				installer.ApplySqlPatches(appVersion);
				return 0;
			}
			catch (Exception exc)
			{
				// On a failed patch the user chooses: No stops the login with 1, Yes goes on with
				// 0.
				DialogResult result = StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(1653),
					Designer.Infrastructure.LanguageManager.GetString("msgSqlPatchFailed") + "\r\n<p>" + exc.Message + "</p>\r\n\r\n<p>" + exc.StackTrace + "</p>",
					MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
				if (result == DialogResult.No)
					return 1;
				return 0;
			}
		}

		private short FixDBPermission(int warehouseIndex, string saUser, string saPassword)
		{
			try
			{
				string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
				// Runs with the sa login and password taken from the command line; TryLogin
				// ignores this method's result.
				InshopInstaller installer = new InshopInstaller(configPath, warehouseIndex.ToString(), true, saUser, saPassword);
				installer.OnProgressInstall += new InshopInstaller.ProgressInstall(installer_OnProgressInstall);
				installer.FixDBPermission();
				return 0;
			}
			catch (Exception exc)
			{
				DialogResult result = StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(1653),
					Designer.Infrastructure.LanguageManager.GetString("msgSqlPatchFailed") + "\r\n<p>" + exc.Message + "</p>\r\n\r\n<p>" + exc.StackTrace + "</p>",
					MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
				if (result == DialogResult.No)
					return 1;
				return 0;
			}
		}

		private void installer_OnProgressInstall(int Value, int Max, string Description)
		{
			// The percent uses integer division: value 3 of 8 gives 300 / 8 = 37, shown as
			// "(37%)". A Max of 0 shows nothing, which keeps the division from reaching zero.
			if (Max > 0)
				Designer.SetSplashStatusMessage(Description + "  (" + Convert.ToInt32(100 * Value / Max).ToString() + "%)");
		}

		private bool IsUserWithAccess(Account account)
		{
			// Administrators and merchants always get in; other accounts need an access group.
			if (account.IsAdmin)
				return true;
			if (account.IsMerchant)
				return true;
			return account.AccessGroup != null;
		}

		private short TryLogin(string uid, string pwd, int warehouseIndex)
		{
			// Steps run in this order: connection string, server reachability and licence count,
			// database version, optional permission fix, SQL patches, data conversion, and only
			// then the business login.
			UpdateDBEngineConnectionString(warehouseIndex);
			try
			{
				CheckDatabaseServer();
			}
			catch (EdbExists)
			{
				string serverName = Designer.Infrastructure.ConfigManager.ReadValue(string.Format("Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex), "SQLSERVER");
				MessageBox.Show(string.Format(GetLocalizedString(2138), serverName), GetLocalizedString(0), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// An unreachable server or too many connected managers sends the user back to
				// warehouse selection.
				return 2;
			}
			catch (ENetVersionNotsupported exc)
			{
				MessageBox.Show(exc.Message, GetLocalizedString(0), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return 2;
			}

			if (CheckVersion(uid, pwd, warehouseIndex) != 0)
				return 2;

			bool fixPermissions = GetBoolAppParam("fixdbpermission") || GetBoolAppParam("fixdbpermissions");
			if (fixPermissions)
			{
				string saUser = GetAppParam("sa");
				string saPassword = GetAppParam("pwd");
				FixDBPermission(warehouseIndex, saUser, saPassword);
			}

			if (ApplySqlPatches(uid, pwd, warehouseIndex) != 0)
				return 2;

			if (!CheckDataConversionFinished(uid, pwd, warehouseIndex))
			{
				MessageBox.Show(GetLocalizedString("errDataConversionNotFinished"), GetLocalizedString(0), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return 2;
			}

			short result = 0;
			Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(23));
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// After a successful login the account must pass IsUserWithAccess before the
				// database session context is registered.
				Designer.Infrastructure.Session = Designer.Infrastructure.BusinessCore.Login(uid, pwd);
				if (!IsUserWithAccess(Designer.Infrastructure.Session.UserAccount))
					throw new EAccountHasNotRight();
				Designer.Infrastructure.BusinessCore.RegisterDBSessionContext();
				result = 1;
			}
			catch (EInvalidPassword)
			{
				StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25), Designer.Infrastructure.LanguageManager.GetString(24),
					MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
				// A wrong password opens the login dialog again through AskForLogin, which calls
				// TryLogin itself; success there counts as 1, cancelling as 2.
				if (AskForLogin(warehouseIndex, uid, false))
					result = 1;
				else
					result = 2;
			}
			catch (EDisabledAccount)
			{
				// A disabled account, missing rights, an unknown account or any other error
				// returns 0, so DoLogin shows the dialog again.
				StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25), string.Format(Designer.Infrastructure.LanguageManager.GetString(26), uid),
					MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
			}
			catch (EAccountHasNotRight)
			{
				StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25), string.Format(Designer.Infrastructure.LanguageManager.GetString("AccountHasNotAccess"), uid),
					MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
			}
			catch (EAccountNotFound)
			{
				StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25), string.Format(Designer.Infrastructure.LanguageManager.GetString(27), uid),
					MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
			}
			catch (EUserAlreadyLogin)
			{
				// A user who is already logged in is treated as a successful login.
				result = 1;
			}
			catch (Exception exc)
			{
				StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25), string.Format(Designer.Infrastructure.LanguageManager.GetString(28), exc.ToString()),
					MessageBoxButtons.OK, MessageBoxIcon.Hand, Designer.Infrastructure.LanguageManager);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			return result;
		}

		private bool CheckDataConversionFinished(string uid, string pwd, int warehouseIndex)
		{
			Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
			InshopInstaller installer = new InshopInstaller(configPath, warehouseIndex.ToString(), uid, pwd);
			InshopInstaller.VersionInfo dbVersion = default(InshopInstaller.VersionInfo);
			EnumVersionStatus status = installer.CheckVersion(appVersion.Major, appVersion.Minor, appVersion.Build, ref dbVersion);
			// Only a database that still needs data transformation and is not a server version
			// reports the conversion as unfinished.
			return !(status == EnumVersionStatus.NeedTransformData && !dbVersion.IsServer);
		}

		private bool AskForLogin(int warehouseIndex, string userName, bool starting)
		{
			bool finished = false;
			frmLogin loginForm = new frmLogin();
			// Without a chosen warehouse no dialog is shown and false is returned.
			if (warehouseInfo != null)
			{
				try
				{
					loginForm.WarehouseName = warehouseInfo.WarehouseName;
					loginForm.ServerName = warehouseInfo.DBServerName;
					while (!finished)
					{
						if (loginForm.ShowDialog() == DialogResult.OK)
						{
							if (loginForm.RememberLogin)
							{
								warehouseInfo.UserLogin = loginForm.Username;
								warehouseInfo.UserPassword = loginForm.Password;
								string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", warehouseIndex);
								Designer.Infrastructure.ConfigManager.WriteValue(section, "BusinessLayerUID", warehouseInfo.UserLogin.Trim(), true);
								Designer.Infrastructure.ConfigManager.WriteValue(section, "BusinessLayerPWD", warehouseInfo.UserPassword.Trim(), true);
								string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml");
								Designer.Infrastructure.ConfigManager.SaveConfig(configPath);
							}
							// Results 0 and 2 both show the dialog again, 1 completes the login,
							// and cancelling the dialog ends the loop with false; exceptions are
							// logged and also give false.
							switch (TryLogin(loginForm.Username, loginForm.Password, warehouseIndex))
							{
								case 0:
									finished = false;
									break;
								case 1:
									loginForm.SaveLastUsername();
									Designer.Infrastructure.BusinessCore.UserSession.UserNest = Designer.Infrastructure.BusinessCore.GetNest("Server");
									return true;
								case 2:
									finished = false;
									break;
								default:
									finished = true;
									break;
							}
						}
						else
							finished = true;
					}
				}
				catch (Exception exc)
				{
					Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
				}
				finally
				{
					loginForm.Dispose();
				}
			}
			return false;
		}

		public void LoadModules()
		{
			Designer.ModuleManager.LoadModules();
		}

		private void ModuleManager_OnModuleLoading(object sender, ModuleLoadEventArgs e)
		{
			// Splash text from string 30, given the module's number, the total count and the
			// module's file name.
			Designer.SetSplashStatusMessage(string.Format(Designer.Infrastructure.LanguageManager.GetString(30), e.ModuleNo, e.TotalCount, System.IO.Path.GetFileName(e.ModuleFileName)));
		}

		private void UpdateUserNameAndShopNameInStatusBar()
		{
			// Needs the StatusBar module, so it runs last in CreateUI, after the modules exist.
			var account = Designer.Infrastructure.BusinessCore.UserSession.UserAccount;
			if (account.Subject != null && account.Subject.ContactAddress != null)
				Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelUserName",
					string.Format("{0} {1}", account.Subject.ContactAddress.FirstName, account.Subject.ContactAddress.Surname).Trim());
			else
				Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelUserName", account.Username);

			string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex);
			Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelShopName", Designer.Infrastructure.ConfigManager.ReadValue(section, "ShopName"));

			AppEnvironmentInfo environmentInfo = AppEnvironmentInfo.Get(Designer.Infrastructure);
			Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelVersion", environmentInfo.ProductVersion);
			Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelLicence", environmentInfo.Licence);

			string serverVersion = Convert.ToString(Designer.Infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text,
				"SELECT CONVERT(varchar(50), SERVERPROPERTY('Edition')) + ' - ' + CONVERT(varchar(50), SERVERPROPERTY('ProductVersion'))"));
			// The warehouse label reads as "server\database (edition - version)", with the edition
			// and version asked from the connected SQL Server.
			string warehouseText = Designer.Infrastructure.ConfigManager.ReadValue(section, "SQLSERVER") + "\\"
				+ Designer.Infrastructure.ConfigManager.ReadValue(section, "DATABASENAME") + " (" + serverVersion + ")";
			Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelWarehouse", warehouseText);
		}

		public void CheckDatabaseServer()
		{
			Designer.SetSplashStatusMessage(GetLocalizedString(2));
			string serverName = Designer.Infrastructure.ConfigManager.ReadValue(string.Format("Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex), "SQLSERVER");
			bool serverReachable = false;
			string machineName;
			int pingTime = -1;
			// A name "machine\instance" is pinged by its machine part only; "(local)" counts as
			// reachable without a ping.
			if (serverName.IndexOf("\\") > -1)
				machineName = serverName.Split('\\')[0];
			else
				machineName = serverName;

			if (string.Compare(machineName, "(local)", true) != 0)
				serverReachable = Quaretix.Utils.Ping.DoPing(machineName, out pingTime);
			else
				serverReachable = true;

			// The SQL Server service is checked for an unreachable machine or any named instance;
			// a stopped service is started only when Autostart is "1", with a five-second wait
			// afterwards.
			if (!serverReachable || serverName.IndexOf("\\") > -1)
			{
				try
				{
					Quaretix.Utils.SQLServerServiceManager serviceManager = new Quaretix.Utils.SQLServerServiceManager();
					if (serverName.IndexOf("\\") > -1)
					{
						serviceManager.MachineName = serverName.Split('\\')[0];
						serviceManager.InstanceName = serverName.Split('\\')[1];
					}
					else
						serviceManager.MachineName = serverName;

					Quaretix.Utils.ServiceStatus serviceStatus = serviceManager.GetServiceStatus();
					if ((int)serviceStatus == -1)
						throw new Exception(string.Format(GetLocalizedString(3), serverName));

					if (serviceStatus == Quaretix.Utils.ServiceStatus.Stopped)
					{
						if (Designer.Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "Autostart") == "1")
						{
							Designer.SetSplashStatusMessage(string.Format(GetLocalizedString(6), serverName));
							if (!serviceManager.StartService())
								throw new Exception(string.Format(GetLocalizedString(7), serverName));
							System.Threading.Thread.Sleep(5000);
						}
						else
							throw new Exception(string.Format(GetLocalizedString(4), serverName));
					}
					else if (serviceStatus != Quaretix.Utils.ServiceStatus.Running)
						throw new Exception(string.Format(GetLocalizedString(5), serverName));
				}
				catch
				{
				}
			}

			Designer.SetSplashStatusMessage(string.Format(GetLocalizedString(8), serverName));
			string errorMessage = string.Empty;
			// Up to 10 attempts one second apart; once connected, the licence limit on managers is
			// checked, and exceeding it throws ENetVersionNotsupported. No connection after 10
			// attempts throws EdbExists.
			int attemptsLeft = 10;
			bool connected = false;
			while (!connected && attemptsLeft > 0)
			{
				connected = Designer.Infrastructure.DbEngine.CheckConnectionString(Designer.Infrastructure.DbEngine.ConnectionString, out errorMessage);
				if (!connected)
				{
					System.Threading.Thread.Sleep(1000);
					attemptsLeft--;
				}
				if (connected)
				{
					if (!CheckRestrictionCurrentManagerCount())
						throw new ENetVersionNotsupported(GetLocalizedString(2136));
				}
			}
			if (!connected)
				throw new EdbExists();
		}

		private bool CheckRestrictionCurrentManagerCount()
		{
			bool result = true;
			try
			{
				MSRestrictions.Instance.Infrastructure = Designer.Infrastructure;
				RestrictionsInfo restrictions = RestrictionChecker.CheckRestrictions(Designer.Infrastructure.BusinessCore, Designer.Infrastructure.DbEngine);
				// Skipped in demo mode. For the "currentmanager_count" restriction, an enabled
				// value of 3 with 4 connected workstations returns false; errors are logged and
				// leave the result true.
				if (!MSRestrictions.Instance.IsDemo && restrictions.AllRestrictions != null && restrictions.AllRestrictions.Count > 0)
				{
					foreach (RestrictionChecker.RestrictionValidityInfo restriction in restrictions.AllRestrictions)
					{
						if (restriction.Key.ToLower() == "currentmanager_count")
						{
							CheckConnection checkConnection = new CheckConnection(Designer.Infrastructure.DbEngine);
							int stationCount = checkConnection.GetConnectStationCount(Codebooks.ProtocolSender.Instance);
							if ((int)restriction.EnabledValue < stationCount)
								result = false;
						}
					}
				}
			}
			catch (Exception exc)
			{
				Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
			}
			return result;
		}

		public void LoadLanguages()
		{
			Designer.SetSplashStatusMessage("Zjišťuji dostupné jazykové mutace...");
			Designer.Infrastructure.LanguageManager.LoadLanguages();
		}

		public bool LoadLanguage()
		{
			Designer.SetSplashStatusMessage("Načítám jazykovou mutaci...");
			// A language code that cannot be selected throws, which stops startup.
			string languageCode = Designer.Infrastructure.ConfigManager.ReadValue("Shop.Application", "Language");
			if (Designer.Infrastructure.LanguageManager.SelectLanguage(languageCode))
				return true;
			throw new Exception(string.Format("Nelze načíst jazykovou mutaci označenou kódem '{0}'. Aplikace dále nemůže pokračovat.", languageCode));
		}

		public string GetLocalizedString(int stringID)
		{
			return Designer.Infrastructure.LanguageManager.GetString(stringID);
		}

		public string GetLocalizedString(string key)
		{
			return Designer.Infrastructure.LanguageManager.GetString(key);
		}

		public void CreateUI()
		{
			// Order matters: InitializeComponents sets Designer.frmMain, the core menu items exist
			// before module menus are merged in, and the status bar is filled only after modules
			// and toolbars are in place.
			ThemeColorManager.ThemeForm(this);
			this.Text = Designer.Infrastructure.LanguageManager.GetString(0);
			Designer.SetSplashStatusMessage(GetLocalizedString(1));
			InitializeComponents();
			Designer.ModuleManager.CreatePermanentModules();
			CreateCoreMenuItems();
			CreateMenuItems();
			CreateTreeItemsInContentPanel();
			CreateToolBars();
			UpdateUserNameAndShopNameInStatusBar();
		}

		private void frmMain_Shown(object sender, EventArgs e)
		{
			// On a successful start the splash stays open until the main window is first shown.
			Designer.FadeOutSplash();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// The confirmation is asked unless this user on this machine has turned it off in
				// the SQL configuration.
				bool closeConfirmed = true;
				bool askBeforeClose = true;
				string askKey = string.Format(ASK_BEFORE_CLOSED_KEY, Environment.MachineName, Environment.UserName);
				if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, askKey))
					askBeforeClose = Designer.Infrastructure.SQLConfig.ReadBoolean(CONFIG_SECTION_NAME, askKey);

				if (askBeforeClose)
				{
					HTMLDialog exitDialog = new HTMLDialog(30, DialogResult.No);
					exitDialog.OnIconDraw += new HTMLDialog.IconDraw(exitDialog_OnIconDraw);
					closeConfirmed = exitDialog.Show(Designer.Infrastructure.LanguageManager.GetString(63), Designer.Infrastructure.LanguageManager.GetString(64), MessageBoxButtons.YesNo) == DialogResult.Yes;
					exitDialog.Dispose();
				}

				if (closeConfirmed)
				{
					// The open forms count includes this one, so any other open window makes the
					// user confirm once more with a list of all window titles; only Yes lets the
					// window close.
					if (Application.OpenForms.Count > 1)
					{
						System.Text.StringBuilder openForms = new System.Text.StringBuilder();
						foreach (Form form in Application.OpenForms)
						{
							openForms.Append(form.Text);
							openForms.Append("<br>");
						}
						DialogResult result = StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(0),
							string.Format(Designer.Infrastructure.LanguageManager.GetString(3723), openForms.ToString()), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if (result != DialogResult.Yes)
						{
							e.Cancel = true;
							return;
						}
					}
					// After confirmation the position is saved and the modules disposed; an
					// exception in this handler is logged, and unless Cancel was already set the
					// window still closes.
					SaveLastPosition();
					e.Cancel = false;
					DisposeAllModules();
				}
				else
				{
					e.Cancel = true;
				}
			}
			catch (Exception exc)
			{
				Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
			}
		}

		private void exitDialog_OnIconDraw(object sender, OnIconDrawArguments e)
		{
			e.Icon = Resources.shutdown32;
		}

		private void SaveLastPosition()
		{
			try
			{
				// frmMain_Load reads these keys on the next start.
				Designer.Infrastructure.SQLConfig.WriteValue(CONFIG_SECTION_NAME, string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), this.Left);
				Designer.Infrastructure.SQLConfig.WriteValue(CONFIG_SECTION_NAME, string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName), this.Top);
			}
			catch (Exception exc)
			{
				Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
			}
		}

		private void DisposeAllModules()
		{
			// Settings and placements are saved before the menus, panels, toolbars, tree items and
			// module instances are removed; the logout at the end ignores every error.
			Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelInfo", Designer.Infrastructure.LanguageManager.GetString(32));
			Designer.Infrastructure.FormPlacementManager.SaveFormPlacement(this, Designer.Infrastructure.Session.UserAccount.IDAccount);
			Designer.ModuleManager.SaveSettings();
			Designer.ModuleManager.RemoveMenuItems();
			Designer.ModuleManager.RemoveDockPanels();
			Designer.ModuleManager.RemoveToolBars();
			Designer.ModuleManager.RemoveTreeItems();
			Designer.ModuleManager.DisposeModuleInstances();
			try
			{
				Designer.Infrastructure.BusinessCore.LogOut();
			}
			catch
			{
			}
		}

		private void CreateCoreMenuItems()
		{
			// Menu IDs must match the cases in CoreMethodInvoker.OnMenuItemClick: 1109 asks and
			// then calls OSSecurity.Restart, 1110 closes the window and 30100 switches warehouse;
			// 100 and 30000 are top-level items with parent -1.
			Designer.ModuleManager.AddMenuItem(new MenuItemInfo(Designer.ModuleUniqueID, 100L, -1L, 1L,
				new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(60)), MenuItemVisibility.Visible));

			ToolStripMenuItem menuItem = new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(75));
			menuItem.Image = Resources.refresh_01;
			menuItem.ShortcutKeys = Keys.Alt | Keys.F3;
			Designer.ModuleManager.AddMenuItem(new MenuItemInfo(Designer.ModuleUniqueID, 1109L, 100L, 109L, menuItem, MenuItemVisibility.Visible));

			menuItem = new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(62));
			menuItem.Image = Resources.exit;
			menuItem.ShortcutKeys = Keys.Alt | Keys.F4;
			Designer.ModuleManager.AddMenuItem(new MenuItemInfo(Designer.ModuleUniqueID, 1110L, 100L, 110L, menuItem, MenuItemVisibility.Visible));

			Designer.ModuleManager.AddMenuItem(new MenuItemInfo(Designer.ModuleUniqueID, 30000L, -1L, 5000L,
				new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(1822)), MenuItemVisibility.Visible));

			menuItem = new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(1997));
			menuItem.Image = Resources.shop;
			Designer.ModuleManager.AddMenuItem(new MenuItemInfo(Designer.ModuleUniqueID, 30100L, 30000L, 0L, menuItem, MenuItemVisibility.Visible));
		}

		private void Logout()
		{
			// The modules are removed and the window hidden while the user picks a warehouse and
			// logs in again; success rebuilds configuration, modules and UI and shows the window,
			// failure closes it.
			DisposeAllModules();
			this.Hide();
			if (DoLogin(string.Empty, string.Empty, -1))
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					LoadConfigFromDatabaseForAccount(Designer.Infrastructure.BusinessCore.UserSession.IDAccount);
					LoadModules();
					CreateUI();
					Show();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			else
				Close();
		}

		private void moduleClientPanel_OnPanelActivated(object sender, EventArgs e)
		{
			// Clicking the module panel clears the focus flags of all dock panels and hides the
			// unfocused ones.
			Designer.ModuleManager.ClearFocusedFlagOnDockPanels();
			Designer.ModuleManager.HideUnFocusedDockPanels();
		}

		private void moduleClientPanel_Paint(object sender, PaintEventArgs e)
		{
			ColorElementData borderColor = ThemeColorManager.GetColorElementData(ColorElement.PanelBorder);
			Rectangle area = new Rectangle(0, 0, moduleClientPanel.Width - 1, moduleClientPanel.Height - 1);
			e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(area, Color.White, SystemColors.ButtonFace, 90f, false), area);
			e.Graphics.DrawRectangle(new Pen(borderColor.FirstColor), area);
			Image logo = Resources.inshop50_logo_bw;
			try
			{
				// The logo is centred: a 926-pixel panel and a 200-pixel logo give x = (926 - 200)
				// / 2 = 363.
				e.Graphics.DrawImage(logo, (moduleClientPanel.Width - logo.Width) / 2, (moduleClientPanel.Height - logo.Height) / 2);
			}
			finally
			{
				logo.Dispose();
			}
		}

		private void clientPanel_Paint(object sender, PaintEventArgs e)
		{
			DoPaintBackgroundGradient(sender, e);
		}

		private void menuStrip_Paint(object sender, PaintEventArgs e)
		{
			DoPaintBackgroundGradient(sender, e);
		}

		private void toolStripContainer_ContentPanel_Paint(object sender, PaintEventArgs e)
		{
			DoPaintBackgroundGradient(sender, e);
		}

		public void SetDefaultCurrency()
		{
			// The root currency is kept if one exists; otherwise the currency whose code equals
			// the global DefaultCurrency setting (ignoring case) is made root and saved; with no
			// currencies a new root currency is built from localized strings; otherwise the first
			// currency is made root.
			CurrencyCollection currencies = Designer.Infrastructure.BusinessCore.GetCurrencies();
			bool found = false;
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
				{
					Designer.Infrastructure.DefaultCurrency = currencies[i];
					found = true;
					break;
				}
			if (found)
				return;

			string defaultCode = Designer.Infrastructure.GlobalAppSettings.ReadValue("Shop.Application", "DefaultCurrency").ToLower();
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].Code.ToLower().CompareTo(defaultCode) == 0)
				{
					currencies[i].PrepareForUpdate();
					currencies[i].IsRoot = true;
					currencies[i].Save(false);
					Designer.Infrastructure.DefaultCurrency = currencies[i];
					found = true;
					break;
				}
			if (found)
				return;

			if (currencies.Count == 0)
			{
				Currency currency = Designer.Infrastructure.BusinessCore.CreateCurrency();
				currency.Code = Designer.Infrastructure.LanguageManager.GetString(327);
				currency.ISObject.TextID = Designer.Infrastructure.LanguageManager.GetString(328);
				currency.Symbol = Designer.Infrastructure.LanguageManager.GetString(329);
				currency.IsRoot = true;
				// The new currency's name is added for DefaultLanguage, so SetActiveLanguage must
				// run first.
				LanguageAttrs attrs = (LanguageAttrs)currency.LanguageDependant.AddNewLanguageAttrs(Designer.Infrastructure.DefaultLanguage);
				attrs.Name = Designer.Infrastructure.LanguageManager.GetString(328);
				currency.Save();
				Designer.Infrastructure.DefaultCurrency = currency;
			}
			else
			{
				currencies[0].PrepareForUpdate();
				currencies[0].IsRoot = true;
				currencies[0].Save(false);
				Designer.Infrastructure.DefaultCurrency = currencies[0];
			}
		}

		private void moduleClientPanel_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
		}

		private void frmMain_Activated(object sender, EventArgs e)
		{
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			try
			{
				// Each saved coordinate is read as a 64-bit value and narrowed to int; a missing
				// key sets the start position to the centre of the screen.
				string leftKey = string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
				if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, leftKey))
				{
					StartPosition = FormStartPosition.Manual;
					long left = Designer.Infrastructure.SQLConfig.ReadInt64(CONFIG_SECTION_NAME, leftKey);
					this.Left = (int)left;
				}
				else
					StartPosition = FormStartPosition.CenterScreen;

				string topKey = string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
				if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, topKey))
				{
					StartPosition = FormStartPosition.Manual;
					long top = Designer.Infrastructure.SQLConfig.ReadInt64(CONFIG_SECTION_NAME, topKey);
					this.Top = (int)top;
				}
				else
					StartPosition = FormStartPosition.CenterScreen;
			}
			catch (Exception exc)
			{
				Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
			}
		}

		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+F6 without Shift toggles the docked panels; KeyPreview lets this catch the key
			// while a child control has focus.
			if (e.Control && e.KeyCode == Keys.F6 && !e.Shift)
			{
				Designer.Infrastructure.ModuleManager.ToggleDockedPanels();
				e.Handled = true;
			}
		}

		#region CoreMethodInvoker -  inner class
		/// <summary>
		/// The public methods here are what modules call on the core; they all work through the
		/// static Designer fields, so they need the window that CreateUI stores in
		/// Designer.frmMain.
		/// </summary>
		public class CoreMethodInvoker : ModuleMethodInvoker
		{
			public void EditGridLayout( AVDataGrid grid, string codebookName )
			{
				GlobalCoreUtils.EditGridLayout( grid, codebookName );
			}

			/// <summary>
			/// Pozastaveni poskladani komponent
			/// </summary>
			public void SuspendLayout()
			{
				Designer.frmMain.SuspendLayout();
			}

			/// <summary>
			/// Obnoveni poskladani komponent
			/// </summary>
			public void ResumeLayout()
			{
				Designer.frmMain.ResumeLayout();
			}

			/// <summary>
			/// Vraci referenci na hlavni okno aplikace.
			/// </summary>
			/// <returns></returns>
			public Form GetMainForm()
			{
				return Designer.frmMain;
			}

			/// <summary>
			/// Aktivuje modul se zadanym jednoznacnym ID namisto aktivniho
			/// </summary>
			/// <param name="moduleID"></param>
			public void ActivateModule(Guid moduleID)
			{
				Designer.ModuleManager.ShowModule(moduleID);
			}

			/// <summary>
			/// Aktivuje modul se zadanym jednoznacnym ID namisto aktivniho
			/// </summary>
			/// <param name="moduleID"></param>
			public void ActivateModule(Guid moduleID, TreeItemInfo selectedTreeItemInfo)
			{
				// Without a selected tree item nothing is activated.
				if (selectedTreeItemInfo != null)
				{
					// Aktivace modulu a naseleovani stromu položkami
					Designer.ModuleManager.ShowModule(moduleID, selectedTreeItemInfo);
				}
			}

			/// <summary>
			/// Zaregistruje dodatecny panel k hlavnimu oknu
			/// </summary>
			public void AddDockPanel(
				string panelCaption,
				string description,
				Image panelImage,
				string panelID,
				Guid ownerModuleID,
				DesignerModuleLayoutType layoutType,
				System.Windows.Forms.UserControl userControl)
			{
				Designer.ModuleManager.AddDockPanel(panelCaption, description, panelImage, panelID, ownerModuleID, layoutType, userControl);
			}

			/// <summary>
			/// Zrusi registraci jiz existujiciho panelu
			/// </summary>
			/// <param name="panelID"></param>
			public void RemoveDockPanel(string panelID)
			{
				Designer.ModuleManager.RemoveDockPanel(panelID);
			}

			/// <summary>
			/// Metoda vraci instanci modulu se zadanym identifikatorem.
			/// </summary>
			/// <param name="moduleUniqueID"></param>
			/// <returns></returns>
			public Modules.IDesignerModule GetModuleInstance(System.Guid moduleUniqueID)
			{
				// Returns null for an ID the module manager does not know.
				ModuleInfo moduleInfo = Designer.ModuleManager.GetModuleInfo(moduleUniqueID);
				if (moduleInfo == null)
					return null;
				else
					return moduleInfo.ModuleInstance;
			}

			/// <summary>
			/// Metoda je urcena pro modul spravce modulu. Spousti se ve chvili kliknuti na menu item, ktery patri modulu spravcive modulu.
			/// </summary>
			/// <param name="menuItemInfo"></param>
			public void OnMenuItemClick(MenuItemInfo menuItemInfo)
			{
				try
				{
					// Items under parent 2147483646 toggle dock panels and those under 2147483647
					// toggle toolbars; their Tag holds the panel or toolbar info, and the flipped
					// check mark decides show or hide. Any exception is logged.
					if (menuItemInfo.ParentMenuItemID == 2147483646L)
					{
						// Jde o odskrtavani- skryt/zobrazit panel.
						DockPanelInfo panelInfo = (DockPanelInfo)menuItemInfo.Tag;

						(menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked = !(menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked;
						if ((menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked)
							Designer.ModuleManager.ShowDockPanel(panelInfo.PanelID);
						else
							Designer.ModuleManager.HideDockPanel(panelInfo.PanelID);
					}

					else if (menuItemInfo.ParentMenuItemID == 2147483647L)
					{
						// Jde o odskrtavani- skryt/zobrazit panel.
						ToolBarInfo toolBarInfo = (ToolBarInfo)menuItemInfo.Tag;

						(menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked = !(menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked;
						if ((menuItemInfo.ToolStripItem as ToolStripMenuItem).Checked)
							Designer.ModuleManager.ShowToolBar(toolBarInfo.ToolBarID);
						else
							Designer.ModuleManager.HideToolBar(toolBarInfo.ToolBarID);
					}
					else
					{
						switch (menuItemInfo.MenuItemID)
						{
							case 1100L:
								// Logout z programu.
								Designer.frmMain.Logout();
								break;

							case 1109L:
								DialogResult dResult = MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString( 3858 ), 
									Designer.Infrastructure.LanguageManager.GetString( 0 ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

								if (dResult == DialogResult.Yes)
								{
									if (OSSecurity.Restart())
									{
										Application.ExitThread();
									}
								}
								break;

							case 1110L:
								// Ukonceni programu.
								Designer.frmMain.Close();
								break;

							case 30100L:
								WarehouseHelper selMan = new WarehouseHelper(Designer.Infrastructure);
								selMan.FormShown += new WarehouseHelper.OnFormShown(wh_FormShown);
								FullWarehouseInfo selectedWarehouse, curInfo = null;
								// The current warehouse is looked up only when its index is inside
								// the list. The application restarts only if the selection
								// differs, the current one is unknown, or the connection string
								// lacks its database name; choosing index 2 restarts with
								// "/warehouse:2".
								if (Designer.Infrastructure.WarehouseIndex < selMan.Warehouses.Count)
								{
									curInfo = selMan.Warehouses[Designer.Infrastructure.WarehouseIndex];
								}
								int selIndex;

								if (selMan.SelectWarehouse(out selectedWarehouse, out selIndex, false))
									if (curInfo == null || !curInfo.Equals(selectedWarehouse) || !Designer.Infrastructure.DbEngine.ConnectionString.Contains( curInfo.DatabaseName ))
									{
										if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString( 1998 ),
											Designer.Infrastructure.LanguageManager.GetString( 1999 ), MessageBoxButtons.OKCancel,
											MessageBoxIcon.Question, Designer.Infrastructure.LanguageManager) == DialogResult.OK)
										{
											Designer.Infrastructure.ModuleManager.RestartApplication(String.Format("/warehouse:{0}", selIndex));
										}
									}
								break;

							default:
								break;
						}
					}
				}
				catch (Exception e)
				{
					Codebooks.ProtocolSender.Instance.LogException(e, Designer.Infrastructure);
				}
			}

			private void wh_FormShown(WarehouseSelection frm)
			{
				// The warehouse selection form is shown with its check box enabled.
				frm.ShowDialogCheckBoxEnabled = true;
			}
		}

		#endregion

		public class ModuleClientPanel : DoubleBufferedPanel
		{
			private const int WM_MOUSEACTIVATE = 0x21;

			public event EventHandler OnPanelActivated;

			protected override void WndProc(ref Message m)
			{
				// OnPanelActivated is raised with null event arguments for each WM_MOUSEACTIVATE
				// the panel gets, before the default handling.
				if (m.Msg == WM_MOUSEACTIVATE)
				{
					if (OnPanelActivated != null)
						OnPanelActivated(this, null);
				}
				base.WndProc(ref m);
			}
		}

		void mainExchanger_OnFinishAction(MainExchanger.FinishActionArgs args)
		{
			// Only the NeedDownload state is handled: the message lists the reason from the
			// exchanger and asks whether to download now.
			if (args.FinishState == EnumFinishState.NeedDownload)
			{
				System.Text.StringBuilder datarefreshText = new System.Text.StringBuilder();
				datarefreshText.AppendLine("Z následujících důvodů bude před jakoukoliv datovou výměnou vyžadováno stažení dat.");
				datarefreshText.AppendLine( args.Description );
				datarefreshText.AppendLine("");
				datarefreshText.AppendLine("Důrazně doporučujeme stáhnout data okamžitě. Vyhnete se tak případným ztrátám lokálních úprav.");
				datarefreshText.AppendLine("");
				datarefreshText.AppendLine("Chcete data stáhnout ihned?.");

				if (StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(0), datarefreshText.ToString(), 
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
				}            
			}
		}
	}
}
