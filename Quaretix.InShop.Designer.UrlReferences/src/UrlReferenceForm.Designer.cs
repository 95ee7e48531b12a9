namespace Quaretix.InShop.Designer.UrlReferences
{
    partial class UrlReferenceForm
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
            this.btnSaveProtocol = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.avComboBox2 = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.avLabeledEdit2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.button2 = new System.Windows.Forms.Button();
            this.avLabeledEdit1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avComboBox1 = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSaveProtocol
            // 
            this.btnSaveProtocol.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSaveProtocol.Location = new System.Drawing.Point(212, 356);
            this.btnSaveProtocol.Name = "btnSaveProtocol";
            this.btnSaveProtocol.Size = new System.Drawing.Size(95, 23);
            this.btnSaveProtocol.TabIndex = 65;
            this.btnSaveProtocol.Text = "OK";
            this.btnSaveProtocol.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(313, 356);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 66;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.BackgroundImageEnabled = false;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(381, 343);
            this.gpClientArea.TabIndex = 67;
            this.gpClientArea.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpClientArea.ThemesEnabled = true;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpDesc
            // 
            this.tpDesc.BackgroundImageEnabled = false;
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(381, 19);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpDesc.ThemesEnabled = true;
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.BackgroundImageEnabled = false;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(381, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Text = "Přidání souboru k položce";
            this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.ThemesEnabled = true;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.avComboBox2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.avLabeledEdit2);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.avLabeledEdit1);
            this.panel1.Controls.Add(this.avComboBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(381, 343);
            this.panel1.TabIndex = 66;
            // 
            // avComboBox2
            // 
            this.avComboBox2.FormattingEnabled = true;
            this.avComboBox2.Items.AddRange(new object[] {
            "V hlavním rámu",
            "V hlavním okně",
            "V novém okně"});
            this.avComboBox2.Location = new System.Drawing.Point(7, 252);
            this.avComboBox2.Name = "avComboBox2";
            this.avComboBox2.Size = new System.Drawing.Size(135, 21);
            this.avComboBox2.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 233);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Odkaz otevřít";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(216, 233);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(157, 17);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "U popisu zobrazovat i ikonu";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // avLabeledEdit2
            // 
            this.avLabeledEdit2.AcceptsReturn = true;
            this.avLabeledEdit2.AcceptsTab = true;
            this.avLabeledEdit2.EmptyText = "";
            this.avLabeledEdit2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.avLabeledEdit2.LabelSpacing = 3;
            this.avLabeledEdit2.LabelText = "Popis odkazu na webu";
            this.avLabeledEdit2.Location = new System.Drawing.Point(7, 194);
            this.avLabeledEdit2.Name = "avLabeledEdit2";
            this.avLabeledEdit2.Size = new System.Drawing.Size(366, 20);
            this.avLabeledEdit2.TabIndex = 6;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(337, 111);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(36, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // avLabeledEdit1
            // 
            this.avLabeledEdit1.AcceptsReturn = true;
            this.avLabeledEdit1.AcceptsTab = true;
            this.avLabeledEdit1.EmptyText = "";
            this.avLabeledEdit1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.avLabeledEdit1.LabelSpacing = 3;
            this.avLabeledEdit1.LabelText = "Nalistujte soubor/Vepište adresu url adresu souboru";
            this.avLabeledEdit1.Location = new System.Drawing.Point(7, 113);
            this.avLabeledEdit1.Name = "avLabeledEdit1";
            this.avLabeledEdit1.Size = new System.Drawing.Size(319, 20);
            this.avLabeledEdit1.TabIndex = 2;
            // 
            // avComboBox1
            // 
            this.avComboBox1.BackColor = System.Drawing.SystemColors.Control;
            this.avComboBox1.FormattingEnabled = true;
            this.avComboBox1.Items.AddRange(new object[] {
            "Soubor z disku",
            "Vzdálená url adresa"});
            this.avComboBox1.Location = new System.Drawing.Point(102, 54);
            this.avComboBox1.Name = "avComboBox1";
            this.avComboBox1.Size = new System.Drawing.Size(271, 21);
            this.avComboBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Umístění souboru";
            // 
            // UrlReferenceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 385);
            this.Controls.Add(this.btnSaveProtocol);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.gpClientArea);
            this.Name = "UrlReferenceForm";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 35);
            this.Text = "UrlReferenceForm";
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GUI.Components.AVGradientPanel gpClientArea;
        private System.Windows.Forms.Panel panel1;
        private GUI.Components.AVThickPanel tpHeader;
        private GUI.Components.AVThinPanel tpDesc;
        private System.Windows.Forms.Button btnSaveProtocol;
        private System.Windows.Forms.Button button1;
        private GUI.Components.AVComboBox avComboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button2;
        private GUI.Components.AVLabeledEdit avLabeledEdit1;
        private GUI.Components.AVLabeledEdit avLabeledEdit2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private GUI.Components.AVComboBox avComboBox2;
    }
}
