/*
 * Hosts the wizard that edits one GroupingRule: the constructor builds and localises the form, and
 * OnLoad registers the pages in navigator order and then starts the wizard. Each page reaches the
 * shared rule by casting its Wizard back to this class and reading Rule.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard {
  public partial class GroupingRuleWizard : DefaultWizard {
    /// <summary>
    /// Starts as an empty rule, so pages have a rule to edit even if no caller assigns one.
    /// </summary>
    private GroupingRule _rule = new GroupingRule();
    public GroupingRuleWizard() {
      this.InitializeComponent();
      this.UpdateGUI();
    }

    private void UpdateGUI() {
      if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
        InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
    }

    public GroupingRule Rule {
      get { return _rule; }
      set { _rule = value; }
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      this.SaveUnfinishedEnabled = false;
      NavigatorWidth += 20;
      this.AddWizardPage(new GroupingValuePage());
      this.AddWizardPage(new MainProductPage());
      this.AddWizardPage(new NewMainProductPage());
      // These two are added hidden; MainProductPage later calls ReplacePage with the
      // "MainProductOptions" key and one of these types, depending on the option chosen.
      this.AddHiddenWizardPage(new ExistingMainProductPage());
      this.AddHiddenWizardPage(new NoMainProductPage());
      this.AddWizardPage(new GroupingConditionsPage());
      this.AddWizardPage(new PropertyBindingsPage());
      this.AddWizardPage(new OptionsPage());

      this.StartWizard();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

  }
}
