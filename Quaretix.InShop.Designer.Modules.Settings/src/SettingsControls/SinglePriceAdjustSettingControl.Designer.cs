using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    partial class SinglePriceAdjustSettingControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.components = new System.ComponentModel.Container();
            this.chkUseBaseRounding = new System.Windows.Forms.CheckBox();
            this.cbBaseRoundingType = new System.Windows.Forms.ComboBox();
            this.cbBaseRounding = new System.Windows.Forms.ComboBox();
            this.lblSubtractValue = new System.Windows.Forms.Label();
            this.cbOrderCondition = new System.Windows.Forms.ComboBox();
            this.chkUseBigRounding = new System.Windows.Forms.CheckBox();
            this.cbBigRounding = new System.Windows.Forms.ComboBox();
            this.lblMaxBigRoundUp = new System.Windows.Forms.Label();
            this.lblMaxBigRoundDown = new System.Windows.Forms.Label();
            this.cbBigRoundType = new System.Windows.Forms.ComboBox();
            this.pnlSetting = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblRoundingTitle = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.chkOnlyWhenRound = new System.Windows.Forms.CheckBox();
            this.numMinPriceForBigRounding = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numMaxBigRoundDown = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numMaxBigRoundUp = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblMinPriceForBigRounding = new System.Windows.Forms.Label();
            this.numSubtractValue = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.pnlSetting.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPriceForBigRounding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxBigRoundDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxBigRoundUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSubtractValue)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUseBaseRounding
            // 
            this.chkUseBaseRounding.AutoSize = true;
            this.chkUseBaseRounding.Location = new System.Drawing.Point(6, 37);
            this.chkUseBaseRounding.Name = "chkUseBaseRounding";
            this.chkUseBaseRounding.Size = new System.Drawing.Size(137, 17);
            this.chkUseBaseRounding.TabIndex = 1;
            this.chkUseBaseRounding.Text = "Zaokrouhlit na násobky";
            this.chkUseBaseRounding.UseVisualStyleBackColor = true;
            this.chkUseBaseRounding.CheckedChanged += new System.EventHandler(this.chkUseBaseRounding_CheckedChanged);
            // 
            // cbBaseRoundingType
            // 
            this.cbBaseRoundingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaseRoundingType.FormattingEnabled = true;
            this.cbBaseRoundingType.Location = new System.Drawing.Point(251, 35);
            this.cbBaseRoundingType.Name = "cbBaseRoundingType";
            this.cbBaseRoundingType.Size = new System.Drawing.Size(100, 21);
            this.cbBaseRoundingType.TabIndex = 22;
            this.cbBaseRoundingType.SelectedIndexChanged += new System.EventHandler(this.cbBaseRoundingType_SelectedIndexChanged);
            this.cbBaseRoundingType.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbBaseRoundingType_Format);
            // 
            // cbBaseRounding
            // 
            this.cbBaseRounding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaseRounding.FormattingEnabled = true;
            this.cbBaseRounding.Items.AddRange(new object[] {
            "0.0001",
            "0.001",
            "0.01",
            "0.1",
            "0.5",
            "1",
            "5",
            "10",
            "50",
            "100",
            "500",
            "1000",
            "5000"});
            this.cbBaseRounding.Location = new System.Drawing.Point(149, 35);
            this.cbBaseRounding.Name = "cbBaseRounding";
            this.cbBaseRounding.Size = new System.Drawing.Size(88, 21);
            this.cbBaseRounding.TabIndex = 24;
            this.cbBaseRounding.SelectedIndexChanged += new System.EventHandler(this.cbBaseRounding_SelectedIndexChanged);
            // 
            // lblSubtractValue
            // 
            this.lblSubtractValue.AutoSize = true;
            this.lblSubtractValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSubtractValue.Location = new System.Drawing.Point(3, 9);
            this.lblSubtractValue.Name = "lblSubtractValue";
            this.lblSubtractValue.Size = new System.Drawing.Size(102, 13);
            this.lblSubtractValue.TabIndex = 23;
            this.lblSubtractValue.Text = "Odečíst hodnotu";
            this.lblSubtractValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOrderCondition
            // 
            this.cbOrderCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderCondition.FormattingEnabled = true;
            this.cbOrderCondition.Items.AddRange(new object[] {
            "ALWAYS",
            "ORDERDECREASE",
            "HIGHERORDERONLY",
            "SECONDORDERONLY"});
            this.cbOrderCondition.Location = new System.Drawing.Point(218, 6);
            this.cbOrderCondition.Name = "cbOrderCondition";
            this.cbOrderCondition.Size = new System.Drawing.Size(225, 21);
            this.cbOrderCondition.TabIndex = 22;
            this.cbOrderCondition.SelectedIndexChanged += new System.EventHandler(this.cbOrderCondition_SelectedIndexChanged);
            this.cbOrderCondition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbOrderCondition_Format);
            // 
            // chkUseBigRounding
            // 
            this.chkUseBigRounding.AutoSize = true;
            this.chkUseBigRounding.Location = new System.Drawing.Point(6, 74);
            this.chkUseBigRounding.Name = "chkUseBigRounding";
            this.chkUseBigRounding.Size = new System.Drawing.Size(239, 17);
            this.chkUseBigRounding.TabIndex = 26;
            this.chkUseBigRounding.Text = "Upřednostňovat \"kulatější\" ceny, tj. násobky";
            this.chkUseBigRounding.UseVisualStyleBackColor = true;
            this.chkUseBigRounding.CheckedChanged += new System.EventHandler(this.chkUseBigRounding_CheckedChanged);
            // 
            // cbBigRounding
            // 
            this.cbBigRounding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBigRounding.FormattingEnabled = true;
            this.cbBigRounding.Items.AddRange(new object[] {
            "0.1",
            "0.5",
            "1",
            "5",
            "10",
            "50",
            "100",
            "500",
            "1000",
            "5000",
            "10000"});
            this.cbBigRounding.Location = new System.Drawing.Point(251, 70);
            this.cbBigRounding.Name = "cbBigRounding";
            this.cbBigRounding.Size = new System.Drawing.Size(100, 21);
            this.cbBigRounding.TabIndex = 24;
            this.cbBigRounding.SelectedIndexChanged += new System.EventHandler(this.cbBigRounding_SelectedIndexChanged);
            // 
            // lblMaxBigRoundUp
            // 
            this.lblMaxBigRoundUp.AutoSize = true;
            this.lblMaxBigRoundUp.Location = new System.Drawing.Point(50, 105);
            this.lblMaxBigRoundUp.Name = "lblMaxBigRoundUp";
            this.lblMaxBigRoundUp.Size = new System.Drawing.Size(187, 13);
            this.lblMaxBigRoundUp.TabIndex = 23;
            this.lblMaxBigRoundUp.Text = "nedojde-li ke zvýšení ceny o více než";
            this.lblMaxBigRoundUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaxBigRoundDown
            // 
            this.lblMaxBigRoundDown.AutoSize = true;
            this.lblMaxBigRoundDown.Location = new System.Drawing.Point(90, 129);
            this.lblMaxBigRoundDown.Name = "lblMaxBigRoundDown";
            this.lblMaxBigRoundDown.Size = new System.Drawing.Size(147, 13);
            this.lblMaxBigRoundDown.TabIndex = 23;
            this.lblMaxBigRoundDown.Text = "a ke snížení ceny o více než";
            this.lblMaxBigRoundDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBigRoundType
            // 
            this.cbBigRoundType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBigRoundType.FormattingEnabled = true;
            this.cbBigRoundType.Location = new System.Drawing.Point(365, 70);
            this.cbBigRoundType.Name = "cbBigRoundType";
            this.cbBigRoundType.Size = new System.Drawing.Size(72, 21);
            this.cbBigRoundType.TabIndex = 22;
            this.cbBigRoundType.Visible = false;
            // 
            // pnlSetting
            // 
            this.pnlSetting.Controls.Add(this.panel1);
            this.pnlSetting.Controls.Add(this.numSubtractValue);
            this.pnlSetting.Controls.Add(this.lblSubtractValue);
            this.pnlSetting.Controls.Add(this.cbOrderCondition);
            this.pnlSetting.Location = new System.Drawing.Point(3, 3);
            this.pnlSetting.Name = "pnlSetting";
            this.pnlSetting.Size = new System.Drawing.Size(446, 238);
            this.pnlSetting.TabIndex = 27;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblRoundingTitle);
            this.panel1.Controls.Add(this.chkOnlyWhenRound);
            this.panel1.Controls.Add(this.numMinPriceForBigRounding);
            this.panel1.Controls.Add(this.numMaxBigRoundDown);
            this.panel1.Controls.Add(this.chkUseBigRounding);
            this.panel1.Controls.Add(this.numMaxBigRoundUp);
            this.panel1.Controls.Add(this.lblMinPriceForBigRounding);
            this.panel1.Controls.Add(this.lblMaxBigRoundDown);
            this.panel1.Controls.Add(this.lblMaxBigRoundUp);
            this.panel1.Controls.Add(this.cbBigRoundType);
            this.panel1.Controls.Add(this.cbBaseRoundingType);
            this.panel1.Controls.Add(this.cbBigRounding);
            this.panel1.Controls.Add(this.cbBaseRounding);
            this.panel1.Controls.Add(this.chkUseBaseRounding);
            this.panel1.Location = new System.Drawing.Point(3, 36);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 199);
            this.panel1.TabIndex = 28;
            // 
            // lblRoundingTitle
            // 
            this.lblRoundingTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRoundingTitle.GradientEndColor = System.Drawing.Color.White;
            this.lblRoundingTitle.GradientHeight = 1;
            this.lblRoundingTitle.GradientLength = 80;
            this.lblRoundingTitle.GradientStartColor = System.Drawing.Color.Gray;
            this.lblRoundingTitle.LineStartLeft = 0;
            this.lblRoundingTitle.LineStartTop = 14;
            this.lblRoundingTitle.Location = new System.Drawing.Point(3, 10);
            this.lblRoundingTitle.Name = "lblRoundingTitle";
            this.lblRoundingTitle.Size = new System.Drawing.Size(419, 15);
            this.lblRoundingTitle.TabIndex = 27;
            this.lblRoundingTitle.Text = "Předtím ještě";
            // 
            // chkOnlyWhenRound
            // 
            this.chkOnlyWhenRound.AutoSize = true;
            this.chkOnlyWhenRound.Location = new System.Drawing.Point(30, 179);
            this.chkOnlyWhenRound.Name = "chkOnlyWhenRound";
            this.chkOnlyWhenRound.Size = new System.Drawing.Size(182, 17);
            this.chkOnlyWhenRound.TabIndex = 1;
            this.chkOnlyWhenRound.Text = "Odečítat jen u okrouhlejších cen";
            this.chkOnlyWhenRound.UseVisualStyleBackColor = true;
            this.chkOnlyWhenRound.CheckedChanged += new System.EventHandler(this.chkOnlyWhenRound_CheckedChanged);
            // 
            // numMinPriceForBigRounding
            // 
            this.numMinPriceForBigRounding.DecimalPlaces = 1;
            this.numMinPriceForBigRounding.Location = new System.Drawing.Point(253, 151);
            this.numMinPriceForBigRounding.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numMinPriceForBigRounding.Name = "numMinPriceForBigRounding";
            this.numMinPriceForBigRounding.SelectAllOnFocus = false;
            this.numMinPriceForBigRounding.Size = new System.Drawing.Size(98, 20);
            this.numMinPriceForBigRounding.TabIndex = 25;
            this.numMinPriceForBigRounding.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMinPriceForBigRounding.ValueChanged += new System.EventHandler(this.numMinPriceForBigRounding_ValueChanged);
            // 
            // numMaxBigRoundDown
            // 
            this.numMaxBigRoundDown.DecimalPlaces = 1;
            this.numMaxBigRoundDown.Location = new System.Drawing.Point(253, 127);
            this.numMaxBigRoundDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numMaxBigRoundDown.Name = "numMaxBigRoundDown";
            this.numMaxBigRoundDown.SelectAllOnFocus = false;
            this.numMaxBigRoundDown.Size = new System.Drawing.Size(98, 20);
            this.numMaxBigRoundDown.TabIndex = 25;
            this.numMaxBigRoundDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxBigRoundDown.ValueChanged += new System.EventHandler(this.numMaxBigRoundDown_ValueChanged);
            // 
            // numMaxBigRoundUp
            // 
            this.numMaxBigRoundUp.DecimalPlaces = 1;
            this.numMaxBigRoundUp.Location = new System.Drawing.Point(253, 103);
            this.numMaxBigRoundUp.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numMaxBigRoundUp.Name = "numMaxBigRoundUp";
            this.numMaxBigRoundUp.SelectAllOnFocus = false;
            this.numMaxBigRoundUp.Size = new System.Drawing.Size(98, 20);
            this.numMaxBigRoundUp.TabIndex = 25;
            this.numMaxBigRoundUp.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxBigRoundUp.ValueChanged += new System.EventHandler(this.numMaxBigRoundUp_ValueChanged);
            // 
            // lblMinPriceForBigRounding
            // 
            this.lblMinPriceForBigRounding.AutoSize = true;
            this.lblMinPriceForBigRounding.Location = new System.Drawing.Point(131, 153);
            this.lblMinPriceForBigRounding.Name = "lblMinPriceForBigRounding";
            this.lblMinPriceForBigRounding.Size = new System.Drawing.Size(106, 13);
            this.lblMinPriceForBigRounding.TabIndex = 23;
            this.lblMinPriceForBigRounding.Text = "a je-li cena vyšší než";
            this.lblMinPriceForBigRounding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numSubtractValue
            // 
            this.numSubtractValue.DecimalPlaces = 2;
            this.numSubtractValue.Location = new System.Drawing.Point(137, 6);
            this.numSubtractValue.Name = "numSubtractValue";
            this.numSubtractValue.SelectAllOnFocus = false;
            this.numSubtractValue.Size = new System.Drawing.Size(75, 20);
            this.numSubtractValue.TabIndex = 25;
            this.numSubtractValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numSubtractValue.ValueChanged += new System.EventHandler(this.numSubtractValue_ValueChanged);
            // 
            // SinglePriceAdjustSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSetting);
            this.MinimumSize = new System.Drawing.Size(435, 190);
            this.Name = "SinglePriceAdjustSettingControl";
            this.Size = new System.Drawing.Size(452, 244);
            this.pnlSetting.ResumeLayout(false);
            this.pnlSetting.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPriceForBigRounding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxBigRoundDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxBigRoundUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSubtractValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chkUseBaseRounding;
        private System.Windows.Forms.ComboBox cbBaseRoundingType;
        private System.Windows.Forms.ComboBox cbBaseRounding;
        private GUI.Components.PKNumericUpDown numSubtractValue;


        private System.Windows.Forms.Label lblSubtractValue;
        private System.Windows.Forms.ComboBox cbOrderCondition;
        private System.Windows.Forms.CheckBox chkUseBigRounding;
        private System.Windows.Forms.ComboBox cbBigRounding;
        private System.Windows.Forms.Label lblMaxBigRoundUp;
        private GUI.Components.PKNumericUpDown numMaxBigRoundUp;
        private System.Windows.Forms.Label lblMaxBigRoundDown;
        private GUI.Components.PKNumericUpDown numMaxBigRoundDown;
        private System.Windows.Forms.ComboBox cbBigRoundType;
        private System.Windows.Forms.Panel pnlSetting;
        private System.Windows.Forms.Panel panel1;
        private GUI.Components.UnderlineLabel lblRoundingTitle;
        private System.Windows.Forms.CheckBox chkOnlyWhenRound;
        private GUI.Components.PKNumericUpDown numMinPriceForBigRounding;
        private System.Windows.Forms.Label lblMinPriceForBigRounding;
    }
}
