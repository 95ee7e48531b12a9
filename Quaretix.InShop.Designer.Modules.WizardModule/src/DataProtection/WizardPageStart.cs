/*
 * Start page of a wizard that plugs into the wizard through the IWizardPage contract. It localizes
 * itself when constructed and reads its captions from the language manager. It always leads to the
 * backup page and never blocks on validation. The wizard host must assign Wizard before calling
 * Shown, which uses it to unlock the next step.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Database;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
    #region --------------------WizardPageStart-----------------
    [Localisation(ControlName = "DataProtectionWizard.WizardPageStart", TableName = @"Wizards")]
    public partial class WizardPageStart : UserControl, IWizardPage
    {
        private const string CONFIG_SECTION_NAME = @"Modules.WizardModule.DataProtectionWizard";
        private bool enableEvents = true;
        private DefaultWizard _wizard;

        #region ------------- CONTROLS -------------
        #endregion
        #region ------------- INIT -------------

        public WizardPageStart()
        {
            InitializeComponent();
            // Localization is skipped when either the infrastructure or its language manager is
            // null, so the control can still be built without them.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }
        #endregion
        #region ------------- PROPERTIES -------------

        public static string Key
        {
            get { return @"WizardPageStart"; }
        }

        #endregion

        #region ------------- IWizardPage Members --------------

        public string PageKey
        {
            get { return Key; }
        }

        public string PageCaption
        {
            get { return getText(@"PageCaption"); }
        }

        public string NavigatorCaption
        {
            get { return getText(@"NavigatorCaption"); }
        }

        /// <summary>
        /// This is a fixed link to the backup page's static key, with no branching on page state.
        /// </summary>
        public string MainNextPageKey
        {
            get
            {
                return BackupPage.Key;
            }
        }

        public string NextPageKey
        {
            get
            {
                // The page has no alternative route, so the actual next page is always the main
                // one.
                return MainNextPageKey;
            }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }
        /// <summary>
        /// Saving adds nothing beyond validation, because this page holds no data to persist.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            // A fresh result is returned with nothing added to it, so this page never reports a
            // problem.
            ValidationResult result = new ValidationResult();
            return result;
        }

        public string HelpKeyword
        {
            get
            {
                return String.Empty;
            }
        }

        public void Shown()
        {
            // Wizard is dereferenced without a check, so the host must set it before showing the
            // page.
            Wizard.EnableMoveToNextStep();
        }

        public bool CanClose
        {
            get
            {
                return true;
            }
        }
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        #region ------------- EVENTS -------------

        private void WizardPageStart_Load(object sender, EventArgs e)
        {
            enableEvents = false;
            enableEvents = true;
        }

        private string getText(string key)
        {
            // The key is built from the page key, so for example "PageCaption" becomes
            // "DataProtectionWizard.WizardPageStart.PageCaption".
            return InstanceInfo.Infrastructure.LanguageManager.GetString("DataProtectionWizard." + PageKey + "." + key);
        }

        #endregion
    }
    #endregion
}
