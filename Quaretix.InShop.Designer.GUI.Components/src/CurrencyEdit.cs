using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Pole pro castku nebo jine cislo s jednotkou. Bez fokusu ukazuje hodnotu (Value) ve formatu
	/// CurrencyFormat ("{0} Kč"), cislo ve formatu NumberFormat ("#,##0.00"), cele cislo ve
	/// formatu TruncateNumberFormat ("#,##0."), prazdnou hodnotu (int.MinValue) jako NullString.
	/// Pri editaci ukazuje jen cislo; prijme jen cislice, oddelovace (desetinny jen bez
	/// IgnoreDecimalSeparator) a minus (s MinusValueEnabled). Hodnota se z textu prevezme pri
	/// opusteni pole, pri nastaveni textu bez fokusu a s AutoUpdateValue i pri psani po
	/// AutoUpdateInterval ms; zmena hodnoty vyvola OnValueChanged. Cisla se ctou i pisou podle
	/// aktualni kultury, desetinnou carku lze psat i jako tecku.
	/// </summary>
	public class CurrencyEdit : AVLabeledEdit
	{
		/// <summary>
		/// Hodnota "nezadano".
		/// </summary>
		public const double NullValue = int.MinValue;

		private readonly Timer autoUpdateTimer = new Timer();
		private double value = NullValue;
		private string currencyFormat = "{0}";
		private string numberFormat = "#,##0.00";
		private string truncateNumberFormat = "#,##0.";
		private string nullString = string.Empty;
		private bool showingValue;

		public CurrencyEdit()
		{
			autoUpdateTimer.Interval = 1500;
			autoUpdateTimer.Tick += (sender, e) => { autoUpdateTimer.Stop(); commitText(false); };
			TextAlign = HorizontalAlignment.Right;
			showValue();
		}

		/// <summary>
		/// Zmena hodnoty (Value).
		/// </summary>
		public event EventHandler OnValueChanged;

		#region Vlastnosti

		/// <summary>
		/// Hodnota pole; int.MinValue = nezadano.
		/// </summary>
		public double Value
		{
			get { return value; }
			set
			{
				setValue(value);
				if (!Focused) showValue();
				else showEditText();
			}
		}

		/// <summary>
		/// Hodnota prave napsaneho textu (jeste neprevzata do Value); int.MinValue, neni-li text cislo.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CurrentValue
		{
			get
			{
				if (!Focused) return value;
				double parsed;
				return tryParse(Text, out parsed) ? parsed : NullValue;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNull
		{
			get { return value == NullValue; }
			set { if (value) Value = NullValue; }
		}

		/// <summary>
		/// Format zobrazene hodnoty, {0} je cislo (napr. "{0} Kč").
		/// </summary>
		public string CurrencyFormat
		{
			get { return currencyFormat; }
			set { currencyFormat = string.IsNullOrEmpty(value) ? "{0}" : value; refreshText(); }
		}

		public string NumberFormat
		{
			get { return numberFormat; }
			set { numberFormat = value ?? string.Empty; refreshText(); }
		}

		/// <summary>
		/// Format cisla bez desetinne casti; prazdny = i cela cisla ve formatu NumberFormat.
		/// </summary>
		public string TruncateNumberFormat
		{
			get { return truncateNumberFormat; }
			set { truncateNumberFormat = value ?? string.Empty; refreshText(); }
		}

		/// <summary>
		/// Text zobrazeny pro nezadanou hodnotu.
		/// </summary>
		public string NullString
		{
			get { return nullString; }
			set { nullString = value ?? string.Empty; refreshText(); }
		}

		/// <summary>
		/// Pole prijme jen cela cisla (desetinny oddelovac se nepise).
		/// </summary>
		public bool IgnoreDecimalSeparator { get; set; }

		public bool MinusValueEnabled { get; set; }

		/// <summary>
		/// Hodnota se prevezme uz pri psani, AutoUpdateInterval ms po posledni zmene textu.
		/// </summary>
		public bool AutoUpdateValue { get; set; }

		public int AutoUpdateInterval
		{
			get { return autoUpdateTimer.Interval; }
			set { autoUpdateTimer.Interval = Math.Max(1, value); }
		}

		/// <summary>
		/// Text pole; nastaveny bez fokusu se prevezme jako hodnota, neni-li cislem, hodnota zustava.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				if (!Focused && !showingValue) commitText(true);
			}
		}

		#endregion

		#region Prevody

		/// <summary>
		/// Text hodnoty ve formatu pole (s jednotkou).
		/// </summary>
		public string FormatValue(double number)
		{
			if (number == NullValue) return nullString;
			return string.Format(currencyFormat, formatNumber(number));
		}

		private string formatNumber(double number)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			if (number == Math.Floor(number) && !string.IsNullOrEmpty(truncateNumberFormat))
				return number.ToString(truncateNumberFormat, culture);
			if (string.IsNullOrEmpty(numberFormat))
				return number.ToString(culture);
			return number.ToString(numberFormat, culture);
		}

		/// <summary>
		/// Precte cislo z textu: bez jednotky z CurrencyFormat, mezer a oddelovacu tisicu, s desetinnou
		/// carkou i teckou; prazdny text (nebo NullString) je nezadana hodnota.
		/// </summary>
		private bool tryParse(string text, out double result)
		{
			result = NullValue;
			string s = (text ?? string.Empty).Trim();
			if (s.Length == 0 || (nullString.Length > 0 && s == nullString.Trim())) return true;

			int placeholder = currencyFormat.IndexOf("{0}", StringComparison.Ordinal);
			if (placeholder >= 0)
			{
				string prefix = currencyFormat.Substring(0, placeholder).Trim();
				string suffix = currencyFormat.Substring(placeholder + 3).Trim();
				if (prefix.Length > 0 && s.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase)) s = s.Substring(prefix.Length);
				if (suffix.Length > 0 && s.EndsWith(suffix, StringComparison.CurrentCultureIgnoreCase)) s = s.Substring(0, s.Length - suffix.Length);
			}

			NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
			string group = format.NumberGroupSeparator;
			string decimalSeparator = format.NumberDecimalSeparator;
			if (group.Trim().Length > 0 && group != "." && group != ",") s = s.Replace(group, string.Empty);
			s = s.Replace(" ", string.Empty).Replace("\u00a0", string.Empty).Replace("\u202f", string.Empty);
			if (decimalSeparator == ",") s = s.Replace(".", ",");
			else if (decimalSeparator == ".") s = s.Replace(",", ".");
			if (s.Length == 0) return true;

			double number;
			if (!double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, format, out number))
				return false;
			if (number < 0 && !MinusValueEnabled) return false;
			if (IgnoreDecimalSeparator && number != Math.Floor(number)) return false;
			result = number;
			return true;
		}

		private void setValue(double newValue)
		{
			if (this.value == newValue) return;
			this.value = newValue;
			if (OnValueChanged != null) OnValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Prevezme hodnotu z textu; nespravny text se pri showResult nahradi zobrazenim puvodni hodnoty.
		/// </summary>
		private void commitText(bool showResult)
		{
			double parsed;
			bool ok = tryParse(base.Text, out parsed);
			if (ok) setValue(parsed);
			if (showResult || !ok) showValue();
		}

		private void refreshText()
		{
			if (Focused) showEditText();
			else showValue();
		}

		private void showValue()
		{
			if (Focused) return;
			setTextSilently(FormatValue(value));
		}

		private void showEditText()
		{
			setTextSilently(value == NullValue ? string.Empty : formatNumber(value));
		}

		private void setTextSilently(string text)
		{
			showingValue = true;
			try
			{
				base.Text = text;
			}
			finally
			{
				showingValue = false;
			}
		}

		#endregion

		#region Editace

		protected override void OnEnter(EventArgs e)
		{
			showEditText();
			base.OnEnter(e);
			SelectAll();
		}

		protected override void OnLeave(EventArgs e)
		{
			autoUpdateTimer.Stop();
			base.OnLeave(e);
			double parsed;
			if (tryParse(base.Text, out parsed)) setValue(parsed);
			setTextSilently(FormatValue(value));
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || ReadOnly) return;
			char c = e.KeyChar;
			bool allowed = char.IsDigit(c) || c == ' '
				|| ((c == ',' || c == '.') && !IgnoreDecimalSeparator)
				|| (c == '-' && MinusValueEnabled);
			if (!allowed) e.Handled = true;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (AutoUpdateValue && Focused && !showingValue)
			{
				autoUpdateTimer.Stop();
				autoUpdateTimer.Start();
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing) autoUpdateTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
