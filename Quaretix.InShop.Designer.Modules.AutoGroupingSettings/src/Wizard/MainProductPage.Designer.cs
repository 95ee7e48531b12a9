namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard {
  partial class MainProductPage {
    /// <summary> 
    /// Required designer variable.
    /// </summary> 
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.RadioButton rbExistingMainProduct;
    private System.Windows.Forms.RadioButton rbNewMainProduct;
    private System.Windows.Forms.Label lblNewMainProduct;
    private System.Windows.Forms.Label lblExistingMainProduct;
    private System.Windows.Forms.Label lblCaption;
    private System.Windows.Forms.RadioButton rbNoMainProduct;
    private System.Windows.Forms.Label label1;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary> 
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary> 
    private void InitializeComponent() {
      this.rbExistingMainProduct = new System.Windows.Forms.RadioButton();
      this.rbNewMainProduct = new System.Windows.Forms.RadioButton();
      this.lblNewMainProduct = new System.Windows.Forms.Label();
      this.lblExistingMainProduct = new System.Windows.Forms.Label();
      this.lblCaption = new System.Windows.Forms.Label();
      this.rbNoMainProduct = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // rbExistingMainProduct
      // 
      this.rbExistingMainProduct.AutoSize = true;
      this.rbExistingMainProduct.Location = new System.Drawing.Point(63, 150);
      this.rbExistingMainProduct.Name = "rbExistingMainProduct";
      this.rbExistingMainProduct.Size = new System.Drawing.Size(210, 17);
      this.rbExistingMainProduct.TabIndex = 0;
      this.rbExistingMainProduct.TabStop = true;
      this.rbExistingMainProduct.Text = "Připojit k existujícím hlavním výrobkům";
      this.rbExistingMainProduct.UseVisualStyleBackColor = true;
      // 
      // rbNewMainProduct
      // 
      this.rbNewMainProduct.AutoSize = true;
      this.rbNewMainProduct.Location = new System.Drawing.Point(63, 75);
      this.rbNewMainProduct.Name = "rbNewMainProduct";
      this.rbNewMainProduct.Size = new System.Drawing.Size(214, 17);
      this.rbNewMainProduct.TabIndex = 0;
      this.rbNewMainProduct.TabStop = true;
      this.rbNewMainProduct.Text = "Hlavní výrobky ještě neexistují - vytvořit";
      this.rbNewMainProduct.UseVisualStyleBackColor = true;
      // 
      // lblNewMainProduct
      // 
      this.lblNewMainProduct.Location = new System.Drawing.Point(79, 101);
      this.lblNewMainProduct.Name = "lblNewMainProduct";
      this.lblNewMainProduct.Size = new System.Drawing.Size(401, 32);
      this.lblNewMainProduct.TabIndex = 1;
      this.lblNewMainProduct.Text = "Pro každou skupinu položek se vytvoří nový hlavní výrobek, jako vzor se použije jedn" +
          "a z položek.";
      // 
      // lblExistingMainProduct
      // 
      this.lblExistingMainProduct.Location = new System.Drawing.Point(79, 175);
      this.lblExistingMainProduct.Name = "lblExistingMainProduct";
      this.lblExistingMainProduct.Size = new System.Drawing.Size(398, 40);
      this.lblExistingMainProduct.TabIndex = 2;
      this.lblExistingMainProduct.Text = "Skupina položek se přiřadí k jinému již existujícímu výrobku v katalogu \r\nobsahují" +
          "címu stejnou  hodnotu seskupení";
      // 
      // lblCaption
      // 
      this.lblCaption.Location = new System.Drawing.Point(46, 13);
      this.lblCaption.Name = "lblCaption";
      this.lblCaption.Size = new System.Drawing.Size(438, 33);
      this.lblCaption.TabIndex = 3;
      this.lblCaption.Text = "Hlavním výrobkem se rozumí výrobek, pod nímž se v katalogu prezentují společně vše" +
          "chny položky jedné skupiny.";
      // 
      // rbNoMainProduct
      // 
      this.rbNoMainProduct.AutoSize = true;
      this.rbNoMainProduct.Location = new System.Drawing.Point(63, 221);
      this.rbNoMainProduct.Name = "rbNoMainProduct";
      this.rbNoMainProduct.Size = new System.Drawing.Size(129, 17);
      this.rbNoMainProduct.TabIndex = 0;
      this.rbNoMainProduct.TabStop = true;
      this.rbNoMainProduct.Text = "Bez hlavních výrobků";
      this.rbNoMainProduct.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(79, 246);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(398, 40);
      this.label1.TabIndex = 2;
      this.label1.Text = "Ve skupině položek se vytvoří vazby mezi všemi položkami navzájem";
      // 
      // MainProductPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblCaption);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.lblExistingMainProduct);
      this.Controls.Add(this.lblNewMainProduct);
      this.Controls.Add(this.rbNoMainProduct);
      this.Controls.Add(this.rbExistingMainProduct);
      this.Controls.Add(this.rbNewMainProduct);
      this.Name = "MainProductPage";
      this.Size = new System.Drawing.Size(520, 292);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
