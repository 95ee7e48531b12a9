/*
 * Plugs a ModuleControl into a designer host through the IDesignerModule contract, keeping all
 * shared state in the static InstanceInfo. The host must call InitInfrastructure first, because
 * CreateTreeItems reads the stored infrastructure and module instance to add a localized tree
 * entry. CreatingInstance creates the control at most once. Show docks it. DisposingInstance saves
 * its settings, disposes it and clears the reference, so the next CreatingInstance builds a fresh
 * one. SmsGateItem pairs a key with a display value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;

using SMSSenderModule.Properties;

namespace Quaretix.InShop.Designer.Modules.SMSSenderModule
{
    /// <summary>
    /// Read-only key/value pair whose ToString returns Value, so anything rendering it by ToString
    /// shows Value while Key stays available for lookup.
    /// </summary>
    internal class SmsGateItem
    {
        private string key;
        public string Key { get { return key; } }
        private string value;
        public string Value { get { return value; } }

        public SmsGateItem(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        public override string ToString()
        {
            return this.value;
        }

    }

    public class SMSSenderModule : IRestrictedDesignerModule, IDesignerModule
    {
        #region IDesignerModule Members

        Guid IDesignerModule.ModuleUniqueID
        {
            // A new Guid is built on every get, but always with the same value.
            get { return new Guid("{77926060-9c72-11de-8a39-0800200c9a66}"); }
        }

        string IDesignerModule.ModuleName
        {
            get { return this.GetType().Name; }
        }

        DesignerModuleInstanceType IDesignerModule.InstanceType
        {
            get { return DesignerModuleInstanceType.NonSingleInstance; }
        }

        DesignerModuleLayoutType IDesignerModule.LayoutType
        {
            get { return DesignerModuleLayoutType.Control; }
        }

        UserControl IDesignerModule.ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null)
                    return null;
                return InstanceInfo.Instance; 
            }
        }

        bool IDesignerModule.CanDispose
        {
            get
            {
                return true;
            }
        }

        void IDesignerModule.InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // InstanceInfo is static, so these values are shared by all module instances, and
            // CreateTreeItems dereferences them, so this must run first.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        void IDesignerModule.CreateMenuItems(MenuItems menuItems)
        {
        }

        void IDesignerModule.CreateTreeItems(TreeItems treeItems)
        {
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("SMSSenderModule.AgendTreeItem1.ToolTip");
            // The tooltip comes from a string resource key and the caption from numeric key 3545,
            // and the entry carries this module's identifier.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900122, 600000300, 3002, InstanceInfo.Infrastructure.LanguageManager.GetString(3545), toolTip, Resources.sms_sender_strom));
        }

        void IDesignerModule.CreateToolBars(ToolBars toolBars)
        {
        }

        bool IDesignerModule.CreatingInstance()
        {
            // An existing control is reused, so repeated calls keep a single ModuleControl.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        bool IDesignerModule.Show(ScrollableControl clientArea)
        {
            // Requires CreatingInstance to have run, since Instance is dereferenced without a null
            // check.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.BackColor = Color.FromName("Control");

            return true;
        }

        bool IDesignerModule.DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose, while the control is still usable.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
            }
            // Clearing the reference lets CreatingInstance build a new control next time.
            InstanceInfo.Instance = null;
            return true;
        }

        object IDesignerModule.InvokeMethod(string methodName, params object[] parameters)
        {
            // Each call uses a new MethodInvoker, so no state carries between calls.
            MethodInvoker iix = new MethodInvoker();
            return iix.InvokeMethod(methodName, parameters);
        }


        public string[] FunctionClasses
        {
            get;
            set;

        } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        #endregion

    }
}
