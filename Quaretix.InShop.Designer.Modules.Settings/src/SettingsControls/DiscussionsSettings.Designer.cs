namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	partial class DiscussionsSettings
	{
		/// <summary> 
		/// Vyžaduje se proměnná návrháře.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Uvolní všechny používané prostředky.
		/// </summary>
		/// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kód vygenerovaný pomocí Návrháře komponent

		/// <summary> 
		/// Metoda vyžadovaná pro podporu Návrháře - neupravovat
		/// obsah této metody v editoru kódu.
		/// </summary>
		private void InitializeComponent()
		{
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpDiscussions = new System.Windows.Forms.TabPage();
			this.gbBallot = new System.Windows.Forms.GroupBox();
			this.ceBallotPeriodMinutes = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.cbAllowCheckSource = new System.Windows.Forms.CheckBox();
			this.lblBallotPeriodMinutes = new System.Windows.Forms.Label();
			this.lblBallotLevels = new System.Windows.Forms.Label();
			this.ceVoiceExpires = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.cbBallotLevels = new System.Windows.Forms.ComboBox();
			this.lblVoiceExpires = new System.Windows.Forms.Label();
			this.gbForum = new System.Windows.Forms.GroupBox();
			this.cbAnswerAllowed = new System.Windows.Forms.CheckBox();
			this.cbAnswerOnlyAdmin = new System.Windows.Forms.CheckBox();
			this.cbAllowBallot = new System.Windows.Forms.CheckBox();
			this.cbEnableForum = new System.Windows.Forms.CheckBox();
			this.cbProfiles = new System.Windows.Forms.ComboBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlDiscussions = new System.Windows.Forms.Panel();
			this.tcMain.SuspendLayout();
			this.tpDiscussions.SuspendLayout();
			this.gbBallot.SuspendLayout();
			this.gbForum.SuspendLayout();
			this.pnlDiscussions.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Controls.Add(this.tpDiscussions);
			this.tcMain.Location = new System.Drawing.Point(15, 0);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(375, 371);
			this.tcMain.TabIndex = 0;
			// 
			// tpDiscussions
			// 
			this.tpDiscussions.Controls.Add(this.pnlDiscussions);
			this.tpDiscussions.Location = new System.Drawing.Point(4, 22);
			this.tpDiscussions.Name = "tpDiscussions";
			this.tpDiscussions.Padding = new System.Windows.Forms.Padding(3);
			this.tpDiscussions.Size = new System.Drawing.Size(367, 345);
			this.tpDiscussions.TabIndex = 0;
			this.tpDiscussions.Text = "Diskuze";
			this.tpDiscussions.UseVisualStyleBackColor = true;
			// 
			// gbBallot
			// 
			this.gbBallot.Controls.Add(this.ceBallotPeriodMinutes);
			this.gbBallot.Controls.Add(this.cbAllowCheckSource);
			this.gbBallot.Controls.Add(this.lblBallotPeriodMinutes);
			this.gbBallot.Controls.Add(this.lblBallotLevels);
			this.gbBallot.Controls.Add(this.ceVoiceExpires);
			this.gbBallot.Controls.Add(this.cbBallotLevels);
			this.gbBallot.Controls.Add(this.lblVoiceExpires);
			this.gbBallot.Location = new System.Drawing.Point(15, 189);
			this.gbBallot.Name = "gbBallot";
			this.gbBallot.Size = new System.Drawing.Size(332, 137);
			this.gbBallot.TabIndex = 4;
			this.gbBallot.TabStop = false;
			this.gbBallot.Text = "Nastaveni hlasovani";
			// 
			// ceBallotPeriodMinutes
			// 
			this.ceBallotPeriodMinutes.AutoUpdateInterval = 1500;
			this.ceBallotPeriodMinutes.AutoUpdateValue = false;
			this.ceBallotPeriodMinutes.CurrencyFormat = "{0} minut";
			this.ceBallotPeriodMinutes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceBallotPeriodMinutes.IgnoreDecimalSeparator = true;
			this.ceBallotPeriodMinutes.Location = new System.Drawing.Point(178, 98);
			this.ceBallotPeriodMinutes.MaxLength = 20;
			this.ceBallotPeriodMinutes.MinusValueEnabled = false;
			this.ceBallotPeriodMinutes.Name = "ceBallotPeriodMinutes";
			this.ceBallotPeriodMinutes.NullString = "(nezadáno)";
			this.ceBallotPeriodMinutes.NumberFormat = "#,##0.00";
			this.ceBallotPeriodMinutes.Size = new System.Drawing.Size(65, 21);
			this.ceBallotPeriodMinutes.TabIndex = 10;
			this.ceBallotPeriodMinutes.Text = "1 minut";
			this.ceBallotPeriodMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceBallotPeriodMinutes.TruncateNumberFormat = "#,##0.";
			this.ceBallotPeriodMinutes.Value = 1D;
			this.ceBallotPeriodMinutes.OnValueChanged += new System.EventHandler(this.ceBallotPeriodMinutes_OnValueChanged);
			// 
			// cbAllowCheckSource
			// 
			this.cbAllowCheckSource.AutoSize = true;
			this.cbAllowCheckSource.Location = new System.Drawing.Point(20, 20);
			this.cbAllowCheckSource.Name = "cbAllowCheckSource";
			this.cbAllowCheckSource.Size = new System.Drawing.Size(269, 17);
			this.cbAllowCheckSource.TabIndex = 4;
			this.cbAllowCheckSource.Text = "overit, zdali jiz nebylo hlasováno ze stejného místa";
			this.cbAllowCheckSource.UseVisualStyleBackColor = true;
			this.cbAllowCheckSource.CheckedChanged += new System.EventHandler(this.cbAllowCheckSource_CheckedChanged);
			// 
			// lblBallotPeriodMinutes
			// 
			this.lblBallotPeriodMinutes.AutoSize = true;
			this.lblBallotPeriodMinutes.Location = new System.Drawing.Point(17, 102);
			this.lblBallotPeriodMinutes.Name = "lblBallotPeriodMinutes";
			this.lblBallotPeriodMinutes.Size = new System.Drawing.Size(155, 13);
			this.lblBallotPeriodMinutes.TabIndex = 9;
			this.lblBallotPeriodMinutes.Text = "Umoznit opakovat hlasovani za";
			// 
			// lblBallotLevels
			// 
			this.lblBallotLevels.AutoSize = true;
			this.lblBallotLevels.Location = new System.Drawing.Point(17, 46);
			this.lblBallotLevels.Name = "lblBallotLevels";
			this.lblBallotLevels.Size = new System.Drawing.Size(111, 13);
			this.lblBallotLevels.TabIndex = 5;
			this.lblBallotLevels.Text = "Počet urovni zanoreni";
			// 
			// ceVoiceExpires
			// 
			this.ceVoiceExpires.AutoUpdateInterval = 1500;
			this.ceVoiceExpires.AutoUpdateValue = false;
			this.ceVoiceExpires.CurrencyFormat = "{0} dní";
			this.ceVoiceExpires.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceVoiceExpires.IgnoreDecimalSeparator = true;
			this.ceVoiceExpires.Location = new System.Drawing.Point(148, 71);
			this.ceVoiceExpires.MaxLength = 20;
			this.ceVoiceExpires.MinusValueEnabled = false;
			this.ceVoiceExpires.Name = "ceVoiceExpires";
			this.ceVoiceExpires.NullString = "(nezadáno)";
			this.ceVoiceExpires.NumberFormat = "#,##0.00";
			this.ceVoiceExpires.Size = new System.Drawing.Size(48, 21);
			this.ceVoiceExpires.TabIndex = 8;
			this.ceVoiceExpires.Text = "1 dní";
			this.ceVoiceExpires.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceVoiceExpires.TruncateNumberFormat = "#,##0.";
			this.ceVoiceExpires.Value = 1D;
			this.ceVoiceExpires.OnValueChanged += new System.EventHandler(this.ceVoiceExpires_OnValueChanged);
			// 
			// cbBallotLevels
			// 
			this.cbBallotLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBallotLevels.FormattingEnabled = true;
			this.cbBallotLevels.Location = new System.Drawing.Point(148, 43);
			this.cbBallotLevels.Name = "cbBallotLevels";
			this.cbBallotLevels.Size = new System.Drawing.Size(48, 21);
			this.cbBallotLevels.TabIndex = 6;
			this.cbBallotLevels.SelectedIndexChanged += new System.EventHandler(this.cbBallotLevels_SelectedIndexChanged);
			// 
			// lblVoiceExpires
			// 
			this.lblVoiceExpires.AutoSize = true;
			this.lblVoiceExpires.Location = new System.Drawing.Point(17, 74);
			this.lblVoiceExpires.Name = "lblVoiceExpires";
			this.lblVoiceExpires.Size = new System.Drawing.Size(80, 13);
			this.lblVoiceExpires.TabIndex = 7;
			this.lblVoiceExpires.Text = "Zivotnost hlasu";
			// 
			// gbForum
			// 
			this.gbForum.Controls.Add(this.cbAnswerAllowed);
			this.gbForum.Controls.Add(this.cbAnswerOnlyAdmin);
			this.gbForum.Controls.Add(this.cbAllowBallot);
			this.gbForum.Location = new System.Drawing.Point(15, 76);
			this.gbForum.Name = "gbForum";
			this.gbForum.Size = new System.Drawing.Size(332, 97);
			this.gbForum.TabIndex = 3;
			this.gbForum.TabStop = false;
			this.gbForum.Text = "Nastaveni fora";
			// 
			// cbAnswerAllowed
			// 
			this.cbAnswerAllowed.AutoSize = true;
			this.cbAnswerAllowed.Location = new System.Drawing.Point(17, 68);
			this.cbAnswerAllowed.Name = "cbAnswerAllowed";
			this.cbAnswerAllowed.Size = new System.Drawing.Size(264, 17);
			this.cbAnswerAllowed.TabIndex = 2;
			this.cbAnswerAllowed.Text = "Neumozeno odpovidat, Pouze k zápisu připomínek";
			this.cbAnswerAllowed.UseVisualStyleBackColor = true;
			this.cbAnswerAllowed.CheckedChanged += new System.EventHandler(this.cbAnswerAllowed_CheckedChanged);
			// 
			// cbAnswerOnlyAdmin
			// 
			this.cbAnswerOnlyAdmin.AutoSize = true;
			this.cbAnswerOnlyAdmin.Location = new System.Drawing.Point(17, 44);
			this.cbAnswerOnlyAdmin.Name = "cbAnswerOnlyAdmin";
			this.cbAnswerOnlyAdmin.Size = new System.Drawing.Size(309, 17);
			this.cbAnswerOnlyAdmin.TabIndex = 1;
			this.cbAnswerOnlyAdmin.Text = "Moderovana diskuze (odpovidat muze pouze administrator)";
			this.cbAnswerOnlyAdmin.UseVisualStyleBackColor = true;
			this.cbAnswerOnlyAdmin.CheckedChanged += new System.EventHandler(this.cbAnswerOnlyAdmin_CheckedChanged);
			// 
			// cbAllowBallot
			// 
			this.cbAllowBallot.AutoSize = true;
			this.cbAllowBallot.Location = new System.Drawing.Point(17, 20);
			this.cbAllowBallot.Name = "cbAllowBallot";
			this.cbAllowBallot.Size = new System.Drawing.Size(172, 17);
			this.cbAllowBallot.TabIndex = 0;
			this.cbAllowBallot.Text = "Umoznit hlasovani v ramci fora";
			this.cbAllowBallot.UseVisualStyleBackColor = true;
			this.cbAllowBallot.CheckedChanged += new System.EventHandler(this.cbAllowBallot_CheckedChanged);
			// 
			// cbEnableForum
			// 
			this.cbEnableForum.AutoSize = true;
			this.cbEnableForum.Location = new System.Drawing.Point(15, 52);
			this.cbEnableForum.Name = "cbEnableForum";
			this.cbEnableForum.Size = new System.Drawing.Size(169, 17);
			this.cbEnableForum.TabIndex = 2;
			this.cbEnableForum.Text = "Zobrazit forum v tomto profilu";
			this.cbEnableForum.UseVisualStyleBackColor = true;
			this.cbEnableForum.CheckedChanged += new System.EventHandler(this.cbEnableForum_CheckedChanged);
			// 
			// cbProfiles
			// 
			this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProfiles.FormattingEnabled = true;
			this.cbProfiles.Location = new System.Drawing.Point(15, 24);
			this.cbProfiles.Name = "cbProfiles";
			this.cbProfiles.Size = new System.Drawing.Size(222, 21);
			this.cbProfiles.TabIndex = 1;
			this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
			this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(12, 9);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(147, 13);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Diskuze k vyrobkum pro profil";
			// 
			// pnlDiscussions
			// 
			this.pnlDiscussions.AutoScroll = true;
			this.pnlDiscussions.Controls.Add(this.gbBallot);
			this.pnlDiscussions.Controls.Add(this.gbForum);
			this.pnlDiscussions.Controls.Add(this.cbEnableForum);
			this.pnlDiscussions.Controls.Add(this.cbProfiles);
			this.pnlDiscussions.Controls.Add(this.lblInfo);
			this.pnlDiscussions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDiscussions.Location = new System.Drawing.Point(3, 3);
			this.pnlDiscussions.Name = "pnlDiscussions";
			this.pnlDiscussions.Size = new System.Drawing.Size(361, 339);
			this.pnlDiscussions.TabIndex = 5;
			// 
			// DiscussionsSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.tcMain);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "DiscussionsSettings";
			this.Padding = new System.Windows.Forms.Padding(15, 0, 15, 15);
			this.Size = new System.Drawing.Size(406, 389);
			this.tcMain.ResumeLayout(false);
			this.tpDiscussions.ResumeLayout(false);
			this.gbBallot.ResumeLayout(false);
			this.gbBallot.PerformLayout();
			this.gbForum.ResumeLayout(false);
			this.gbForum.PerformLayout();
			this.pnlDiscussions.ResumeLayout(false);
			this.pnlDiscussions.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tpDiscussions;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ComboBox cbProfiles;
		private System.Windows.Forms.CheckBox cbEnableForum;
		private System.Windows.Forms.GroupBox gbForum;
		private System.Windows.Forms.CheckBox cbAnswerAllowed;
		private System.Windows.Forms.CheckBox cbAnswerOnlyAdmin;
		private System.Windows.Forms.CheckBox cbAllowBallot;
		private System.Windows.Forms.Label lblVoiceExpires;
		private System.Windows.Forms.ComboBox cbBallotLevels;
		private System.Windows.Forms.Label lblBallotLevels;
		private System.Windows.Forms.CheckBox cbAllowCheckSource;
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceVoiceExpires;
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceBallotPeriodMinutes;
		private System.Windows.Forms.Label lblBallotPeriodMinutes;
		private System.Windows.Forms.GroupBox gbBallot;
		private System.Windows.Forms.Panel pnlDiscussions;
	}
}
