/*
 * Wizard page choosing how each group of items relates to a main product: create new main
 * products, attach to existing ones, or use none. Shown derives the checked radio button from two
 * rule flags, CreateMainProductEnabled and MainSetting.IsMainProduct, and Validate, once the page
 * has been shown, writes the choice back through acceptData. That write-back also replaces the
 * page registered under "MainProductOptions" with the type matching the choice, so the next step
 * depends on the option picked here.
 */
using System;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard {
  [Localisation(ControlName="AGSettingsWizard.MainProductPage")]
  public partial class MainProductPage : UserControl, IWizardPage {
    private DefaultWizard _wizard = null;
    public bool _initialized = false;

    public MainProductPage() {
      InitializeComponent();
      this.UpdateGUI();
    }

    public GroupingRule Rule {
      get { return (_wizard != null ? (_wizard as GroupingRuleWizard).Rule : null); }
    }

    private void UpdateGUI() {
      if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
        InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
    }

    #region IWizardPage Members

    public static string Key {
      get {
        return "MainProductSelect";
      }
    }
    public string PageKey {
      get { return Key; }
    }
    public string MainNextPageKey {
      get {
        return "MainProductOptions";
      }
    }
    public string NextPageKey {
      // Whichever page currently holds the "MainProductOptions" key follows; acceptData decides
      // which type that is.
      get { return "MainProductOptions"; }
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
      // Adds no check of its own; its only effect is acceptData, run only after Shown.
      ValidationResult vr = new ValidationResult();

      if (_initialized)
        acceptData();

      return vr;
    }

    public void Shown() {
      // Flag mapping: Create true and IsMain true checks "new"; Create false and IsMain true
      // checks "existing"; IsMain false checks "none" whatever Create is. Every flag pair checks
      // exactly one button.
      rbNewMainProduct.Checked = Rule.CreateMainProductEnabled && Rule.MainSetting.IsMainProduct;
      rbExistingMainProduct.Checked = !Rule.CreateMainProductEnabled && Rule.MainSetting.IsMainProduct;
      rbNoMainProduct.Checked = !Rule.MainSetting.IsMainProduct;

      _initialized = true;
    }

    public void WizardClosing(object sender, FormClosingEventArgs e) {
    }

    #endregion

    private void acceptData() {
      // Each branch puts the page type for the chosen option under "MainProductOptions", so Next
      // shows that option's settings page.
      if (rbNewMainProduct.Checked) {
        Wizard.ReplacePage("MainProductOptions", typeof(NewMainProductPage));
      } else
      if (rbExistingMainProduct.Checked) {
        Wizard.ReplacePage("MainProductOptions", typeof(ExistingMainProductPage));
      } else {
        Wizard.ReplacePage("MainProductOptions", typeof(NoMainProductPage));
      }

      // Writes the flags so that Shown maps them back to the same button next time: new sets
      // Create and IsMain true, existing sets Create false and IsMain true, none sets both false.
      if (rbNewMainProduct.Checked) {
        Rule.CreateMainProductEnabled = true;
        Rule.MainSetting.IsMainProduct = true;
        Rule.HideCoupled = true;
        // An existing NewMainSetting is kept when this option is chosen again, so earlier edits
        // survive; the other two options set it to null.
        if (Rule.MainSetting.NewMainSetting == null)
          Rule.MainSetting.NewMainSetting = new NewMainSetting();
      } else if (rbExistingMainProduct.Checked) {
          Rule.CreateMainProductEnabled = false;
          Rule.MainSetting.IsMainProduct = true;
          Rule.HideCoupled = true;
          Rule.MainSetting.NewMainSetting = null;
      } else {
          Rule.CreateMainProductEnabled = false;
          // HideCoupled is true for both main-product options and false only when there is no main
          // product.
          Rule.HideCoupled = false;
          Rule.MainSetting.IsMainProduct = false;
          Rule.MainSetting.NewMainSetting = null;
      }
    }

    private string getText(string key) {
      return this.getText(key, String.Empty);
    }

    private string getText(string key, string def) {
      // As on GroupingValuePage, only the language manager is null-checked, and null or empty
      // texts fall back to def.
      if (InstanceInfo.Infrastructure.LanguageManager != null) {
        string s = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.MainProductPage." + key);
        if (String.IsNullOrEmpty(s))
          s = def;
        return s;
      }
      return def;
    }

  }
}
