using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Metody modulu kategorii pro ostatni moduly (InterModuleMethodInvoker).
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		/// <summary>
		/// Vyber urovne z katalogu (ICategorySelector) pro ostatni moduly ("Categories", "GetCategorySelect").
		/// </summary>
		public ICategorySelector GetCategorySelect()
		{
			return new CategorySelector(InstanceInfo.Infrastructure);
		}

		/// <summary>
		/// Po zmene katalogu jinde (import, tlacitko obnovy stromu) nacte strom a seznam urovni znovu.
		/// </summary>
		public void Refresh()
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.RefreshData();
		}

		/// <summary>
		/// Rozesilane po uprave urovne: strom kategorii se nacte znovu.
		/// </summary>
		public void RefreshCategoryTree()
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.RefreshTree();
		}
	}
}
