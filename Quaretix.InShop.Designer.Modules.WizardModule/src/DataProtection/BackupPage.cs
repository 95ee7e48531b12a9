/*
 * A wizard page that keeps the wizard's Next step disabled until two things are recorded: that a
 * data backup was started and that the personal-data key password was written to a text file. Each
 * flag is stored through FormPlacementManager properties named "WasBackup" and "PasswordSaved",
 * and getStatus reads both back into the private BackupStatus held in _Status. Shown disables
 * Next, loads the status and calls showStatus. Each button handler stores its flag, updates
 * _Status and calls statusChanged, which enables Next only when both flags are true and this page
 * is the wizard's current page. Validate checks the same two-flag condition.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WizardModule.Properties;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
   [Localisation(ControlName = "DataProtectionWizard.BackupPage", TableName = "Wizards")]
   public class BackupPage : UserControl, IWizardPage
   {
      private const string CONFIG_SECTION_NAME = "Modules.WizardModule.DataProtectionWizard";
      public string PageKey { get { return Key; } }
      public string PageCaption
      {
         get { return getText("PageCaption"); }
      }
      public string NavigatorCaption
      {
         get { return getText("navigatorCaption"); }
      }

      /// <summary>
      /// The next page is always EncryptionPage, and NextPageKey returns this same key, so the page
      /// never branches.
      /// </summary>
      public string MainNextPageKey
      {
         get { return EncryptionPage.Key; }
      }
      public string NextPageKey
      {
         get { return MainNextPageKey; }
      }
      private DefaultWizard _wizard;
      public DefaultWizard Wizard
      {
         get { return _wizard; }
         set { _wizard = value; }
      }
      /// <summary>
      /// Nothing is saved here, because each flag is stored by its own button handler when its step
      /// is done.
      /// </summary>
      public ValidationResult ValidAndSave()
      {
         return Validate();
      }
      public ValidationResult Validate()
      {
         ValidationResult result = new ValidationResult();
         // Validate may run before Shown has filled _Status, so the status is loaded on first use.
         if (_Status == null)
            _Status = getStatus();
         result.Result = _Status.PasswordSaved && _Status.WasBackup;
         // The backup flag is checked first, so when both steps are missing only the backup
         // message is returned.
         if (!_Status.WasBackup)
            result.ResultMsg = "Záloha dat nebyla provedena";
         else if (!_Status.PasswordSaved)
            result.ResultMsg = "Heslo nebylo uloženo";
         return result;
      }
      public string HelpKeyword { get { return string.Empty; } }
      public void Shown()
      {
         // Next is disabled before the status is reloaded, and showStatus re-enables it when both
         // stored flags are already true. This lets a user who returns to the page continue at
         // once.
         Wizard.DisableMoveToNextStep();
         tbPersonalDataKeyPassword.Text = InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword; 
         _Status = getStatus();
         showStatus();

      }
      public bool CanClose
      {
         get { return true; }
      }

      public void WizardClosing(object sender, FormClosingEventArgs e)
      {
      }

      public static string Key { get { return "BackupPage"; } }
      private bool enableEvents = true;
      public BackupPage()
      {
         InitializeComponent();
         // Localization is skipped when the infrastructure or its language manager isn't
         // available.
         if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
      }

      private void WizardPageStart_Load(object sender, EventArgs e)
      {
         enableEvents = false;
         InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("Normal", this, "DataProtectionWizard." + PageKey);
         tbPersonalDataKeyPassword.Text = InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword;
         enableEvents = true;
      }


      private string getText(string key)
      {
         // Keys are prefixed with the wizard and page names; for example, getText("PageCaption")
         // looks up "DataProtectionWizard.BackupPage.PageCaption".
         return InstanceInfo.Infrastructure.LanguageManager.GetString("DataProtectionWizard." + PageKey + "." + key);
      }

      /// <summary>
      /// Swaps the help icon to its coloured version while the pointer is over it; MouseLeave
      /// restores the grey one.
      /// </summary>
      private void hlpName_MouseHover(object sender, EventArgs e)
      {
         if (sender is PictureBox)
            (sender as PictureBox).Image = Resources.Help_16x16;
      }
      private void hlpName_MouseLeave(object sender, EventArgs e)
      {
         if (sender is PictureBox)
            (sender as PictureBox).Image = Resources.Help_grey_16x16;
      }

      private void btnCreateBackup_Click(object sender, EventArgs e)
      {
         // After the module call returns, the flag is stored and also set on _Status, so
         // statusChanged sees it without reloading.
         InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{8571DF18-0375-4b3f-A9AF-BBA4BD4A63EE}"), "ShowBackup");
         InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, string.Empty, "WasBackup", true);
         _Status.WasBackup = true;
         statusChanged();
      }
      private void btnCopyPassword_Click(object sender, EventArgs e)
      {
         // Copy only takes the selected text, so the whole password is selected first.
         tbPersonalDataKeyPassword.SelectAll();
         tbPersonalDataKeyPassword.Copy();
      }

      /// <summary>
      /// Returns defValue for a database null and rejects a negative field index before touching
      /// the reader; readInt and readByte below follow the same pattern.
      /// </summary>
      private bool readBool(System.Data.SqlClient.SqlDataReader reader, int field, bool defValue)
      {
         if (reader == null)
            throw new ArgumentNullException("Reader must be valid");
         if (field < 0)
            throw new ArgumentException("Field index is out of bounds.");
         if (reader.IsDBNull(field)) return defValue;
         bool result = reader.GetBoolean(field);
         return result;
      }
      private int readInt(System.Data.SqlClient.SqlDataReader reader, int field, int defValue)
      {
         if (reader == null)
            throw new ArgumentNullException("Reader must be valid");
         if (field < 0)
            throw new ArgumentException("Field index is out of bounds.");
         if (reader.IsDBNull(field)) return defValue;
         int result = reader.GetInt32(field);
         return result;
      }
      private short readByte(System.Data.SqlClient.SqlDataReader reader, int field, short defValue)
      {
         if (reader == null)
            throw new ArgumentNullException("Reader must be valid");
         if (field < 0)
            throw new ArgumentException("Field index is out of bounds.");
         if (reader.IsDBNull(field)) return defValue;
         // The byte column is widened to short on return.
         short result = reader.GetByte(field);
         return result;
      }
      /// <summary>
      /// Converts a stored property value. A real bool is returned as is; "1" and "0" must match
      /// exactly, while "true" and "false" are compared case-insensitively. For example, "TRUE"
      /// gives true and "yes" gives defValue.
      /// </summary>
      private bool asBool(object value, bool defValue)
      {
         if (value == null)
            return defValue;
         else if (value is System.Boolean)
            return (System.Boolean)value;
         else
         {
            string s = value.ToString();
            if (s == "1" || s.ToLower() == "true")
               return true;
            else if (s == "0" || s.ToLower() == "false")
               return false;
            else
               return defValue;
         }
      }
      /// <summary>
      /// Holds the two step flags for this page; both start false.
      /// </summary>
      private class BackupStatus
      {
         public bool WasBackup
         {
            get { return _WasBackup; }
            set { _WasBackup = value; }
         }
         public bool PasswordSaved
         {
            get { return _PasswordSaved; }
            set { _PasswordSaved = value; }
         }
         private bool _PasswordSaved = false;
         private bool _WasBackup = false;
      }

      private BackupStatus _Status;
      private BackupStatus getStatus()
      {
         BackupStatus result = new BackupStatus();
         // A missing or unrecognized stored value falls back to false, so the step counts as not
         // done.
         result.PasswordSaved = asBool(InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, string.Empty, "PasswordSaved"), false);
         result.WasBackup = asBool(InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, string.Empty, "WasBackup"), false);
         return result;
      }
      private void showStatus()
      {
         // The label only switches to its saved text and is never switched back here.
         if (_Status.PasswordSaved)
            lblSavePasswordDescription.Text = getText("lblSavePasswordDescription.Saved");

         // The current-page check keeps Next from being enabled while another page of the wizard
         // is active.
         if (_Status.WasBackup && _Status.PasswordSaved  && Wizard.CurrentPage.PageKey == PageKey)
            Wizard.EnableMoveToNextStep();
      }
      private void btnShowPassword_Click(object sender, EventArgs e)
      {
         // A PasswordChar of zero means the text is currently visible, so this branch masks it
         // again. The field starts masked with '*', so the first click reveals the password.
         if (tbPersonalDataKeyPassword.PasswordChar == (char)0)
         {
            tbPersonalDataKeyPassword.PasswordChar = '*';
            tbPersonalDataKeyPassword.UseSystemPasswordChar = true;
            btnShowPassword.Image = Resources.show_password_16x16;
            mkToolTip1.SetToolTip(btnShowPassword, getText("btnShowPassword.Show.ToolTip"));
         }
         else
         {
            tbPersonalDataKeyPassword.PasswordChar = (char)0;
            tbPersonalDataKeyPassword.UseSystemPasswordChar = false;
            btnShowPassword.Image = Resources.hide_password_16x16;
            mkToolTip1.SetToolTip(btnShowPassword, getText("btnShowPassword.Hide.ToolTip"));
         }
      }

      private void btnSavePassword_Click(object sender, EventArgs e)
      {
         SaveFileDialog dialog = new SaveFileDialog();
         dialog.DefaultExt = ".txt";
         string domainName = InstanceInfo.Infrastructure.ShopInfo.DomainName;
         // Without a domain name, the one-based warehouse number is used instead: index 0 gives
         // "1" and the file name "InshopPersonalDataKeyPassword_1.txt".
         if (string.IsNullOrEmpty(domainName))
            domainName = (InstanceInfo.Infrastructure.ShopInfo.WarehouseIndex + 1).ToString();
         dialog.FileName = "InshopPersonalDataKeyPassword_" + domainName + ".txt";

         if (dialog.ShowDialog() == DialogResult.OK)
         {
            string fileName = dialog.FileName;
            // The file gets two CRLF-separated lines. The Domain line uses the raw DomainName,
            // which can be empty even when the file name used the warehouse number. If the dialog
            // is cancelled, no flag is stored.
            System.IO.File.WriteAllText(fileName, "PersonalDataKeyPassword: " + InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword + "\r\nDomain: " + InstanceInfo.Infrastructure.ShopInfo.DomainName);
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, string.Empty, "PasswordSaved", true);
            _Status.PasswordSaved = true;
            statusChanged();
         }
      }
      /// <summary>
      /// Uses the same enabling test as showStatus but does not update the password label, which
      /// changes only when showStatus runs on the next Shown.
      /// </summary>
      private void statusChanged()
      {
         if (_Status.PasswordSaved && _Status.WasBackup && Wizard.CurrentPage.PageKey == PageKey)
         {
            Wizard.EnableMoveToNextStep();
         }
      }

      #region Component Designer generated code
      private AVGradientPanel avGradientPanel3;
      private PictureBox pictureBox1;
      private AVGradientPanel avGradientPanel1;
      private Label lblDoBackupDescription;
      private AVGradientPanel lblTitle;
      private System.ComponentModel.IContainer components;
      private Button btnCreateBackup;
      private Label lblMainDescription;
      private Label lblDoBackupTitle;
      private Label lblSavePasswordTitle;
      private Label lblSavePasswordDescription;
      private TextBox tbPersonalDataKeyPassword;
      private System.ComponentModel.BackgroundWorker backgroundWorker1;
      private Button btnSavePassword;
      private Button btnShowPassword;
      private MKToolTip mkToolTip1;

      /// <summary>
      /// Builds the page layout; the password box starts read-only and masked, and Load is wired to
      /// WizardPageStart_Load.
      /// </summary>
      private void InitializeComponent()
      {
         this.lblDoBackupDescription = new System.Windows.Forms.Label();
         this.btnCreateBackup = new System.Windows.Forms.Button();
         this.lblMainDescription = new System.Windows.Forms.Label();
         this.lblDoBackupTitle = new System.Windows.Forms.Label();
         this.lblSavePasswordTitle = new System.Windows.Forms.Label();
         this.lblSavePasswordDescription = new System.Windows.Forms.Label();
         this.tbPersonalDataKeyPassword = new System.Windows.Forms.TextBox();
         this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
         this.lblTitle = new GUI.Components.AVGradientPanel();
         this.mkToolTip1 = new GUI.Components.MKToolTip();
         this.btnShowPassword = new System.Windows.Forms.Button();
         this.btnSavePassword = new System.Windows.Forms.Button();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // lblDoBackupDescription
         // 
         this.lblDoBackupDescription.BackColor = System.Drawing.Color.Transparent;
         this.lblDoBackupDescription.Location = new System.Drawing.Point(30, 112);
         this.lblDoBackupDescription.Name = "lblDoBackupDescription";
         this.lblDoBackupDescription.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
         this.lblDoBackupDescription.Size = new System.Drawing.Size(419, 36);
         this.lblDoBackupDescription.TabIndex = 68;
         this.lblDoBackupDescription.Text = "Před spuštěním šifrování doporučujeme zazálohovat datový sklad.\r\n";
         // 
         // btnCreateBackup
         // 
         this.btnCreateBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnCreateBackup.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.btnCreateBackup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.btnCreateBackup.ForeColor = System.Drawing.Color.Black;
         this.btnCreateBackup.Location = new System.Drawing.Point(453, 101);
         this.btnCreateBackup.Name = "btnCreateBackup";
         this.btnCreateBackup.Size = new System.Drawing.Size(114, 29);
         this.btnCreateBackup.TabIndex = 65;
         this.btnCreateBackup.Text = "Zálohovat...";
         this.btnCreateBackup.UseVisualStyleBackColor = false;
         this.btnCreateBackup.Click += new System.EventHandler(this.btnCreateBackup_Click);
         // 
         // lblMainDescription
         // 
         this.lblMainDescription.BackColor = System.Drawing.Color.Transparent;
         this.lblMainDescription.Location = new System.Drawing.Point(33, 33);
         this.lblMainDescription.Name = "lblMainDescription";
         this.lblMainDescription.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
         this.lblMainDescription.Size = new System.Drawing.Size(534, 52);
         this.lblMainDescription.TabIndex = 68;
         this.lblMainDescription.Text = "Před zašifrováním dat je zapotřebí je zazálohovat. Rovněž je zapotřebí si poznamen" +
    "at a dobře uschovat heslo pro přístup k osobním údajům.";
         // 
         // lblDoBackupTitle
         // 
         this.lblDoBackupTitle.AutoSize = true;
         this.lblDoBackupTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.lblDoBackupTitle.Location = new System.Drawing.Point(14, 95);
         this.lblDoBackupTitle.Name = "lblDoBackupTitle";
         this.lblDoBackupTitle.Size = new System.Drawing.Size(164, 13);
         this.lblDoBackupTitle.TabIndex = 71;
         this.lblDoBackupTitle.Text = "1. Zazálohujte datový sklad";
         // 
         // lblSavePasswordTitle
         // 
         this.lblSavePasswordTitle.AutoSize = true;
         this.lblSavePasswordTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.lblSavePasswordTitle.Location = new System.Drawing.Point(14, 181);
         this.lblSavePasswordTitle.Name = "lblSavePasswordTitle";
         this.lblSavePasswordTitle.Size = new System.Drawing.Size(148, 13);
         this.lblSavePasswordTitle.TabIndex = 71;
         this.lblSavePasswordTitle.Text = "2. Poznamenejte si heslo";
         // 
         // lblSavePasswordDescription
         // 
         this.lblSavePasswordDescription.BackColor = System.Drawing.Color.Transparent;
         this.lblSavePasswordDescription.Location = new System.Drawing.Point(30, 198);
         this.lblSavePasswordDescription.Name = "lblSavePasswordDescription";
         this.lblSavePasswordDescription.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
         this.lblSavePasswordDescription.Size = new System.Drawing.Size(419, 26);
         this.lblSavePasswordDescription.TabIndex = 68;
         this.lblSavePasswordDescription.Text = "chránící šifrovací klíč. Můžete jej potřebovat při obnově ze zálohy.";
         // 
         // tbPersonalDataKeyPassword
         // 
         this.tbPersonalDataKeyPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.tbPersonalDataKeyPassword.Location = new System.Drawing.Point(168, 177);
         this.tbPersonalDataKeyPassword.Name = "tbPersonalDataKeyPassword";
         this.tbPersonalDataKeyPassword.PasswordChar = '*';
         this.tbPersonalDataKeyPassword.ReadOnly = true;
         this.tbPersonalDataKeyPassword.Size = new System.Drawing.Size(295, 20);
         this.tbPersonalDataKeyPassword.TabIndex = 73;
         // 
         // lblTitle
         // 
         this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.lblTitle.BackgroundImageAlign = GUI.Components.ImageAlign.Stretch;
         this.lblTitle.BackgroundImageEnabled = false;
         this.lblTitle.ColorGradientEnd = System.Drawing.Color.Transparent;
         this.lblTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
         this.lblTitle.DoubleBufferedEnabled = true;
         this.lblTitle.DrawBottomLine = false;
         this.lblTitle.DrawGradient = true;
         this.lblTitle.DrawLeftLine = false;
         this.lblTitle.DrawRightLine = false;
         this.lblTitle.DrawTopLine = false;
         this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.lblTitle.FrameBottomColor = System.Drawing.Color.Gray;
         this.lblTitle.FrameLeftColor = System.Drawing.Color.Gray;
         this.lblTitle.FrameRightColor = System.Drawing.Color.Gray;
         this.lblTitle.FrameTopColor = System.Drawing.Color.Gray;
         this.lblTitle.GradientAngle = 90F;
         this.lblTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
         this.lblTitle.Image = null;
         this.lblTitle.ImageXPos = 4;
         this.lblTitle.ImageYPos = 3;
         this.lblTitle.InnerMargin = new System.Windows.Forms.Padding(0);
         this.lblTitle.Location = new System.Drawing.Point(14, 14);
         this.lblTitle.Name = "lblTitle";
         this.lblTitle.Resizable = false;
         this.lblTitle.Size = new System.Drawing.Size(553, 16);
         this.lblTitle.TabIndex = 69;
         this.lblTitle.Text = "Zálohování dat";
         this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
         this.lblTitle.ThemesEnabled = true;
         this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
         // 
         // mkToolTip1
         // 
         this.mkToolTip1.AdjustSize = false;
         this.mkToolTip1.Image = null;
         this.mkToolTip1.OwnerDraw = true;
         this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
         this.mkToolTip1.TitleFontSize = 0F;
         // 
         // btnShowPassword
         // 
         this.btnShowPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnShowPassword.FlatAppearance.BorderSize = 0;
         this.btnShowPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnShowPassword.Image = global::WizardModule.Properties.Resources.show_password_16x16;
         this.btnShowPassword.Location = new System.Drawing.Point(463, 176);
         this.btnShowPassword.Name = "btnShowPassword";
         this.btnShowPassword.Size = new System.Drawing.Size(20, 23);
         this.btnShowPassword.TabIndex = 74;
         this.btnShowPassword.UseVisualStyleBackColor = true;
         this.btnShowPassword.Click += new System.EventHandler(this.btnShowPassword_Click);
         // 
         // btnSavePassword
         // 
         this.btnSavePassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnSavePassword.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.btnSavePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.btnSavePassword.ForeColor = System.Drawing.Color.Black;
         this.btnSavePassword.Image = global::WizardModule.Properties.Resources.save_password;
         this.btnSavePassword.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.btnSavePassword.Location = new System.Drawing.Point(491, 174);
         this.btnSavePassword.Name = "btnSavePassword";
         this.btnSavePassword.Size = new System.Drawing.Size(77, 29);
         this.btnSavePassword.TabIndex = 65;
         this.btnSavePassword.Text = "Uložit...";
         this.btnSavePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.btnSavePassword.UseVisualStyleBackColor = false;
         this.btnSavePassword.Click += new System.EventHandler(this.btnSavePassword_Click);
         // 
         // pictureBox1
         // 
         this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
         this.pictureBox1.Location = new System.Drawing.Point(456, 174);
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.Size = new System.Drawing.Size(136, 146);
         this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.pictureBox1.TabIndex = 64;
         this.pictureBox1.TabStop = false;
         // 
         // BackupPage
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.btnShowPassword);
         this.Controls.Add(this.tbPersonalDataKeyPassword);
         this.Controls.Add(this.lblSavePasswordTitle);
         this.Controls.Add(this.lblDoBackupTitle);
         this.Controls.Add(this.btnSavePassword);
         this.Controls.Add(this.btnCreateBackup);
         this.Controls.Add(this.lblTitle);
         this.Controls.Add(this.lblSavePasswordDescription);
         this.Controls.Add(this.lblMainDescription);
         this.Controls.Add(this.lblDoBackupDescription);
         this.Controls.Add(this.pictureBox1);
         this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.Name = "BackupPage";
         this.Size = new System.Drawing.Size(592, 320);
         this.Load += new System.EventHandler(this.WizardPageStart_Load);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion
   }
}
