/*
 * Lets the current Windows user on the current computer opt out of the first-run wizard. On load
 * it reads the stored boolean from the SQL configuration into the check box, with change handling
 * switched off, and every later toggle by the user writes the value back and applies it at once.
 * As a wizard page it never blocks navigation: Validate returns an empty result, Shown enables the
 * next step, and the next page is the demo data page.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Uvodni stranka pruvodce prvnim spustenim: uvitani a volba "Priste nezobrazovat", ktera se uklada
    /// pro pocitac a uzivatele Windows (klic DontShowFirstRunWizardAgain.&lt;pocitac&gt;.&lt;uzivatel&gt;,
    /// jak ho cte WizardModule.ShowFirstRunWizardNeeded).
    /// </summary>
    [Localisation(ControlName = "FirstRunWizard.WizardPageStart", TableName = "Wizards")]
    public partial class WizardPageStart : UserControl, IWizardPage
    {
        /// <summary>
        /// Section shared with the code that decides whether to show the wizard; renaming it leaves
        /// values already stored under the old section unread.
        /// </summary>
        private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";
        /// <summary>
        /// Key per computer and per user; for example, machine "SHOP1" and user "clerk" give
        /// "DontShowFirstRunWizardAgain.SHOP1.clerk".
        /// </summary>
        private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";
        /// <summary>
        /// False while the Load handler sets the check box, so the CheckedChanged handler does not
        /// write back the value it has just read.
        /// </summary>
        private bool enableEvents = true;
        private DefaultWizard _wizard;

        public WizardPageStart()
        {
            InitializeComponent();
            // Localisation is skipped when the infrastructure or its language manager is not set
            // up, so the control can still be constructed without them.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region IWizardPage Members
        public static string Key { get { return "WizardPageStart"; } }

        public string PageKey
        {
            get { return WizardPageStart.Key; }
        }

        public string PageCaption
        {
            // The caption is looked up by numeric id, unlike NavigatorCaption, which is looked up
            // by control and key.
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3600); }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NavigatorCaption"); }
        }

        public string MainNextPageKey
        {
            get { return DemoDataPage.Key; }
        }

        /// <summary>
        /// This page has no branching, so the next page equals the main next page.
        /// </summary>
        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// There is nothing to validate or save at this point, because the check box is stored as
        /// soon as it changes.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        public void Shown()
        {
            // Next is enabled as soon as the page appears, because the page has no required input.
            Wizard.EnableMoveToNextStep();
        }

        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        #region EventHandlers
        private void WizardPageStart_Load(object sender, EventArgs e)
        {
            // Events are off while the stored value is assigned, and they are turned back on after
            // it.
            enableEvents = false;
            if (InstanceInfo.Infrastructure.SQLConfig != null)
            {
                string showWizardUserProperty = string.Format(SHOW_WIZARD_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
                // If the key has never been written, the check box keeps its designer default.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, showWizardUserProperty))
                    cbDontShowAgain.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(CONFIG_SECTION_NAME, showWizardUserProperty);
            }
            enableEvents = true;
        }

        private void cbDontShowAgain_CheckedChanged(object sender, EventArgs e)
        {
            // Skips the assignment made during Load; without SQL configuration the choice is not
            // stored.
            if (enableEvents && InstanceInfo.Infrastructure.SQLConfig != null)
            {
                string showWizardUserProperty = string.Format(SHOW_WIZARD_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(CONFIG_SECTION_NAME, showWizardUserProperty, cbDontShowAgain.Checked);
                // Changes are applied on every toggle, not deferred until the wizard finishes.
                InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            }
        }
        #endregion
    }
}
