namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
    partial class InfoPageControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoPageControl));
            this.lblText = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.rdbYesConvert = new System.Windows.Forms.RadioButton();
            this.rdbNoConvert = new System.Windows.Forms.RadioButton();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grInfo = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(14, 62);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(0, 13);
            this.lblText.TabIndex = 1;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBox1.Location = new System.Drawing.Point(3, 34);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(565, 118);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // rdbYesConvert
            // 
            this.rdbYesConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdbYesConvert.AutoSize = true;
            this.rdbYesConvert.BackColor = System.Drawing.Color.Transparent;
            this.rdbYesConvert.Checked = true;
            this.rdbYesConvert.Location = new System.Drawing.Point(120, 207);
            this.rdbYesConvert.Name = "rdbYesConvert";
            this.rdbYesConvert.Size = new System.Drawing.Size(307, 17);
            this.rdbYesConvert.TabIndex = 0;
            this.rdbYesConvert.TabStop = true;
            this.rdbYesConvert.Text = "Ano, používal jsem staré propojení a chci tedy data převést";
            this.rdbYesConvert.UseVisualStyleBackColor = false;
            this.rdbYesConvert.CheckedChanged += new System.EventHandler(this.rdbYesConvert_CheckedChanged);
            // 
            // rdbNoConvert
            // 
            this.rdbNoConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdbNoConvert.AutoSize = true;
            this.rdbNoConvert.BackColor = System.Drawing.Color.Transparent;
            this.rdbNoConvert.Location = new System.Drawing.Point(120, 259);
            this.rdbNoConvert.Name = "rdbNoConvert";
            this.rdbNoConvert.Size = new System.Drawing.Size(347, 17);
            this.rdbNoConvert.TabIndex = 1;
            this.rdbNoConvert.Text = "Ne, nepoužíval jsem staré propojení a nepotřebuji tedy data převést";
            this.rdbNoConvert.UseVisualStyleBackColor = false;
            this.rdbNoConvert.CheckedChanged += new System.EventHandler(this.rdbNoConvert_CheckedChanged);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnYes.Enabled = false;
            this.btnYes.Location = new System.Drawing.Point(99, 192);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(403, 46);
            this.btnYes.TabIndex = 7;
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNo.Enabled = false;
            this.btnNo.Location = new System.Drawing.Point(99, 244);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(403, 46);
            this.btnNo.TabIndex = 8;
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.grInfo);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Location = new System.Drawing.Point(20, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(571, 155);
            this.panel1.TabIndex = 9;
            // 
            // grInfo
            // 
            this.grInfo.BackColor = System.Drawing.Color.Transparent;
            this.grInfo.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grInfo.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.grInfo.DoubleBufferedEnabled = true;
            this.grInfo.DrawBottomLine = false;
            this.grInfo.DrawGradient = true;
            this.grInfo.DrawLeftLine = false;
            this.grInfo.DrawRightLine = false;
            this.grInfo.DrawTopLine = false;
            this.grInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grInfo.FrameBottomColor = System.Drawing.Color.Gray;
            this.grInfo.FrameLeftColor = System.Drawing.Color.Gray;
            this.grInfo.FrameRightColor = System.Drawing.Color.Gray;
            this.grInfo.FrameTopColor = System.Drawing.Color.Gray;
            this.grInfo.GradientAngle = 0F;
            this.grInfo.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grInfo.Image = null;
            this.grInfo.ImageXPos = 1;
            this.grInfo.ImageYPos = 0;
            this.grInfo.Location = new System.Drawing.Point(0, 0);
            this.grInfo.Name = "grInfo";
            this.grInfo.Size = new System.Drawing.Size(571, 18);
            this.grInfo.TabIndex = 3;
            this.grInfo.Text = "Přechod na nové propojení";
            this.grInfo.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(20, 322);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(142, 13);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Vice informaci naleznete zde";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // InfoPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rdbYesConvert);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.rdbNoConvert);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnNo);
            this.Name = "InfoPageControl";
            this.Size = new System.Drawing.Size(608, 356);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.RadioButton rdbYesConvert;
        private System.Windows.Forms.RadioButton rdbNoConvert;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Panel panel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grInfo;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
