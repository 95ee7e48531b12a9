namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    partial class ExportOrdersTaskEdit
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
            this.chkSinceLastExport = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.leTargetDir = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.leCommandLine = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnFileBrowse = new System.Windows.Forms.Button();
            this.chkRefreshBefore = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkSinceLastExport
            // 
            this.chkSinceLastExport.AutoSize = true;
            this.chkSinceLastExport.Location = new System.Drawing.Point(23, 143);
            this.chkSinceLastExport.Name = "chkSinceLastExport";
            this.chkSinceLastExport.Size = new System.Drawing.Size(134, 17);
            this.chkSinceLastExport.TabIndex = 0;
            this.chkSinceLastExport.Text = "Od posledního exportu";
            this.chkSinceLastExport.UseVisualStyleBackColor = true;
            this.chkSinceLastExport.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(20, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // leTargetDir
            // 
            this.leTargetDir.AcceptsReturn = true;
            this.leTargetDir.AcceptsTab = true;
            this.leTargetDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leTargetDir.ClearButtonVisible = false;
            this.leTargetDir.ClearOnBack = false;
            this.leTargetDir.EmptyText = "";
            this.leTargetDir.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leTargetDir.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leTargetDir.LabelSpacing = 3;
            this.leTargetDir.LabelText = "Do složky:";
            this.leTargetDir.Location = new System.Drawing.Point(23, 94);
            this.leTargetDir.Name = "leTargetDir";
            this.leTargetDir.Size = new System.Drawing.Size(249, 20);
            this.leTargetDir.TabIndex = 2;
            this.leTargetDir.TextChanged += new System.EventHandler(this.leTargetDir_TextChanged);
            // 
            // cbProfiles
            // 
            this.cbProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.FormattingEnabled = true;
            this.cbProfiles.Location = new System.Drawing.Point(23, 47);
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.Size = new System.Drawing.Size(295, 21);
            this.cbProfiles.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Exportní profil:";
            // 
            // leCommandLine
            // 
            this.leCommandLine.AcceptsReturn = true;
            this.leCommandLine.AcceptsTab = true;
            this.leCommandLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leCommandLine.ClearButtonVisible = false;
            this.leCommandLine.ClearOnBack = false;
            this.leCommandLine.EmptyText = "";
            this.leCommandLine.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leCommandLine.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leCommandLine.LabelSpacing = 3;
            this.leCommandLine.LabelText = "Potom zavolat příkaz:";
            this.leCommandLine.Location = new System.Drawing.Point(23, 192);
            this.leCommandLine.Name = "leCommandLine";
            this.leCommandLine.Size = new System.Drawing.Size(295, 20);
            this.leCommandLine.TabIndex = 2;
            this.leCommandLine.TextChanged += new System.EventHandler(this.leTargetDir_TextChanged);
            // 
            // btnFileBrowse
            // 
            this.btnFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileBrowse.Image = global::Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.Properties.Resources.folder;
            this.btnFileBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFileBrowse.Location = new System.Drawing.Point(278, 94);
            this.btnFileBrowse.Name = "btnFileBrowse";
            this.btnFileBrowse.Size = new System.Drawing.Size(40, 20);
            this.btnFileBrowse.TabIndex = 67;
            this.btnFileBrowse.Text = "...";
            this.btnFileBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFileBrowse.UseVisualStyleBackColor = true;
            this.btnFileBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            // 
            // chkRefreshBefore
            // 
            this.chkRefreshBefore.AutoSize = true;
            this.chkRefreshBefore.Location = new System.Drawing.Point(23, 120);
            this.chkRefreshBefore.Name = "chkRefreshBefore";
            this.chkRefreshBefore.Size = new System.Drawing.Size(249, 17);
            this.chkRefreshBefore.TabIndex = 0;
            this.chkRefreshBefore.Text = "Před exportem stáhnout objednávky ze serveru";
            this.chkRefreshBefore.UseVisualStyleBackColor = true;
            this.chkRefreshBefore.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // ExportOrdersTaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.btnFileBrowse);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbProfiles);
            this.Controls.Add(this.leCommandLine);
            this.Controls.Add(this.leTargetDir);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkRefreshBefore);
            this.Controls.Add(this.chkSinceLastExport);
            this.Name = "ExportOrdersTaskEdit";
            this.Size = new System.Drawing.Size(341, 223);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkSinceLastExport;
        private System.Windows.Forms.Label label1;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTargetDir;
        private System.Windows.Forms.ComboBox cbProfiles;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leCommandLine;
        private System.Windows.Forms.Button btnFileBrowse;
        private System.Windows.Forms.CheckBox chkRefreshBefore;
    }
}
