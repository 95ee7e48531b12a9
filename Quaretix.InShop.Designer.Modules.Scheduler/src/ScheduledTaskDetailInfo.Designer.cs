namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    partial class ScheduledTaskDetailInfo
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            pGeneral = new System.Windows.Forms.Panel();
            btnEnable = new System.Windows.Forms.Button();
            pnRepeatDetail = new System.Windows.Forms.Panel();
            lbRepeatDetail = new System.Windows.Forms.Label();
            txRepeatDetail = new System.Windows.Forms.TextBox();
            txRepeat = new System.Windows.Forms.TextBox();
            lbType = new System.Windows.Forms.Label();
            txEnabled = new System.Windows.Forms.TextBox();
            txBaseDate = new System.Windows.Forms.TextBox();
            lbEnabled = new System.Windows.Forms.Label();
            lbBaseDate = new System.Windows.Forms.Label();
            gpTiming = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            tbScheduledTaskName = new System.Windows.Forms.TextBox();
            pBase = new System.Windows.Forms.Panel();
            pTaskBaseParams = new System.Windows.Forms.Panel();
            txIdent = new System.Windows.Forms.TextBox();
            gpAction = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            lblNoParameters = new System.Windows.Forms.Label();
            pResults = new System.Windows.Forms.Panel();
            pRunProgress = new System.Windows.Forms.Panel();
            btnCancelTask = new System.Windows.Forms.Button();
            txCurrentPhase = new System.Windows.Forms.TextBox();
            txMainPhase = new System.Windows.Forms.TextBox();
            txLastWeekSuccessCount = new System.Windows.Forms.TextBox();
            lbLastWeekSuccessCount = new System.Windows.Forms.Label();
            txLastWeekRunCount = new System.Windows.Forms.TextBox();
            lbLastWeekRunCount = new System.Windows.Forms.Label();
            txLastRunResult = new System.Windows.Forms.TextBox();
            lbLastRunResult = new System.Windows.Forms.Label();
            txCurrentStatus = new System.Windows.Forms.TextBox();
            txLastRunTime = new System.Windows.Forms.TextBox();
            lbCurrentStatus = new System.Windows.Forms.Label();
            lbLastRunTime = new System.Windows.Forms.Label();
            gpState = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            btnShowRunResult = new System.Windows.Forms.Button();
            lblTaskDescription = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pGeneral.SuspendLayout();
            pnRepeatDetail.SuspendLayout();
            pBase.SuspendLayout();
            pResults.SuspendLayout();
            pRunProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // pGeneral
            // 
            pGeneral.Controls.Add(btnEnable);
            pGeneral.Controls.Add(pnRepeatDetail);
            pGeneral.Controls.Add(txRepeat);
            pGeneral.Controls.Add(lbType);
            pGeneral.Controls.Add(txEnabled);
            pGeneral.Controls.Add(txBaseDate);
            pGeneral.Controls.Add(lbEnabled);
            pGeneral.Controls.Add(lbBaseDate);
            pGeneral.Controls.Add(gpTiming);
            pGeneral.Location = new System.Drawing.Point(14, 80);
            pGeneral.Name = "pGeneral";
            pGeneral.Size = new System.Drawing.Size(359, 132);
            pGeneral.TabIndex = 15;
            // 
            // btnEnable
            // 
            btnEnable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnEnable.Location = new System.Drawing.Point(216, 21);
            btnEnable.Name = "btnEnable";
            btnEnable.Size = new System.Drawing.Size(75, 20);
            btnEnable.TabIndex = 32;
            btnEnable.Text = "Povolit/Zakázat";
            btnEnable.UseVisualStyleBackColor = true;
            btnEnable.Click += new System.EventHandler(btnEnable_Click);
            // 
            // pnRepeatDetail
            // 
            pnRepeatDetail.Controls.Add(lbRepeatDetail);
            pnRepeatDetail.Controls.Add(txRepeatDetail);
            pnRepeatDetail.Location = new System.Drawing.Point(48, 88);
            pnRepeatDetail.Name = "pnRepeatDetail";
            pnRepeatDetail.Size = new System.Drawing.Size(290, 39);
            pnRepeatDetail.TabIndex = 31;
            // 
            // lbRepeatDetail
            // 
            lbRepeatDetail.AutoSize = true;
            lbRepeatDetail.Location = new System.Drawing.Point(3, 8);
            lbRepeatDetail.Name = "lbRepeatDetail";
            lbRepeatDetail.Size = new System.Drawing.Size(37, 13);
            lbRepeatDetail.TabIndex = 18;
            lbRepeatDetail.Text = "Kromě";
            // 
            // txRepeatDetail
            // 
            txRepeatDetail.AcceptsReturn = true;
            txRepeatDetail.AcceptsTab = true;
            txRepeatDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txRepeatDetail.Location = new System.Drawing.Point(99, 8);
            txRepeatDetail.Name = "txRepeatDetail";
            txRepeatDetail.ReadOnly = true;
            txRepeatDetail.Size = new System.Drawing.Size(188, 13);
            txRepeatDetail.TabIndex = 19;
            // 
            // txRepeat
            // 
            txRepeat.AcceptsReturn = true;
            txRepeat.AcceptsTab = true;
            txRepeat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txRepeat.Location = new System.Drawing.Point(148, 69);
            txRepeat.Name = "txRepeat";
            txRepeat.ReadOnly = true;
            txRepeat.Size = new System.Drawing.Size(190, 13);
            txRepeat.TabIndex = 27;
            // 
            // lbType
            // 
            lbType.AutoSize = true;
            lbType.Location = new System.Drawing.Point(51, 72);
            lbType.Name = "lbType";
            lbType.Size = new System.Drawing.Size(57, 13);
            lbType.TabIndex = 26;
            lbType.Text = "Opakovat:";
            // 
            // txEnabled
            // 
            txEnabled.AcceptsReturn = true;
            txEnabled.AcceptsTab = true;
            txEnabled.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txEnabled.Location = new System.Drawing.Point(147, 25);
            txEnabled.Name = "txEnabled";
            txEnabled.ReadOnly = true;
            txEnabled.Size = new System.Drawing.Size(73, 13);
            txEnabled.TabIndex = 23;
            // 
            // txBaseDate
            // 
            txBaseDate.AcceptsReturn = true;
            txBaseDate.AcceptsTab = true;
            txBaseDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txBaseDate.Location = new System.Drawing.Point(148, 47);
            txBaseDate.Name = "txBaseDate";
            txBaseDate.ReadOnly = true;
            txBaseDate.Size = new System.Drawing.Size(190, 13);
            txBaseDate.TabIndex = 15;
            // 
            // lbEnabled
            // 
            lbEnabled.AutoSize = true;
            lbEnabled.Location = new System.Drawing.Point(49, 25);
            lbEnabled.Name = "lbEnabled";
            lbEnabled.Size = new System.Drawing.Size(55, 13);
            lbEnabled.TabIndex = 22;
            lbEnabled.Text = "Povoleno:";
            // 
            // lbBaseDate
            // 
            lbBaseDate.AutoSize = true;
            lbBaseDate.Location = new System.Drawing.Point(50, 47);
            lbBaseDate.Name = "lbBaseDate";
            lbBaseDate.Size = new System.Drawing.Size(89, 13);
            lbBaseDate.TabIndex = 14;
            lbBaseDate.Text = "Naplánováno na:";
            // 
            // gpTiming
            // 
            gpTiming.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Center;
            gpTiming.BackgroundImageEnabled = false;
            gpTiming.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            gpTiming.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            gpTiming.Dock = System.Windows.Forms.DockStyle.Top;
            gpTiming.DoubleBufferedEnabled = true;
            gpTiming.DrawBottomLine = false;
            gpTiming.DrawGradient = true;
            gpTiming.DrawLeftLine = false;
            gpTiming.DrawRightLine = false;
            gpTiming.DrawTopLine = false;
            gpTiming.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            gpTiming.FrameBottomColor = System.Drawing.Color.Gray;
            gpTiming.FrameLeftColor = System.Drawing.Color.Gray;
            gpTiming.FrameRightColor = System.Drawing.Color.Gray;
            gpTiming.FrameTopColor = System.Drawing.Color.Gray;
            gpTiming.GradientAngle = 0F;
            gpTiming.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            gpTiming.Image = null;
            gpTiming.ImageXPos = 1;
            gpTiming.ImageYPos = 0;
            gpTiming.InnerMargin = new System.Windows.Forms.Padding(0);
            gpTiming.Location = new System.Drawing.Point(0, 0);
            gpTiming.Name = "gpTiming";
            gpTiming.Resizable = false;
            gpTiming.Size = new System.Drawing.Size(359, 15);
            gpTiming.TabIndex = 13;
            gpTiming.Text = "Časování";
            gpTiming.TextMargin = new System.Windows.Forms.Padding(0);
            gpTiming.ThemesEnabled = true;
            gpTiming.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tbScheduledTaskName
            // 
            tbScheduledTaskName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbScheduledTaskName.BackColor = System.Drawing.SystemColors.Window;
            tbScheduledTaskName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbScheduledTaskName.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            tbScheduledTaskName.Location = new System.Drawing.Point(39, 12);
            tbScheduledTaskName.Name = "tbScheduledTaskName";
            tbScheduledTaskName.ReadOnly = true;
            tbScheduledTaskName.Size = new System.Drawing.Size(741, 23);
            tbScheduledTaskName.TabIndex = 16;
            tbScheduledTaskName.Text = "tbScheduledTaskName";
            // 
            // pBase
            // 
            pBase.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pBase.Controls.Add(pTaskBaseParams);
            pBase.Controls.Add(txIdent);
            pBase.Controls.Add(gpAction);
            pBase.Controls.Add(lblNoParameters);
            pBase.Location = new System.Drawing.Point(14, 227);
            pBase.Name = "pBase";
            pBase.Size = new System.Drawing.Size(784, 264);
            pBase.TabIndex = 17;
            // 
            // pTaskBaseParams
            // 
            pTaskBaseParams.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pTaskBaseParams.Location = new System.Drawing.Point(30, 52);
            pTaskBaseParams.Name = "pTaskBaseParams";
            pTaskBaseParams.Size = new System.Drawing.Size(743, 198);
            pTaskBaseParams.TabIndex = 32;
            // 
            // txIdent
            // 
            txIdent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txIdent.BackColor = System.Drawing.SystemColors.Window;
            txIdent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txIdent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            txIdent.Location = new System.Drawing.Point(30, 25);
            txIdent.Name = "txIdent";
            txIdent.ReadOnly = true;
            txIdent.Size = new System.Drawing.Size(733, 20);
            txIdent.TabIndex = 24;
            txIdent.Text = "txtIdent";
            // 
            // gpAction
            // 
            gpAction.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Center;
            gpAction.BackgroundImageEnabled = false;
            gpAction.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            gpAction.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            gpAction.Dock = System.Windows.Forms.DockStyle.Top;
            gpAction.DoubleBufferedEnabled = true;
            gpAction.DrawBottomLine = false;
            gpAction.DrawGradient = true;
            gpAction.DrawLeftLine = false;
            gpAction.DrawRightLine = false;
            gpAction.DrawTopLine = false;
            gpAction.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            gpAction.FrameBottomColor = System.Drawing.Color.Gray;
            gpAction.FrameLeftColor = System.Drawing.Color.Gray;
            gpAction.FrameRightColor = System.Drawing.Color.Gray;
            gpAction.FrameTopColor = System.Drawing.Color.Gray;
            gpAction.GradientAngle = 0F;
            gpAction.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            gpAction.Image = null;
            gpAction.ImageXPos = 1;
            gpAction.ImageYPos = 0;
            gpAction.InnerMargin = new System.Windows.Forms.Padding(0);
            gpAction.Location = new System.Drawing.Point(0, 0);
            gpAction.Name = "gpAction";
            gpAction.Resizable = false;
            gpAction.Size = new System.Drawing.Size(784, 15);
            gpAction.TabIndex = 13;
            gpAction.Text = "Akce a její parametry";
            gpAction.TextMargin = new System.Windows.Forms.Padding(0);
            gpAction.ThemesEnabled = true;
            gpAction.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblNoParameters
            // 
            lblNoParameters.AutoSize = true;
            lblNoParameters.Location = new System.Drawing.Point(59, 73);
            lblNoParameters.Name = "lblNoParameters";
            lblNoParameters.Size = new System.Drawing.Size(202, 13);
            lblNoParameters.TabIndex = 33;
            lblNoParameters.Text = "Úkol nemá žádné nastavitelné parametry.";
            // 
            // pResults
            // 
            pResults.Controls.Add(pRunProgress);
            pResults.Controls.Add(txLastWeekSuccessCount);
            pResults.Controls.Add(lbLastWeekSuccessCount);
            pResults.Controls.Add(txLastWeekRunCount);
            pResults.Controls.Add(lbLastWeekRunCount);
            pResults.Controls.Add(txLastRunResult);
            pResults.Controls.Add(lbLastRunResult);
            pResults.Controls.Add(txCurrentStatus);
            pResults.Controls.Add(txLastRunTime);
            pResults.Controls.Add(lbCurrentStatus);
            pResults.Controls.Add(lbLastRunTime);
            pResults.Controls.Add(gpState);
            pResults.Controls.Add(btnShowRunResult);
            pResults.Location = new System.Drawing.Point(404, 80);
            pResults.Name = "pResults";
            pResults.Size = new System.Drawing.Size(395, 132);
            pResults.TabIndex = 18;
            // 
            // pRunProgress
            // 
            pRunProgress.Controls.Add(btnCancelTask);
            pRunProgress.Controls.Add(txCurrentPhase);
            pRunProgress.Controls.Add(txMainPhase);
            pRunProgress.Location = new System.Drawing.Point(20, 44);
            pRunProgress.Name = "pRunProgress";
            pRunProgress.Size = new System.Drawing.Size(370, 86);
            pRunProgress.TabIndex = 32;
            pRunProgress.Visible = false;
            // 
            // btnCancelTask
            // 
            btnCancelTask.Location = new System.Drawing.Point(126, 66);
            btnCancelTask.Name = "btnCancelTask";
            btnCancelTask.Size = new System.Drawing.Size(75, 20);
            btnCancelTask.TabIndex = 22;
            btnCancelTask.Text = "Cancel";
            btnCancelTask.UseVisualStyleBackColor = true;
            btnCancelTask.Click += new System.EventHandler(btnCancelTask_Click);
            // 
            // txCurrentPhase
            // 
            txCurrentPhase.AcceptsReturn = true;
            txCurrentPhase.AcceptsTab = true;
            txCurrentPhase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txCurrentPhase.Location = new System.Drawing.Point(12, 25);
            txCurrentPhase.Name = "txCurrentPhase";
            txCurrentPhase.ReadOnly = true;
            txCurrentPhase.Size = new System.Drawing.Size(309, 13);
            txCurrentPhase.TabIndex = 21;
            // 
            // txMainPhase
            // 
            txMainPhase.AcceptsReturn = true;
            txMainPhase.AcceptsTab = true;
            txMainPhase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txMainPhase.Location = new System.Drawing.Point(11, 8);
            txMainPhase.Name = "txMainPhase";
            txMainPhase.ReadOnly = true;
            txMainPhase.Size = new System.Drawing.Size(310, 13);
            txMainPhase.TabIndex = 19;
            txMainPhase.TextChanged += new System.EventHandler(txMainPhase_TextChanged);
            // 
            // txLastWeekSuccessCount
            // 
            txLastWeekSuccessCount.AcceptsReturn = true;
            txLastWeekSuccessCount.AcceptsTab = true;
            txLastWeekSuccessCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txLastWeekSuccessCount.Location = new System.Drawing.Point(188, 109);
            txLastWeekSuccessCount.Name = "txLastWeekSuccessCount";
            txLastWeekSuccessCount.ReadOnly = true;
            txLastWeekSuccessCount.Size = new System.Drawing.Size(175, 13);
            txLastWeekSuccessCount.TabIndex = 31;
            // 
            // lbLastWeekSuccessCount
            // 
            lbLastWeekSuccessCount.AutoSize = true;
            lbLastWeekSuccessCount.Location = new System.Drawing.Point(50, 109);
            lbLastWeekSuccessCount.Name = "lbLastWeekSuccessCount";
            lbLastWeekSuccessCount.Size = new System.Drawing.Size(84, 13);
            lbLastWeekSuccessCount.TabIndex = 30;
            lbLastWeekSuccessCount.Text = "Z toho úspěšně:";
            // 
            // txLastWeekRunCount
            // 
            txLastWeekRunCount.AcceptsReturn = true;
            txLastWeekRunCount.AcceptsTab = true;
            txLastWeekRunCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txLastWeekRunCount.Location = new System.Drawing.Point(188, 88);
            txLastWeekRunCount.Name = "txLastWeekRunCount";
            txLastWeekRunCount.ReadOnly = true;
            txLastWeekRunCount.Size = new System.Drawing.Size(174, 13);
            txLastWeekRunCount.TabIndex = 29;
            // 
            // lbLastWeekRunCount
            // 
            lbLastWeekRunCount.AutoSize = true;
            lbLastWeekRunCount.Location = new System.Drawing.Point(32, 88);
            lbLastWeekRunCount.Name = "lbLastWeekRunCount";
            lbLastWeekRunCount.Size = new System.Drawing.Size(153, 13);
            lbLastWeekRunCount.TabIndex = 28;
            lbLastWeekRunCount.Text = "Za posledních 7 dní spuštěno:";
            // 
            // txLastRunResult
            // 
            txLastRunResult.AcceptsReturn = true;
            txLastRunResult.AcceptsTab = true;
            txLastRunResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txLastRunResult.Location = new System.Drawing.Point(188, 67);
            txLastRunResult.Name = "txLastRunResult";
            txLastRunResult.ReadOnly = true;
            txLastRunResult.Size = new System.Drawing.Size(174, 13);
            txLastRunResult.TabIndex = 27;
            // 
            // lbLastRunResult
            // 
            lbLastRunResult.AutoSize = true;
            lbLastRunResult.Location = new System.Drawing.Point(50, 67);
            lbLastRunResult.Name = "lbLastRunResult";
            lbLastRunResult.Size = new System.Drawing.Size(68, 13);
            lbLastRunResult.TabIndex = 26;
            lbLastRunResult.Text = "s výsledkem:";
            // 
            // txCurrentStatus
            // 
            txCurrentStatus.AcceptsReturn = true;
            txCurrentStatus.AcceptsTab = true;
            txCurrentStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txCurrentStatus.Location = new System.Drawing.Point(188, 25);
            txCurrentStatus.Name = "txCurrentStatus";
            txCurrentStatus.ReadOnly = true;
            txCurrentStatus.Size = new System.Drawing.Size(175, 13);
            txCurrentStatus.TabIndex = 23;
            // 
            // txLastRunTime
            // 
            txLastRunTime.AcceptsReturn = true;
            txLastRunTime.AcceptsTab = true;
            txLastRunTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txLastRunTime.Location = new System.Drawing.Point(188, 47);
            txLastRunTime.Name = "txLastRunTime";
            txLastRunTime.ReadOnly = true;
            txLastRunTime.Size = new System.Drawing.Size(175, 13);
            txLastRunTime.TabIndex = 15;
            // 
            // lbCurrentStatus
            // 
            lbCurrentStatus.AutoSize = true;
            lbCurrentStatus.Location = new System.Drawing.Point(32, 25);
            lbCurrentStatus.Name = "lbCurrentStatus";
            lbCurrentStatus.Size = new System.Drawing.Size(73, 13);
            lbCurrentStatus.TabIndex = 22;
            lbCurrentStatus.Text = "Aktuální stav:";
            // 
            // lbLastRunTime
            // 
            lbLastRunTime.AutoSize = true;
            lbLastRunTime.Location = new System.Drawing.Point(33, 47);
            lbLastRunTime.Name = "lbLastRunTime";
            lbLastRunTime.Size = new System.Drawing.Size(106, 13);
            lbLastRunTime.TabIndex = 14;
            lbLastRunTime.Text = "Naposledy spuštěno:";
            // 
            // gpState
            // 
            gpState.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Center;
            gpState.BackgroundImageEnabled = false;
            gpState.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            gpState.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            gpState.Dock = System.Windows.Forms.DockStyle.Top;
            gpState.DoubleBufferedEnabled = true;
            gpState.DrawBottomLine = false;
            gpState.DrawGradient = true;
            gpState.DrawLeftLine = false;
            gpState.DrawRightLine = false;
            gpState.DrawTopLine = false;
            gpState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            gpState.FrameBottomColor = System.Drawing.Color.Gray;
            gpState.FrameLeftColor = System.Drawing.Color.Gray;
            gpState.FrameRightColor = System.Drawing.Color.Gray;
            gpState.FrameTopColor = System.Drawing.Color.Gray;
            gpState.GradientAngle = 0F;
            gpState.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            gpState.Image = null;
            gpState.ImageXPos = 1;
            gpState.ImageYPos = 0;
            gpState.InnerMargin = new System.Windows.Forms.Padding(0);
            gpState.Location = new System.Drawing.Point(0, 0);
            gpState.Name = "gpState";
            gpState.Resizable = false;
            gpState.Size = new System.Drawing.Size(395, 15);
            gpState.TabIndex = 13;
            gpState.Text = "Stav";
            gpState.TextMargin = new System.Windows.Forms.Padding(0);
            gpState.ThemesEnabled = true;
            gpState.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnShowRunResult
            // 
            btnShowRunResult.Location = new System.Drawing.Point(363, 60);
            btnShowRunResult.Name = "btnShowRunResult";
            btnShowRunResult.Size = new System.Drawing.Size(27, 23);
            btnShowRunResult.TabIndex = 33;
            btnShowRunResult.Text = "...";
            btnShowRunResult.UseVisualStyleBackColor = true;
            btnShowRunResult.Click += new System.EventHandler(btnShowRunResult_Click);
            // 
            // lblTaskDescription
            // 
            lblTaskDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblTaskDescription.Location = new System.Drawing.Point(39, 41);
            lblTaskDescription.Name = "lblTaskDescription";
            lblTaskDescription.Size = new System.Drawing.Size(740, 36);
            lblTaskDescription.TabIndex = 19;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.Globe_PlannedTask_32x32;
            pictureBox1.Location = new System.Drawing.Point(1, 7);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(38, 43);
            pictureBox1.TabIndex = 20;
            pictureBox1.TabStop = false;
            // 
            // ScheduledTaskDetailInfo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(pictureBox1);
            Controls.Add(lblTaskDescription);
            Controls.Add(pResults);
            Controls.Add(pBase);
            Controls.Add(tbScheduledTaskName);
            Controls.Add(pGeneral);
            Name = "ScheduledTaskDetailInfo";
            Size = new System.Drawing.Size(810, 511);
            pGeneral.ResumeLayout(false);
            pGeneral.PerformLayout();
            pnRepeatDetail.ResumeLayout(false);
            pnRepeatDetail.PerformLayout();
            pBase.ResumeLayout(false);
            pBase.PerformLayout();
            pResults.ResumeLayout(false);
            pResults.PerformLayout();
            pRunProgress.ResumeLayout(false);
            pRunProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.Windows.Forms.Panel pGeneral;
        private System.Windows.Forms.TextBox txEnabled;
        private System.Windows.Forms.Label lbEnabled;
        private System.Windows.Forms.TextBox txRepeatDetail;
        private System.Windows.Forms.Label lbRepeatDetail;
        private System.Windows.Forms.TextBox txBaseDate;
        private System.Windows.Forms.Label lbBaseDate;
        private GUI.Components.AVGradientPanel gpTiming;
        private System.Windows.Forms.TextBox tbScheduledTaskName;
        private System.Windows.Forms.Panel pBase;
        private System.Windows.Forms.TextBox txIdent;
        private GUI.Components.AVGradientPanel gpAction;
        private System.Windows.Forms.TextBox txRepeat;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Panel pnRepeatDetail;
        private System.Windows.Forms.Panel pResults;
        private System.Windows.Forms.Panel pRunProgress;
        private System.Windows.Forms.TextBox txCurrentPhase;
        private System.Windows.Forms.TextBox txMainPhase;
        private System.Windows.Forms.TextBox txLastWeekSuccessCount;
        private System.Windows.Forms.Label lbLastWeekSuccessCount;
        private System.Windows.Forms.TextBox txLastWeekRunCount;
        private System.Windows.Forms.Label lbLastWeekRunCount;
        private System.Windows.Forms.TextBox txLastRunResult;
        private System.Windows.Forms.Label lbLastRunResult;
        private System.Windows.Forms.TextBox txCurrentStatus;
        private System.Windows.Forms.TextBox txLastRunTime;
        private System.Windows.Forms.Label lbCurrentStatus;
        private System.Windows.Forms.Label lbLastRunTime;
        private GUI.Components.AVGradientPanel gpState;
        private System.Windows.Forms.Panel pTaskBaseParams;
        private System.Windows.Forms.Button btnEnable;
        private System.Windows.Forms.Label lblTaskDescription;
        private System.Windows.Forms.Button btnCancelTask;
        private System.Windows.Forms.Button btnShowRunResult;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblNoParameters;
    }
}
