/*
 * Derives from ModuleMethodInvoker and declares handlers for tree node selection and language
 * change; both bodies are empty, so these events change nothing here.
 */
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.BusinessLayer.ClientBuilder.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
	public class MethodInvoker : ModuleMethodInvoker {
		public void ContentTreeNodeSelected( TreeItemInfo treeItemInfo) {
		}

		public void ActiveLanguageChanged(Language language) {
		}
	}
}
