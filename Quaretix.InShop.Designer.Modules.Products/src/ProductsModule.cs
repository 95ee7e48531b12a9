using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Modul katalogu zbozi ("ProductsModule", jak jej jmenuje obsahovy panel pro odkazy "products"): vlevo strom
	/// kategorii modulu kategorii, vpravo zbozi vybrane urovne s editorem vyrobku. Ostatni moduly jej volaji jeho
	/// klicem: rychle tlacitko obsahoveho panelu (ShowModule), odkazy domovske stranky (polozka 111003 s akci
	/// DoAction), aukce (ShowProduct), konektory po importu (Refresh) a modul kategorii (RefreshCategory).
	/// Zobrazeni vyzaduje MANAGER.CATALOGUE, zmeny MANAGER.CATALOGUE.CHANGE (bez nej je seznam i editor jen ke cteni).
	/// </summary>
	public class ProductsModule : IRestrictedDesignerModule
	{
		/// <summary>
		/// Polozka stromu agend (obsahovy panel: GoodsTreeItemId, domovska stranka: CatalogueGoodsItemID).
		/// </summary>
		public const int GoodsTreeItemId = 111003;

		public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.CATALOGUE", "MANAGER.CATALOGUE.CHANGE" };

		public Guid ModuleUniqueID
		{
			get { return new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"); }
		}

		public string ModuleName
		{
			get { return GetType().Name; }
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
		/// Zbozi stoji ve stromu agend pred kategoriemi (111002, poradi 200).
		/// </summary>
		public void CreateTreeItems(TreeItems treeItems)
		{
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, GoodsTreeItemId, -1, 100,
				InstanceInfo.GetText(661, "Zboží"),
				InstanceInfo.GetText(662, "Seznam zboží"),
				null));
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
		/// Stav stromu a nastaveni seznamu se ulozi s koncem instance.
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
