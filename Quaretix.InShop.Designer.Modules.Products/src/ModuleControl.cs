using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Okno modulu katalogu zbozi: vlevo strom katalogu modulu kategorii (CategoryTreeViewControl jen ke cteni, bez
	/// tlacitek pro upravy), vpravo zbozi urovne vybrane ve stromu (CatalogueCodebook). Vyrobek pretazeny ze seznamu
	/// na uroven stromu se do ni zaradi (strom kategorii). Vytvari se az po predani infrastruktury, data nacte LoadData.
	/// </summary>
	public class ModuleControl : UserControl
	{
		private SplitContainer splitContainer;
		private CategoryTreeViewControl categoryTreeViewControl;
		private CatalogueCodebook codebook;
		private bool dataLoaded = false;

		/// <summary>
		/// Uzel stromu vybira prikaz jineho modulu nebo nove nacteni stromu, ne uzivatel.
		/// </summary>
		private bool selectingByAction = false;

		/// <summary>
		/// Sirka stromu katalogu.
		/// </summary>
		private const int TreeWidth = 340;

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
		/// Seznam zbozi (po LoadData).
		/// </summary>
		public CatalogueCodebook Codebook
		{
			get { return codebook; }
		}

		private AVCategoryTreeView tree
		{
			get { return categoryTreeViewControl.CategoryTreeView; }
		}

		/// <summary>
		/// Pri prvnim zobrazeni vytvori strom a seznam zbozi urovne vybrane ve stromu.
		/// </summary>
		public void LoadData()
		{
			if (dataLoaded)
				return;
			dataLoaded = true;
			DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;

			categoryTreeViewControl = new CategoryTreeViewControl();
			categoryTreeViewControl.Name = "categoryTreeViewControl";
			categoryTreeViewControl.Dock = DockStyle.Fill;
			// kategorie se upravuji v modulu kategorii
			categoryTreeViewControl.ReadOnly = true;
			categoryTreeViewControl.HideToolBarButtons();
			splitContainer.Panel1.Controls.Add(categoryTreeViewControl);
			categoryTreeViewControl.LoadSettings();

			codebook = new CatalogueCodebook();
			codebook.Name = "catalogueCodebook";
			codebook.ModuleID = InstanceInfo.ModuleInstance.ModuleUniqueID;
			CodebookHelper.InstantiateCodebook(splitContainer.Panel2, true, codebook, false, infrastructure, InstanceInfo.Invoker);
			showLevel(selectedLevel());
			tree.AfterSelect += tree_AfterSelect;
		}

		private void tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (selectingByAction)
				return;
			try
			{
				Level level = selectedLevel();
				// vyber se opakuje i bez uzivatele (pri vytvoreni okna stromu): uroven uz ukazana se nenacita znovu
				if (level == null ? codebook.SourceLevel == null : codebook.SourceLevel != null && codebook.SourceLevel.IDLevel == level.IDLevel)
					return;
				// vyber urovne uzivatelem konci docasny filtr (zbozi je zase zbozim vybrane urovne)
				codebook.DeactivateTempFilters(false);
				showLevel(level);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Uroven vybrana ve stromu; koren stromu (koren katalogu, ve zjednodusenem zobrazeni zvolena kategorizace)
		/// zastupuje cely katalog (null).
		/// </summary>
		private Level selectedLevel()
		{
			return tree.IsRootSelected() ? null : tree.GetSelectedLevel();
		}

		/// <summary>
		/// Seznam ukaze zbozi urovne, bez urovne vsechno zbozi. Uroven je naposledy otevrenou kategorii domovske
		/// stranky.
		/// </summary>
		private void showLevel(Level level)
		{
			codebook.SourceLevel = level;
			codebook.PrepareData();
			if (level != null)
				InstanceInfo.SaveLastUsedItem("LastOpenedCategory", level.IDLevel);
		}

		/// <summary>
		/// Vybere uzel stromu na pokyn jineho modulu (bez udalosti vyberu: strom jeste nemusi mit sve okno).
		/// </summary>
		private void selectNode(TreeNode node)
		{
			selectingByAction = true;
			try
			{
				tree.SelectedNode = node;
			}
			finally
			{
				selectingByAction = false;
			}
		}

		/// <summary>
		/// Vybere uroven ve stromu (nactenou po ceste od korene) a ukaze jeji zbozi; neni-li ve stromu k nalezeni
		/// (jina kategorizace zjednoduseneho zobrazeni), ukaze jeji zbozi bez vyberu ve stromu. Docasny filtr konci.
		/// </summary>
		public void OpenCategory(int idLevel)
		{
			if (idLevel <= 0)
				return;
			TreeNode node = null;
			try
			{
				node = tree.GetLevelNode(idLevel);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
			if (node != null)
				selectNode(node);
			Level level = (node != null ? tree.GetLevel(node) : null) ?? InstanceInfo.Infrastructure.BusinessCore.GetLevel(idLevel, false);
			if (level == null)
				return;
			codebook.DeactivateTempFilters(false);
			showLevel(level);
		}

		/// <summary>
		/// Vybere koren stromu (cely katalog); zapnuty docasny filtr zustava.
		/// </summary>
		public void OpenRoot()
		{
			selectNode(tree.RootNode);
			showLevel(null);
		}

		/// <summary>
		/// Otevre vyrobek v editoru: je-li v seznamu, vybere ho a listuje se v seznamu, jinak samotny.
		/// </summary>
		public void OpenProduct(int idProduct)
		{
			if (codebook.SelectItem(idProduct))
			{
				codebook.EditItem();
				return;
			}
			Product product = null;
			try
			{
				product = InstanceInfo.Infrastructure.BusinessCore.GetProduct(idProduct, false);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
			if (product != null)
				codebook.EditProduct(product, false);
		}

		/// <summary>
		/// Vyrobek v modalnim editoru (pro jine modalni okno); seznam se po ulozeni obnovi, je-li nacteny.
		/// </summary>
		public void ShowProduct(Product product)
		{
			if (dataLoaded)
			{
				codebook.EditProduct(product, true);
				return;
			}
			MasterEditForm form = CatalogueCodebook.CreateProductEditForm(product, InstanceInfo.Infrastructure);
			form.ShowDialog(Form.ActiveForm);
		}

		/// <summary>
		/// Znovu nacte strom a seznam zbozi (vybrana uroven zustane vybrana).
		/// </summary>
		public void RefreshData()
		{
			if (!dataLoaded)
				return;
			refreshTree();
			codebook.RefreshGrid();
		}

		/// <summary>
		/// Znovu nacte strom, vybrana uroven zustane vybrana.
		/// </summary>
		public void RefreshTree()
		{
			if (!dataLoaded)
				return;
			refreshTree();
		}

		/// <summary>
		/// Nove nacteni stromu znovu vybere vybranou uroven; docasny filtr zustava.
		/// </summary>
		private void refreshTree()
		{
			selectingByAction = true;
			try
			{
				tree.RefreshTree(false);
			}
			finally
			{
				selectingByAction = false;
			}
		}

		/// <summary>
		/// Ulozi rozbalene uzly stromu a nastaveni seznamu.
		/// </summary>
		public void SaveSettings()
		{
			if (!dataLoaded)
				return;
			categoryTreeViewControl.SaveSettings();
			codebook.SaveSettings();
		}
	}
}
