using Quaretix.InShop.Designer.GUI.Components;
namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    partial class NewWebFontPage1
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
            this.rbSystemFont = new System.Windows.Forms.RadioButton();
            this.rbWebFont = new System.Windows.Forms.RadioButton();
            this.pnlWebFont = new System.Windows.Forms.Panel();
            this.eWebFontUrl = new System.Windows.Forms.TextBox();
            this.eWebFontName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWebFontName = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.cbSystemFont = new FontComboBox();
            this.pnlWebFont.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbSystemFont
            // 
            this.rbSystemFont.AutoSize = true;
            this.rbSystemFont.Checked = true;
            this.rbSystemFont.Location = new System.Drawing.Point(41, 60);
            this.rbSystemFont.Name = "rbSystemFont";
            this.rbSystemFont.Size = new System.Drawing.Size(213, 17);
            this.rbSystemFont.TabIndex = 0;
            this.rbSystemFont.TabStop = true;
            this.rbSystemFont.Text = "Zvolit písmo nainstalované na tomto PC";
            this.rbSystemFont.UseVisualStyleBackColor = true;
            this.rbSystemFont.CheckedChanged += new System.EventHandler(this.rbSystemFont_CheckedChanged);
            // 
            // rbWebFont
            // 
            this.rbWebFont.AutoSize = true;
            this.rbWebFont.Location = new System.Drawing.Point(41, 128);
            this.rbWebFont.Name = "rbWebFont";
            this.rbWebFont.Size = new System.Drawing.Size(135, 17);
            this.rbWebFont.TabIndex = 0;
            this.rbWebFont.TabStop = true;
            this.rbWebFont.Text = "Zvolit písmo z internetu";
            this.rbWebFont.UseVisualStyleBackColor = true;
            this.rbWebFont.CheckedChanged += new System.EventHandler(this.rbWebFont_CheckedChanged);
            // 
            // pnlWebFont
            // 
            this.pnlWebFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlWebFont.Controls.Add(this.eWebFontUrl);
            this.pnlWebFont.Controls.Add(this.eWebFontName);
            this.pnlWebFont.Controls.Add(this.label1);
            this.pnlWebFont.Controls.Add(this.lblWebFontName);
            this.pnlWebFont.Location = new System.Drawing.Point(61, 151);
            this.pnlWebFont.Margin = new System.Windows.Forms.Padding(0);
            this.pnlWebFont.Name = "pnlWebFont";
            this.pnlWebFont.Size = new System.Drawing.Size(445, 113);
            this.pnlWebFont.TabIndex = 2;
            // 
            // eWebFontUrl
            // 
            this.eWebFontUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eWebFontUrl.Location = new System.Drawing.Point(1, 87);
            this.eWebFontUrl.Name = "eWebFontUrl";
            this.eWebFontUrl.Size = new System.Drawing.Size(421, 20);
            this.eWebFontUrl.TabIndex = 1;
            this.eWebFontUrl.TextChanged += new System.EventHandler(this.eWebFontUrl_TextChanged);
            // 
            // eWebFontName
            // 
            this.eWebFontName.Location = new System.Drawing.Point(1, 44);
            this.eWebFontName.Name = "eWebFontName";
            this.eWebFontName.Size = new System.Drawing.Size(192, 20);
            this.eWebFontName.TabIndex = 1;
            this.eWebFontName.TextChanged += new System.EventHandler(this.eWebFontName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Url";
            // 
            // lblWebFontName
            // 
            this.lblWebFontName.AutoSize = true;
            this.lblWebFontName.Location = new System.Drawing.Point(1, 28);
            this.lblWebFontName.Name = "lblWebFontName";
            this.lblWebFontName.Size = new System.Drawing.Size(38, 13);
            this.lblWebFontName.TabIndex = 0;
            this.lblWebFontName.Text = "Název";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblWarning);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(529, 45);
            this.panel2.TabIndex = 3;
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblWarning.Location = new System.Drawing.Point(5, 5);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(519, 35);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "label2";
            this.lblWarning.Visible = false;
            // 
            // cbSystemFont
            // 
            this.cbSystemFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSystemFont.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSystemFont.DropDownHeight = 300;
            this.cbSystemFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSystemFont.FormattingEnabled = true;
            this.cbSystemFont.IntegralHeight = false;
            this.cbSystemFont.Location = new System.Drawing.Point(61, 83);
            this.cbSystemFont.Name = "cbSystemFont";
            this.cbSystemFont.NothingString = "(Není vybráno)";
            this.cbSystemFont.Size = new System.Drawing.Size(422, 21);
            this.cbSystemFont.TabIndex = 1;
            this.cbSystemFont.SelectedIndexChanged += new System.EventHandler(this.cbSystemFont_SelectedIndexChanged);
            // 
            // NewWebFontPage1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlWebFont);
            this.Controls.Add(this.cbSystemFont);
            this.Controls.Add(this.rbWebFont);
            this.Controls.Add(this.rbSystemFont);
            this.Name = "NewWebFontPage1";
            this.Size = new System.Drawing.Size(529, 327);
            this.pnlWebFont.ResumeLayout(false);
            this.pnlWebFont.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbSystemFont;
        private System.Windows.Forms.RadioButton rbWebFont;
        private FontComboBox cbSystemFont;
        private System.Windows.Forms.Panel pnlWebFont;
        private System.Windows.Forms.TextBox eWebFontUrl;
        private System.Windows.Forms.TextBox eWebFontName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblWebFontName;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblWarning;
    }
}
