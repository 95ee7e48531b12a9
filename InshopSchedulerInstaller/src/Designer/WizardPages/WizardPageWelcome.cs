/*
 * Greets the user as the wizard's first page and decides the route from it. If the settings report
 * the service as already installed, the first PageShow flags the choice route and advances the
 * wizard at once through btnNext_Click. Otherwise the page waits for the user, and GetNextPageName
 * marks the install action and leads to "Account".
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
	/// <summary>
	/// Summary description for WizardPageWelcome.
	/// </summary>
	public class WizardPageWelcome : System.Windows.Forms.UserControl, IWizardPage
	{
    private WizardPageInfrastructure _infrastructure;
    private Wizard _wizard;
    private Settings _installerSettings;
    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
    private System.Windows.Forms.Label lblWelcome;
    private System.Windows.Forms.Label lblNext;
    private bool _eventsEnabled = true;
    private bool _firstShow = true;
    /// <summary>
    /// This flag is set only in the first PageShow, when the service is already installed. It
    /// switches GetNextPageName to "ChoiceAction".
    /// </summary>
    private bool _gotoChoicePage = false;

    private System.ComponentModel.Container components = null;

		public WizardPageWelcome()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      		}

    #region IWizardPage Members

    public string PageName
    {
      get { return "Welcome"; }
    }
    public PageType[] PageTypes
    {
      get { return new PageType[] {PageType.Welcome}; }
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
      // Zkus preskocit welcom stranku
      if (_firstShow)
      {
        if (_installerSettings.ServiceInstalled) 
        {
          // The flag is set before btnNext_Click so the route is already decided when the wizard
          // moves on.
          this._gotoChoicePage = true;
          this._wizard.btnNext_Click(null, new NextButtonEventArgs(false, true));
        }
      }

      this._firstShow = false;
      this._eventsEnabled = true;

    }
    public void UpdateGUI()
    {
      this.ulLabel.Text = _infrastructure.LanguageManager.GetString(4625);
      this.lblWelcome.Text = _infrastructure.LanguageManager.GetString(4626);
      this.lblNext.Text = _infrastructure.LanguageManager.GetString(4627);
    }
    public string GetNextPageName()
    {
      if (_gotoChoicePage)
          {
        return "ChoiceAction";
          }
        else
          {
        // This is a side effect of asking for the next page. Each call on this path sets
        // ActionInstall again, and no other action flag is cleared here.
        _installerSettings.ActionInstall = true;
        return "Account";
      }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the components container is released here. The labels are disposed by base.Dispose.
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
      this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.lblWelcome = new System.Windows.Forms.Label();
      this.lblNext = new System.Windows.Forms.Label();
      this.SuspendLayout();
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
      this.ulLabel.Text = "Vítejte";
      // 
      // lblWelcome
      // 
      this.lblWelcome.Location = new System.Drawing.Point(47, 66);
      this.lblWelcome.Name = "lblWelcome";
      this.lblWelcome.Size = new System.Drawing.Size(291, 39);
      this.lblWelcome.TabIndex = 11;
      this.lblWelcome.Text = "Na následujících stránkách budete vyzváni k zadání údajů potřebných k instalaci s" +
    "lužby plánovače Quaretix InShop.";
      // 
      // lblNext
      // 
      this.lblNext.Location = new System.Drawing.Point(47, 115);
      this.lblNext.Name = "lblNext";
      this.lblNext.Size = new System.Drawing.Size(291, 23);
      this.lblNext.TabIndex = 12;
      this.lblNext.Text = "Pokračujte stiskem tlačítka Další.";
      this.lblNext.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // WizardPageWelcome
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblNext);
      this.Controls.Add(this.lblWelcome);
      this.Controls.Add(this.ulLabel);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.Name = "WizardPageWelcome";
      this.Size = new System.Drawing.Size(353, 222);
      this.ResumeLayout(false);

    }
    #endregion

	}
}
