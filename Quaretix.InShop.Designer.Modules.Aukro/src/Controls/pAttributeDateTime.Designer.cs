namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    partial class pAttributeDateTime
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
            this.components = new System.ComponentModel.Container();
            this.lUnit = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txValue = new Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker();
            this.label = new System.Windows.Forms.Label();
            this.txTime = new Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker();
            this.SuspendLayout();
            // 
            // lUnit
            // 
            this.lUnit.AutoSize = true;
            this.lUnit.Location = new System.Drawing.Point(316, 25);
            this.lUnit.Name = "lUnit";
            this.lUnit.Size = new System.Drawing.Size(28, 13);
            this.lUnit.TabIndex = 2;
            this.lUnit.Text = "lUnit";
            // 
            // txValue
            // 
            this.txValue.Location = new System.Drawing.Point(16, 19);
            this.txValue.Name = "txValue";
            this.txValue.Size = new System.Drawing.Size(193, 20);
            this.txValue.TabIndex = 3;
            this.txValue.ValueChanged += new System.EventHandler(this.txValue_ValueChanged);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(13, 3);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(29, 13);
            this.label.TabIndex = 4;
            this.label.Text = "label";
            // 
            // txTime
            // 
            this.txTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.txTime.Location = new System.Drawing.Point(229, 19);
            this.txTime.Name = "txTime";
            this.txTime.ShowUpDown = true;
            this.txTime.Size = new System.Drawing.Size(75, 20);
            this.txTime.TabIndex = 5;
            this.txTime.ValueChanged += new System.EventHandler(this.txValue_ValueChanged);
            // 
            // pAttributeDateTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txTime);
            this.Controls.Add(this.label);
            this.Controls.Add(this.txValue);
            this.Controls.Add(this.lUnit);
            this.Name = "pAttributeDateTime";
            this.Size = new System.Drawing.Size(357, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lUnit;
        private System.Windows.Forms.ToolTip toolTip;
        private Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker txValue;
        private System.Windows.Forms.Label label;
        private Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker txTime;
    }
}
