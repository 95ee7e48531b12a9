namespace Quaretix.InShop.Designer.UrlReferences
{
    partial class UrlReferenceControl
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
            this.gbPage = new System.Windows.Forms.GroupBox();
            this.btnSlider = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.rbCustomPage = new System.Windows.Forms.RadioButton();
            this.rbStandardPage = new System.Windows.Forms.RadioButton();
            this.gbCustomPage = new System.Windows.Forms.GroupBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.lbPageFile = new System.Windows.Forms.Label();
            this.btnDeletePage = new System.Windows.Forms.Button();
            this.btnLoadFromFile = new System.Windows.Forms.Button();
            this.cbPosition = new System.Windows.Forms.ComboBox();
            this.lbPosition = new System.Windows.Forms.Label();
            this.gbRange = new System.Windows.Forms.Panel();
            this.rbLanguage = new System.Windows.Forms.RadioButton();
            this.rbAllLanguages = new System.Windows.Forms.RadioButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.gbPage.SuspendLayout();
            this.gbCustomPage.SuspendLayout();
            this.gbRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPage
            // 
            this.gbPage.Controls.Add(this.btnSlider);
            this.gbPage.Controls.Add(this.btnSettings);
            this.gbPage.Controls.Add(this.rbCustomPage);
            this.gbPage.Controls.Add(this.rbStandardPage);
            this.gbPage.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPage.Location = new System.Drawing.Point(0, 0);
            this.gbPage.Name = "gbPage";
            this.gbPage.Size = new System.Drawing.Size(520, 72);
            this.gbPage.TabIndex = 0;
            this.gbPage.TabStop = false;
            this.gbPage.Text = "Úvodní stránka";
            // 
            // btnSlider
            // 
            this.btnSlider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSlider.Location = new System.Drawing.Point(404, 18);
            this.btnSlider.Name = "btnSlider";
            this.btnSlider.Size = new System.Drawing.Size(104, 23);
            this.btnSlider.TabIndex = 3;
            this.btnSlider.Text = "Slider...";
            this.btnSlider.UseVisualStyleBackColor = true;
            this.btnSlider.Click += new System.EventHandler(this.btnSlider_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Location = new System.Drawing.Point(404, 43);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(104, 23);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.Text = "Nastavení...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Visible = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // rbCustomPage
            // 
            this.rbCustomPage.AutoSize = true;
            this.rbCustomPage.Location = new System.Drawing.Point(12, 44);
            this.rbCustomPage.Name = "rbCustomPage";
            this.rbCustomPage.Size = new System.Drawing.Size(196, 17);
            this.rbCustomPage.TabIndex = 1;
            this.rbCustomPage.Text = "Zobrazit vlastní úvodní stránku";
            this.rbCustomPage.UseVisualStyleBackColor = true;
            this.rbCustomPage.CheckedChanged += new System.EventHandler(this.rbPageMode_CheckedChanged);
            // 
            // rbStandardPage
            // 
            this.rbStandardPage.AutoSize = true;
            this.rbStandardPage.Checked = true;
            this.rbStandardPage.Location = new System.Drawing.Point(12, 21);
            this.rbStandardPage.Name = "rbStandardPage";
            this.rbStandardPage.Size = new System.Drawing.Size(214, 17);
            this.rbStandardPage.TabIndex = 0;
            this.rbStandardPage.TabStop = true;
            this.rbStandardPage.Text = "Zobrazit standardní úvodní stránku";
            this.rbStandardPage.UseVisualStyleBackColor = true;
            this.rbStandardPage.CheckedChanged += new System.EventHandler(this.rbPageMode_CheckedChanged);
            // 
            // gbCustomPage
            // 
            this.gbCustomPage.Controls.Add(this.lvFiles);
            this.gbCustomPage.Controls.Add(this.lbPageFile);
            this.gbCustomPage.Controls.Add(this.btnDeletePage);
            this.gbCustomPage.Controls.Add(this.btnLoadFromFile);
            this.gbCustomPage.Controls.Add(this.cbPosition);
            this.gbCustomPage.Controls.Add(this.lbPosition);
            this.gbCustomPage.Controls.Add(this.gbRange);
            this.gbCustomPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCustomPage.Location = new System.Drawing.Point(0, 72);
            this.gbCustomPage.Name = "gbCustomPage";
            this.gbCustomPage.Size = new System.Drawing.Size(520, 288);
            this.gbCustomPage.TabIndex = 1;
            this.gbCustomPage.TabStop = false;
            this.gbCustomPage.Text = "Vlastní úvodní stránka";
            // 
            // lvFiles
            // 
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chSize});
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(12, 128);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(496, 150);
            this.lvFiles.TabIndex = 6;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Název";
            this.chName.Width = 340;
            // 
            // chSize
            // 
            this.chSize.Text = "Velikost";
            this.chSize.Width = 120;
            // 
            // lbPageFile
            // 
            this.lbPageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPageFile.Location = new System.Drawing.Point(12, 102);
            this.lbPageFile.Name = "lbPageFile";
            this.lbPageFile.Size = new System.Drawing.Size(496, 23);
            this.lbPageFile.TabIndex = 5;
            // 
            // btnDeletePage
            // 
            this.btnDeletePage.Location = new System.Drawing.Point(140, 74);
            this.btnDeletePage.Name = "btnDeletePage";
            this.btnDeletePage.Size = new System.Drawing.Size(140, 23);
            this.btnDeletePage.TabIndex = 4;
            this.btnDeletePage.Text = "Smazat vlastní stránku";
            this.btnDeletePage.UseVisualStyleBackColor = true;
            this.btnDeletePage.Click += new System.EventHandler(this.btnDeletePage_Click);
            // 
            // btnLoadFromFile
            // 
            this.btnLoadFromFile.Location = new System.Drawing.Point(12, 74);
            this.btnLoadFromFile.Name = "btnLoadFromFile";
            this.btnLoadFromFile.Size = new System.Drawing.Size(122, 23);
            this.btnLoadFromFile.TabIndex = 3;
            this.btnLoadFromFile.Text = "Načíst ze souboru";
            this.btnLoadFromFile.UseVisualStyleBackColor = true;
            this.btnLoadFromFile.Click += new System.EventHandler(this.btnLoadFromFile_Click);
            // 
            // cbPosition
            // 
            this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosition.FormattingEnabled = true;
            this.cbPosition.Location = new System.Drawing.Point(340, 40);
            this.cbPosition.Name = "cbPosition";
            this.cbPosition.Size = new System.Drawing.Size(168, 21);
            this.cbPosition.TabIndex = 2;
            this.cbPosition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosition_Format);
            this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
            // 
            // lbPosition
            // 
            this.lbPosition.AutoSize = true;
            this.lbPosition.Location = new System.Drawing.Point(337, 21);
            this.lbPosition.Name = "lbPosition";
            this.lbPosition.Size = new System.Drawing.Size(81, 13);
            this.lbPosition.TabIndex = 1;
            this.lbPosition.Text = "Umístění stránky";
            // 
            // gbRange
            // 
            this.gbRange.Controls.Add(this.rbLanguage);
            this.gbRange.Controls.Add(this.rbAllLanguages);
            this.gbRange.Location = new System.Drawing.Point(6, 16);
            this.gbRange.Name = "gbRange";
            this.gbRange.Size = new System.Drawing.Size(320, 52);
            this.gbRange.TabIndex = 0;
            // 
            // rbLanguage
            // 
            this.rbLanguage.AutoSize = true;
            this.rbLanguage.Location = new System.Drawing.Point(6, 28);
            this.rbLanguage.Name = "rbLanguage";
            this.rbLanguage.Size = new System.Drawing.Size(204, 17);
            this.rbLanguage.TabIndex = 1;
            this.rbLanguage.Text = "Každý jazyk má vlastní nastavení";
            this.rbLanguage.UseVisualStyleBackColor = true;
            this.rbLanguage.CheckedChanged += new System.EventHandler(this.rbRange_CheckedChanged);
            // 
            // rbAllLanguages
            // 
            this.rbAllLanguages.AutoSize = true;
            this.rbAllLanguages.Checked = true;
            this.rbAllLanguages.Location = new System.Drawing.Point(6, 5);
            this.rbAllLanguages.Name = "rbAllLanguages";
            this.rbAllLanguages.Size = new System.Drawing.Size(222, 17);
            this.rbAllLanguages.TabIndex = 0;
            this.rbAllLanguages.TabStop = true;
            this.rbAllLanguages.Text = "Úvodní stránka platí pro všechny jazyky";
            this.rbAllLanguages.UseVisualStyleBackColor = true;
            this.rbAllLanguages.CheckedChanged += new System.EventHandler(this.rbRange_CheckedChanged);
            // 
            // UrlReferenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCustomPage);
            this.Controls.Add(this.gbPage);
            this.Name = "UrlReferenceControl";
            this.Size = new System.Drawing.Size(520, 360);
            this.gbPage.ResumeLayout(false);
            this.gbPage.PerformLayout();
            this.gbCustomPage.ResumeLayout(false);
            this.gbCustomPage.PerformLayout();
            this.gbRange.ResumeLayout(false);
            this.gbRange.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbPage;
        private System.Windows.Forms.Button btnSlider;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.RadioButton rbCustomPage;
        private System.Windows.Forms.RadioButton rbStandardPage;
        private System.Windows.Forms.GroupBox gbCustomPage;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.Label lbPageFile;
        private System.Windows.Forms.Button btnDeletePage;
        private System.Windows.Forms.Button btnLoadFromFile;
        private System.Windows.Forms.ComboBox cbPosition;
        private System.Windows.Forms.Label lbPosition;
        private System.Windows.Forms.Panel gbRange;
        private System.Windows.Forms.RadioButton rbLanguage;
        private System.Windows.Forms.RadioButton rbAllLanguages;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
