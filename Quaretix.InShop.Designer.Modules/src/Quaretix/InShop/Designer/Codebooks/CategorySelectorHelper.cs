using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CategorySelectorHelper

	/// <summary>
	/// Dialog pro vyber urovne (kategorie, znacky, vyrobce, mnoziny) z katalogu. Dialog poskytuje
	/// modul kategorii (ICategorySelector, metoda "GetCategorySelect" modulu "Categories"); neni-li
	/// modul nacten, vyber neni k dispozici a vysledek je null.
	/// </summary>
	public static class CategorySelectorHelper {

		/// <summary>
		/// Infrastruktura Designeru, pres kterou se modul kategorii vola (nastavi ModuleManager).
		/// </summary>
		public static DesignerInfrastructure Infrastructure { get; set; }

		public static Level ShowDialog() {
			return ShowDialog(null, null, null);
		}

		public static Level ShowDialog(List<EnumLevelType> forbiddenLevels) {
			return ShowDialog(null, null, forbiddenLevels);
		}

		/// <summary>
		/// Zobrazi vyber urovne s predvybranou initialLevel; urovne typu forbiddenLevels vybrat nelze.
		/// Vraci vybranou uroven, po zruseni nebo bez modulu kategorii null.
		/// </summary>
		public static Level ShowDialog(Form parent, Level initialLevel, List<EnumLevelType> forbiddenLevels) {
			ICategorySelector selector = GetSelector();
			if (selector == null)
				return null;
			return selector.ShowDialog(parent ?? Form.ActiveForm, initialLevel, forbiddenLevels);
		}

		/// <summary>
		/// Vyber urovne z modulu kategorii, neni-li k dispozici, null.
		/// </summary>
		public static ICategorySelector GetSelector() {
			if (Infrastructure == null || Infrastructure.InterModuleMethodInvoker == null)
				return null;
			return Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Categories", "GetCategorySelect") as ICategorySelector;
		}
	}

	#endregion
}
