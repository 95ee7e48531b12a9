namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
    partial class GeisParcelOptionsControl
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
            this.cbManipulationUnits = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbManipulationUnits
            // 
            this.cbManipulationUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbManipulationUnits.FormattingEnabled = true;
            this.cbManipulationUnits.Location = new System.Drawing.Point(16, 29);
            this.cbManipulationUnits.Name = "cbManipulationUnits";
            this.cbManipulationUnits.Size = new System.Drawing.Size(250, 21);
            this.cbManipulationUnits.TabIndex = 0;
            this.cbManipulationUnits.SelectedIndexChanged += new System.EventHandler(this.cbManipulationUnits_SelectedIndexChanged);
            this.cbManipulationUnits.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbManipulationUnits_Format);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Manipulační jednotka:";
            // 
            // GeisParcelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbManipulationUnits);
            this.Name = "GeisParcelOptionsControl";
            this.Size = new System.Drawing.Size(274, 84);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbManipulationUnits;
        private System.Windows.Forms.Label label1;
    }
}
