namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule {
  partial class SettingForImport {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing ) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    private void InitializeComponent() {
      this.cbAfterImportSendToServer = new System.Windows.Forms.CheckBox();
      this.rbImportProductsMirror = new System.Windows.Forms.RadioButton();
      this.cbImportImages = new System.Windows.Forms.CheckBox();
      this.rbImportProductsAll = new System.Windows.Forms.RadioButton();
      this.rbImportProductsChanges = new System.Windows.Forms.RadioButton();
      this.cbImportProducts = new System.Windows.Forms.CheckBox();
      this.rbImportOrdersAll = new System.Windows.Forms.RadioButton();
      this.rbImportOrdersChanges = new System.Windows.Forms.RadioButton();
      this.cbImportOrders = new System.Windows.Forms.CheckBox();
      this.rbImportAccountAll = new System.Windows.Forms.RadioButton();
      this.rbImportAccountsChanges = new System.Windows.Forms.RadioButton();
      this.cbImportAccounts = new System.Windows.Forms.CheckBox();
      this.grbImportAccounts = new System.Windows.Forms.GroupBox();
      this.grbImportOrders = new System.Windows.Forms.GroupBox();
      this.grbImportProducts = new System.Windows.Forms.GroupBox();
      this.rbImportStore = new System.Windows.Forms.RadioButton();
      this.grbImportAccounts.SuspendLayout();
      this.grbImportOrders.SuspendLayout();
      this.grbImportProducts.SuspendLayout();
      this.SuspendLayout();
      // 
      // cbAfterImportSendToServer
      // 
      this.cbAfterImportSendToServer.AutoSize = true;
      this.cbAfterImportSendToServer.Location = new System.Drawing.Point( 3, 316 );
      this.cbAfterImportSendToServer.Name = "cbAfterImportSendToServer";
      this.cbAfterImportSendToServer.Size = new System.Drawing.Size( 225, 17 );
      this.cbAfterImportSendToServer.TabIndex = 6;
      this.cbAfterImportSendToServer.Text = "Po importu do managera odeslat na server";
      this.cbAfterImportSendToServer.UseVisualStyleBackColor = true;
      this.cbAfterImportSendToServer.CheckedChanged += new System.EventHandler( this.cbAfterImportSendToServer_CheckedChanged );
      // 
      // rbImportProductsMirror
      // 
      this.rbImportProductsMirror.AutoSize = true;
      this.rbImportProductsMirror.Location = new System.Drawing.Point( 24, 69 );
      this.rbImportProductsMirror.Name = "rbImportProductsMirror";
      this.rbImportProductsMirror.Size = new System.Drawing.Size( 95, 17 );
      this.rbImportProductsMirror.TabIndex = 8;
      this.rbImportProductsMirror.Text = "jednu ku jedne";
      this.rbImportProductsMirror.UseVisualStyleBackColor = true;
      this.rbImportProductsMirror.CheckedChanged += new System.EventHandler( this.rbImportProductsMirror_CheckedChanged );
      // 
      // cbImportImages
      // 
      this.cbImportImages.AutoSize = true;
      this.cbImportImages.Checked = true;
      this.cbImportImages.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbImportImages.Location = new System.Drawing.Point( 39, 115 );
      this.cbImportImages.Name = "cbImportImages";
      this.cbImportImages.Size = new System.Drawing.Size( 152, 17 );
      this.cbImportImages.TabIndex = 7;
      this.cbImportImages.Text = "importovat vcetne obrazku";
      this.cbImportImages.UseVisualStyleBackColor = true;
      this.cbImportImages.CheckedChanged += new System.EventHandler( this.cbImportImages_CheckedChanged );
      // 
      // rbImportProductsAll
      // 
      this.rbImportProductsAll.AutoSize = true;
      this.rbImportProductsAll.Location = new System.Drawing.Point( 24, 46 );
      this.rbImportProductsAll.Name = "rbImportProductsAll";
      this.rbImportProductsAll.Size = new System.Drawing.Size( 42, 17 );
      this.rbImportProductsAll.TabIndex = 1;
      this.rbImportProductsAll.Text = "vse";
      this.rbImportProductsAll.UseVisualStyleBackColor = true;
      this.rbImportProductsAll.CheckedChanged += new System.EventHandler( this.rbImportProductsAll_CheckedChanged );
      // 
      // rbImportProductsChanges
      // 
      this.rbImportProductsChanges.AutoSize = true;
      this.rbImportProductsChanges.Checked = true;
      this.rbImportProductsChanges.Location = new System.Drawing.Point( 24, 23 );
      this.rbImportProductsChanges.Name = "rbImportProductsChanges";
      this.rbImportProductsChanges.Size = new System.Drawing.Size( 72, 17 );
      this.rbImportProductsChanges.TabIndex = 0;
      this.rbImportProductsChanges.TabStop = true;
      this.rbImportProductsChanges.Text = "jen zmeny";
      this.rbImportProductsChanges.UseVisualStyleBackColor = true;
      this.rbImportProductsChanges.CheckedChanged += new System.EventHandler( this.rbImportProductsChanges_CheckedChanged );
      // 
      // cbImportProducts
      // 
      this.cbImportProducts.AutoSize = true;
      this.cbImportProducts.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
      this.cbImportProducts.Location = new System.Drawing.Point( 12, 162 );
      this.cbImportProducts.Name = "cbImportProducts";
      this.cbImportProducts.Size = new System.Drawing.Size( 114, 17 );
      this.cbImportProducts.TabIndex = 4;
      this.cbImportProducts.Text = "import produktu";
      this.cbImportProducts.UseVisualStyleBackColor = true;
      this.cbImportProducts.CheckedChanged += new System.EventHandler( this.cbImportProducts_CheckedChanged );
      // 
      // rbImportOrdersAll
      // 
      this.rbImportOrdersAll.AutoSize = true;
      this.rbImportOrdersAll.Location = new System.Drawing.Point( 24, 46 );
      this.rbImportOrdersAll.Name = "rbImportOrdersAll";
      this.rbImportOrdersAll.Size = new System.Drawing.Size( 42, 17 );
      this.rbImportOrdersAll.TabIndex = 1;
      this.rbImportOrdersAll.Text = "vse";
      this.rbImportOrdersAll.UseVisualStyleBackColor = true;
      this.rbImportOrdersAll.CheckedChanged += new System.EventHandler( this.rbImportOrdersAll_CheckedChanged );
      // 
      // rbImportOrdersChanges
      // 
      this.rbImportOrdersChanges.AutoSize = true;
      this.rbImportOrdersChanges.Checked = true;
      this.rbImportOrdersChanges.Location = new System.Drawing.Point( 24, 23 );
      this.rbImportOrdersChanges.Name = "rbImportOrdersChanges";
      this.rbImportOrdersChanges.Size = new System.Drawing.Size( 72, 17 );
      this.rbImportOrdersChanges.TabIndex = 0;
      this.rbImportOrdersChanges.TabStop = true;
      this.rbImportOrdersChanges.Text = "jen zmeny";
      this.rbImportOrdersChanges.UseVisualStyleBackColor = true;
      this.rbImportOrdersChanges.CheckedChanged += new System.EventHandler( this.rbImportOrdersChanges_CheckedChanged );
      // 
      // cbImportOrders
      // 
      this.cbImportOrders.AutoSize = true;
      this.cbImportOrders.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
      this.cbImportOrders.Location = new System.Drawing.Point( 12, 81 );
      this.cbImportOrders.Name = "cbImportOrders";
      this.cbImportOrders.Size = new System.Drawing.Size( 130, 17 );
      this.cbImportOrders.TabIndex = 2;
      this.cbImportOrders.Text = "import objednavek";
      this.cbImportOrders.UseVisualStyleBackColor = true;
      this.cbImportOrders.CheckedChanged += new System.EventHandler( this.cbImportOrders_CheckedChanged );
      // 
      // rbImportAccountAll
      // 
      this.rbImportAccountAll.AutoSize = true;
      this.rbImportAccountAll.Location = new System.Drawing.Point( 24, 46 );
      this.rbImportAccountAll.Name = "rbImportAccountAll";
      this.rbImportAccountAll.Size = new System.Drawing.Size( 42, 17 );
      this.rbImportAccountAll.TabIndex = 1;
      this.rbImportAccountAll.Text = "vse";
      this.rbImportAccountAll.UseVisualStyleBackColor = true;
      this.rbImportAccountAll.CheckedChanged += new System.EventHandler( this.rbImportAccountAll_CheckedChanged );
      // 
      // rbImportAccountsChanges
      // 
      this.rbImportAccountsChanges.AutoSize = true;
      this.rbImportAccountsChanges.Checked = true;
      this.rbImportAccountsChanges.Location = new System.Drawing.Point( 24, 23 );
      this.rbImportAccountsChanges.Name = "rbImportAccountsChanges";
      this.rbImportAccountsChanges.Size = new System.Drawing.Size( 72, 17 );
      this.rbImportAccountsChanges.TabIndex = 0;
      this.rbImportAccountsChanges.TabStop = true;
      this.rbImportAccountsChanges.Text = "jen zmeny";
      this.rbImportAccountsChanges.UseVisualStyleBackColor = true;
      this.rbImportAccountsChanges.CheckedChanged += new System.EventHandler( this.rbImportAccountsChanges_CheckedChanged );
      // 
      // cbImportAccounts
      // 
      this.cbImportAccounts.AutoSize = true;
      this.cbImportAccounts.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
      this.cbImportAccounts.Location = new System.Drawing.Point( 12, 2 );
      this.cbImportAccounts.Name = "cbImportAccounts";
      this.cbImportAccounts.Size = new System.Drawing.Size( 121, 17 );
      this.cbImportAccounts.TabIndex = 0;
      this.cbImportAccounts.Text = "import zakazniku";
      this.cbImportAccounts.UseVisualStyleBackColor = true;
      this.cbImportAccounts.CheckedChanged += new System.EventHandler( this.cbImportAccounts_CheckedChanged );
      // 
      // grbImportAccounts
      // 
      this.grbImportAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grbImportAccounts.Controls.Add( this.rbImportAccountAll );
      this.grbImportAccounts.Controls.Add( this.rbImportAccountsChanges );
      this.grbImportAccounts.Location = new System.Drawing.Point( 3, 3 );
      this.grbImportAccounts.Name = "grbImportAccounts";
      this.grbImportAccounts.Size = new System.Drawing.Size( 607, 74 );
      this.grbImportAccounts.TabIndex = 7;
      this.grbImportAccounts.TabStop = false;
      this.grbImportAccounts.Text = "groupBox1";
      // 
      // grbImportOrders
      // 
      this.grbImportOrders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grbImportOrders.Controls.Add( this.rbImportOrdersAll );
      this.grbImportOrders.Controls.Add( this.rbImportOrdersChanges );
      this.grbImportOrders.Enabled = false;
      this.grbImportOrders.Location = new System.Drawing.Point( 3, 83 );
      this.grbImportOrders.Name = "grbImportOrders";
      this.grbImportOrders.Size = new System.Drawing.Size( 607, 73 );
      this.grbImportOrders.TabIndex = 8;
      this.grbImportOrders.TabStop = false;
      this.grbImportOrders.Text = "groupBox2";
      // 
      // grbImportProducts
      // 
      this.grbImportProducts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grbImportProducts.Controls.Add( this.rbImportStore );
      this.grbImportProducts.Controls.Add( this.rbImportProductsMirror );
      this.grbImportProducts.Controls.Add( this.cbImportImages );
      this.grbImportProducts.Controls.Add( this.rbImportProductsChanges );
      this.grbImportProducts.Controls.Add( this.rbImportProductsAll );
      this.grbImportProducts.Location = new System.Drawing.Point( 3, 162 );
      this.grbImportProducts.Name = "grbImportProducts";
      this.grbImportProducts.Size = new System.Drawing.Size( 607, 148 );
      this.grbImportProducts.TabIndex = 9;
      this.grbImportProducts.TabStop = false;
      this.grbImportProducts.Text = "groupBox3";
      // 
      // rbImportStore
      // 
      this.rbImportStore.AutoSize = true;
      this.rbImportStore.Location = new System.Drawing.Point( 24, 92 );
      this.rbImportStore.Name = "rbImportStore";
      this.rbImportStore.Size = new System.Drawing.Size( 96, 17 );
      this.rbImportStore.TabIndex = 9;
      this.rbImportStore.Text = "jen stav skladu";
      this.rbImportStore.UseVisualStyleBackColor = true;
      this.rbImportStore.CheckedChanged += new System.EventHandler( this.rbImportStore_CheckedChanged );
      // 
      // SettingForImport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.cbImportOrders );
      this.Controls.Add( this.cbImportProducts );
      this.Controls.Add( this.cbAfterImportSendToServer );
      this.Controls.Add( this.cbImportAccounts );
      this.Controls.Add( this.grbImportAccounts );
      this.Controls.Add( this.grbImportOrders );
      this.Controls.Add( this.grbImportProducts );
      this.Name = "SettingForImport";
      this.Size = new System.Drawing.Size( 613, 336 );
      this.grbImportAccounts.ResumeLayout( false );
      this.grbImportAccounts.PerformLayout();
      this.grbImportOrders.ResumeLayout( false );
      this.grbImportOrders.PerformLayout();
      this.grbImportProducts.ResumeLayout( false );
      this.grbImportProducts.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion

    public System.Windows.Forms.RadioButton rbImportProductsAll;
    public System.Windows.Forms.RadioButton rbImportProductsChanges;
    public System.Windows.Forms.CheckBox cbImportProducts;
    public System.Windows.Forms.RadioButton rbImportOrdersAll;
    public System.Windows.Forms.RadioButton rbImportOrdersChanges;
    public System.Windows.Forms.CheckBox cbImportOrders;
    public System.Windows.Forms.RadioButton rbImportAccountAll;
    public System.Windows.Forms.RadioButton rbImportAccountsChanges;
    public System.Windows.Forms.CheckBox cbImportAccounts;
    public System.Windows.Forms.CheckBox cbAfterImportSendToServer;
    public System.Windows.Forms.CheckBox cbImportImages;
    public System.Windows.Forms.RadioButton rbImportProductsMirror;
    private System.Windows.Forms.GroupBox grbImportAccounts;
    private System.Windows.Forms.GroupBox grbImportOrders;
    private System.Windows.Forms.GroupBox grbImportProducts;
    public System.Windows.Forms.RadioButton rbImportStore;
  }
}
