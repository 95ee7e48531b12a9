/*
 * Shows a read-only summary of the values gathered so far before the action runs. On first display
 * it builds a two-branch tree: the account name with its password masked, and the service path.
 * Both branch roots are bold and fully expanded. Selection is cancelled and clicked nodes are
 * recoloured, so the tree acts as a display only. GetNextPageName always leads to "DoAction".
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
  /// <summary>
  /// Summary description for WizardPagePreInstallSummary.
  /// </summary>
  public class WizardPagePreInstallSummary : System.Windows.Forms.UserControl, IWizardPage
  {
    private WizardPageInfrastructure _infrastructure;
    private Wizard _wizard;
    private Settings _installerSettings;
    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
    private TreeView tvSummary;
    private bool _eventsEnabled = true;
    private bool _firstShow = true;

    private System.ComponentModel.Container components = null;

    public WizardPagePreInstallSummary()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    #region IWizardPage Members

    public string PageName
    {
      get { return "PreInstallSummary"; }
    }
    public PageType[] PageTypes
    {
      get { return new PageType[] {PageType.PreInstallSummary}; }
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
      this._wizard.BtnNextStateText_Action();

      // The tree is filled only on the first PageShow, so it shows the settings as they were at
      // that moment.
      if (_firstShow)
      {
        // priprav si font pro root node
        Font defaultFont = tvSummary.Font;
        Font rootFont = new Font(defaultFont.FontFamily, defaultFont.Size, FontStyle.Bold);
        TreeNode childAccountNode;
        TreeNode childPasswordNode;
        TreeNode accountNode;
        childAccountNode = new TreeNode(_infrastructure.LanguageManager.GetString(4613) + " " + _installerSettings.AccountName);
        // The password is shown as one bullet per character. For example, an eight-character
        // password appears as eight bullets, which reveals its length but not its content.
        childPasswordNode = new TreeNode(_infrastructure.LanguageManager.GetString(4614) + " " + new string('•', _installerSettings.AccountPassword.Length));
        accountNode = new TreeNode(_infrastructure.LanguageManager.GetString(4611), new TreeNode[] { childAccountNode, childPasswordNode });
        accountNode.NodeFont = rootFont;

        tvSummary.Nodes.Add(accountNode);

        // refresh
        accountNode.Text = accountNode.Text;

        TreeNode childServiceFileNameNode;
        TreeNode serviceFileNode;
        childServiceFileNameNode = new TreeNode(_installerSettings.ServicePath);
        
        serviceFileNode = new TreeNode(_infrastructure.LanguageManager.GetString(4616), new TreeNode[] {childServiceFileNameNode});
        serviceFileNode.NodeFont = rootFont;

        tvSummary.Nodes.Add(serviceFileNode);

        // refresh
        serviceFileNode.Text = serviceFileNode.Text;
        
        // ShowPlusMinus is off in the designer, so expanding everything here is the only way the
        // children become visible.
        tvSummary.ExpandAll();

      }

      this._firstShow = false;
      this._eventsEnabled = true;
    }
    public void UpdateGUI()
    {
      this.ulLabel.Text = _infrastructure.LanguageManager.GetString(4628);
    }
    public string GetNextPageName()
    {
      return "DoAction";
    }
    #endregion
    private void tvSummary_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
      // Cancelling every selection keeps any node from being highlighted as selected.
      e.Cancel = true;
      return;
    }

    private void tvSummary_MouseDown(object sender, MouseEventArgs e)
    {
      // GetNodeAt returns null for clicks on empty space, and those clicks are ignored.
      TreeNode NodeClicked = this.tvSummary.GetNodeAt(e.Location);
      if (NodeClicked == null)
        return;
      // The clicked node is forced back to black on white so it never looks highlighted.
      NodeClicked.BackColor = Color.White;
      NodeClicked.ForeColor = Color.Black;
      return;
    }
    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the components container is released here. The label and tree are disposed by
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
      this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
      this.tvSummary = new System.Windows.Forms.TreeView();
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
      this.ulLabel.Text = "Připraveno k instalaci:";
      // 
      // tvSummary
      // 
      this.tvSummary.Location = new System.Drawing.Point(55, 54);
      this.tvSummary.Name = "tvSummary";
      this.tvSummary.ShowNodeToolTips = true;
      this.tvSummary.ShowPlusMinus = false;
      this.tvSummary.Size = new System.Drawing.Size(295, 127);
      this.tvSummary.TabIndex = 7;
      this.tvSummary.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSummary_BeforeSelect);
      this.tvSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvSummary_MouseDown);
      // 
      // WizardPagePreInstallSummary
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tvSummary);
      this.Controls.Add(this.ulLabel);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.Name = "WizardPagePreInstallSummary";
      this.Size = new System.Drawing.Size(353, 222);
      this.ResumeLayout(false);

    }
    #endregion

  }
}
