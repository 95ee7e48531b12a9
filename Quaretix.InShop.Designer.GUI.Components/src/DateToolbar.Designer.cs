namespace Quaretix.InShop.Designer.GUI.Components {
    partial class DateToolbar {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateToolbar));
            this.tsBtnPrevYear = new System.Windows.Forms.ToolStripButton();
            this.tsBtnYear = new Quaretix.InShop.Designer.GUI.Components.PKToolStripSplitButton();
            this.tsBtnNextYear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnPrevMonth = new System.Windows.Forms.ToolStripButton();
            this.tsBtnWeek = new Quaretix.InShop.Designer.GUI.Components.PKToolStripSplitButton();
            this.tsBtnWeek0 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsBtnMonth = new Quaretix.InShop.Designer.GUI.Components.PKToolStripSplitButton();
            this.tsMonth0 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsBtnNextMonth = new System.Windows.Forms.ToolStripButton();
            this.tsBtnLastMonth = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblSelectedPeriod = new System.Windows.Forms.ToolStripLabel();
            this.tsSelectPeriod = new System.Windows.Forms.ToolStrip();
            this.tsPeriodToolbarLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFilterActive = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnPeriod = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsItemPeriodYearMonths = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodWeeks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodDays = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemPeriodToday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodYesterday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodThisWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLastWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodThisMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLastMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLast90Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLast30Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLast10Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLast3Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPeriodLast7Days = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSelectPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsBtnPrevYear
            // 
            this.tsBtnPrevYear.AutoSize = false;
            this.tsBtnPrevYear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrevYear.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_left_10x10;
            this.tsBtnPrevYear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnPrevYear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrevYear.Name = "tsBtnPrevYear";
            this.tsBtnPrevYear.Size = new System.Drawing.Size(16, 22);
            this.tsBtnPrevYear.Text = "tsBtnPrevYear";
            this.tsBtnPrevYear.Click += new System.EventHandler(this.tsBtnPrevYear_Click);
            // 
            // tsBtnYear
            // 
            this.tsBtnYear.Checked = true;
            this.tsBtnYear.ContextMenuStrip = null;
            this.tsBtnYear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnYear.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnYear.Image")));
            this.tsBtnYear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnYear.Name = "tsBtnYear";
            this.tsBtnYear.Size = new System.Drawing.Size(47, 22);
            this.tsBtnYear.Text = "2012";
            this.tsBtnYear.ButtonClick += new System.EventHandler(this.tsBtnYear_ButtonClick);
            // 
            // tsBtnNextYear
            // 
            this.tsBtnNextYear.AutoSize = false;
            this.tsBtnNextYear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnNextYear.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_right_10x10;
            this.tsBtnNextYear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnNextYear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnNextYear.Name = "tsBtnNextYear";
            this.tsBtnNextYear.Size = new System.Drawing.Size(16, 22);
            this.tsBtnNextYear.Text = "tsBtnNextYear";
            this.tsBtnNextYear.Click += new System.EventHandler(this.tsBtnNextYear_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.AutoSize = false;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(10, 25);
            // 
            // tsBtnPrevMonth
            // 
            this.tsBtnPrevMonth.AutoSize = false;
            this.tsBtnPrevMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrevMonth.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_left_10x10;
            this.tsBtnPrevMonth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnPrevMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrevMonth.Name = "tsBtnPrevMonth";
            this.tsBtnPrevMonth.Size = new System.Drawing.Size(16, 22);
            this.tsBtnPrevMonth.Text = "tsBtnPrevMonth";
            this.tsBtnPrevMonth.Click += new System.EventHandler(this.tsBtnPrevMonth_Click);
            // 
            // tsBtnWeek
            // 
            this.tsBtnWeek.AutoSize = false;
            this.tsBtnWeek.Checked = false;
            this.tsBtnWeek.ContextMenuStrip = null;
            this.tsBtnWeek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnWeek.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnWeek0});
            this.tsBtnWeek.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnWeek.Image")));
            this.tsBtnWeek.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnWeek.Name = "tsBtnWeek";
            this.tsBtnWeek.Size = new System.Drawing.Size(200, 22);
            this.tsBtnWeek.Text = "(celý rok)";
            this.tsBtnWeek.Visible = false;
            this.tsBtnWeek.ButtonClick += new System.EventHandler(this.tsBtnWeek_ButtonClick);
            // 
            // tsBtnWeek0
            // 
            this.tsBtnWeek0.Name = "tsBtnWeek0";
            this.tsBtnWeek0.Size = new System.Drawing.Size(123, 22);
            this.tsBtnWeek0.Text = "(celý rok)";
            this.tsBtnWeek0.Click += new System.EventHandler(this.tsBtnWeek0_Click);
            // 
            // tsBtnMonth
            // 
            this.tsBtnMonth.AutoSize = false;
            this.tsBtnMonth.Checked = false;
            this.tsBtnMonth.ContextMenuStrip = null;
            this.tsBtnMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnMonth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMonth0});
            this.tsBtnMonth.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnMonth.Image")));
            this.tsBtnMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMonth.Name = "tsBtnMonth";
            this.tsBtnMonth.Size = new System.Drawing.Size(75, 22);
            this.tsBtnMonth.Text = "(celý rok)";
            this.tsBtnMonth.ButtonClick += new System.EventHandler(this.tsBtnMonth_ButtonClick);
            // 
            // tsMonth0
            // 
            this.tsMonth0.Name = "tsMonth0";
            this.tsMonth0.Size = new System.Drawing.Size(123, 22);
            this.tsMonth0.Text = "(celý rok)";
            this.tsMonth0.Click += new System.EventHandler(this.tsMonth0_Click);
            // 
            // tsBtnNextMonth
            // 
            this.tsBtnNextMonth.AutoSize = false;
            this.tsBtnNextMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnNextMonth.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_right_10x10;
            this.tsBtnNextMonth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnNextMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnNextMonth.Name = "tsBtnNextMonth";
            this.tsBtnNextMonth.Size = new System.Drawing.Size(16, 22);
            this.tsBtnNextMonth.Text = "tsBtnNextMonth";
            this.tsBtnNextMonth.Click += new System.EventHandler(this.tsBtnNextMonth_Click);
            // 
            // tsBtnLastMonth
            // 
            this.tsBtnLastMonth.AutoSize = false;
            this.tsBtnLastMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnLastMonth.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_rightstop_10x10;
            this.tsBtnLastMonth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnLastMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnLastMonth.Name = "tsBtnLastMonth";
            this.tsBtnLastMonth.Size = new System.Drawing.Size(16, 22);
            this.tsBtnLastMonth.Text = "tsBtnLastMonth";
            this.tsBtnLastMonth.Click += new System.EventHandler(this.tsBtnLastMonth_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lblSelectedPeriod
            // 
            this.lblSelectedPeriod.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblSelectedPeriod.AutoSize = false;
            this.lblSelectedPeriod.Name = "lblSelectedPeriod";
            this.lblSelectedPeriod.Size = new System.Drawing.Size(200, 22);
            this.lblSelectedPeriod.Text = "—";
            // 
            // tsSelectPeriod
            // 
            this.tsSelectPeriod.AutoSize = false;
            this.tsSelectPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsSelectPeriod.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSelectPeriod.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsPeriodToolbarLabel,
            this.toolStripSeparator4,
            this.tsFilterActive,
            this.toolStripSeparator2,
            this.tsBtnPeriod,
            this.toolStripSeparator3,
            this.tsBtnPrevYear,
            this.tsBtnYear,
            this.tsBtnNextYear,
            this.toolStripSeparator5,
            this.tsBtnPrevMonth,
            this.tsBtnWeek,
            this.tsBtnMonth,
            this.tsBtnNextMonth,
            this.tsBtnLastMonth,
            this.toolStripSeparator1,
            this.lblSelectedPeriod});
            this.tsSelectPeriod.Location = new System.Drawing.Point(0, 0);
            this.tsSelectPeriod.Name = "tsSelectPeriod";
            this.tsSelectPeriod.Size = new System.Drawing.Size(1096, 25);
            this.tsSelectPeriod.TabIndex = 3;
            this.tsSelectPeriod.Text = "toolStrip1";
            // 
            // tsPeriodToolbarLabel
            // 
            this.tsPeriodToolbarLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsPeriodToolbarLabel.Name = "tsPeriodToolbarLabel";
            this.tsPeriodToolbarLabel.Size = new System.Drawing.Size(47, 22);
            this.tsPeriodToolbarLabel.Text = "Období";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AutoSize = false;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(12, 25);
            // 
            // tsFilterActive
            // 
            this.tsFilterActive.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.filterCalendarOff_16x16;
            this.tsFilterActive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFilterActive.Name = "tsFilterActive";
            this.tsFilterActive.Size = new System.Drawing.Size(77, 22);
            this.tsFilterActive.Text = "Aktivovat";
            this.tsFilterActive.CheckedChanged += new System.EventHandler(this.tsFilterActive_CheckedChanged);
            this.tsFilterActive.Click += new System.EventHandler(this.tsFilterActive_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnPeriod
            // 
            this.tsBtnPeriod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsItemPeriodYearMonths,
            this.tsItemPeriodWeeks,
            this.tsItemPeriodDays,
            this.tsItemPeriodCustom,
            this.toolStripSeparator6,
            this.tsItemPeriodToday,
            this.tsItemPeriodYesterday,
            this.tsItemPeriodThisWeek,
            this.tsItemPeriodLastWeek,
            this.tsItemPeriodThisMonth,
            this.tsItemPeriodLastMonth,
            this.tsItemPeriodLast90Days,
            this.tsItemPeriodLast30Days,
            this.tsItemPeriodLast10Days,
            this.tsItemPeriodLast3Days,
            this.tsItemPeriodLast7Days});
            this.tsBtnPeriod.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.changeCalendar_24x24;
            this.tsBtnPeriod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPeriod.Name = "tsBtnPeriod";
            this.tsBtnPeriod.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsBtnPeriod.Size = new System.Drawing.Size(73, 22);
            this.tsBtnPeriod.Text = "Měsíce";
            // 
            // tsItemPeriodYearMonths
            // 
            this.tsItemPeriodYearMonths.Checked = true;
            this.tsItemPeriodYearMonths.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsItemPeriodYearMonths.Name = "tsItemPeriodYearMonths";
            this.tsItemPeriodYearMonths.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodYearMonths.Text = "Měsíce";
            this.tsItemPeriodYearMonths.Click += new System.EventHandler(this.tsItemPeriodYearMonths_Click);
            // 
            // tsItemPeriodWeeks
            // 
            this.tsItemPeriodWeeks.Name = "tsItemPeriodWeeks";
            this.tsItemPeriodWeeks.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodWeeks.Text = "Týdny";
            this.tsItemPeriodWeeks.Click += new System.EventHandler(this.tsItemPeriodWeeks_Click);
            // 
            // tsItemPeriodDays
            // 
            this.tsItemPeriodDays.Name = "tsItemPeriodDays";
            this.tsItemPeriodDays.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodDays.Text = "Dny";
            this.tsItemPeriodDays.Click += new System.EventHandler(this.tsItemPeriodDays_Click);
            // 
            // tsItemPeriodCustom
            // 
            this.tsItemPeriodCustom.Name = "tsItemPeriodCustom";
            this.tsItemPeriodCustom.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodCustom.Text = "Od — Do";
            this.tsItemPeriodCustom.Click += new System.EventHandler(this.tsItemPeriodCustom_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(168, 6);
            // 
            // tsItemPeriodToday
            // 
            this.tsItemPeriodToday.Name = "tsItemPeriodToday";
            this.tsItemPeriodToday.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodToday.Text = "Dnes";
            this.tsItemPeriodToday.Click += new System.EventHandler(this.tsItemPeriodToday_Click);
            // 
            // tsItemPeriodYesterday
            // 
            this.tsItemPeriodYesterday.Name = "tsItemPeriodYesterday";
            this.tsItemPeriodYesterday.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodYesterday.Text = "Včera";
            this.tsItemPeriodYesterday.Click += new System.EventHandler(this.tsItemPeriodYesterday_Click);
            // 
            // tsItemPeriodThisWeek
            // 
            this.tsItemPeriodThisWeek.Name = "tsItemPeriodThisWeek";
            this.tsItemPeriodThisWeek.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodThisWeek.Text = "Tento týden";
            this.tsItemPeriodThisWeek.Click += new System.EventHandler(this.tsItemPeriodThisWeek_Click);
            // 
            // tsItemPeriodLastWeek
            // 
            this.tsItemPeriodLastWeek.Name = "tsItemPeriodLastWeek";
            this.tsItemPeriodLastWeek.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLastWeek.Text = "Minulý týden";
            this.tsItemPeriodLastWeek.Click += new System.EventHandler(this.tsItemPeriodLastWeek_Click);
            // 
            // tsItemPeriodThisMonth
            // 
            this.tsItemPeriodThisMonth.Name = "tsItemPeriodThisMonth";
            this.tsItemPeriodThisMonth.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodThisMonth.Text = "Tento měsíc";
            this.tsItemPeriodThisMonth.Click += new System.EventHandler(this.tsItemPeriodThisMonth_Click);
            // 
            // tsItemPeriodLastMonth
            // 
            this.tsItemPeriodLastMonth.Name = "tsItemPeriodLastMonth";
            this.tsItemPeriodLastMonth.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLastMonth.Text = "Minulý měsíc";
            this.tsItemPeriodLastMonth.Click += new System.EventHandler(this.tsItemPeriodLastMonth_Click);
            // 
            // tsItemPeriodLast90Days
            // 
            this.tsItemPeriodLast90Days.Name = "tsItemPeriodLast90Days";
            this.tsItemPeriodLast90Days.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLast90Days.Text = "Posledních 90 dnů";
            this.tsItemPeriodLast90Days.Click += new System.EventHandler(this.tsItemPeriodLast90Days_Click);
            // 
            // tsItemPeriodLast30Days
            // 
            this.tsItemPeriodLast30Days.Name = "tsItemPeriodLast30Days";
            this.tsItemPeriodLast30Days.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLast30Days.Text = "Posledních 30 dnů";
            this.tsItemPeriodLast30Days.Click += new System.EventHandler(this.tsItemPeriodLast30Days_Click);
            // 
            // tsItemPeriodLast10Days
            // 
            this.tsItemPeriodLast10Days.Name = "tsItemPeriodLast10Days";
            this.tsItemPeriodLast10Days.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLast10Days.Text = "Posledních 10 dnů";
            this.tsItemPeriodLast10Days.Click += new System.EventHandler(this.tsItemPeriodLast10Days_Click);
            // 
            // tsItemPeriodLast3Days
            // 
            this.tsItemPeriodLast3Days.Name = "tsItemPeriodLast3Days";
            this.tsItemPeriodLast3Days.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLast3Days.Text = "Poslední 3 dny";
            this.tsItemPeriodLast3Days.Click += new System.EventHandler(this.tsItemPeriodLast3Days_Click);
            // 
            // tsItemPeriodLast7Days
            // 
            this.tsItemPeriodLast7Days.Name = "tsItemPeriodLast7Days";
            this.tsItemPeriodLast7Days.Size = new System.Drawing.Size(171, 22);
            this.tsItemPeriodLast7Days.Text = "Posledních 7 dnů";
            this.tsItemPeriodLast7Days.Click += new System.EventHandler(this.tsItemPeriodLast7Days_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // DateToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsSelectPeriod);
            this.Name = "DateToolbar";
            this.Size = new System.Drawing.Size(1096, 25);
            this.tsSelectPeriod.ResumeLayout(false);
            this.tsSelectPeriod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton tsBtnPrevYear;
        private PKToolStripSplitButton tsBtnYear;
        private System.Windows.Forms.ToolStripButton tsBtnNextYear;
        private System.Windows.Forms.ToolStripButton tsBtnPrevMonth;
        private PKToolStripSplitButton tsBtnMonth;
        private System.Windows.Forms.ToolStripMenuItem tsMonth0;
        private System.Windows.Forms.ToolStripButton tsBtnNextMonth;
        private System.Windows.Forms.ToolStripButton tsBtnLastMonth;
        private System.Windows.Forms.ToolStrip tsSelectPeriod;
        private System.Windows.Forms.ToolStripDropDownButton tsBtnPeriod;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodYearMonths;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodWeeks;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodDays;
        private System.Windows.Forms.ToolStripButton tsFilterActive;
        private PKToolStripSplitButton tsBtnWeek;
        private System.Windows.Forms.ToolStripMenuItem tsBtnWeek0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel lblSelectedPeriod;
        private System.Windows.Forms.ToolStripLabel tsPeriodToolbarLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodCustom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodToday;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodYesterday;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodThisWeek;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLastWeek;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodThisMonth;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLastMonth;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLast30Days;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLast10Days;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLast3Days;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLast7Days;
        private System.Windows.Forms.ToolStripMenuItem tsItemPeriodLast90Days;
    }
}
