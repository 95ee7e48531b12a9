namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    partial class ExistingMainProductPage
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
            this.lblCaption = new System.Windows.Forms.Label();
            this.chkCopyLangTextsFromMain = new System.Windows.Forms.CheckBox();
            this.lblTextsToCopy = new System.Windows.Forms.Label();
            this.btnSelectTexts = new System.Windows.Forms.Button();
            this.chkMainConditions = new System.Windows.Forms.CheckBox();
            this.btnMainConditions = new System.Windows.Forms.Button();
            this.lblMainConditions = new System.Windows.Forms.Label();
            this.chkSetSaleForbidden = new System.Windows.Forms.CheckBox();
            this.chkList = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(43, 20);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(473, 29);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Zvolte pole, v němž mají hlavní výrobky uchovanou seskupovací hodnotu, aby bylo mo" +
    "žné určit, ke které skupině patří.";
            // 
            // chkCopyLangTextsFromMain
            // 
            this.chkCopyLangTextsFromMain.AutoSize = true;
            this.chkCopyLangTextsFromMain.Location = new System.Drawing.Point(46, 214);
            this.chkCopyLangTextsFromMain.Name = "chkCopyLangTextsFromMain";
            this.chkCopyLangTextsFromMain.Size = new System.Drawing.Size(313, 17);
            this.chkCopyLangTextsFromMain.TabIndex = 2;
            this.chkCopyLangTextsFromMain.Text = "Kopírovat texty z hlavního výrobku do seskupených položek";
            this.chkCopyLangTextsFromMain.UseVisualStyleBackColor = true;
            // 
            // lblTextsToCopy
            // 
            this.lblTextsToCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTextsToCopy.Location = new System.Drawing.Point(62, 235);
            this.lblTextsToCopy.Name = "lblTextsToCopy";
            this.lblTextsToCopy.Size = new System.Drawing.Size(412, 42);
            this.lblTextsToCopy.TabIndex = 4;
            this.lblTextsToCopy.Text = "Vyberte...";
            // 
            // btnSelectTexts
            // 
            this.btnSelectTexts.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnSelectTexts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectTexts.Image = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.arrow_down_8x8;
            this.btnSelectTexts.Location = new System.Drawing.Point(371, 214);
            this.btnSelectTexts.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectTexts.Name = "btnSelectTexts";
            this.btnSelectTexts.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.btnSelectTexts.Size = new System.Drawing.Size(17, 17);
            this.btnSelectTexts.TabIndex = 13;
            this.btnSelectTexts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectTexts.UseVisualStyleBackColor = true;
            // 
            // chkMainConditions
            // 
            this.chkMainConditions.Location = new System.Drawing.Point(46, 130);
            this.chkMainConditions.Name = "chkMainConditions";
            this.chkMainConditions.Size = new System.Drawing.Size(322, 17);
            this.chkMainConditions.TabIndex = 0;
            this.chkMainConditions.Text = "Podmínky, které musí hlavní výrobek splňovat";
            this.chkMainConditions.UseVisualStyleBackColor = true;
            // 
            // btnMainConditions
            // 
            this.btnMainConditions.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnMainConditions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainConditions.Image = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.arrow_down_8x8;
            this.btnMainConditions.Location = new System.Drawing.Point(371, 129);
            this.btnMainConditions.Margin = new System.Windows.Forms.Padding(0);
            this.btnMainConditions.Name = "btnMainConditions";
            this.btnMainConditions.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.btnMainConditions.Size = new System.Drawing.Size(17, 17);
            this.btnMainConditions.TabIndex = 14;
            this.btnMainConditions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMainConditions.UseVisualStyleBackColor = true;
            // 
            // lblMainConditions
            // 
            this.lblMainConditions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMainConditions.Location = new System.Drawing.Point(62, 151);
            this.lblMainConditions.Name = "lblMainConditions";
            this.lblMainConditions.Size = new System.Drawing.Size(412, 33);
            this.lblMainConditions.TabIndex = 15;
            this.lblMainConditions.Text = "Nejsou podmínky";
            // 
            // chkSetSaleForbidden
            // 
            this.chkSetSaleForbidden.AutoSize = true;
            this.chkSetSaleForbidden.Location = new System.Drawing.Point(46, 190);
            this.chkSetSaleForbidden.Name = "chkSetSaleForbidden";
            this.chkSetSaleForbidden.Size = new System.Drawing.Size(265, 17);
            this.chkSetSaleForbidden.TabIndex = 16;
            this.chkSetSaleForbidden.Text = "Nastavit hlavnímu výrobku příznak \"Nelze koupit\"";
            this.chkSetSaleForbidden.UseVisualStyleBackColor = true;
            // 
            // chkList
            // 
            this.chkList.FormattingEnabled = true;
            this.chkList.HighlightedItem = -1;
            this.chkList.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chkList.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.chkList.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chkList.Location = new System.Drawing.Point(71, 258);
            this.chkList.MultiColumn = true;
            this.chkList.Name = "chkList";
            this.chkList.Size = new System.Drawing.Size(315, 94);
            this.chkList.TabIndex = 3;
            this.chkList.Visible = false;
            this.chkList.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chkList_Format);
            // 
            // ExistingMainProductPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSetSaleForbidden);
            this.Controls.Add(this.lblMainConditions);
            this.Controls.Add(this.btnMainConditions);
            this.Controls.Add(this.chkMainConditions);
            this.Controls.Add(this.chkList);
            this.Controls.Add(this.btnSelectTexts);
            this.Controls.Add(this.lblTextsToCopy);
            this.Controls.Add(this.chkCopyLangTextsFromMain);
            this.Controls.Add(this.lblCaption);
            this.Name = "ExistingMainProductPage";
            this.Size = new System.Drawing.Size(542, 298);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.CheckBox chkCopyLangTextsFromMain;
        private GUI.Components.AVCheckedListBox chkList;
        private System.Windows.Forms.Label lblTextsToCopy;
        private System.Windows.Forms.Button btnSelectTexts;
        private System.Windows.Forms.CheckBox chkMainConditions;
        private System.Windows.Forms.Button btnMainConditions;
        private System.Windows.Forms.Label lblMainConditions;
        private System.Windows.Forms.CheckBox chkSetSaleForbidden;
    }
}
