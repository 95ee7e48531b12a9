namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	partial class PropertyBindingControl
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
			Quaretix.InShop.Modules.Custom.AutoGrouping.FieldValueSetting fieldValueSetting1 = new Quaretix.InShop.Modules.Custom.AutoGrouping.FieldValueSetting();
			this.cbPropertySource = new System.Windows.Forms.ComboBox();
			this.cbPropertyIdentType = new System.Windows.Forms.ComboBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.lblValueField = new System.Windows.Forms.Label();
			this.chkUseValueAsCode = new System.Windows.Forms.CheckBox();
			this.btnCodeTable = new System.Windows.Forms.Button();
			this.lblPropertyField = new System.Windows.Forms.Label();
			this.lblSelectedProperty = new System.Windows.Forms.Label();
			this.btnSelectProperty = new System.Windows.Forms.Button();
			this.chkMainCheck = new System.Windows.Forms.CheckBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.lblBottomLine = new System.Windows.Forms.Label();
			this.chkCreateNewProperty = new System.Windows.Forms.CheckBox();
			this.lblPropertyIdentType = new System.Windows.Forms.Label();
			this.btnSelectValueField = new System.Windows.Forms.Button();
			this.btnSelectPropertyField = new System.Windows.Forms.Button();
			this.fieldValueControl1 = new Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard.FieldValueControl();
			this.chkUseOnlyKnownValues = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// cbPropertySource
			// 
			this.cbPropertySource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPropertySource.FormattingEnabled = true;
			this.cbPropertySource.Items.AddRange(new object[] {
            "vyberu přímo",
            "je určena u hlavního výrobku ",
            "je určena u položky "});
			this.cbPropertySource.Location = new System.Drawing.Point(88, 4);
			this.cbPropertySource.Name = "cbPropertySource";
			this.cbPropertySource.Size = new System.Drawing.Size(152, 21);
			this.cbPropertySource.TabIndex = 1;
			this.cbPropertySource.SelectedIndexChanged += new System.EventHandler(this.cbPropertySource_SelectedIndexChanged);
			// 
			// cbPropertyIdentType
			// 
			this.cbPropertyIdentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPropertyIdentType.FormattingEnabled = true;
			this.cbPropertyIdentType.Items.AddRange(new object[] {
            "názvem",
            "popisem",
            "unikátním ID",
            "TextID"});
			this.cbPropertyIdentType.Location = new System.Drawing.Point(247, 26);
			this.cbPropertyIdentType.Name = "cbPropertyIdentType";
			this.cbPropertyIdentType.Size = new System.Drawing.Size(80, 21);
			this.cbPropertyIdentType.TabIndex = 3;
			this.cbPropertyIdentType.Visible = false;
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(24, 52);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(51, 13);
			this.lblValue.TabIndex = 4;
			this.lblValue.Text = "Hodnota:";
			this.lblValue.Click += new System.EventHandler(this.label2_Click);
			// 
			// lblValueField
			// 
			this.lblValueField.AutoEllipsis = true;
			this.lblValueField.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblValueField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblValueField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblValueField.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblValueField.Location = new System.Drawing.Point(86, 50);
			this.lblValueField.Name = "lblValueField";
			this.lblValueField.Size = new System.Drawing.Size(294, 19);
			this.lblValueField.TabIndex = 5;
			this.lblValueField.Text = "(Zvolte pole, v němž se nachází hodnota...)";
			this.lblValueField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblValueField.Click += new System.EventHandler(this.btnSelectValueField_Click);
			// 
			// chkUseValueAsCode
			// 
			this.chkUseValueAsCode.AutoSize = true;
			this.chkUseValueAsCode.Location = new System.Drawing.Point(86, 74);
			this.chkUseValueAsCode.Name = "chkUseValueAsCode";
			this.chkUseValueAsCode.Size = new System.Drawing.Size(194, 17);
			this.chkUseValueAsCode.TabIndex = 7;
			this.chkUseValueAsCode.Text = "Použít překladovou tabulku hodnot";
			this.chkUseValueAsCode.UseVisualStyleBackColor = true;
			this.chkUseValueAsCode.CheckedChanged += new System.EventHandler(this.chkUseValueAsCode_CheckedChanged);
			// 
			// btnCodeTable
			// 
			this.btnCodeTable.Location = new System.Drawing.Point(284, 70);
			this.btnCodeTable.Name = "btnCodeTable";
			this.btnCodeTable.Size = new System.Drawing.Size(26, 23);
			this.btnCodeTable.TabIndex = 8;
			this.btnCodeTable.Text = "...";
			this.btnCodeTable.UseVisualStyleBackColor = true;
			this.btnCodeTable.Click += new System.EventHandler(this.btnCodeTable_Click);
			// 
			// lblPropertyField
			// 
			this.lblPropertyField.AutoEllipsis = true;
			this.lblPropertyField.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblPropertyField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblPropertyField.Location = new System.Drawing.Point(246, 6);
			this.lblPropertyField.Name = "lblPropertyField";
			this.lblPropertyField.Size = new System.Drawing.Size(234, 19);
			this.lblPropertyField.TabIndex = 9;
			this.lblPropertyField.Text = "(Pole obsahující vlastnost)";
			this.lblPropertyField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPropertyField.Visible = false;
			this.lblPropertyField.Click += new System.EventHandler(this.btnSelectPropertyField_Click);
			// 
			// lblSelectedProperty
			// 
			this.lblSelectedProperty.AutoEllipsis = true;
			this.lblSelectedProperty.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.lblSelectedProperty.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSelectedProperty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblSelectedProperty.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblSelectedProperty.Location = new System.Drawing.Point(246, 6);
			this.lblSelectedProperty.Name = "lblSelectedProperty";
			this.lblSelectedProperty.Size = new System.Drawing.Size(234, 19);
			this.lblSelectedProperty.TabIndex = 14;
			this.lblSelectedProperty.Text = "(Vyberte vlastnost...)";
			this.lblSelectedProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSelectedProperty.Click += new System.EventHandler(this.btnSelectProperty_Click);
			// 
			// btnSelectProperty
			// 
			this.btnSelectProperty.Location = new System.Drawing.Point(486, 4);
			this.btnSelectProperty.Name = "btnSelectProperty";
			this.btnSelectProperty.Size = new System.Drawing.Size(26, 23);
			this.btnSelectProperty.TabIndex = 15;
			this.btnSelectProperty.Text = "...";
			this.btnSelectProperty.UseVisualStyleBackColor = true;
			this.btnSelectProperty.Click += new System.EventHandler(this.btnSelectProperty_Click);
			// 
			// chkMainCheck
			// 
			this.chkMainCheck.AutoSize = true;
			this.chkMainCheck.Location = new System.Drawing.Point(5, 5);
			this.chkMainCheck.Name = "chkMainCheck";
			this.chkMainCheck.Size = new System.Drawing.Size(81, 17);
			this.chkMainCheck.TabIndex = 16;
			this.chkMainCheck.Text = "1. Vlastnost";
			this.chkMainCheck.UseVisualStyleBackColor = true;
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblCaption.Location = new System.Drawing.Point(26, 7);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(40, 13);
			this.lblCaption.TabIndex = 17;
			this.lblCaption.Text = "Nadpis";
			this.lblCaption.Visible = false;
			// 
			// lblBottomLine
			// 
			this.lblBottomLine.BackColor = System.Drawing.SystemColors.Control;
			this.lblBottomLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblBottomLine.Location = new System.Drawing.Point(23, 95);
			this.lblBottomLine.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lblBottomLine.Name = "lblBottomLine";
			this.lblBottomLine.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lblBottomLine.Size = new System.Drawing.Size(488, 3);
			this.lblBottomLine.TabIndex = 18;
			this.lblBottomLine.Text = "label1";
			// 
			// chkCreateNewProperty
			// 
			this.chkCreateNewProperty.AutoSize = true;
			this.chkCreateNewProperty.Location = new System.Drawing.Point(339, 29);
			this.chkCreateNewProperty.Name = "chkCreateNewProperty";
			this.chkCreateNewProperty.Size = new System.Drawing.Size(93, 17);
			this.chkCreateNewProperty.TabIndex = 19;
			this.chkCreateNewProperty.Text = "Vytvářet nové";
			this.chkCreateNewProperty.UseVisualStyleBackColor = true;
			this.chkCreateNewProperty.CheckedChanged += new System.EventHandler(this.chkCreateNewProperty_CheckedChanged);
			// 
			// lblPropertyIdentType
			// 
			this.lblPropertyIdentType.AutoSize = true;
			this.lblPropertyIdentType.Location = new System.Drawing.Point(90, 30);
			this.lblPropertyIdentType.Name = "lblPropertyIdentType";
			this.lblPropertyIdentType.Size = new System.Drawing.Size(112, 13);
			this.lblPropertyIdentType.TabIndex = 20;
			this.lblPropertyIdentType.Text = "Identifikace vlastnosti:";
			// 
			// btnSelectValueField
			// 
			this.btnSelectValueField.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectValueField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectValueField.Image = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.arrow_down_8x8;
			this.btnSelectValueField.Location = new System.Drawing.Point(383, 51);
			this.btnSelectValueField.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectValueField.Name = "btnSelectValueField";
			this.btnSelectValueField.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectValueField.Size = new System.Drawing.Size(17, 17);
			this.btnSelectValueField.TabIndex = 11;
			this.btnSelectValueField.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectValueField.UseVisualStyleBackColor = true;
			this.btnSelectValueField.Click += new System.EventHandler(this.btnSelectValueField_Click);
			// 
			// btnSelectPropertyField
			// 
			this.btnSelectPropertyField.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectPropertyField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectPropertyField.Image = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.arrow_down_8x8;
			this.btnSelectPropertyField.Location = new System.Drawing.Point(487, 6);
			this.btnSelectPropertyField.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectPropertyField.Name = "btnSelectPropertyField";
			this.btnSelectPropertyField.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectPropertyField.Size = new System.Drawing.Size(17, 17);
			this.btnSelectPropertyField.TabIndex = 12;
			this.btnSelectPropertyField.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectPropertyField.UseVisualStyleBackColor = true;
			this.btnSelectPropertyField.Visible = false;
			this.btnSelectPropertyField.Click += new System.EventHandler(this.btnSelectPropertyField_Click);
			// 
			// fieldValueControl1
			// 
			this.fieldValueControl1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.fieldValueControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fieldValueControl1.Location = new System.Drawing.Point(410, 10);
			this.fieldValueControl1.Name = "fieldValueControl1";
			fieldValueSetting1.ValueField = "";
			this.fieldValueControl1.Setting = fieldValueSetting1;
			this.fieldValueControl1.Size = new System.Drawing.Size(358, 104);
			this.fieldValueControl1.TabIndex = 13;
			this.fieldValueControl1.Visible = false;
			// 
			// chkUseOnlyKnownValues
			// 
			this.chkUseOnlyKnownValues.AutoSize = true;
			this.chkUseOnlyKnownValues.Location = new System.Drawing.Point(316, 74);
			this.chkUseOnlyKnownValues.Name = "chkUseOnlyKnownValues";
			this.chkUseOnlyKnownValues.Size = new System.Drawing.Size(129, 17);
			this.chkUseOnlyKnownValues.TabIndex = 21;
			this.chkUseOnlyKnownValues.Text = "Jen hodnoty z tabulky";
			this.chkUseOnlyKnownValues.UseVisualStyleBackColor = true;
			this.chkUseOnlyKnownValues.CheckedChanged += new System.EventHandler(this.chkUseOnlyKnownValues_CheckedChanged);
			// 
			// PropertyBindingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkUseOnlyKnownValues);
			this.Controls.Add(this.lblPropertyIdentType);
			this.Controls.Add(this.chkCreateNewProperty);
			this.Controls.Add(this.lblBottomLine);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.fieldValueControl1);
			this.Controls.Add(this.btnSelectValueField);
			this.Controls.Add(this.btnCodeTable);
			this.Controls.Add(this.chkUseValueAsCode);
			this.Controls.Add(this.lblValueField);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.cbPropertySource);
			this.Controls.Add(this.cbPropertyIdentType);
			this.Controls.Add(this.chkMainCheck);
			this.Controls.Add(this.btnSelectPropertyField);
			this.Controls.Add(this.btnSelectProperty);
			this.Controls.Add(this.lblSelectedProperty);
			this.Controls.Add(this.lblPropertyField);
			this.Name = "PropertyBindingControl";
			this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.Size = new System.Drawing.Size(515, 101);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
