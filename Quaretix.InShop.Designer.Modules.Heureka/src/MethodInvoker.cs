using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
	/// <summary>
	/// Holds the methods that InvokeMethod reaches by name.
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		/// <summary>
		/// Texts of the control follow the Designer's language.
		/// </summary>
		public void ActiveLanguageChanged(Language language)
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.ChangeLanguage();
		}
	}
}
