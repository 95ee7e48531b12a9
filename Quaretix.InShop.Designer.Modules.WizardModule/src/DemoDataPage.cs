/*
 * Provides the wizard page that offers to fill in demo data. Its button hands that work to the
 * AboutBox module through InstanceInfo.Invoker. The page never branches and always moves on to
 * BasicSettings. Validation always returns a new ValidationResult that this page sets no error on,
 * and CanClose is always true, so the page does not hold up navigation or closing. Texts come from
 * the shared LanguageManager twice: once through LocalizeControl in the constructor and again on
 * Load for the button and the description label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Settings;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    [Localisation(TableName = "Wizards", ControlName = "FirstRunWizard.DemoDataPage")]

    public partial class DemoDataPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Load sets this to false while it writes control texts, so cbDontShowAgain_CheckedChanged
        /// ignores changes made by code. Load sets it back to true at the end.
        /// </summary>
        private bool enableEvents = true;
        private DefaultWizard _wizard;
        private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";
        /// <summary>
        /// The first placeholder takes the machine name and the second the user name. For example,
        /// PC1 and user1 give DontShowFirstRunWizardAgain.PC1.user1, which makes one key per
        /// computer and user pair.
        /// </summary>
        private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";
        #region IWizardPage Members
        public static string Key { get { return "DemoDataPage"; } }

        public string PageKey
        {
            get { return DemoDataPage.Key; }
        }

        public string PageCaption
        {
            // This is the same localized string, id 3600, that FirstRunWizard uses in its window
            // title and DefaultCaption.
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3600); }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4512); }

        }

        public string MainNextPageKey
        {
            get { return BasicSettings.Key; }
        }

        public string NextPageKey
        {
            // There is no branching here: the next page is always MainNextPageKey, which is
            // BasicSettings.
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public ValidationResult ValidAndSave()
        {
            // This page has no input to store, so saving is the same as validating.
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
        }

        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {

_ = sender;
_ = e;
        }

        #endregion

        public DemoDataPage()
        {
            InitializeComponent();
            // The guard lets construction succeed when Infrastructure or its LanguageManager is
            // null. Load later reads both without this check.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region EventHandlers

        private void WizardPageStart_Load(object sender, EventArgs e)
        {

_ = sender;
_ = e;
            enableEvents = false;

            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.SQLConfig != null)
            {
                string configPath = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
                string showWizardUserProperty = string.Format(SHOW_WIZARD_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
            }
            // Load runs after the constructor, so these two texts replace whatever LocalizeControl
            // assigned to them.
            btnFillDemoData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4502);
            lbFillDemoData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4499);
            enableEvents = true;
        }

        private void cbDontShowAgain_CheckedChanged(object sender, EventArgs e)
        {

            _ = sender;
            _ = e;
            if (enableEvents)
            {
                if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.SQLConfig != null)
                {
                    string showWizardUserProperty = string.Format(SHOW_WIZARD_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
                    // This commits pending SQLConfig changes. It runs only for changes made
                    // outside Load, when enableEvents is true, and only when configuration is
                    // available.
                    InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
                }
            }
        }

        private void btnFillDemoData_Click(object sender, EventArgs e)
        {
            _ = sender;
            _ = e;
            // The demo data filling itself runs in the AboutBox module and is called by module and
            // method name as strings. Renaming either one there breaks this button without any
            // compile-time error.
            InstanceInfo.Invoker.InvokeModuleMethod("AboutBox", "FillDemoData");
 
        }
        #endregion

        /// <summary>
        /// While the pointer is over a PictureBox, its image becomes Help_16x16. Senders of any
        /// other type are left unchanged.
        /// </summary>
        private void hlpName_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_16x16;
        }

        /// <summary>
        /// When the pointer leaves, the PictureBox gets Help_grey_16x16 back, undoing the hover
        /// swap.
        /// </summary>
        private void hlpName_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_grey_16x16;
        }
    }
}
