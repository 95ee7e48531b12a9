using System;
using Quaretix.InShop.Designer.Modules.Actions;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Logging;
using System.Xml.Serialization;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Static links shared across the module, set elsewhere. The members below throw if they are
	/// read before being set.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;

		public static string GetSQLConfigModuleSectionName()
		{
			// The config section name has the form "Modules.<ModuleName>".
			return String.Format("Modules.{0}", ModuleInstance.ModuleName);
		}
	}

	/// <summary>
	/// ModuleMethodInvoker je permanentne nacitavany
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		public void OnMenuItemClick(MenuItemInfo menuItemInfo)
		{
		}

		/// <summary>
		/// Aplikacia oznamuje zobrazenie (a nie vytvorenie) DPI.  
		/// </summary>
		/// <param name="dpi"></param>
		public void OnDockPanelShow(DockPanelInfo dpi)
		{
		}

		/// <summary>
		/// Aplikacia oznamuje skrytie DPI.  
		/// </summary>
		/// <param name="dpi"></param>
		public void OnDockPanelHide(DockPanelInfo dpi)
		{
		}

		/// <summary>
		/// Aplikacia oznamuje definitivne zatvorenie DPI. 
		/// Vysvetlenie rozdielu oproti metode OnDockPanelHide:
		/// DPI sa da vratit do povodneho stavu, v ktorom bol pred zatvorenim.
		/// Pritom jeho stav moze byt buc zalozka alebo pripnute DPI v okraji.
		/// </summary>
		/// <param name="dpi"></param>
		public void OnDockPanelClosed(DockPanelInfo dpi)
		{
		}

		/// <summary>
		/// Aplikacia oznamuje znovuotvorenie DPI. Metoda sa zavola iba v pripade, ze DPI bolo predtym 
		/// zatvorene, teda bola predtym volana metoda OnDockPanelClosed.
		/// </summary>
		/// <param name="dpi"></param>
		public void OnDockPanelReopened(DockPanelInfo dpi)
		{
		}

		/// <summary>
		/// Aplikacia oznamuje pripnutie DPI. 
		/// Metoda sa zavola iba pri pripnuti, nie pri kazdom zobrazeni DPI. 
		/// </summary>
		/// <param name="dpi"></param>
		public void OnDockPanelPinnedUp(DockPanelInfo dpi)
		{
		}

		//---vsetky metody sluziace pre notifikaciu modulov, ci ich chceme zobrazit:---------------------------

		public void ActiveLanguageChanged(Language language)
		{
			// Reloads the images of the skin view when the host switches language.
			InstanceInfo.Instance.LoadImages();
		}

		/// <summary>
		/// Nalinkovanie si na metoda Refreshu
		/// </summary>
		public void Refresh()
		{
			// On a host refresh, the skins of the selected profile are listed again.
			InstanceInfo.Instance.ShowSkinsInSelectedProfile();
		}
	}
}
