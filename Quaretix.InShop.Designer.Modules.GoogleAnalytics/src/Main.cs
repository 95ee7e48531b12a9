/*
 * Plugs a dialog-style module into the designer host, keeping all shared state in the static
 * fields of InstanceInfo. InitInfrastructure stores the host services and module reference there,
 * and CreateTreeItems then reads them, so it must run first. CreatingInstance builds one
 * ModuleControl, Show docks it, and DisposingInstance saves its settings, disposes it and clears
 * the field so a later creation builds a new one. Calls made by method name go to a new
 * MethodInvoker each time.
 */
namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
	#region Using

	using Quaretix.InShop.Designer.Modules.Menu;
	using Quaretix.InShop.Designer.Modules.Actions;
	using System.Windows.Forms;
	using System;

	#endregion

	public class GoogleAnalyticsModule : IRestrictedDesignerModule, IDesignerModule
	{
		#region IDesignerModule Members

		System.Guid IDesignerModule.ModuleUniqueID
		{
			get { return new Guid("{BDDD0C09-FC05-41b7-A0C1-0EC7B341AA57}"); }
		}
		string IDesignerModule.ModuleName
		{
			// Runtime type name, e.g. "GoogleAnalyticsModule", which GetSQLConfigModuleSectionName
			// turns into "Modules.GoogleAnalyticsModule" when ModuleInstance is this class.
			get { return this.GetType().Name; }
		}
		DesignerModuleInstanceType IDesignerModule.InstanceType
		{
			get { return DesignerModuleInstanceType.Dialog; }
		}
		DesignerModuleLayoutType IDesignerModule.LayoutType
		{
			get { return DesignerModuleLayoutType.Undefined; }
		}
		UserControl IDesignerModule.ClientInstance
		{
			// Null before CreatingInstance runs and after DisposingInstance.
			get { return InstanceInfo.Instance == null ? null : InstanceInfo.Instance; }
		}
		bool IDesignerModule.CanDispose
		{
			get { return true; }
		}
		void IDesignerModule.InitInfrastructure(DesignerInfrastructure infrastructure, Quaretix.InShop.Designer.Modules.IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}
		void IDesignerModule.CreateMenuItems(MenuItems menuItems)
		{ }
		void IDesignerModule.CreateTreeItems(TreeItems treeItems)
		{
			// Both strings come from the language manager set in InitInfrastructure; calling this
			// earlier throws on the null Infrastructure.
			string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("GoogleAnalyticsModule.AgendTreeItem1.ToolTip");
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1105125, 100001, 30, InstanceInfo.Infrastructure.LanguageManager.GetString(3120), toolTip, Quaretix.InShop.Designer.Modules.GoogleAnalytics.Properties.Resources.google_strom));
		}
		void IDesignerModule.CreateToolBars(ToolBars toolBars)
		{ }
		bool IDesignerModule.CreatingInstance()
		{
			// Repeated creation calls reuse the existing control instead of replacing it.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}
		bool IDesignerModule.Show(ScrollableControl clientArea)
		{
			// Needs CreatingInstance to have run first, or Instance is null.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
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
			InstanceInfo.Instance = null;
			return true;
		}
		object IDesignerModule.InvokeMethod(string methodName, params object[] parameters)
		{
			MethodInvoker modMethodInvoker = new MethodInvoker();
			return modMethodInvoker.InvokeMethod(methodName, parameters);
		}
		#endregion

		#region IRestrictedDesignerModule Members

		public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE", "MANAGER.MARKETING", "MANAGER.MARKETING.CHANGE" };

		#endregion
	}

	internal class InstanceInfo
	{
		public static ModuleControl Instance;

		public static string GetSQLConfigModuleSectionName()
		{
			return string.Format("Modules.{0}", ModuleInstance.ModuleName);
		}

		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;
	}
}
