using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class FirstRunWizard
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
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlWizardPages
            // 
            this.pnlWizardPages.Size = new System.Drawing.Size(563, 315);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(592, 9);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(409, 9);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(490, 9);
            // 
            // pbHeadLineIco
            // 
            this.pbHeadLineIco.Image = global::WizardModule.Properties.Resources.ManagerIcon;
            this.pbHeadLineIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 396);
            this.panel2.Size = new System.Drawing.Size(692, 49);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::WizardModule.Properties.Resources.rastr3;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // FirstRunWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 444);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FirstRunWizard";
            this.Text = "FirstRunWizard";
            this.Load += new System.EventHandler(this.FirstRunWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
