// A small Designer module for the ModuleManager tests, built twice by TestModules/*.csproj (ORDERS_MODULE picks the
// orders module, otherwise the settings module), each into its own DLL as in the Designer's modules folder.
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Tests.TestModules
{
	public class TestModule : IRestrictedDesignerModule
	{
#if ORDERS_MODULE
		public const string Name = "TestOrders";
		private static readonly Guid Id = new Guid("6a1d4a52-6c2e-4a8e-9a41-0f3b9d2c7e01");
		private static readonly string[] Functions = { "MANAGER.ORDERS" };
#else
		public const string Name = "TestSettings";
		private static readonly Guid Id = new Guid("6a1d4a52-6c2e-4a8e-9a41-0f3b9d2c7e02");
		private static readonly string[] Functions = { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };
#endif
		private DesignerInfrastructure _Infrastructure;
		private UserControl _Client;

		public Guid ModuleUniqueID { get { return Id; } }
		public string ModuleName { get { return Name; } }
		public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.StandardMode; } }
		public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.ClientArea; } }
		public UserControl ClientInstance { get { return _Client; } }
		public bool CanDispose { get { return true; } }
		public string[] FunctionClasses { get { return Functions; } }

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			_Infrastructure = infrastructure;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
			menuItems.Items.Add(new MenuItemInfo(Id, 1, -1, 1, new ToolStripMenuItem(Name), MenuItemVisibility.Permanent));
		}

		public void CreateTreeItems(TreeItems treeItems) { }
		public void CreateToolBars(ToolBars toolBars) { }

		public bool CreatingInstance()
		{
			_Client = new UserControl();
			return true;
		}

		public bool Show(ScrollableControl clientArea) { return true; }

		public bool DisposingInstance()
		{
			_Client.Dispose();
			_Client = null;
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			return new Methods(this).InvokeMethod(methodName, parameters);
		}

		public class Methods : ModuleMethodInvoker
		{
			private readonly TestModule _Module;

			public Methods(TestModule module) { _Module = module; }

			public string Greet(string who)
			{
				return Name + " greets " + who + " as " + _Module._Infrastructure.Session.UserAccount.Username;
			}
		}
	}
}
