namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Controls
{
    partial class AggregateNumberControl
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
            this.cbFunction = new System.Windows.Forms.ComboBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.cbNulls = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbFunction
            // 
            this.cbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFunction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbFunction.FormattingEnabled = true;
            this.cbFunction.Items.AddRange(new object[] {
            "SUM",
            "MIN",
            "MAX",
            "AVG",
            "COUNT"});
            this.cbFunction.Location = new System.Drawing.Point(158, 0);
            this.cbFunction.Name = "cbFunction";
            this.cbFunction.Size = new System.Drawing.Size(121, 21);
            this.cbFunction.TabIndex = 0;
            this.cbFunction.SelectedIndexChanged += new System.EventHandler(this.cbFunction_SelectedIndexChanged);
            this.cbFunction.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbFunction_Format);
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(0, 0);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(154, 21);
            this.cbMode.TabIndex = 1;
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            this.cbMode.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbFunction_Format);
            // 
            // cbNulls
            // 
            this.cbNulls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNulls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNulls.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbNulls.FormattingEnabled = true;
            this.cbNulls.Location = new System.Drawing.Point(282, 0);
            this.cbNulls.Name = "cbNulls";
            this.cbNulls.Size = new System.Drawing.Size(145, 21);
            this.cbNulls.TabIndex = 2;
            this.cbNulls.SelectedIndexChanged += new System.EventHandler(this.cbNulls_SelectedIndexChanged);
            this.cbNulls.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbFunction_Format);
            // 
            // AggregateNumberControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbNulls);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.cbFunction);
            this.Name = "AggregateNumberControl";
            this.Size = new System.Drawing.Size(427, 24);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbFunction;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.ComboBox cbNulls;
    }
}
