using System;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Staticky stav modulu katalogu zbozi; pole nastavi modul (InitInfrastructure, CreatingInstance) drive, nez je
	/// cte kterakoli jeho cast.
	/// </summary>
	internal class InstanceInfo
	{
		public static ModuleControl Instance = null;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;

		/// <summary>
		/// Kontext nastaveni aplikace (FormPlacementManager), ve kterem domovska stranka cte naposledy pridany a
		/// upraveny vyrobek a naposledy otevrenou kategorii.
		/// </summary>
		public const string LastUsedItemsContext = "Catalogue";

		/// <summary>
		/// Domovska stranka (114), ktera naposledy pouzite polozky katalogu ukazuje ze sve kopie nastaveni.
		/// </summary>
		public static readonly Guid DashBoardModuleGuid = new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8AAA}");

		/// <summary>
		/// Zjisti nazev SQLConfigModuleSection (konfiguracni sekce modulu v DB), napr. "Modules.ProductsModule".
		/// </summary>
		public static string GetSQLConfigModuleSectionName()
		{
			return String.Format("Modules.{0}", ModuleInstance.ModuleName);
		}

		/// <summary>
		/// Text jazykoveho souboru podle cisla, neni-li v nem, defaultText.
		/// </summary>
		public static string GetText(int id, string defaultText)
		{
			string text = Infrastructure != null && Infrastructure.LanguageManager != null ? Infrastructure.LanguageManager.GetString(id) : null;
			return String.IsNullOrEmpty(text) ? defaultText : text;
		}

		/// <summary>
		/// Text prvku owner jazykoveho souboru podle klice (LanguageManager.GetString(object, string)), neni-li v nem,
		/// defaultText.
		/// </summary>
		public static string GetText(object owner, string key, string defaultText)
		{
			string text = Infrastructure != null && Infrastructure.LanguageManager != null ? Infrastructure.LanguageManager.GetString(owner, key) : null;
			return String.IsNullOrEmpty(text) ? defaultText : text;
		}

		/// <summary>
		/// Zapamatuje si naposledy pouzitou polozku katalogu (LastAddedProduct, LastEditedProduct, LastOpenedCategory)
		/// pro odkazy domovske stranky: ulozi ji do nastaveni uctu a bezici domovska stranka si nastaveni nacte znovu
		/// (ReloadSQLConfig; pracuje s vlastni kopii infrastruktury).
		/// </summary>
		public static void SaveLastUsedItem(string name, int id)
		{
			if (Infrastructure == null || Infrastructure.FormPlacementManager == null || Infrastructure.SQLConfig == null)
				return;
			Infrastructure.FormPlacementManager.saveProperty(null, LastUsedItemsContext, name, id);
			Infrastructure.SQLConfig.ApplyChanges();
			if (Invoker != null)
				Invoker.InvokeModuleMethod(DashBoardModuleGuid, false, "ReloadSQLConfig");
		}
	}
}
