using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;


using System.Resources;
using Quaretix.InShop.Designer.Modules.CustomerCommunication.Properties;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// Implementace modulu CustomerCommunication, který umožňuje editaci textových výstupů a různých grafických prvků
    /// </summary>
    public class Mailing : IRestrictedDesignerModule
    {
        
        /// <summary>
        /// A new Guid is built on every call, but always from the same constant, so callers get
        /// equal values.
        /// </summary>
        public Guid ModuleUniqueID // Unikátní GUID modulu
        {
            get { return new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D8D6FBB0}"); }
        }

        /// <summary>
        /// Taken from the class name, so renaming the class changes this value and any name built
        /// from it, such as the section name in InstanceInfo.
        /// </summary>
        public string ModuleName // Název modulu pro lidi
        {
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType // Modul je Singleton
        {
            get { return DesignerModuleInstanceType.Singleton; }
        }

        public DesignerModuleLayoutType LayoutType // Modul je obyčejný
        {
            get { return DesignerModuleLayoutType.Plain; }
        }

        public UserControl ClientInstance // Instance modulu
        {
            get { 
                
                if(InstanceInfo.Instance==null) return null;
                return InstanceInfo.Instance; 
            
            }
        }

        public bool CanDispose  // V případě uzavření modulu je to povoleno
        {
            get { return true; }
        }

        #region IRestrictedDesignerModule

        /// <summary>
        /// The constant splits on ';' into four access classes. ModuleControl separately checks
        /// MANAGER.MARKETING.CHANGE to decide whether tags can be edited.
        /// </summary>
        public string[] FunctionClasses { get; set; } = "MANAGER.MARKETING;MANAGER.MARKETING.CHANGE;MANAGER.SETTING;MANAGER.SETTING.CHANGE".Split(new char[] { ';' });

        #endregion


        /// <summary>
        /// Inicializace rozhraní, které API grafického návrháře předává z managementu do modulu
        /// </summary>
        /// <param name="infrastructure">Reference na rozhraní s managementem algoritmu</param>
        /// <param name="moduleInstance">Reference na instanci modulu pro jednoduché využívání globálních vlastností a metod</param>
        /// <param name="invoker">Inicializovaný modul pro vyvolání metody z modulu nebo do všech modulů designeru</param>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {

            // These statics must be filled before CreateTreeItems or CreatingInstance. Both that
            // method and the ModuleControl constructor read Infrastructure and ModuleInstance, and
            // throw NullReferenceException while they are still null.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;


        }


        /// <summary>
        /// Modul má specifikovat, jaké položky v hlavním menu svého vlastníka obsadí.	
        /// Výchozí je in-line vložení položek, pro vytvoření podmenu prosím použijte SubMenuItemInfo
        /// </summary>
        /// <param name="menuItems">Objekt pro uložení objektu MenuItemInfo nebo SubMenuItemInfo</param>
        public void CreateMenuItems(MenuItems menuItems)
        {

      
        }
       
        

        /// <summary>
        /// Načítá položku modulu do stromového menu
        /// </summary>
        /// <param name="treeItems">Katalog položek jak do grafických záložek</param>
        public void CreateTreeItems(TreeItems treeItems)
        {
            string s=InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.AgendTreeItem1.ToolTip");

            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1105124, 100001, 50, InstanceInfo.Infrastructure.LanguageManager.GetString(2531),s, Resources.komunikace_se_zakaznikem));
            
        }


        /// <summary>
        /// Modul specifikuje, jaké panely ToolBar zastupuje. Implementací této metody se modul rozhodne vlastnit alespoň jeden Panel ToolBar
        /// </summary>
        /// <param name="toolBars">Objekt pro uložení objektu jednotlivých položek toolbary</param>
        public void CreateToolBars(ToolBars toolBars)
        {

        }



        /// <summary>
        /// Vytvoření klientské roviny modulu
        /// </summary>
        /// <returns>Vrací true, pokud inicializace klientské roviny modulu proběhla v pořádku</returns>
        public bool CreatingInstance()
        {
            // An existing control is reused, so repeated calls keep one instance and any unsaved
            // edits in it. Always reports success.
            if (InstanceInfo.Instance== null) // Vytvoření instance
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }


        /// <summary>
        /// Zobrazení modulu
        /// Modul si má sám do sebe umístit prostředky dle svého uvážení nebo si je umístit na hostitelské okno (clientArea)
        /// </summary>
        /// <returns>Vrací true, pokud zobrazení proběhlo v pořádku</returns>
        public bool Show(ScrollableControl clientArea)
        {
            // Assumes CreatingInstance has run; with Instance still null this throws
            // NullReferenceException. clientArea is not used here.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
 
            return true;
        }
        /// <summary>
        /// Uvolnění klientské roviny modulu
        /// </summary>
        /// <returns>Vrací true, pokud uvolnění proběhlo v pořádku</returns>
        public bool DisposingInstance()
        {
            // With no instance there is nothing to save or release, and the method still returns
            // true.
            if (InstanceInfo.Instance != null)
            {
                lock (InstanceInfo.Instance)
                {
                    // Unsaved edits are offered for saving: Yes stores them, No drops them. There
                    // is no Cancel, so closing always goes ahead.
                    if (InstanceInfo.Instance.DataChanged())
                        if (DialogResult.Yes == MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2526), InstanceInfo.Infrastructure.LanguageManager.GetString(2527), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            InstanceInfo.Instance.UpdateData();
                    InstanceInfo.Instance.Dispose();
                    // Clearing the static lets the next CreatingInstance build a fresh control
                    // instead of reusing a disposed one.
                    InstanceInfo.Instance = null;
                    
                    
                }
            }
            return true;
        }






        #region Metody pro volání z jiných modulů
        
        
        /// <summary>
        /// Vyvolání metody v tomto modulu z jiného modulu
        /// </summary>
        /// <param name="methodName">Název metody</param>
        /// <param name="parameters">Volitelný výčet metod</param>
        /// <returns>Vrací objekt s odpovědí z volané metody (pro více informací viz. About)</returns>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // No method names are handled; every call yields null.
            return null;
        }
        
        
        #endregion

    }

    /// <summary>
    /// Statické uložiště pro umístnění instance modulu designeru
    /// Toto řešení dovoluje nemít položky v MAIN.SCREEN.DESIGNER
    /// </summary>
    internal class InstanceInfo
    {        
        /// <summary>
        /// Hlavní statická instance modulu CustomerCommunication
        /// </summary>
        public static ModuleControl Instance=null;

        /// <summary>
        /// Statická reference na vstupní bod
        /// </summary>
        public static InterModuleMethodInvoker Invoker = null;

        /// <summary>
        /// Statická reference do managementu
        /// </summary>
        public static DesignerInfrastructure Infrastructure = null;
        
        /// <summary>
        /// Reference na instanci modulu v managementu
        /// </summary>
        public static IDesignerModule ModuleInstance; 
        
        
        /// <summary>
        /// Název sekce modulu v XML konfiguraci jádra
        /// </summary>
        /// <returns>Název sekce</returns>
        public static string GetSQLConfigModuleSectionName()
        {
            // For a module whose ModuleName is its type name, such as Mailing, this gives
            // "Modules.Mailing".
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
