/*
 * Edits one product inside a master edit form. The host sets Infrastructure and calls UpdateGUI to
 * set texts, VAT rates and other modules' tabs. It then sets ActualItem and calls IndexChanged to
 * fill the controls, and calls UpdateObject to validate and save. While controls are filled by
 * code, the loading flag is raised so that their change events neither mark data changed nor write
 * back into the product. Name, description, category placements and hidden flags go into the
 * product at once. Catalogue number, VAT rate and the sale flag are copied in only at save, and
 * the catalogue price is saved separately after the product.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Editor vyrobku (v MasterEditForm): katalogove cislo (zakladu vyrobku), nazev a popis v jazycich vyrobku,
	/// katalogova cena bez DPH se sazbou DPH (a z ni cena s DPH podle zeme DPH cenoveho modulu), zakaz prodeje,
	/// kategorie, do kterych je vyrobek zarazen (se skrytim v kategorii), a zalozky, ktere k vyrobku pridavaji jine
	/// moduly (ModulesIntegrator). Vyrobek bez katalogoveho cisla nebo bez nazvu v nekterem jazyce se neulozi: editor
	/// to ohlasi a zustane otevreny. Ulozi vyrobek s jeho zakladem a zarazenim (Product.Save), pak jeho katalogovou
	/// cenu (Price bez ceniku); pridany a upraveny vyrobek si zapamatuje domovska stranka.
	/// </summary>
	public class ProductEdit : UserControl, IAcceptIntegratedModuleEditor
	{
		private readonly TabControl tabControl = new TabControl();
		private readonly TabPage tpBasic = new TabPage();
		private readonly TabPage tpCategories = new TabPage();
		private readonly AVLabeledEdit edtCatalogueNumber = new AVLabeledEdit();
		private readonly LangAttributesToolbar tbLangAttrs = new LangAttributesToolbar();
		private readonly AVLabeledEdit edtName = new AVLabeledEdit();
		private readonly Label lblDescription = new Label();
		private readonly TextBox txtDescription = new TextBox();
		private readonly CurrencyEdit cePrice = new CurrencyEdit();
		private readonly Label lblVATRate = new Label();
		private readonly ComboBox cbVATRate = new ComboBox();
		private readonly Label lblPriceWithVat = new Label();
		private readonly CheckBox chkSaleForbidden = new CheckBox();
		private readonly ToolStrip tsCategories = new ToolStrip();
		private readonly ToolStripButton btnAddCategory = new ToolStripButton();
		private readonly ToolStripButton btnRemoveCategory = new ToolStripButton();
		private readonly DataGridView dgCategories = new DataGridView();

		private DesignerInfrastructure infrastructure;
		private IMasterEditForm masterEditForm;
		private Product product;
		private ModulesIntegrator integrator;
		/// <summary>
		/// Set by DataChanged outside loading; cleared after IndexChanged and after a successful
		/// save. The host reads it through IsDataChanged.
		/// </summary>
		private bool dataChanged = false;
		/// <summary>
		/// While true, DataChanged, langAttrsChanged and dgCategories_CellValueChanged return at
		/// once, because the controls are being filled by code rather than by the user.
		/// </summary>
		private bool loading = false;

		/// <summary>
		/// Sazby DPH obchodu v poradi polozek cbVATRate.
		/// </summary>
		private readonly List<VATRate> vatRates = new List<VATRate>();

		public event EventHandler OnItemChanged;

		public ProductEdit()
		{
			SuspendLayout();
			Font = new Font("Tahoma", 8.25f);
			Size = new Size(620, 400);
			Name = "ProductEdit";

			tabControl.Name = "tabControl";
			tabControl.Dock = DockStyle.Fill;
			tpBasic.Name = "tpBasic";
			tpBasic.Text = "Základní údaje";
			tpBasic.UseVisualStyleBackColor = true;
			tpCategories.Name = "tpCategories";
			tpCategories.Text = "Kategorie";
			tpCategories.UseVisualStyleBackColor = true;
			tabControl.TabPages.Add(tpBasic);
			tabControl.TabPages.Add(tpCategories);
			Controls.Add(tabControl);

			edtCatalogueNumber.Name = "edtCatalogueNumber";
			edtCatalogueNumber.MaxLength = 100;
			place(edtCatalogueNumber, "Katalogové číslo", 12, 180);

			tbLangAttrs.Name = "tbLangAttrs";
			tbLangAttrs.Location = new Point(8, 42);
			tbLangAttrs.Width = 500;
			// Switching the language only redisplays; adding and deleting change the product's
			// language attributes.
			tbLangAttrs.OnLanguageChanged += tbLangAttrs_OnLanguageChanged;
			tbLangAttrs.OnAddLanguageClicked += tbLangAttrs_OnAddLanguageClicked;
			tbLangAttrs.OnDeleteLanguageClicked += tbLangAttrs_OnDeleteLanguageClicked;
			tpBasic.Controls.Add(tbLangAttrs);

			edtName.Name = "edtName";
			edtName.MaxLength = 500;
			place(edtName, "Název", 74, 440);
			// The name goes to langAttrsChanged in addition to the DataChanged handler that place
			// attaches.
			edtName.TextChanged += (sender, e) => langAttrsChanged();

			lblDescription.Name = "lblDescription";
			lblDescription.Text = "Popis";
			lblDescription.AutoSize = true;
			lblDescription.Location = new Point(8, 104);
			tpBasic.Controls.Add(lblDescription);
			txtDescription.Name = "txtDescription";
			txtDescription.Multiline = true;
			txtDescription.ScrollBars = ScrollBars.Vertical;
			txtDescription.AcceptsReturn = true;
			txtDescription.SetBounds(130, 102, 440, 110);
			txtDescription.TextChanged += (sender, e) => langAttrsChanged();
			tpBasic.Controls.Add(txtDescription);

			cePrice.Name = "cePrice";
			cePrice.NumberFormat = "#,##0.00";
			cePrice.TruncateNumberFormat = string.Empty;
			place(cePrice, "Cena bez DPH", 226, 120);
			// The price shown with VAT is recomputed before the data is marked changed.
			cePrice.OnValueChanged += (sender, e) => { showPriceWithVat(); DataChanged(); };

			lblVATRate.Name = "lblVATRate";
			lblVATRate.Text = "DPH";
			lblVATRate.AutoSize = true;
			lblVATRate.Location = new Point(8, 259);
			tpBasic.Controls.Add(lblVATRate);
			cbVATRate.Name = "cbVATRate";
			cbVATRate.DropDownStyle = ComboBoxStyle.DropDownList;
			cbVATRate.SetBounds(130, 256, 120, 21);
			cbVATRate.SelectedIndexChanged += (sender, e) => { showPriceWithVat(); DataChanged(); };
			tpBasic.Controls.Add(cbVATRate);

			lblPriceWithVat.Name = "lblPriceWithVat";
			lblPriceWithVat.AutoSize = true;
			lblPriceWithVat.Location = new Point(264, 229);
			tpBasic.Controls.Add(lblPriceWithVat);

			chkSaleForbidden.Name = "chkSaleForbidden";
			chkSaleForbidden.Text = "Prodej zakázán";
			chkSaleForbidden.AutoSize = true;
			chkSaleForbidden.Location = new Point(130, 288);
			chkSaleForbidden.CheckedChanged += (sender, e) => DataChanged();
			tpBasic.Controls.Add(chkSaleForbidden);

			btnAddCategory.Name = "btnAddCategory";
			btnAddCategory.Text = "Zařadit do kategorie…";
			btnAddCategory.Click += btnAddCategory_Click;
			btnRemoveCategory.Name = "btnRemoveCategory";
			btnRemoveCategory.Text = "Vyřadit z kategorie";
			btnRemoveCategory.Click += btnRemoveCategory_Click;
			tsCategories.Name = "tsCategories";
			tsCategories.GripStyle = ToolStripGripStyle.Hidden;
			tsCategories.Items.AddRange(new ToolStripItem[] { btnAddCategory, btnRemoveCategory });
			tsCategories.Dock = DockStyle.Top;

			dgCategories.Name = "dgCategories";
			dgCategories.Dock = DockStyle.Fill;
			dgCategories.AllowUserToAddRows = false;
			dgCategories.AllowUserToDeleteRows = false;
			dgCategories.AllowUserToResizeRows = false;
			dgCategories.RowHeadersVisible = false;
			dgCategories.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgCategories.BackgroundColor = SystemColors.Window;
			DataGridViewTextBoxColumn colLevel = new DataGridViewTextBoxColumn();
			colLevel.Name = "colLevel";
			colLevel.HeaderText = "Kategorie";
			colLevel.ReadOnly = true;
			colLevel.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCheckBoxColumn colHidden = new DataGridViewCheckBoxColumn();
			colHidden.Name = "colHidden";
			colHidden.HeaderText = "Skrytý";
			colHidden.Width = 70;
			dgCategories.Columns.AddRange(new DataGridViewColumn[] { colLevel, colHidden });
			// Commits a checkbox click immediately, so CellValueChanged fires on the click instead
			// of when the cell loses focus.
			dgCategories.CurrentCellDirtyStateChanged += (sender, e) => { if (dgCategories.IsCurrentCellDirty) dgCategories.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			dgCategories.CellValueChanged += dgCategories_CellValueChanged;
			tpCategories.Controls.Add(dgCategories);
			// Added after the grid: docking is applied from the last-added control, so the toolbar
			// takes the top strip and the grid fills the rest.
			tpCategories.Controls.Add(tsCategories);
			ResumeLayout(false);
		}

		/// <summary>
		/// Umisti pole s popiskem vlevo na radek top zalozky zakladnich udaju; jeho zmena oznaci data jako zmenena.
		/// </summary>
		private void place(AVLabeledEdit edit, string label, int top, int width)
		{
			edit.LabelText = label;
			edit.Location = new Point(130, top);
			edit.Width = width;
			// Every field placed this way marks the data changed on each text change, subject to
			// the loading flag.
			edit.TextChanged += (sender, e) => DataChanged();
			tpBasic.Controls.Add(edit);
		}

		private string text(string key, string defaultText)
		{
			return InstanceInfo.GetText(this, key, defaultText);
		}

		#region IMasterEditControl

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				tbLangAttrs.Infrastructure = value;
			}
		}

		public BaseBusinessObject ActualItem
		{
			get { return product; }
			// A non-Product item leaves product null, and then IndexChanged does nothing and
			// UpdateObject returns false.
			set { product = value as Product; }
		}

		public EditorModes EditorMode { get; set; }

		public IMasterEditForm MasterEditForm
		{
			get { return masterEditForm; }
			set { masterEditForm = value; }
		}

		public UserControl ClientUserControl
		{
			get { return this; }
		}

		public bool IsDataChanged
		{
			get { return dataChanged; }
		}

		public string CurrentWindowText
		{
			get
			{
				if (product == null || product.IsNew)
					return text("NewProduct", "Nový výrobek");
				return string.Format(text("EditProduct", "Výrobek {0}"), product.CatalogueNumber);
			}
		}

		/// <summary>
		/// Texty prvku, sazby DPH a zalozky jinych modulu (jednou).
		/// </summary>
		public void UpdateGUI()
		{
			edtCatalogueNumber.LabelText = InstanceInfo.GetText(663, edtCatalogueNumber.LabelText);
			edtName.LabelText = InstanceInfo.GetText(664, edtName.LabelText);
			lblDescription.Text = text("lblDescription", lblDescription.Text);
			cePrice.LabelText = text("cePrice", cePrice.LabelText);
			lblVATRate.Text = InstanceInfo.GetText(666, lblVATRate.Text);
			chkSaleForbidden.Text = InstanceInfo.GetText(677, chkSaleForbidden.Text);
			tpBasic.Text = text("tpBasic", tpBasic.Text);
			tpCategories.Text = InstanceInfo.GetText(2718, tpCategories.Text);
			btnAddCategory.Text = text("btnAddCategory", btnAddCategory.Text);
			btnRemoveCategory.Text = text("btnRemoveCategory", btnRemoveCategory.Text);
			dgCategories.Columns["colLevel"].HeaderText = text("colLevel", dgCategories.Columns["colLevel"].HeaderText);
			dgCategories.Columns["colHidden"].HeaderText = InstanceInfo.GetText(672, dgCategories.Columns["colHidden"].HeaderText);
			if (masterEditForm != null)
				masterEditForm.HeaderText = InstanceInfo.GetText(2777, "Výrobek");

			// integrator is null only on the first call. VAT rates and module tabs are therefore
			// built once, and later calls only refresh texts. The rates must exist before
			// IndexChanged looks up the product's rate index.
			if (integrator == null)
			{
				vatRates.Clear();
				cbVATRate.Items.Clear();
				BasicCollection rates = infrastructure.BusinessCore.GetVatRates();
				for (int i = 0; i < rates.Count; i++)
				{
					VATRate rate = (VATRate)rates[i];
					vatRates.Add(rate);
					cbVATRate.Items.Add(rate.Name);
				}
				integrator = new ModulesIntegrator(this, infrastructure);
				integrator.AddEditorTabs(tabControl, typeof(Product), "ProductEdit");
			}
		}

		/// <summary>
		/// Zobrazi vyrobek (ActualItem) v prvcich editoru.
		/// </summary>
		public void IndexChanged()
		{
			if (product == null)
				return;
			loading = true;
			try
			{
				edtCatalogueNumber.Text = product.CatalogueNumber;
				tbLangAttrs.RefreshLanguages(product.LanguageAttrs);
				// If the language selected for the previous product is missing here, the first
				// language is selected so that name and description are shown.
				if (tbLangAttrs.GetSelectedLanguageID() == -1 && product.LanguageAttrs.Count > 0)
					tbLangAttrs.SelectLanguage(product.LanguageAttrs[0].IDLanguage);
				showLangAttrs();
				cePrice.Value = product.EndPriceValue;
				// FindIndex gives -1 when the product's rate is not among the shop rates, which
				// leaves the combo with no selection.
				cbVATRate.SelectedIndex = vatRates.FindIndex(rate => rate.IDVATRate == product.IDVATRate);
				chkSaleForbidden.Checked = product.SaleForbidden;
				showCategories();
				showPriceWithVat();
			}
			finally
			{
				// Reset in finally, so a failure while filling does not leave every later edit
				// ignored.
				loading = false;
			}
			// Cleared after filling, so a freshly shown product counts as unchanged before the
			// host is notified.
			dataChanged = false;
			if (OnItemChanged != null)
				OnItemChanged(this, EventArgs.Empty);
		}

		public void ActiveLanguageChanged()
		{
		}

		public void DefaultCurrencyChanged()
		{
		}

		/// <summary>
		/// Zkontroluje katalogove cislo a nazvy a ulozi vyrobek s jeho zakladem, nazvy a zarazenim do kategorii, pak
		/// jeho katalogovou cenu.
		/// </summary>
		public bool UpdateObject(bool showMessage, bool checkVersion)
		{
			if (product == null)
				return false;
			// The trimmed number is both validated and stored.
			string catalogueNumber = edtCatalogueNumber.Text.Trim();
			if (catalogueNumber.Length == 0)
				return invalid(showMessage, edtCatalogueNumber, text("errCatalogueNumberRequired", "Vyplňte katalogové číslo výrobku."));
			if (product.LanguageAttrs.Count == 0)
				return invalid(showMessage, edtName, text("errNameRequired", "Vyplňte název výrobku."));
			// Every language needs a non-blank name. The first blank one is selected and shown,
			// and the error points at it. For example, names "Chair" and "  " stop at the second
			// language.
			for (int i = 0; i < product.LanguageAttrs.Count; i++)
			{
				ProductBaseLangAttrs attrs = product.LanguageAttrs[i];
				if ((attrs.Name ?? string.Empty).Trim().Length == 0)
				{
					tbLangAttrs.SelectLanguage(attrs.IDLanguage);
					// Switching to the offending language here must not mark the data changed.
					showLangAttrsKeepingChanges();
					return invalid(showMessage, edtName, string.Format(text("errNameRequiredInLanguage", "Vyplňte název výrobku v jazyce {0}."),
						attrs.Language != null ? attrs.Language.Name : string.Empty));
				}
			}
			// A passing check removes earlier "check" errors from the form.
			if (masterEditForm != null)
				masterEditForm.ClearWarnings("check");

			bool added = product.IsNew;
			product.CatalogueNumber = catalogueNumber;
			// With no rate selected, int.MinValue is stored as the rate ID.
			product.IDVATRate = cbVATRate.SelectedIndex >= 0 ? vatRates[cbVATRate.SelectedIndex].IDVATRate : int.MinValue;
			product.SaleForbidden = chkSaleForbidden.Checked;
			try
			{
				// The product is saved first, so a new product has its IDProduct before savePrice
				// gives it to a new Price. A version conflict shows a dialog and returns false,
				// with dataChanged still set. Other exceptions propagate.
				product.Save(checkVersion);
				savePrice(cePrice.CurrentValue);
			}
			catch (EObjectOldVersion)
			{
				StandardHTMLDialog.Show(InstanceInfo.GetText(204, "Změna záznamu"), InstanceInfo.GetText(205, "Záznam mezitím změnil jiný uživatel."),
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			// added was read before Save, so it tells whether the product was new when saving
			// started.
			InstanceInfo.SaveLastUsedItem(added ? "LastAddedProduct" : "LastEditedProduct", product.IDProduct);
			dataChanged = false;
			return true;
		}

		/// <summary>
		/// Ukaze chybu udaju ve formulari (kategorie "check") a presune fokus na chybny prvek.
		/// </summary>
		private bool invalid(bool showMessage, Control control, string message)
		{
			// The tab switch and focus move happen even when showMessage is false.
			if (showMessage && masterEditForm != null)
				masterEditForm.ShowError(message, null, null, "check");
			tabControl.SelectedTab = tpBasic;
			control.Focus();
			return false;
		}

		/// <summary>
		/// Katalogova cena vyrobku (cena bez ceniku): nova se prida, zmenena ulozi, prazdna smaze.
		/// </summary>
		private void savePrice(double value)
		{
			Price price = null;
			// The catalogue price is the one with IDPriceList int.MinValue; if several match, the
			// last one wins.
			for (int i = 0; i < product.AllPrices.Count; i++)
				if (product.AllPrices[i].IDPriceList == int.MinValue)
					price = product.AllPrices[i];
			// NullValue means the price field is empty, so an existing catalogue price is deleted.
			if (value == CurrencyEdit.NullValue)
			{
				if (price == null)
					return;
				price.SignedAsDeleted();
				price.Save(false);
			}
			else if (price == null || price.Value != value)
			{
				if (price == null)
				{
					price = new Price(infrastructure.BusinessCore);
					price.IDProduct = product.IDProduct;
				}
				price.Value = value;
				price.Save(false);
			}
			else
				return;
			// ceny se nactou znovu (i s klicem noveho vyrobku)
			product.AllPrices = null;
		}

		public void DataChanged()
		{
			if (loading)
				return;
			dataChanged = true;
			if (masterEditForm != null)
				masterEditForm.DataChanged();
		}

		/// <summary>
		/// Novy vyrobek s nazvem v aktivnim jazyce, zarazeny do kategorie vybrane ve strome modulu (ne do korene,
		/// oddeleni ani kategorizace).
		/// </summary>
		public BaseBusinessObject CreateNewItem()
		{
			BusinessCore core = infrastructure.BusinessCore;
			Product newProduct = new Product(core);
			// Falls back from the active language to the default language, then to the core
			// default. With none of them, the new product has no language attributes and cannot
			// pass UpdateObject until one is added.
			Language language = infrastructure.ActiveLanguage ?? infrastructure.DefaultLanguage ?? core.GetDefaultLanguage();
			if (language != null)
				newProduct.AddNewLanguageAttrs(language);
			CatalogueCodebook codebook = masterEditForm != null ? masterEditForm.objCodebook as CatalogueCodebook : null;
			// Only a plain category level is used, and only when no temporary filter is active.
			if (codebook != null && !codebook.IsTempFilterActive && codebook.SourceLevel != null && codebook.SourceLevel.Type == Level.TYPE_LEVEL)
				newProduct.AddNewLevel(codebook.SourceLevel);
			return newProduct;
		}

		public void FocusDefaultControl()
		{
			edtCatalogueNumber.Focus();
		}

		public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
		{
			return item;
		}

		public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
		{
			return false;
		}

		public void MasterFormClosing()
		{
		}

		public void BeforeMasterFormClosing()
		{
		}

		#endregion

		#region Jazyky

		/// <summary>
		/// Udaje vyrobku v jazyce vybranem v liste jazyku, jinak null.
		/// </summary>
		private ProductBaseLangAttrs selectedLangAttrs
		{
			get { return product != null ? product.LanguageAttrs.FindValueByLanguage(tbLangAttrs.GetSelectedLanguageID()) : null; }
		}

		private void showLangAttrs()
		{
			ProductBaseLangAttrs attrs = selectedLangAttrs;
			edtName.Text = attrs != null ? attrs.Name : string.Empty;
			txtDescription.Text = attrs != null ? attrs.Description : string.Empty;
			// Disabled when the selected language has no attributes, so nothing can be typed that
			// would be lost.
			edtName.Enabled = txtDescription.Enabled = attrs != null;
		}

		/// <summary>
		/// Prepnuti jazyka ukaze jeho udaje; samo o sobe data nemeni.
		/// </summary>
		private void showLangAttrsKeepingChanges()
		{
			// Restores the previous flag rather than false, so a call made inside IndexChanged
			// keeps that call protected.
			bool wasLoading = loading;
			loading = true;
			try
			{
				showLangAttrs();
			}
			finally
			{
				loading = wasLoading;
			}
		}

		/// <summary>
		/// Nazev a popis se zapisuji rovnou do udaju vybraneho jazyka.
		/// </summary>
		private void langAttrsChanged()
		{
			if (loading)
				return;
			ProductBaseLangAttrs attrs = selectedLangAttrs;
			if (attrs == null)
				return;
			// Both fields are copied together whichever one changed.
			attrs.Name = edtName.Text;
			attrs.Description = txtDescription.Text;
			DataChanged();
		}

		private void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
		{
			showLangAttrsKeepingChanges();
		}

		/// <summary>
		/// Prida udaje v jazyce vybranem v ciselniku jazyku (existujici jazyk jen vybere).
		/// </summary>
		private void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
		{
			if (product == null)
				return;
			List<BaseBusinessObject> chosen = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), infrastructure, infrastructure.InterModuleMethodInvoker);
			if (chosen.Count == 0)
				return;
			Language language = (Language)chosen[0];
			// An existing language is only selected; it is not added again and does not count as a
			// change.
			if (!tbLangAttrs.LanguageExists(language.IDLanguage))
			{
				product.AddNewLanguageAttrs(language);
				tbLangAttrs.RefreshLanguages(product.LanguageAttrs);
				DataChanged();
			}
			tbLangAttrs.SelectLanguage(language.IDLanguage);
			showLangAttrsKeepingChanges();
			edtName.Focus();
		}

		/// <summary>
		/// Odebere udaje vybraneho jazyka (smazou se s vyrobkem); posledni jazyk odebrat nelze (lista jazyku).
		/// </summary>
		private void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
		{
			ProductBaseLangAttrs attrs = selectedLangAttrs;
			// Also covers a null product, because selectedLangAttrs returns null then.
			if (attrs == null)
				return;
			product.LanguageAttrs.Remove(attrs);
			tbLangAttrs.RefreshLanguages(product.LanguageAttrs);
			// After removal, the first remaining language is selected. With none left,
			// showLangAttrs empties and disables the fields.
			if (product.LanguageAttrs.Count > 0)
				tbLangAttrs.SelectLanguage(product.LanguageAttrs[0].IDLanguage);
			showLangAttrsKeepingChanges();
			DataChanged();
		}

		#endregion

		#region Cena

		/// <summary>
		/// Cena s DPH podle sazby zeme DPH cenoveho modulu (bez sazby v zemi se neukazuje).
		/// </summary>
		private void showPriceWithVat()
		{
			if (product == null || infrastructure == null)
				return;
			double value = cePrice.CurrentValue;
			Country country = infrastructure.BusinessCore.PriceModule.ActiveVatCountry;
			// The country rate is found for the selected shop rate in the price module's active
			// VAT country. With no country, no selection or no matching rate, the label is
			// cleared.
			CountryVATRate rate = country != null && cbVATRate.SelectedIndex >= 0 ? country.CountryVATRates.FindValueByVATRate(vatRates[cbVATRate.SelectedIndex].IDVATRate) : null;
			if (rate == null || value == CurrencyEdit.NullValue)
			{
				lblPriceWithVat.Text = string.Empty;
				return;
			}
			// The product's currency and the country rate go into CalcPrice, which supplies the
			// value with VAT.
			CalcPrice price = new CalcPrice(infrastructure.BusinessCore, product.Currency, rate);
			price.Value = value;
			price.CalculatePricesForVat(rate);
			lblPriceWithVat.Text = InstanceInfo.GetText(668, "Cena s DPH") + ": " + price.ValueWithVat.ToString("#,##0.00");
		}

		#endregion

		#region Kategorie

		/// <summary>
		/// Prima zarazeni vyrobku (zdedena zarazeni do nadrazenych urovni se neukazuji).
		/// </summary>
		private void showCategories()
		{
			dgCategories.Rows.Clear();
			for (int i = 0; i < product.Inlevels.Count; i++)
			{
				Inlevels placement = product.Inlevels[i];
				// Inherited placements are skipped, so they cannot be hidden or removed here.
				if (placement.Inherited)
					continue;
				int row = dgCategories.Rows.Add(placement.Level != null ? placement.Level.LevelPath : string.Empty, placement.Hidden);
				// The row keeps the placement object itself, so hiding and removal act directly on
				// the product's Inlevels.
				dgCategories.Rows[row].Tag = placement;
			}
		}

		private void dgCategories_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Only the Hidden column of a real row is handled; header clicks and other columns are
			// ignored.
			if (loading || e.RowIndex < 0 || dgCategories.Columns[e.ColumnIndex].Name != "colHidden")
				return;
			Inlevels placement = dgCategories.Rows[e.RowIndex].Tag as Inlevels;
			if (placement == null)
				return;
			// Convert.ToBoolean gives false for a null cell value.
			placement.Hidden = Convert.ToBoolean(dgCategories.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
			DataChanged();
		}

		/// <summary>
		/// Zaradi vyrobek do kategorie vybrane v dialogu modulu kategorii (ne do oddeleni a kategorizace).
		/// </summary>
		private void btnAddCategory_Click(object sender, EventArgs e)
		{
			if (product == null)
				return;
			// The selector gets this infrastructure only when none has been set.
			CategorySelectorHelper.Infrastructure = CategorySelectorHelper.Infrastructure ?? infrastructure;
			Level level = CategorySelectorHelper.ShowDialog(ParentForm, null, new List<EnumLevelType> { EnumLevelType.Department, EnumLevelType.Categorization });
			// A cancelled dialog or a level the product is already in changes nothing.
			if (level == null || product.IsInLevel(level, false))
				return;
			product.AddNewLevel(level);
			// The grid is rebuilt under loading, and the change is then marked once.
			bool wasLoading = loading;
			loading = true;
			try
			{
				showCategories();
			}
			finally
			{
				loading = wasLoading;
			}
			DataChanged();
		}

		/// <summary>
		/// Vyradi vyrobek z kategorie vybrane v seznamu (ulozi se s vyrobkem).
		/// </summary>
		private void btnRemoveCategory_Click(object sender, EventArgs e)
		{
			if (product == null || dgCategories.SelectedRows.Count == 0)
				return;
			// Only the first selected row is removed; a row without a placement tag is ignored.
			Inlevels placement = dgCategories.SelectedRows[0].Tag as Inlevels;
			if (placement == null)
				return;
			// The placement is removed from the product first and its grid row second, so the two
			// stay in step.
			product.Inlevels.Remove(placement);
			dgCategories.Rows.Remove(dgCategories.SelectedRows[0]);
			DataChanged();
		}

		#endregion
	}
}
