using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Okno modulu ciselniku: ciselnik agendy vybrane ve strome agend (ShowAgenda), bez vyberu prvni agendy modulu.
	/// </summary>
	public class ModuleControl : UserControl
	{
		private Agenda agenda;
		private BaseCodebook codebook;

		public ModuleControl()
		{
			Name = "ModuleControl";
			Size = new System.Drawing.Size(900, 600);
		}

		/// <summary>
		/// Ukazana agenda (null = zatim zadna).
		/// </summary>
		public Agenda Agenda
		{
			get { return agenda; }
		}

		public BaseCodebook Codebook
		{
			get { return codebook; }
		}

		/// <summary>
		/// Ukaze agendu polozky stromu (u skupiny jeji prvni agendu); ciselnik predchozi agendy ulozi sva nastaveni.
		/// </summary>
		public void ShowAgenda(int treeItemId)
		{
			Agenda shown = Agendas.Find(treeItemId);
			if (shown == agenda)
				return;
			if (codebook != null)
			{
				codebook.SaveSettings();
				Controls.Remove(codebook);
				codebook.Dispose();
			}
			agenda = shown;
			codebook = shown.CreateCodebook();
			codebook.Name = "codebook" + shown.Name;
			codebook.ModuleID = InstanceInfo.ModuleInstance.ModuleUniqueID;
			CodebookHelper.InstantiateCodebook(this, true, codebook, true, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
		}

		/// <summary>
		/// Bez agendy vybrane ve strome ukaze prvni agendu modulu.
		/// </summary>
		public void LoadData()
		{
			if (agenda == null)
				ShowAgenda(Agendas.All[0].TreeItemId);
		}

		/// <summary>
		/// Ciselniky jmenovane v seznamu (jmena agend oddelena carkou, napr. "Manufacturers,Properties") se nactou znovu,
		/// je-li nektery z nich ukazany.
		/// </summary>
		public void RefreshCodebooks(string names)
		{
			if (codebook == null || string.IsNullOrEmpty(names))
				return;
			foreach (string name in names.Split(','))
				if (string.Equals(name.Trim(), agenda.Name, StringComparison.OrdinalIgnoreCase))
				{
					codebook.RefreshAllData();
					return;
				}
		}

		public void SaveSettings()
		{
			if (codebook != null)
				codebook.SaveSettings();
		}
	}
}
