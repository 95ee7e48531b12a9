using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UserFilters;

namespace Quaretix.InShop.Designer.SettingControls
{
    partial class ConstraintOptionsControl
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
            this.btnSelectOptions = new System.Windows.Forms.Button();
            this.popupPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // btnSelectOptions
            // 
            this.btnSelectOptions.AutoEllipsis = true;
            this.btnSelectOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectOptions.Image = global::Quaretix.InShop.Designer.Properties.Resources.zobacek_down;
            this.btnSelectOptions.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectOptions.Location = new System.Drawing.Point(0, 0);
            this.btnSelectOptions.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectOptions.Name = "btnSelectOptions";
            this.btnSelectOptions.Size = new System.Drawing.Size(323, 25);
            this.btnSelectOptions.TabIndex = 0;
            this.btnSelectOptions.Text = "vyberte...";
            this.btnSelectOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSelectOptions.BackColorChanged += new System.EventHandler(this.btnSelectOptions_BackColorChanged);
            this.btnSelectOptions.LocationChanged += new System.EventHandler(this.btnSelectOptions_LocationChanged);
            this.btnSelectOptions.Click += new System.EventHandler(this.btnSelectOptions_Click);
            // 
            // popupPanel
            // 
            this.popupPanel.ColumnCount = 2;
            this.popupPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.40223F));
            this.popupPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.59776F));
            this.popupPanel.Location = new System.Drawing.Point(8, 23);
            this.popupPanel.Name = "popupPanel";
            this.popupPanel.RowCount = 1;
            this.popupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.popupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.popupPanel.Size = new System.Drawing.Size(312, 22);
            this.popupPanel.TabIndex = 0;
            // 
            // ConstraintOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupPanel);
            this.Controls.Add(this.btnSelectOptions);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ConstraintOptionsControl";
            this.Size = new System.Drawing.Size(323, 25);
            this.ParentChanged += new System.EventHandler(this.ConstraintOptionsControl_ParentChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSelectOptions;
        private TableLayoutPanel popupPanel;
    }
}
