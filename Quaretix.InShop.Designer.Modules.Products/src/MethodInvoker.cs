using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Metody modulu katalogu zbozi pro Designer a ostatni moduly (InterModuleMethodInvoker).
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		/// <summary>
		/// Akce polozky stromu, kterou ukazal jiny modul (domovska stranka), prikazy oddelene strednikem:
		/// "openitem:ID" otevre vyrobek v editoru, "additem" otevre editor noveho vyrobku (v kategorii vybrane ve
		/// stromu), "opencategory:ID" vybere kategorii, "openroot" koren katalogu, "starttempfilters:druh" zapne
		/// docasny filtr seznamu (fast, unprepared, unsorted, flags, discountfilter), ktery nastavi "searchitem:text",
		/// "settempunpreparedfilter:name|description|price|picture|all", "settempunsortedfilter",
		/// "settempflagfilter:action|tip|isnew|sale" a "settempdiscountfilter:all"; "deactivatetempfilters" docasne
		/// filtry vypne. Neznamy prikaz nic nedela.
		/// </summary>
		public void DoAction(string action)
		{
			ModuleControl control = InstanceInfo.Instance;
			if (control == null || string.IsNullOrEmpty(action))
				return;
			try
			{
				doAction(control, action);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		private static void doAction(ModuleControl control, string action)
		{
			control.LoadData();
			foreach (string part in action.Split(';'))
			{
				int colon = part.IndexOf(':');
				string command = (colon < 0 ? part : part.Substring(0, colon)).Trim().ToLower();
				string argument = colon < 0 ? string.Empty : part.Substring(colon + 1).Trim();
				int id;
				switch (command)
				{
					case "openitem":
						if (int.TryParse(argument, out id))
							control.OpenProduct(id);
						break;
					case "additem":
						control.Codebook.AddItem();
						break;
					case "opencategory":
						if (int.TryParse(argument, out id))
							control.OpenCategory(id);
						break;
					case "openroot":
						control.OpenRoot();
						break;
					case "starttempfilters":
						control.Codebook.StartTempFilter(argument);
						break;
					case "searchitem":
					case "settempunpreparedfilter":
					case "settempunsortedfilter":
					case "settempflagfilter":
					case "settempdiscountfilter":
						control.Codebook.SetTempFilter(command, argument);
						break;
					case "deactivatetempfilters":
						control.Codebook.DeactivateTempFilters();
						break;
				}
			}
		}

		/// <summary>
		/// Po zmene katalogu jinde (import konektoru) nacte strom a zbozi znovu.
		/// </summary>
		public void Refresh()
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.RefreshData();
		}

		/// <summary>
		/// Modul kategorii pridal kategorii: strom se nacte znovu.
		/// </summary>
		public void RefreshCategory()
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.RefreshTree();
		}

		/// <summary>
		/// Otevre vyrobek v editoru (z editoru aukce); editor je modalni, jako okno, ze ktereho se vola.
		/// </summary>
		public void ShowProduct(Product product)
		{
			if (product == null || InstanceInfo.Instance == null)
				return;
			InstanceInfo.Instance.ShowProduct(product);
		}
	}
}
