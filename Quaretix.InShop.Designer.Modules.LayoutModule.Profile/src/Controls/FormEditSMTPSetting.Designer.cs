namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls
{
    partial class FormEditSMTPSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txProfileName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txSMTPHost = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txUserName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.chkIsSecure = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.warningPanel = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.btnTestSetting = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbxOK = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxOK)).BeginInit();
            this.SuspendLayout();
            // 
            // txProfileName
            // 
            this.txProfileName.AcceptsReturn = true;
            this.txProfileName.AcceptsTab = true;
            this.txProfileName.ClearButtonVisible = false;
            this.txProfileName.ClearOnBack = false;
            this.txProfileName.EmptyText = "";
            this.txProfileName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txProfileName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txProfileName.LabelSpacing = 4;
            this.txProfileName.LabelText = "Název poštovního účtu:";
            this.txProfileName.Location = new System.Drawing.Point(12, 28);
            this.txProfileName.Name = "txProfileName";
            this.txProfileName.ReadOnly = true;
            this.txProfileName.Size = new System.Drawing.Size(405, 20);
            this.txProfileName.TabIndex = 6;
            this.txProfileName.TextChanged += new System.EventHandler(this.txProfileName_TextChanged);
            // 
            // txSMTPHost
            // 
            this.txSMTPHost.AcceptsReturn = true;
            this.txSMTPHost.AcceptsTab = true;
            this.txSMTPHost.ClearButtonVisible = false;
            this.txSMTPHost.ClearOnBack = false;
            this.txSMTPHost.EmptyText = "";
            this.txSMTPHost.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txSMTPHost.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txSMTPHost.LabelSpacing = 8;
            this.txSMTPHost.LabelText = "Adresa SMTP serveru:";
            this.txSMTPHost.Location = new System.Drawing.Point(179, 104);
            this.txSMTPHost.Name = "txSMTPHost";
            this.txSMTPHost.Size = new System.Drawing.Size(238, 20);
            this.txSMTPHost.TabIndex = 0;
            this.txSMTPHost.TextChanged += new System.EventHandler(this.txSMTPHost_TextChanged);
            // 
            // txUserName
            // 
            this.txUserName.AcceptsReturn = true;
            this.txUserName.AcceptsTab = true;
            this.txUserName.ClearButtonVisible = false;
            this.txUserName.ClearOnBack = false;
            this.txUserName.EmptyText = "";
            this.txUserName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txUserName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txUserName.LabelSpacing = 8;
            this.txUserName.LabelText = "Přihlašovací jméno:";
            this.txUserName.Location = new System.Drawing.Point(179, 143);
            this.txUserName.Name = "txUserName";
            this.txUserName.Size = new System.Drawing.Size(238, 20);
            this.txUserName.TabIndex = 1;
            this.txUserName.TextChanged += new System.EventHandler(this.txUserName_TextChanged);
            // 
            // txPassword
            // 
            this.txPassword.AcceptsReturn = true;
            this.txPassword.AcceptsTab = true;
            this.txPassword.ClearButtonVisible = false;
            this.txPassword.ClearOnBack = false;
            this.txPassword.EmptyText = "";
            this.txPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txPassword.LabelSpacing = 8;
            this.txPassword.LabelText = "Heslo:";
            this.txPassword.Location = new System.Drawing.Point(179, 182);
            this.txPassword.Name = "txPassword";
            this.txPassword.PasswordChar = '*';
            this.txPassword.Size = new System.Drawing.Size(238, 20);
            this.txPassword.TabIndex = 2;
            this.txPassword.TextChanged += new System.EventHandler(this.txPassword_TextChanged);
            // 
            // chkIsSecure
            // 
            this.chkIsSecure.AutoSize = true;
            this.chkIsSecure.Location = new System.Drawing.Point(183, 232);
            this.chkIsSecure.Name = "chkIsSecure";
            this.chkIsSecure.Size = new System.Drawing.Size(157, 17);
            this.chkIsSecure.TabIndex = 3;
            this.chkIsSecure.Text = "SSL (zabezpečené spojení)";
            this.chkIsSecure.UseVisualStyleBackColor = true;
            this.chkIsSecure.CheckedChanged += new System.EventHandler(this.chkIsSecure_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "(emailová adresa schránky)";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(270, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(351, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // warningPanel
            // 
            this.warningPanel.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Horizontal;
            this.warningPanel.AutoChange = false;
            this.warningPanel.AutoHide = true;
            this.warningPanel.BackgroundColorEnd = System.Drawing.Color.LightYellow;
            this.warningPanel.BackgroundColorStart = System.Drawing.Color.White;
            this.warningPanel.CanClose = true;
            this.warningPanel.CloseLastEnabled = true;
            this.warningPanel.CounterVisible = false;
            this.warningPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel.H1Color = System.Drawing.Color.Black;
            this.warningPanel.H1Size = 14F;
            this.warningPanel.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Small;
            this.warningPanel.Location = new System.Drawing.Point(0, 0);
            this.warningPanel.Name = "warningPanel1";
            this.warningPanel.Owner = this;
            this.warningPanel.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel.Period = 300;
            this.warningPanel.SelectedIndex = -1;
            this.warningPanel.Size = new System.Drawing.Size(429, 71);
            this.warningPanel.SoundForAnnouncementEnabled = false;
            this.warningPanel.SoundForInfoEnabled = false;
            this.warningPanel.SoundForLightWarningEnabled = false;
            this.warningPanel.SoundForOfferEnabled = false;
            this.warningPanel.SoundsEnabled = false;
            this.warningPanel.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Standard;
            this.warningPanel.TabIndex = 19;
            this.warningPanel.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel.TopMargin = 7;
            this.warningPanel.Visible = false;
            // 
            // btnTestSetting
            // 
            this.btnTestSetting.Enabled = false;
            this.btnTestSetting.Location = new System.Drawing.Point(3, 3);
            this.btnTestSetting.Name = "btnTestSetting";
            this.btnTestSetting.Size = new System.Drawing.Size(75, 23);
            this.btnTestSetting.TabIndex = 24;
            this.btnTestSetting.Text = "Test spojení";
            this.btnTestSetting.UseVisualStyleBackColor = true;
            this.btnTestSetting.Click += new System.EventHandler(this.btnTestSetting_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txProfileName);
            this.panel1.Controls.Add(this.txSMTPHost);
            this.panel1.Controls.Add(this.txUserName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.chkIsSecure);
            this.panel1.Controls.Add(this.txPassword);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(429, 340);
            this.panel1.TabIndex = 30;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pbxOK);
            this.panel2.Controls.Add(this.btnTestSetting);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 381);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(429, 30);
            this.panel2.TabIndex = 31;
            // 
            // pbxOK
            // 
            this.pbxOK.Image = Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.sett_ok;
            this.pbxOK.Location = new System.Drawing.Point(84, 3);
            this.pbxOK.Name = "pbxOK";
            this.pbxOK.Size = new System.Drawing.Size(23, 23);
            this.pbxOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxOK.TabIndex = 15;
            this.pbxOK.TabStop = false;
            this.pbxOK.Visible = false;
            // 
            // FormEditSMTPSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(429, 411);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.warningPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditSMTPSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nastavení SMTP serveru";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxOK)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txProfileName;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txSMTPHost;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txUserName;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txPassword;
        private System.Windows.Forms.CheckBox chkIsSecure;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel;
        private System.Windows.Forms.Button btnTestSetting;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pbxOK;
    }
}
