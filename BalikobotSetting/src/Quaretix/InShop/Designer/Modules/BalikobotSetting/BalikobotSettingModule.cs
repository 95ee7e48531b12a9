/*
 * Registers a settings module with the designer host and holds the state the rest of the namespace
 * reads. The host first calls InitInfrastructure, which stores the infrastructure, invoker and
 * module instance in the static InstanceInfo fields; tree items, texts, factory registration and
 * the option editors all read those fields afterwards. CreatingInstance builds the single
 * BalikobotSettingControl, Show docks it, and DisposingInstance disposes it and clears the field
 * so the next CreatingInstance builds a new one. RegisterEditingControlFactories publishes a
 * parcel-options editor factory and a list provider factory under fixed names, and
 * IsBalikobotEnabled caches a parcel service's Active flag until DataChanged clears it.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
    public class BalikobotSettingModule : IRestrictedDesignerModule, IEditingControlProvider
    {
        /// <summary>
        /// Returned by ModuleUniqueID; it is a public static field, so anything that assigns it
        /// changes the identity every instance reports.
        /// </summary>
        public static Guid ModuleID = new Guid("{9BE9BAAA-6DCC-4005-A6D8-1361082F408B}");

        public Guid ModuleUniqueID
        { get { return ModuleID; } }

        public string ModuleName
        { get { return this.GetType().Name; } }

        public DesignerModuleInstanceType InstanceType
        { get { return DesignerModuleInstanceType.SelfInstance; } }

        public DesignerModuleLayoutType LayoutType
        { get { return DesignerModuleLayoutType.Simple; } }

        /// <summary>
        /// Null before CreatingInstance has run and again after DisposingInstance, so callers must
        /// check before using the control.
        /// </summary>
        public System.Windows.Forms.UserControl ClientInstance
        { get { return InstanceInfo.Instance == null?null:InstanceInfo.Instance; } }

        public bool CanDispose
        { get { return true; } }

        /// <summary>
        /// Default codes reported through IRestrictedDesignerModule; the setter lets the host
        /// replace the whole array.
        /// </summary>
        public string[] FunctionClasses { get; set; } = { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        /// <summary>
        /// Must run before CreateTreeItems, getText, RegisterEditingControlFactories or
        /// IsBalikobotEnabled, since they all dereference InstanceInfo.Infrastructure or
        /// ModuleInstance; a second call overwrites the shared static values.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(Quaretix.InShop.Designer.Modules.Menu.MenuItems menuItems)
        {
         
        }

        public void CreateTreeItems(Quaretix.InShop.Designer.Modules.Menu.TreeItems treeItems)
        {
            // getText returns an empty string when no language is selected, and the null check
            // covers GetString returning null; keywords are split on ';', so "a;b" gives two
            // entries and an empty string gives one empty entry.
            string tooltip = this.getText("AgendTreeItem.ToolTip");
            string keywords = this.getText("AgendTreeItem.Keywords");
            if (keywords == null) keywords = String.Empty;
            string[] keywordarr = keywords.Split(';');

            // The entry is tied to the module instance passed to InitInfrastructure, not to the
            // static ModuleID.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 7800001, 2000,
            50050, getText("AgendTreeItem.Name"), tooltip, keywordarr, null, "5.0.0", null, null));
        }

        public void CreateToolBars(Quaretix.InShop.Designer.Modules.Menu.ToolBars toolBars)
        {
         
        }

        /// <summary>
        /// Creates the control only when none exists, so repeated calls reuse the same instance
        /// until DisposingInstance clears it.
        /// </summary>
        public bool CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new BalikobotSettingControl();
            return true;
        }

        /// <summary>
        /// Expects CreatingInstance to have run; with InstanceInfo.Instance null the Dock
        /// assignment throws.
        /// </summary>
        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        /// <summary>
        /// Clearing the field after disposing keeps CreatingInstance from handing out a disposed
        /// control.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dispose();
            }
            
            InstanceInfo.Instance = null;
            return true;
        }

        /// <summary>
        /// Each call uses a new MethodInvoker, which holds no state of its own and reaches the
        /// control through InstanceInfo.
        /// </summary>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker m = new MethodInvoker();
            return m.InvokeMethod(methodName, parameters);
        }

        /// <summary>
        /// Keys are prefixed with the module name, so "AgendTreeItem.Name" is looked up as
        /// "BalikobotSettingModule.AgendTreeItem.Name".
        /// </summary>
        private string getText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null && InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString("BalikobotSettingModule."+key);
            else
                return string.Empty;
        }

        private bool? _IsBalikobotEnabled;
        
        private bool getIsBalikobotEnabled()
        {
            var ps = new Quaretix.InShop.BusinessLayer.ParcelServices.ParcelService(InstanceInfo.Infrastructure.BusinessCore, "Balikobot");
            return ps.Active;
        }

        /// <summary>
        /// Only the first read builds a ParcelService; later reads return the cached flag until
        /// DataChanged sets the field back to null.
        /// </summary>
        public bool IsBalikobotEnabled
        {
            get 
            {
                if (!_IsBalikobotEnabled.HasValue) _IsBalikobotEnabled=getIsBalikobotEnabled();
                return _IsBalikobotEnabled.Value;
            }
        }


        internal void DataChanged()
        {
            _IsBalikobotEnabled = null;
        }

        /// <summary>
        /// The string names are the keys other modules use to request these factories, so changing
        /// them breaks those lookups.
        /// </summary>
        public void RegisterEditingControlFactories()
        {
            string factoryName = "balikobot_parceloptions";
            InstanceInfo.Infrastructure.ModuleManager.RegisterEditingControlFactory<IOptionsEditControl>(factoryName, new ParcelOptionsEditorFactory());
            factoryName = "balikobot";
            InstanceInfo.Infrastructure.ModuleManager.RegisterEditingControlFactory<IListProvider<ICodeNameDescription>>(factoryName, new ListProviderFactory());
        }
    }

    /// <summary>
    /// Static holder filled by InitInfrastructure and CreatingInstance and read by the control,
    /// MethodInvoker and the manipulation-unit loader.
    /// </summary>
    internal class InstanceInfo
    {
        static public BalikobotSettingControl Instance;
        static public InterModuleMethodInvoker Invoker;
        static public DesignerInfrastructure Infrastructure;
        static public IDesignerModule ModuleInstance;
        static public Guid CodebooksContainerID = new Guid("{5AE58427-F6D7-4761-A27B-4EA606F7BE40}");
        /// <summary>
        /// Depends on ModuleInstance being set; for this module's own instance ModuleName is the
        /// type name, giving "Modules.BalikobotSettingModule".
        /// </summary>
        static public string GetSQLConfigModuleSectionName() { return String.Format("Modules.{0}", ModuleInstance.ModuleName); }
    }
}
