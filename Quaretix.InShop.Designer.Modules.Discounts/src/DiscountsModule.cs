using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
	/// <summary>
	/// Module entry point of the volume discounts: one view in the content area, opened from its tree
	/// item beside the surcharges. Viewing needs MANAGER.SETTING, editing MANAGER.SETTING.CHANGE
	/// (ModuleControl turns read-only without it).
	/// </summary>
	public class DiscountsModule : IRestrictedDesignerModule
	{
		public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

		public Guid ModuleUniqueID
		{
			get { return new Guid("{5B0E2D43-9A7C-4E6B-8F21-3C1D7A9E4B58}"); }
		}

		public string ModuleName
		{
			get { return "Discounts"; }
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
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
		}

		/// <summary>
		/// Volume discounts sit in the tree beside the surcharges (600000900, same parent).
		/// </summary>
		public void CreateTreeItems(TreeItems treeItems)
		{
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 600000910, 10002, 50010,
				InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Languages.Labels.EditDiscounts),
				InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Languages.Labels.VolumeDiscountFunction),
				Properties.Resources.objemove_slevy));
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

		/// <summary>
		/// The restrictions are saved with the view (tiers only by its save button).
		/// </summary>
		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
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
