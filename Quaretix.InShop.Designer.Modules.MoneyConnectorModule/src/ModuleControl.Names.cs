namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    public partial class ModuleControl
    {
        /// <summary>
        /// Jmeno propojeni v textech zaloh a obnovy nastaveni.
        /// </summary>
        private readonly string moduleLabel = "Money S3";

        /// <summary>
        /// Jmeno modulu v navrhovanem jmenu souboru zalohy nastaveni.
        /// </summary>
        private readonly string moduleName = "MoneyConnectorModule";
    }
}
