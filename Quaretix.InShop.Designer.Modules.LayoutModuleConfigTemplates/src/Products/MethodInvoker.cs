/*
 * Provides the menu, dock-panel and language-change handlers for the layout templates module, and
 * every handler body is empty, so none of these events does anything here. The module's
 * InvokeMethod creates a new instance on each call and passes the method name and parameters to
 * the inherited InvokeMethod, so no state carries over between calls.
 */
using System.Windows.Forms;
using Quaretix.Zalneno.Z3.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Catalogues;
using Quaretix.InShop.Designer.Modules.DocumentPanel;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.UserInterface;
using File = System.IO.File;


namespace Quaretix.InShop.Designer.Modules.Products
{
	public class MethodInvoker : ModuleMethodInvoker
	{
		public void OnMenuItemClick(MenuItemInfo menuItemInfo)
		{
		}

		/// <summary>
		/// The show, hide, close, reopen and pin-up handlers all receive a DockPanelInfo and ignore
		/// it.
		/// </summary>
		public void OnDockPanelShow(DockPanelInfo dpi)
		{
		}

		public void OnDockPanelHide(DockPanelInfo dpi)
		{
		}

		public void OnDockPanelClosed(DockPanelInfo dpi)
		{
		}

		public void OnDockPanelReopened(DockPanelInfo dpi)
		{
		}

		public void OnDockPanelPinnedUp(DockPanelInfo dpi)
		{
		}

		/// <summary>
		/// Metoda je volána při změně použitého jazyka v UI. 
		/// </summary>
		public void ActiveLanguageChanged(Language language)
		{
		}

	}
}
