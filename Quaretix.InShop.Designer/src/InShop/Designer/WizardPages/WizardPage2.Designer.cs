namespace Quaretix.InShop.Designer.WizardPages
{
	partial class WizardPage2 : System.Windows.Forms.UserControl
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GUI.Components.AVLabeledEdit leLogin;
        private GUI.Components.AVLabeledEdit lePassword;
        private GUI.Components.UnderlineLabel ulLabel;
        private GUI.Components.UnderlineLabel ulLogin;
        private System.Windows.Forms.Label lblServers;
        private System.Windows.Forms.ComboBox cbServers;
		
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		#region Component Designer generated code
		
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServers = new System.Windows.Forms.Label();
            this.cbServers = new System.Windows.Forms.ComboBox();
            this.rbWMA = new System.Windows.Forms.RadioButton();
            this.rbSQL = new System.Windows.Forms.RadioButton();
            this.chbEnableStore = new System.Windows.Forms.CheckBox();
            this.lblPasswordDescription = new System.Windows.Forms.Label();
            this.leWarehouse = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.SuspendLayout();
            // 
            // lblServers
            // 
            this.lblServers.AutoSize = true;
            this.lblServers.Location = new System.Drawing.Point(30, 36);
            this.lblServers.Name = "lblServers";
            this.lblServers.Size = new System.Drawing.Size(255, 13);
            this.lblServers.TabIndex = 0;
            this.lblServers.Text = "Vyberte ze seznamu SQL server který chcete použít";
            // 
            // cbServers
            // 
            this.cbServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbServers.FormattingEnabled = true;
            this.cbServers.Location = new System.Drawing.Point(30, 50);
            this.cbServers.Name = "cbServers";
            this.cbServers.Size = new System.Drawing.Size(306, 21);
            this.cbServers.TabIndex = 1;
            this.cbServers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbServers_Format);
            // 
            // rbWMA
            // 
            this.rbWMA.AutoSize = true;
            this.rbWMA.Location = new System.Drawing.Point(17, 153);
            this.rbWMA.Name = "rbWMA";
            this.rbWMA.Size = new System.Drawing.Size(163, 17);
            this.rbWMA.TabIndex = 10;
            this.rbWMA.TabStop = true;
            this.rbWMA.Text = "Použít přihlášení ve Windows";
            this.rbWMA.UseVisualStyleBackColor = true;
            this.rbWMA.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // rbSQL
            // 
            this.rbSQL.AutoSize = true;
            this.rbSQL.Location = new System.Drawing.Point(204, 153);
            this.rbSQL.Name = "rbSQL";
            this.rbSQL.Size = new System.Drawing.Size(97, 17);
            this.rbSQL.TabIndex = 11;
            this.rbSQL.TabStop = true;
            this.rbSQL.Text = "SQL autorizace";
            this.rbSQL.UseVisualStyleBackColor = true;
            this.rbSQL.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // chbEnableStore
            // 
            this.chbEnableStore.AutoSize = true;
            this.chbEnableStore.Checked = true;
            this.chbEnableStore.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbEnableStore.Location = new System.Drawing.Point(30, 104);
            this.chbEnableStore.Name = "chbEnableStore";
            this.chbEnableStore.Size = new System.Drawing.Size(282, 17);
            this.chbEnableStore.TabIndex = 18;
            this.chbEnableStore.Text = "Zpřístupnit datový sklad ostatním uživatelům počítače";
            this.chbEnableStore.UseVisualStyleBackColor = true;
            // 
            // lblPasswordDescription
            // 
            this.lblPasswordDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPasswordDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblPasswordDescription.Location = new System.Drawing.Point(3, 237);
            this.lblPasswordDescription.Name = "lblPasswordDescription";
            this.lblPasswordDescription.Size = new System.Drawing.Size(347, 88);
            this.lblPasswordDescription.TabIndex = 55;
            this.lblPasswordDescription.Text = "Popis používání hesel";
            // 
            // leWarehouse
            // 
            this.leWarehouse.AcceptsReturn = true;
            this.leWarehouse.AcceptsTab = true;
            this.leWarehouse.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leWarehouse.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leWarehouse.LabelSpacing = 8;
            this.leWarehouse.LabelText = "Název datového skladu";
            this.leWarehouse.Location = new System.Drawing.Point(155, 77);
            this.leWarehouse.Name = "leWarehouse";
            this.leWarehouse.Size = new System.Drawing.Size(181, 21);
            this.leWarehouse.TabIndex = 14;
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLogin.GradientHeight = 1;
            this.ulLogin.GradientLength = 80;
            this.ulLogin.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLogin.LineStartLeft = 0;
            this.ulLogin.LineStartTop = 14;
            this.ulLogin.Location = new System.Drawing.Point(14, 124);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.TabIndex = 7;
            this.ulLogin.Text = "Prihlasovaci udaje";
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
            this.ulLabel.Location = new System.Drawing.Point(14, 12);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new System.Drawing.Size(312, 15);
            this.ulLabel.TabIndex = 6;
            this.ulLabel.Text = "Dostupne servery";
            // 
            // lePassword
            // 
            this.lePassword.AcceptsReturn = true;
            this.lePassword.AcceptsTab = true;
            this.lePassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Zadejte heslo";
            this.lePassword.Location = new System.Drawing.Point(125, 213);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '●';
            this.lePassword.Size = new System.Drawing.Size(147, 21);
            this.lePassword.TabIndex = 5;
            this.lePassword.TextChanged += new System.EventHandler(this.leLogin_TextChanged);
            // 
            // leLogin
            // 
            this.leLogin.AcceptsReturn = true;
            this.leLogin.AcceptsTab = true;
            this.leLogin.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Prihlasovaci jmeno";
            this.leLogin.Location = new System.Drawing.Point(125, 176);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(147, 21);
            this.leLogin.TabIndex = 2;
            this.leLogin.TextChanged += new System.EventHandler(this.leLogin_TextChanged);
            this.leLogin.Leave += new System.EventHandler(this.leLogin_Leave);
            // 
            // WizardPage2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPasswordDescription);
            this.Controls.Add(this.chbEnableStore);
            this.Controls.Add(this.leWarehouse);
            this.Controls.Add(this.rbSQL);
            this.Controls.Add(this.rbWMA);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.ulLabel);
            this.Controls.Add(this.lePassword);
            this.Controls.Add(this.leLogin);
            this.Controls.Add(this.cbServers);
            this.Controls.Add(this.lblServers);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage2";
            this.Size = new System.Drawing.Size(353, 325);
            this.Load += new System.EventHandler(this.WizardPage2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		
		#endregion

        private System.Windows.Forms.RadioButton rbWMA;
        private System.Windows.Forms.RadioButton rbSQL;
        private GUI.Components.AVLabeledEdit leWarehouse;
        private System.Windows.Forms.CheckBox chbEnableStore;
        private System.Windows.Forms.Label lblPasswordDescription;
	}
}
