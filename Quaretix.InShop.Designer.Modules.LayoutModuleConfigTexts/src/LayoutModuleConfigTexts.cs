using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Designer module of the shop texts (user texts of the layout by text group, profile and language): the agenda
	/// item "usertexts" under the layout's node (the ContentPanel's links name it LayoutModuleConfigTexts and item
	/// 600100300). Its TextGroupControl is embedded by other modules, which find the infrastructure in this module's
	/// InstanceInfo, set when ModuleManager loads the module.
	/// </summary>
	public class LayoutModuleConfigTexts : IRestrictedDesignerModule
	{
		public static Guid ModuleID = new Guid("{5C2F1E7A-93B4-4D0E-A6F8-0B7D4E2C9A31}");

		/// <summary>
		/// The agenda item and its parent, the layout's node.
		/// </summary>
		public const int UserTextsTreeItemId = 600100300;
		private const int LayoutTreeItemId = 600;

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

		public string[] FunctionClasses { get; set; } = { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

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
			string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTexts.AgendTreeItem.ToolTip");
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, UserTextsTreeItemId, LayoutTreeItemId, 300,
				InstanceInfo.Infrastructure.LanguageManager.GetString(1124), toolTip, null));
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
			InstanceInfo.Instance.LoadSettings();
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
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
