/*
 * Runs the wizard's first page, which shows localized RTF help in a read-only box and a button
 * that opens the order page for a new shop. As an IWizardPage it reports its page keys to the
 * wizard and always points onward to ServerComunicationSettings, with no branching. Validation
 * collects nothing, so moving on depends only on the wizard. Setup happens in the constructor,
 * which localizes the control, and then in Load, which fills the texts. Any failure during Load is
 * logged and not shown to the user.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    [Localisation(ControlName = "FirstRunWizard.BasicInformation", TableName = "Wizards")]
    public partial class BasicInformation : UserControl, IWizardPage
    {
        private DefaultWizard _wizard;
        public BasicInformation()
        {
            // Localizes only when the infrastructure and its language manager exist, so the
            // control can still be built without them.
            InitializeComponent();
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        public static string Key { get { return "BasicInformation"; } }

        public string PageKey { get { return Key; } }

        public string PageCaption
        {
            get { return string.Empty; }
        }

        public string NavigatorCaption
        {
            // Unlike the constructor, this does not check for null, so it needs the language
            // manager to be present.
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(AVExtension3LngAll.Welcome); }
        }

        public string MainNextPageKey
        {
            get { return ServerComunicationSettings.Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }

        /// <summary>
        /// Stores nothing of its own and simply returns the result of Validate.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            // Returns a fresh result with nothing added to it.
            var result = new ValidationResult();
            return result;
        }

        public string HelpKeyword { get { return string.Empty; } }

        public void Shown() { }

        public bool CanClose { get { return true; } }

        public void WizardClosing(object sender, FormClosingEventArgs e) { }

        private void BasicInformation_Load(object sender, EventArgs e)
        {
            try
            {
                Dock = System.Windows.Forms.DockStyle.Fill;
                // The localized string must be valid RTF, or this assignment throws. Control then
                // jumps to the catch, so the button text and the ReadOnly flag are never set.
                rtbHelpForServer.Rtf = InstanceInfo.Infrastructure.LanguageManager.GetString(AVExtension3LngAll.WizzardInfoForServerCreate);
                btnCreateNewInShop.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(AVExtension3LngAll.WizzardInfoForServerCreateButton);
                rtbHelpForServer.ReadOnly = true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnCreateNewInShop_Click(object sender, EventArgs e)
        {
            Process helpFileDownloader = new Process();

            try
            {
                helpFileDownloader.StartInfo.FileName = @"http://www.store-order.example/order/Objednavka.aspx";
                // If starting the process throws, the catch shows an error dialog and logs the
                // exception.
                helpFileDownloader.Start();
            }
            catch (Exception ex)
            {
                // The localized error text is used as a format string, with the attempted file
                // name filling its placeholder.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(AVExtension3LngAll.Error), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(AVExtension3LngAll.WizardHelpCreateError), helpFileDownloader.StartInfo.FileName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void rtbHelpForServer_KeyUp(object sender, KeyEventArgs e)
        {
            // SelectionFont is null when the selection mixes fonts, so no style is applied in that
            // case.
            if (rtbHelpForServer.SelectionFont == null)
                return;

            if (e.Control && e.KeyCode == Keys.B)
            {
                rtbHelpForServer.SelectionFont = new System.Drawing.Font(rtbHelpForServer.SelectionFont, System.Drawing.FontStyle.Bold);
            }

            if (e.Control && e.KeyCode == Keys.I)
            {
                rtbHelpForServer.SelectionFont = new System.Drawing.Font(rtbHelpForServer.SelectionFont, System.Drawing.FontStyle.Italic);
            }

            if (e.Control && e.KeyCode == Keys.U)
            {
                rtbHelpForServer.SelectionFont = new System.Drawing.Font(rtbHelpForServer.SelectionFont, System.Drawing.FontStyle.Underline);
            }
        }
    }
}
