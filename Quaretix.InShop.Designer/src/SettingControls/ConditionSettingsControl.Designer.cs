using System.Collections.Generic;

namespace Quaretix.InShop.Designer.SettingControls
{
    partial class ConditionSettingsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionSettingsControl));
            this.lblConditionName = new System.Windows.Forms.Label();
            this.cbOperator = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.pnlValueContainer = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.parameterControl1 = new ParameterControl();
            this.constraintOptionsControl1 = new ConstraintOptionsControl();
            this.SuspendLayout();
            // 
            // lblConditionName
            // 
            this.lblConditionName.AutoSize = true;
            this.lblConditionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblConditionName.Location = new System.Drawing.Point(0, 0);
            this.lblConditionName.Name = "lblConditionName";
            this.lblConditionName.Padding = new System.Windows.Forms.Padding(0, 3, 10, 0);
            this.lblConditionName.Size = new System.Drawing.Size(116, 16);
            this.lblConditionName.TabIndex = 0;
            this.lblConditionName.Text = "Nazev zbozi -- gdgdf";
            // 
            // cbOperator
            // 
            this.cbOperator.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbOperator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(393, 0);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(197, 22);
            this.cbOperator.TabIndex = 2;
            this.cbOperator.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbOperator_NeedBitmap);
            this.cbOperator.SelectedIndexChanged += new System.EventHandler(this.cbOperator_SelectedIndexChanged);
            this.cbOperator.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbOperator_Format);
            this.cbOperator.LocationChanged += new System.EventHandler(this.cbOperator_LocationChanged);
            // 
            // pnlValueContainer
            // 
            this.pnlValueContainer.BackColor = System.Drawing.Color.Transparent;
            this.pnlValueContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlValueContainer.Location = new System.Drawing.Point(590, 0);
            this.pnlValueContainer.Name = "pnlValueContainer";
            this.pnlValueContainer.Padding = new System.Windows.Forms.Padding(8, 0, 10, 0);
            this.pnlValueContainer.Size = new System.Drawing.Size(0, 26);
            this.pnlValueContainer.TabIndex = 3;
            // 
            // btnDelete
            // 
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDelete.Location = new System.Drawing.Point(478, 0);
            this.btnDelete.MaximumSize = new System.Drawing.Size(200, 21);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(124, 21);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Odstranit podminku";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // parameterControl1
            // 
            this.parameterControl1.BackColor = System.Drawing.Color.Transparent;
            this.parameterControl1.ButtonVisible = true;
            this.parameterControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.parameterControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.parameterControl1.Location = new System.Drawing.Point(116, 0);
            this.parameterControl1.Name = "parameterControl1";
            this.parameterControl1.PropertyUID = "";
            this.parameterControl1.SelectedProperty = null;
            this.parameterControl1.Size = new System.Drawing.Size(154, 26);
            this.parameterControl1.Suffix = "";
            this.parameterControl1.TabIndex = 5;
            this.parameterControl1.Type = null;
            this.parameterControl1.Visible = false;
            this.parameterControl1.OnPropertyChanged += new System.EventHandler(this.parameterControl1_OnPropertyChanged);
            // 
            // constraintOptionsControl1
            // 
            this.constraintOptionsControl1.AdditionalConstraints = ((List<string>)(resources.GetObject("constraintOptionsControl1.AdditionalConstraints")));
            this.constraintOptionsControl1.Condition = null;
            this.constraintOptionsControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.constraintOptionsControl1.Infrastructure = null;
            this.constraintOptionsControl1.Location = new System.Drawing.Point(270, 0);
            this.constraintOptionsControl1.Margin = new System.Windows.Forms.Padding(0);
            this.constraintOptionsControl1.Name = "constraintOptionsControl1";
            this.constraintOptionsControl1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.constraintOptionsControl1.Size = new System.Drawing.Size(123, 26);
            this.constraintOptionsControl1.TabIndex = 6;
            this.constraintOptionsControl1.OnDataChanged += new System.EventHandler<SelectConditionChangedEventArgs>(this.constraintOptionsControl1_OnDataChanged);
            // 
            // ConditionSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlValueContainer);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cbOperator);
            this.Controls.Add(this.constraintOptionsControl1);
            this.Controls.Add(this.parameterControl1);
            this.Controls.Add(this.lblConditionName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ConditionSettingsControl";
            this.Size = new System.Drawing.Size(602, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblConditionName;
        private Quaretix.InShop.Designer.GUI.Components.ImageComboBox cbOperator;
        private System.Windows.Forms.Panel pnlValueContainer;
        private System.Windows.Forms.Button btnDelete;
        private ParameterControl parameterControl1;
        private ConstraintOptionsControl constraintOptionsControl1;
    }
}
