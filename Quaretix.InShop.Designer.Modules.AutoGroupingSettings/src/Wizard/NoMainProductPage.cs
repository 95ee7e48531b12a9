/*
 * Wizard page where the user picks the coupling significance that the grouping rule stores when
 * grouped products get no single main product. The constructor fills the combo box with four
 * significance values. Shown copies the rule's current value into the combo, and only after that
 * does Validate write the selection back into the rule. Both next-page keys lead to the
 * grouping-conditions page.
 */
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.WizardModule;
using static Quaretix.InShop.BusinessLayer.CoupledProduct;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	public partial class NoMainProductPage : UserControl, IWizardPage
	{
		DefaultWizard _wizard = null;
		/// <summary>
		/// Set by Shown; until then Validate leaves the rule untouched, so a page that was never
		/// displayed cannot overwrite the rule's value.
		/// </summary>
		bool _initialized = false;

		public NoMainProductPage()
		{
			InitializeComponent();
			fillComboSignificance();
		}

		#region IWizardPage Members

		public string PageKey
		{
			get { return "NoMainProductOptions"; }
		}

		public string MainNextPageKey
		{
			get { return GroupingConditionsPage.Key; }
		}

		public string NextPageKey
		{
			get { return GroupingConditionsPage.Key; }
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

		public bool EmptyPage
		{
			get { return false; }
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
			get { return true; }
		}

		public string HelpKeyword
		{
			get { return "GroupingValue"; }
		}

		public ValidationResult ValidAndSave()
		{
			return Validate();
		}

		public ValidationResult Validate()
		{
			ValidationResult vr = new ValidationResult();
			vr.Result = true;

			if (_initialized)
			{
				// With nothing selected, the rule falls back to cspUpload, the first item in the
				// list.
				if ((cbSignificance.SelectedItem != null) && (cbSignificance.SelectedItem is EnumCoupledSignficance))
					Rule.CoupledSignificance = (EnumCoupledSignficance)cbSignificance.SelectedItem;
				else
					Rule.CoupledSignificance = EnumCoupledSignficance.cspUpload;
			}

			return vr;
		}

		public void Shown()
		{
			// Rule is read here, so Wizard has to be assigned before Shown is called.
			cbSignificance.SelectedItem = Rule.CoupledSignificance;
			_initialized = true;
		}

		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Null while no wizard is assigned; otherwise the rule held by the wizard, read through
		/// GroupingRuleWizard.
		/// </summary>
		public Quaretix.InShop.Modules.Custom.AutoGrouping.GroupingRule Rule
		{
			get { return (_wizard != null) ? (_wizard as GroupingRuleWizard).Rule : null; }
		}

		string getText(string key)
		{
			return getText(key, string.Empty);
		}

		/// <summary>
		/// Looks the key up under the AGSettingsWizard.NoMainProduct. prefix; a missing language
		/// manager or an empty translation yields def, which the one-argument overload passes as an
		/// empty string.
		/// </summary>
		string getText(string key, string def)
		{
			if (InstanceInfo.Infrastructure.LanguageManager != null)
			{
				string text = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.NoMainProduct." + key);
				if (string.IsNullOrEmpty(text)) text = def;
				return text;
			}
			else
				return def;
		}

		void fillComboSignificance()
		{
			cbSignificance.Items.Clear();
			cbSignificance.Items.Add(EnumCoupledSignficance.cspUpload);
			cbSignificance.Items.Add(EnumCoupledSignficance.cspMain);
			cbSignificance.Items.Add(EnumCoupledSignficance.cspRelated);
			cbSignificance.Items.Add(EnumCoupledSignficance.cspNeeded);
		}

		/// <summary>
		/// Shows each enum value by a localized caption, e.g. cspMain looks up Significance.cspMain
		/// and falls back to the text cspMain.
		/// </summary>
		private void cbSignificance_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is EnumCoupledSignficance)
			{
				EnumCoupledSignficance sign = (EnumCoupledSignficance)e.Value;
				string text = sign.ToString();
				string caption = getText("Significance." + text, text);
				e.Value = caption;
			}
		}
	}
}
