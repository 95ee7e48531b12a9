/*
 * Provides a Refresh call on the module's invoker that has the shared control show the discounts
 * again.
 */
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Interfaces.Dialogs;
using CommonConstants;
using GUI.Components;
using LanguageManager;
using Quaretix.InShop.Designer.LanguageTexts.Errors;
using Quaretix.InShop.Designer.LanguageTexts.ButtonText;
using Quaretix.InShop.Designer.Forms;
using Quaretix.InShop.Designer.BussinesLayer;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
	public class MethodInvoker : ModuleMethodInvoker
	{
		public void Refresh() {
			// InstanceInfo.Instance starts null, so it must be assigned beforehand.
			InstanceInfo.Instance.ShowDiscounts();
		}
	}
}
