/*
 * Keys naming the external-shop wizard pages; ViewRunning returns its key as the member's name.
 */
namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop
{
    public enum WizardPageKeys
    {
        #region Obecne
        ChoiceExternalShop,
        Information,
        GetData,
        ViewRunning
        #endregion Obecne
    }
}
