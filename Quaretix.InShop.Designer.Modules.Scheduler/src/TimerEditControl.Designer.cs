namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  partial class TimerEditControl
  {
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label lblBaseTime;
    private Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker dtBaseTime;
    private System.Windows.Forms.CheckBox checkRepeat;
    private System.Windows.Forms.ComboBox comboRepeatType;
    private System.Windows.Forms.Panel panelDay;
    private System.Windows.Forms.RadioButton rbDaily2;
    private System.Windows.Forms.RadioButton rbDaily1;
    private System.Windows.Forms.NumericUpDown numUpDownDay;
    private System.Windows.Forms.Label lblDayPeriod;
    private System.Windows.Forms.Panel panelInDays;
    private System.Windows.Forms.CheckBox checkWD7;
    private System.Windows.Forms.CheckBox checkWD6;
    private System.Windows.Forms.CheckBox checkWD5;
    private System.Windows.Forms.CheckBox checkWD4;
    private System.Windows.Forms.CheckBox checkWD3;
    private System.Windows.Forms.CheckBox checkWD2;
    private System.Windows.Forms.CheckBox checkWD1;
    private System.Windows.Forms.NumericUpDown numUpDownWeek;
    private System.Windows.Forms.Label lblWeekPeriod;
    private System.Windows.Forms.Panel panelMonth;
    private System.Windows.Forms.RadioButton rbMonthly2;
    private System.Windows.Forms.RadioButton rbMonthly1;
    private System.Windows.Forms.NumericUpDown numUpDownMonth;
    private System.Windows.Forms.Label lblMonthPeriod;
    private System.Windows.Forms.Label lblDayInMonth;
    private System.Windows.Forms.Label lblDayInMonthValue;
    private System.Windows.Forms.Panel panelMinutesHours;
    private System.Windows.Forms.Label label1;
    private Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker dtExceptTo;
    private Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker dtExceptFrom;
    private System.Windows.Forms.CheckBox checkExceptPeriod;
    private System.Windows.Forms.ComboBox comboPeriodUnit1;
    private System.Windows.Forms.NumericUpDown numMinutesHoursCount;
    private System.Windows.Forms.Label lblMinHourPeriodCount;
    private System.Windows.Forms.CheckBox checkTimerEnabled;
    private System.Windows.Forms.Panel panelWeek;
    private System.Windows.Forms.RadioButton rbWeekly2;
    private System.Windows.Forms.RadioButton rbWeekly1;
    private System.Windows.Forms.Timer timerUpdBaseTime;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblBaseTime = new System.Windows.Forms.Label();
      this.checkRepeat = new System.Windows.Forms.CheckBox();
      this.comboRepeatType = new System.Windows.Forms.ComboBox();
      this.panelDay = new System.Windows.Forms.Panel();
      this.rbDaily2 = new System.Windows.Forms.RadioButton();
      this.rbDaily1 = new System.Windows.Forms.RadioButton();
      this.numUpDownDay = new System.Windows.Forms.NumericUpDown();
      this.lblDayPeriod = new System.Windows.Forms.Label();
      this.panelInDays = new System.Windows.Forms.Panel();
      this.checkWD7 = new System.Windows.Forms.CheckBox();
      this.checkWD6 = new System.Windows.Forms.CheckBox();
      this.checkWD5 = new System.Windows.Forms.CheckBox();
      this.checkWD4 = new System.Windows.Forms.CheckBox();
      this.checkWD3 = new System.Windows.Forms.CheckBox();
      this.checkWD2 = new System.Windows.Forms.CheckBox();
      this.checkWD1 = new System.Windows.Forms.CheckBox();
      this.numUpDownWeek = new System.Windows.Forms.NumericUpDown();
      this.lblWeekPeriod = new System.Windows.Forms.Label();
      this.panelMonth = new System.Windows.Forms.Panel();
      this.lblDayInMonthValue = new System.Windows.Forms.Label();
      this.lblDayInMonth = new System.Windows.Forms.Label();
      this.rbMonthly2 = new System.Windows.Forms.RadioButton();
      this.rbMonthly1 = new System.Windows.Forms.RadioButton();
      this.numUpDownMonth = new System.Windows.Forms.NumericUpDown();
      this.lblMonthPeriod = new System.Windows.Forms.Label();
      this.panelMinutesHours = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.checkExceptPeriod = new System.Windows.Forms.CheckBox();
      this.comboPeriodUnit1 = new System.Windows.Forms.ComboBox();
      this.numMinutesHoursCount = new System.Windows.Forms.NumericUpDown();
      this.lblMinHourPeriodCount = new System.Windows.Forms.Label();
      this.checkTimerEnabled = new System.Windows.Forms.CheckBox();
      this.panelWeek = new System.Windows.Forms.Panel();
      this.rbWeekly2 = new System.Windows.Forms.RadioButton();
      this.rbWeekly1 = new System.Windows.Forms.RadioButton();
      this.timerUpdBaseTime = new System.Windows.Forms.Timer(this.components);
      this.dtBaseTime = new Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker();
      this.dtExceptTo = new Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker();
      this.dtExceptFrom = new Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker();
      this.panelDay.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownDay)).BeginInit();
      this.panelInDays.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownWeek)).BeginInit();
      this.panelMonth.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownMonth)).BeginInit();
      this.panelMinutesHours.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numMinutesHoursCount)).BeginInit();
      this.panelWeek.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblBaseTime
      // 
      this.lblBaseTime.AutoSize = true;
      this.lblBaseTime.Location = new System.Drawing.Point(22, 40);
      this.lblBaseTime.Name = "lblBaseTime";
      this.lblBaseTime.Size = new System.Drawing.Size(69, 13);
      this.lblBaseTime.TabIndex = 0;
      this.lblBaseTime.Text = "Čas spuštění";
      // 
      // checkRepeat
      // 
      this.checkRepeat.AutoSize = true;
      this.checkRepeat.Location = new System.Drawing.Point(25, 67);
      this.checkRepeat.Name = "checkRepeat";
      this.checkRepeat.Size = new System.Drawing.Size(73, 17);
      this.checkRepeat.TabIndex = 3;
      this.checkRepeat.Text = "Opakovat";
      this.checkRepeat.UseVisualStyleBackColor = true;
      this.checkRepeat.CheckedChanged += new System.EventHandler(this.checkRepeat_CheckedChanged);
      // 
      // comboRepeatType
      // 
      this.comboRepeatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboRepeatType.FormattingEnabled = true;
      this.comboRepeatType.Items.AddRange(new object[] {
            "Daily",
            "Weekly",
            "Monthly",
            "AfterMinutesHours",
            "InDaysOfWeek"});
      this.comboRepeatType.Location = new System.Drawing.Point(110, 65);
      this.comboRepeatType.Name = "comboRepeatType";
      this.comboRepeatType.Size = new System.Drawing.Size(181, 21);
      this.comboRepeatType.TabIndex = 5;
      this.comboRepeatType.SelectedIndexChanged += new System.EventHandler(this.comboRepeatType_SelectedIndexChanged);
      // 
      // panelDay
      // 
      this.panelDay.Controls.Add(this.rbDaily2);
      this.panelDay.Controls.Add(this.rbDaily1);
      this.panelDay.Controls.Add(this.numUpDownDay);
      this.panelDay.Controls.Add(this.lblDayPeriod);
      this.panelDay.Location = new System.Drawing.Point(26, 102);
      this.panelDay.Name = "panelDay";
      this.panelDay.Size = new System.Drawing.Size(302, 38);
      this.panelDay.TabIndex = 6;
      // 
      // rbDaily2
      // 
      this.rbDaily2.AutoSize = true;
      this.rbDaily2.Location = new System.Drawing.Point(93, 9);
      this.rbDaily2.Name = "rbDaily2";
      this.rbDaily2.Size = new System.Drawing.Size(54, 17);
      this.rbDaily2.TabIndex = 8;
      this.rbDaily2.TabStop = true;
      this.rbDaily2.Text = "Každý";
      this.rbDaily2.UseVisualStyleBackColor = true;
      this.rbDaily2.CheckedChanged += new System.EventHandler(this.rbDaily2_CheckedChanged);
      // 
      // rbDaily1
      // 
      this.rbDaily1.AutoSize = true;
      this.rbDaily1.Location = new System.Drawing.Point(8, 9);
      this.rbDaily1.Name = "rbDaily1";
      this.rbDaily1.Size = new System.Drawing.Size(57, 17);
      this.rbDaily1.TabIndex = 7;
      this.rbDaily1.TabStop = true;
      this.rbDaily1.Text = "Denně";
      this.rbDaily1.UseVisualStyleBackColor = true;
      this.rbDaily1.CheckedChanged += new System.EventHandler(this.rbDaily1_CheckedChanged);
      // 
      // numUpDownDay
      // 
      this.numUpDownDay.Location = new System.Drawing.Point(149, 8);
      this.numUpDownDay.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownDay.Name = "numUpDownDay";
      this.numUpDownDay.Size = new System.Drawing.Size(39, 20);
      this.numUpDownDay.TabIndex = 3;
      this.numUpDownDay.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownDay.ValueChanged += new System.EventHandler(this.numUpDownDay_ValueChanged);
      // 
      // lblDayPeriod
      // 
      this.lblDayPeriod.AutoSize = true;
      this.lblDayPeriod.Location = new System.Drawing.Point(190, 11);
      this.lblDayPeriod.Name = "lblDayPeriod";
      this.lblDayPeriod.Size = new System.Drawing.Size(34, 13);
      this.lblDayPeriod.TabIndex = 4;
      this.lblDayPeriod.Text = ".  den";
      // 
      // panelInDays
      // 
      this.panelInDays.Controls.Add(this.checkWD7);
      this.panelInDays.Controls.Add(this.checkWD6);
      this.panelInDays.Controls.Add(this.checkWD5);
      this.panelInDays.Controls.Add(this.checkWD4);
      this.panelInDays.Controls.Add(this.checkWD3);
      this.panelInDays.Controls.Add(this.checkWD2);
      this.panelInDays.Controls.Add(this.checkWD1);
      this.panelInDays.Location = new System.Drawing.Point(26, 101);
      this.panelInDays.Name = "panelInDays";
      this.panelInDays.Size = new System.Drawing.Size(324, 41);
      this.panelInDays.TabIndex = 7;
      // 
      // checkWD7
      // 
      this.checkWD7.AutoSize = true;
      this.checkWD7.Location = new System.Drawing.Point(229, 14);
      this.checkWD7.Name = "checkWD7";
      this.checkWD7.Size = new System.Drawing.Size(39, 17);
      this.checkWD7.TabIndex = 14;
      this.checkWD7.Text = "So";
      this.checkWD7.UseVisualStyleBackColor = true;
      this.checkWD7.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD6
      // 
      this.checkWD6.AutoSize = true;
      this.checkWD6.Location = new System.Drawing.Point(184, 14);
      this.checkWD6.Name = "checkWD6";
      this.checkWD6.Size = new System.Drawing.Size(39, 17);
      this.checkWD6.TabIndex = 13;
      this.checkWD6.Text = "Pá";
      this.checkWD6.UseVisualStyleBackColor = true;
      this.checkWD6.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD5
      // 
      this.checkWD5.AutoSize = true;
      this.checkWD5.Location = new System.Drawing.Point(139, 14);
      this.checkWD5.Name = "checkWD5";
      this.checkWD5.Size = new System.Drawing.Size(36, 17);
      this.checkWD5.TabIndex = 12;
      this.checkWD5.Text = "Čt";
      this.checkWD5.UseVisualStyleBackColor = true;
      this.checkWD5.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD4
      // 
      this.checkWD4.AutoSize = true;
      this.checkWD4.Location = new System.Drawing.Point(97, 14);
      this.checkWD4.Name = "checkWD4";
      this.checkWD4.Size = new System.Drawing.Size(36, 17);
      this.checkWD4.TabIndex = 11;
      this.checkWD4.Text = "St";
      this.checkWD4.UseVisualStyleBackColor = true;
      this.checkWD4.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD3
      // 
      this.checkWD3.AutoSize = true;
      this.checkWD3.Location = new System.Drawing.Point(55, 14);
      this.checkWD3.Name = "checkWD3";
      this.checkWD3.Size = new System.Drawing.Size(37, 17);
      this.checkWD3.TabIndex = 10;
      this.checkWD3.Text = "Út";
      this.checkWD3.UseVisualStyleBackColor = true;
      this.checkWD3.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD2
      // 
      this.checkWD2.AutoSize = true;
      this.checkWD2.Location = new System.Drawing.Point(12, 14);
      this.checkWD2.Name = "checkWD2";
      this.checkWD2.Size = new System.Drawing.Size(39, 17);
      this.checkWD2.TabIndex = 9;
      this.checkWD2.Text = "Po";
      this.checkWD2.UseVisualStyleBackColor = true;
      this.checkWD2.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // checkWD1
      // 
      this.checkWD1.AutoSize = true;
      this.checkWD1.Location = new System.Drawing.Point(270, 14);
      this.checkWD1.Name = "checkWD1";
      this.checkWD1.Size = new System.Drawing.Size(40, 17);
      this.checkWD1.TabIndex = 8;
      this.checkWD1.Text = "Ne";
      this.checkWD1.UseVisualStyleBackColor = true;
      this.checkWD1.CheckedChanged += new System.EventHandler(this.checkWD7_CheckedChanged);
      // 
      // numUpDownWeek
      // 
      this.numUpDownWeek.Location = new System.Drawing.Point(171, 11);
      this.numUpDownWeek.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownWeek.Name = "numUpDownWeek";
      this.numUpDownWeek.Size = new System.Drawing.Size(36, 20);
      this.numUpDownWeek.TabIndex = 6;
      this.numUpDownWeek.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownWeek.ValueChanged += new System.EventHandler(this.numUpDownWeek_ValueChanged);
      // 
      // lblWeekPeriod
      // 
      this.lblWeekPeriod.AutoSize = true;
      this.lblWeekPeriod.Location = new System.Drawing.Point(213, 14);
      this.lblWeekPeriod.Name = "lblWeekPeriod";
      this.lblWeekPeriod.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.lblWeekPeriod.Size = new System.Drawing.Size(42, 13);
      this.lblWeekPeriod.TabIndex = 7;
      this.lblWeekPeriod.Text = ".  týden";
      // 
      // panelMonth
      // 
      this.panelMonth.Controls.Add(this.lblDayInMonthValue);
      this.panelMonth.Controls.Add(this.lblDayInMonth);
      this.panelMonth.Controls.Add(this.rbMonthly2);
      this.panelMonth.Controls.Add(this.rbMonthly1);
      this.panelMonth.Controls.Add(this.numUpDownMonth);
      this.panelMonth.Controls.Add(this.lblMonthPeriod);
      this.panelMonth.Location = new System.Drawing.Point(25, 98);
      this.panelMonth.Name = "panelMonth";
      this.panelMonth.Size = new System.Drawing.Size(302, 65);
      this.panelMonth.TabIndex = 8;
      // 
      // lblDayInMonthValue
      // 
      this.lblDayInMonthValue.AutoSize = true;
      this.lblDayInMonthValue.Location = new System.Drawing.Point(23, 38);
      this.lblDayInMonthValue.Name = "lblDayInMonthValue";
      this.lblDayInMonthValue.Size = new System.Drawing.Size(16, 13);
      this.lblDayInMonthValue.TabIndex = 11;
      this.lblDayInMonthValue.Text = "1.";
      // 
      // lblDayInMonth
      // 
      this.lblDayInMonth.AutoSize = true;
      this.lblDayInMonth.Location = new System.Drawing.Point(41, 38);
      this.lblDayInMonth.Name = "lblDayInMonth";
      this.lblDayInMonth.Size = new System.Drawing.Size(71, 13);
      this.lblDayInMonth.TabIndex = 10;
      this.lblDayInMonth.Text = " den v měsíci";
      // 
      // rbMonthly2
      // 
      this.rbMonthly2.AutoSize = true;
      this.rbMonthly2.Location = new System.Drawing.Point(93, 9);
      this.rbMonthly2.Name = "rbMonthly2";
      this.rbMonthly2.Size = new System.Drawing.Size(54, 17);
      this.rbMonthly2.TabIndex = 8;
      this.rbMonthly2.Text = "Každý";
      this.rbMonthly2.UseVisualStyleBackColor = true;
      this.rbMonthly2.CheckedChanged += new System.EventHandler(this.rbMonthly2_CheckedChanged);
      // 
      // rbMonthly1
      // 
      this.rbMonthly1.AutoSize = true;
      this.rbMonthly1.Checked = true;
      this.rbMonthly1.Location = new System.Drawing.Point(8, 9);
      this.rbMonthly1.Name = "rbMonthly1";
      this.rbMonthly1.Size = new System.Drawing.Size(67, 17);
      this.rbMonthly1.TabIndex = 7;
      this.rbMonthly1.TabStop = true;
      this.rbMonthly1.Text = "Měsíčně";
      this.rbMonthly1.UseVisualStyleBackColor = true;
      this.rbMonthly1.CheckedChanged += new System.EventHandler(this.rbMonthly1_CheckedChanged);
      // 
      // numUpDownMonth
      // 
      this.numUpDownMonth.Location = new System.Drawing.Point(149, 8);
      this.numUpDownMonth.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownMonth.Name = "numUpDownMonth";
      this.numUpDownMonth.Size = new System.Drawing.Size(39, 20);
      this.numUpDownMonth.TabIndex = 3;
      this.numUpDownMonth.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numUpDownMonth.ValueChanged += new System.EventHandler(this.numUpDownMonth_ValueChanged);
      // 
      // lblMonthPeriod
      // 
      this.lblMonthPeriod.AutoSize = true;
      this.lblMonthPeriod.Location = new System.Drawing.Point(190, 11);
      this.lblMonthPeriod.Name = "lblMonthPeriod";
      this.lblMonthPeriod.Size = new System.Drawing.Size(45, 13);
      this.lblMonthPeriod.TabIndex = 4;
      this.lblMonthPeriod.Text = ".  měsíc";
      // 
      // panelMinutesHours
      // 
      this.panelMinutesHours.Controls.Add(this.label1);
      this.panelMinutesHours.Controls.Add(this.dtExceptTo);
      this.panelMinutesHours.Controls.Add(this.dtExceptFrom);
      this.panelMinutesHours.Controls.Add(this.checkExceptPeriod);
      this.panelMinutesHours.Controls.Add(this.comboPeriodUnit1);
      this.panelMinutesHours.Controls.Add(this.numMinutesHoursCount);
      this.panelMinutesHours.Controls.Add(this.lblMinHourPeriodCount);
      this.panelMinutesHours.Location = new System.Drawing.Point(25, 98);
      this.panelMinutesHours.Name = "panelMinutesHours";
      this.panelMinutesHours.Size = new System.Drawing.Size(302, 58);
      this.panelMinutesHours.TabIndex = 9;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(178, 35);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(13, 13);
      this.label1.TabIndex = 6;
      this.label1.Text = "—";
      // 
      // checkExceptPeriod
      // 
      this.checkExceptPeriod.AutoSize = true;
      this.checkExceptPeriod.Location = new System.Drawing.Point(8, 34);
      this.checkExceptPeriod.Name = "checkExceptPeriod";
      this.checkExceptPeriod.Size = new System.Drawing.Size(55, 17);
      this.checkExceptPeriod.TabIndex = 3;
      this.checkExceptPeriod.Text = "kromě";
      this.checkExceptPeriod.UseVisualStyleBackColor = true;
      this.checkExceptPeriod.CheckedChanged += new System.EventHandler(this.checkExceptPeriod_CheckedChanged_1);
      // 
      // comboPeriodUnit1
      // 
      this.comboPeriodUnit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboPeriodUnit1.FormattingEnabled = true;
      this.comboPeriodUnit1.Items.AddRange(new object[] {
            "minutes",
            "hours"});
      this.comboPeriodUnit1.Location = new System.Drawing.Point(134, 6);
      this.comboPeriodUnit1.Name = "comboPeriodUnit1";
      this.comboPeriodUnit1.Size = new System.Drawing.Size(101, 21);
      this.comboPeriodUnit1.TabIndex = 2;
      this.comboPeriodUnit1.SelectedIndexChanged += new System.EventHandler(this.comboPeriodUnit1_SelectedIndexChanged_1);
      // 
      // numMinutesHoursCount
      // 
      this.numMinutesHoursCount.Location = new System.Drawing.Point(58, 4);
      this.numMinutesHoursCount.Name = "numMinutesHoursCount";
      this.numMinutesHoursCount.Size = new System.Drawing.Size(60, 20);
      this.numMinutesHoursCount.TabIndex = 1;
      this.numMinutesHoursCount.ValueChanged += new System.EventHandler(this.numMinutesHoursCount_ValueChanged);
      // 
      // lblMinHourPeriodCount
      // 
      this.lblMinHourPeriodCount.AutoSize = true;
      this.lblMinHourPeriodCount.Location = new System.Drawing.Point(4, 7);
      this.lblMinHourPeriodCount.Name = "lblMinHourPeriodCount";
      this.lblMinHourPeriodCount.Size = new System.Drawing.Size(47, 13);
      this.lblMinHourPeriodCount.TabIndex = 0;
      this.lblMinHourPeriodCount.Text = "každých";
      // 
      // checkTimerEnabled
      // 
      this.checkTimerEnabled.AutoSize = true;
      this.checkTimerEnabled.Location = new System.Drawing.Point(11, 13);
      this.checkTimerEnabled.Name = "checkTimerEnabled";
      this.checkTimerEnabled.Size = new System.Drawing.Size(71, 17);
      this.checkTimerEnabled.TabIndex = 10;
      this.checkTimerEnabled.Text = "Povoleno";
      this.checkTimerEnabled.UseVisualStyleBackColor = true;
      this.checkTimerEnabled.CheckedChanged += new System.EventHandler(this.checkEnabled_CheckedChanged);
      // 
      // panelWeek
      // 
      this.panelWeek.Controls.Add(this.rbWeekly2);
      this.panelWeek.Controls.Add(this.rbWeekly1);
      this.panelWeek.Controls.Add(this.numUpDownWeek);
      this.panelWeek.Controls.Add(this.lblWeekPeriod);
      this.panelWeek.Location = new System.Drawing.Point(25, 100);
      this.panelWeek.Name = "panelWeek";
      this.panelWeek.Size = new System.Drawing.Size(324, 68);
      this.panelWeek.TabIndex = 11;
      // 
      // rbWeekly2
      // 
      this.rbWeekly2.AutoSize = true;
      this.rbWeekly2.Location = new System.Drawing.Point(92, 10);
      this.rbWeekly2.Name = "rbWeekly2";
      this.rbWeekly2.Size = new System.Drawing.Size(73, 17);
      this.rbWeekly2.TabIndex = 16;
      this.rbWeekly2.TabStop = true;
      this.rbWeekly2.Text = "Jen každý";
      this.rbWeekly2.UseVisualStyleBackColor = true;
      // 
      // rbWeekly1
      // 
      this.rbWeekly1.AutoSize = true;
      this.rbWeekly1.Location = new System.Drawing.Point(7, 10);
      this.rbWeekly1.Name = "rbWeekly1";
      this.rbWeekly1.Size = new System.Drawing.Size(55, 17);
      this.rbWeekly1.TabIndex = 15;
      this.rbWeekly1.TabStop = true;
      this.rbWeekly1.Text = "Týdně";
      this.rbWeekly1.UseVisualStyleBackColor = true;
      // 
      // timerUpdBaseTime
      // 
      this.timerUpdBaseTime.Tick += new System.EventHandler(this.timerUpdBaseTime_Tick);
      // 
      // dtBaseTime
      // 
      this.dtBaseTime.AllowDrop = true;
      this.dtBaseTime.CustomFormat = "dd. MM. yyyy  v HH:mm";
      this.dtBaseTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtBaseTime.Location = new System.Drawing.Point(110, 36);
      this.dtBaseTime.Name = "dtBaseTime";
      this.dtBaseTime.Size = new System.Drawing.Size(181, 20);
      this.dtBaseTime.TabIndex = 1;
      this.dtBaseTime.Value = new System.DateTime(2012, 2, 12, 11, 21, 13, 916);
      this.dtBaseTime.ValueChanged += new System.EventHandler(this.dtBaseTime_ValueChanged);
      // 
      // dtExceptTo
      // 
      this.dtExceptTo.CustomFormat = "HH:mm";
      this.dtExceptTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this.dtExceptTo.Location = new System.Drawing.Point(200, 31);
      this.dtExceptTo.Name = "dtExceptTo";
      this.dtExceptTo.ShowUpDown = true;
      this.dtExceptTo.Size = new System.Drawing.Size(66, 20);
      this.dtExceptTo.TabIndex = 5;
      this.dtExceptTo.Value = new System.DateTime(2012, 2, 12, 11, 21, 13, 916);
      this.dtExceptTo.ValueChanged += new System.EventHandler(this.dtExceptTo_ValueChanged);
      // 
      // dtExceptFrom
      // 
      this.dtExceptFrom.CustomFormat = "HH:mm";
      this.dtExceptFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this.dtExceptFrom.Location = new System.Drawing.Point(89, 31);
      this.dtExceptFrom.Name = "dtExceptFrom";
      this.dtExceptFrom.ShowUpDown = true;
      this.dtExceptFrom.Size = new System.Drawing.Size(64, 20);
      this.dtExceptFrom.TabIndex = 4;
      this.dtExceptFrom.Value = new System.DateTime(2012, 2, 12, 11, 21, 13, 916);
      this.dtExceptFrom.ValueChanged += new System.EventHandler(this.dtExceptFrom_ValueChanged);
      // 
      // TimerEditControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.checkTimerEnabled);
      this.Controls.Add(this.comboRepeatType);
      this.Controls.Add(this.checkRepeat);
      this.Controls.Add(this.dtBaseTime);
      this.Controls.Add(this.lblBaseTime);
      this.Controls.Add(this.panelDay);
      this.Controls.Add(this.panelInDays);
      this.Controls.Add(this.panelMonth);
      this.Controls.Add(this.panelWeek);
      this.Controls.Add(this.panelMinutesHours);
      this.Name = "TimerEditControl";
      this.Size = new System.Drawing.Size(374, 217);
      this.panelDay.ResumeLayout(false);
      this.panelDay.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownDay)).EndInit();
      this.panelInDays.ResumeLayout(false);
      this.panelInDays.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownWeek)).EndInit();
      this.panelMonth.ResumeLayout(false);
      this.panelMonth.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUpDownMonth)).EndInit();
      this.panelMinutesHours.ResumeLayout(false);
      this.panelMinutesHours.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numMinutesHoursCount)).EndInit();
      this.panelWeek.ResumeLayout(false);
      this.panelWeek.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
