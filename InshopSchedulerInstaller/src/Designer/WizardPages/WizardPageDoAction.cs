/*
 * Runs the selected service action while showing a waiting page. On first display it picks the
 * status text from the settings' action flags, sizes the progress bar from the service timeout and
 * creates a DoAction with EndAction as its completion handler. When EndAction runs, it copies the
 * action's result code and error text onto the wizard and advances it, and GetNextPageName then
 * names "End". Infrastructure, Wizard and InstallerSettings must be assigned before PageShow,
 * because it dereferences all three.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
	/// <summary>
	/// Summary description for WizardPageDoAction.
	/// </summary>
	public class WizardPageDoAction : System.Windows.Forms.UserControl, IWizardPage
	{
    private WizardPageInfrastructure _infrastructure;
    private Wizard _wizard;
    private Settings _installerSettings;
    
    /// <summary>
    /// Created once, on the first PageShow. It holds ReturnNumber and ReturnErr, which EndAction
    /// copies onto the wizard.
    /// </summary>
    private DoAction _doAction;

    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
    private System.Windows.Forms.Label lblErrDescription;
    private System.Windows.Forms.Label lblErr;
    private bool _eventsEnabled = true;
    private bool _firstShow = true;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Label lblAction;
    private System.Windows.Forms.Timer _timer = new Timer();

    private System.ComponentModel.Container components = null;

		public WizardPageDoAction()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
    }

    #region IWizardPage Members

    public string PageName
    {
      get { return "DoAction"; }
    }
    public PageType[] PageTypes
    {
      get { return new PageType[] {PageType.DoAction}; } 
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
      this._eventsEnabled = false;

      // The error pair is visible only while lblErrDescription holds text, so an empty or null
      // description hides both labels.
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
      
      if (this._firstShow)
      {
        // zde nastav label s popisem akce (instalace, odinstalace, start, stop apod.)
        if (_installerSettings.ActionInstall) this.lblAction.Text = _infrastructure.LanguageManager.GetString(4621);
        // These checks are not exclusive, so when several action flags are set the last matching
        // one wins: ActionUnInstall over ActionStop over ActionStart over ActionInstall.
        if (_installerSettings.ActionStart) this.lblAction.Text = _infrastructure.LanguageManager.GetString(4622);
        if (_installerSettings.ActionStop) this.lblAction.Text = _infrastructure.LanguageManager.GetString(4623);
        if (_installerSettings.ActionUnInstall) this.lblAction.Text = _infrastructure.LanguageManager.GetString(4624);
        // The second string is appended to whichever text was chosen. If no flag is set, it is
        // appended to the designer's default text.
        this.lblAction.Text += ". " + _infrastructure.LanguageManager.GetString(4631);
        
        // nastav buttony
        this._wizard.UpdateWizardButtons(true, false, false);
        
        // The timeout is read as milliseconds and integer-divided. For example, 30000 gives 30 +
        // 10 = 40 as the maximum, and the value starts at 10.
        this.progressBar.Maximum = this._installerSettings.ServiceTimeout/1000 + 10;
        this.progressBar.Value = 10; 

        // EndAction is passed as a RunWorkerCompletedEventHandler, so it runs when DoAction
        // reports completion rather than during this call.
        _doAction = new DoAction(_installerSettings, new RunWorkerCompletedEventHandler(EndAction));
      
      }

      this._firstShow = false;
      this._eventsEnabled = true;
    }
    public void UpdateGUI()
    {
      this.ulLabel.Text = _infrastructure.LanguageManager.GetString(4620);
      this.lblErr.Text = _infrastructure.LanguageManager.GetString(4615);

    }
    public string GetNextPageName()
    {
      return "End";
    }
    #endregion
    
    /// <summary>
    /// The result is copied before btnNext_Click is called, so the wizard already holds
    /// ReturnNumber and ReturnNumberErrText when it moves on. Null sender and arguments are passed
    /// because no real click took place.
    /// </summary>
    void EndAction(object sender, RunWorkerCompletedEventArgs e )
    {
      this._wizard.ReturnNumber = this._doAction.ReturnNumber;
      this._wizard.ReturnNumberErrText = this._doAction.ReturnErr;
      this._timer.Stop();
      this._wizard.btnNext_Click(null, null);          
    }
    

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the components container is released here. The child controls are disposed by
      // base.Dispose.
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
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.lblAction = new System.Windows.Forms.Label();
      this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.SuspendLayout();
      // 
      // lblErrDescription
      // 
      this.lblErrDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
      this.lblErrDescription.Location = new System.Drawing.Point(21, 175);
      this.lblErrDescription.Name = "lblErrDescription";
      this.lblErrDescription.Size = new System.Drawing.Size(329, 33);
      this.lblErrDescription.TabIndex = 60;
      // 
      // lblErr
      // 
      this.lblErr.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblErr.BackColor = System.Drawing.SystemColors.Info;
      this.lblErr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.lblErr.Location = new System.Drawing.Point(21, 155);
      this.lblErr.Name = "lblErr";
      this.lblErr.Size = new System.Drawing.Size(329, 20);
      this.lblErr.TabIndex = 64;
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(47, 136);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(279, 16);
      this.progressBar.Step = 100;
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar.TabIndex = 65;
      this.progressBar.Value = 10;
      // 
      // lblAction
      // 
      this.lblAction.Location = new System.Drawing.Point(47, 116);
      this.lblAction.Name = "lblAction";
      this.lblAction.Size = new System.Drawing.Size(253, 20);
      this.lblAction.TabIndex = 66;
      this.lblAction.Text = "Instalace služby. Cekejte prosim....";
      this.lblAction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
      this.ulLabel.Text = "Probíhá akce:";
      // 
      // WizardPageDoAction
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.lblAction);
      this.Controls.Add(this.lblErr);
      this.Controls.Add(this.lblErrDescription);
      this.Controls.Add(this.ulLabel);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.Name = "WizardPageDoAction";
      this.Size = new System.Drawing.Size(353, 222);
      this.ResumeLayout(false);

    }
    #endregion
	}
}
