using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule.DataProtection;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public interface IWizardPage
    {
        /// <summary>
        /// Other pages name a page by this key in MainNextPageKey and NextPageKey, so it must stay
        /// unique.
        /// </summary>
        string PageKey { get; }
        string MainNextPageKey { get; }
        string NextPageKey { get; }
        DefaultWizard Wizard { get; set; }
        string PageCaption { get; }
        string NavigatorCaption { get; }
        bool CanClose { get; }
        string HelpKeyword { get; }
        ValidationResult ValidAndSave();
        ValidationResult Validate();
        void Shown();
        void WizardClosing(object sender, FormClosingEventArgs e);
    }
    /// <summary>
    /// A page of this kind only defines transitions between pages and has no other function.
    /// </summary>
    public interface IWizardPageEmpty : IWizardPageExtend
    {
        /// <summary>
        /// Jedná se o stránku typu <see cref="WizardPageEmptyPage"/> stránka nemá žádné jiné funkce než pro definici přechodů mezi stránkami
        /// </summary>
        bool EmptyPage { get; }
    }

    /// <summary>
    /// Adds two save-behaviour flags for moving to the next page and closing the wizard.
    /// </summary>
    public interface IWizardPageExtend : IWizardPage
    {
        bool CallSaveOnNextPage { get; }

        bool NotCallSaveOnCloseWizard { get; }
    }
}
