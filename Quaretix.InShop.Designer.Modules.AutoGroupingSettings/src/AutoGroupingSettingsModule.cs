using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
	/// <summary>
	/// Module entry point of the autogrouping settings: the settings window (FormAGSettings over the shop's
	/// autogrouping settings) opened from its menu item under the shop menu beside the shop's own item (30100), or by
	/// other modules through InvokeMethod("ShowWindow"/"ShowWindowReadOnly"). Viewing needs MANAGER.SETTING, editing
	/// MANAGER.SETTING.CHANGE (the window opens read-only without it).
	/// </summary>
	public class AutoGroupingSettingsModule : IRestrictedDesignerModule
	{
		private const long AUTOGROUPING_MENUITEM_ID = 30110;
		private const long SHOP_MENUITEM_ID = 30000;

		public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

		public Guid ModuleUniqueID
		{
			get { return new Guid("{8C4D2A71-3E5B-4F09-A6C8-1B7E9D0F2A53}"); }
		}

		public string ModuleName
		{
			get { return "AutoGroupingSettings"; }
		}

		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.WholeForm; }
		}

		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.ClientArea; }
		}

		public UserControl ClientInstance
		{
			get { return InstanceInfo.Instance; }
		}

		public bool CanDispose
		{
			get { return true; }
		}

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
			// the rule wizard's framework (085) reads its texts through the wizard module's infrastructure
			if (WizardModule.InstanceInfo.Infrastructure == null)
				WizardModule.InstanceInfo.Infrastructure = infrastructure;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
			string caption = InstanceInfo.Infrastructure.LanguageManager.GetString("FormAGSettings.MenuItem");
			ToolStripMenuItem item = new ToolStripMenuItem(string.IsNullOrEmpty(caption) ? "Automatické seskupování výrobků" : caption);
			item.Image = Properties.Resources.AutoGrouping;
			item.Click += delegate { ShowSettings(); };
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, AUTOGROUPING_MENUITEM_ID, SHOP_MENUITEM_ID, 10, item, MenuItemVisibility.Visible));
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		/// <summary>
		/// The settings window, read-only without the right to change the settings.
		/// </summary>
		private void ShowSettings()
		{
			MethodInvoker invoker = new MethodInvoker();
			if (InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE"))
				invoker.ShowWindow();
			else
				invoker.ShowWindowReadOnly();
		}

		public bool CreatingInstance()
		{
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.Dispose();
				InstanceInfo.Instance = null;
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			MethodInvoker invoker = new MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}
	}
}
