namespace Quaretix.InShop.Modules.Scheduler.Service {
    partial class SchedulerThreadControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.pResults = new System.Windows.Forms.Panel();
            this.pNextTask = new System.Windows.Forms.Panel();
            this.txNextRunName = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txNextRunTime = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbNextRunTime = new System.Windows.Forms.Label();
            this.pLastRun = new System.Windows.Forms.Panel();
            this.txLastRunName = new System.Windows.Forms.TextBox();
            this.picLastResult = new System.Windows.Forms.PictureBox();
            this.txLastRunDuration = new System.Windows.Forms.TextBox();
            this.lbLastRunningTime = new System.Windows.Forms.Label();
            this.txLastRunStarted = new System.Windows.Forms.TextBox();
            this.txResMsg = new System.Windows.Forms.TextBox();
            this.lbLastResult = new System.Windows.Forms.Label();
            this.txRunResult = new System.Windows.Forms.TextBox();
            this.lbLastMsg = new System.Windows.Forms.Label();
            this.lbLastRunTime = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pRunProgress = new System.Windows.Forms.Panel();
            this.lbCurrentPhase = new System.Windows.Forms.Label();
            this.txCurrentPhase = new System.Windows.Forms.TextBox();
            this.txCurrentRunStart = new System.Windows.Forms.TextBox();
            this.lbCurrentRunTime = new System.Windows.Forms.Label();
            this.txActualTaskName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.avgNextTask = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblPage2 = new System.Windows.Forms.Label();
            this.btnShowNext2 = new System.Windows.Forms.Button();
            this.avgLastTask = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblPage3 = new System.Windows.Forms.Label();
            this.btnShowNext3 = new System.Windows.Forms.Button();
            this.progressBar1 = new Quaretix.InShop.Designer.GUI.Components.ProgressBarEx(this.components);
            this.avgCurrentTask = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblPage1 = new System.Windows.Forms.Label();
            this.btnShowNext1 = new System.Windows.Forms.Button();
            this.pResults.SuspendLayout();
            this.pNextTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pLastRun.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLastResult)).BeginInit();
            this.pRunProgress.SuspendLayout();
            this.avgNextTask.SuspendLayout();
            this.avgLastTask.SuspendLayout();
            this.avgCurrentTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // pResults
            // 
            this.pResults.Controls.Add(this.pNextTask);
            this.pResults.Controls.Add(this.pLastRun);
            this.pResults.Controls.Add(this.panel1);
            this.pResults.Controls.Add(this.pRunProgress);
            this.pResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pResults.Location = new System.Drawing.Point(0, 0);
            this.pResults.Name = "pResults";
            this.pResults.Size = new System.Drawing.Size(940, 497);
            this.pResults.TabIndex = 21;
            this.pResults.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pResults_PreviewKeyDown);
            // 
            // pNextTask
            // 
            this.pNextTask.Controls.Add(this.txNextRunName);
            this.pNextTask.Controls.Add(this.pictureBox1);
            this.pNextTask.Controls.Add(this.textBox2);
            this.pNextTask.Controls.Add(this.avgNextTask);
            this.pNextTask.Controls.Add(this.label1);
            this.pNextTask.Controls.Add(this.txNextRunTime);
            this.pNextTask.Controls.Add(this.textBox4);
            this.pNextTask.Controls.Add(this.label2);
            this.pNextTask.Controls.Add(this.textBox5);
            this.pNextTask.Controls.Add(this.label3);
            this.pNextTask.Controls.Add(this.lbNextRunTime);
            this.pNextTask.Location = new System.Drawing.Point(373, 4);
            this.pNextTask.Name = "pNextTask";
            this.pNextTask.Size = new System.Drawing.Size(353, 121);
            this.pNextTask.TabIndex = 35;
            // 
            // txNextRunName
            // 
            this.txNextRunName.AcceptsReturn = true;
            this.txNextRunName.AcceptsTab = true;
            this.txNextRunName.BackColor = System.Drawing.SystemColors.Control;
            this.txNextRunName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txNextRunName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txNextRunName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txNextRunName.Location = new System.Drawing.Point(11, 20);
            this.txNextRunName.Name = "txNextRunName";
            this.txNextRunName.ReadOnly = true;
            this.txNextRunName.Size = new System.Drawing.Size(318, 14);
            this.txNextRunName.TabIndex = 41;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(304, 41);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.AcceptsReturn = true;
            this.textBox2.AcceptsTab = true;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(116, 60);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(165, 13);
            this.textBox2.TabIndex = 43;
            this.textBox2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(11, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Doba trvání:";
            this.label1.Visible = false;
            // 
            // txNextRunTime
            // 
            this.txNextRunTime.AcceptsReturn = true;
            this.txNextRunTime.AcceptsTab = true;
            this.txNextRunTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txNextRunTime.Location = new System.Drawing.Point(116, 40);
            this.txNextRunTime.Name = "txNextRunTime";
            this.txNextRunTime.ReadOnly = true;
            this.txNextRunTime.Size = new System.Drawing.Size(165, 13);
            this.txNextRunTime.TabIndex = 35;
            // 
            // textBox4
            // 
            this.textBox4.AcceptsReturn = true;
            this.textBox4.AcceptsTab = true;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox4.Location = new System.Drawing.Point(116, 100);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(221, 13);
            this.textBox4.TabIndex = 38;
            this.textBox4.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(11, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Výsledek spuštění:";
            this.label2.Visible = false;
            // 
            // textBox5
            // 
            this.textBox5.AcceptsReturn = true;
            this.textBox5.AcceptsTab = true;
            this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox5.Location = new System.Drawing.Point(116, 80);
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size(221, 13);
            this.textBox5.TabIndex = 36;
            this.textBox5.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(11, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 37;
            this.label3.Text = "Závěrečná zpráva:";
            this.label3.Visible = false;
            // 
            // lbNextRunTime
            // 
            this.lbNextRunTime.AutoSize = true;
            this.lbNextRunTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbNextRunTime.Location = new System.Drawing.Point(11, 40);
            this.lbNextRunTime.Name = "lbNextRunTime";
            this.lbNextRunTime.Size = new System.Drawing.Size(83, 13);
            this.lbNextRunTime.TabIndex = 33;
            this.lbNextRunTime.Text = "Naplánován na:";
            // 
            // pLastRun
            // 
            this.pLastRun.Controls.Add(this.picLastResult);
            this.pLastRun.Controls.Add(this.txLastRunName);
            this.pLastRun.Controls.Add(this.txLastRunDuration);
            this.pLastRun.Controls.Add(this.avgLastTask);
            this.pLastRun.Controls.Add(this.lbLastRunningTime);
            this.pLastRun.Controls.Add(this.txLastRunStarted);
            this.pLastRun.Controls.Add(this.txResMsg);
            this.pLastRun.Controls.Add(this.lbLastResult);
            this.pLastRun.Controls.Add(this.txRunResult);
            this.pLastRun.Controls.Add(this.lbLastMsg);
            this.pLastRun.Controls.Add(this.lbLastRunTime);
            this.pLastRun.Location = new System.Drawing.Point(373, 143);
            this.pLastRun.Name = "pLastRun";
            this.pLastRun.Size = new System.Drawing.Size(353, 121);
            this.pLastRun.TabIndex = 33;
            // 
            // txLastRunName
            // 
            this.txLastRunName.AcceptsReturn = true;
            this.txLastRunName.AcceptsTab = true;
            this.txLastRunName.BackColor = System.Drawing.SystemColors.Control;
            this.txLastRunName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txLastRunName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txLastRunName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txLastRunName.Location = new System.Drawing.Point(11, 20);
            this.txLastRunName.Name = "txLastRunName";
            this.txLastRunName.ReadOnly = true;
            this.txLastRunName.Size = new System.Drawing.Size(318, 14);
            this.txLastRunName.TabIndex = 41;
            // 
            // picLastResult
            // 
            this.picLastResult.Location = new System.Drawing.Point(304, 31);
            this.picLastResult.Name = "picLastResult";
            this.picLastResult.Size = new System.Drawing.Size(32, 32);
            this.picLastResult.TabIndex = 39;
            this.picLastResult.TabStop = false;
            // 
            // txLastRunDuration
            // 
            this.txLastRunDuration.AcceptsReturn = true;
            this.txLastRunDuration.AcceptsTab = true;
            this.txLastRunDuration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txLastRunDuration.Location = new System.Drawing.Point(116, 60);
            this.txLastRunDuration.Name = "txLastRunDuration";
            this.txLastRunDuration.ReadOnly = true;
            this.txLastRunDuration.Size = new System.Drawing.Size(165, 13);
            this.txLastRunDuration.TabIndex = 43;
            // 
            // lbLastRunningTime
            // 
            this.lbLastRunningTime.AutoSize = true;
            this.lbLastRunningTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbLastRunningTime.Location = new System.Drawing.Point(11, 60);
            this.lbLastRunningTime.Name = "lbLastRunningTime";
            this.lbLastRunningTime.Size = new System.Drawing.Size(67, 13);
            this.lbLastRunningTime.TabIndex = 42;
            this.lbLastRunningTime.Text = "Doba trvání:";
            // 
            // txLastRunStarted
            // 
            this.txLastRunStarted.AcceptsReturn = true;
            this.txLastRunStarted.AcceptsTab = true;
            this.txLastRunStarted.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txLastRunStarted.Location = new System.Drawing.Point(116, 40);
            this.txLastRunStarted.Name = "txLastRunStarted";
            this.txLastRunStarted.ReadOnly = true;
            this.txLastRunStarted.Size = new System.Drawing.Size(165, 13);
            this.txLastRunStarted.TabIndex = 35;
            // 
            // txResMsg
            // 
            this.txResMsg.AcceptsReturn = true;
            this.txResMsg.AcceptsTab = true;
            this.txResMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txResMsg.Location = new System.Drawing.Point(116, 100);
            this.txResMsg.Name = "txResMsg";
            this.txResMsg.ReadOnly = true;
            this.txResMsg.Size = new System.Drawing.Size(221, 13);
            this.txResMsg.TabIndex = 38;
            // 
            // lbLastResult
            // 
            this.lbLastResult.AutoSize = true;
            this.lbLastResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbLastResult.Location = new System.Drawing.Point(11, 80);
            this.lbLastResult.Name = "lbLastResult";
            this.lbLastResult.Size = new System.Drawing.Size(97, 13);
            this.lbLastResult.TabIndex = 34;
            this.lbLastResult.Text = "Výsledek spuštění:";
            // 
            // txRunResult
            // 
            this.txRunResult.AcceptsReturn = true;
            this.txRunResult.AcceptsTab = true;
            this.txRunResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txRunResult.Location = new System.Drawing.Point(116, 80);
            this.txRunResult.Name = "txRunResult";
            this.txRunResult.ReadOnly = true;
            this.txRunResult.Size = new System.Drawing.Size(221, 13);
            this.txRunResult.TabIndex = 36;
            // 
            // lbLastMsg
            // 
            this.lbLastMsg.AutoSize = true;
            this.lbLastMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbLastMsg.Location = new System.Drawing.Point(11, 100);
            this.lbLastMsg.Name = "lbLastMsg";
            this.lbLastMsg.Size = new System.Drawing.Size(97, 13);
            this.lbLastMsg.TabIndex = 37;
            this.lbLastMsg.Text = "Závěrečná zpráva:";
            // 
            // lbLastRunTime
            // 
            this.lbLastRunTime.AutoSize = true;
            this.lbLastRunTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbLastRunTime.Location = new System.Drawing.Point(11, 40);
            this.lbLastRunTime.Name = "lbLastRunTime";
            this.lbLastRunTime.Size = new System.Drawing.Size(72, 13);
            this.lbLastRunTime.TabIndex = 33;
            this.lbLastRunTime.Text = "Čas spuštění:";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(5, 174);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(351, 182);
            this.panel1.TabIndex = 34;
            // 
            // pRunProgress
            // 
            this.pRunProgress.BackColor = System.Drawing.SystemColors.Control;
            this.pRunProgress.Controls.Add(this.lbCurrentPhase);
            this.pRunProgress.Controls.Add(this.progressBar1);
            this.pRunProgress.Controls.Add(this.txCurrentPhase);
            this.pRunProgress.Controls.Add(this.avgCurrentTask);
            this.pRunProgress.Controls.Add(this.txCurrentRunStart);
            this.pRunProgress.Controls.Add(this.lbCurrentRunTime);
            this.pRunProgress.Controls.Add(this.txActualTaskName);
            this.pRunProgress.Location = new System.Drawing.Point(5, 3);
            this.pRunProgress.Name = "pRunProgress";
            this.pRunProgress.Size = new System.Drawing.Size(353, 121);
            this.pRunProgress.TabIndex = 32;
            this.pRunProgress.Visible = false;
            // 
            // lbCurrentPhase
            // 
            this.lbCurrentPhase.AutoSize = true;
            this.lbCurrentPhase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbCurrentPhase.Location = new System.Drawing.Point(12, 71);
            this.lbCurrentPhase.Name = "lbCurrentPhase";
            this.lbCurrentPhase.Size = new System.Drawing.Size(33, 13);
            this.lbCurrentPhase.TabIndex = 38;
            this.lbCurrentPhase.Text = "Fáze:";
            // 
            // txCurrentPhase
            // 
            this.txCurrentPhase.AcceptsReturn = true;
            this.txCurrentPhase.AcceptsTab = true;
            this.txCurrentPhase.BackColor = System.Drawing.SystemColors.Control;
            this.txCurrentPhase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txCurrentPhase.Location = new System.Drawing.Point(93, 71);
            this.txCurrentPhase.Name = "txCurrentPhase";
            this.txCurrentPhase.ReadOnly = true;
            this.txCurrentPhase.Size = new System.Drawing.Size(245, 13);
            this.txCurrentPhase.TabIndex = 21;
            // 
            // txCurrentRunStart
            // 
            this.txCurrentRunStart.AcceptsReturn = true;
            this.txCurrentRunStart.AcceptsTab = true;
            this.txCurrentRunStart.BackColor = System.Drawing.SystemColors.Control;
            this.txCurrentRunStart.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txCurrentRunStart.Location = new System.Drawing.Point(93, 47);
            this.txCurrentRunStart.Name = "txCurrentRunStart";
            this.txCurrentRunStart.ReadOnly = true;
            this.txCurrentRunStart.Size = new System.Drawing.Size(244, 13);
            this.txCurrentRunStart.TabIndex = 36;
            // 
            // lbCurrentRunTime
            // 
            this.lbCurrentRunTime.AutoSize = true;
            this.lbCurrentRunTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbCurrentRunTime.Location = new System.Drawing.Point(12, 48);
            this.lbCurrentRunTime.Name = "lbCurrentRunTime";
            this.lbCurrentRunTime.Size = new System.Drawing.Size(72, 13);
            this.lbCurrentRunTime.TabIndex = 35;
            this.lbCurrentRunTime.Text = "Čas spuštění:";
            // 
            // txActualTaskName
            // 
            this.txActualTaskName.AcceptsReturn = true;
            this.txActualTaskName.AcceptsTab = true;
            this.txActualTaskName.BackColor = System.Drawing.SystemColors.Control;
            this.txActualTaskName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txActualTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txActualTaskName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.txActualTaskName.Location = new System.Drawing.Point(12, 23);
            this.txActualTaskName.Name = "txActualTaskName";
            this.txActualTaskName.ReadOnly = true;
            this.txActualTaskName.Size = new System.Drawing.Size(320, 14);
            this.txActualTaskName.TabIndex = 32;
            // 
            // avgNextTask
            // 
            this.avgNextTask.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avgNextTask.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avgNextTask.Controls.Add(this.lblPage2);
            this.avgNextTask.Controls.Add(this.btnShowNext2);
            this.avgNextTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.avgNextTask.DoubleBufferedEnabled = true;
            this.avgNextTask.DrawBottomLine = false;
            this.avgNextTask.DrawGradient = true;
            this.avgNextTask.DrawLeftLine = false;
            this.avgNextTask.DrawRightLine = false;
            this.avgNextTask.DrawTopLine = false;
            this.avgNextTask.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avgNextTask.FrameBottomColor = System.Drawing.Color.Gray;
            this.avgNextTask.FrameLeftColor = System.Drawing.Color.Gray;
            this.avgNextTask.FrameRightColor = System.Drawing.Color.Gray;
            this.avgNextTask.FrameTopColor = System.Drawing.Color.Gray;
            this.avgNextTask.GradientAngle = 0F;
            this.avgNextTask.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avgNextTask.Image = null;
            this.avgNextTask.ImageXPos = 1;
            this.avgNextTask.ImageYPos = 0;
            this.avgNextTask.Location = new System.Drawing.Point(0, 0);
            this.avgNextTask.Name = "avgNextTask";
            this.avgNextTask.Size = new System.Drawing.Size(353, 17);
            this.avgNextTask.TabIndex = 41;
            this.avgNextTask.Text = "Příští úkol";
            this.avgNextTask.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblPage2
            // 
            this.lblPage2.AutoSize = true;
            this.lblPage2.BackColor = System.Drawing.Color.Transparent;
            this.lblPage2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPage2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPage2.Location = new System.Drawing.Point(306, 3);
            this.lblPage2.Name = "lblPage2";
            this.lblPage2.Size = new System.Drawing.Size(23, 13);
            this.lblPage2.TabIndex = 3;
            this.lblPage2.Text = "3/3";
            // 
            // btnShowNext2
            // 
            this.btnShowNext2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowNext2.FlatAppearance.BorderSize = 0;
            this.btnShowNext2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowNext2.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Bold);
            this.btnShowNext2.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.arrow_right_10x10;
            this.btnShowNext2.Location = new System.Drawing.Point(335, 0);
            this.btnShowNext2.Name = "btnShowNext2";
            this.btnShowNext2.Size = new System.Drawing.Size(17, 17);
            this.btnShowNext2.TabIndex = 0;
            this.btnShowNext2.UseVisualStyleBackColor = true;
            this.btnShowNext2.Click += new System.EventHandler(this.btnShowNext1_Click);
            // 
            // avgLastTask
            // 
            this.avgLastTask.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avgLastTask.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avgLastTask.Controls.Add(this.lblPage3);
            this.avgLastTask.Controls.Add(this.btnShowNext3);
            this.avgLastTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.avgLastTask.DoubleBufferedEnabled = true;
            this.avgLastTask.DrawBottomLine = false;
            this.avgLastTask.DrawGradient = true;
            this.avgLastTask.DrawLeftLine = false;
            this.avgLastTask.DrawRightLine = false;
            this.avgLastTask.DrawTopLine = false;
            this.avgLastTask.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avgLastTask.FrameBottomColor = System.Drawing.Color.Gray;
            this.avgLastTask.FrameLeftColor = System.Drawing.Color.Gray;
            this.avgLastTask.FrameRightColor = System.Drawing.Color.Gray;
            this.avgLastTask.FrameTopColor = System.Drawing.Color.Gray;
            this.avgLastTask.GradientAngle = 0F;
            this.avgLastTask.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avgLastTask.Image = null;
            this.avgLastTask.ImageXPos = 1;
            this.avgLastTask.ImageYPos = 0;
            this.avgLastTask.Location = new System.Drawing.Point(0, 0);
            this.avgLastTask.Name = "avgLastTask";
            this.avgLastTask.Size = new System.Drawing.Size(353, 17);
            this.avgLastTask.TabIndex = 41;
            this.avgLastTask.Text = "Poslední dokončený úkol";
            this.avgLastTask.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblPage3
            // 
            this.lblPage3.AutoSize = true;
            this.lblPage3.BackColor = System.Drawing.Color.Transparent;
            this.lblPage3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPage3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPage3.Location = new System.Drawing.Point(306, 3);
            this.lblPage3.Name = "lblPage3";
            this.lblPage3.Size = new System.Drawing.Size(23, 13);
            this.lblPage3.TabIndex = 3;
            this.lblPage3.Text = "2/3";
            // 
            // btnShowNext3
            // 
            this.btnShowNext3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowNext3.FlatAppearance.BorderSize = 0;
            this.btnShowNext3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowNext3.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Bold);
            this.btnShowNext3.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.arrow_right_10x10;
            this.btnShowNext3.Location = new System.Drawing.Point(335, 0);
            this.btnShowNext3.Name = "btnShowNext3";
            this.btnShowNext3.Size = new System.Drawing.Size(17, 17);
            this.btnShowNext3.TabIndex = 1;
            this.btnShowNext3.UseVisualStyleBackColor = true;
            this.btnShowNext3.Click += new System.EventHandler(this.btnShowNext1_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(93, 90);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.PreloadingMaximum = 100;
            this.progressBar1.PreloadingValue = 0;
            this.progressBar1.Size = new System.Drawing.Size(245, 18);
            this.progressBar1.TabIndex = 20;
            // 
            // avgCurrentTask
            // 
            this.avgCurrentTask.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avgCurrentTask.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avgCurrentTask.Controls.Add(this.lblPage1);
            this.avgCurrentTask.Controls.Add(this.btnShowNext1);
            this.avgCurrentTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.avgCurrentTask.DoubleBufferedEnabled = true;
            this.avgCurrentTask.DrawBottomLine = false;
            this.avgCurrentTask.DrawGradient = true;
            this.avgCurrentTask.DrawLeftLine = false;
            this.avgCurrentTask.DrawRightLine = false;
            this.avgCurrentTask.DrawTopLine = false;
            this.avgCurrentTask.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avgCurrentTask.FrameBottomColor = System.Drawing.Color.Gray;
            this.avgCurrentTask.FrameLeftColor = System.Drawing.Color.Gray;
            this.avgCurrentTask.FrameRightColor = System.Drawing.Color.Gray;
            this.avgCurrentTask.FrameTopColor = System.Drawing.Color.Gray;
            this.avgCurrentTask.GradientAngle = 0F;
            this.avgCurrentTask.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avgCurrentTask.Image = null;
            this.avgCurrentTask.ImageXPos = 1;
            this.avgCurrentTask.ImageYPos = 0;
            this.avgCurrentTask.Location = new System.Drawing.Point(0, 0);
            this.avgCurrentTask.Name = "avgCurrentTask";
            this.avgCurrentTask.Size = new System.Drawing.Size(353, 17);
            this.avgCurrentTask.TabIndex = 37;
            this.avgCurrentTask.Text = "Právě je spuštěn úkol";
            this.avgCurrentTask.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblPage1
            // 
            this.lblPage1.AutoSize = true;
            this.lblPage1.BackColor = System.Drawing.Color.Transparent;
            this.lblPage1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPage1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPage1.Location = new System.Drawing.Point(306, 3);
            this.lblPage1.Name = "lblPage1";
            this.lblPage1.Size = new System.Drawing.Size(23, 13);
            this.lblPage1.TabIndex = 3;
            this.lblPage1.Text = "1/3";
            // 
            // btnShowNext1
            // 
            this.btnShowNext1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowNext1.FlatAppearance.BorderSize = 0;
            this.btnShowNext1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowNext1.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Bold);
            this.btnShowNext1.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.arrow_right_10x10;
            this.btnShowNext1.Location = new System.Drawing.Point(335, 0);
            this.btnShowNext1.Name = "btnShowNext1";
            this.btnShowNext1.Size = new System.Drawing.Size(17, 17);
            this.btnShowNext1.TabIndex = 2;
            this.btnShowNext1.UseVisualStyleBackColor = true;
            this.btnShowNext1.Click += new System.EventHandler(this.btnShowNext1_Click);
            // 
            // SchedulerThreadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pResults);
            this.Name = "SchedulerThreadControl";
            this.Size = new System.Drawing.Size(940, 497);
            this.SizeChanged += new System.EventHandler(this.SchedulerThreadControl_SizeChanged);
            this.pResults.ResumeLayout(false);
            this.pNextTask.ResumeLayout(false);
            this.pNextTask.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pLastRun.ResumeLayout(false);
            this.pLastRun.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLastResult)).EndInit();
            this.pRunProgress.ResumeLayout(false);
            this.pRunProgress.PerformLayout();
            this.avgNextTask.ResumeLayout(false);
            this.avgNextTask.PerformLayout();
            this.avgLastTask.ResumeLayout(false);
            this.avgLastTask.PerformLayout();
            this.avgCurrentTask.ResumeLayout(false);
            this.avgCurrentTask.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pResults;
        private System.Windows.Forms.Panel pLastRun;
        private System.Windows.Forms.TextBox txLastRunDuration;
        private System.Windows.Forms.Label lbLastRunningTime;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avgLastTask;
        private System.Windows.Forms.TextBox txResMsg;
        private System.Windows.Forms.Label lbLastMsg;
        private System.Windows.Forms.TextBox txRunResult;
        private System.Windows.Forms.TextBox txLastRunStarted;
        private System.Windows.Forms.Label lbLastResult;
        private System.Windows.Forms.Label lbLastRunTime;
        private System.Windows.Forms.Panel pRunProgress;
        private System.Windows.Forms.Label lbCurrentPhase;
        private System.Windows.Forms.TextBox txCurrentPhase;
        private Quaretix.InShop.Designer.GUI.Components.ProgressBarEx progressBar1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avgCurrentTask;
        private System.Windows.Forms.TextBox txCurrentRunStart;
        private System.Windows.Forms.Label lbCurrentRunTime;
        private System.Windows.Forms.TextBox txActualTaskName;
        private System.Windows.Forms.PictureBox picLastResult;
        private System.Windows.Forms.TextBox txLastRunName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pNextTask;
        private System.Windows.Forms.TextBox txNextRunName;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox textBox2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avgNextTask;
        private System.Windows.Forms.Button btnShowNext2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txNextRunTime;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbNextRunTime;
        private System.Windows.Forms.Button btnShowNext3;
        private System.Windows.Forms.Button btnShowNext1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblPage2;
        private System.Windows.Forms.Label lblPage3;
        private System.Windows.Forms.Label lblPage1;
    }
}
