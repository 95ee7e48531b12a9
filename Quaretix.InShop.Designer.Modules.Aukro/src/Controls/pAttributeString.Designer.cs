namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    partial class pAttributeString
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
            this.txValue = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lUnit = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txValue
            // 
            this.txValue.AcceptsReturn = true;
            this.txValue.AcceptsTab = true;
            this.txValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txValue.LabelSpacing = 3;
            this.txValue.LabelText = "AVLabeledEdit";
            this.txValue.Location = new System.Drawing.Point(16, 19);
            this.txValue.Name = "txValue";
            this.txValue.Size = new System.Drawing.Size(200, 20);
            this.txValue.TabIndex = 0;
            this.txValue.TextChanged += new System.EventHandler(this.txValue_TextChanged);
            // 
            // lUnit
            // 
            this.lUnit.AutoSize = true;
            this.lUnit.Location = new System.Drawing.Point(259, 22);
            this.lUnit.Name = "lUnit";
            this.lUnit.Size = new System.Drawing.Size(28, 13);
            this.lUnit.TabIndex = 2;
            this.lUnit.Text = "lUnit";
            // 
            // pAttributeString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lUnit);
            this.Controls.Add(this.txValue);
            this.Name = "pAttributeString";
            this.Size = new System.Drawing.Size(357, 51);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txValue;
        private System.Windows.Forms.Label lUnit;
        private System.Windows.Forms.ToolTip toolTip;


    }
}
