using System;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Menu;

using Quaretix.InShop.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Invoices;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Modul slouzici pro zobrazeni agendy 
	/// </summary>
	public class Accounts : IRestrictedDesignerModule, IIntegratedModule
  {
		#region IDesignerModule Members
    /// <summary>
    /// Jednoznacne ID modulu
    /// </summary>
    public Guid ModuleUniqueID
    {
      // Must stay constant. The same ID owns the tree item and is passed to the codebook in Show.
      get { return new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"); }
    }

    /// <summary>
    /// Nazev modulu pro lepsi identifikaci
    /// </summary>
    public string ModuleName
    {
      get { return this.GetType().Name; }
    }

    /// <summary>
    /// Typ PLUGINu
    /// </summary>
    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.Static; }
    }

    /// <summary>
    /// Typ layoutu modulu
    /// </summary>
    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.Codebook; }
    }

		public UserControl ClientInstance
		{
			get 
			{
				if (InstanceInfo.Instance == null)
					return null;
				else
					return InstanceInfo.Instance;
			}
		}

    public bool CanDispose
    {
      get { return true; }
    }

    /// <summary>
    /// Prirazeni infrastruktury parametru ModuleInfrastructure modulu.
    /// </summary>
    /// <param name="infrastructure">Populated ModuleInfrastructure class containing various
    /// application resources.</param>
    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
			// Must run before CreatingInstance, CreateTreeItems and Show, since they all read
			// these static InstanceInfo fields.
			InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    /// <summary>
    /// Metoda pro vytvoreni prvku menu. Nektere moduly mohou vkladat, ci menit
    /// hlavni hlavni menu aplikace (napr. nastrojovy modul).
    /// </summary>
    /// <param name="menuItems"></param>
    public void CreateMenuItems(MenuItems menuItems)
    {
    }

    /// <summary>
    /// Metoda pro vytvoreni prvku panelu leveho menu. Pro ucely zjednoduseni zobrazovani se jedna
    /// pouze o prvni uroven.
    /// </summary>
    /// <param name="treeItems"></param>
    public void CreateTreeItems(TreeItems treeItems)
    {
			string agendTreeItem1ToolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("AccountsModule.AgendTreeItem1.ToolTip");

      treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1002, -1, 300,
				InstanceInfo.Infrastructure.LanguageManager.GetString(213),
				agendTreeItem1ToolTip,
				Properties.Resources.user_blue_16x16
				)
			);
    }

    /// <summary>
    /// Metoda pro vytvoreni prvku toolbaru
    /// </summary>
    /// <param name="toolBars"></param>
    public void CreateToolBars(ToolBars toolBars)
    {
    }

    /// <summary>
    /// Vytvori instanci. Bude-li modul moci vystupovat jako plugin se sdilenym UI prvkem,
    /// bude vraceny objekt typu UserControl pricazen kolekci Control rodicovskeho kontejneru
    /// </summary>
    /// <returns></returns>
    public bool CreatingInstance()
    {
      // The single shared control lives in InstanceInfo. ClientInstance, Show and
      // DisposingInstance all work on it.
      InstanceInfo.Instance = new AccountsModuleControl();
      InstanceInfo.Instance.Infrastructure = InstanceInfo.Infrastructure;
			return true;
    }

    /// <summary>
    /// Zobrazi UI prvek na urcene misto. Bude-li modul vystupovat jako plugin se sdilenym
    /// UI prvkem, bude zobrazen v panelu rozsirujici moznosti (vpravo). Ostatni moduly budou
    /// zobrazovany v plnem panelu.
    /// </summary>
    public bool Show(ScrollableControl clientArea)
    {
      // The codebook is built only on the first Show. Once the control has a parent, later calls
      // leave it where it is.
      if (InstanceInfo.Instance.Parent == null)
				Quaretix.InShop.Designer.Codebooks.CodebookHelper.InstantiateCodebook(clientArea, true, InstanceInfo.Instance, InstanceInfo.Infrastructure, InstanceInfo.Invoker, 
					new CodebookParameter("ShowDetailClientArea", true),
					new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID)
				);
      return true;
    }

    /// <summary>
    /// Pred ukoncenim aplikace je zavolana tato metoda
    /// </summary>
    public bool DisposingInstance()
    {
			if (InstanceInfo.Instance != null)
			{
				// Settings are saved before Dispose. The instance is cleared afterwards, so
				// ClientInstance returns null from then on.
				lock (InstanceInfo.Instance)
				{
					InstanceInfo.Instance.SaveSettings();
					InstanceInfo.Instance.Dispose();
					InstanceInfo.Instance = null;
				}
			}

			return true;
    }

    /// <summary>
    /// Mechanismus mezimodulovych volani
    /// </summary>
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      // A new MethodInvoker is created for each call.
      MethodInvoker methodInvoker = new MethodInvoker();
      return methodInvoker.InvokeMethod(methodName, parameters);
    }

		#endregion


		#region IIntegratedModule Members


		IIntegrableEditControl IIntegratedModule.getItemEditorTab(Type ItemType, string context)
		{
			// The invoices tab is offered only for Order and Account items. Other types get no
			// tab.
			if (ItemType == typeof(Order) || ItemType == typeof(Account))
			{
				return new Invoices.InvoicesTab();
			} else
				return null;
		}

		#endregion

		public string[] FunctionClasses { get; } = new string[] { "Manager.Customers", "Manager.Customers.Change" };
	}
}
