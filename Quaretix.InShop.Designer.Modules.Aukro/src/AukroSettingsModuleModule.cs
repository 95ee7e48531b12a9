using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Controls;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Designer module that shows the client control held in InstanceInfo.Instance.
    /// InitInfrastructure must run before Show, because Show relies on InstanceInfo.Infrastructure
    /// and InstanceInfo.Invoker.
    /// </summary>
    public class AukroSettingsModuleModule : IDesignerModule
    {
        #region IDesignerModule Members

        /// <summary>
        /// Unikatni ID aktualniho modulu.
        /// </summary>
        public Guid ModuleUniqueID
        {
            // A new Guid is built on every read, always from the same string, so the ID stays the
            // same.
            get { return new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"); }
        }

        /// <summary>
        /// Nazev modulu.
        /// </summary>
        public string ModuleName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Typ instance modulu.
        /// </summary>
        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.ClassicModule; }
        }

        /// <summary>
        /// Layout modulu.
        /// </summary>
        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.Advanced; }
        }

        /// <summary>
        /// Instance klientske casti modulu.
        /// </summary>
        public UserControl ClientInstance
        {
            get { return InstanceInfo.Instance; }
        }

        /// <summary>
        /// Urcuje, zda je mozne instanci modulu zavrit.
        /// </summary>
        public bool CanDispose
        {
            get { return true; }
        }

        /// <summary>
        /// Provadi inicializace zakladnich informaci.
        /// </summary>
        /// <param name="infrastructure"></param>
        /// <param name="moduleInstance"></param>
        /// <param name="invoker"></param>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
            // the exchange window (ExchangeForm, the deals' download and the auctions' upload) reads the Designer's
            // infrastructure from the exchange module's InstanceInfo
            Exchange.InstanceInfo.Infrastructure = infrastructure;
        }

        /// <summary>
        /// Metoda je volana pro vytvoreni polozek hlavniho menu.
        /// </summary>
        /// <param name="menuItems"></param>
        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        /// <summary>
        /// Metoda je volana pro vytvoreni polozek stromove struktury.
        /// </summary>
        /// <param name="treeItems"></param>
        public void CreateTreeItems(TreeItems treeItems)
        {
            // the auctions (ModuleControl.CreateTab: any item but the deals) among the marketing agendas, the deals
            // (151003) under them
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, AuctionsTreeItemID, 100001, 60,
                InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.AukceHeaderTitle), null, Properties.Resources.aukroitem));
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, DealsTreeItemID, AuctionsTreeItemID, 10,
                InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C4291_DealAuctions), null, Properties.Resources.aukroitem));
        }

        public const int AuctionsTreeItemID = 151001;
        public const int DealsTreeItemID = 151003;

        /// <summary>
        /// Metoda je volana pro vytvoreni toolbaru.
        /// </summary>
        /// <param name="toolBars"></param>
        public void CreateToolBars(ToolBars toolBars)
        {
        }

        /// <summary>
        /// Metoda je volana pred vytvorenim instance.
        /// </summary>
        /// <returns></returns>
        public bool CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        /// <summary>
        /// Metoda je volana pri zobrazeni modulu.
        /// </summary>
        /// <param name="clientArea"></param>
        /// <returns></returns>
        public bool Show(ScrollableControl clientArea)
        {
            // The order matters. Data is loaded first, then the shop domain is checked, then the
            // login data. Provider data is updated last so that it reflects any change made in the
            // provider settings. Show always returns true.
            InstanceInfo.Instance.UpdateGuiData();
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            if (!AuctionsCodebook.ValidDomain(AuctionsCodebook.GetShopDomain()))
            {
                if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(4262),
                    MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // This runs only if the user answers Yes; declining still lets the module open
                    // with an invalid domain.
                    InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"), "ShowTreeItem", 
                        new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100);
                }
            }
                
            if (!InstanceInfo.Instance.AuctionProvider.CheckFillLoginData())
                InstanceInfo.Instance.ShowProviderSettings();
            InstanceInfo.Instance.UpdateProvidersData();
            return true;
        }

        /// <summary>
        /// Metoda je volana pri uzavreni modulu.
        /// </summary>
        /// <returns></returns>
        public bool DisposingInstance()
        {
            // Clearing the reference after Dispose makes a second call do nothing.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        #endregion

        #region IModuleMethodsInvoker Members

        /// <summary>
        /// Metoda poskytuje informace o verejnych metodach rozhrani.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new MethodInvoker is created on every call, so no state carries over between
            // calls.
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }

        #endregion
    }
}
