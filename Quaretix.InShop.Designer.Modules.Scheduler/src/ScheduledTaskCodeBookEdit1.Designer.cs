using System;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    partial class ScheduledTaskCodeBookEdit1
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
            this.components = new System.ComponentModel.Container();
            this.tbTaskName = new System.Windows.Forms.TextBox();
            this.lbTaskName = new System.Windows.Forms.Label();
            this.lblSelectTaskType = new System.Windows.Forms.Label();
            this.comboTaskType = new System.Windows.Forms.ComboBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNoParameters = new System.Windows.Forms.Label();
            this.tpTimer = new System.Windows.Forms.TabPage();
            this.tpTaskErrors = new System.Windows.Forms.TabPage();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbTaskName
            // 
            this.tbTaskName.Location = new System.Drawing.Point(17, 24);
            this.tbTaskName.Name = "tbTaskName";
            this.tbTaskName.Size = new System.Drawing.Size(428, 20);
            this.tbTaskName.TabIndex = 0;
            this.tbTaskName.TextChanged += new System.EventHandler(this.tbTaskName_TextChanged);
            // 
            // lbTaskName
            // 
            this.lbTaskName.AutoSize = true;
            this.lbTaskName.Location = new System.Drawing.Point(16, 7);
            this.lbTaskName.Name = "lbTaskName";
            this.lbTaskName.Size = new System.Drawing.Size(38, 13);
            this.lbTaskName.TabIndex = 1;
            this.lbTaskName.Text = "Nazev";
            // 
            // lblSelectTaskType
            // 
            this.lblSelectTaskType.AutoSize = true;
            this.lblSelectTaskType.Location = new System.Drawing.Point(16, 57);
            this.lblSelectTaskType.Name = "lblSelectTaskType";
            this.lblSelectTaskType.Size = new System.Drawing.Size(83, 13);
            this.lblSelectTaskType.TabIndex = 2;
            this.lblSelectTaskType.Text = "Select task type";
            // 
            // comboTaskType
            // 
            this.comboTaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTaskType.FormattingEnabled = true;
            this.comboTaskType.Location = new System.Drawing.Point(17, 73);
            this.comboTaskType.Name = "comboTaskType";
            this.comboTaskType.Size = new System.Drawing.Size(428, 21);
            this.comboTaskType.TabIndex = 3;
            this.comboTaskType.SelectedIndexChanged += new System.EventHandler(this.comboTaskType_SelectedIndexChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(19, 107);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(420, 39);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "label1";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tpTimer);
            this.tabControl1.Controls.Add(this.tpTaskErrors);
            this.tabControl1.Location = new System.Drawing.Point(19, 149);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(426, 197);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(418, 171);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Zadání úkolu";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblNoParameters);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(412, 165);
            this.panel1.TabIndex = 5;
            // 
            // lblNoParameters
            // 
            this.lblNoParameters.AutoSize = true;
            this.lblNoParameters.Location = new System.Drawing.Point(101, 74);
            this.lblNoParameters.Name = "lblNoParameters";
            this.lblNoParameters.Size = new System.Drawing.Size(202, 13);
            this.lblNoParameters.TabIndex = 0;
            this.lblNoParameters.Text = "Úkol nemá žádné nastavitelné parametry.";
            // 
            // tpTimer
            // 
            this.tpTimer.Location = new System.Drawing.Point(4, 22);
            this.tpTimer.Name = "tpTimer";
            this.tpTimer.Padding = new System.Windows.Forms.Padding(3);
            this.tpTimer.Size = new System.Drawing.Size(418, 171);
            this.tpTimer.TabIndex = 1;
            this.tpTimer.Text = "Načasování";
            this.tpTimer.UseVisualStyleBackColor = true;
            // 
            // tpTaskErrors
            // 
            this.tpTaskErrors.Location = new System.Drawing.Point(4, 22);
            this.tpTaskErrors.Name = "tpTaskErrors";
            this.tpTaskErrors.Padding = new System.Windows.Forms.Padding(3);
            this.tpTaskErrors.Size = new System.Drawing.Size(418, 171);
            this.tpTaskErrors.TabIndex = 2;
            this.tpTaskErrors.Text = "Správa chyb";
            this.tpTaskErrors.UseVisualStyleBackColor = true;
            // 
            // ScheduledTaskCodeBookEdit1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.comboTaskType);
            this.Controls.Add(this.tbTaskName);
            this.Controls.Add(this.lbTaskName);
            this.Controls.Add(this.lblSelectTaskType);
            this.Name = "ScheduledTaskCodeBookEdit1";
            this.Size = new System.Drawing.Size(462, 361);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
