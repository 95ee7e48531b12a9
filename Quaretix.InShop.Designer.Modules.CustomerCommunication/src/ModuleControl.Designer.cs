using Quaretix.InShop.LayoutModule;
using GUI = Quaretix.InShop.Designer.GUI;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    public partial class ModuleControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Poslat dotaz na výrobek");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Našli jste lepší cenu?");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Doporučit výrobek");
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pTags = new System.Windows.Forms.Panel();
            this.pText = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.avThickPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnShowInfoPanel = new System.Windows.Forms.Button();
            this.lblHeaderSubtitle = new System.Windows.Forms.Label();
            this.panel5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.avThickPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.treeView1.ItemHeight = 18;
            this.treeView1.Location = new System.Drawing.Point(0, 5);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "nodQueryForm";
            treeNode1.Text = "Poslat dotaz na výrobek";
            treeNode2.Name = "nodBetterPrice";
            treeNode2.Text = "Našli jste lepší cenu?";
            treeNode3.Name = "nodRecommendation";
            treeNode3.Text = "Doporučit výrobek";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                        treeNode1,
                        treeNode2,
                        treeNode3});
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(189, 309);
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.avThickPanel1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(771, 26);
            this.panel5.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.pTags);
            this.panel1.Controls.Add(this.pText);
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 139);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel1.Size = new System.Drawing.Size(771, 314);
            this.panel1.TabIndex = 4;
            // 
            // pTags
            // 
            this.pTags.BackColor = System.Drawing.SystemColors.Window;
            this.pTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTags.Location = new System.Drawing.Point(189, 5);
            this.pTags.Name = "pTags";
            this.pTags.Size = new System.Drawing.Size(582, 92);
            this.pTags.TabIndex = 4;
            this.pTags.Paint += new System.Windows.Forms.PaintEventHandler(this.pTags_Paint);
            // 
            // pText
            // 
            this.pText.BackColor = System.Drawing.SystemColors.Window;
            this.pText.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pText.Location = new System.Drawing.Point(189, 97);
            this.pText.Name = "pText";
            this.pText.Size = new System.Drawing.Size(582, 217);
            this.pText.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 26);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(771, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // infoPanel1
            // 
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 51);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.Size = new System.Drawing.Size(771, 88);
            this.infoPanel1.TabIndex = 6;
            this.infoPanel1.CloseClicked += new System.EventHandler(this.infoPanel1_CloseClicked);
            // 
            // avThickPanel1
            // 
            this.avThickPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.avThickPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThickPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThickPanel1.Controls.Add(this.btnShowInfoPanel);
            this.avThickPanel1.Controls.Add(this.lblHeaderSubtitle);
            this.avThickPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThickPanel1.DoubleBufferedEnabled = true;
            this.avThickPanel1.DrawBottomLine = true;
            this.avThickPanel1.DrawGradient = false;
            this.avThickPanel1.DrawLeftLine = true;
            this.avThickPanel1.DrawRightLine = true;
            this.avThickPanel1.DrawTopLine = true;
            this.avThickPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.avThickPanel1.ForeColor = System.Drawing.Color.White;
            this.avThickPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avThickPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avThickPanel1.GradientAngle = 90F;
            this.avThickPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThickPanel1.Image = null;
            this.avThickPanel1.ImageXPos = 4;
            this.avThickPanel1.ImageYPos = 3;
            this.avThickPanel1.Location = new System.Drawing.Point(0, 0);
            this.avThickPanel1.Name = "avThickPanel1";
            this.avThickPanel1.Size = new System.Drawing.Size(771, 25);
            this.avThickPanel1.TabIndex = 1;
            this.avThickPanel1.Text = "Komunikace se zákazníkem";
            this.avThickPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnShowInfoPanel
            // 
            this.btnShowInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.btnShowInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnShowInfoPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnShowInfoPanel.FlatAppearance.BorderSize = 0;
            this.btnShowInfoPanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
            this.btnShowInfoPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowInfoPanel.Image = global::Quaretix.InShop.Designer.Modules.CustomerCommunication.Properties.Resources.btnQuestionMark_ArrowDown_20x20;
            this.btnShowInfoPanel.Location = new System.Drawing.Point(746, 0);
            this.btnShowInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowInfoPanel.Name = "btnShowInfoPanel";
            this.btnShowInfoPanel.Size = new System.Drawing.Size(25, 25);
            this.btnShowInfoPanel.TabIndex = 4;
            this.btnShowInfoPanel.UseVisualStyleBackColor = false;
            this.btnShowInfoPanel.Visible = false;
            this.btnShowInfoPanel.Click += new System.EventHandler(this.btnShowInfoPanel_Click);
            // 
            // lblHeaderSubtitle
            // 
            this.lblHeaderSubtitle.AutoSize = true;
            this.lblHeaderSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblHeaderSubtitle.Location = new System.Drawing.Point(240, 4);
            this.lblHeaderSubtitle.Name = "lblHeaderSubtitle";
            this.lblHeaderSubtitle.Size = new System.Drawing.Size(50, 18);
            this.lblHeaderSubtitle.TabIndex = 0;
            this.lblHeaderSubtitle.Text = "label1";
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.infoPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel5);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(771, 453);
            this.panel5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.avThickPanel1.ResumeLayout(false);
            this.avThickPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
