using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
	partial class InitLegacyReasonAssignmentPage
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitLegacyReasonAssignmentPage));
			this.lblMainDescription = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblCompleted = new System.Windows.Forms.Label();
			this.pbCompleted = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblRunAssignmentTitle = new System.Windows.Forms.Label();
			this.btnRunAssignment = new System.Windows.Forms.Button();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.lblMassStatus = new System.Windows.Forms.Label();
			this.lblRunAssignmentDescription = new System.Windows.Forms.Label();
			this.btnErrorDetail = new System.Windows.Forms.Button();
			this.lblTitle = new AVGradientPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbCompleted)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMainDescription
			// 
			this.lblMainDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblMainDescription.Location = new System.Drawing.Point(31, 49);
			this.lblMainDescription.Name = "lblMainDescription";
			this.lblMainDescription.Size = new System.Drawing.Size(492, 121);
			this.lblMainDescription.TabIndex = 59;
			this.lblMainDescription.Text = resources.GetString("lblMainDescription.Text");
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
			this.pictureBox1.Location = new System.Drawing.Point(456, 174);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(136, 146);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 64;
			this.pictureBox1.TabStop = false;
			// 
			// lblCompleted
			// 
			this.lblCompleted.AutoSize = true;
			this.lblCompleted.Location = new System.Drawing.Point(33, 237);
			this.lblCompleted.Name = "lblCompleted";
			this.lblCompleted.Size = new System.Drawing.Size(216, 13);
			this.lblCompleted.TabIndex = 72;
			this.lblCompleted.Text = "Dočasné důvody zpracování byly přiřazeny.";
			this.lblCompleted.Visible = false;
			// 
			// pbCompleted
			// 
			this.pbCompleted.Image = global::WizardModule.Properties.Resources.ok;
			this.pbCompleted.Location = new System.Drawing.Point(9, 176);
			this.pbCompleted.Name = "pbCompleted";
			this.pbCompleted.Size = new System.Drawing.Size(19, 29);
			this.pbCompleted.TabIndex = 76;
			this.pbCompleted.TabStop = false;
			this.pbCompleted.Visible = false;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnCancel.ForeColor = System.Drawing.Color.Black;
			this.btnCancel.Location = new System.Drawing.Point(453, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(114, 29);
			this.btnCancel.TabIndex = 78;
			this.btnCancel.Text = "Přerušit";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Visible = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(34, 196);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(411, 29);
			this.progressBar1.TabIndex = 79;
			this.progressBar1.Visible = false;
			// 
			// lblRunAssignmentTitle
			// 
			this.lblRunAssignmentTitle.AutoSize = true;
			this.lblRunAssignmentTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblRunAssignmentTitle.Location = new System.Drawing.Point(33, 178);
			this.lblRunAssignmentTitle.Name = "lblRunAssignmentTitle";
			this.lblRunAssignmentTitle.Size = new System.Drawing.Size(360, 13);
			this.lblRunAssignmentTitle.TabIndex = 72;
			this.lblRunAssignmentTitle.Text = "Spusťte automatické přiřazení dočasného důvodu zpracování";
			// 
			// btnRunAssignment
			// 
			this.btnRunAssignment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRunAssignment.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRunAssignment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnRunAssignment.ForeColor = System.Drawing.Color.Black;
			this.btnRunAssignment.Location = new System.Drawing.Point(453, 167);
			this.btnRunAssignment.Name = "btnRunAssignment";
			this.btnRunAssignment.Size = new System.Drawing.Size(114, 29);
			this.btnRunAssignment.TabIndex = 71;
			this.btnRunAssignment.Text = "Spustit...";
			this.btnRunAssignment.UseVisualStyleBackColor = false;
			this.btnRunAssignment.Click += new System.EventHandler(this.btnRunAssignment_Click);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// lblMassStatus
			// 
			this.lblMassStatus.Location = new System.Drawing.Point(33, 262);
			this.lblMassStatus.Name = "lblMassStatus";
			this.lblMassStatus.Size = new System.Drawing.Size(417, 48);
			this.lblMassStatus.TabIndex = 80;
			this.lblMassStatus.Text = ".";
			this.lblMassStatus.Visible = false;
			// 
			// lblRunAssignmentDescription
			// 
			this.lblRunAssignmentDescription.AutoSize = true;
			this.lblRunAssignmentDescription.Location = new System.Drawing.Point(33, 205);
			this.lblRunAssignmentDescription.Name = "lblRunAssignmentDescription";
			this.lblRunAssignmentDescription.Size = new System.Drawing.Size(153, 13);
			this.lblRunAssignmentDescription.TabIndex = 80;
			this.lblRunAssignmentDescription.Text = "Akce může trvat desítky minut.";
			// 
			// btnErrorDetail
			// 
			this.btnErrorDetail.Location = new System.Drawing.Point(459, 257);
			this.btnErrorDetail.Name = "btnErrorDetail";
			this.btnErrorDetail.Size = new System.Drawing.Size(108, 23);
			this.btnErrorDetail.TabIndex = 81;
			this.btnErrorDetail.Text = "Více...";
			this.btnErrorDetail.UseVisualStyleBackColor = true;
			this.btnErrorDetail.Visible = false;
			this.btnErrorDetail.Click += new System.EventHandler(this.btnErrorDetail_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.BackgroundImageAlign = ImageAlign.TopLeft;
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
			this.lblTitle.Location = new System.Drawing.Point(14, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Resizable = false;
			this.lblTitle.Size = new System.Drawing.Size(553, 21);
			this.lblTitle.TabIndex = 70;
			this.lblTitle.Text = "Počáteční přiřazení důvodů zpracování zákaznickým účtům a objednávkám";
			this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
			this.lblTitle.ThemesEnabled = true;
			this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// InitLegacyReasonAssignmentPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnErrorDetail);
			this.Controls.Add(this.lblRunAssignmentDescription);
			this.Controls.Add(this.lblMassStatus);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pbCompleted);
			this.Controls.Add(this.lblRunAssignmentTitle);
			this.Controls.Add(this.lblCompleted);
			this.Controls.Add(this.btnRunAssignment);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblMainDescription);
			this.Name = "InitLegacyReasonAssignmentPage";
			this.Size = new System.Drawing.Size(592, 320);
			this.Load += new System.EventHandler(this.WizardPageStart_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbCompleted)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblMainDescription;
		private AVGradientPanel avGradientPanel3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private AVGradientPanel avGradientPanel1;
		private AVGradientPanel lblTitle;
		private System.Windows.Forms.Label lblCompleted;
		private System.Windows.Forms.PictureBox pbCompleted;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblRunAssignmentTitle;
		private System.Windows.Forms.Button btnRunAssignment;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Label lblMassStatus;
		private System.Windows.Forms.Label lblRunAssignmentDescription;
		private System.Windows.Forms.Button btnErrorDetail;
	}
}
