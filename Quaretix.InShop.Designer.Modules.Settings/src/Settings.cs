/*
 * Plugs a settings module into the designer. It adds eight entries to the agenda tree, builds one
 * ModuleControl on demand, reloads its settings on Show, and saves and disposes it on
 * DisposingInstance. All state sits in the static InstanceInfo, so InitInfrastructure must run
 * before CreateTreeItems or InvokeMethod, and CreatingInstance must run before Show.
 * TabIDAttribute is a small class-level attribute that carries an integer tab number.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Holds no instance fields; every Settings object reads and writes the same static
    /// InstanceInfo, so all of them share one control and one infrastructure.
    /// </summary>
    public class Settings : IRestrictedDesignerModule
    {

        /// <summary> Module unique identifier. </summary> 
        public Guid ModuleUniqueID { get { return new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"); } }
        /// <summary>
        /// Taken from the runtime type, so a derived class would report its own name rather than
        /// "Settings".
        /// </summary>
        public string ModuleName { get { return this.GetType().Name; } }
        public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.Single; } }
        public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.normal; } }

        /// <summary>
        /// Returns whatever InstanceInfo.Instance currently holds: null before CreatingInstance and
        /// again after DisposingInstance.
        /// </summary>
        public UserControl ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null) return null;
                return InstanceInfo.Instance;
            }
        }

        //Určuje zda lze na pozadí odstranit instanci modulu (znovunačíst pomocí CreatingInstance)
        public bool CanDispose { get { return true; } }


        #region Tvorba modulu
        /// <summary> Initialization of module. </summary> 
        /// <param name="infrastructure">The infrastructure of InShop designer.</param> 
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // These three values are what CreateTreeItems reads for language strings and the
            // module ID, and what InvokeMethod uses to log exceptions.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }


        /// <summary>
        /// The module contributes no menu items.
        /// </summary>
        public void CreateMenuItems(
            Quaretix.InShop.Designer.Modules.Menu.MenuItems menuItems)
        {
        }

        /// <summary>
        /// Each block builds the tooltip from key + ".ToolTip" and the keywords through
        /// getKeywords, then adds a TreeItemInfo whose numeric arguments are passed through
        /// unchanged. Captions come from numeric language IDs, except for TempProductReservations
        /// and GDPRSetting, which look up the key string itself.
        /// </summary>
        public void CreateTreeItems(Quaretix.InShop.Designer.Modules.Menu.TreeItems treeItems)
        {
            string key = "SettingsModule.AgendTreeItem.Communication";
            string tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            string[] keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900100,
                    990,
                    100,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(1164),
                    tip,
                    keywords,
                    Resources.komunikace_se_serverem_strom
                    )
                );


            key = "SettingsModule.AgendTreeItem.Dataexchange";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900110,
                    990,
                    200,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(1531),
                    tip,
                    keywords,
                    Resources.nastaveni_datove_vymeny_strom
                    )
                );

            key = "SettingsModule.AgendTreeItem.OrderSetting";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900120,
                    600000300,
                    3000,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2232),
                    tip,
                    keywords,
                    Resources.cislovani_objednavek_strom
                    )
                );

            key = "SettingsModule.AgendTreeItem.PriceRounding";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900130,
                    10002,
                    3000,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2233),
                    tip,
                    keywords,
                    Resources.pravidla_vypoctu_cen_strom
                    )
                );

            key = "SettingsModule.AgendTreeItem.TempProductReservations";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            // This is the only tree item that passes the extra string argument "5.0.5".
            treeItems.Items.Add(new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900170,
                    600000300,
                    3100,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(key),
                    tip,
                    keywords,
                    Resources.kostka,
                    "5.0.5"
                    )
                );

            key = "SettingsModule.AgendTreeItem.SEO";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900140,
                    100001,
                    60,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2055),
                    tip,
                    keywords,
                    Resources.seo_strom
                    )
                );

            key = "SettingsModule.AgendTreeItem.ESSetting";
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900150,
                    2000,
                    50010,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2142), // Nastaveni e-shopu
                    tip,
                    keywords,
                    Resources.settings2
                    )
                );

            key = "SettingsModule.AgendTreeItem.GDPRSetting";
            // The caption is fetched before the tooltip by the same key. The entry reuses the
            // settings2 icon from the e-shop settings item.
            string lng = InstanceInfo.Infrastructure.LanguageManager.GetString(key);
            tip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(
                new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    900200,
                    888000000,
                    1,
                    lng, // GDPR
                    tip,
                    keywords,
                    Resources.settings2
                    )
                );
        }

        /// <summary>
        /// Builds a language key and turns its text into a keyword array. For
        /// "SettingsModule.AgendTreeItem.SEO", the key does not contain "keywords" and does not end
        /// with ".", so it becomes "SettingsModule.AgendTreeItem.SEO.Keywords".
        /// </summary>
        private string[] getKeywords(string key)
        {
            // The check runs on a lowercased copy, so a key that already contains "Keywords" in
            // any casing is used unchanged.
            if (!key.ToLower().Contains("keywords"))
            {
                if (!key.EndsWith(".")) key += ".";
                key += "Keywords";
            }

            // If this returns null or an empty string, the method returns null, and TreeItemInfo
            // then receives null keywords.
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString(key);

            if (!string.IsNullOrEmpty(keywords))
            {
                // ", " is replaced first so a single space after a comma is dropped. Example: "a,
                // b,c" becomes "a;b,c", then "a;b;c", which splits into three items. Other spaces
                // survive: "a ,b" gives "a " and "b".
                keywords = keywords.Replace(", ", ";").Replace(',', ';');

                // Empty segments are kept, so "a;;b" yields three entries, the middle one empty.
                string[] output = keywords.Split(new char[] { ';' });
                return output;
            }
            return null;
        }



        /// <summary>
        /// The module contributes no toolbars.
        /// </summary>
        public void CreateToolBars(
            Quaretix.InShop.Designer.Modules.Menu.ToolBars toolBars)
        {
        }

        /// <summary> Method for creating instance of contained user control. </summary> 
        /// <returns>True if successful, false otherwise.</returns> 
        public bool CreatingInstance()
        {
            // The control is created only when none exists, so repeated calls reuse it. The method
            // reports success in every case.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        /// <summary> Show user control. </summary> 
        /// <returns>True if successful, false otherwise.</returns> 
        public bool Show(ScrollableControl clientArea)
        {
            // Requires CreatingInstance to have run first. The settings are reloaded on every
            // Show, so the control reflects stored values each time it appears.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.LoadSettings();
            return true;
        }


        /// <summary> Disposing of module instance. </summary> 
        public bool DisposingInstance()
        {
            // The host may call this in the background because CanDispose is true. Afterwards
            // CreatingInstance builds a fresh control.
            if (InstanceInfo.Instance != null)
            {
                // The lock on the control object serializes this teardown with any other code that
                // locks the same instance.
                lock (InstanceInfo.Instance)
                {
                    // Saving comes before Dispose so the control is still intact while its values
                    // are written. Clearing the field afterwards lets ClientInstance report null
                    // and CreatingInstance start over.
                    InstanceInfo.Instance.SaveSettings();
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        /// <summary> Call module method with specified parameters </summary> 
        /// <param name="methodName">Name of method.</param>
        /// <param name="parameters">Parameters of method.</param>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // The name "RefreshData" first triggers a settings reload. Then every call, including
            // RefreshData, is forwarded to a new MethodInvoker, and its result is returned.
            MethodInvoker invoker;
            try
            {
                // If the control implements ISettingsInterface, the reload goes through that
                // interface; otherwise it goes through ModuleControl's own LoadSettings. No reload
                // happens while the control is null.
                if (methodName == "RefreshData" && InstanceInfo.Instance != null && InstanceInfo.Instance is ISettingsInterface)
                {
                    ((ISettingsInterface)InstanceInfo.Instance).LoadSettings();
                }
                else
                    if (methodName == "RefreshData" && InstanceInfo.Instance != null)
                {
                    InstanceInfo.Instance.LoadSettings();
                }
            }
            catch (Exception ex)
            {
                // A reload failure is logged and swallowed, so the call below is still forwarded.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }


        /// <summary>
        /// Definuje funkční třídy, ke kterým se tato agenda váže (vyžaduje autorizaci se zadaným právem)
        /// </summary>
        public string[] FunctionClasses { get; set; }
            = new string[] {
                                                                                     "MANAGER.SETTING",
                                                                                     "MANAGER.SETTING.CHANGE"};
        #endregion
    }

    /// <summary>
    /// Vlastnost, pomocí níž se identifikuje číslo záložky, na kterou se může přímo referencovat
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TabIDAttribute : Attribute
    {
        /// <summary>
        /// Starts at 0, but the only constructor always overwrites it. The public setter allows
        /// later changes.
        /// </summary>
        int tabID = 0;

        /// <summary>
        /// Nastaví hodnotu vlastnosti.
        /// </summary>
        /// <param name="tabID"></param>
        public TabIDAttribute(int tabID)
        {
            this.tabID = tabID;
        }

        /// <summary>
        /// Zjistí, nebo nastaví hodnotu ID záložky.
        /// </summary>
        public int TabID { get { return tabID; } set { tabID = value; } }
    }

}
