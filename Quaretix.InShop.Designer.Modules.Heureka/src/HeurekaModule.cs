using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Heureka.Properties;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
	/// <summary>
	/// Designer module of the Heureka.cz settings: one agenda tree item among the marketing modules, shown to users with
	/// the setting or marketing rights (the control itself edits only with their CHANGE rights). All state lives in the
	/// static InstanceInfo, so every member works on one shared control.
	/// </summary>
	public class HeurekaModule : IRestrictedDesignerModule
	{
		public static Guid ModuleID = new Guid("{3E0F9B52-6A41-4C1B-9D07-2B8E5C7A1F64}");

		/// <summary>
		/// The agenda item and its parent, the marketing modules' node.
		/// </summary>
		public const int HeurekaTreeItemId = 1105127;
		private const int MarketingTreeItemId = 100001;

		public Guid ModuleUniqueID
		{ get { return ModuleID; } }

		public string ModuleName
		{ get { return this.GetType().Name; } }

		public DesignerModuleInstanceType InstanceType
		{ get { return DesignerModuleInstanceType.SelfInstance; } }

		public DesignerModuleLayoutType LayoutType
		{ get { return DesignerModuleLayoutType.Simple; } }

		public UserControl ClientInstance
		{ get { return InstanceInfo.Instance; } }

		public bool CanDispose
		{ get { return true; } }

		public string[] FunctionClasses { get; set; } = { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE", "MANAGER.MARKETING", "MANAGER.MARKETING.CHANGE" };

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
			string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("Heureka", "AgendTreeItem.ToolTip");
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, HeurekaTreeItemId, MarketingTreeItemId, 40,
				InstanceInfo.Infrastructure.LanguageManager.GetString(3524), toolTip, Resources.heureka_32x32));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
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

		/// <summary>
		/// Pending changes are saved (after the control's own question) before the control goes.
		/// </summary>
		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings(false);
				InstanceInfo.Instance.Dispose();
			}
			InstanceInfo.Instance = null;
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			MethodInvoker invoker = new MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}
	}
}
