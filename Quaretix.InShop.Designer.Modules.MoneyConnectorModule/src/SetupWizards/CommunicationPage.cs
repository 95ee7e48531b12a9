/*
 * Collects the Money S3 program path, password, agenda and accounting year, and writes them into
 * the owning SetupWizard's ConnectorManagerSettings. Shown copies the stored path and password
 * into the text boxes. A path that names an existing file loads agendas through MoneySetuper and
 * enables the agenda/year panel. Choosing an agenda fills the year list and shows a warning block
 * when MoneySetuper reports the agenda as not using the e-shop connector. Validate copies the
 * selections back into the settings and reports the first missing field plus any agenda connector
 * problem.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties;
using Quaretix.InShop.MoneyConnectors;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards
{
  [LocalisationAttribute(ControlName = "MoneyS3CommunicationPage", TableName = "ESTextTable")] 
  public class CommunicationPage : System.Windows.Forms.UserControl, IWizardPage
  {
    /// <summary>
    /// Set through the Wizard property; MainWizard casts it, so it must be a SetupWizard before any
    /// handler that reads settings runs.
    /// </summary>
    private DefaultWizard _wizard;
    private AVGradientPanel grAppInfo;
    private TextBox txbAppPath;
    private Button btnBrowseMoneyFile;
    private OpenFileDialog ofdMoneyFile;
    private AVGradientPanel grAgendaYear;
    private ComboBox cmbAgenda;
    private ComboBox cmbYear;
    private Label lblAgenda;
    private Label lblYear;
    private Panel panel1;
    private Panel panel2;
    private TextBox txbPassword;
    private Label lblPassword;
    private Label lblPath;
    private System.ComponentModel.IContainer components = null;
    private FlowLayoutPanel flowLayoutPanel1;
    private RichTextBox rtbAgendaErrorInfo;
    private LinkLabel lblMoreInfoHere;

    public CommunicationPage()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The same key is returned as PageKey, MainNextPageKey and NextPageKey, so this page names
    /// itself as its next page.
    /// </summary>
    public static string Key
    {
      get
      {
        return "CommunicationPage";
      }
    }

    /// <summary>
    /// Direct cast: throws InvalidCastException if Wizard holds another DefaultWizard type, and
    /// every settings access on this page goes through it.
    /// </summary>
    public SetupWizard MainWizard
    {
      get
      {
        return (SetupWizard) this.Wizard;
      }
    }

    public string HelpKeyword
    {
      get
      {
        return string.Empty;
      }
    }

    public string PageKey
    {
      get
      {
        return CommunicationPage.Key;
      }
    }

    public string MainNextPageKey
    {
      get
      {
        return CommunicationPage.Key;
      }
    }

    public string NextPageKey
    {
      get
      {
        return this.MainNextPageKey;
      }
    }

    public DefaultWizard Wizard
    {
      get
      {
        return this._wizard;
      }
      set
      {
        this._wizard = value;
      }
    }

    public string PageCaption
    {
      get
      {
        return InstanceInfo.Infrastructure.LanguageManager.GetString((Control) this, nameof (PageCaption));
      }
    }

    public string NavigatorCaption
    {
      get
      {
        return InstanceInfo.Infrastructure.LanguageManager.GetString((Control) this, nameof (NavigatorCaption));
      }
    }

    public bool CanClose
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Settings are overwritten from the controls before any check, so they keep the entered values
    /// even when validation fails.
    /// </summary>
    public ValidationResult Validate()
    {
      ValidationResult vr = new ValidationResult();
      MainWizard.ConnectorManagerSettings.MoneyAppPath = txbAppPath.Text;
      MainWizard.ConnectorManagerSettings.Password = txbPassword.Text;
      // SelectedValue is the agenda's Code because ValueMember is set in txbAppPath_TextChanged;
      // with no selection the stored agenda becomes null.
      MainWizard.ConnectorManagerSettings.MoneyAgend = cmbAgenda.SelectedItem != null ? (string)cmbAgenda.SelectedValue : null;
      if (cmbYear.SelectedItem != null)
      {
        MoneySetuper.MoneyYear moneyYear = (MoneySetuper.MoneyYear)cmbYear.SelectedItem;
        MainWizard.ConnectorManagerSettings.MoneyYear = moneyYear.Code;
        // Home currency is filled only while it is still empty, so once one year's currency is
        // stored, choosing a year with a different currency does not replace it.
        if(!string.IsNullOrEmpty(moneyYear.Currency) && string.IsNullOrEmpty(MainWizard.ConnectorManagerSettings.HomeCurrency)){
      	      MainWizard.ConnectorManagerSettings.HomeCurrency = moneyYear.Currency;
        }
      }

      // The else-if chain reports only the first missing value: with an empty path, a missing
      // agenda or year adds no further error.
      if (string.IsNullOrEmpty(MainWizard.ConnectorManagerSettings.MoneyAppPath))
      {
        vr.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ErrorMessage0"));
      }
      else if (string.IsNullOrEmpty(MainWizard.ConnectorManagerSettings.MoneyAgend))
      {
        vr.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ErrorMessage1"));
      }
      else if (string.IsNullOrEmpty(MainWizard.ConnectorManagerSettings.MoneyYear))
      {
        vr.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ErrorMessage2"));
      }
        // Runs regardless of the checks above and asks about MoneySetuper.SelectedAgenda, not the
        // combo selection; any exception becomes the error text instead of escaping.
        try
        {
            int isEshoop;
            if (!MoneySetuper.IsAgendaUseEshopConnector(MoneySetuper.SelectedAgenda, out isEshoop))
            {
                // The message is looked up under the warning box's control name, so it shares that
                // control's localisation entry.
                vr.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, rtbAgendaErrorInfo.Name));
            }
        }
        catch(Exception exc)
        {
            vr.setError(exc.Message);
        }
      
      return vr;
    }

    /// <summary>
    /// Returns a new result without reading the controls or changing the settings.
    /// </summary>
    public ValidationResult ValidAndSave()
    {
      ValidationResult validationResult = new ValidationResult();
      return validationResult;
    }

    public void Shown()
    {
      // Setting the path raises txbAppPath_TextChanged, which reloads agendas using the stored
      // password before the password box is filled on the next line.
      this.txbAppPath.Text = this.MainWizard.ConnectorManagerSettings.MoneyAppPath;
      this.txbPassword.Text = this.MainWizard.ConnectorManagerSettings.Password;
    }

    public void WizardClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void btnBrowseMoneyFile_Click(object sender, EventArgs e)
    {
      // A file is accepted only if the dialog is confirmed, its full name ends with "MonS3.exe"
      // (case-sensitive) and the file exists; otherwise the path box keeps its text.
      if (this.ofdMoneyFile.ShowDialog((IWin32Window) this) == DialogResult.OK && this.ofdMoneyFile.FileName.EndsWith("MonS3.exe") && File.Exists(this.ofdMoneyFile.FileName))
        this.txbAppPath.Text = this.ofdMoneyFile.FileName;
    }

    private void txbAppPath_TextChanged(object sender, EventArgs e)
    {
      // Runs on every text change; panel2 stays disabled unless the text names an existing file
      // and loading agendas succeeds.
      if (!string.IsNullOrEmpty(this.txbAppPath.Text) && File.Exists(this.txbAppPath.Text))
      {
        this.panel2.Enabled = true;
        try
        {
          // The password comes from the settings, not from txbPassword, so a newly typed password
          // reaches this call only after Validate has stored it.
          this.cmbAgenda.DataSource = (object) MoneySetuper.GetAgends(this.txbAppPath.Text, this.MainWizard.ConnectorManagerSettings.Password, this.MainWizard.ConnectorManagerSettings.DllPath, this.MainWizard.ConnectorManagerSettings.DataPath);
          this.cmbAgenda.ValueMember = "Code";
          this.cmbAgenda.DisplayMember = "name";
          // Reselects the previously saved agenda by its Code after the list is bound.
          if (!string.IsNullOrEmpty(this.MainWizard.ConnectorManagerSettings.MoneyAgend))
            this.cmbAgenda.SelectedValue = (object) this.MainWizard.ConnectorManagerSettings.MoneyAgend;
        }
        catch
        {
          // Any failure while loading agendas is swallowed and only disables the agenda/year
          // panel, leaving the previous list bound.
          this.panel2.Enabled = false;
        }
      }
      else
        this.panel2.Enabled = false;
    }

    private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Does nothing when there is no selection, for example while the list is empty.
      if (this.cmbAgenda.SelectedItem is MoneySetuper.MoneyAgenda moneyAgenda)
      {
          try
          {
              int isEshoop;
              // The warning block with the help link is shown when the agenda is reported as not
              // using the e-shop connector; if the check throws, visibility stays as it was and
              // years still load.
              this.flowLayoutPanel1.Visible = !MoneySetuper.IsAgendaUseEshopConnector(MoneySetuper.SelectedAgenda, out isEshoop);
          }
          catch{}

          // Binds the chosen agenda's years and reselects the saved year Code when one is stored.
          this.cmbYear.DataSource = (object) moneyAgenda.Years;
          this.cmbYear.ValueMember = "Code";
          this.cmbYear.DisplayMember = "name";
          if (!string.IsNullOrEmpty(this.MainWizard.ConnectorManagerSettings.MoneyYear))
              this.cmbYear.SelectedValue = (object)this.MainWizard.ConnectorManagerSettings.MoneyYear;
      }
    }

    private void lbAgendaMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Help.ShowHelp((Control) this, InstanceInfo.Infrastructure.HelpProvider.HelpNamespace, HelpNavigator.KeywordIndex, (object) "money konektor začínáme");
    }

    private void CommunicationPage_Load(object sender, EventArgs e)
    {
      InstanceInfo.Infrastructure.LanguageManager.LocalizeControl((Control) this);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// panel2 starts disabled here and is enabled only by txbAppPath_TextChanged once agendas load.
    /// </summary>
    private void InitializeComponent()
    {
      this.grAppInfo = new AVGradientPanel();
      this.txbAppPath = new TextBox();
      this.btnBrowseMoneyFile = new Button();
      this.ofdMoneyFile = new OpenFileDialog();
      this.grAgendaYear = new AVGradientPanel();
      this.cmbAgenda = new ComboBox();
      this.cmbYear = new ComboBox();
      this.lblAgenda = new Label();
      this.lblYear = new Label();
      this.panel1 = new Panel();
      this.panel2 = new Panel();
      this.lblPath = new Label();
      this.lblPassword = new Label();
      this.txbPassword = new TextBox();
      this.flowLayoutPanel1 = new FlowLayoutPanel();
      this.rtbAgendaErrorInfo = new RichTextBox();
      this.lblMoreInfoHere = new LinkLabel();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      this.grAppInfo.BackColor = Color.Transparent;
      this.grAppInfo.ColorGradientEnd = Color.Transparent;
      this.grAppInfo.ColorGradientStart = SystemColors.ControlLight;
      this.grAppInfo.Dock = DockStyle.Top;
      this.grAppInfo.DoubleBufferedEnabled = true;
      this.grAppInfo.DrawBottomLine = false;
      this.grAppInfo.DrawGradient = true;
      this.grAppInfo.DrawLeftLine = false;
      this.grAppInfo.DrawRightLine = false;
      this.grAppInfo.DrawTopLine = false;
      this.grAppInfo.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
      this.grAppInfo.FrameBottomColor = Color.Gray;
      this.grAppInfo.FrameLeftColor = Color.Gray;
      this.grAppInfo.FrameRightColor = Color.Gray;
      this.grAppInfo.FrameTopColor = Color.Gray;
      this.grAppInfo.GradientAngle = 0.0f;
      this.grAppInfo.HorizontalStringAlignment = StringAlignment.Near;
      this.grAppInfo.Image = (Image) null;
      this.grAppInfo.ImageXPos = 1;
      this.grAppInfo.ImageYPos = 0;
      this.grAppInfo.Location = new Point(0, 0);
      this.grAppInfo.Name = "grAppInfo";
      this.grAppInfo.Size = new Size(495, 18);
      this.grAppInfo.TabIndex = 1;
      this.grAppInfo.Text = "Zadejte cestu k programu Money S3 a případně heslo";
      this.grAppInfo.VerticalStringAlignment = StringAlignment.Center;
      this.txbAppPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txbAppPath.Location = new Point(68, 35);
      this.txbAppPath.Name = "txbAppPath";
      this.txbAppPath.Size = new Size(345, 20);
      this.txbAppPath.TabIndex = 2;
      this.txbAppPath.TextChanged += new EventHandler(this.txbAppPath_TextChanged);
      this.btnBrowseMoneyFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnBrowseMoneyFile.Image = (Image)Resources.folder_gray;
      this.btnBrowseMoneyFile.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnBrowseMoneyFile.Location = new Point(432, 33);
      this.btnBrowseMoneyFile.Name = "btnBrowseMoneyFile";
      this.btnBrowseMoneyFile.Size = new Size(60, 23);
      this.btnBrowseMoneyFile.TabIndex = 3;
      this.btnBrowseMoneyFile.Text = "...";
      this.btnBrowseMoneyFile.TextAlign = ContentAlignment.MiddleRight;
      this.btnBrowseMoneyFile.UseVisualStyleBackColor = true;
      this.btnBrowseMoneyFile.Click += new EventHandler(this.btnBrowseMoneyFile_Click);
      this.ofdMoneyFile.DefaultExt = "MonS3.exe";
      this.ofdMoneyFile.FileName = "MonS3.exe";
      this.ofdMoneyFile.Filter = "MonS3.exe|MonS3.exe";
      this.ofdMoneyFile.Title = "Money S3";
      this.grAgendaYear.BackColor = Color.Transparent;
      this.grAgendaYear.ColorGradientEnd = Color.Transparent;
      this.grAgendaYear.ColorGradientStart = SystemColors.ControlLight;
      this.grAgendaYear.Dock = DockStyle.Top;
      this.grAgendaYear.DoubleBufferedEnabled = true;
      this.grAgendaYear.DrawBottomLine = false;
      this.grAgendaYear.DrawGradient = true;
      this.grAgendaYear.DrawLeftLine = false;
      this.grAgendaYear.DrawRightLine = false;
      this.grAgendaYear.DrawTopLine = false;
      this.grAgendaYear.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
      this.grAgendaYear.FrameBottomColor = Color.Gray;
      this.grAgendaYear.FrameLeftColor = Color.Gray;
      this.grAgendaYear.FrameRightColor = Color.Gray;
      this.grAgendaYear.FrameTopColor = Color.Gray;
      this.grAgendaYear.GradientAngle = 0.0f;
      this.grAgendaYear.HorizontalStringAlignment = StringAlignment.Near;
      this.grAgendaYear.Image = (Image) null;
      this.grAgendaYear.ImageXPos = 1;
      this.grAgendaYear.ImageYPos = 0;
      this.grAgendaYear.Location = new Point(0, 0);
      this.grAgendaYear.Name = "grAgendaYear";
      this.grAgendaYear.Size = new Size(495, 18);
      this.grAgendaYear.TabIndex = 4;
      this.grAgendaYear.Text = "Vyberte agendu a rok";
      this.grAgendaYear.VerticalStringAlignment = StringAlignment.Center;
      this.cmbAgenda.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.cmbAgenda.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbAgenda.FormattingEnabled = true;
      this.cmbAgenda.Location = new Point(68, 40);
      this.cmbAgenda.Name = "cmbAgenda";
      this.cmbAgenda.Size = new Size(264, 21);
      this.cmbAgenda.TabIndex = 5;
      this.cmbAgenda.SelectedIndexChanged += new EventHandler(this.cmbAgenda_SelectedIndexChanged);
      this.cmbYear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.cmbYear.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbYear.FormattingEnabled = true;
      this.cmbYear.Location = new Point(395, 40);
      this.cmbYear.Name = "cmbYear";
      this.cmbYear.Size = new Size(97, 21);
      this.cmbYear.TabIndex = 6;
      this.lblAgenda.AutoSize = true;
      this.lblAgenda.Location = new Point(3, 43);
      this.lblAgenda.Name = "lblAgenda";
      this.lblAgenda.Size = new Size(44, 13);
      this.lblAgenda.TabIndex = 7;
      this.lblAgenda.Text = "Agenda";
      this.lblYear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.lblYear.AutoSize = true;
      this.lblYear.Location = new Point(351, 43);
      this.lblYear.Name = "lblYear";
      this.lblYear.Size = new Size(27, 13);
      this.lblYear.TabIndex = 8;
      this.lblYear.Text = "Rok";
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.Controls.Add((Control) this.txbPassword);
      this.panel1.Controls.Add((Control) this.lblPassword);
      this.panel1.Controls.Add((Control) this.lblPath);
      this.panel1.Controls.Add((Control) this.grAppInfo);
      this.panel1.Controls.Add((Control) this.txbAppPath);
      this.panel1.Controls.Add((Control) this.btnBrowseMoneyFile);
      this.panel1.Location = new Point(9, 17);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(495, 100);
      this.panel1.TabIndex = 11;
      this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.panel2.Controls.Add((Control) this.flowLayoutPanel1);
      this.panel2.Controls.Add((Control) this.grAgendaYear);
      this.panel2.Controls.Add((Control) this.cmbAgenda);
      this.panel2.Controls.Add((Control) this.cmbYear);
      this.panel2.Controls.Add((Control) this.lblYear);
      this.panel2.Controls.Add((Control) this.lblAgenda);
      this.panel2.Enabled = false;
      this.panel2.Location = new Point(9, 137);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(495, 154);
      this.panel2.TabIndex = 12;
      this.lblPath.AutoSize = true;
      this.lblPath.Location = new Point(13, 38);
      this.lblPath.Name = "lblPath";
      this.lblPath.Size = new Size(34, 13);
      this.lblPath.TabIndex = 4;
      this.lblPath.Text = "Cesta";
      this.lblPassword.AutoSize = true;
      this.lblPassword.Location = new Point(13, 71);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new Size(34, 13);
      this.lblPassword.TabIndex = 5;
      this.lblPassword.Text = "Heslo";
      this.txbPassword.Location = new Point(68, 68);
      this.txbPassword.Name = "txbPassword";
      this.txbPassword.PasswordChar = '*';
      this.txbPassword.Size = new Size(124, 20);
      this.txbPassword.TabIndex = 6;
      this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.flowLayoutPanel1.Controls.Add((Control) this.rtbAgendaErrorInfo);
      this.flowLayoutPanel1.Controls.Add((Control) this.lblMoreInfoHere);
      this.flowLayoutPanel1.Location = new Point(6, 89);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new Size(485, 64);
      this.flowLayoutPanel1.TabIndex = 9;
      this.rtbAgendaErrorInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.rtbAgendaErrorInfo.BackColor = SystemColors.Control;
      this.rtbAgendaErrorInfo.BorderStyle = BorderStyle.None;
      this.rtbAgendaErrorInfo.Location = new Point(3, 3);
      this.rtbAgendaErrorInfo.Name = "rtbAgendaErrorInfo";
      this.rtbAgendaErrorInfo.Size = new Size(482, 30);
      this.rtbAgendaErrorInfo.TabIndex = 0;
      this.rtbAgendaErrorInfo.Text = "Vybraná agenda nemá v Money S3 nastavená jako typ elektronického domu E-shop konektor a proto s ní nepůjde komunikovat pomoci nového propojení.";
      this.lblMoreInfoHere.AutoSize = true;
      this.lblMoreInfoHere.Location = new Point(3, 36);
      this.lblMoreInfoHere.Name = "lblMoreInfoHere";
      this.lblMoreInfoHere.Size = new Size(142, 13);
      this.lblMoreInfoHere.TabIndex = 1;
      this.lblMoreInfoHere.TabStop = true;
      this.lblMoreInfoHere.Text = "Vice informaci neleznete zde";
      this.lblMoreInfoHere.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbAgendaMessage_LinkClicked);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.panel1);
      this.Controls.Add((Control) this.panel2);
      this.Name = "CommunicationPage";
      this.Size = new Size(519, 319);
      this.Load += new EventHandler(this.CommunicationPage_Load);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
