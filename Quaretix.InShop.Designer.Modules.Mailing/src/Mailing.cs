/*
 * Plugs the mailing module into the designer host. InitInfrastructure copies the host services
 * into static InstanceInfo fields, and CreateTreeItems reads them, so it must run first.
 * CreatingInstance builds one ModuleControl if none exists, Show docks it to fill the area, and
 * DisposingInstance disposes it and clears the field so a later creation starts fresh. Menus,
 * toolbars and InvokeMethod add nothing.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
	public class Mailing : IRestrictedDesignerModule {
		public Guid ModuleUniqueID { get { return new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D8D6FAA0}"); } }
		/// <summary>
		/// The class name, "Mailing", also becomes the configuration section name built in
		/// InstanceInfo.
		/// </summary>
		public string ModuleName { get { return this.GetType().Name; } }
		public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.UniqueInstance; } }
		public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.CompleteLayoutProvider; } }
		public UserControl ClientInstance { get { if (InstanceInfo.Instance == null) return null; else return InstanceInfo.Instance; } }

		public bool CanDispose { get { return true; } }

        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.MARKETING", "MANAGER.MARKETING.CHANGE", "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        public void InitInfrastructure( DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker) {
			InstanceInfo.Infrastructure = infrastructure;
			// The Exchange namespace keeps its own InstanceInfo, which needs the same
			// infrastructure.
			Exchange.InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}
		public void CreateMenuItems( MenuItems menuItems) {
		}
		public void CreateTreeItems( TreeItems treeItems) {
			String description = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModule.AgendTreeItem1.ToolTip");
			// The tree entry is bound to this module by its unique ID; its title is looked up by
			// number and its tooltip by key.
			treeItems.Items.Add( new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1105126, 100001, 70, InstanceInfo.Infrastructure.LanguageManager.GetString(2165), description, Properties.Resources.email_edit));
		}
		public void CreateToolBars( ToolBars toolBars) {
        
		}
		public bool CreatingInstance() {
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}
		public bool Show( ScrollableControl clientArea) {
			// Relies on CreatingInstance having run; with no instance this throws.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}
		public bool DisposingInstance() {
			if (InstanceInfo.Instance != null)
			{
				lock (InstanceInfo.Instance)
				{
					InstanceInfo.Instance.Dispose();
					// Setting the field to null lets ClientInstance return null.
					InstanceInfo.Instance = null;
				}
			}
			return true;
		}
		public object InvokeMethod(string methodName, params object[] parameters) {
			return null;
		}
	}
}
