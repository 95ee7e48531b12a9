/*
 * Wizard page where the user picks the field whose value related items must share. Shown passes
 * the owning wizard's Rule.GroupingValue to a FieldValueControl and marks the page initialised;
 * Validate then fails while GroupingValueField is null or empty and returns a localised message.
 * Texts are looked up under the "AGSettingsWizard.GroupingValuePage." prefix, with a default used
 * when no text is found.
 */
using System;
using System.Text;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard {
  [Localisation(ControlName="AGSettingsWizard.GroupingValuePage")]
  public partial class GroupingValuePage : UserControl, IWizardPage {
    private DefaultWizard _wizard = null;
    public bool _initialized = false;

    public GroupingValuePage() {
      InitializeComponent();
      this.UpdateGUI();
    }

    public GroupingRule Rule {
      // Null before the wizard assigns Wizard; after that the host is expected to be a
      // GroupingRuleWizard, whose single rule all pages share.
      get { return (_wizard != null ? (_wizard as GroupingRuleWizard).Rule : null); }
    }

    private void UpdateGUI() {
      if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
        InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
    }

    #region IWizardPage Members

    public static string Key {
      get {
        return "GroupingValuePage";
      }
    }
    public string PageKey {
      get { return Key; }
    }
    public string MainNextPageKey {
      get {
        return "MainProductSelect";
      }
    }
    public string NextPageKey {
      // This is MainProductPage.Key, so the main-product choice follows this page.
      get { return "MainProductSelect"; }
    }
    public DefaultWizard Wizard {
      get { return _wizard; }
      set { _wizard = value; }
    }

    public string PageCaption {
      get {
        return this.getText("PageCaption");
      }
    }

    public string NavigatorCaption {
      get {
        return this.getText("NavigatorCaption");
      }
    }

    public bool CanClose {
      get {
        return true;
      }
    }
    public string HelpKeyword {
      get { return "GroupingValue"; }
    }

    public ValidationResult ValidAndSave() {
      ValidationResult vr = this.Validate();
      return vr;
    }

    public ValidationResult Validate() {
      ValidationResult vr = new ValidationResult();
      vr.Result = true;

      // Needs Wizard set and Rule.GroupingValue non-null. Before Shown has run, a missing field
      // still fails validation but the control is not marked.
      if (string.IsNullOrEmpty(Rule.GroupingValue.GroupingValueField)) {
        if (_initialized)
          fieldValueControl1.SetFieldMissing(true);
        vr.Result = false;
        // The second argument is used when the language manager is absent or has no text for the
        // key.
        vr.ResultMsg = getText("errGroupingFieldMissing", "Pole obsahující společnou hodnotu musí být zadáno!");
      }
      else
        fieldValueControl1.SetFieldMissing(false);

      if (_initialized)
        acceptData();

      return vr;
    }

    public void Shown() {
      // Loads the rule's grouping-value setting into the control; only after this does Validate
      // mark the control or call acceptData.
      this.fieldValueControl1.Setting = Rule.GroupingValue;
      _initialized = true;
    }

    public void WizardClosing(object sender, FormClosingEventArgs e) {
    }

    #endregion

    private void acceptData() {
    }

    private string getText(string key) {
      return this.getText(key, String.Empty);
    }

    private string getText(string key, string def) {
      // Only the language manager is null-checked here, so InstanceInfo.Infrastructure itself must
      // already be non-null.
      if (InstanceInfo.Infrastructure.LanguageManager != null) {
        string s = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.GroupingValuePage." + key);
        // Null and empty lookups both fall back to def; getText(key) passes String.Empty, so
        // untranslated captions come out empty.
        if (String.IsNullOrEmpty(s))
          s = def;
        return s;
      }
      return def;
    }

    private void GroupingValuePage_Load(object sender, EventArgs e) {
      
    }

    private void fieldValueControl1_DataChanged(object sender, EventArgs e) {
    }

  }
}
