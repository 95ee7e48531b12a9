/*
 * A dialog that asks for a password, with a checkbox that masks or reveals the typed text. The
 * checkbox state is stored in SQLConfig under the module's Settings section. It defaults to
 * checked when nothing is stored, is applied in the constructor, and is written back on every
 * close together with the window placement for the current account. OK is refused while the
 * trimmed text is empty, and callers preset or read the text through Password.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Summary description for ChangePassword.
    /// </summary>
    public class ChangePassword : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private AVGradientPanel avGradientPanel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AVThinPanel tpSlimHeader;
        private AVThickPanel tpHeader;
        private Label lblPassword;
        private TextBox tbPassword;
        private CheckBox cbHidePassword;

        public ChangePassword()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Theming runs after InitializeComponent because the controls must already exist.
            ThemeColorManager.ThemeForm(this);

            #region fill texts
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(206);
            
            tpHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(206);
            tpSlimHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(207);
            lblPassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(208);
            cbHidePassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(209);
            #endregion

            // When no value is stored yet, the password starts hidden.
            if (!InstanceInfo.Infrastructure.SQLConfig.ValueExists(GetSQLConfigSectionName(), "HidePassword"))
                cbHidePassword.Checked = true;
            else
                cbHidePassword.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(GetSQLConfigSectionName(), "HidePassword");
            // The handler is called directly because a stored false leaves Checked unchanged,
            // which raises no CheckedChanged event, so the masking would otherwise never be
            // applied.
            cbHidePassword_CheckedChanged(null, null);
        }

        private string GetSQLConfigSectionName()
        {
            // The section name is the module's SQLConfig section name followed by ".Settings".
            return string.Format("{0}.Settings", InstanceInfo.GetSQLConfigModuleSectionName());
        }

        /// <summary>
        /// Load event handler.
        /// </summary>
        private void ChangePassword_Load(object sender, System.EventArgs e)
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
        }

        /// <summary>
        /// Handler of the form closing event.
        /// </summary>
        private void ChangePassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The checkbox state is saved on every close, including Cancel, so the choice carries
            // over to the next time the dialog opens.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(GetSQLConfigSectionName(), "HidePassword", cbHidePassword.Checked);

            InstanceInfo.Infrastructure.FormPlacementManager.SaveFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
        }

        /// <summary>
        /// Gets result of the window.
        /// </summary>
        /// <returns>password.</returns>
        public string Password
        {
            // The getter returns the raw text; trimming happens only when the box loses focus.
            get { return tbPassword.Text; }
            set { tbPassword.Text = value; }
        }        

        private void cbHidePassword_CheckedChanged(object sender, EventArgs e)
        {
            tbPassword.UseSystemPasswordChar = cbHidePassword.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty. Setting DialogResult to None overrides
            // btnOK's OK result and keeps the dialog open.
            if (tbPassword.Text.Trim() == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(210),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(211),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DialogResult = DialogResult.None;
            }
        }

        private void ChangePassword_Shown(object sender, EventArgs e)
        {
            tbPassword.Focus();
        }

        private void tbPassword_Leave(object sender, EventArgs e)
        {
            // Surrounding spaces are removed whenever focus leaves the box, for example "  abc "
            // becomes "abc".
            tbPassword.Text = tbPassword.Text.Trim();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent and is disposed only when
            // disposing is true.
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePassword));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.avGradientPanel1 = new AVGradientPanel();
            this.cbHidePassword = new CheckBox();
            this.tbPassword = new TextBox();
            this.lblPassword = new Label();
            this.tpSlimHeader = new AVThinPanel();
            this.tpHeader = new AVThickPanel();
            this.panel1.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 156);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(316, 34);
            this.panel1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 21);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(139, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 21);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.cbHidePassword);
            this.avGradientPanel1.Controls.Add(this.tbPassword);
            this.avGradientPanel1.Controls.Add(this.lblPassword);
            this.avGradientPanel1.Controls.Add(this.tpSlimHeader);
            this.avGradientPanel1.Controls.Add(this.tpHeader);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = true;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.Location = new System.Drawing.Point(3, 3);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Size = new System.Drawing.Size(316, 153);
            this.avGradientPanel1.TabIndex = 4;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbHidePassword
            // 
            this.cbHidePassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbHidePassword.BackColor = Color.Transparent;
            this.cbHidePassword.Location = new Point(15, 99);
            this.cbHidePassword.Name = "cbHidePassword";
            this.cbHidePassword.Size = new System.Drawing.Size(286, 20);
            this.cbHidePassword.TabIndex = 4;
            this.cbHidePassword.Text = "Skryt heslo";
            this.cbHidePassword.UseVisualStyleBackColor = false;
            this.cbHidePassword.CheckedChanged += new System.EventHandler(this.cbHidePassword_CheckedChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tbPassword.Location = new Point(15, 72);
            this.tbPassword.MaxLength = 30;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(286, 21);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.Leave += new System.EventHandler(this.tbPassword_Leave);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = Color.Transparent;
            this.lblPassword.Location = new Point(15, 57);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(35, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "label1";
            // 
            // tpSlimHeader
            // 
            this.tpSlimHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpSlimHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpSlimHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpSlimHeader.DrawBottomLine = true;
            this.tpSlimHeader.DrawGradient = true;
            this.tpSlimHeader.DrawLeftLine = true;
            this.tpSlimHeader.DrawRightLine = true;
            this.tpSlimHeader.DrawTopLine = true;
            this.tpSlimHeader.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimHeader.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimHeader.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimHeader.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpSlimHeader.GradientAngle = 90F;
            this.tpSlimHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpSlimHeader.Image = null;
            this.tpSlimHeader.ImageXPos = 4;
            this.tpSlimHeader.ImageYPos = 3;
            this.tpSlimHeader.Location = new System.Drawing.Point(0, 25);
            this.tpSlimHeader.Name = "tpSlimHeader";
            this.tpSlimHeader.Size = new System.Drawing.Size(316, 19);
            this.tpSlimHeader.TabIndex = 1;
            this.tpSlimHeader.Text = "avSlimHeader";
            this.tpSlimHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(316, 25);
            this.tpHeader.TabIndex = 0;
            this.tpHeader.Text = "tpHeader";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ChangePassword
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(322, 193);
            this.Controls.Add(this.avGradientPanel1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(2800, 1500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(280, 200);
            this.Name = "ChangePassword";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ChangePassword";
            this.Shown += new System.EventHandler(this.ChangePassword_Shown);
            this.FormClosing += new FormClosingEventHandler(this.ChangePassword_FormClosing);
            this.Load += new EventHandler(this.ChangePassword_Load);
            this.panel1.ResumeLayout(false);
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
