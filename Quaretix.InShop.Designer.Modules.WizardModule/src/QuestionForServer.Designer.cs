namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class QuestionForServer
    {
        private System.Windows.Forms.Label lblServerExists;
        private System.Windows.Forms.Label lblServerDoesntExist;

        private System.Windows.Forms.RadioButton rbServerDoesntExist;
        private System.Windows.Forms.RadioButton rbServerExists;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel3;
        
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
            this.lblServerExists = new System.Windows.Forms.Label();
            this.lblServerDoesntExist = new System.Windows.Forms.Label();
            this.rbServerDoesntExist = new System.Windows.Forms.RadioButton();
            this.rbServerExists = new System.Windows.Forms.RadioButton();
            this.avGradientPanel3 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.SuspendLayout();
            
            // 
            // lblServerExists
            // 
            this.lblServerExists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServerExists.BackColor = System.Drawing.SystemColors.HighlightText;
            this.lblServerExists.Location = new System.Drawing.Point(43, 103);
            this.lblServerExists.Name = "lblServerExists";
            this.lblServerExists.Size = new System.Drawing.Size(530, 57);
            this.lblServerExists.TabIndex = 51;
            this.lblServerExists.Text = "Popis pruvodce";

            // 
            // lblServerDoesntExist
            // 
            this.lblServerDoesntExist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServerDoesntExist.BackColor = System.Drawing.SystemColors.HighlightText;
            this.lblServerDoesntExist.Location = new System.Drawing.Point(43, 210);
            this.lblServerDoesntExist.Name = "lblServerDoesntExist";
            this.lblServerDoesntExist.Size = new System.Drawing.Size(530, 57);
            this.lblServerDoesntExist.TabIndex = 52;
            this.lblServerDoesntExist.Text = "Popis pruvodce";

            // 
            // rbServerDoesntExist
            // 
            this.rbServerDoesntExist.AutoSize = true;
            this.rbServerDoesntExist.Checked = true;
            this.rbServerDoesntExist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbServerDoesntExist.Location = new System.Drawing.Point(23, 178);
            this.rbServerDoesntExist.Name = "rbServerDoesntExist";
            this.rbServerDoesntExist.Size = new System.Drawing.Size(140, 17);
            this.rbServerDoesntExist.TabIndex = 54;
            this.rbServerDoesntExist.TabStop = true;
            this.rbServerDoesntExist.Text = "Server Dousn't Exist";
            this.rbServerDoesntExist.UseVisualStyleBackColor = true;
            // 
            // rbServerExists
            // 
            this.rbServerExists.AutoSize = true;
            this.rbServerExists.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbServerExists.Location = new System.Drawing.Point(23, 83);
            this.rbServerExists.Name = "rbServerExists";
            this.rbServerExists.Size = new System.Drawing.Size(99, 17);
            this.rbServerExists.TabIndex = 55;
            this.rbServerExists.TabStop = true;
            this.rbServerExists.Text = "Server Exists";
            this.rbServerExists.UseVisualStyleBackColor = true;
            // 
            // avGradientPanel3
            // 
            this.avGradientPanel3.BackColor = System.Drawing.Color.Transparent;
            this.avGradientPanel3.BackgroundImageEnabled = false;
            this.avGradientPanel3.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.avGradientPanel3.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel3.DoubleBufferedEnabled = true;
            this.avGradientPanel3.DrawBottomLine = false;
            this.avGradientPanel3.DrawGradient = true;
            this.avGradientPanel3.DrawLeftLine = false;
            this.avGradientPanel3.DrawRightLine = false;
            this.avGradientPanel3.DrawTopLine = false;
            this.avGradientPanel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel3.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel3.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel3.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel3.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel3.GradientAngle = 0F;
            this.avGradientPanel3.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel3.Image = null;
            this.avGradientPanel3.ImageXPos = 1;
            this.avGradientPanel3.ImageYPos = 0;
            this.avGradientPanel3.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel3.Location = new System.Drawing.Point(14, 13);
            this.avGradientPanel3.Name = "avGradientPanel3";
            this.avGradientPanel3.Size = new System.Drawing.Size(559, 18);
            this.avGradientPanel3.Text = "Choose one from below:";
            this.avGradientPanel3.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel3.TabIndex = 64;
            this.avGradientPanel3.ThemesEnabled = true;
            this.avGradientPanel3.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // QuestionForServer
            // 
             
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.avGradientPanel3);
            this.Controls.Add(this.rbServerExists);
            this.Controls.Add(this.rbServerDoesntExist);
            this.Controls.Add(this.lblServerDoesntExist);
            this.Controls.Add(this.lblServerExists);
            this.Name = "QuestionForServer";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.QuestionForServer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
