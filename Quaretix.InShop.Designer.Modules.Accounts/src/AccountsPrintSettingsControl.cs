/*
 * A WinForms panel for the layout of a printed label sheet: margins, how many labels fit across
 * and down, label size, and a font. The constructor sets localized captions, loads saved values
 * from the config store kept under the control's Name, and then shows the current font.
 * FillSettingsTable copies these values into a caller's Hashtable and then writes the same values
 * back to the config store. The preview label's Font is the only place the chosen font name, size
 * and style are kept.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
	public class AccountsPrintSettingsControl : UserControl, IPrintSettings
	{
		/// <summary>
		/// Holds the language manager and config store, which the captions, ShowFontInfo,
		/// SaveSettings and LoadSettings all use after construction.
		/// </summary>
		DesignerInfrastructure infrastructure;

		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceHorizontalLabelCount;
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceVerticalLabelCount;
		private System.Windows.Forms.Label lblLabelCount;
		private System.Windows.Forms.Label lblLabelSize;
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceLabelHeight;
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceLabelWidth;
		private System.Windows.Forms.Label lblLabelIndent;
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceVerticalIndent;
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceHorizontalIndent;
		private System.Windows.Forms.Label lblLabelFont;
		/// <summary>
		/// Its Font is the chosen font itself, read by FillSettingsTable and SaveSettings; its Text
		/// shows the font name.
		/// </summary>
		private System.Windows.Forms.Label lblFontTest;
		private System.Windows.Forms.Button btnSelectFont;
		private System.Windows.Forms.Label lblFont;

		private System.ComponentModel.IContainer components = null;

		public AccountsPrintSettingsControl(DesignerInfrastructure infrastructure)
		{
			// Must run first, because the caption setters and LoadSettings below write to controls
			// this call creates.
			InitializeComponent();

			this.infrastructure = infrastructure;

			lblLabelIndent.Text = infrastructure.LanguageManager.GetString(1786);
			lblLabelFont.Text = infrastructure.LanguageManager.GetString(1787);
			lblLabelCount.Text = infrastructure.LanguageManager.GetString(1788);
			lblLabelSize.Text = infrastructure.LanguageManager.GetString(1789);
			ceHorizontalIndent.LabelText = infrastructure.LanguageManager.GetString(1790);
			ceVerticalIndent.LabelText = infrastructure.LanguageManager.GetString(1791);
			ceHorizontalLabelCount.LabelText = infrastructure.LanguageManager.GetString(1792);
			ceVerticalLabelCount.LabelText = infrastructure.LanguageManager.GetString(1793);
			ceLabelWidth.LabelText = infrastructure.LanguageManager.GetString(1794);
			ceLabelHeight.LabelText = infrastructure.LanguageManager.GetString(1795);

			// LoadSettings runs before ShowFontInfo, so the font text shows the restored font
			// rather than the designer default.
			LoadSettings();
			ShowFontInfo();
		}

		/// <summary>
		/// Hashtable.Add throws if a key is already present, so the table must not yet hold these
		/// keys. Numbers use en-US so the decimal separator is always '.', e.g. 10.5 gives "10.5"
		/// under any UI culture.
		/// </summary>
		public void FillSettingsTable(System.Collections.Hashtable settingsTable)
		{
			settingsTable.Add("horizontal-indent", ceHorizontalIndent.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("vertical-indent", ceVerticalIndent.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("label-width", ceLabelWidth.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("label-height", ceLabelHeight.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("horizontal-count", ceHorizontalLabelCount.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("vertical-count", ceVerticalLabelCount.Value.ToString(CultureInfo.GetCultureInfo("en-US")));
			settingsTable.Add("font", lblFontTest.Font.Name);
			settingsTable.Add("font-size", lblFontTest.Font.Size.ToString(CultureInfo.GetCultureInfo("en-US")));
			// Bold and italic go to separate keys; other style flags such as underline are not
			// written.
			if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
				settingsTable.Add("font-weight", "bold");
			else
				settingsTable.Add("font-weight", "normal");
			if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
				settingsTable.Add("font-style", "italic");
			else
				settingsTable.Add("font-style", "normal");

			SaveSettings();
		}

		private void btnSelectFont_Click(object sender, System.EventArgs e)
		{
			using (FontDialog fd = new FontDialog())
			{
				// Hides the underline, strikeout and color options in the dialog.
				fd.ShowEffects = false;
				fd.Font = lblFontTest.Font;
				if (fd.ShowDialog() == DialogResult.OK)
				{
					// The font changes only when the dialog returns OK; cancelling keeps the
					// current font.
					lblFontTest.Font = fd.Font;
					ShowFontInfo();
				}
			}
		}

		private void ShowFontInfo()
		{
			// Localized format string 1785 gets the font name as {0} and the size as {1}.
			lblFont.Text = string.Format(infrastructure.LanguageManager.GetString(1785), lblFontTest.Font.Name, lblFontTest.Font.Size);
			lblFontTest.Text = lblFontTest.Font.Name;
		}

		/// <summary>
		/// Keys are stored under this.Name as read at call time, the same section LoadSettings
		/// reads.
		/// </summary>
		private void SaveSettings()
		{
			var config = infrastructure.SQLConfig;
			config.WriteValue(this.Name, "HorizontalIndent", ceHorizontalIndent.Value);
			config.WriteValue(this.Name, "VerticalIndent", ceVerticalIndent.Value);
			config.WriteValue(this.Name, "HorizontalCount", ceHorizontalLabelCount.Value);
			config.WriteValue(this.Name, "VerticalCount", ceVerticalLabelCount.Value);
			config.WriteValue(this.Name, "HorizontalSize", ceLabelWidth.Value);
			config.WriteValue(this.Name, "VerticalSize", ceLabelHeight.Value);
			config.WriteValue(this.Name, "Font", lblFontTest.Font.Name);
			config.WriteValue(this.Name, "FontSize", lblFontTest.Font.Size);
			// The style becomes a letter code: bold and italic gives "BI", regular gives an empty
			// string.
			string fontStyle = string.Empty;
			if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
				fontStyle += "B";
			if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
				fontStyle += "I";
			config.WriteValue(this.Name, "FontStyle", fontStyle);
		}

		private void LoadSettings()
		{
			var config = infrastructure.SQLConfig;
			// Each value is restored on its own. A missing key leaves the designer default, such
			// as 10 mm margins, 3 by 7 labels, or 70 by 42 mm labels.
			if (config.ValueExists(this.Name, "HorizontalIndent"))
				ceHorizontalIndent.Value = config.ReadFloat(this.Name, "HorizontalIndent");
			if (config.ValueExists(this.Name, "VerticalIndent"))
				ceVerticalIndent.Value = config.ReadFloat(this.Name, "VerticalIndent");
			if (config.ValueExists(this.Name, "HorizontalCount"))
				ceHorizontalLabelCount.Value = config.ReadFloat(this.Name, "HorizontalCount");
			if (config.ValueExists(this.Name, "VerticalCount"))
				ceVerticalLabelCount.Value = config.ReadFloat(this.Name, "VerticalCount");
			if (config.ValueExists(this.Name, "HorizontalSize"))
				ceLabelWidth.Value = config.ReadFloat(this.Name, "HorizontalSize");
			if (config.ValueExists(this.Name, "VerticalSize"))
				ceLabelHeight.Value = config.ReadFloat(this.Name, "VerticalSize");
			// The font is replaced only when all three font keys exist; otherwise the designer
			// font stays.
			if (
				(config.ValueExists(this.Name, "Font")) &&
				(config.ValueExists(this.Name, "FontSize")) &&
				(config.ValueExists(this.Name, "FontStyle"))
				)
			{
				string font = config.ReadString(this.Name, "Font");
				float fontSize = config.ReadFloat(this.Name, "FontSize");
				string fontStyle = config.ReadString(this.Name, "FontStyle");
				System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
				// A letter anywhere in the code counts, so "BI" gives Bold | Italic and "" gives
				// Regular.
				if (fontStyle.IndexOf('B') > -1)
					style = style | System.Drawing.FontStyle.Bold;
				if (fontStyle.IndexOf('I') > -1)
					style = style | System.Drawing.FontStyle.Italic;
				lblFontTest.Font = new System.Drawing.Font(font, fontSize, style);
			}
		}

		/// <summary>
		/// Disposes the designer components container, then lets the base class dispose the child
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places every child control with its default values. The constructor then
		/// replaces the captions set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.ceHorizontalLabelCount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceVerticalLabelCount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblLabelCount = new System.Windows.Forms.Label();
			this.lblLabelSize = new System.Windows.Forms.Label();
			this.ceLabelHeight = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceLabelWidth = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblLabelIndent = new System.Windows.Forms.Label();
			this.ceVerticalIndent = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceHorizontalIndent = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblLabelFont = new System.Windows.Forms.Label();
			this.lblFontTest = new System.Windows.Forms.Label();
			this.btnSelectFont = new System.Windows.Forms.Button();
			this.lblFont = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ceHorizontalLabelCount
			// 
			this.ceHorizontalLabelCount.CurrencyFormat = "{0} ks";
			this.ceHorizontalLabelCount.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceHorizontalLabelCount.IgnoreDecimalSeparator = false;
			this.ceHorizontalLabelCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceHorizontalLabelCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceHorizontalLabelCount.LabelSpacing = 0;
			this.ceHorizontalLabelCount.LabelText = "Vodorovne";
			this.ceHorizontalLabelCount.Location = new System.Drawing.Point(10, 102);
			this.ceHorizontalLabelCount.MaxLength = 20;
			this.ceHorizontalLabelCount.Name = "ceHorizontalLabelCount";
			this.ceHorizontalLabelCount.NullString = "(nezadáno)";
			this.ceHorizontalLabelCount.NumberFormat = "#,##0.00";
			this.ceHorizontalLabelCount.Size = new System.Drawing.Size(71, 21);
			this.ceHorizontalLabelCount.TabIndex = 0;
			this.ceHorizontalLabelCount.Text = "3 ks";
			this.ceHorizontalLabelCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceHorizontalLabelCount.TruncateNumberFormat = "#,##0.";
			this.ceHorizontalLabelCount.Value = 3D;
			// 
			// ceVerticalLabelCount
			// 
			this.ceVerticalLabelCount.CurrencyFormat = "{0} ks";
			this.ceVerticalLabelCount.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceVerticalLabelCount.IgnoreDecimalSeparator = false;
			this.ceVerticalLabelCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceVerticalLabelCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceVerticalLabelCount.LabelSpacing = 0;
			this.ceVerticalLabelCount.LabelText = "Svisle";
			this.ceVerticalLabelCount.Location = new System.Drawing.Point(99, 102);
			this.ceVerticalLabelCount.MaxLength = 20;
			this.ceVerticalLabelCount.Name = "ceVerticalLabelCount";
			this.ceVerticalLabelCount.NullString = "(nezadáno)";
			this.ceVerticalLabelCount.NumberFormat = "#,##0.00";
			this.ceVerticalLabelCount.Size = new System.Drawing.Size(71, 21);
			this.ceVerticalLabelCount.TabIndex = 3;
			this.ceVerticalLabelCount.Text = "7 ks";
			this.ceVerticalLabelCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceVerticalLabelCount.TruncateNumberFormat = "#,##0.";
			this.ceVerticalLabelCount.Value = 7D;
			// 
			// lblLabelCount
			// 
			this.lblLabelCount.AutoSize = true;
			this.lblLabelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLabelCount.Location = new System.Drawing.Point(7, 71);
			this.lblLabelCount.Name = "lblLabelCount";
			this.lblLabelCount.Size = new System.Drawing.Size(184, 13);
			this.lblLabelCount.TabIndex = 4;
			this.lblLabelCount.Text = "Pocet stitku vodorovne a svisle";
			// 
			// lblLabelSize
			// 
			this.lblLabelSize.AutoSize = true;
			this.lblLabelSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLabelSize.Location = new System.Drawing.Point(212, 71);
			this.lblLabelSize.Name = "lblLabelSize";
			this.lblLabelSize.Size = new System.Drawing.Size(182, 13);
			this.lblLabelSize.TabIndex = 9;
			this.lblLabelSize.Text = "Rozmery stitku (sirka x vyska)";
			// 
			// ceLabelHeight
			// 
			this.ceLabelHeight.CurrencyFormat = "{0} mm";
			this.ceLabelHeight.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceLabelHeight.IgnoreDecimalSeparator = false;
			this.ceLabelHeight.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceLabelHeight.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceLabelHeight.LabelSpacing = 0;
			this.ceLabelHeight.LabelText = "Vyska";
			this.ceLabelHeight.Location = new System.Drawing.Point(304, 102);
			this.ceLabelHeight.MaxLength = 20;
			this.ceLabelHeight.Name = "ceLabelHeight";
			this.ceLabelHeight.NullString = "(nezadáno)";
			this.ceLabelHeight.NumberFormat = "#,##0.00";
			this.ceLabelHeight.Size = new System.Drawing.Size(71, 21);
			this.ceLabelHeight.TabIndex = 8;
			this.ceLabelHeight.Text = "42 mm";
			this.ceLabelHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceLabelHeight.TruncateNumberFormat = "#,##0.";
			this.ceLabelHeight.Value = 42D;
			// 
			// ceLabelWidth
			// 
			this.ceLabelWidth.CurrencyFormat = "{0} mm";
			this.ceLabelWidth.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceLabelWidth.IgnoreDecimalSeparator = false;
			this.ceLabelWidth.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceLabelWidth.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceLabelWidth.LabelSpacing = 0;
			this.ceLabelWidth.LabelText = "Sirka";
			this.ceLabelWidth.Location = new System.Drawing.Point(215, 102);
			this.ceLabelWidth.MaxLength = 20;
			this.ceLabelWidth.Name = "ceLabelWidth";
			this.ceLabelWidth.NullString = "(nezadáno)";
			this.ceLabelWidth.NumberFormat = "#,##0.00";
			this.ceLabelWidth.Size = new System.Drawing.Size(71, 21);
			this.ceLabelWidth.TabIndex = 7;
			this.ceLabelWidth.Text = "70 mm";
			this.ceLabelWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceLabelWidth.TruncateNumberFormat = "#,##0.";
			this.ceLabelWidth.Value = 70D;
			// 
			// lblLabelIndent
			// 
			this.lblLabelIndent.AutoSize = true;
			this.lblLabelIndent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLabelIndent.Location = new System.Drawing.Point(7, 7);
			this.lblLabelIndent.Name = "lblLabelIndent";
			this.lblLabelIndent.Size = new System.Drawing.Size(58, 13);
			this.lblLabelIndent.TabIndex = 14;
			this.lblLabelIndent.Text = "Odsazeni";
			// 
			// ceVerticalIndent
			// 
			this.ceVerticalIndent.CurrencyFormat = "{0} mm";
			this.ceVerticalIndent.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceVerticalIndent.IgnoreDecimalSeparator = false;
			this.ceVerticalIndent.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceVerticalIndent.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceVerticalIndent.LabelSpacing = 0;
			this.ceVerticalIndent.LabelText = "Horni";
			this.ceVerticalIndent.Location = new System.Drawing.Point(99, 38);
			this.ceVerticalIndent.MaxLength = 20;
			this.ceVerticalIndent.Name = "ceVerticalIndent";
			this.ceVerticalIndent.NullString = "(nezadáno)";
			this.ceVerticalIndent.NumberFormat = "#,##0.00";
			this.ceVerticalIndent.Size = new System.Drawing.Size(71, 21);
			this.ceVerticalIndent.TabIndex = 13;
			this.ceVerticalIndent.Text = "10 mm";
			this.ceVerticalIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceVerticalIndent.TruncateNumberFormat = "#,##0.";
			this.ceVerticalIndent.Value = 10D;
			// 
			// ceHorizontalIndent
			// 
			this.ceHorizontalIndent.CurrencyFormat = "{0} mm";
			this.ceHorizontalIndent.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceHorizontalIndent.IgnoreDecimalSeparator = false;
			this.ceHorizontalIndent.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ceHorizontalIndent.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.ceHorizontalIndent.LabelSpacing = 0;
			this.ceHorizontalIndent.LabelText = "Zleva";
			this.ceHorizontalIndent.Location = new System.Drawing.Point(10, 38);
			this.ceHorizontalIndent.MaxLength = 20;
			this.ceHorizontalIndent.Name = "ceHorizontalIndent";
			this.ceHorizontalIndent.NullString = "(nezadáno)";
			this.ceHorizontalIndent.NumberFormat = "#,##0.00";
			this.ceHorizontalIndent.Size = new System.Drawing.Size(71, 21);
			this.ceHorizontalIndent.TabIndex = 12;
			this.ceHorizontalIndent.Text = "10 mm";
			this.ceHorizontalIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceHorizontalIndent.TruncateNumberFormat = "#,##0.";
			this.ceHorizontalIndent.Value = 10D;
			// 
			// lblLabelFont
			// 
			this.lblLabelFont.AutoSize = true;
			this.lblLabelFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLabelFont.Location = new System.Drawing.Point(212, 7);
			this.lblLabelFont.Name = "lblLabelFont";
			this.lblLabelFont.Size = new System.Drawing.Size(32, 13);
			this.lblLabelFont.TabIndex = 15;
			this.lblLabelFont.Text = "Font";
			// 
			// lblFontTest
			// 
			this.lblFontTest.BackColor = System.Drawing.SystemColors.Control;
			this.lblFontTest.Location = new System.Drawing.Point(215, 38);
			this.lblFontTest.Name = "lblFontTest";
			this.lblFontTest.Size = new System.Drawing.Size(133, 21);
			this.lblFontTest.TabIndex = 16;
			this.lblFontTest.Text = "Tahoma";
			this.lblFontTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnSelectFont
			// 
			this.btnSelectFont.Location = new System.Drawing.Point(354, 38);
			this.btnSelectFont.Name = "btnSelectFont";
			this.btnSelectFont.Size = new System.Drawing.Size(21, 21);
			this.btnSelectFont.TabIndex = 17;
			this.btnSelectFont.Text = "…";
			this.btnSelectFont.UseVisualStyleBackColor = true;
			this.btnSelectFont.Click += new System.EventHandler(this.btnSelectFont_Click);
			// 
			// lblFont
			// 
			this.lblFont.AutoSize = true;
			this.lblFont.Location = new System.Drawing.Point(216, 23);
			this.lblFont.Name = "lblFont";
			this.lblFont.Size = new System.Drawing.Size(70, 13);
			this.lblFont.TabIndex = 18;
			this.lblFont.Text = "Tahoma, 5px";
			// 
			// AccountsPrintSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.btnSelectFont);
			this.Controls.Add(this.lblFontTest);
			this.Controls.Add(this.lblLabelFont);
			this.Controls.Add(this.lblLabelIndent);
			this.Controls.Add(this.ceVerticalIndent);
			this.Controls.Add(this.ceHorizontalIndent);
			this.Controls.Add(this.lblLabelSize);
			this.Controls.Add(this.ceLabelHeight);
			this.Controls.Add(this.ceLabelWidth);
			this.Controls.Add(this.lblLabelCount);
			this.Controls.Add(this.ceVerticalLabelCount);
			this.Controls.Add(this.ceHorizontalLabelCount);
			this.Controls.Add(this.lblFont);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "AccountsPrintSettingsControl";
			this.Size = new System.Drawing.Size(394, 140);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
