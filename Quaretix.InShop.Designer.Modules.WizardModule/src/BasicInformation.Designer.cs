using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class BasicInformation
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
            this.rtbHelpForServer = new System.Windows.Forms.RichTextBox();
            this.btnCreateNewInShop = new System.Windows.Forms.Button();
            this.lblTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.SuspendLayout();
            // 
            // rtbHelpForServer
            // 
            this.rtbHelpForServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbHelpForServer.BackColor = System.Drawing.SystemColors.HighlightText;
            this.rtbHelpForServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbHelpForServer.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbHelpForServer.Location = new System.Drawing.Point(3, 33);
            this.rtbHelpForServer.Name = "rtbHelpForServer";
            this.rtbHelpForServer.Size = new System.Drawing.Size(619, 394);
            this.rtbHelpForServer.TabIndex = 53;
            this.rtbHelpForServer.Text = "";
            this.rtbHelpForServer.KeyUp += new KeyEventHandler(this.rtbHelpForServer_KeyUp);
            // 
            // btnCreateNewInShop
            // 
            this.btnCreateNewInShop.Image = global::WizardModule.Properties.Resources.zprovoznit_serverovou_cast;
            this.btnCreateNewInShop.Location = new System.Drawing.Point(387, 3);
            this.btnCreateNewInShop.Name = "btnCreateNewInShop";
            this.btnCreateNewInShop.Size = new System.Drawing.Size(177, 24);
            this.btnCreateNewInShop.TabIndex = 52;
            this.btnCreateNewInShop.Text = "Vytvorit novou prodejnu";
            this.btnCreateNewInShop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreateNewInShop.UseVisualStyleBackColor = true;
            this.btnCreateNewInShop.Click += new System.EventHandler(this.btnCreateNewInShop_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.ICA_Stretch;
            this.lblTitle.BackgroundImageEnabled = false;
            this.lblTitle.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.DoubleBufferedEnabled = true;
            this.lblTitle.DrawBottomLine = false;
            this.lblTitle.DrawGradient = true;
            this.lblTitle.DrawLeftLine = false;
            this.lblTitle.DrawRightLine = false;
            this.lblTitle.DrawTopLine = false;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitle.GradientAngle = 90F;
            this.lblTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitle.Image = null;
            this.lblTitle.ImageXPos = 4;
            this.lblTitle.ImageYPos = 3;
            this.lblTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Location = new System.Drawing.Point(3, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Resizable = false;
            this.lblTitle.Size = new System.Drawing.Size(378, 21);
            this.lblTitle.TabIndex = 71;
            this.lblTitle.Text = "Vytvoření nové prodejny Quaretix InShop:";
            this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.ThemesEnabled = true;
            this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // BasicInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.rtbHelpForServer);
            this.Controls.Add(this.btnCreateNewInShop);
            this.Name = "BasicInformation";
            this.Size = new System.Drawing.Size(625, 430);
            this.Load += new System.EventHandler(this.BasicInformation_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private AVGradientPanel lblTitle;
        private RichTextBox rtbHelpForServer;
        private Button btnCreateNewInShop;
    }
}
