using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.StatusBar
{
    /// <summary>
    /// Metody modulu volane jmenem: hlavni okno jimi vypisuje do stavoveho radku prihlaseneho uzivatele, obchod, verzi,
    /// licenci, datovy sklad a informacni text (napr. pri ukonceni aplikace).
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void UpdateStatusLabelUserName(string userName)
        {
            InstanceInfo.Instance.UserName = userName;
        }

        public void UpdateStatusLabelShopName(string shopName)
        {
            InstanceInfo.Instance.ShopName = shopName;
        }

        public void UpdateStatusLabelVersion(string version)
        {
            InstanceInfo.Instance.Version = version;
        }

        public void UpdateStatusLabelLicence(string licence)
        {
            InstanceInfo.Instance.Licence = licence;
        }

        public void UpdateStatusLabelWarehouse(string warehouse)
        {
            InstanceInfo.Instance.Warehouse = warehouse;
        }

        public void UpdateStatusLabelInfo(string info)
        {
            InstanceInfo.Instance.Info = info;
        }
    }
}
