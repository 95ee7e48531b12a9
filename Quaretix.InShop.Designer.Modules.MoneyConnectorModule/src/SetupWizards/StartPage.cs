/*
 * Serves as the first page of a setup wizard and only shows a fixed text. It has no input, so
 * validation always returns a new ValidationResult and saving does nothing beyond that. The wizard
 * always goes on from here to CommunicationPage.
 */
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards
{
    /// <summary>
    /// First page of the Money S3 setup wizard: what the setup asks for next (the program, agenda and year).
    /// </summary>
    public class StartPage : UserControl, IWizardPage
    {
        public StartPage()
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = "Průvodce nastaví propojení s Money S3: cestu k programu, heslo, agendu a účetní rok, ze kterých se budou přenášet zásoby, adresář a objednávky."
            });
        }

        /// <summary>
        /// The key is static so the wizard and other pages can name this page without an instance.
        /// PageKey returns the same text.
        /// </summary>
        public static string Key { get { return "StartPage"; } }

        public string PageKey { get { return Key; } }

        public string MainNextPageKey { get { return CommunicationPage.Key; } }

        /// <summary>
        /// There is no branching: the next page is always the main next page, CommunicationPage.
        /// </summary>
        public string NextPageKey { get { return MainNextPageKey; } }

        public DefaultWizard Wizard { get; set; }

        public string PageCaption { get { return "Nastavení propojení s Money S3"; } }

        public string NavigatorCaption { get { return "Úvod"; } }

        public bool CanClose { get { return true; } }

        public string HelpKeyword { get { return string.Empty; } }

        public ValidationResult ValidAndSave()
        {
            // The page holds nothing to store, so "valid and save" is just the validation.
            return Validate();
        }

        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        public void Shown()
        {
        }

        /// <summary>
        /// The closing event is left untouched, so this page never cancels closing the wizard.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
