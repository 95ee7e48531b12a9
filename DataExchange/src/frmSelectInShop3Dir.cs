/*
 * Lets the user pick a folder containing inshop.exe, choose one shop from that installation and
 * set which data to import and how. Every change to the folder text box goes through
 * tbInShop3Folder_TextChanged, which checks the folder, the executable and its version, then
 * enables or disables the shop list and import options, refills the shops and shows or hides the
 * error tooltips. The private flags it sets, plus the selected shop and the checkboxes, are
 * combined in Update_btnOK_Enabled to decide whether OK can be pressed. Tooltips only appear after
 * the Shown handler sets _CanShowErrorToolTip, and the Move and Activated handlers re-show them so
 * they follow the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Quaretix.Internal;
using Quaretix.InShop.ImportExportUtilities;
using Quaretix.i3.ServerOTA.FourOTAServer;

namespace Quaretix.InShop.DataExchange
{
	public class frmSelectInShop3Dir : System.Windows.Forms.Form
	{
		#region Controls

		private System.Windows.Forms.Button btnSelectFolder;
		/// <summary>
		/// True only while the combo box holds a selected ShopInfo; this is one of the conditions
		/// for enabling OK.
		/// </summary>
		private bool _SelectedShopKeyIsOK;
		/// <summary>
		/// Set when the caller assigns a DesignerPath that the resolver recognizes, so the Shown
		/// handler does not replace it with an auto-detected path.
		/// </summary>
		private bool _DesignerPathHasBeenSet;

		#endregion Controls

		#region Private variables
		protected string DEFAULT_FOLDER = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
		protected string INCORRECT_FOLDER = "Tato složka neobsahuje inShop3\r\nDesigner, který je nutný pro\r\nimport dat ze stávající prodejny\r\ninShop3 do inShop4 Manageru.\r\nZadejte složku s inShop3 Designerem\r\nručně, nebo kliknutím na tlačítko\r\n'...' složku nalistujte ze seznamu.";
		protected string INCORRECT_INSHOP_VERSION = "Tato složka obsahuje zastaralou\r\nverzi inShop3 Designeru, která\r\nnepodporuje import dat do inShop4.\r\nAktualizaci Designeru si můžte\r\nstáhnout z webu inShopu (tlačítko\r\n\"Stáhnout aktualizaci\") nebo \r\nse obrátit na zákaznickou podporu.";
		protected string FOLDER_DOESNT_EXIST = @"Neexistující složka.";
		private string CurrentErrorMessage = @"Nesprávná složka.";
		protected string UPDATE_INSHOP_URL = @"http://downloads.example/update/inshop4/UpgradeInshop3.zip";
		/// <summary>
		/// Key requested through the ShopKey property. It is kept so that FillShops can apply it
		/// once a valid folder fills the list, even if it was set before then.
		/// </summary>
		private string _SetShopKey;
		private string _SelectedShopKey;
		/// <summary>
		/// Remembers the orders choice while the orders checkbox is disabled, so it can be restored
		/// when customers are checked again.
		/// </summary>
		private bool _ImportOrders;
		/// <summary>
		/// Results of the last folder check: whether inshop.exe exists, and whether its version
		/// passes or the check is skipped.
		/// </summary>
		private bool _InshopFolder;
		private bool _OKVersion;
		private bool _IgnoreDesignerVersionCheck;

		#endregion Private variables		

		#region Controls
		private System.Windows.Forms.FolderBrowserDialog fbdSelectInShop3Dir;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbSelectShopKey;
		private System.Windows.Forms.Label lblSelectShopKey;
		private System.Windows.Forms.Label lblSelectInShopDir;
		#endregion Controls
		private System.Windows.Forms.TextBox tbInShop3Folder;
		private System.Windows.Forms.GroupBox gbImportMode;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton rbImportChanges;
		private System.Windows.Forms.RadioButton rbImportAll;
		private System.Windows.Forms.GroupBox gbImportItems;
		private System.Windows.Forms.CheckBox cbImportOrders;
		private System.Windows.Forms.CheckBox cbImportCustomers;
		private System.Windows.Forms.CheckBox cbImportCatalogue;
		private Button btnDownloadUpdate;
		/// <summary>
		/// Ticks every second while the version is too old, making the download button blink. It is
		/// stopped whenever the folder becomes valid or stops being a Designer folder.
		/// </summary>
		private System.Windows.Forms.Timer _DownloadUpdateTimer = new System.Windows.Forms.Timer();
		private bool _DownloadUpdateBlinkingEnabled = true;
		/// <summary>
		/// Track which error tooltip is currently shown, so it can be hidden before another one is
		/// shown and re-shown when the form moves.
		/// </summary>
		private bool _ErrorShown = false;
		private bool _NonexistingFolderShown = false;
		private bool _CanShowErrorToolTip = false;
		public System.Windows.Forms.ToolTip ttHint;
		public System.Windows.Forms.ToolTip ttError;
		public System.Windows.Forms.ToolTip ttNonexistingFolder;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmSelectInShop3Dir()
		{
			InitializeComponent();

			// Starts in Program Files, so the first TextChanged usually reports a wrong folder
			// until Shown substitutes a detected path.
			tbInShop3Folder.Text = DEFAULT_FOLDER;
			fbdSelectInShop3Dir.SelectedPath = DEFAULT_FOLDER;
			fbdSelectInShop3Dir.ShowNewFolderButton = false;
			// Matches the checked orders box, so unchecking and re-checking customers restores
			// orders as checked.
			_ImportOrders = true;
			cbImportCatalogue.Checked = true;
			cbImportCustomers.Checked = true;
			cbImportOrders.Checked = true;

			_DownloadUpdateTimer.Tick += new System.EventHandler(this.TimerEvent);
			_DownloadUpdateTimer.Interval = 1000;
			_DownloadUpdateTimer.Enabled = false;
		}

		private void btnSelectFolder_Click(object sender, System.EventArgs e)
		{
			// The dialog starts in the typed folder only if it exists; otherwise it keeps its
			// previous SelectedPath.
			if(System.IO.Directory.Exists(tbInShop3Folder.Text))
				fbdSelectInShop3Dir.SelectedPath = tbInShop3Folder.Text;
			DialogResult Result = fbdSelectInShop3Dir.ShowDialog();
			if(Result == DialogResult.OK)
				tbInShop3Folder.Text = fbdSelectInShop3Dir.SelectedPath;
		}

		/// <summary>
		/// Passing -1 for a part skips it. The minor part is only compared when the major part
		/// equals MinMajor, but the private and build parts are compared on their own. For
		/// (3,3,-1,340): 3.2.x.400 fails on minor, 4.0.x.100 fails on build 100 &lt; 340, and
		/// 3.3.x.340 passes.
		/// </summary>
		private bool IsMinimumVersion(System.Diagnostics.FileVersionInfo Info, int MinMajor, int MinMinor,
			int MinPrivate, int MinBuild)
		{
			if(Info == null)
				return false;
			else if(MinMajor >= 0 && Info.FileMajorPart < MinMajor)
				return false;
			else if(MinMinor >= 0 && Info.FileMinorPart < MinMinor && MinMajor >= 0 && Info.FileMajorPart == MinMajor)
				return false;
			else if(MinPrivate >= 0 && Info.FilePrivatePart < MinPrivate)
				return false;
			else if(MinBuild >= 0 && Info.FileBuildPart < MinBuild)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Returns false when inshop.exe is missing or older than 3.3 with build 340. If reading
		/// the version throws, the version is treated as acceptable.
		/// </summary>
		private bool CheckInshopVersion() {
			try {
				string FileName = System.IO.Path.Combine(tbInShop3Folder.Text, "inshop.exe");
				if(System.IO.File.Exists(FileName)) {
					System.Diagnostics.FileVersionInfo Info = System.Diagnostics.FileVersionInfo.GetVersionInfo(FileName);
					if(IsMinimumVersion(Info, 3, 3, -1, 340))
						return true;
				}
				return false;
			}
			catch {
				return true;
			}
		}

		/// <summary>
		/// Handles three outcomes: the folder does not exist, the folder exists but lacks a
		/// suitable executable, or the folder is valid. Each outcome first hides both error
		/// tooltips so that at most one is shown.
		/// </summary>
		private void tbInShop3Folder_TextChanged(object sender, System.EventArgs e)
		{
			if(System.IO.Directory.Exists(tbInShop3Folder.Text))
			{
				_InshopFolder = IsInshop3Folder(tbInShop3Folder.Text);
                if (_InshopFolder) {
                    // The version is read only when inshop.exe exists; IgnoreDesignerVersionCheck
                    // short-circuits it.
                    _OKVersion = _IgnoreDesignerVersionCheck || CheckInshopVersion();
                }
                else
                    _OKVersion = false;
				if(_InshopFolder && _OKVersion)
				{
					cmbSelectShopKey.Enabled = true;
					gbImportItems.Enabled = true;
					gbImportMode.Enabled = true;
					// Refilling the shop list clears the selection, so OK stays disabled until a
					// shop key is matched or picked.
					FillShops();

					if(_ErrorShown) {
						ttError.Hide(tbInShop3Folder);
						_ErrorShown = false;
					}
					if(_NonexistingFolderShown) {
						ttNonexistingFolder.Hide(tbInShop3Folder);
						_NonexistingFolderShown = false;
					}
					btnDownloadUpdate.Visible = false;
					_DownloadUpdateTimer.Stop();
				}
				else
				{
					cmbSelectShopKey.Enabled = false;
					gbImportItems.Enabled = false;
					gbImportMode.Enabled = false;
					if(_ErrorShown) {
						ttError.Hide(tbInShop3Folder);
						_ErrorShown = false;
					}
					if(_NonexistingFolderShown) {
						ttNonexistingFolder.Hide(tbInShop3Folder);
						_NonexistingFolderShown = false;
					}

					// The executable exists but its version failed, so the message points to the
					// update and the download button starts blinking.
					if(_InshopFolder) {
						CurrentErrorMessage = INCORRECT_INSHOP_VERSION;
						btnDownloadUpdate.Visible = true;
						_DownloadUpdateTimer.Start();
					}
					else {
						CurrentErrorMessage = INCORRECT_FOLDER;
						btnDownloadUpdate.Visible = false;
						_DownloadUpdateTimer.Stop();
					}

					if(_CanShowErrorToolTip) {
						// Int32.MaxValue keeps the balloon open until it is hidden explicitly.
						ttError.Show(CurrentErrorMessage, tbInShop3Folder, 15, tbInShop3Folder.Height - 4, Int32.MaxValue);
						_ErrorShown = true;
					}
					// Lets the tooltip and control state paint right away, before the handler
					// returns.
					Application.DoEvents();
				}
			}
			else
			{
				_InshopFolder = false;
				_OKVersion = false;
				cmbSelectShopKey.Enabled = false;
				gbImportItems.Enabled = false;
				gbImportMode.Enabled = false;
				if(_ErrorShown) {
					ttError.Hide(tbInShop3Folder);
					_ErrorShown = false;
				}
				if(_NonexistingFolderShown) {
					ttNonexistingFolder.Hide(tbInShop3Folder);
					_NonexistingFolderShown = false;
				}

				btnDownloadUpdate.Visible = false;
				_DownloadUpdateTimer.Stop();

				if(_CanShowErrorToolTip) {
					ttNonexistingFolder.Show(FOLDER_DOESNT_EXIST, tbInShop3Folder, 15, tbInShop3Folder.Height - 4, Int32.MaxValue);
					_NonexistingFolderShown = true;
				}
			}
			Update_btnOK_Enabled();
		}

		private void cmbSelectShopKey_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbSelectShopKey.SelectedItem != null)
			{
				// Items are the ShopInfo objects added by FillShops, so the cast holds for every
				// entry.
				_SelectedShopKey = ((ShopInfo)cmbSelectShopKey.SelectedItem).ShopKey;
				_SelectedShopKeyIsOK = true;
			}
			else
			{
				_SelectedShopKeyIsOK = false;
			}

			Update_btnOK_Enabled();
		}

		/// <summary>
		/// OK needs a Designer folder, an acceptable version, a selected shop and at least one
		/// checked data type.
		/// </summary>
		private void Update_btnOK_Enabled()
		{
			if(	_InshopFolder &&
				_OKVersion &&
				_SelectedShopKeyIsOK &&
				(cbImportCatalogue.Checked || cbImportCustomers.Checked || cbImportOrders.Checked)
				)
				btnOK.Enabled = true;
			else
				btnOK.Enabled = false;
		}

		/// <summary>
		/// Repopulates shops from the folder's description file, then selects the first key that
		/// matches: the caller's ShopKey, then the previous selection, then the last workspace
		/// recorded in that file.
		/// </summary>
		private void FillShops() {
			DescriptionIni icLocationDescription = new DescriptionIni(tbInShop3Folder.Text);
			cmbSelectShopKey.SelectedIndex = -1;
			btnOK.Enabled = false;
			cmbSelectShopKey.Items.Clear();
			cmbSelectShopKey.Items.AddRange(icLocationDescription.GetShopsInfo().ToArray());
			// SetShopKey returns false on a null or empty key, so each missing key falls through
			// to the next choice.
			if(!SetShopKey(_SetShopKey))
				if(!SetShopKey(_SelectedShopKey))
					SetShopKey(icLocationDescription.GetLastWorkspace());
		}

		private bool IsInshop3Folder(string Dir)
		{
			try
			{
				string FileName = System.IO.Path.Combine(Dir, "inshop.exe");
				if(System.IO.File.Exists(FileName))
					return true;
				return false;
			}
			catch
			{
				return false;
			}
		}

		#region Public properties

		/// <summary>
		/// An empty value is ignored. Any other value is written to the text box, which triggers
		/// validation even when the resolver does not recognize the folder.
		/// </summary>
		public string DesignerPath
		{
			get { return tbInShop3Folder.Text; }
			set {
				if (!string.IsNullOrEmpty(value)) {
					if (DesignerPathResolver.IsInshopFolder(value)) {
						_DesignerPathHasBeenSet = true;
					}

					tbInShop3Folder.Text = value;
				}
			}
		}

		public string ShopKey
		{
			get
			{
				// Returns null while the folder is invalid (combo box disabled) or nothing is
				// selected.
				if(cmbSelectShopKey.Enabled && cmbSelectShopKey.Items != null
					&& cmbSelectShopKey.SelectedIndex >= 0)
					return ((ShopInfo)cmbSelectShopKey.Items[cmbSelectShopKey.SelectedIndex]).ShopKey;
				else
					return null;
			}
			set
			{
				_SetShopKey = value;
				SetShopKey(_SetShopKey);
			}
		}

		public bool ImportCatalogue {
			get { return cbImportCatalogue.Checked; }
			set { cbImportCatalogue.Checked = value; }
		}

		public bool ImportCustomers {
			get { return cbImportCustomers.Checked; }
			set { cbImportCustomers.Checked = value; }
		}

		public bool ImportOrders
		{
			get { return cbImportOrders.Checked; }
			// While orders are disabled because customers are unchecked, the value is stored and
			// applied when customers are checked again.
			set {
				if(cbImportOrders.Enabled)
					cbImportOrders.Checked = value;
				else
					_ImportOrders = value;
			}
		}

		public int ImportMode
		{
			get {
				if(rbImportAll.Checked)
					return (int)DataExchangeMode.emReplaceAllData;
				else
					return (int)DataExchangeMode.emReplaceOnlyMatchingData;
			}
			set {
				switch(value)
				{
					case (int)DataExchangeMode.emReplaceAllData:
						rbImportAll.Checked = true;
						break;
					case (int)DataExchangeMode.emReplaceOnlyMatchingData:
						rbImportChanges.Checked = true;
						break;
					// Unknown values fall back to keeping existing data, the same as the designer
					// default.
					default:
						rbImportChanges.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Specifies whether version verification of inShop3 Designer should be skipped. 
		///	Version verification is required for data import between inShop3 Designer and inShop4 Manager
		/// </summary>
		public bool IgnoreDesignerVersionCheck {
			get { return _IgnoreDesignerVersionCheck; }
			set {
				_IgnoreDesignerVersionCheck = value;

				// Update import status
				tbInShop3Folder_TextChanged(this, new EventArgs());
			}
		}

		#endregion Public properties

		/// <summary>
		/// Matches keys case-insensitively by lowering both sides, and only while the combo box is
		/// enabled. Setting SelectedItem raises SelectedIndexChanged, which updates the OK button.
		/// </summary>
		private bool SetShopKey(string ShopKey)
		{
			bool Result = false;
			if(cmbSelectShopKey != null && !String.IsNullOrEmpty(ShopKey))
				if(cmbSelectShopKey.Enabled && cmbSelectShopKey.Items != null)
				foreach(ShopInfo i in cmbSelectShopKey.Items)
				{
					if(i.ShopKey.ToLower() == ShopKey.ToLower())
					{
						cmbSelectShopKey.SelectedItem = i;
						Result = true;
						break;
					}
				}
			return Result;
		}

		private void frmSelectInShop3Dir_Move(object sender, System.EventArgs e)
		{
			// Hiding and re-showing places the balloon at the text box's new screen position.
			if(_ErrorShown && _CanShowErrorToolTip) {
				ttError.Hide(tbInShop3Folder);
				ttError.Show(CurrentErrorMessage, tbInShop3Folder, 15, tbInShop3Folder.Height - 4, Int32.MaxValue);
			}
			if(_NonexistingFolderShown && _CanShowErrorToolTip) {
				ttNonexistingFolder.Hide(tbInShop3Folder);
				ttNonexistingFolder.Show(FOLDER_DOESNT_EXIST, tbInShop3Folder, 15, tbInShop3Folder.Height - 4, Int32.MaxValue);
			}
		}

		/// <summary>
		/// Orders depend on customers: unchecking customers saves the orders state, then unchecks
		/// and disables orders; checking customers restores that state.
		/// </summary>
		private void cbImportCustomers_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbImportCustomers.Checked) {
				cbImportOrders.Checked = _ImportOrders;
				cbImportOrders.Enabled = true;
			}
			else {
				_ImportOrders = cbImportOrders.Checked;
				cbImportOrders.Checked = false;
				cbImportOrders.Enabled = false;
			}
			Update_btnOK_Enabled();
		}

		private void cbImportCatalogue_CheckedChanged(object sender, System.EventArgs e)	{	Update_btnOK_Enabled();	}

		private void cbImportOrders_CheckedChanged(object sender, System.EventArgs e) { Update_btnOK_Enabled();	}

		/// <summary>
		/// Runs once the form is visible. It auto-detects a path unless the caller set one,
		/// prepares the tooltips, enables error tooltips and re-runs validation so any error is
		/// shown.
		/// </summary>
		private void frmSelectInShop3Dir_Shown(object sender, System.EventArgs e) {
			if (!_DesignerPathHasBeenSet) {
				// Set designer path if it has not been set by the caller
				string DesignerPath = DesignerPathResolver.GetDesignerPath();
				if (!string.IsNullOrEmpty(DesignerPath)) {
					tbInShop3Folder.Text = DesignerPath;
				}
			}

			// Hack - Force creation of a tooltip handle
			ttError.Show("...", tbInShop3Folder);
			ttError.Hide(tbInShop3Folder);
			ttNonexistingFolder.Show("...", tbInShop3Folder);
			ttNonexistingFolder.Hide(tbInShop3Folder);

			_CanShowErrorToolTip = true;
			// Reassigns the text box to its current bounds without changing its size or position.
			tbInShop3Folder.Bounds = new Rectangle(
				tbInShop3Folder.Left, tbInShop3Folder.Top, tbInShop3Folder.Width, tbInShop3Folder.Height);
			// Validation runs again because earlier runs happened while error tooltips were still
			// disabled.
			tbInShop3Folder_TextChanged(null, EventArgs.Empty);

			// Interesting - if we don't allow control to move focus and btnOK has a focus, AcceptButton's
			//		focus is lost somewhere and cannot be obtained by CTRL+TAB
			btnOK.Focus();
		}

		private void btnDownloadUpdate_Click(object sender, EventArgs e) {
			// Clearing this flag makes the next timer tick stop the timer and reset the color.
			_DownloadUpdateBlinkingEnabled = false;
			btnDownloadUpdate.BackColor = SystemColors.Control;
			System.Diagnostics.Process.Start(UPDATE_INSHOP_URL);
		}

		/// <summary>
		/// Toggles between red and the normal control color on each tick, so the button blinks with
		/// a two-second cycle.
		/// </summary>
		private void TimerEvent(object Sender, System.EventArgs Args) {
			if(!_DownloadUpdateBlinkingEnabled) {
				_DownloadUpdateTimer.Stop();
				btnDownloadUpdate.BackColor = SystemColors.Control;
			}
			else if(btnDownloadUpdate.BackColor == SystemColors.Control) {
				btnDownloadUpdate.BackColor = Color.Red;
			}
			else {
				btnDownloadUpdate.BackColor = SystemColors.Control;
			}
		}

		private void ttError_Draw(object sender, DrawToolTipEventArgs e) {
			e.DrawBackground();
			string ErrorMessage;
			// Picks the message from _OKVersion rather than from CurrentErrorMessage, and draws it
			// centered on one line inside a fixed 500 by 100 area.
			if(_OKVersion)
				ErrorMessage = INCORRECT_INSHOP_VERSION;
			else
				ErrorMessage = INCORRECT_FOLDER;
			using(System.Drawing.StringFormat f = new StringFormat()) {
					f.Alignment = System.Drawing.StringAlignment.Center;
					f.LineAlignment = System.Drawing.StringAlignment.Center;
					f.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
					f.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
					RectangleF r = new RectangleF(0, 0, 500, 100);
					e.Graphics.DrawString(ErrorMessage, e.AssociatedControl.Font, SystemBrushes.ActiveCaptionText, r, f);
				}
		}

		private void ttError_Popup(object sender, PopupEventArgs e) {
		}

		private void frmSelectInShop3Dir_Activated(object sender, EventArgs e)
		{
			// Move event is needed here - ensures that tooltip has correct coordinates
			frmSelectInShop3Dir_Move(null, EventArgs.Empty);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container owns the three tooltips created in InitializeComponent, so disposing
			// it releases them.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.fbdSelectInShop3Dir = new System.Windows.Forms.FolderBrowserDialog();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.ttHint = new System.Windows.Forms.ToolTip(this.components);
			this.btnSelectFolder = new System.Windows.Forms.Button();
			this.tbInShop3Folder = new System.Windows.Forms.TextBox();
			this.cmbSelectShopKey = new System.Windows.Forms.ComboBox();
			this.rbImportAll = new System.Windows.Forms.RadioButton();
			this.cbImportOrders = new System.Windows.Forms.CheckBox();
			this.cbImportCustomers = new System.Windows.Forms.CheckBox();
			this.cbImportCatalogue = new System.Windows.Forms.CheckBox();
			this.rbImportChanges = new System.Windows.Forms.RadioButton();
			this.btnDownloadUpdate = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbImportItems = new System.Windows.Forms.GroupBox();
			this.gbImportMode = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.lblSelectShopKey = new System.Windows.Forms.Label();
			this.lblSelectInShopDir = new System.Windows.Forms.Label();
			this.ttError = new System.Windows.Forms.ToolTip(this.components);
			this.ttNonexistingFolder = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.gbImportItems.SuspendLayout();
			this.gbImportMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(268, 320);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Zrušit";
			this.ttHint.SetToolTip(this.btnCancel, "Zrušit import dat z inShop3 Designeru.");
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(349, 320);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.ttHint.SetToolTip(this.btnOK, "Provést import dat z InShop3 Designeru.");
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// ttHint
			// 
			this.ttHint.AutoPopDelay = 15000;
			this.ttHint.InitialDelay = 500;
			this.ttHint.IsBalloon = true;
			this.ttHint.ReshowDelay = 100;
			this.ttHint.Tag = "";
			// 
			// btnSelectFolder
			// 
			this.btnSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectFolder.Location = new System.Drawing.Point(374, 23);
			this.btnSelectFolder.Name = "btnSelectFolder";
			this.btnSelectFolder.Size = new System.Drawing.Size(30, 23);
			this.btnSelectFolder.TabIndex = 14;
			this.btnSelectFolder.Text = "...";
			this.ttHint.SetToolTip(this.btnSelectFolder, "Nalistovat složku s inShop3 Designerem ručně.");
			this.btnSelectFolder.UseVisualStyleBackColor = true;
			this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
			// 
			// tbInShop3Folder
			// 
			this.tbInShop3Folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbInShop3Folder.Location = new System.Drawing.Point(11, 25);
			this.tbInShop3Folder.Name = "tbInShop3Folder";
			this.tbInShop3Folder.Size = new System.Drawing.Size(354, 20);
			this.tbInShop3Folder.TabIndex = 13;
			this.ttHint.SetToolTip(this.tbInShop3Folder, "Nastavte složku, ve které máte nainstalovaný\r\ninShop3 Designer, ze kterého chcete importovat\r\ndata do inShop4 Manageru.");
			this.tbInShop3Folder.TextChanged += new System.EventHandler(this.tbInShop3Folder_TextChanged);
			// 
			// cmbSelectShopKey
			// 
			this.cmbSelectShopKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSelectShopKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSelectShopKey.FormattingEnabled = true;
			this.cmbSelectShopKey.Location = new System.Drawing.Point(14, 77);
			this.cmbSelectShopKey.MaxDropDownItems = 15;
			this.cmbSelectShopKey.Name = "cmbSelectShopKey";
			this.cmbSelectShopKey.Size = new System.Drawing.Size(390, 21);
			this.cmbSelectShopKey.TabIndex = 18;
			this.ttHint.SetToolTip(this.cmbSelectShopKey, "Vyberte prodejnu, ze které chcete importovat data do inShop4 Manageru.");
			this.cmbSelectShopKey.SelectedIndexChanged += new System.EventHandler(this.cmbSelectShopKey_SelectedIndexChanged);
			// 
			// rbImportAll
			// 
			this.rbImportAll.AutoSize = true;
			this.rbImportAll.Location = new System.Drawing.Point(6, 20);
			this.rbImportAll.Name = "rbImportAll";
			this.rbImportAll.Size = new System.Drawing.Size(366, 17);
			this.rbImportAll.TabIndex = 0;
			this.rbImportAll.Text = "přepsat (smaže všechna data, která nejsou součástí importovaných dat)";
			this.ttHint.SetToolTip(this.rbImportAll, "Ve zvolených agendách zůstanou po importu pouze data,\r\nkterá se naimportují, tj. všechny předchozí záznamy\r\nbudou smazány.");
			this.rbImportAll.UseVisualStyleBackColor = true;
			// 
			// cbImportOrders
			// 
			this.cbImportOrders.AutoSize = true;
			this.cbImportOrders.Checked = true;
			this.cbImportOrders.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbImportOrders.Location = new System.Drawing.Point(9, 65);
			this.cbImportOrders.Name = "cbImportOrders";
			this.cbImportOrders.Size = new System.Drawing.Size(83, 17);
			this.cbImportOrders.TabIndex = 28;
			this.cbImportOrders.Text = "Objednávky";
			this.ttHint.SetToolTip(this.cbImportOrders, "Zatrhnutím této volby se naimportují objednávky.\r\nObjednávky lze importovat pouze pokud se současně\r\nimportují i zákazníci.");
			this.cbImportOrders.UseVisualStyleBackColor = true;
			this.cbImportOrders.CheckedChanged += new System.EventHandler(this.cbImportOrders_CheckedChanged);
			// 
			// cbImportCustomers
			// 
			this.cbImportCustomers.AutoSize = true;
			this.cbImportCustomers.Checked = true;
			this.cbImportCustomers.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbImportCustomers.Location = new System.Drawing.Point(9, 42);
			this.cbImportCustomers.Name = "cbImportCustomers";
			this.cbImportCustomers.Size = new System.Drawing.Size(63, 17);
			this.cbImportCustomers.TabIndex = 27;
			this.cbImportCustomers.Text = "Adresář";
			this.ttHint.SetToolTip(this.cbImportCustomers, "Zatrhnutím této volby se naimportují zákazníci. Pokud chcete \r\nimportovat objednávky, musíte naimportovat i zákazníky.");
			this.cbImportCustomers.UseVisualStyleBackColor = true;
			this.cbImportCustomers.CheckedChanged += new System.EventHandler(this.cbImportCustomers_CheckedChanged);
			// 
			// cbImportCatalogue
			// 
			this.cbImportCatalogue.AutoSize = true;
			this.cbImportCatalogue.Checked = true;
			this.cbImportCatalogue.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbImportCatalogue.Location = new System.Drawing.Point(9, 19);
			this.cbImportCatalogue.Name = "cbImportCatalogue";
			this.cbImportCatalogue.Size = new System.Drawing.Size(91, 17);
			this.cbImportCatalogue.TabIndex = 26;
			this.cbImportCatalogue.Text = "Katalog zboží";
			this.ttHint.SetToolTip(this.cbImportCatalogue, "Zatrhnutím této volby se naimportují kategorie a zboží.");
			this.cbImportCatalogue.UseVisualStyleBackColor = true;
			this.cbImportCatalogue.CheckedChanged += new System.EventHandler(this.cbImportCatalogue_CheckedChanged);
			// 
			// rbImportChanges
			// 
			this.rbImportChanges.AutoSize = true;
			this.rbImportChanges.Checked = true;
			this.rbImportChanges.Location = new System.Drawing.Point(6, 43);
			this.rbImportChanges.Name = "rbImportChanges";
			this.rbImportChanges.Size = new System.Drawing.Size(248, 17);
			this.rbImportChanges.TabIndex = 1;
			this.rbImportChanges.TabStop = true;
			this.rbImportChanges.Text = "ponechat (již existující data nebudou smazána)";
			this.ttHint.SetToolTip(this.rbImportChanges, "Původní data v agendách zůstanou, při importu\r\nse pouze přidají nové záznamy a upraví již existující.");
			this.rbImportChanges.UseVisualStyleBackColor = true;
			// 
			// btnDownloadUpdate
			// 
			this.btnDownloadUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDownloadUpdate.AutoSize = true;
			this.btnDownloadUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnDownloadUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDownloadUpdate.Location = new System.Drawing.Point(7, 320);
			this.btnDownloadUpdate.Name = "btnDownloadUpdate";
			this.btnDownloadUpdate.Size = new System.Drawing.Size(133, 23);
			this.btnDownloadUpdate.TabIndex = 15;
			this.btnDownloadUpdate.Text = "Stáhnout aktualizaci";
			this.ttHint.SetToolTip(this.btnDownloadUpdate, "Stáhnout aktualizaci programu inShop3 Designer.");
			this.btnDownloadUpdate.UseVisualStyleBackColor = false;
			this.btnDownloadUpdate.Visible = false;
			this.btnDownloadUpdate.Click += new System.EventHandler(this.btnDownloadUpdate_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.gbImportItems);
			this.panel1.Controls.Add(this.gbImportMode);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cmbSelectShopKey);
			this.panel1.Controls.Add(this.lblSelectShopKey);
			this.panel1.Controls.Add(this.lblSelectInShopDir);
			this.panel1.Controls.Add(this.btnSelectFolder);
			this.panel1.Controls.Add(this.tbInShop3Folder);
			this.panel1.Location = new System.Drawing.Point(7, 7);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(8);
			this.panel1.Size = new System.Drawing.Size(417, 307);
			this.panel1.TabIndex = 13;
			// 
			// gbImportItems
			// 
			this.gbImportItems.Controls.Add(this.cbImportOrders);
			this.gbImportItems.Controls.Add(this.cbImportCustomers);
			this.gbImportItems.Controls.Add(this.cbImportCatalogue);
			this.gbImportItems.Location = new System.Drawing.Point(11, 114);
			this.gbImportItems.Name = "gbImportItems";
			this.gbImportItems.Size = new System.Drawing.Size(393, 91);
			this.gbImportItems.TabIndex = 28;
			this.gbImportItems.TabStop = false;
			this.gbImportItems.Text = "Vyberte agendy, které chcete importovat";
			// 
			// gbImportMode
			// 
			this.gbImportMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbImportMode.Controls.Add(this.rbImportChanges);
			this.gbImportMode.Controls.Add(this.rbImportAll);
			this.gbImportMode.Location = new System.Drawing.Point(11, 223);
			this.gbImportMode.Name = "gbImportMode";
			this.gbImportMode.Size = new System.Drawing.Size(393, 71);
			this.gbImportMode.TabIndex = 27;
			this.gbImportMode.TabStop = false;
			this.gbImportMode.Text = "Data ve vybraných agendách";
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(295, 237);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(55, 31);
			this.panel2.TabIndex = 26;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(133, 225);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(202, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "Vyberte agendy, které chcete importovat:";
			// 
			// lblSelectShopKey
			// 
			this.lblSelectShopKey.AutoSize = true;
			this.lblSelectShopKey.Location = new System.Drawing.Point(11, 61);
			this.lblSelectShopKey.Name = "lblSelectShopKey";
			this.lblSelectShopKey.Size = new System.Drawing.Size(202, 13);
			this.lblSelectShopKey.TabIndex = 17;
			this.lblSelectShopKey.Text = "Vyberte obchod, který chcete importovat:";
			// 
			// lblSelectInShopDir
			// 
			this.lblSelectInShopDir.AutoSize = true;
			this.lblSelectInShopDir.Location = new System.Drawing.Point(11, 8);
			this.lblSelectInShopDir.Name = "lblSelectInShopDir";
			this.lblSelectInShopDir.Size = new System.Drawing.Size(290, 13);
			this.lblSelectInShopDir.TabIndex = 15;
			this.lblSelectInShopDir.Text = "Vyberte složku, ve které je nainstalovaný inShop3 Designer:";
			// 
			// ttError
			// 
			this.ttError.AutomaticDelay = 0;
			this.ttError.AutoPopDelay = 0;
			this.ttError.BackColor = System.Drawing.Color.Red;
			this.ttError.ForeColor = System.Drawing.Color.White;
			this.ttError.InitialDelay = 0;
			this.ttError.IsBalloon = true;
			this.ttError.ReshowDelay = 0;
			this.ttError.ShowAlways = true;
			this.ttError.Tag = "";
			this.ttError.UseFading = false;
			this.ttError.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.ttError_Draw);
			this.ttError.Popup += new System.Windows.Forms.PopupEventHandler(this.ttError_Popup);
			// 
			// ttNonexistingFolder
			// 
			this.ttNonexistingFolder.AutomaticDelay = 0;
			this.ttNonexistingFolder.AutoPopDelay = 0;
			this.ttNonexistingFolder.InitialDelay = 0;
			this.ttNonexistingFolder.IsBalloon = true;
			this.ttNonexistingFolder.ReshowDelay = 0;
			this.ttNonexistingFolder.ShowAlways = true;
			this.ttNonexistingFolder.Tag = "";
			this.ttNonexistingFolder.UseFading = false;
			// 
			// frmSelectInShop3Dir
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(431, 350);
			this.Controls.Add(this.btnDownloadUpdate);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectInShop3Dir";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Text = "Nastavení importu z inShop3";
			this.Activated += new System.EventHandler(this.frmSelectInShop3Dir_Activated);
			this.Shown += new System.EventHandler(this.frmSelectInShop3Dir_Shown);
			this.Move += new System.EventHandler(this.frmSelectInShop3Dir_Move);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.gbImportItems.ResumeLayout(false);
			this.gbImportItems.PerformLayout();
			this.gbImportMode.ResumeLayout(false);
			this.gbImportMode.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
