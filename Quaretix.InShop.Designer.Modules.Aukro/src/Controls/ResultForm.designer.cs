namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    partial class ResultForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.btnSendAuctions = new System.Windows.Forms.Button();
            this.btnShowProtocol = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(72, 21);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(229, 13);
            this.label.TabIndex = 0;
            this.label.Text = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            // 
            // btnSendAuctions
            // 
            this.btnSendAuctions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendAuctions.Location = new System.Drawing.Point(162, 60);
            this.btnSendAuctions.Name = "btnSendAuctions";
            this.btnSendAuctions.Size = new System.Drawing.Size(167, 23);
            this.btnSendAuctions.TabIndex = 1;
            this.btnSendAuctions.Text = "Zobrazit neodeslané aukce";
            this.btnSendAuctions.UseVisualStyleBackColor = true;
            this.btnSendAuctions.Click += new System.EventHandler(this.btnSendAuctions_Click);
            // 
            // btnShowProtocol
            // 
            this.btnShowProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowProtocol.Location = new System.Drawing.Point(335, 60);
            this.btnShowProtocol.Name = "btnShowProtocol";
            this.btnShowProtocol.Size = new System.Drawing.Size(136, 23);
            this.btnShowProtocol.TabIndex = 2;
            this.btnShowProtocol.Text = "Zobrazit protokol";
            this.btnShowProtocol.UseVisualStyleBackColor = true;
            this.btnShowProtocol.Click += new System.EventHandler(this.btnShowProtocol_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(482, 60);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // ResultForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 85);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnShowProtocol);
            this.Controls.Add(this.btnSendAuctions);
            this.Controls.Add(this.label);
            this.Name = "ResultForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ResultForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ResultForm_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button btnSendAuctions;
        private System.Windows.Forms.Button btnShowProtocol;
        private System.Windows.Forms.Button btnClose;
        #endregion
    }
}
