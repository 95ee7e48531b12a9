namespace Quaretix.InShop.DataExchange
{
    partial class ESSettings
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

        private void InitializeComponent()
        {
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbShowDialog = new System.Windows.Forms.CheckBox();
            this.glogin = new System.Windows.Forms.GroupBox();
            this.pManualLogin = new System.Windows.Forms.Panel();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.rbAutoLogin = new System.Windows.Forms.RadioButton();
            this.rbManualLogin = new System.Windows.Forms.RadioButton();
            this.lSelectStore = new System.Windows.Forms.Label();
            this.cbStores = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.glogin.SuspendLayout();
            this.pManualLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(363, 273);
            this.gpClientArea.TabIndex = 65;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.chbShowDialog);
            this.panel1.Controls.Add(this.glogin);
            this.panel1.Controls.Add(this.lSelectStore);
            this.panel1.Controls.Add(this.cbStores);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(363, 229);
            this.panel1.TabIndex = 66;
            // 
            // chbShowDialog
            // 
            this.chbShowDialog.AutoSize = true;
            this.chbShowDialog.Location = new System.Drawing.Point(10, 197);
            this.chbShowDialog.Name = "chbShowDialog";
            this.chbShowDialog.Size = new System.Drawing.Size(346, 17);
            this.chbShowDialog.TabIndex = 19;
            this.chbShowDialog.Text = "Uložit přihlašovací údaje a  při dalším spuštění dialog nezobrazovat";
            this.chbShowDialog.UseVisualStyleBackColor = true;
            // 
            // glogin
            // 
            this.glogin.Controls.Add(this.pManualLogin);
            this.glogin.Controls.Add(this.rbAutoLogin);
            this.glogin.Controls.Add(this.rbManualLogin);
            this.glogin.Location = new System.Drawing.Point(7, 39);
            this.glogin.Name = "glogin";
            this.glogin.Size = new System.Drawing.Size(340, 152);
            this.glogin.TabIndex = 18;
            this.glogin.TabStop = false;
            this.glogin.Text = "Přihlášení do systému inShop 4";
            // 
            // pManualLogin
            // 
            this.pManualLogin.Controls.Add(this.lePassword);
            this.pManualLogin.Controls.Add(this.leLogin);
            this.pManualLogin.Location = new System.Drawing.Point(11, 65);
            this.pManualLogin.Name = "pManualLogin";
            this.pManualLogin.Size = new System.Drawing.Size(320, 81);
            this.pManualLogin.TabIndex = 4;
            this.pManualLogin.Paint += new System.Windows.Forms.PaintEventHandler(this.pManualLogin_Paint);
            // 
            // lePassword
            // 
            this.lePassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Heslo";
            this.lePassword.Location = new System.Drawing.Point(98, 47);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '*';
            this.lePassword.Size = new System.Drawing.Size(179, 20);
            this.lePassword.TabIndex = 10;
            // 
            // leLogin
            // 
            this.leLogin.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Přihlašovací jméno";
            this.leLogin.Location = new System.Drawing.Point(98, 12);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(179, 20);
            this.leLogin.TabIndex = 9;
            // 
            // rbAutoLogin
            // 
            this.rbAutoLogin.AutoSize = true;
            this.rbAutoLogin.Checked = true;
            this.rbAutoLogin.Location = new System.Drawing.Point(11, 19);
            this.rbAutoLogin.Name = "rbAutoLogin";
            this.rbAutoLogin.Size = new System.Drawing.Size(136, 17);
            this.rbAutoLogin.TabIndex = 2;
            this.rbAutoLogin.TabStop = true;
            this.rbAutoLogin.Tag = "v";
            this.rbAutoLogin.Text = "Automaticky se přihlásit";
            this.rbAutoLogin.UseVisualStyleBackColor = true;
            this.rbAutoLogin.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // rbManualLogin
            // 
            this.rbManualLogin.AutoSize = true;
            this.rbManualLogin.Location = new System.Drawing.Point(11, 42);
            this.rbManualLogin.Name = "rbManualLogin";
            this.rbManualLogin.Size = new System.Drawing.Size(183, 17);
            this.rbManualLogin.TabIndex = 3;
            this.rbManualLogin.Tag = "v";
            this.rbManualLogin.Text = "Zadat přihlašovací jméno a heslo";
            this.rbManualLogin.UseVisualStyleBackColor = true;
            this.rbManualLogin.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // lSelectStore
            // 
            this.lSelectStore.AutoSize = true;
            this.lSelectStore.Location = new System.Drawing.Point(4, 15);
            this.lSelectStore.Name = "lSelectStore";
            this.lSelectStore.Size = new System.Drawing.Size(106, 13);
            this.lSelectStore.TabIndex = 14;
            this.lSelectStore.Text = "Vyberte datový sklad";
            // 
            // cbStores
            // 
            this.cbStores.BackColor = System.Drawing.SystemColors.Control;
            this.cbStores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStores.FormattingEnabled = true;
            this.cbStores.Location = new System.Drawing.Point(116, 12);
            this.cbStores.Name = "cbStores";
            this.cbStores.Size = new System.Drawing.Size(231, 21);
            this.cbStores.TabIndex = 13;
            this.cbStores.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbStores_Format);
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(363, 19);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.Text = "Před datovou výměnou se musíte přihlásit k datovému skladu";
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
            this.tpHeader.Size = new System.Drawing.Size(363, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Text = "Přihlášení k datovému skladu";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(212, 290);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 68;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 67;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.Location = new System.Drawing.Point(91, 290);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(115, 23);
            this.btnRun.TabIndex = 66;
            this.btnRun.Text = "Nastavit v Manageru";
            this.btnRun.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.button1_Click);
            // 
            // ESSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 315);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.gpClientArea);
            this.Name = "ESSettings";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 35);
            this.Text = "Přihlášení k datovému skladu";
            this.Shown += new System.EventHandler(this.ESSettings_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ESSettings_FormClosing);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.glogin.ResumeLayout(false);
            this.glogin.PerformLayout();
            this.pManualLogin.ResumeLayout(false);
            this.pManualLogin.PerformLayout();
            this.ResumeLayout(false);
        }

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpClientArea;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbShowDialog;
        private System.Windows.Forms.GroupBox glogin;
        private System.Windows.Forms.RadioButton rbAutoLogin;
        private System.Windows.Forms.RadioButton rbManualLogin;
        private System.Windows.Forms.Label lSelectStore;
        private Quaretix.InShop.Designer.GUI.Components.AVComboBox cbStores;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDesc;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Panel pManualLogin;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePassword;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leLogin;
    }
}
