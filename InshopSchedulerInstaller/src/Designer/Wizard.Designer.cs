namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer
{
    partial class Wizard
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.pnlTitlePage = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlBack = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlClientPanel = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlButtons = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlTitlePage.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitlePage
            // 
            this.pnlTitlePage.Controls.Add(this.pnlBack);
            this.pnlTitlePage.Controls.Add(this.pictureBox1);
            this.pnlTitlePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTitlePage.Location = new System.Drawing.Point(0, 0);
            this.pnlTitlePage.Name = "pnlTitlePage";
            this.pnlTitlePage.Size = new System.Drawing.Size(593, 248);
            this.pnlTitlePage.TabIndex = 0;
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBack.Controls.Add(this.pnlClientPanel);
            this.pnlBack.Controls.Add(this.pnlButtons);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(183, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(15, 15, 15, 0);
            this.pnlBack.Size = new System.Drawing.Size(410, 248);
            this.pnlBack.TabIndex = 1;
            this.pnlBack.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBack_Paint);
            // 
            // pnlClientPanel
            // 
            this.pnlClientPanel.BackColor = System.Drawing.Color.Transparent;
            this.pnlClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientPanel.Location = new System.Drawing.Point(15, 15);
            this.pnlClientPanel.Name = "pnlClientPanel";
            this.pnlClientPanel.Size = new System.Drawing.Size(380, 196);
            this.pnlClientPanel.TabIndex = 7;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(15, 211);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(380, 37);
            this.pnlButtons.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(143, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Location = new System.Drawing.Point(221, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 21);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "< Zpet";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(299, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 21);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Dalsi >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = global::Quaretix.InShop.Modules.Scheduler.Installer.Properties.Resources.services;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(183, 248);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(593, 248);
            this.Controls.Add(this.pnlTitlePage);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_FormClosing);
            this.pnlTitlePage.ResumeLayout(false);
            this.pnlBack.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlTitlePage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlBack;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlClientPanel;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlButtons;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnBack;
    }
}
