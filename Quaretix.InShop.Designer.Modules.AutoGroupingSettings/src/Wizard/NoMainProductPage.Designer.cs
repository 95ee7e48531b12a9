namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	partial class NoMainProductPage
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
            this.lblCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSignificance = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(26, 47);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(473, 29);
            this.lblCaption.TabIndex = 1;
            this.lblCaption.Text = "Výrobky ve skupině se nebudou přiřazovat k jednomu hlavnímu výrobku, ale u každéh" +
    "o se vytvoří vazba na ostatní členy skupiny.";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Location = new System.Drawing.Point(68, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(431, 29);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zde nejsou k dispozici žádné volby, pokračujte na další stránku.";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(49, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Typ vazby:";
            // 
            // cbSignificance
            // 
            this.cbSignificance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSignificance.FormattingEnabled = true;
            this.cbSignificance.Location = new System.Drawing.Point(120, 119);
            this.cbSignificance.Name = "cbSignificance";
            this.cbSignificance.Size = new System.Drawing.Size(180, 21);
            this.cbSignificance.TabIndex = 2;
            this.cbSignificance.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSignificance_Format);
            // 
            // NoMainProductPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSignificance);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblCaption);
            this.Name = "NoMainProductPage";
            this.Size = new System.Drawing.Size(519, 286);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbSignificance;
	}
}
