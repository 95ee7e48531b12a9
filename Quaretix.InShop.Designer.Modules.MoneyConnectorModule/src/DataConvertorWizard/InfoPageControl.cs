/*
 * Implements the first page of the data conversion wizard, which asks whether data from the old
 * connection should be converted. The page's only state is the pair of radio buttons. NextPageKey
 * reads them when the wizard asks for the next page and sends it either to the conversion page or
 * straight to the confirmation page. Validation always passes and closing is always allowed. The
 * link asks the owning wizard to show help for this page.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.DataConvertorWizard;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
    [Localisation(ControlName = "MoneyS3InfoPageControl", TableName = "ESTextTable")]
    public partial class InfoPageControl : UserControl, IWizardPage
    {
        /// <summary>
        /// Set by the owning wizard through the Wizard property and read by the link handler. It is
        /// null until assigned.
        /// </summary>
        private WizardModule.DefaultWizard _wizard;

        public InfoPageControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the child controls exist when their texts are
            // localized.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region IWizardPage Members

        public static string Key { get { return "InfoPageControl"; } }
        public string PageKey
        {
            get { return Key; }
        }
        public string PageCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "PageCaption"); }
        }
        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NavigatorCaption"); }
        }
        public string MainNextPageKey
        {
            get { return ConvertPageControl.Key; }
        }
        public string NextPageKey
        {
            // With the default selection (rdbYesConvert checked in the designer) this returns
            // ConvertPageControl.Key. Choosing the other radio button makes it return
            // ConfirmPageControl.Key.
            get { return rdbYesConvert.Checked ? MainNextPageKey : ConfirmPageControl.Key; }
        }
        public WizardModule.DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }
        public bool CanClose
        {
            get { return true; }
        }
        public WizardModule.ValidationResult ValidAndSave()
        {
            return Validate();
        }
        public WizardModule.ValidationResult Validate()
        {
            return new WizardModule.ValidationResult();
        }
        public string HelpKeyword
        {
            get
            {
                return "money original connection";
            }
        }
        public void Shown() { }
        public void WizardClosing(object sender, FormClosingEventArgs e){}

        #endregion

        /// <summary>
        /// When the selection switches, both radio buttons raise CheckedChanged. Because of that,
        /// each handler sets both buttons' visibility rather than only its own.
        /// </summary>
        private void rdbYesConvert_CheckedChanged(object sender, EventArgs e)
        {
            btnYes.Visible = true;
            btnNo.Visible = false;
        }

        private void rdbNoConvert_CheckedChanged(object sender, EventArgs e)
        {
            btnYes.Visible = false;
            btnNo.Visible = true;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Wizard.ShowWizardPageHelp();
        }
    }
}
