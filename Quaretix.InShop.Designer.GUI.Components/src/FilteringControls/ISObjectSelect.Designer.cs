using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Components.FilteringControls
{
    partial class ISObjectSelect<T> : UserControl, IAddFilterControl where T : ISObjectBase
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
            this.button1 = new System.Windows.Forms.Button();
            this.lblSelectedObjects = new System.Windows.Forms.Label();
            this.chklObjects = new System.Windows.Forms.CheckedListBox();
            this.pnlMainContainer = new System.Windows.Forms.Panel();
            this.pnlMainContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_down_8x8;
            this.button1.Location = new System.Drawing.Point(226, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(12, 18);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button1_MouseDown);
            // 
            // lblSelectedObjects
            // 
            this.lblSelectedObjects.AutoEllipsis = true;
            this.lblSelectedObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelectedObjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectedObjects.Location = new System.Drawing.Point(1, 1);
            this.lblSelectedObjects.Margin = new System.Windows.Forms.Padding(2);
            this.lblSelectedObjects.Name = "lblSelectedObjects";
            this.lblSelectedObjects.Padding = new System.Windows.Forms.Padding(2);
            this.lblSelectedObjects.Size = new System.Drawing.Size(225, 18);
            this.lblSelectedObjects.TabIndex = 1;
            this.lblSelectedObjects.Text = "—— vyberte výrobce ——";
            this.lblSelectedObjects.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSelectedObjects.Click += new System.EventHandler(this.lblSelectedObjects_Click);
            // 
            // chklObjects
            // 
            this.chklObjects.ColumnWidth = 200;
            this.chklObjects.FormattingEnabled = true;
            this.chklObjects.Location = new System.Drawing.Point(4, 21);
            this.chklObjects.MultiColumn = true;
            this.chklObjects.Name = "chklObjects";
            this.chklObjects.Size = new System.Drawing.Size(416, 184);
            this.chklObjects.TabIndex = 2;
            this.chklObjects.Visible = false;
            this.chklObjects.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklObjects_ItemCheck);
            this.chklObjects.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklObjects_Format);
            // 
            // pnlMainContainer
            // 
            this.pnlMainContainer.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlMainContainer.Controls.Add(this.lblSelectedObjects);
            this.pnlMainContainer.Controls.Add(this.button1);
            this.pnlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlMainContainer.Name = "pnlMainContainer";
            this.pnlMainContainer.Padding = new System.Windows.Forms.Padding(1);
            this.pnlMainContainer.Size = new System.Drawing.Size(239, 20);
            this.pnlMainContainer.TabIndex = 3;
            this.pnlMainContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMainContainer_Paint);
            // 
            // ISObjectSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMainContainer);
            this.Controls.Add(this.chklObjects);
            this.MinimumSize = new System.Drawing.Size(150, 20);
            this.Name = "ISObjectSelect";
            this.Size = new System.Drawing.Size(239, 20);
            this.pnlMainContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblSelectedObjects;
        private System.Windows.Forms.CheckedListBox chklObjects;
        private System.Windows.Forms.Panel pnlMainContainer;
    }
}
