namespace Quaretix.InShop.Designer.WizardPages
{
    partial class WizardPage1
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
            this.rbNotInstall = new System.Windows.Forms.RadioButton();
            this.rbInstall = new System.Windows.Forms.RadioButton();
            this.lblSelectType = new System.Windows.Forms.Label();
            this.rbServerExists = new System.Windows.Forms.RadioButton();
            this.lblSqlServerDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbNotInstall
            // 
            this.rbNotInstall.BackColor = System.Drawing.Color.Transparent;
            this.rbNotInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbNotInstall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNotInstall.Location = new System.Drawing.Point(0, 114);
            this.rbNotInstall.Name = "rbNotInstall";
            this.rbNotInstall.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbNotInstall.Size = new System.Drawing.Size(353, 32);
            this.rbNotInstall.TabIndex = 9;
            this.rbNotInstall.Text = "Nechci instalovat SQL Server. Instanci vyberu ze seznamu serverů na síti.";
            this.rbNotInstall.UseVisualStyleBackColor = false;
            // 
            // rbInstall
            // 
            this.rbInstall.BackColor = System.Drawing.Color.Transparent;
            this.rbInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbInstall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbInstall.Location = new System.Drawing.Point(0, 82);
            this.rbInstall.Name = "rbInstall";
            this.rbInstall.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbInstall.Size = new System.Drawing.Size(353, 32);
            this.rbInstall.TabIndex = 8;
            this.rbInstall.Text = "Chci nainstalovat novou instanci SQL Server 2005 Express Edition";
            this.rbInstall.UseVisualStyleBackColor = false;
            // 
            // lblSelectType
            // 
            this.lblSelectType.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectType.Location = new System.Drawing.Point(0, 0);
            this.lblSelectType.Name = "lblSelectType";
            this.lblSelectType.Size = new System.Drawing.Size(353, 42);
            this.lblSelectType.TabIndex = 7;
            this.lblSelectType.Text = "Instalační program našel na vašem PC podporavnou instanci SQL serveru. Zvolte pros" +
    "ím typ instalace:";
            // 
            // rbServerExists
            // 
            this.rbServerExists.BackColor = System.Drawing.Color.Transparent;
            this.rbServerExists.Checked = true;
            this.rbServerExists.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbServerExists.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbServerExists.Location = new System.Drawing.Point(0, 42);
            this.rbServerExists.Name = "rbServerExists";
            this.rbServerExists.Padding = new System.Windows.Forms.Padding(20, 10, 0, 0);
            this.rbServerExists.Size = new System.Drawing.Size(353, 40);
            this.rbServerExists.TabIndex = 10;
            this.rbServerExists.TabStop = true;
            this.rbServerExists.Text = "Chci použít podporovanou verzi na tomto počítači\r\n(doporučeno)";
            this.rbServerExists.UseVisualStyleBackColor = false;
            // 
            // lblSqlServerDescription
            // 
            this.lblSqlServerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSqlServerDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblSqlServerDescription.Location = new System.Drawing.Point(3, 172);
            this.lblSqlServerDescription.Name = "lblSqlServerDescription";
            this.lblSqlServerDescription.Size = new System.Drawing.Size(347, 75);
            this.lblSqlServerDescription.TabIndex = 54;
            this.lblSqlServerDescription.Text = "Popis SQL Serveru";
            // 
            // WizardPage1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSqlServerDescription);
            this.Controls.Add(this.rbNotInstall);
            this.Controls.Add(this.rbInstall);
            this.Controls.Add(this.rbServerExists);
            this.Controls.Add(this.lblSelectType);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage1";
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton rbNotInstall;
        private System.Windows.Forms.RadioButton rbInstall;
        private System.Windows.Forms.Label lblSelectType;
        private System.Windows.Forms.RadioButton rbServerExists;
        private System.Windows.Forms.Label lblSqlServerDescription;
    }
}
