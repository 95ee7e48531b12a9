namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  partial class ClearExchangeDataTaskEdit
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
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.chbDeleteAll = new System.Windows.Forms.CheckBox();
      this.lblTaskTitle = new System.Windows.Forms.Label();
      this.chbMoveAll = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
      this.SuspendLayout();
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Items.AddRange(new object[] {
            "vše",
            "Money S3",
            "Money S5",
            "Pohoda",
            "Money Sx",
            "Universal"});
      this.comboBox1.Location = new System.Drawing.Point(138, 35);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(195, 21);
      this.comboBox1.TabIndex = 0;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(23, 38);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(88, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Pro ekon. systém";
      // 
      // numericUpDown1
      // 
      this.numericUpDown1.Location = new System.Drawing.Point(138, 74);
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.Size = new System.Drawing.Size(70, 20);
      this.numericUpDown1.TabIndex = 2;
      this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(23, 76);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(55, 13);
      this.label2.TabIndex = 3;
      this.label2.Text = "Starší než";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(214, 76);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(25, 13);
      this.label3.TabIndex = 4;
      this.label3.Text = "dnů";
      // 
      // chbDeleteAll
      // 
      this.chbDeleteAll.AutoSize = true;
      this.chbDeleteAll.Location = new System.Drawing.Point(138, 113);
      this.chbDeleteAll.Name = "chbDeleteAll";
      this.chbDeleteAll.Size = new System.Drawing.Size(175, 17);
      this.chbDeleteAll.TabIndex = 6;
      this.chbDeleteAll.Text = "Odstranit celou logovací složku";
      this.chbDeleteAll.UseVisualStyleBackColor = true;
      this.chbDeleteAll.CheckedChanged += new System.EventHandler(this.chbDeleteAll_CheckedChanged);
      // 
      // lblTaskTitle
      // 
      this.lblTaskTitle.AutoSize = true;
      this.lblTaskTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblTaskTitle.Location = new System.Drawing.Point(11, 8);
      this.lblTaskTitle.Name = "lblTaskTitle";
      this.lblTaskTitle.Size = new System.Drawing.Size(141, 13);
      this.lblTaskTitle.TabIndex = 5;
      this.lblTaskTitle.Text = "Smazat přenosová data";
      this.lblTaskTitle.Click += new System.EventHandler(this.label4_Click);
      // 
      // chbMoveAll
      // 
      this.chbMoveAll.AutoSize = true;
      this.chbMoveAll.Enabled = false;
      this.chbMoveAll.Location = new System.Drawing.Point(138, 136);
      this.chbMoveAll.Name = "chbMoveAll";
      this.chbMoveAll.Size = new System.Drawing.Size(239, 17);
      this.chbMoveAll.TabIndex = 7;
      this.chbMoveAll.Text = "Přesunout logovací složky plánovaných úloh";
      this.chbMoveAll.UseVisualStyleBackColor = true;
      this.chbMoveAll.Visible = false;
      this.chbMoveAll.CheckedChanged += new System.EventHandler(this.chbMoveAll_CheckedChanged);
      // 
      // ClearExchangeDataTaskEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chbMoveAll);
      this.Controls.Add(this.chbDeleteAll);
      this.Controls.Add(this.lblTaskTitle);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.numericUpDown1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.comboBox1);
      this.Name = "ClearExchangeDataTaskEdit";
      this.Size = new System.Drawing.Size(396, 170);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.NumericUpDown numericUpDown1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label lblTaskTitle;
    private System.Windows.Forms.CheckBox chbDeleteAll;
    private System.Windows.Forms.CheckBox chbMoveAll;
  }
}
