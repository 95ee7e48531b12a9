/*
 * Lets the user choose where the scheduler service executable lives, either next to the running
 * installer or at a path they pick. PageShow pre-fills the path and radio choice once, preferring
 * an already recorded InstallerSettings.ServicePath over the default. The radio handlers and the
 * folder dialog keep leFile in step with the choice. GetNextPageName accepts the path only if the
 * file exists and its name matches SERVICE_FILE_NAME. It then stores the path in the settings and
 * moves to "PreInstallSummary"; otherwise it fills the error text and returns this page's own
 * name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
	/// <summary>
	/// Summary description for WizardPageFileName.
	/// </summary>
	public class WizardPageFileName : System.Windows.Forms.UserControl, IWizardPage
	{
    private WizardPageInfrastructure _infrastructure;
    private Wizard _wizard;
    private Settings _installerSettings;
    
    /// <summary>
    /// Both the default path and a folder picked in the dialog are completed with this name, and
    /// GetNextPageName requires an exact, case-sensitive match on it.
    /// </summary>
    private const string SERVICE_FILE_NAME = "InshopSchedulerService.exe";
    
    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
    private System.Windows.Forms.Label lblErrDescription;
    private System.Windows.Forms.Label lblErr;
    private bool _eventsEnabled = true;
    private bool _firstShow = true;
    private System.Windows.Forms.Button btnFileBrowse;
    private System.Windows.Forms.RadioButton rbFileDefault;
    private System.Windows.Forms.RadioButton rbFileDefined;
    private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFile;
    private System.Windows.Forms.FolderBrowserDialog fbdService;

    /// <summary>
    /// The default path is computed once, when the control is constructed, from the installer
    /// executable's folder.
    /// </summary>
    private string _serviceDefaultPath = getServicePath();

    private System.ComponentModel.Container components = null;

		public WizardPageFileName()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

    #region IWizardPage Members

    public string PageName
    {
      get { return "FileName"; }
    }
    public PageType[] PageTypes
    {
      get { return new PageType[]  {PageType.FileName}; }
    }
    public WizardPageInfrastructure Infrastructure
    {
      get { return _infrastructure; }
      set { _infrastructure = value; }
    }
    public Wizard Wizard
    {
      get { return _wizard; }
      set { _wizard = value; }
    }
    public Settings InstallerSettings
    {
      get { return _installerSettings; }
      set { _installerSettings = value; }
    }
    public void PageShow()
    {
      // Udalosti nastav tak, aby nedochazelo ke zbytecnemu volani udalosti 
      // 'nastaveni provedeno' a aby se nevolal zprostredkovatel udalosti
      _eventsEnabled = false;

      // Nastav stav tlacitek
      this._wizard.BtnNextStateText_Next();

      if (_firstShow)
      {
        // Predvyplnit defaultni umisteni sluzby
        this.leFile.Text = this._serviceDefaultPath;
        // This places the caret at TextLength - 1 with nothing selected. The same pattern is
        // repeated wherever leFile.Text is replaced.
        this.leFile.SelectionStart = this.leFile.TextLength - 1;
        this.leFile.SelectionLength = 0;

        // defaultni hodnota je vybrana default path, pokud uz neni file k dispozici, pak umisteni sluzby definuje uzivatel a vyplnime ho stavajicim umistenim
        if (File.Exists(this.leFile.Text))
          this.rbFileDefault.Checked = true;
        else 
          this.rbFileDefined.Checked = true;
          
        //pokud je na widzetu default path a je nainstalovana sluzba na custom path, pak ji musime zobrazit.
        if (this.leFile.Text != this._installerSettings.ServicePath && !string.IsNullOrEmpty(this._installerSettings.ServicePath))
        {
          this.leFile.Text = _installerSettings.ServicePath;
          this.leFile.SelectionStart = this.leFile.TextLength - 1;
          this.leFile.SelectionLength = 0;
          // Checking rbFileDefined runs its CheckedChanged handler, which enables the edit box and
          // the browse button for the recorded custom path.
          this.rbFileDefined.Checked = true;
        }
      }

      if (string.IsNullOrEmpty(this.lblErrDescription.Text))
      {
        this.lblErr.Visible = false;
        this.lblErrDescription.Visible = false;
      }
      else
      {
        this.lblErr.Visible = true;
        this.lblErrDescription.Visible = true;
      }

      this._firstShow = false;
      this._eventsEnabled = true;
    }
    public void UpdateGUI()
    {
      this.ulLabel.Text = _infrastructure.LanguageManager.GetString(4616);
      this.rbFileDefault.Text = _infrastructure.LanguageManager.GetString(4617);
      this.rbFileDefined.Text = _infrastructure.LanguageManager.GetString(4618);
      this.lblErr.Text = _infrastructure.LanguageManager.GetString(4615);
    }
    public string GetNextPageName()
    {
      string fileName;
      if (this.rbFileDefault.Checked)
        fileName = this._serviceDefaultPath;
      else 
        fileName = this.leFile.Text;

      // For example, "C:\Svc\InshopSchedulerService.exe" passes only if it exists on disk. A
      // lowercase file name fails even when the file exists, because == compares ordinally.
      if (File.Exists(fileName) && Path.GetFileName(fileName) == SERVICE_FILE_NAME)
        {
        // akceptujeme vyplnene umisteni sluzby
        this._installerSettings.ServicePath = fileName;
        // ServicePath is written only on success, so a rejected entry leaves the previous value in
        // the settings.
        return "PreInstallSummary";
        	}
			else
        {
        // pripravime chybovou zpravu, ze sluzba nebyla na vyplnene ceste nalezena
        this.lblErrDescription.Text = this._infrastructure.LanguageManager.GetString(4619);
        // a zustavame na teto stranku
        return this.PageName;
				}
			}
    #endregion

    /// <summary>
    /// The handler fires both when this radio becomes checked and when it is unchecked. Only
    /// checking resets the text to the default path and locks the edit box and browse button.
    /// </summary>
    private void rbFileDefault_CheckedChanged(object sender, System.EventArgs e)
    {
      if (!this.rbFileDefault.Checked)
        return;
      this.lblErr.Visible = false;
      this.lblErrDescription.Visible = false;
      this.leFile.Text = this._serviceDefaultPath;
      this.leFile.SelectionStart = this.leFile.TextLength - 1;
      this.leFile.SelectionLength = 0;
      this.btnFileBrowse.Enabled = false;
      this.leFile.Enabled = false;
    }

    /// <summary>
    /// This handler has no Checked test, so it also runs when rbFileDefined loses its check. It
    /// only hides the error and enables editing.
    /// </summary>
    private void rbFileDefined_CheckedChanged(object sender, System.EventArgs e)
    {
      this.lblErr.Visible = false;
      this.lblErrDescription.Visible = false;
      this.btnFileBrowse.Enabled = true;
      this.leFile.Enabled = true;
    }
    
    
    private void btnFileBrowse_Click(object sender, System.EventArgs e)
    {
      try
      {
        // GetDirectoryName can throw on text that is not a valid path. In that case the dialog
        // opens with no preselected folder instead of failing.
        this.fbdService.SelectedPath = Path.GetDirectoryName(this.leFile.Text);
      }
      catch (Exception)
      {
        this.fbdService.SelectedPath = string.Empty;
      }
      this.fbdService.RootFolder = Environment.SpecialFolder.Desktop;

      if (this.fbdService.ShowDialog(this) == DialogResult.OK) 
        {
        this.lblErr.Visible = false;
        this.lblErrDescription.Visible = false;
        // Only a folder is chosen here, so the file name is appended. Whether the file actually
        // exists is checked later, in GetNextPageName.
        this.leFile.Text = Path.Combine(this.fbdService.SelectedPath, SERVICE_FILE_NAME);
        this.leFile.SelectionStart = this.leFile.TextLength - 1;
        this.leFile.SelectionLength = 0;
      }
    }

    // HelperFunk
    public static string getServicePath()
    {
      // Builds the path from the directory of Application.ExecutablePath, so the default always
      // sits next to the running installer.
      return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), SERVICE_FILE_NAME);
    }
        

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblErrDescription = new System.Windows.Forms.Label();
      this.lblErr = new System.Windows.Forms.Label();
      this.btnFileBrowse = new System.Windows.Forms.Button();
      this.rbFileDefault = new System.Windows.Forms.RadioButton();
      this.rbFileDefined = new System.Windows.Forms.RadioButton();
      this.leFile = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.fbdService = new System.Windows.Forms.FolderBrowserDialog();
      this.SuspendLayout();
      // 
      // lblErrDescription
      // 
      this.lblErrDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
      this.lblErrDescription.Location = new System.Drawing.Point(21, 175);
      this.lblErrDescription.Name = "lblErrDescription";
      this.lblErrDescription.Size = new System.Drawing.Size(353, 33);
      this.lblErrDescription.TabIndex = 60;
      // 
      // lblErr
      // 
      this.lblErr.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblErr.BackColor = System.Drawing.SystemColors.Info;
      this.lblErr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.lblErr.Location = new System.Drawing.Point(21, 155);
      this.lblErr.Name = "lblErr";
      this.lblErr.Size = new System.Drawing.Size(353, 20);
      this.lblErr.TabIndex = 64;
      // 
      // btnFileBrowse
      // 
      this.btnFileBrowse.Image = Quaretix.InShop.Modules.Scheduler.Installer.Properties.Resources.folder;
      this.btnFileBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnFileBrowse.Location = new System.Drawing.Point(328, 117);
      this.btnFileBrowse.Name = "btnFileBrowse";
      this.btnFileBrowse.Size = new System.Drawing.Size(47, 20);
      this.btnFileBrowse.TabIndex = 66;
      this.btnFileBrowse.Text = "...";
      this.btnFileBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnFileBrowse.UseVisualStyleBackColor = true;
      this.btnFileBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
      // 
      // rbFileDefault
      // 
      this.rbFileDefault.AutoSize = true;
      this.rbFileDefault.Location = new System.Drawing.Point(35, 65);
      this.rbFileDefault.Name = "rbFileDefault";
      this.rbFileDefault.Size = new System.Drawing.Size(192, 17);
      this.rbFileDefault.TabIndex = 67;
      this.rbFileDefault.TabStop = true;
      this.rbFileDefault.Text = "Automatické umístění dle intalátoru";
      this.rbFileDefault.UseVisualStyleBackColor = true;
      this.rbFileDefault.CheckedChanged += new System.EventHandler(this.rbFileDefault_CheckedChanged);
      // 
      // rbFileDefined
      // 
      this.rbFileDefined.AutoSize = true;
      this.rbFileDefined.Location = new System.Drawing.Point(35, 93);
      this.rbFileDefined.Name = "rbFileDefined";
      this.rbFileDefined.Size = new System.Drawing.Size(98, 17);
      this.rbFileDefined.TabIndex = 68;
      this.rbFileDefined.TabStop = true;
      this.rbFileDefined.Text = "Vlastní umístění";
      this.rbFileDefined.UseVisualStyleBackColor = true;
      this.rbFileDefined.CheckedChanged += new System.EventHandler(this.rbFileDefined_CheckedChanged);
      // 
      // leFile
      // 
      this.leFile.AcceptsReturn = true;
      this.leFile.AcceptsTab = true;
      this.leFile.EmptyText = "";
      this.leFile.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.leFile.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.ltNone;
      this.leFile.LabelSpacing = 8;
      this.leFile.LabelText = "";
      this.leFile.Location = new System.Drawing.Point(53, 117);
      this.leFile.Name = "leFile";
      this.leFile.Size = new System.Drawing.Size(274, 21);
      this.leFile.TabIndex = 70;
      // 
      // ulLabel
      // 
      this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.ulLabel.GradientEndColor = System.Drawing.Color.Transparent;
      this.ulLabel.GradientHeight = 1;
      this.ulLabel.GradientLength = 80;
      this.ulLabel.GradientStartColor = System.Drawing.SystemColors.ControlDark;
      this.ulLabel.LineStartLeft = 0;
      this.ulLabel.LineStartTop = 14;
      this.ulLabel.Location = new System.Drawing.Point(14, 16);
      this.ulLabel.Name = "ulLabel";
      this.ulLabel.Size = new System.Drawing.Size(312, 15);
      this.ulLabel.TabIndex = 6;
      this.ulLabel.Text = "Umístění služby:";
      // 
      // WizardPageFileName
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.leFile);
      this.Controls.Add(this.rbFileDefined);
      this.Controls.Add(this.rbFileDefault);
      this.Controls.Add(this.btnFileBrowse);
      this.Controls.Add(this.lblErr);
      this.Controls.Add(this.lblErrDescription);
      this.Controls.Add(this.ulLabel);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.Name = "WizardPageFileName";
      this.Size = new System.Drawing.Size(401, 222);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

	}
}
