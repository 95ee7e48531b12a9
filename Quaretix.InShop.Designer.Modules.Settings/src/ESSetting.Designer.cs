namespace Quaretix.InShop.Designer.Modules.Settings
{
    partial class ESSetting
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
            this.chESEnabled = new System.Windows.Forms.CheckBox();
            this.pESSetting = new System.Windows.Forms.Panel();
            this.btnRestrictions = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.tbLangs = new System.Windows.Forms.TextBox();
            this.button5 = new System.Windows.Forms.Button();
            this.tbCurr = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.chbStoreSelect = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.tbPriceListD = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.tbPriceListC = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tbPricelistB = new System.Windows.Forms.TextBox();
            this.btnSelPriceList = new System.Windows.Forms.Button();
            this.tbPriceListA = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pESSetting.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chESEnabled
            // 
            this.chESEnabled.AutoSize = true;
            this.chESEnabled.Checked = true;
            this.chESEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chESEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.chESEnabled.Location = new System.Drawing.Point(0, 0);
            this.chESEnabled.Name = "chESEnabled";
            this.chESEnabled.Size = new System.Drawing.Size(516, 17);
            this.chESEnabled.TabIndex = 0;
            this.chESEnabled.Text = "Umožnit propojení s ekonomickým systémem";
            this.chESEnabled.UseVisualStyleBackColor = true;
            this.chESEnabled.CheckedChanged += new System.EventHandler(this.chESEnabled_CheckedChanged);
            this.chESEnabled.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // pESSetting
            // 
            this.pESSetting.AutoScroll = true;
            this.pESSetting.Controls.Add(this.btnRestrictions);
            this.pESSetting.Controls.Add(this.button6);
            this.pESSetting.Controls.Add(this.tbLangs);
            this.pESSetting.Controls.Add(this.button5);
            this.pESSetting.Controls.Add(this.tbCurr);
            this.pESSetting.Controls.Add(this.button4);
            this.pESSetting.Controls.Add(this.tbCountry);
            this.pESSetting.Controls.Add(this.chbStoreSelect);
            this.pESSetting.Controls.Add(this.label7);
            this.pESSetting.Controls.Add(this.groupBox1);
            this.pESSetting.Controls.Add(this.label2);
            this.pESSetting.Controls.Add(this.label1);
            this.pESSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pESSetting.Location = new System.Drawing.Point(0, 17);
            this.pESSetting.Name = "pESSetting";
            this.pESSetting.Size = new System.Drawing.Size(516, 517);
            this.pESSetting.TabIndex = 1;
            // 
            // btnRestrictions
            // 
            this.btnRestrictions.Location = new System.Drawing.Point(237, 148);
            this.btnRestrictions.Name = "btnRestrictions";
            this.btnRestrictions.Size = new System.Drawing.Size(192, 23);
            this.btnRestrictions.TabIndex = 80;
            this.btnRestrictions.Text = "Omezení exportu z ES do inShopu...";
            this.btnRestrictions.UseVisualStyleBackColor = true;
            this.btnRestrictions.Visible = false;
            this.btnRestrictions.Click += new System.EventHandler(this.btnRestrictions_Click);
            this.btnRestrictions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.SystemColors.Control;
            this.button6.Location = new System.Drawing.Point(183, 33);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(24, 21);
            this.button6.TabIndex = 79;
            this.button6.Text = "…";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            this.button6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbLangs
            // 
            this.tbLangs.Location = new System.Drawing.Point(16, 33);
            this.tbLangs.Name = "tbLangs";
            this.tbLangs.ReadOnly = true;
            this.tbLangs.Size = new System.Drawing.Size(165, 20);
            this.tbLangs.TabIndex = 78;
            this.tbLangs.TextChanged += new System.EventHandler(this.tbLangs_TextChanged);
            this.tbLangs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.SystemColors.Control;
            this.button5.Location = new System.Drawing.Point(183, 94);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(24, 21);
            this.button5.TabIndex = 77;
            this.button5.Text = "…";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            this.button5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbCurr
            // 
            this.tbCurr.Location = new System.Drawing.Point(16, 94);
            this.tbCurr.Name = "tbCurr";
            this.tbCurr.ReadOnly = true;
            this.tbCurr.Size = new System.Drawing.Size(165, 20);
            this.tbCurr.TabIndex = 76;
            this.tbCurr.TextChanged += new System.EventHandler(this.tbCurr_TextChanged);
            this.tbCurr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.SystemColors.Control;
            this.button4.Location = new System.Drawing.Point(183, 148);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(24, 21);
            this.button4.TabIndex = 75;
            this.button4.Text = "…";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbCountry
            // 
            this.tbCountry.Location = new System.Drawing.Point(16, 148);
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.ReadOnly = true;
            this.tbCountry.Size = new System.Drawing.Size(165, 20);
            this.tbCountry.TabIndex = 74;
            this.tbCountry.TextChanged += new System.EventHandler(this.tbCountry_TextChanged);
            this.tbCountry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // chbStoreSelect
            // 
            this.chbStoreSelect.AutoSize = true;
            this.chbStoreSelect.Location = new System.Drawing.Point(14, 379);
            this.chbStoreSelect.Name = "chbStoreSelect";
            this.chbStoreSelect.Size = new System.Drawing.Size(167, 17);
            this.chbStoreSelect.TabIndex = 10;
            this.chbStoreSelect.Text = "Umožnit nastavení při importu";
            this.chbStoreSelect.UseVisualStyleBackColor = true;
            this.chbStoreSelect.CheckedChanged += new System.EventHandler(this.chbStoreSelect_CheckedChanged);
            this.chbStoreSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(230, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Vyberte zemi pro  které je stanovena výše DPH";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.tbPriceListD);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.tbPriceListC);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.tbPricelistB);
            this.groupBox1.Controls.Add(this.btnSelPriceList);
            this.groupBox1.Controls.Add(this.tbPriceListA);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(3, 175);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 185);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dealerské ceníky";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(362, 151);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(24, 21);
            this.button3.TabIndex = 79;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbPriceListD
            // 
            this.tbPriceListD.Location = new System.Drawing.Point(195, 151);
            this.tbPriceListD.Name = "tbPriceListD";
            this.tbPriceListD.ReadOnly = true;
            this.tbPriceListD.Size = new System.Drawing.Size(165, 20);
            this.tbPriceListD.TabIndex = 78;
            this.tbPriceListD.TextChanged += new System.EventHandler(this.tbPriceListD_TextChanged);
            this.tbPriceListD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(362, 124);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 21);
            this.button2.TabIndex = 77;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbPriceListC
            // 
            this.tbPriceListC.Location = new System.Drawing.Point(195, 124);
            this.tbPriceListC.Name = "tbPriceListC";
            this.tbPriceListC.ReadOnly = true;
            this.tbPriceListC.Size = new System.Drawing.Size(165, 20);
            this.tbPriceListC.TabIndex = 76;
            this.tbPriceListC.TextChanged += new System.EventHandler(this.tbPriceListC_TextChanged);
            this.tbPriceListC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(362, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 21);
            this.button1.TabIndex = 75;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbPricelistB
            // 
            this.tbPricelistB.Location = new System.Drawing.Point(195, 100);
            this.tbPricelistB.Name = "tbPricelistB";
            this.tbPricelistB.ReadOnly = true;
            this.tbPricelistB.Size = new System.Drawing.Size(165, 20);
            this.tbPricelistB.TabIndex = 74;
            this.tbPricelistB.TextChanged += new System.EventHandler(this.tbPricelistB_TextChanged);
            this.tbPricelistB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // btnSelPriceList
            // 
            this.btnSelPriceList.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelPriceList.Location = new System.Drawing.Point(362, 74);
            this.btnSelPriceList.Name = "btnSelPriceList";
            this.btnSelPriceList.Size = new System.Drawing.Size(24, 21);
            this.btnSelPriceList.TabIndex = 73;
            this.btnSelPriceList.Text = "…";
            this.btnSelPriceList.UseVisualStyleBackColor = false;
            this.btnSelPriceList.Click += new System.EventHandler(this.btnSelPriceList_Click);
            this.btnSelPriceList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // tbPriceListA
            // 
            this.tbPriceListA.Location = new System.Drawing.Point(195, 74);
            this.tbPriceListA.Name = "tbPriceListA";
            this.tbPriceListA.ReadOnly = true;
            this.tbPriceListA.Size = new System.Drawing.Size(165, 20);
            this.tbPriceListA.TabIndex = 72;
            this.tbPriceListA.TextChanged += new System.EventHandler(this.tbPriceListA_TextChanged);
            this.tbPriceListA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESSettings_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(402, 26);
            this.label8.TabIndex = 15;
            this.label8.Text = "Import z ekonomických systému umožňuje import pouze 4 dealerských cen výrobku.\r\nVyberte ceníky, které mají být cenami naplněny";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 158);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Dealerský ceník D";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Dealerský ceník A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Dealerský ceník C";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Dealerský ceník B";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(255, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Vyberte měnu ve které jsou stanoveny ceny výrobků";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Vyberte jazyk, ve kterém jsou definovány popisy výrobků a kategorií";
            // 
            // ESSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pESSetting);
            this.Controls.Add(this.chESEnabled);
            this.Name = "ESSetting";
            this.Size = new System.Drawing.Size(516, 534);
            this.pESSetting.ResumeLayout(false);
            this.pESSetting.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chESEnabled;
        private System.Windows.Forms.Panel pESSetting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chbStoreSelect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox tbPriceListC;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox tbPricelistB;
        private System.Windows.Forms.Button btnSelPriceList;
        private System.Windows.Forms.TextBox tbPriceListA;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.TextBox tbLangs;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox tbCurr;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox tbCountry;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox tbPriceListD;
        private System.Windows.Forms.Button btnRestrictions;
    }
}
