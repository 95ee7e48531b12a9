using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageAccount
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.lblErrDescription = new Label();
            this.lblLogin = new Label();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblErr = new Label();
            this.SuspendLayout();
            // 
            // lblErrDescription
            // 
            this.lblErrDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblErrDescription.Location = new Point(21, 175);
            this.lblErrDescription.Name = "lblErrDescription";
            this.lblErrDescription.Size = new Size(305, 33);
            this.lblErrDescription.TabIndex = 60;
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new Point(143, 61);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new Size(142, 13);
            this.lblLogin.TabIndex = 61;
            this.lblLogin.Text = "(doména\\uživatelské jméno)";
            // 
            // lePassword
            // 
            lePassword.AcceptsReturn = true;
           lePassword.AcceptsTab = true;
            lePassword.EmptyText = "";
            lePassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            lePassword.LabelSpacing = 8;
            lePassword.LabelText = "Uživatelské heslo:";
            lePassword.Location = new Point(143, 117);
            lePassword.Name = "lePassword";
            lePassword.PasswordChar = '●';
            lePassword.Size = new Size(142, 21);
            lePassword.TabIndex = 59;
            lePassword.TextChanged += new EventHandler(leAccount_TextChanged);
            // 
            // leLogin
            // 
            leLogin.AcceptsReturn = true;
            leLogin.AcceptsTab = true;
            leLogin.EmptyText = "";
            leLogin.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            leLogin.LabelSpacing = 8;
            leLogin.LabelText = "Uživatelské jmeno:";
            leLogin.Location = new Point(143, 80);
            leLogin.Name = "leLogin";
            leLogin.Size = new Size(142, 21);
            leLogin.TabIndex = 58;
            leLogin.TextChanged += new EventHandler(leAccount_TextChanged);
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.ulLabel.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLabel.GradientHeight = 1;
            this.ulLabel.GradientLength = 80;
            this.ulLabel.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLabel.LineStartLeft = 0;
            this.ulLabel.LineStartTop = 14;
            this.ulLabel.Location = new Point(14, 16);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new Size(312, 15);
            this.ulLabel.TabIndex = 6;
            this.ulLabel.Text = "Účet pod kterým se bude služba pouštět:";
            // 
            // lblErr
            // 
            this.lblErr.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lblErr.BackColor = System.Drawing.SystemColors.Info;
            this.lblErr.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblErr.Location = new Point(21, 155);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new Size(305, 20);
            this.lblErr.TabIndex = 64;
            // 
            // WizardPageAccount
            // 
           this.AutoScaleDimensions = new SizeF(6F, 13F);
           this.AutoScaleMode = AutoScaleMode.Font;
           this.Controls.Add(lblErr);
           this.Controls.Add(lblLogin);
            this.Controls.Add(lblErrDescription);
            this.Controls.Add(lePassword);
            this.Controls.Add(leLogin);
            this.Controls.Add(ulLabel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageAccount";
            this.Size = new Size(353, 222);
            this.ResumeLayout(false);
            this.PerformLayout();
           
        }

        #endregion 

        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
        private Label lblErrDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePassword;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leLogin;
       private Label lblLogin;
        private Label lblErr;
    }
}
