/*
 * Contract for wizard pages: show notification, caption refresh, next-page choice, and access to
 * the shared infrastructure and owning Wizard.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
    interface IWizardPage
    {
        void PageShow(bool firstShow);
        void UpdateGUI();
        int GetNextPageIndex(bool nextBottonPressed);
        Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure { get; set; }
        Wizard Wizard { get; set; }
    }
}
