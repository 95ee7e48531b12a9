using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Zbozi katalogu: vyrobky urovne SourceLevel (u korene vsechny) se strankovanim a filtry ciselniku; novy a
	/// vybrany vyrobek se otevre v editoru ProductEdit, vyrobky lze pretahnout do urovne stromu (DragName PRODUCT).
	/// Docasny filtr (StartTempFilter, SetTempFilter), ktery zapinaji jine moduly (domovska stranka), ukazuje
	/// misto zbozi urovne vyrobky celeho katalogu, ktere mu vyhovuji: hledany text v katalogovem cisle nebo nazvu,
	/// nepripravene (bez nazvu, popisu, ceny nebo obrazku), nezarazene, s priznakem akce, tipu, novinky nebo
	/// vyprodeje a ve sleve. Zmeny vyzaduji pravo MANAGER.CATALOGUE.CHANGE.
	/// </summary>
	public class CatalogueCodebook : ProductsCodebook
	{
		internal static readonly Type CLIENT_USER_CONTROL_TYPE = typeof(ProductEdit);

		/// <summary>
		/// Druh zapnuteho docasneho filtru (fast, unprepared, unsorted, flags, discountfilter), jinak null.
		/// </summary>
		private string tempFilter = null;

		/// <summary>
		/// Omezeni (constraint) docasneho filtru, z nichz vyrobek splnuje aspon jedno (hodnota 1).
		/// </summary>
		private readonly List<string> tempConditions = new List<string>();

		/// <summary>
		/// Hledany text docasneho filtru fast.
		/// </summary>
		private string searchText = null;

		public CatalogueCodebook()
		{
			DataGrid.VisibleColumns = "CatalogueNumber;Name;EndPriceValue;ManagerEndPriceWithVat".Split(';');
			DataGrid.ColumnHeaders = "Katalogové číslo;Název;Cena;Cena s DPH".Split(';');
			DragName = "PRODUCT";
			SupportsPaging = true;
		}

		public override void PrepareGUI()
		{
			ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");
			base.PrepareGUI();
			HeaderText = InstanceInfo.GetText(661, "Zboží");
			DataGrid.ColumnHeaders = new string[] { InstanceInfo.GetText(663, "Katalogové číslo"), InstanceInfo.GetText(664, "Název"),
				InstanceInfo.GetText(667, "Cena"), InstanceInfo.GetText(668, "Cena s DPH") };
		}

		/// <summary>
		/// Se zapnutym docasnym filtrem vsechny vyrobky katalogu, jinak vyrobky urovne SourceLevel.
		/// </summary>
		public override void PrepareData()
		{
			if (tempFilter != null)
			{
				DataCollection = new SortedCollection(new ProductCollection(Infrastructure.BusinessCore, "AllProducts"));
				HeaderSubtitle = InstanceInfo.GetText(this, "TempFilter", "dočasný filtr");
				return;
			}
			base.PrepareData();
			HeaderSubtitle = SourceLevel != null && SourceLevel.Type != Level.TYPE_ROOT ? SourceLevel.Name : string.Empty;
		}

		/// <summary>
		/// Podminky docasneho filtru: hledany text (katalogove cislo nebo nazev v nekterem jazyce obsahuje text) a
		/// omezeni, z nichz vyrobek splnuje aspon jedno.
		/// </summary>
		protected override bool ApplyOtherFilters()
		{
			if (tempFilter == null || DataCollection == null || DataCollection.BasicCollection == null)
				return false;
			BasicCollection products = DataCollection.BasicCollection;
			bool filtered = false;
			if (!string.IsNullOrEmpty(searchText))
			{
				WhereFilterValue search = products.DynamicSql.FilterRoot.AddFilterValue(Infrastructure.BusinessCore.Config.GetConstraint("ProductSearch"));
				search.CompareOperator = EnumCompareOperator.NOTDEFINED;
				search.Value = "%" + searchText + "%";
				filtered = true;
			}
			if (tempConditions.Count > 0)
			{
				FilterBindOperator any = products.DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
				foreach (string condition in tempConditions)
				{
					WhereFilterValue value = any.AddFilterValue(Infrastructure.BusinessCore.Config.GetConstraint(condition));
					value.CompareOperator = EnumCompareOperator.ISEQUAL;
					value.Value = 1;
				}
				filtered = true;
			}
			if (filtered)
				products.Refresh();
			return filtered;
		}

		#region Docasne filtry

		/// <summary>
		/// Docasny filtr je zapnuty.
		/// </summary>
		public bool IsTempFilterActive
		{
			get { return tempFilter != null; }
		}

		/// <summary>
		/// Zapne docasny filtr daneho druhu (zatim bez podminek; nastavi je SetTempFilter).
		/// </summary>
		public void StartTempFilter(string kind)
		{
			tempFilter = string.IsNullOrEmpty(kind) ? "fast" : kind.ToLower();
			tempConditions.Clear();
			searchText = null;
			PrepareData();
		}

		/// <summary>
		/// Podminka docasneho filtru podle prikazu: searchitem (hledany text), settempunpreparedfilter (name,
		/// description, price, picture, all), settempunsortedfilter, settempflagfilter (action, tip, isnew, sale),
		/// settempdiscountfilter (all). Nezapnuty filtr se zapne (druh podle prikazu).
		/// </summary>
		public void SetTempFilter(string command, string argument)
		{
			string kind;
			List<string> conditions = new List<string>();
			string text = null;
			switch (command)
			{
				case "searchitem":
					kind = "fast";
					text = argument;
					break;
				case "settempunpreparedfilter":
					kind = "unprepared";
					switch (argument.ToLower())
					{
						case "name":
							conditions.Add("ProductMissingName");
							break;
						case "description":
							conditions.Add("ProductMissingDescription");
							break;
						case "price":
							conditions.Add("ProductMissingPrice");
							break;
						case "picture":
							conditions.Add("ProductMissingPicture");
							break;
						default:
							conditions.AddRange(new string[] { "ProductMissingName", "ProductMissingDescription", "ProductMissingPrice", "ProductMissingPicture" });
							break;
					}
					break;
				case "settempunsortedfilter":
					kind = "unsorted";
					conditions.Add("ProductUnsorted");
					break;
				case "settempflagfilter":
					kind = "flags";
					switch (argument.ToLower())
					{
						case "action":
							conditions.Add("ProductAction");
							break;
						case "tip":
							conditions.Add("ProductTip");
							break;
						case "isnew":
							conditions.Add("ProductNewbie");
							break;
						case "sale":
							conditions.Add("ProductSale");
							break;
						default:
							return;
					}
					break;
				case "settempdiscountfilter":
					kind = "discountfilter";
					conditions.Add("ProductDiscounted");
					break;
				default:
					return;
			}
			tempFilter = kind;
			tempConditions.Clear();
			tempConditions.AddRange(conditions);
			searchText = string.IsNullOrEmpty(text) ? null : text.Trim();
			FilterToolbarControl.FastFilterValue = searchText;
			PrepareData();
		}

		/// <summary>
		/// Vypne docasne filtry; seznam ukaze zase zbozi urovne.
		/// </summary>
		public void DeactivateTempFilters()
		{
			DeactivateTempFilters(true);
		}

		/// <summary>
		/// Vypne docasne filtry; s prepareData nacte zbozi urovne.
		/// </summary>
		public void DeactivateTempFilters(bool prepareData)
		{
			if (tempFilter == null)
				return;
			tempFilter = null;
			tempConditions.Clear();
			searchText = null;
			if (prepareData)
				PrepareData();
		}

		#endregion

		#region Editace

		public override bool SupportAdd()
		{
			return true;
		}

		public override bool SupportEdit()
		{
			return true;
		}

		public override bool SupportDelete()
		{
			return true;
		}

		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
		{
			return CreateMasterEditForm(editorMode, index, CLIENT_USER_CONTROL_TYPE);
		}

		/// <summary>
		/// Otevre editor vyrobku, ktery neni v seznamu (modalne pro jine modalni okno).
		/// </summary>
		public void EditProduct(Product product, bool modal)
		{
			MasterEditForm form = CreateProductEditForm(product, Infrastructure);
			form.Codebook = this;
			form.ReadOnly = ReadOnly;
			if (modal)
				form.ShowDialog(Form.ActiveForm);
			else
				form.Show(ParentForm);
		}

		/// <summary>
		/// Editacni okno jednoho vyrobku (bez seznamu, ve kterem by se listovalo); bez prava na zmeny jen ke cteni.
		/// </summary>
		internal static MasterEditForm CreateProductEditForm(Product product, DesignerInfrastructure infrastructure)
		{
			MasterEditForm form = new MasterEditForm(typeof(CatalogueCodebook).Name, infrastructure, infrastructure.InterModuleMethodInvoker, EditorModes.Edit);
			form.ActualItem = product;
			form.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
			form.ReadOnly = !infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");
			return form;
		}

		/// <summary>
		/// Se smazanym vyrobkem se smazou i jeho ceny.
		/// </summary>
		public override void DeletingItem(BaseBusinessObject obj)
		{
			Product product = obj as Product;
			if (product == null)
				return;
			for (int i = product.AllPrices.Count - 1; i >= 0; i--)
			{
				Price price = product.AllPrices[i];
				price.SignedAsDeleted();
				price.Save(false);
			}
		}

		#endregion

		/// <summary>
		/// Chybejici cena (int.MinValue) se neukazuje.
		/// </summary>
		protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			base.CellValueNeeded(sender, e);
			if (e.Value is double && (double)e.Value == int.MinValue)
				e.Value = null;
		}

		public override string ModalWindowCaption
		{
			get { return Infrastructure != null ? InstanceInfo.GetText(661, "Zboží") : string.Empty; }
		}
	}
}
