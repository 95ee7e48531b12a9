using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Okno modulu kategorii: vlevo strom katalogu (CategoryTreeViewControl), vpravo seznam podurovni urovne vybrane
	/// ve stromu s detailem vybrane podurovne (CategoriesCodebook). Vytvari se az po predani infrastruktury, data
	/// nacte LoadData.
	/// </summary>
	public class ModuleControl : UserControl
	{
		private SplitContainer splitContainer;
		private CategoryTreeViewControl categoryTreeViewControl;
		private CategoriesCodebook categoriesCodebook;
		private bool dataLoaded = false;

		public ModuleControl()
		{
			splitContainer = new SplitContainer();
			splitContainer.Name = "splitContainer";
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.FixedPanel = FixedPanel.Panel1;
			// strom dostane svou sirku, az je okno dost siroke (pri vytvoreni ma vychozi velikost)
			splitContainer.SizeChanged += splitContainer_SizeChanged;
			Controls.Add(splitContainer);
			Name = "ModuleControl";
			Size = new System.Drawing.Size(900, 600);
		}

		private void splitContainer_SizeChanged(object sender, EventArgs e)
		{
			if (splitContainer.Width <= TreeWidth + splitContainer.Panel2MinSize + splitContainer.SplitterWidth)
				return;
			splitContainer.SizeChanged -= splitContainer_SizeChanged;
			splitContainer.SplitterDistance = TreeWidth;
		}

		/// <summary>
		/// Sirka stromu katalogu.
		/// </summary>
		private const int TreeWidth = 340;

		public CategoryTreeViewControl CategoryTreeViewControl
		{
			get { return categoryTreeViewControl; }
		}

		public CategoriesCodebook CategoriesCodebook
		{
			get { return categoriesCodebook; }
		}

		/// <summary>
		/// Pri prvnim zobrazeni vytvori strom a seznam: bez prava MANAGER.CATALOGUE.CHANGE jen ke cteni; vybrana
		/// uroven stromu urcuje, ci podurovne seznam ukazuje.
		/// </summary>
		public void LoadData()
		{
			if (dataLoaded)
				return;
			dataLoaded = true;
			DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
			bool readOnly = !infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");

			categoryTreeViewControl = new CategoryTreeViewControl();
			categoryTreeViewControl.Name = "categoryTreeViewControl";
			categoryTreeViewControl.Dock = DockStyle.Fill;
			categoryTreeViewControl.ReadOnly = readOnly;
			splitContainer.Panel1.Controls.Add(categoryTreeViewControl);
			categoryTreeViewControl.LoadSettings();

			categoriesCodebook = new CategoriesCodebook();
			categoriesCodebook.Name = "categoriesCodebook";
			categoriesCodebook.ModuleID = InstanceInfo.ModuleInstance.ModuleUniqueID;
			categoriesCodebook.DataGrid.VisibleColumns = new string[] { "name" };
			categoriesCodebook.DataGrid.ColumnHeaders = new string[] { infrastructure.LanguageManager.GetString(473) };
			// strom musi mit seznam drive nez infrastrukturu: s ni muze seznam hned nacitat data
			categoriesCodebook.CategoryTreeView = categoryTreeViewControl.CategoryTreeView;
			CodebookHelper.InstantiateCodebook(splitContainer.Panel2, true, categoriesCodebook, false, infrastructure, InstanceInfo.Invoker);
			showChildrenOfSelectedLevel();
			categoryTreeViewControl.CategoryTreeView.AfterSelect += categoryTreeView_AfterSelect;
		}

		private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				showChildrenOfSelectedLevel();
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Seznam ukaze podurovne vybrane urovne; koren stromu zastupuje koren katalogu (uplne zobrazeni) nebo
		/// zvolenou kategorizaci (zjednodusene zobrazeni), to rozlisi seznam sam (SourceLevel null).
		/// </summary>
		private void showChildrenOfSelectedLevel()
		{
			Level level = categoryTreeViewControl.CategoryTreeView.IsRootSelected() ? null : categoryTreeViewControl.CategoryTreeView.GetSelectedLevel();
			categoriesCodebook.SourceLevel = level;
			categoriesCodebook.PrepareData();
		}

		/// <summary>
		/// Znovu nacte strom (bez cache) i seznam urovni.
		/// </summary>
		public void RefreshData()
		{
			if (!dataLoaded)
				return;
			categoriesCodebook.RefreshGrid();
		}

		/// <summary>
		/// Znovu nacte strom, vybrana uroven zustane vybrana.
		/// </summary>
		public void RefreshTree()
		{
			if (!dataLoaded)
				return;
			categoryTreeViewControl.RefreshTree(false);
		}

		/// <summary>
		/// Ulozi rozbalene uzly stromu a nastaveni seznamu.
		/// </summary>
		public void SaveSettings()
		{
			if (!dataLoaded)
				return;
			categoryTreeViewControl.SaveSettings();
			categoriesCodebook.SaveSettings();
		}
	}
}
