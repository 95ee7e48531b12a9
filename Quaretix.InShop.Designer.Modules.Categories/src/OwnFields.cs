/*
 * Edits the numbered custom fields of a business object: text fields in the editor's current
 * language, and number and date fields with no language (language slot 0). LoadData and
 * RefreshLangData fill the controls, while UpdateLangAttrs, UpdateLanguageAttributeValues and
 * UpdateObject write them back. Text edits raise OnLangAttrsChanged and number or date edits raise
 * OnDataChanged. A loading flag stops either event while values are being filled in by code. Texts
 * are unavailable (empty and disabled) until a language with a positive ID has been set.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Vlastni pole objektu (ISObjectBase.OwnFields) v editoru: texty v jazyce udaju zobrazenych editorem, cisla a
	/// data bez jazyka. Texty se prevezmou do objektu pri zmene jazyka a s jazykovymi udaji (OnLangAttrsChanged),
	/// ostatni pole s objektem (UpdateObject, OnDataChanged).
	/// </summary>
	public class OwnFields : UserControl
	{
		/// <summary>
		/// Pocet poli kazdeho druhu.
		/// </summary>
		public const int FieldCount = 3;

		/// <summary>
		/// Three rows of each kind: text boxes, then number edits, then date pickers.
		/// </summary>
		private readonly AVLabeledEdit[] texts = new AVLabeledEdit[FieldCount];
		private readonly LabeledCurrencyEdit[] numbers = new LabeledCurrencyEdit[FieldCount];
		private readonly AVLabeledDateTimePicker[] dates = new AVLabeledDateTimePicker[FieldCount];
		/// <summary>
		/// Used only to build label texts when it is set.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// The object the controls write into. It is set by LoadData, and also by UpdateObject.
		/// </summary>
		private ISObjectBase item;
		/// <summary>
		/// -1 means no language, so texts are shown empty, disabled and never stored.
		/// </summary>
		private int idLanguage = -1;
		/// <summary>
		/// True while controls are filled by code, so raise stays quiet.
		/// </summary>
		private bool loading = false;
		private bool readOnly = false;

		public event EventHandler OnDataChanged;
		public event EventHandler OnLangAttrsChanged;

		public OwnFields()
		{
			Font = new Font("Tahoma", 8.25f);
			AutoScroll = true;
			for (int i = 0; i < FieldCount; i++)
			{
				texts[i] = new AVLabeledEdit();
				texts[i].Name = "leOwnText" + (i + 1);
				texts[i].LabelPosition = LabelPosition.Top;
				// Rows are 44 px apart starting at y=24. With FieldCount 3, texts sit at 24, 68
				// and 112, numbers at 156, 200 and 244, and dates at 288, 332 and 376.
				texts[i].SetBounds(12, 24 + i * 44, 400, 21);
				texts[i].TextChanged += (sender, e) => raise(OnLangAttrsChanged);

				numbers[i] = new LabeledCurrencyEdit();
				numbers[i].Name = "ceOwnNumber" + (i + 1);
				numbers[i].LabelPosition = LabelPosition.Top;
				numbers[i].MinusValueEnabled = true;
				numbers[i].NullString = string.Empty;
				numbers[i].SetBounds(12, 24 + (FieldCount + i) * 44, 150, 21);
				numbers[i].OnValueChanged += (sender, e) => raise(OnDataChanged);

				dates[i] = new AVLabeledDateTimePicker();
				dates[i].Name = "dtOwnDate" + (i + 1);
				dates[i].LabelPosition = LabelPosition.Top;
				dates[i].SetBounds(12, 24 + (2 * FieldCount + i) * 44, 150, 21);
				dates[i].ValueChanged += (sender, e) => raise(OnDataChanged);
			}
			Controls.AddRange(texts);
			Controls.AddRange(numbers);
			Controls.AddRange(dates);
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				if (value == null)
					return;
				for (int i = 0; i < FieldCount; i++)
				{
					// Each label is a localized format string filled with the 1-based field
					// number.
					texts[i].LabelText = string.Format(value.LanguageManager.GetString(2244), i + 1);
					numbers[i].LabelText = string.Format(value.LanguageManager.GetString(2245), i + 1);
					dates[i].LabelText = string.Format(value.LanguageManager.GetString(2246), i + 1);
				}
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				readOnly = value;
				for (int i = 0; i < FieldCount; i++)
				{
					texts[i].ReadOnly = value;
					numbers[i].ReadOnly = value;
					// Date pickers are disabled rather than made read-only.
					dates[i].Enabled = !value;
				}
			}
		}

		/// <summary>
		/// Texty se budou zobrazovat a ukladat v jazyce danych udaju.
		/// </summary>
		public void RefreshLangData(LevelLangAttrs langAttrs)
		{
			// Null language data clears the language, so the texts become empty and disabled.
			idLanguage = langAttrs != null ? langAttrs.IDLanguage : -1;
			// Texts already typed are not stored here. Call UpdateLangAttrs before changing the
			// language, or they are lost.
			showTexts();
		}

		/// <summary>
		/// Zobrazi vlastni pole objektu (texty v jazyce posledniho RefreshLangData).
		/// </summary>
		public void LoadData(ISObjectBase item)
		{
			this.item = item;
			loading = true;
			try
			{
				for (int i = 0; i < FieldCount; i++)
				{
					double number;
					// Numbers and dates live in language slot 0 of OwnFields.
					string value = item != null ? item.OwnFields[NumberField(i), 0] : null;
					// Values are parsed with the invariant culture, the same format UpdateObject
					// writes. A missing or unparsable value shows as the null value.
					numbers[i].Value = value != null && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : CurrencyEdit.NullValue;
					DateTime date;
					value = item != null ? item.OwnFields[DateField(i), 0] : null;
					// Unparsable dates show as an empty picker instead of failing.
					if (value != null && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
						dates[i].Value = date;
					else
						dates[i].IsNull = true;
				}
			}
			finally
			{
				loading = false;
			}
			// Texts are shown after the flag is cleared; showTexts sets its own loading flag.
			showTexts();
		}

		/// <summary>
		/// Prevezme zobrazene texty do objektu v jejich jazyce (pred zmenou jazyka).
		/// </summary>
		public void UpdateLangAttrs()
		{
			// Writes to the language the texts were shown in, not to a language about to be
			// selected.
			storeTexts(idLanguage);
		}

		/// <summary>
		/// Prevezme zobrazene texty do objektu v jazyce danych udaju.
		/// </summary>
		public void UpdateLanguageAttributeValues(LevelLangAttrs langAttrs)
		{
			if (langAttrs != null)
				storeTexts(langAttrs.IDLanguage);
		}

		/// <summary>
		/// Prevezme vsechna zobrazena pole do objektu (pred jeho ulozenim).
		/// </summary>
		public void UpdateObject(ISObjectBase item)
		{
			// A read-only editor never writes back, and neither does a call with a null object.
			if (item == null || readOnly)
				return;
			// The target object is replaced by the one passed in, so texts are stored into the
			// object that is about to be saved.
			this.item = item;
			storeTexts(idLanguage);
			for (int i = 0; i < FieldCount; i++)
			{
				// An empty number stores null. Otherwise the value is stored with the invariant
				// culture, e.g. 1.5 is stored as "1.5" whatever the user's locale.
				item.OwnFields[NumberField(i), 0] = numbers[i].IsNull ? null : numbers[i].Value.ToString(CultureInfo.InvariantCulture);
				// Dates use the sortable "s" format, e.g. "2000-01-31T00:00:00", which LoadData
				// parses back with the invariant culture.
				item.OwnFields[DateField(i), 0] = dates[i].IsNull ? null : dates[i].Value.ToString("s", CultureInfo.InvariantCulture);
			}
		}

		private static string TextField(int index)
		{
			// Field keys are 1-based: index 0 gives "Text1".
			return "Text" + (index + 1);
		}

		private static string NumberField(int index)
		{
			return "Number" + (index + 1);
		}

		private static string DateField(int index)
		{
			return "Date" + (index + 1);
		}

		private void showTexts()
		{
			loading = true;
			try
			{
				for (int i = 0; i < FieldCount; i++)
				{
					// A missing text shows as empty.
					texts[i].Text = item != null && idLanguage > 0 ? item.OwnFields[TextField(i), idLanguage] ?? string.Empty : string.Empty;
					texts[i].Enabled = idLanguage > 0;
				}
			}
			finally
			{
				loading = false;
			}
		}

		private void storeTexts(int language)
		{
			// Language 0 or -1 has no text slot, so nothing is written.
			if (item == null || language <= 0 || readOnly)
				return;
			for (int i = 0; i < FieldCount; i++)
				item.OwnFields[TextField(i), language] = texts[i].Text.Trim();
		}

		private void raise(EventHandler handler)
		{
			// Events are raised only for user edits, not while code is loading values.
			if (!loading && handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
