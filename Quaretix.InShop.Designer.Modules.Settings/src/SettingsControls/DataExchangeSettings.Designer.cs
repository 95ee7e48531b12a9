namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    partial class DataExchangeSettings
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.panel2 = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.cbAutoStartManager = new System.Windows.Forms.CheckBox();
            this.paSync = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.paSyncMultiSite = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.cbSyncCheckExport = new System.Windows.Forms.ComboBox();
            this.lblExport = new System.Windows.Forms.Label();
            this.cbSyncCheckImport = new System.Windows.Forms.ComboBox();
            this.lblImportFromServer = new System.Windows.Forms.Label();
            this.nudSyncInterval = new System.Windows.Forms.NumericUpDown();
            this.cbSyncCheckCusts = new System.Windows.Forms.ComboBox();
            this.lblImport = new System.Windows.Forms.Label();
            this.chbSyncMultiSiteEnabled = new System.Windows.Forms.CheckBox();
            this.chbSynCatCountStore = new System.Windows.Forms.CheckBox();
            this.lblSynchAgends = new System.Windows.Forms.Label();
            this.cblSynchAgends = new System.Windows.Forms.CheckedListBox();
            this.chbSyncFiles = new System.Windows.Forms.CheckBox();
            this.lblTimer = new System.Windows.Forms.Label();
            this.chbSynchEnabled = new System.Windows.Forms.CheckBox();
            this.btnSetupCatalogUploadScheme = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.paSync.SuspendLayout();
            this.paSyncMultiSite.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(613, 470);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.btnSetupCatalogUploadScheme);
            this.panel2.Controls.Add(this.cbAutoStartManager);
            this.panel2.Controls.Add(this.paSync);
            this.panel2.Controls.Add(this.chbSynchEnabled);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(613, 470);
            this.panel2.TabIndex = 71;
            // 
            // cbAutoStartManager
            // 
            this.cbAutoStartManager.AutoSize = true;
            this.cbAutoStartManager.Location = new System.Drawing.Point(17, 15);
            this.cbAutoStartManager.Name = "cbAutoStartManager";
            this.cbAutoStartManager.Size = new System.Drawing.Size(319, 17);
            this.cbAutoStartManager.TabIndex = 51;
            this.cbAutoStartManager.Text = "automaticky spoustet manazer pri startu operacniho systemu";
            this.cbAutoStartManager.UseVisualStyleBackColor = true;
            this.cbAutoStartManager.CheckedChanged += new System.EventHandler(this.cbAutoStartManager_CheckedChanged);
            this.cbAutoStartManager.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // paSync
            // 
            this.paSync.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.paSync.Controls.Add(this.paSyncMultiSite);
            this.paSync.Controls.Add(this.nudSyncInterval);
            this.paSync.Controls.Add(this.cbSyncCheckCusts);
            this.paSync.Controls.Add(this.lblImport);
            this.paSync.Controls.Add(this.chbSyncMultiSiteEnabled);
            this.paSync.Controls.Add(this.chbSynCatCountStore);
            this.paSync.Controls.Add(this.lblSynchAgends);
            this.paSync.Controls.Add(this.cblSynchAgends);
            this.paSync.Controls.Add(this.chbSyncFiles);
            this.paSync.Controls.Add(this.lblTimer);
            this.paSync.Location = new System.Drawing.Point(17, 61);
            this.paSync.Name = "paSync";
            this.paSync.Size = new System.Drawing.Size(557, 360);
            this.paSync.TabIndex = 50;
            // 
            // paSyncMultiSite
            // 
            this.paSyncMultiSite.Controls.Add(this.cbSyncCheckExport);
            this.paSyncMultiSite.Controls.Add(this.lblExport);
            this.paSyncMultiSite.Controls.Add(this.cbSyncCheckImport);
            this.paSyncMultiSite.Controls.Add(this.lblImportFromServer);
            this.paSyncMultiSite.Location = new System.Drawing.Point(14, 201);
            this.paSyncMultiSite.Name = "paSyncMultiSite";
            this.paSyncMultiSite.Size = new System.Drawing.Size(410, 150);
            this.paSyncMultiSite.TabIndex = 57;
            // 
            // cbSyncCheckExport
            // 
            this.cbSyncCheckExport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncCheckExport.FormattingEnabled = true;
            this.cbSyncCheckExport.Items.AddRange(new object[] {
            "Přepsat vždy klientskou verzí",
            "Ponechat novější verzi"});
            this.cbSyncCheckExport.Location = new System.Drawing.Point(5, 87);
            this.cbSyncCheckExport.Name = "cbSyncCheckExport";
            this.cbSyncCheckExport.Size = new System.Drawing.Size(294, 21);
            this.cbSyncCheckExport.TabIndex = 9;
            this.cbSyncCheckExport.SelectedIndexChanged += new System.EventHandler(this.cbSyncCheckExport_SelectedIndexChanged);
            this.cbSyncCheckExport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // lblExport
            // 
            this.lblExport.AutoSize = true;
            this.lblExport.Location = new System.Drawing.Point(3, 71);
            this.lblExport.Name = "lblExport";
            this.lblExport.Size = new System.Drawing.Size(109, 13);
            this.lblExport.TabIndex = 50;
            this.lblExport.Text = "Při exportu na server";
            // 
            // cbSyncCheckImport
            // 
            this.cbSyncCheckImport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncCheckImport.FormattingEnabled = true;
            this.cbSyncCheckImport.Items.AddRange(new object[] {
            "Přepsat daty ze serveru",
            "Ponechat původní data",
            "Vyžádat potvrzení"});
            this.cbSyncCheckImport.Location = new System.Drawing.Point(6, 26);
            this.cbSyncCheckImport.Name = "cbSyncCheckImport";
            this.cbSyncCheckImport.Size = new System.Drawing.Size(294, 21);
            this.cbSyncCheckImport.TabIndex = 8;
            this.cbSyncCheckImport.SelectedIndexChanged += new System.EventHandler(this.cbSyncCheckImport_SelectedIndexChanged);
            this.cbSyncCheckImport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // lblImportFromServer
            // 
            this.lblImportFromServer.AutoSize = true;
            this.lblImportFromServer.Location = new System.Drawing.Point(3, 10);
            this.lblImportFromServer.Name = "lblImportFromServer";
            this.lblImportFromServer.Size = new System.Drawing.Size(208, 13);
            this.lblImportFromServer.TabIndex = 48;
            this.lblImportFromServer.Text = "Při importu změněných položek ze serveru";
            // 
            // nudSyncInterval
            // 
            this.nudSyncInterval.Location = new System.Drawing.Point(14, 152);
            this.nudSyncInterval.Name = "nudSyncInterval";
            this.nudSyncInterval.Size = new System.Drawing.Size(120, 21);
            this.nudSyncInterval.TabIndex = 3;
            this.nudSyncInterval.ValueChanged += new System.EventHandler(this.nudSyncInterval_ValueChanged);
            this.nudSyncInterval.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // cbSyncCheckCusts
            // 
            this.cbSyncCheckCusts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncCheckCusts.FormattingEnabled = true;
            this.cbSyncCheckCusts.Items.AddRange(new object[] {
            "Přepsat daty ze serveru",
            "Ponechat původní",
            "Vyžádat potvrzení"});
            this.cbSyncCheckCusts.Location = new System.Drawing.Point(263, 125);
            this.cbSyncCheckCusts.Name = "cbSyncCheckCusts";
            this.cbSyncCheckCusts.Size = new System.Drawing.Size(194, 21);
            this.cbSyncCheckCusts.TabIndex = 6;
            this.cbSyncCheckCusts.SelectedIndexChanged += new System.EventHandler(this.cbSyncCheckCusts_SelectedIndexChanged);
            this.cbSyncCheckCusts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // lblImport
            // 
            this.lblImport.AutoSize = true;
            this.lblImport.Location = new System.Drawing.Point(260, 109);
            this.lblImport.Name = "lblImport";
            this.lblImport.Size = new System.Drawing.Size(246, 13);
            this.lblImport.TabIndex = 54;
            this.lblImport.Text = "Při importu již existujících zákazníků a objednávek ";
            // 
            // chbSyncMultiSiteEnabled
            // 
            this.chbSyncMultiSiteEnabled.AutoSize = true;
            this.chbSyncMultiSiteEnabled.Location = new System.Drawing.Point(14, 179);
            this.chbSyncMultiSiteEnabled.Name = "chbSyncMultiSiteEnabled";
            this.chbSyncMultiSiteEnabled.Size = new System.Drawing.Size(177, 17);
            this.chbSyncMultiSiteEnabled.TabIndex = 7;
            this.chbSyncMultiSiteEnabled.Text = "Povolena správa dat z více míst";
            this.chbSyncMultiSiteEnabled.UseVisualStyleBackColor = true;
            this.chbSyncMultiSiteEnabled.Visible = false;
            this.chbSyncMultiSiteEnabled.CheckedChanged += new System.EventHandler(this.chbSyncMultiSiteEnabled_CheckedChanged);
            this.chbSyncMultiSiteEnabled.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // chbSynCatCountStore
            // 
            this.chbSynCatCountStore.AutoSize = true;
            this.chbSynCatCountStore.Location = new System.Drawing.Point(263, 80);
            this.chbSynCatCountStore.Name = "chbSynCatCountStore";
            this.chbSynCatCountStore.Size = new System.Drawing.Size(283, 17);
            this.chbSynCatCountStore.TabIndex = 5;
            this.chbSynCatCountStore.Text = "Aktualizovat stav skladu v katalogu podle objednávek";
            this.chbSynCatCountStore.UseVisualStyleBackColor = true;
            this.chbSynCatCountStore.Visible = false;
            this.chbSynCatCountStore.CheckedChanged += new System.EventHandler(this.chbSynCatCountStore_CheckedChanged);
            this.chbSynCatCountStore.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // lblSynchAgends
            // 
            this.lblSynchAgends.AutoSize = true;
            this.lblSynchAgends.Location = new System.Drawing.Point(11, 8);
            this.lblSynchAgends.Name = "lblSynchAgends";
            this.lblSynchAgends.Size = new System.Drawing.Size(120, 13);
            this.lblSynchAgends.TabIndex = 52;
            this.lblSynchAgends.Text = "Synchronizovat agendy";
            this.lblSynchAgends.Click += new System.EventHandler(this.lblSynchAgends_Click);
            // 
            // cblSynchAgends
            // 
            this.cblSynchAgends.FormattingEnabled = true;
            this.cblSynchAgends.Items.AddRange(new object[] {
            "Katalog",
            "Zákazníci",
            "Objednávky",
            "Nastavení (Globální nastavení, marketing)",
            "Vzhled webové části",
            "Konfigurace webové části"});
            this.cblSynchAgends.Location = new System.Drawing.Point(14, 33);
            this.cblSynchAgends.Name = "cblSynchAgends";
            this.cblSynchAgends.Size = new System.Drawing.Size(204, 100);
            this.cblSynchAgends.TabIndex = 2;
            this.cblSynchAgends.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cblSynchAgends_ItemCheck);
            this.cblSynchAgends.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // chbSyncFiles
            // 
            this.chbSyncFiles.AutoSize = true;
            this.chbSyncFiles.Location = new System.Drawing.Point(263, 57);
            this.chbSyncFiles.Name = "chbSyncFiles";
            this.chbSyncFiles.Size = new System.Drawing.Size(163, 17);
            this.chbSyncFiles.TabIndex = 4;
            this.chbSyncFiles.Text = "Aktualizovat včetně souborů";
            this.chbSyncFiles.UseVisualStyleBackColor = true;
            this.chbSyncFiles.CheckedChanged += new System.EventHandler(this.chbSyncFiles_CheckedChanged);
            this.chbSyncFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // lblTimer
            // 
            this.lblTimer.AutoSize = true;
            this.lblTimer.Location = new System.Drawing.Point(11, 136);
            this.lblTimer.Name = "lblTimer";
            this.lblTimer.Size = new System.Drawing.Size(207, 13);
            this.lblTimer.TabIndex = 49;
            this.lblTimer.Text = "Interval spuštění aktualizace (v minutách)";
            // 
            // chbSynchEnabled
            // 
            this.chbSynchEnabled.AutoSize = true;
            this.chbSynchEnabled.Location = new System.Drawing.Point(17, 38);
            this.chbSynchEnabled.Name = "chbSynchEnabled";
            this.chbSynchEnabled.Size = new System.Drawing.Size(216, 17);
            this.chbSynchEnabled.TabIndex = 1;
            this.chbSynchEnabled.Text = "Automaticky spouštět synchronizaci dat";
            this.chbSynchEnabled.UseVisualStyleBackColor = true;
            this.chbSynchEnabled.CheckedChanged += new System.EventHandler(this.chbSynchEnabled_CheckedChanged);
            this.chbSynchEnabled.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataExSettings_KeyDown);
            // 
            // btnSetupCatalogUploadScheme
            // 
            this.btnSetupCatalogUploadScheme.Location = new System.Drawing.Point(32, 435);
            this.btnSetupCatalogUploadScheme.Name = "btnSetupCatalogUploadScheme";
            this.btnSetupCatalogUploadScheme.Size = new System.Drawing.Size(227, 23);
            this.btnSetupCatalogUploadScheme.TabIndex = 52;
            this.btnSetupCatalogUploadScheme.Text = "Nastavit omezení přenosu katalogu";
            this.btnSetupCatalogUploadScheme.UseVisualStyleBackColor = true;
            this.btnSetupCatalogUploadScheme.Click += new System.EventHandler(this.btnSetupCatalogUploadScheme_Click);
            // 
            // DataExchangeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "DataExchangeSettings";
            this.Size = new System.Drawing.Size(613, 470);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.paSync.ResumeLayout(false);
            this.paSync.PerformLayout();
            this.paSyncMultiSite.ResumeLayout(false);
            this.paSyncMultiSite.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncInterval)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel panel1;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel panel2;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel paSync;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel paSyncMultiSite;
        private System.Windows.Forms.ComboBox cbSyncCheckExport;
        private System.Windows.Forms.Label lblExport;
        private System.Windows.Forms.ComboBox cbSyncCheckImport;
        private System.Windows.Forms.Label lblImportFromServer;
        private System.Windows.Forms.CheckBox chbSyncMultiSiteEnabled;
        private System.Windows.Forms.NumericUpDown nudSyncInterval;
        private System.Windows.Forms.ComboBox cbSyncCheckCusts;
        private System.Windows.Forms.Label lblImport;
        private System.Windows.Forms.CheckBox chbSynCatCountStore;
        private System.Windows.Forms.Label lblSynchAgends;
        private System.Windows.Forms.CheckedListBox cblSynchAgends;
        private System.Windows.Forms.CheckBox chbSyncFiles;
        private System.Windows.Forms.Label lblTimer;
        private System.Windows.Forms.CheckBox chbSynchEnabled;
        private System.Windows.Forms.CheckBox cbAutoStartManager;
        private System.Windows.Forms.Button btnSetupCatalogUploadScheme;
    }
}
