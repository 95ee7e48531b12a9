namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    partial class pAttributeFloat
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
            this.txValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.SuspendLayout();
            // 
            // lUnit
            // 
            this.lUnit.AutoSize = true;
            this.lUnit.Location = new System.Drawing.Point(178, 22);
            this.lUnit.Name = "lUnit";
            this.lUnit.Size = new System.Drawing.Size(28, 13);
            this.lUnit.TabIndex = 2;
            this.lUnit.Text = "lUnit";
            // 
            // txValue
            // 
            this.txValue.CurrencyFormat = "{0}";
            this.txValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txValue.IgnoreDecimalSeparator = false;
            this.txValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txValue.LabelSpacing = 3;
            this.txValue.LabelText = "LabeledCurrencyEdit";
            this.txValue.Location = new System.Drawing.Point(16, 19);
            this.txValue.MaxLength = 20;
            this.txValue.MinusValueEnabled = false;
            this.txValue.Name = "txValue";
            this.txValue.NullString = "(nezadáno)";
            this.txValue.NumberFormat = "#,##0.00";
            this.txValue.Size = new System.Drawing.Size(135, 20);
            this.txValue.TabIndex = 3;
            this.txValue.Text = "(nezadáno)       ";
            this.txValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txValue.TruncateNumberFormat = "#,##0.";
            this.txValue.Value = -2147483648;
            this.txValue.OnValueChanged += new System.EventHandler(this.txValue_OnValueChanged);
            this.txValue.TextChanged += new System.EventHandler(this.txValue_TextChanged_1);
            // 
            // pAttributeFloat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txValue);
            this.Controls.Add(this.lUnit);
            this.Name = "pAttributeFloat";
            this.Size = new System.Drawing.Size(357, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lUnit;
        private System.Windows.Forms.ToolTip toolTip;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit txValue;


    }
}
