/*
 * Wizard page for the grouping rule's language options and for an optional flag set on grouped
 * items. The constructor fills the language combo with a placeholder string for the default
 * language followed by the Language objects, fills the flag combo, and then localizes the
 * controls. Shown loads the rule's LanguageCode, UseDefLanguage and SetFlagToCoupled into the
 * controls and marks the page initialized; Validate then calls acceptData to write them back. The
 * language combo's change handler keeps the default-language checkbox enabled only while a real
 * language is picked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	[LocalisationAttribute(ControlName = "AGSettingsWizard.OptionsPage")]
	public partial class OptionsPage : UserControl, IWizardPage
	{
		/// <summary>
		/// Flag field names offered in cbField; they replace the items set in the designer, and
		/// each is shown through a localized Field.&lt;name&gt; caption.
		/// </summary>
		private static string[] boolFields = new string[]
		{
			"tip", "action", "newbie", "sale", "preparing",
			"sign1", "sign2", "sign3", "sign4", "sign5", "sign6", "sign7", "sign8", "sign9", "sign10", 
			"aghidden"
		};

		DefaultWizard _wizard = null;
		/// <summary>
		/// Nesting counter: lockEvents and unlockEvents are called in pairs, and unlockEvents never
		/// takes it below zero.
		/// </summary>
		int _eventsLock = 0;
		public bool _initialized = false;

		public OptionsPage()
		{
			InitializeComponent();
			fillLanguages();
			fillComboFlags();
			UpdateGUI();
		}

		#region private procedures

		private void UpdateGUI()
		{
			if (InstanceInfo.Infrastructure != null)
				if (InstanceInfo.Infrastructure.LanguageManager != null)
					InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}

		void lockEvents()
		{
			_eventsLock++;
		}

		void unlockEvents()
		{
			if (_eventsLock > 0) _eventsLock--;
		}

		bool eventsLocked()
		{
			return _eventsLock > 0;
		}

		#endregion private procedures

		#region public properties

		/// <summary>
		/// Null while no wizard is assigned, so Wizard must be set before Shown or acceptData reads
		/// the rule.
		/// </summary>
		public Quaretix.InShop.Modules.Custom.AutoGrouping.GroupingRule Rule
		{
			get { return (_wizard != null) ? (_wizard as GroupingRuleWizard).Rule : null; }
		}


		#endregion public properties

		#region IWizardPage Members

		public static string Key
		{
			get { return "OptionsPage"; }
		}

		public string PageKey
		{
			get { return Key; }
		}

		public string MainNextPageKey
		{
			get { return Key; }
		}

		public string NextPageKey
		{
			get { return Key; }
		}

		public DefaultWizard Wizard
		{
			get
			{
				return _wizard; 
			}
			set
			{
				_wizard = value;
			}
		}

		public string PageCaption
		{
			get { return getText("PageCaption"); }
		}

		public string NavigatorCaption
		{
			get { return getText("NavigatorCaption"); }
		}

		public bool CanClose
		{
			get
			{
				return true;
			}
		}

		public string HelpKeyword
		{
			get { return "OptionsPage"; }
		}

		public ValidationResult ValidAndSave()
		{
			ValidationResult vr = Validate();
			return vr;
		}

		public ValidationResult Validate()
		{
			ValidationResult vr = new ValidationResult();

			if (_initialized) 
				acceptData();

			return vr;
		}

		public void Shown()
		{
			lockEvents();
			try
			{
				if (!string.IsNullOrEmpty(Rule.LanguageCode))
					cbLanguageCode.SelectedItem = getLangByCode(Rule.LanguageCode);
				else
					cbLanguageCode.SelectedIndex = -1;

				// Selecting a language above raises SelectedIndexChanged, which may tick the
				// checkbox; this line then restores the rule's own value, but only when a real
				// language (index above 0) is selected.
				if (cbLanguageCode.SelectedIndex > 0) chkUseDefLanguage.Checked = Rule.UseDefLanguage;

				if (!string.IsNullOrEmpty(Rule.SetFlagToCoupled))
				{
					chkSetFlagToCoupled.Checked = true;
					cbField.SelectedItem = Rule.SetFlagToCoupled;
				}
				else
				{
					chkSetFlagToCoupled.Checked = false;
					cbField.SelectedIndex = -1;
				}
			}
			finally
			{
				// Runs in finally so the counter is released even if loading the rule throws.
				unlockEvents();
			}
			
			_initialized = true;
		}

		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Returns the first Language item with the given code, skipping the placeholder string;
		/// returns null when none matches.
		/// </summary>
		private Quaretix.InShop.BusinessLayer.Language getLangByCode(string code)
		{
			foreach (object item in cbLanguageCode.Items)
			{
				if (item is Quaretix.InShop.BusinessLayer.Language)
				{
					Quaretix.InShop.BusinessLayer.Language lang = item as Quaretix.InShop.BusinessLayer.Language;
					if (lang.Code == code) return lang;
				}
			}

			return null;
		}

		private void acceptData()
		{
			// The checkbox is enabled only while a Language is selected, so with no language the
			// rule keeps its previous UseDefLanguage value.
			if (chkUseDefLanguage.Enabled) Rule.UseDefLanguage = chkUseDefLanguage.Checked;

			if ((cbLanguageCode.SelectedItem != null) && (cbLanguageCode.SelectedItem is Quaretix.InShop.BusinessLayer.Language))
				Rule.LanguageCode = (cbLanguageCode.SelectedItem as Quaretix.InShop.BusinessLayer.Language).Code;
			else
				Rule.LanguageCode = string.Empty;


			// Three cases: checked with a field picked stores the field name, unchecked clears it,
			// and checked with no field picked leaves the rule's old value.
			if (chkSetFlagToCoupled.Checked && (cbField.SelectedIndex != -1))
			{
				Rule.SetFlagToCoupled = cbField.SelectedItem as string;
			}
			else if (!chkSetFlagToCoupled.Checked)
			{
				Rule.SetFlagToCoupled = string.Empty;
			}

		}

		string getText(string key)
		{
			return getText(key, string.Empty);
		}

		/// <summary>
		/// The key is prefixed with AGSettingsWizard.OptionsPage.; a missing language manager or an
		/// empty translation returns def.
		/// </summary>
		string getText(string key, string def)
		{
			if (InstanceInfo.Infrastructure.LanguageManager != null)
			{
				string text = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.OptionsPage." + key);
				if (string.IsNullOrEmpty(text)) text = def;
				return text;
			}
			else
				return def;
		}

		void fillLanguages()
		{
			cbLanguageCode.Items.Clear();

			Language lang = InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguage();
			// With no translation, a default language named X gives the text "Základní jazyk: X";
			// the same string serves both as the empty-state text and as item 0.
			string empt = string.Format(getText("cbLanguageCode.EmptyText", "Základní jazyk: {0}"), lang.Name);
			cbLanguageCode.EmptyText = empt;
			cbLanguageCode.Items.Add(empt);

			// Languages follow the placeholder, so real languages start at index 1.
			InShopCollection langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
			foreach (Language l in langs)
			{
				cbLanguageCode.Items.Add(l);
			}
		}

		void fillComboFlags()
		{
			cbField.Items.Clear();

			foreach (string field in boolFields)
			{
				cbField.Items.Add(field);
			}
		}

		#region GUI Events

		/// <summary>
		/// Language items show their Name; the placeholder string is shown as it is.
		/// </summary>
		private void cbLanguageCode_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is Quaretix.InShop.BusinessLayer.Language)
			{
				e.Value = ((e.Value as Quaretix.InShop.BusinessLayer.Language).Name);
			}
		}

		private void cbLanguageCode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the placeholder; picking it resets the index to -1, which shows EmptyText
			// and raises this handler again with no item, and that second pass disables and
			// unticks the checkbox.
			if (cbLanguageCode.SelectedIndex == 0)
			{
				cbLanguageCode.SelectedIndex = -1;
				return;
			}

			Quaretix.InShop.BusinessLayer.Language lang = cbLanguageCode.SelectedItem as Quaretix.InShop.BusinessLayer.Language;

			bool oldEnable = chkUseDefLanguage.Enabled;
			chkUseDefLanguage.Enabled = (lang != null);

			if (!chkUseDefLanguage.Enabled) chkUseDefLanguage.Checked = false;
			// The checkbox is ticked by default when a language is chosen after none was;
			// switching between languages keeps the user's choice.
			if (!oldEnable && chkUseDefLanguage.Enabled) chkUseDefLanguage.Checked = true;
		}

		private void OptionsPage_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F5)
			{
			}
		}

		private void cbField_Format(object sender, ListControlConvertEventArgs e)
		{
			if ((e.Value != null) && (e.Value is string))
			{
				string text = e.Value.ToString();
				// A field without a translation shows its own name.
				string caption = getText("Field." + text, text);
				e.Value = caption;
			}
		}

		#endregion GUI Events

	}
}
