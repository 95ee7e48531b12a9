/*
 * Holds the content panel module's shared static state: references to the panel control, the
 * invoker, the infrastructure and the module instance. It also holds the fixed tree item IDs that
 * MethodInvoker's link parsing maps agenda names onto.
 */
namespace Quaretix.InShop.Designer.Modules
{
    internal class InstanceInfo
    {
        /// <summary>
        /// MethodInvoker dereferences Instance and Infrastructure without null checks, so both must
        /// be assigned before any navigation call.
        /// </summary>
        public static ContentPanelControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public const int GoodsTreeItemId = 111003; // musí být v LayoutPanel.InitLayouts()

        public const int OrdersTreeItemId = 700100;
        public const int CustomersTreeItemId = 1002;

        public const int ServerConfigTagsTreeItemId = 600100200;
        /// <summary>
        /// Unlike most IDs here, this one and the delivering-parcel and Balikobot IDs are static
        /// fields rather than constants, so their current values are read at each lookup.
        /// </summary>
        public static int ServerUserTextsTreeItemId = 600100300;

        public const int CurrenciesTreeItemId = 2003;
        public const int CountriesTreeItemId = 2002;
        public const int LanguagesTreeItemId = 2001;
        public const int PriceListsTreeItemId = 500000100;
        public const int VatRatesTreeItemId = 2007;

        public const int PaymentsTreeItemId = 600000100;
        public const int DeliveryMethodsTreeItemId = 600000200;
        public static int DeliveringParcelsTreeItemId = 700101;
        public static int DeliveringParcelSetsTreeItemId = 700102;
        public static int BalikobotSettingTreeItemId = 7800001;
        public const int ProcessingReasonKindsItemId = 888000200;

        public const int SettingsOrdersTreeItemId = 900120;
        public const int SettingsCommunicationTreeItemId = 900100;
		public const int SettingsGDPRTreeItemId = 900200;


        /// <summary>
        /// Zjistí název aktuální SQLConfigModuleSection (konfigurační sekce modulu donačtené z DB), pro potřeby řádného čtení a zápisu konfigurace modulu
        /// </summary>
        /// <returns>Klíč pro SQLConfigModule.Section</returns>
        public static string GetSQLConfigModuleSectionName()
        {
            // Needs ModuleInstance to be assigned first; a module named ContentPanel gives the key
            // "Modules.ContentPanel".
            return string.Format("Modules.{0}", InstanceInfo.ModuleInstance.ModuleName);
        }
    }
}
