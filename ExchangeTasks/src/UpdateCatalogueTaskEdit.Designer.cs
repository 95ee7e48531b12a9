namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  partial class UpdateCatalogueTaskEdit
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
      this.label1 = new System.Windows.Forms.Label();
      this.rbModeChanges = new System.Windows.Forms.RadioButton();
      this.rbModeAll = new System.Windows.Forms.RadioButton();
      this.chkWithFiles = new System.Windows.Forms.CheckBox();
      this.chbContinueOnFilesFTPError = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label1.Location = new System.Drawing.Point(20, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(168, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Odeslání katalogu na server";
      // 
      // rbModeChanges
      // 
      this.rbModeChanges.AutoSize = true;
      this.rbModeChanges.Location = new System.Drawing.Point(30, 43);
      this.rbModeChanges.Name = "rbModeChanges";
      this.rbModeChanges.Size = new System.Drawing.Size(75, 17);
      this.rbModeChanges.TabIndex = 2;
      this.rbModeChanges.TabStop = true;
      this.rbModeChanges.Text = "Jen změny";
      this.rbModeChanges.UseVisualStyleBackColor = true;
      this.rbModeChanges.CheckedChanged += new System.EventHandler(this.rbModeChanges_CheckedChanged);
      // 
      // rbModeAll
      // 
      this.rbModeAll.AutoSize = true;
      this.rbModeAll.Location = new System.Drawing.Point(30, 66);
      this.rbModeAll.Name = "rbModeAll";
      this.rbModeAll.Size = new System.Drawing.Size(43, 17);
      this.rbModeAll.TabIndex = 2;
      this.rbModeAll.TabStop = true;
      this.rbModeAll.Text = "Vše";
      this.rbModeAll.UseVisualStyleBackColor = true;
      this.rbModeAll.CheckedChanged += new System.EventHandler(this.rbModeAll_CheckedChanged);
      // 
      // chkWithFiles
      // 
      this.chkWithFiles.AutoSize = true;
      this.chkWithFiles.Location = new System.Drawing.Point(173, 44);
      this.chkWithFiles.Name = "chkWithFiles";
      this.chkWithFiles.Size = new System.Drawing.Size(101, 17);
      this.chkWithFiles.TabIndex = 3;
      this.chkWithFiles.Text = "Včetně souborů";
      this.chkWithFiles.UseVisualStyleBackColor = true;
      this.chkWithFiles.CheckedChanged += new System.EventHandler(this.chkWithFiles_CheckedChanged);
      // 
      // chbContinueOnFilesFTPError
      // 
      this.chbContinueOnFilesFTPError.AutoSize = true;
      this.chbContinueOnFilesFTPError.Location = new System.Drawing.Point(190, 66);
      this.chbContinueOnFilesFTPError.Name = "chbContinueOnFilesFTPError";
      this.chbContinueOnFilesFTPError.Size = new System.Drawing.Size(169, 17);
      this.chbContinueOnFilesFTPError.TabIndex = 3;
      this.chbContinueOnFilesFTPError.Text = "Pokračovat při chybě uploadu";
      this.chbContinueOnFilesFTPError.UseVisualStyleBackColor = true;
      this.chbContinueOnFilesFTPError.CheckedChanged += new System.EventHandler(this.chbContinueOnFilesFTPError_CheckedChanged);
      // 
      // UpdateCatalogueTaskEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chbContinueOnFilesFTPError);
      this.Controls.Add(this.chkWithFiles);
      this.Controls.Add(this.rbModeAll);
      this.Controls.Add(this.rbModeChanges);
      this.Controls.Add(this.label1);
      this.Name = "UpdateCatalogueTaskEdit";
      this.Size = new System.Drawing.Size(358, 119);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton rbModeChanges;
    private System.Windows.Forms.RadioButton rbModeAll;
    private System.Windows.Forms.CheckBox chkWithFiles;
    private System.Windows.Forms.CheckBox chbContinueOnFilesFTPError;
  }
}
