namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class ServerComunicationSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.leWWWAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leServerUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leServerPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.SuspendLayout();
            // 
            // leWWWAddress
            // 
            this.leWWWAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leWWWAddress.LabelSpacing = 8;
            this.leWWWAddress.LabelText = "Adresa obchodu (WWW)";
            this.leWWWAddress.Location = new System.Drawing.Point(200, 30);
            this.leWWWAddress.Name = "leWWWAddress";
            this.leWWWAddress.Size = new System.Drawing.Size(271, 20);
            this.leWWWAddress.TabIndex = 10;
            // 
            // leFTPAddress
            // 
            this.leFTPAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPAddress.LabelSpacing = 8;
            this.leFTPAddress.LabelText = "Adresa FTP serveru";
            this.leFTPAddress.Location = new System.Drawing.Point(200, 66);
            this.leFTPAddress.Name = "leFTPAddress";
            this.leFTPAddress.Size = new System.Drawing.Size(271, 20);
            this.leFTPAddress.TabIndex = 11;
            // 
            // leFTPUID
            // 
            this.leFTPUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPUID.LabelSpacing = 8;
            this.leFTPUID.LabelText = "Uživatel FTP";
            this.leFTPUID.Location = new System.Drawing.Point(200, 102);
            this.leFTPUID.Name = "leFTPUID";
            this.leFTPUID.Size = new System.Drawing.Size(271, 20);
            this.leFTPUID.TabIndex = 12;
            // 
            // leFTPPWD
            // 
            this.leFTPPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPPWD.LabelSpacing = 8;
            this.leFTPPWD.LabelText = "Heslo FTP";
            this.leFTPPWD.Location = new System.Drawing.Point(200, 138);
            this.leFTPPWD.Name = "leFTPPWD";
            this.leFTPPWD.UseSystemPasswordChar = true;
            this.leFTPPWD.Size = new System.Drawing.Size(271, 20);
            this.leFTPPWD.TabIndex = 13;
            // 
            // leServerUID
            // 
            this.leServerUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leServerUID.LabelSpacing = 8;
            this.leServerUID.LabelText = "Uživatel serveru";
            this.leServerUID.Location = new System.Drawing.Point(200, 174);
            this.leServerUID.Name = "leServerUID";
            this.leServerUID.Size = new System.Drawing.Size(271, 20);
            this.leServerUID.TabIndex = 14;
            // 
            // leServerPWD
            // 
            this.leServerPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leServerPWD.LabelSpacing = 8;
            this.leServerPWD.LabelText = "Heslo serveru";
            this.leServerPWD.Location = new System.Drawing.Point(200, 210);
            this.leServerPWD.Name = "leServerPWD";
            this.leServerPWD.UseSystemPasswordChar = true;
            this.leServerPWD.Size = new System.Drawing.Size(271, 20);
            this.leServerPWD.TabIndex = 15;
            // 
            // ServerComunicationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leServerPWD);
            this.Controls.Add(this.leServerUID);
            this.Controls.Add(this.leFTPPWD);
            this.Controls.Add(this.leFTPUID);
            this.Controls.Add(this.leFTPAddress);
            this.Controls.Add(this.leWWWAddress);
            this.Name = "ServerComunicationSettings";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.ServerComunicationSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leWWWAddress;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPAddress;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPUID;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leFTPPWD;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leServerUID;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leServerPWD;
    }
}
