/*
 * Final page of the conversion wizard. It offers three radio buttons to choose whether an import
 * wizard, an export wizard or nothing follows. All three buttons sit in the same container, so
 * WinForms keeps exactly one of them checked. The page starts with "finish" selected. Every
 * navigation key points back to this page, and validation always passes without storing anything.
 * The caller reads the choice through OpenWizard.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.DataConvertorWizard
{
    /// <summary>
    /// Zaver prevodu: ktery pruvodce vymenou se ma potom otevrit (import, export, zadny).
    /// </summary>
    public class ConfirmPageControl : UserControl, IWizardPage
    {
        private readonly RadioButton rbImport = new RadioButton { Text = "Pokračovat importem z ekonomického systému", AutoSize = true, Location = new Point(10, 10) };
        private readonly RadioButton rbExport = new RadioButton { Text = "Pokračovat exportem do ekonomického systému", AutoSize = true, Location = new Point(10, 35) };
        /// <summary>
        /// Checked by default, so OpenWizard returns null unless the user actively chooses import
        /// or export.
        /// </summary>
        private readonly RadioButton rbNone = new RadioButton { Text = "Ukončit průvodce", AutoSize = true, Location = new Point(10, 60), Checked = true };

        public ConfirmPageControl(DesignerInfrastructure infrastructure)
        {
            Controls.Add(rbImport);
            Controls.Add(rbExport);
            Controls.Add(rbNone);
        }

        public static string Key { get { return "ConfirmPageControl"; } }

        public WizardMode? OpenWizard
        {
            // Returns Import if the import button is checked, else Export if the export button is
            // checked, otherwise null for the finish option.
            get { return rbImport.Checked ? WizardMode.Import : rbExport.Checked ? WizardMode.Export : (WizardMode?)null; }
        }

        public string PageKey { get { return Key; } }

        /// <summary>
        /// Both next-page keys return this page's own key, which makes it the last page in the
        /// chain.
        /// </summary>
        public string MainNextPageKey { get { return Key; } }

        public string NextPageKey { get { return Key; } }

        public DefaultWizard Wizard { get; set; }

        public string PageCaption { get { return "Dokončení převodu"; } }

        public string NavigatorCaption { get { return "Dokončení"; } }

        public bool CanClose { get { return true; } }

        public string HelpKeyword { get { return string.Empty; } }

        /// <summary>
        /// Delegates to Validate, which always returns a fresh ValidationResult, so the page never
        /// blocks closing and saves nothing.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        public void Shown()
        {
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
