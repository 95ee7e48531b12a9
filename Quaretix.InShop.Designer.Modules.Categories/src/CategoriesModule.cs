using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Modul kategorii ("Categories"): strom oddeleni, kategorizaci a kategorii katalogu se seznamem podurovni
	/// vybrane urovne, jejim detailem a editorem. Ostatni moduly jej volaji jmenem (vyber urovne GetCategorySelect)
	/// nebo klicem (Refresh po importu katalogu). Zobrazeni vyzaduje MANAGER.CATALOGUE, zmeny MANAGER.CATALOGUE.CHANGE
	/// (bez nej je strom i seznam jen ke cteni).
	/// </summary>
	public class CategoriesModule : IRestrictedDesignerModule
	{
		/// <summary>
		/// Polozka stromu agend (katalog: 111003 jsou vyrobky).
		/// </summary>
		public const int CategoriesTreeItemId = 111002;

		public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.CATALOGUE", "MANAGER.CATALOGUE.CHANGE" };

		public Guid ModuleUniqueID
		{
			get { return new Guid("{2691A3A4-0AF7-462b-9BC8-71919F7EB9AF}"); }
		}

		public string ModuleName
		{
			get { return "Categories"; }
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

		public void CreateTreeItems(TreeItems treeItems)
		{
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, CategoriesTreeItemId, -1, 200,
				InstanceInfo.Infrastructure.LanguageManager.GetString(2718),
				InstanceInfo.Infrastructure.LanguageManager.GetString(644),
				Properties.Resources.category_root));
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
			InstanceInfo.Instance.LoadData();
			return true;
		}

		/// <summary>
		/// Stav stromu (rozbalene uzly) a nastaveni seznamu se ulozi s koncem instance.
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
