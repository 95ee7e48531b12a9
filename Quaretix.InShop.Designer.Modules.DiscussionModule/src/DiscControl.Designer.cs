namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    partial class DiscControl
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
            this.pDiscSettings = new System.Windows.Forms.Panel();
            this.gbDiscEmail = new System.Windows.Forms.GroupBox();
            this.cbDiscEmailFormat = new System.Windows.Forms.ComboBox();
            this.lFormatEmail = new System.Windows.Forms.Label();
            this.leDiscSenderEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDiscAdminEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDiscRecEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.chbDiscSendEnabled = new System.Windows.Forms.CheckBox();
            this.gbDiscCheck = new System.Windows.Forms.GroupBox();
            this.chbDiscField2 = new System.Windows.Forms.CheckBox();
            this.chbDiscField1 = new System.Windows.Forms.CheckBox();
            this.chbDiscValidWW = new System.Windows.Forms.CheckBox();
            this.chbDiscWWW = new System.Windows.Forms.CheckBox();
            this.chbDiscValidEmail = new System.Windows.Forms.CheckBox();
            this.chbDiscEmail = new System.Windows.Forms.CheckBox();
            this.chbDiscBody = new System.Windows.Forms.CheckBox();
            this.chbDiscSubject = new System.Windows.Forms.CheckBox();
            this.chbDiscName = new System.Windows.Forms.CheckBox();
            this.chbDiscCaptcha = new System.Windows.Forms.CheckBox();
            this.gbDiscReply = new System.Windows.Forms.GroupBox();
            this.rbDiscReplyAdmin = new System.Windows.Forms.RadioButton();
            this.rbDiscReplyAll = new System.Windows.Forms.RadioButton();
            this.gbDiscShowType = new System.Windows.Forms.GroupBox();
            this.rbDiscWriteLogin = new System.Windows.Forms.RadioButton();
            this.rbDiscShowLogin = new System.Windows.Forms.RadioButton();
            this.rbDiscShowAll = new System.Windows.Forms.RadioButton();
            this.chbDiscEnabled = new System.Windows.Forms.CheckBox();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpConfiguration = new System.Windows.Forms.TabPage();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.linkLblWebAdmin = new System.Windows.Forms.LinkLabel();
            this.pDiscSettings.SuspendLayout();
            this.gbDiscEmail.SuspendLayout();
            this.gbDiscCheck.SuspendLayout();
            this.gbDiscReply.SuspendLayout();
            this.gbDiscShowType.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tpConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // pDiscSettings
            // 
            this.pDiscSettings.AutoScroll = true;
            this.pDiscSettings.Controls.Add(this.gbDiscEmail);
            this.pDiscSettings.Controls.Add(this.gbDiscCheck);
            this.pDiscSettings.Controls.Add(this.gbDiscReply);
            this.pDiscSettings.Controls.Add(this.gbDiscShowType);
            this.pDiscSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pDiscSettings.Location = new System.Drawing.Point(3, 3);
            this.pDiscSettings.Name = "pDiscSettings";
            this.pDiscSettings.Size = new System.Drawing.Size(699, 364);
            this.pDiscSettings.TabIndex = 3;
            // 
            // gbDiscEmail
            // 
            this.gbDiscEmail.Controls.Add(this.cbDiscEmailFormat);
            this.gbDiscEmail.Controls.Add(this.lFormatEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscSenderEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscAdminEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscRecEmail);
            this.gbDiscEmail.Controls.Add(this.chbDiscSendEnabled);
            this.gbDiscEmail.Location = new System.Drawing.Point(12, 104);
            this.gbDiscEmail.Name = "gbDiscEmail";
            this.gbDiscEmail.Size = new System.Drawing.Size(384, 169);
            this.gbDiscEmail.TabIndex = 4;
            this.gbDiscEmail.TabStop = false;
            this.gbDiscEmail.Text = "Emailová komunikace";
            // 
            // cbDiscEmailFormat
            // 
            this.cbDiscEmailFormat.FormattingEnabled = true;
            this.cbDiscEmailFormat.Location = new System.Drawing.Point(156, 141);
            this.cbDiscEmailFormat.Name = "cbDiscEmailFormat";
            this.cbDiscEmailFormat.Size = new System.Drawing.Size(121, 21);
            this.cbDiscEmailFormat.TabIndex = 4;
            this.cbDiscEmailFormat.SelectedIndexChanged += new System.EventHandler(this.cbDiscEmailFormat_SelectedIndexChanged);
            // 
            // lFormatEmail
            // 
            this.lFormatEmail.AutoSize = true;
            this.lFormatEmail.Location = new System.Drawing.Point(8, 144);
            this.lFormatEmail.Name = "lFormatEmail";
            this.lFormatEmail.Size = new System.Drawing.Size(133, 13);
            this.lFormatEmail.TabIndex = 21;
            this.lFormatEmail.Text = "Formát odesílaných emailů";
            // 
            // leDiscSenderEmail
            // 
            this.leDiscSenderEmail.AcceptsReturn = true;
            this.leDiscSenderEmail.AcceptsTab = true;
            this.leDiscSenderEmail.EmptyText = "";
            this.leDiscSenderEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leDiscSenderEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscSenderEmail.LabelSpacing = 8;
            this.leDiscSenderEmail.LabelText = "Emaily odesílat z adresy";
            this.leDiscSenderEmail.Location = new System.Drawing.Point(124, 113);
            this.leDiscSenderEmail.Name = "leDiscSenderEmail";
            this.leDiscSenderEmail.Size = new System.Drawing.Size(239, 20);
            this.leDiscSenderEmail.TabIndex = 3;
            this.leDiscSenderEmail.TextChanged += new System.EventHandler(this.leDiscSenderEmail_TextChanged);
            // 
            // leDiscAdminEmail
            // 
            this.leDiscAdminEmail.AcceptsReturn = true;
            this.leDiscAdminEmail.AcceptsTab = true;
            this.leDiscAdminEmail.EmptyText = "";
            this.leDiscAdminEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leDiscAdminEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscAdminEmail.LabelSpacing = 8;
            this.leDiscAdminEmail.LabelText = "Email administrátora";
            this.leDiscAdminEmail.Location = new System.Drawing.Point(124, 87);
            this.leDiscAdminEmail.Name = "leDiscAdminEmail";
            this.leDiscAdminEmail.Size = new System.Drawing.Size(239, 20);
            this.leDiscAdminEmail.TabIndex = 2;
            this.leDiscAdminEmail.TextChanged += new System.EventHandler(this.leDiscAdminEmail_TextChanged);
            // 
            // leDiscRecEmail
            // 
            this.leDiscRecEmail.AcceptsReturn = true;
            this.leDiscRecEmail.AcceptsTab = true;
            this.leDiscRecEmail.EmptyText = "";
            this.leDiscRecEmail.Enabled = false;
            this.leDiscRecEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leDiscRecEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscRecEmail.LabelSpacing = 8;
            this.leDiscRecEmail.LabelText = "Na adresu";
            this.leDiscRecEmail.Location = new System.Drawing.Point(124, 42);
            this.leDiscRecEmail.Name = "leDiscRecEmail";
            this.leDiscRecEmail.Size = new System.Drawing.Size(239, 20);
            this.leDiscRecEmail.TabIndex = 1;
            this.leDiscRecEmail.TextChanged += new System.EventHandler(this.leDiscRecEmail_TextChanged);
            // 
            // chbDiscSendEnabled
            // 
            this.chbDiscSendEnabled.AutoSize = true;
            this.chbDiscSendEnabled.Location = new System.Drawing.Point(6, 19);
            this.chbDiscSendEnabled.Name = "chbDiscSendEnabled";
            this.chbDiscSendEnabled.Size = new System.Drawing.Size(209, 17);
            this.chbDiscSendEnabled.TabIndex = 0;
            this.chbDiscSendEnabled.Text = "Posílat upozornění na nový příspěvek";
            this.chbDiscSendEnabled.UseVisualStyleBackColor = true;
            this.chbDiscSendEnabled.CheckedChanged += new System.EventHandler(this.chbDiscSendEnabled_CheckedChanged);
            // 
            // gbDiscCheck
            // 
            this.gbDiscCheck.Controls.Add(this.chbDiscField2);
            this.gbDiscCheck.Controls.Add(this.chbDiscField1);
            this.gbDiscCheck.Controls.Add(this.chbDiscValidWW);
            this.gbDiscCheck.Controls.Add(this.chbDiscWWW);
            this.gbDiscCheck.Controls.Add(this.chbDiscValidEmail);
            this.gbDiscCheck.Controls.Add(this.chbDiscEmail);
            this.gbDiscCheck.Controls.Add(this.chbDiscBody);
            this.gbDiscCheck.Controls.Add(this.chbDiscSubject);
            this.gbDiscCheck.Controls.Add(this.chbDiscName);
            this.gbDiscCheck.Controls.Add(this.chbDiscCaptcha);
            this.gbDiscCheck.Location = new System.Drawing.Point(402, 8);
            this.gbDiscCheck.Name = "gbDiscCheck";
            this.gbDiscCheck.Size = new System.Drawing.Size(263, 343);
            this.gbDiscCheck.TabIndex = 5;
            this.gbDiscCheck.TabStop = false;
            this.gbDiscCheck.Text = "Kontrola vstupních údajů";
            // 
            // chbDiscField2
            // 
            this.chbDiscField2.AutoSize = true;
            this.chbDiscField2.Location = new System.Drawing.Point(20, 219);
            this.chbDiscField2.Name = "chbDiscField2";
            this.chbDiscField2.Size = new System.Drawing.Size(146, 17);
            this.chbDiscField2.TabIndex = 13;
            this.chbDiscField2.Text = "Zobrazovat Další pole 2d";
            this.chbDiscField2.UseVisualStyleBackColor = true;
            this.chbDiscField2.CheckedChanged += new System.EventHandler(this.chbDiscField2_CheckedChanged);
            // 
            // chbDiscField1
            // 
            this.chbDiscField1.AutoSize = true;
            this.chbDiscField1.Location = new System.Drawing.Point(20, 196);
            this.chbDiscField1.Name = "chbDiscField1";
            this.chbDiscField1.Size = new System.Drawing.Size(141, 17);
            this.chbDiscField1.TabIndex = 9;
            this.chbDiscField1.Text = "Zobrazovat další pole 1 ";
            this.chbDiscField1.UseVisualStyleBackColor = true;
            this.chbDiscField1.CheckedChanged += new System.EventHandler(this.chbDiscField1_CheckedChanged);
            // 
            // chbDiscValidWW
            // 
            this.chbDiscValidWW.AutoSize = true;
            this.chbDiscValidWW.Location = new System.Drawing.Point(46, 173);
            this.chbDiscValidWW.Name = "chbDiscValidWW";
            this.chbDiscValidWW.Size = new System.Drawing.Size(150, 17);
            this.chbDiscValidWW.TabIndex = 8;
            this.chbDiscValidWW.Text = "Kontrolovat validitu adresy";
            this.chbDiscValidWW.UseVisualStyleBackColor = true;
            this.chbDiscValidWW.CheckedChanged += new System.EventHandler(this.chbDiscValidWW_CheckedChanged);
            // 
            // chbDiscWWW
            // 
            this.chbDiscWWW.AutoSize = true;
            this.chbDiscWWW.Location = new System.Drawing.Point(22, 150);
            this.chbDiscWWW.Name = "chbDiscWWW";
            this.chbDiscWWW.Size = new System.Drawing.Size(147, 17);
            this.chbDiscWWW.TabIndex = 7;
            this.chbDiscWWW.Text = "Vyžadovat WWW adresu";
            this.chbDiscWWW.UseVisualStyleBackColor = true;
            this.chbDiscWWW.CheckedChanged += new System.EventHandler(this.chbDiscWWW_CheckedChanged);
            // 
            // chbDiscValidEmail
            // 
            this.chbDiscValidEmail.AutoSize = true;
            this.chbDiscValidEmail.Location = new System.Drawing.Point(47, 131);
            this.chbDiscValidEmail.Name = "chbDiscValidEmail";
            this.chbDiscValidEmail.Size = new System.Drawing.Size(149, 17);
            this.chbDiscValidEmail.TabIndex = 6;
            this.chbDiscValidEmail.Text = "Kontrolovat validitu emailu";
            this.chbDiscValidEmail.UseVisualStyleBackColor = true;
            this.chbDiscValidEmail.CheckedChanged += new System.EventHandler(this.chbDiscValidEmail_CheckedChanged);
            // 
            // chbDiscEmail
            // 
            this.chbDiscEmail.AutoSize = true;
            this.chbDiscEmail.Location = new System.Drawing.Point(22, 112);
            this.chbDiscEmail.Name = "chbDiscEmail";
            this.chbDiscEmail.Size = new System.Drawing.Size(103, 17);
            this.chbDiscEmail.TabIndex = 5;
            this.chbDiscEmail.Text = "Vyžadovat email";
            this.chbDiscEmail.UseVisualStyleBackColor = true;
            this.chbDiscEmail.CheckedChanged += new System.EventHandler(this.chbDiscEmail_CheckedChanged);
            // 
            // chbDiscBody
            // 
            this.chbDiscBody.AutoSize = true;
            this.chbDiscBody.Location = new System.Drawing.Point(22, 89);
            this.chbDiscBody.Name = "chbDiscBody";
            this.chbDiscBody.Size = new System.Drawing.Size(128, 17);
            this.chbDiscBody.TabIndex = 4;
            this.chbDiscBody.Tag = "v";
            this.chbDiscBody.Text = "Vyžadovat příspěvek";
            this.chbDiscBody.UseVisualStyleBackColor = true;
            this.chbDiscBody.CheckedChanged += new System.EventHandler(this.chbDiscBody_CheckedChanged);
            // 
            // chbDiscSubject
            // 
            this.chbDiscSubject.AutoSize = true;
            this.chbDiscSubject.Location = new System.Drawing.Point(22, 66);
            this.chbDiscSubject.Name = "chbDiscSubject";
            this.chbDiscSubject.Size = new System.Drawing.Size(170, 17);
            this.chbDiscSubject.TabIndex = 3;
            this.chbDiscSubject.Text = "Vyžadovat předmět příspěvku";
            this.chbDiscSubject.UseVisualStyleBackColor = true;
            this.chbDiscSubject.CheckedChanged += new System.EventHandler(this.chbDiscSubject_CheckedChanged);
            // 
            // chbDiscName
            // 
            this.chbDiscName.AutoSize = true;
            this.chbDiscName.Location = new System.Drawing.Point(22, 43);
            this.chbDiscName.Name = "chbDiscName";
            this.chbDiscName.Size = new System.Drawing.Size(217, 17);
            this.chbDiscName.TabIndex = 2;
            this.chbDiscName.Text = "Vyžadovat vyplněné jméno přihlášeného";
            this.chbDiscName.UseVisualStyleBackColor = true;
            this.chbDiscName.CheckedChanged += new System.EventHandler(this.chbDiscName_CheckedChanged);
            // 
            // chbDiscCaptcha
            // 
            this.chbDiscCaptcha.AutoSize = true;
            this.chbDiscCaptcha.Location = new System.Drawing.Point(22, 20);
            this.chbDiscCaptcha.Name = "chbDiscCaptcha";
            this.chbDiscCaptcha.Size = new System.Drawing.Size(224, 17);
            this.chbDiscCaptcha.TabIndex = 1;
            this.chbDiscCaptcha.Text = "Zapnout antispamovou kontrolu (captcha)";
            this.chbDiscCaptcha.UseVisualStyleBackColor = true;
            this.chbDiscCaptcha.CheckedChanged += new System.EventHandler(this.chbDiscCaptcha_CheckedChanged);
            // 
            // gbDiscReply
            // 
            this.gbDiscReply.Controls.Add(this.rbDiscReplyAdmin);
            this.gbDiscReply.Controls.Add(this.rbDiscReplyAll);
            this.gbDiscReply.Location = new System.Drawing.Point(12, 279);
            this.gbDiscReply.Name = "gbDiscReply";
            this.gbDiscReply.Size = new System.Drawing.Size(384, 72);
            this.gbDiscReply.TabIndex = 3;
            this.gbDiscReply.TabStop = false;
            this.gbDiscReply.Text = "Možnost odpovídat na diskuzní příspěvky";
            // 
            // rbDiscReplyAdmin
            // 
            this.rbDiscReplyAdmin.AutoSize = true;
            this.rbDiscReplyAdmin.Location = new System.Drawing.Point(11, 42);
            this.rbDiscReplyAdmin.Name = "rbDiscReplyAdmin";
            this.rbDiscReplyAdmin.Size = new System.Drawing.Size(104, 17);
            this.rbDiscReplyAdmin.TabIndex = 1;
            this.rbDiscReplyAdmin.TabStop = true;
            this.rbDiscReplyAdmin.Text = "Jen administrátor";
            this.rbDiscReplyAdmin.UseVisualStyleBackColor = true;
            this.rbDiscReplyAdmin.CheckedChanged += new System.EventHandler(this.rbDiscReplyAll_CheckedChanged);
            // 
            // rbDiscReplyAll
            // 
            this.rbDiscReplyAll.AutoSize = true;
            this.rbDiscReplyAll.Location = new System.Drawing.Point(11, 19);
            this.rbDiscReplyAll.Name = "rbDiscReplyAll";
            this.rbDiscReplyAll.Size = new System.Drawing.Size(87, 17);
            this.rbDiscReplyAll.TabIndex = 0;
            this.rbDiscReplyAll.TabStop = true;
            this.rbDiscReplyAll.Text = "Bez omezení";
            this.rbDiscReplyAll.UseVisualStyleBackColor = true;
            this.rbDiscReplyAll.CheckedChanged += new System.EventHandler(this.rbDiscReplyAll_CheckedChanged);
            // 
            // gbDiscShowType
            // 
            this.gbDiscShowType.Controls.Add(this.rbDiscWriteLogin);
            this.gbDiscShowType.Controls.Add(this.rbDiscShowLogin);
            this.gbDiscShowType.Controls.Add(this.rbDiscShowAll);
            this.gbDiscShowType.Location = new System.Drawing.Point(12, 8);
            this.gbDiscShowType.Name = "gbDiscShowType";
            this.gbDiscShowType.Size = new System.Drawing.Size(384, 90);
            this.gbDiscShowType.TabIndex = 2;
            this.gbDiscShowType.TabStop = false;
            this.gbDiscShowType.Text = "Zobrazení a psaní  příspěvků";
            // 
            // rbDiscWriteLogin
            // 
            this.rbDiscWriteLogin.AutoSize = true;
            this.rbDiscWriteLogin.Location = new System.Drawing.Point(11, 42);
            this.rbDiscWriteLogin.Name = "rbDiscWriteLogin";
            this.rbDiscWriteLogin.Size = new System.Drawing.Size(212, 17);
            this.rbDiscWriteLogin.TabIndex = 1;
            this.rbDiscWriteLogin.TabStop = true;
            this.rbDiscWriteLogin.Text = "Zobrazovat všem, psát až po přihlášení";
            this.rbDiscWriteLogin.UseVisualStyleBackColor = true;
            this.rbDiscWriteLogin.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            // 
            // rbDiscShowLogin
            // 
            this.rbDiscShowLogin.AutoSize = true;
            this.rbDiscShowLogin.Location = new System.Drawing.Point(11, 65);
            this.rbDiscShowLogin.Name = "rbDiscShowLogin";
            this.rbDiscShowLogin.Size = new System.Drawing.Size(164, 17);
            this.rbDiscShowLogin.TabIndex = 2;
            this.rbDiscShowLogin.TabStop = true;
            this.rbDiscShowLogin.Text = "Zobrazovat jen registrovaným";
            this.rbDiscShowLogin.UseVisualStyleBackColor = true;
            this.rbDiscShowLogin.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            // 
            // rbDiscShowAll
            // 
            this.rbDiscShowAll.AutoSize = true;
            this.rbDiscShowAll.Location = new System.Drawing.Point(11, 19);
            this.rbDiscShowAll.Name = "rbDiscShowAll";
            this.rbDiscShowAll.Size = new System.Drawing.Size(168, 17);
            this.rbDiscShowAll.TabIndex = 0;
            this.rbDiscShowAll.TabStop = true;
            this.rbDiscShowAll.Text = "Zobrazovat všem zákazníkům";
            this.rbDiscShowAll.UseVisualStyleBackColor = true;
            this.rbDiscShowAll.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            // 
            // chbDiscEnabled
            // 
            this.chbDiscEnabled.AutoSize = true;
            this.chbDiscEnabled.Location = new System.Drawing.Point(13, 15);
            this.chbDiscEnabled.Name = "chbDiscEnabled";
            this.chbDiscEnabled.Size = new System.Drawing.Size(155, 17);
            this.chbDiscEnabled.TabIndex = 1;
            this.chbDiscEnabled.Text = "Povolit diskuse k výrobkům";
            this.chbDiscEnabled.UseVisualStyleBackColor = true;
            this.chbDiscEnabled.CheckedChanged += new System.EventHandler(this.chbDiscEnabled_CheckedChanged);
            // 
            // tcSettings
            // 
            this.tcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcSettings.Controls.Add(this.tpConfiguration);
            this.tcSettings.Controls.Add(this.tpTexts);
            this.tcSettings.Enabled = false;
            this.tcSettings.Location = new System.Drawing.Point(3, 38);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(713, 396);
            this.tcSettings.TabIndex = 4;
            // 
            // tpConfiguration
            // 
            this.tpConfiguration.Controls.Add(this.pDiscSettings);
            this.tpConfiguration.Location = new System.Drawing.Point(4, 22);
            this.tpConfiguration.Name = "tpConfiguration";
            this.tpConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfiguration.Size = new System.Drawing.Size(705, 370);
            this.tpConfiguration.TabIndex = 0;
            this.tpConfiguration.Text = "Konfigurace";
            this.tpConfiguration.UseVisualStyleBackColor = true;
            // 
            // tpTexts
            // 
            this.tpTexts.AutoScroll = true;
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(705, 370);
            this.tpTexts.TabIndex = 1;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // linkLblWebAdmin
            // 
            this.linkLblWebAdmin.AutoSize = true;
            this.linkLblWebAdmin.Location = new System.Drawing.Point(589, 18);
            this.linkLblWebAdmin.Name = "linkLblWebAdmin";
            this.linkLblWebAdmin.Size = new System.Drawing.Size(120, 13);
            this.linkLblWebAdmin.TabIndex = 5;
            this.linkLblWebAdmin.TabStop = true;
            this.linkLblWebAdmin.Text = "Webová správa diskusí";
            this.linkLblWebAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblWebAdmin_LinkClicked);
            // 
            // DiscControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLblWebAdmin);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.chbDiscEnabled);
            this.Name = "DiscControl";
            this.Size = new System.Drawing.Size(759, 453);
            this.pDiscSettings.ResumeLayout(false);
            this.gbDiscEmail.ResumeLayout(false);
            this.gbDiscEmail.PerformLayout();
            this.gbDiscCheck.ResumeLayout(false);
            this.gbDiscCheck.PerformLayout();
            this.gbDiscReply.ResumeLayout(false);
            this.gbDiscReply.PerformLayout();
            this.gbDiscShowType.ResumeLayout(false);
            this.gbDiscShowType.PerformLayout();
            this.tcSettings.ResumeLayout(false);
            this.tpConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pDiscSettings;
        private System.Windows.Forms.GroupBox gbDiscEmail;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDiscSenderEmail;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDiscAdminEmail;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDiscRecEmail;
        private System.Windows.Forms.CheckBox chbDiscSendEnabled;
        private System.Windows.Forms.GroupBox gbDiscCheck;
        private System.Windows.Forms.CheckBox chbDiscField2;
        private System.Windows.Forms.CheckBox chbDiscField1;
        private System.Windows.Forms.CheckBox chbDiscValidWW;
        private System.Windows.Forms.CheckBox chbDiscWWW;
        private System.Windows.Forms.CheckBox chbDiscValidEmail;
        private System.Windows.Forms.CheckBox chbDiscEmail;
        private System.Windows.Forms.CheckBox chbDiscBody;
        private System.Windows.Forms.CheckBox chbDiscSubject;
        private System.Windows.Forms.CheckBox chbDiscName;
        private System.Windows.Forms.CheckBox chbDiscCaptcha;
        private System.Windows.Forms.GroupBox gbDiscShowType;
        private System.Windows.Forms.RadioButton rbDiscWriteLogin;
        private System.Windows.Forms.RadioButton rbDiscShowLogin;
        private System.Windows.Forms.RadioButton rbDiscShowAll;
        private System.Windows.Forms.GroupBox gbDiscReply;
        private System.Windows.Forms.RadioButton rbDiscReplyAdmin;
        private System.Windows.Forms.RadioButton rbDiscReplyAll;
        private System.Windows.Forms.CheckBox chbDiscEnabled;
        private System.Windows.Forms.Label lFormatEmail;
        private System.Windows.Forms.ComboBox cbDiscEmailFormat;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpConfiguration;
        private System.Windows.Forms.TabPage tpTexts;
        private System.Windows.Forms.LinkLabel linkLblWebAdmin;
    }
}
