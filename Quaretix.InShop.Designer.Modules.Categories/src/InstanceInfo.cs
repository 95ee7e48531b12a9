using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Staticky stav modulu kategorii; pole nastavi modul (InitInfrastructure, CreatingInstance) drive, nez je cte
	/// kterakoli jeho cast.
	/// </summary>
	internal class InstanceInfo
	{
		public static ModuleControl Instance = null;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;

		/// <summary>
		/// Zjisti nazev SQLConfigModuleSection (konfiguracni sekce modulu v DB), napr. "Modules.Categories".
		/// </summary>
		public static string GetSQLConfigModuleSectionName()
		{
			return String.Format("Modules.{0}", ModuleInstance.ModuleName);
		}

		/// <summary>
		/// Nazev druhu urovne ve 4. pade pro texty typu "Upravit {0}": kategorie, kategorizace, oddeleni, nejvyssi
		/// uroven; bez urovne kategorie.
		/// </summary>
		public static string GetLevelLabel4st(Level level)
		{
			int text = 2360;
			if (level != null)
			{
				switch (level.Type)
				{
					case Level.TYPE_CATEGORIZATION:
						text = 2361;
						break;
					case Level.TYPE_DEPARTMENT:
						text = 2362;
						break;
					case Level.TYPE_ROOT:
						text = 2363;
						break;
				}
			}
			return Infrastructure.LanguageManager.GetString(text);
		}

		/// <summary>
		/// Zapise radek do ladiciho logu Designeru (DesignerDebug.log).
		/// </summary>
		public static void WriteDebug(string message)
		{
			if (Infrastructure != null && Infrastructure.DebugLogger != null)
				Infrastructure.DebugLogger.Write("Categories: " + message);
		}
	}
}
