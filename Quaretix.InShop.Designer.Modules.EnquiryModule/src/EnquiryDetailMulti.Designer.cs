namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    partial class EnquiryDetail
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quaretix.InShop.Modules.Enquiry.Enquiry _enquiry = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnquiryDetail));
            this.tbCategoryPath = new System.Windows.Forms.TextBox();
            this.tbItemName = new System.Windows.Forms.TextBox();
            this.pnlClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.leCaptcha = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePerioda = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leEnabled = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpSettings = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pBox = new System.Windows.Forms.PictureBox();
            this.gpResults = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.wbResults = new System.Windows.Forms.WebBrowser();
            this.avThickPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnClearResults = new System.Windows.Forms.Button();
            this.btnShowResult = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbAnswers = new System.Windows.Forms.ListBox();
            this.gpAnswers = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlParams = new System.Windows.Forms.Panel();
            this.leQuestion = new System.Windows.Forms.Label();
            this.gpQuestion = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.pnlClientArea.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBox)).BeginInit();
            this.avThickPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tbCategoryPath
            // 
            this.tbCategoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCategoryPath.BackColor = System.Drawing.SystemColors.Window;
            this.tbCategoryPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCategoryPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbCategoryPath.Location = new System.Drawing.Point(62, 36);
            this.tbCategoryPath.Multiline = true;
            this.tbCategoryPath.Name = "tbCategoryPath";
            this.tbCategoryPath.ReadOnly = true;
            this.tbCategoryPath.Size = new System.Drawing.Size(709, 28);
            this.tbCategoryPath.TabIndex = 15;
            // 
            // tbItemName
            // 
            this.tbItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbItemName.BackColor = System.Drawing.SystemColors.Window;
            this.tbItemName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbItemName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbItemName.Location = new System.Drawing.Point(62, 13);
            this.tbItemName.Name = "tbItemName";
            this.tbItemName.ReadOnly = true;
            this.tbItemName.Size = new System.Drawing.Size(701, 20);
            this.tbItemName.TabIndex = 13;
            this.tbItemName.Text = "Categoryname";
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.BackColor = System.Drawing.Color.White;
            this.pnlClientArea.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlClientArea.Controls.Add(this.panel3);
            this.pnlClientArea.Controls.Add(this.panel2);
            this.pnlClientArea.Controls.Add(this.panel1);
            this.pnlClientArea.Controls.Add(this.pnlParams);
            this.pnlClientArea.Controls.Add(this.tbCategoryPath);
            this.pnlClientArea.Controls.Add(this.tbItemName);
            this.pnlClientArea.Controls.Add(this.pbImage);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.DoubleBufferedEnabled = true;
            this.pnlClientArea.DrawBottomLine = true;
            this.pnlClientArea.DrawGradient = false;
            this.pnlClientArea.DrawLeftLine = true;
            this.pnlClientArea.DrawRightLine = true;
            this.pnlClientArea.DrawTopLine = true;
            this.pnlClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.pnlClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.pnlClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlClientArea.GradientAngle = 90F;
            this.pnlClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlClientArea.Image = null;
            this.pnlClientArea.ImageXPos = 4;
            this.pnlClientArea.ImageYPos = 3;
            this.pnlClientArea.Location = new System.Drawing.Point(0, 0);
            this.pnlClientArea.MinimumSize = new System.Drawing.Size(774, 334);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(774, 334);
            this.pnlClientArea.TabIndex = 16;
            this.pnlClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel3.Controls.Add(this.leCaptcha);
            this.panel3.Controls.Add(this.lePerioda);
            this.panel3.Controls.Add(this.leEnabled);
            this.panel3.Controls.Add(this.gpSettings);
            this.panel3.Location = new System.Drawing.Point(14, 250);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panel3.Size = new System.Drawing.Size(427, 81);
            this.panel3.TabIndex = 18;
            // 
            // leCaptcha
            // 
            this.leCaptcha.AcceptsReturn = true;
            this.leCaptcha.AcceptsTab = true;
            this.leCaptcha.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leCaptcha.BackColor = System.Drawing.SystemColors.Window;
            this.leCaptcha.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leCaptcha.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCaptcha.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCaptcha.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leCaptcha.LabelSpacing = 8;
            this.leCaptcha.LabelText = "Antispamová kontrola";
            this.leCaptcha.Location = new System.Drawing.Point(156, 40);
            this.leCaptcha.Name = "leCaptcha";
            this.leCaptcha.ReadOnly = true;
            this.leCaptcha.Size = new System.Drawing.Size(150, 14);
            this.leCaptcha.TabIndex = 21;
            this.leCaptcha.Text = "Ano";
            // 
            // lePerioda
            // 
            this.lePerioda.AcceptsReturn = true;
            this.lePerioda.AcceptsTab = true;
            this.lePerioda.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lePerioda.BackColor = System.Drawing.SystemColors.Window;
            this.lePerioda.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePerioda.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePerioda.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePerioda.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePerioda.LabelSpacing = 8;
            this.lePerioda.LabelText = "Perioda";
            this.lePerioda.Location = new System.Drawing.Point(156, 60);
            this.lePerioda.Name = "lePerioda";
            this.lePerioda.ReadOnly = true;
            this.lePerioda.Size = new System.Drawing.Size(150, 14);
            this.lePerioda.TabIndex = 17;
            this.lePerioda.Text = "Ano";
            // 
            // leEnabled
            // 
            this.leEnabled.AcceptsReturn = true;
            this.leEnabled.AcceptsTab = true;
            this.leEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leEnabled.BackColor = System.Drawing.SystemColors.Window;
            this.leEnabled.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leEnabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leEnabled.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leEnabled.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leEnabled.LabelSpacing = 8;
            this.leEnabled.LabelText = "Platnost ankety";
            this.leEnabled.Location = new System.Drawing.Point(156, 21);
            this.leEnabled.Name = "leEnabled";
            this.leEnabled.ReadOnly = true;
            this.leEnabled.Size = new System.Drawing.Size(150, 14);
            this.leEnabled.TabIndex = 15;
            this.leEnabled.Text = "Ano";
            // 
            // gpSettings
            // 
            this.gpSettings.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpSettings.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpSettings.DoubleBufferedEnabled = true;
            this.gpSettings.DrawBottomLine = false;
            this.gpSettings.DrawGradient = true;
            this.gpSettings.DrawLeftLine = false;
            this.gpSettings.DrawRightLine = false;
            this.gpSettings.DrawTopLine = false;
            this.gpSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpSettings.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpSettings.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpSettings.FrameRightColor = System.Drawing.Color.Gray;
            this.gpSettings.FrameTopColor = System.Drawing.Color.Gray;
            this.gpSettings.GradientAngle = 0F;
            this.gpSettings.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpSettings.Image = null;
            this.gpSettings.ImageXPos = 1;
            this.gpSettings.ImageYPos = 0;
            this.gpSettings.Location = new System.Drawing.Point(0, 0);
            this.gpSettings.Name = "gpSettings";
            this.gpSettings.Size = new System.Drawing.Size(417, 15);
            this.gpSettings.TabIndex = 12;
            this.gpSettings.Text = "Nastavení";
            this.gpSettings.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.panel2.Controls.Add(this.pBox);
            this.panel2.Controls.Add(this.gpResults);
            this.panel2.Controls.Add(this.wbResults);
            this.panel2.Controls.Add(this.avThickPanel1);
            this.panel2.Location = new System.Drawing.Point(447, 52);
            this.panel2.MinimumSize = new System.Drawing.Size(316, 103);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panel2.Size = new System.Drawing.Size(324, 279);
            this.panel2.TabIndex = 18;
            // 
            // pBox
            // 
            this.pBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBox.Location = new System.Drawing.Point(0, 51);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(297, 239);
            this.pBox.TabIndex = 15;
            this.pBox.TabStop = false;
            // 
            // gpResults
            // 
            this.gpResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpResults.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpResults.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpResults.DoubleBufferedEnabled = true;
            this.gpResults.DrawBottomLine = false;
            this.gpResults.DrawGradient = true;
            this.gpResults.DrawLeftLine = false;
            this.gpResults.DrawRightLine = false;
            this.gpResults.DrawTopLine = false;
            this.gpResults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpResults.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpResults.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpResults.FrameRightColor = System.Drawing.Color.Gray;
            this.gpResults.FrameTopColor = System.Drawing.Color.Gray;
            this.gpResults.GradientAngle = 0F;
            this.gpResults.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpResults.Image = null;
            this.gpResults.ImageXPos = 1;
            this.gpResults.ImageYPos = 0;
            this.gpResults.Location = new System.Drawing.Point(0, 0);
            this.gpResults.Name = "gpResults";
            this.gpResults.Size = new System.Drawing.Size(275, 15);
            this.gpResults.TabIndex = 12;
            this.gpResults.Text = "Výsledky";
            this.gpResults.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // wbResults
            // 
            this.wbResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbResults.Location = new System.Drawing.Point(0, 51);
            this.wbResults.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbResults.Name = "wbResults";
            this.wbResults.Size = new System.Drawing.Size(275, 234);
            this.wbResults.TabIndex = 14;
            // 
            // avThickPanel1
            // 
            this.avThickPanel1.BackColor = System.Drawing.Color.White;
            this.avThickPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThickPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThickPanel1.Controls.Add(this.btnClearResults);
            this.avThickPanel1.Controls.Add(this.btnShowResult);
            this.avThickPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThickPanel1.DoubleBufferedEnabled = true;
            this.avThickPanel1.DrawBottomLine = true;
            this.avThickPanel1.DrawGradient = false;
            this.avThickPanel1.DrawLeftLine = true;
            this.avThickPanel1.DrawRightLine = true;
            this.avThickPanel1.DrawTopLine = true;
            this.avThickPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.avThickPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.avThickPanel1.FrameBottomColor = System.Drawing.Color.Transparent;
            this.avThickPanel1.FrameLeftColor = System.Drawing.Color.Transparent;
            this.avThickPanel1.FrameRightColor = System.Drawing.Color.Transparent;
            this.avThickPanel1.FrameTopColor = System.Drawing.Color.Transparent;
            this.avThickPanel1.GradientAngle = 90F;
            this.avThickPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThickPanel1.Image = null;
            this.avThickPanel1.ImageXPos = 4;
            this.avThickPanel1.ImageYPos = 3;
            this.avThickPanel1.Location = new System.Drawing.Point(0, 0);
            this.avThickPanel1.Name = "avThickPanel1";
            this.avThickPanel1.Size = new System.Drawing.Size(297, 51);
            this.avThickPanel1.TabIndex = 13;
            this.avThickPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnClearResults
            // 
            this.btnClearResults.Font = new System.Drawing.Font("Arial", 8F);
            this.btnClearResults.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClearResults.Location = new System.Drawing.Point(136, 21);
            this.btnClearResults.Name = "btnClearResults";
            this.btnClearResults.Size = new System.Drawing.Size(127, 23);
            this.btnClearResults.TabIndex = 1;
            this.btnClearResults.Text = "Vynulovat výsledky";
            this.btnClearResults.UseVisualStyleBackColor = true;
            this.btnClearResults.Click += new System.EventHandler(this.btnClearResults_Click);
            // 
            // btnShowResult
            // 
            this.btnShowResult.Font = new System.Drawing.Font("Arial", 8F);
            this.btnShowResult.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowResult.Location = new System.Drawing.Point(3, 21);
            this.btnShowResult.Name = "btnShowResult";
            this.btnShowResult.Size = new System.Drawing.Size(127, 23);
            this.btnShowResult.TabIndex = 0;
            this.btnShowResult.Text = "Načíst výsledky...";
            this.btnShowResult.UseVisualStyleBackColor = true;
            this.btnShowResult.Click += new System.EventHandler(this.btnShowResult_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.lbAnswers);
            this.panel1.Controls.Add(this.gpAnswers);
            this.panel1.Location = new System.Drawing.Point(14, 135);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panel1.Size = new System.Drawing.Size(427, 109);
            this.panel1.TabIndex = 17;
            // 
            // lbAnswers
            // 
            this.lbAnswers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbAnswers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAnswers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbAnswers.FormattingEnabled = true;
            this.lbAnswers.ItemHeight = 15;
            this.lbAnswers.Items.AddRange(new object[] {
            "Odpověď 1",
            "Odpověď 2",
            "Odpověď 3",
            "Odpověď 4",
            "Odpověď 5",
            "Odpověď 6",
            "Odpověď 7",
            "Odpověď 8",
            "Odpověď 9",
            "Odpověď 10"});
            this.lbAnswers.Location = new System.Drawing.Point(0, 15);
            this.lbAnswers.Name = "lbAnswers";
            this.lbAnswers.Size = new System.Drawing.Size(417, 90);
            this.lbAnswers.TabIndex = 13;
            // 
            // gpAnswers
            // 
            this.gpAnswers.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpAnswers.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpAnswers.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpAnswers.DoubleBufferedEnabled = true;
            this.gpAnswers.DrawBottomLine = false;
            this.gpAnswers.DrawGradient = true;
            this.gpAnswers.DrawLeftLine = false;
            this.gpAnswers.DrawRightLine = false;
            this.gpAnswers.DrawTopLine = false;
            this.gpAnswers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpAnswers.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpAnswers.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpAnswers.FrameRightColor = System.Drawing.Color.Gray;
            this.gpAnswers.FrameTopColor = System.Drawing.Color.Gray;
            this.gpAnswers.GradientAngle = 0F;
            this.gpAnswers.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpAnswers.Image = null;
            this.gpAnswers.ImageXPos = 1;
            this.gpAnswers.ImageYPos = 0;
            this.gpAnswers.Location = new System.Drawing.Point(0, 0);
            this.gpAnswers.Name = "gpAnswers";
            this.gpAnswers.Size = new System.Drawing.Size(417, 15);
            this.gpAnswers.TabIndex = 12;
            this.gpAnswers.Text = "Odpovědi";
            this.gpAnswers.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlParams
            // 
            this.pnlParams.Controls.Add(this.leQuestion);
            this.pnlParams.Controls.Add(this.gpQuestion);
            this.pnlParams.Location = new System.Drawing.Point(14, 52);
            this.pnlParams.MinimumSize = new System.Drawing.Size(427, 77);
            this.pnlParams.Name = "pnlParams";
            this.pnlParams.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlParams.Size = new System.Drawing.Size(427, 77);
            this.pnlParams.TabIndex = 16;
            // 
            // leQuestion
            // 
            this.leQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leQuestion.Location = new System.Drawing.Point(3, 18);
            this.leQuestion.Name = "leQuestion";
            this.leQuestion.Size = new System.Drawing.Size(421, 56);
            this.leQuestion.TabIndex = 13;
            this.leQuestion.Text = resources.GetString("leQuestion.Text");
            // 
            // gpQuestion
            // 
            this.gpQuestion.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpQuestion.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpQuestion.DoubleBufferedEnabled = true;
            this.gpQuestion.DrawBottomLine = false;
            this.gpQuestion.DrawGradient = true;
            this.gpQuestion.DrawLeftLine = false;
            this.gpQuestion.DrawRightLine = false;
            this.gpQuestion.DrawTopLine = false;
            this.gpQuestion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpQuestion.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpQuestion.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpQuestion.FrameRightColor = System.Drawing.Color.Gray;
            this.gpQuestion.FrameTopColor = System.Drawing.Color.Gray;
            this.gpQuestion.GradientAngle = 0F;
            this.gpQuestion.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpQuestion.Image = null;
            this.gpQuestion.ImageXPos = 1;
            this.gpQuestion.ImageYPos = 0;
            this.gpQuestion.Location = new System.Drawing.Point(0, 0);
            this.gpQuestion.Name = "gpQuestion";
            this.gpQuestion.Size = new System.Drawing.Size(417, 15);
            this.gpQuestion.TabIndex = 12;
            this.gpQuestion.Text = "Otázka";
            this.gpQuestion.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Location = new System.Drawing.Point(14, 13);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(39, 33);
            this.pbImage.TabIndex = 14;
            this.pbImage.TabStop = false;
            // 
            // EnquiryDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pnlClientArea);
            this.Name = "EnquiryDetail";
            this.Size = new System.Drawing.Size(774, 334);
            this.pnlClientArea.ResumeLayout(false);
            this.pnlClientArea.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBox)).EndInit();
            this.avThickPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox tbCategoryPath;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.TextBox tbItemName;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pnlClientArea;
        private System.Windows.Forms.Panel pnlParams;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpQuestion;
        private System.Windows.Forms.Panel panel3;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpSettings;
        private System.Windows.Forms.Panel panel2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpResults;
        private System.Windows.Forms.Panel panel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpAnswers;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leCaptcha;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePerioda;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leEnabled;
        private System.Windows.Forms.ListBox lbAnswers;
        private System.Windows.Forms.Label leQuestion;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel avThickPanel1;
        private System.Windows.Forms.Button btnClearResults;
        private System.Windows.Forms.Button btnShowResult;
        private System.Windows.Forms.WebBrowser wbResults;
        private System.Windows.Forms.PictureBox pBox;

    }
}
