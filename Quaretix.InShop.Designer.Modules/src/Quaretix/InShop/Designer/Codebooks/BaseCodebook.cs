using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerGlobalConstants;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.UserFilters;

namespace Quaretix.InShop.Designer.Codebooks {

	#region BaseCodebook

	/// <summary>
	/// Ciselnik: seznam business kolekce v mrizce AVDataGrid s hlavickou, nastrojovou listou
	/// (pridat, upravit, smazat, obnovit, synchronizace), filtry (FilterToolbarControl), strankovanim
	/// a volitelnou oblasti detailu. Odvozeny ciselnik v PrepareData naplni DataCollection, v
	/// PrepareGUI nastavi texty a prava (ReadOnly), v GetMasterEditFormForEdit vytvori editacni
	/// formular MasterEditForm se svym editorem. Nastaveni DataCollection preda kolekci
	/// SetCollectionParameters, filtrum (rychly filtr, ApplyOtherFilters), strankovani a mrizce.
	/// Hodnotu bunky dava CellValueNeeded (vlastnost polozky podle jmena sloupce, i cesta s teckami),
	/// obrazek a styl bunky PaintCellBitmap.
	/// </summary>
	public class BaseCodebook : UserControl {

		#region Typy

		/// <summary>
		/// Poloha informacniho panelu ciselniku.
		/// </summary>
		public enum InfoPanelPositionEnum {
			Top,
			Bottom
		}

		/// <summary>
		/// Strankovani: Auto = strankuje se, presahne-li pocet zaznamu MaxCountForAutoPaging.
		/// </summary>
		public enum EnumPagingMode {
			Auto,
			Always,
			Never
		}

		/// <summary>
		/// Indexy stavovych obrazku (barevnych tecek) pro seznamy aukci a napojenych systemu.
		/// </summary>
		protected enum SpecialErpImage {
			AukroPublished = 0,
			AukroPreparing = 2,
			AukroFinished = 3,
			AukroWaiting = 4
		}

		/// <summary>
		/// Data presouvana mysi z mrizky ciselniku (DragName urcuje druh, napr. "PRODUCT").
		/// </summary>
		[Serializable]
		public class DragData {
			public DragData(string dragName, object[] data) {
				DragName = dragName;
				Data = data;
			}

			public string DragName { get; private set; }

			public object[] Data { get; private set; }
		}

		#endregion

		#region Prvky

		private readonly AVGradientPanel headerPanel = new AVGradientPanel();
		private readonly ToolStrip toolStrip = new ToolStrip();
		private readonly ToolStrip userToolStrip = new ToolStrip();
		private readonly FilterToolbarControl filterToolbarControl = new FilterToolbarControl();
		private readonly InfoPanel infoPanel = new InfoPanel();
		private readonly SplitContainer splitter = new SplitContainer();
		private readonly AVDataGrid dataGrid = new AVDataGrid();
		private readonly RecordsToolbarControl recordMenu = new RecordsToolbarControl();
		private readonly ImageList imageList = new ImageList();
		private readonly ContextMenuStrip gridMenu = new ContextMenuStrip();
		private readonly DataExchangeStrip dataExchangeStrip = new DataExchangeStrip();

		protected ToolStripButton btnAdd = new ToolStripButton();
		protected ToolStripButton btnEdit = new ToolStripButton();
		protected ToolStripButton btnDelete = new ToolStripButton();
		protected ToolStripButton btnRefresh = new ToolStripButton();

		/// <summary>
		/// Zpravy ciselniku (napr. prazdny vysledek filtru).
		/// </summary>
		protected WarningPanel warningPanel = new WarningPanel();

		/// <summary>
		/// Polozka tisku v kontextove nabidce (vytvari ji ciselnik, ktery tiskne).
		/// </summary>
		protected ToolStripItem printStrip;

		#endregion

		#region Stav

		private DesignerInfrastructure infrastructure;
		private SortedCollection dataCollection;
		private bool readOnly;
		private string headerText = string.Empty;
		private string headerSubtitle = string.Empty;
		private string helpTopic;
		private bool showDetailClientArea;
		private InfoPanelPositionEnum infoPanelPosition = InfoPanelPositionEnum.Top;
		private string infoText = string.Empty;
		private bool dataLocked;
		private bool dataPending;
		private bool pagingActive;
		private Point dragStart = Point.Empty;

		/// <summary>
		/// Ulozene uzivatelske filtry modulu v poradi seznamu filtru nastrojove listy (jen jmena a ID).
		/// </summary>
		private List<Filter> userFilters = new List<Filter>();

		/// <summary>
		/// Nastaveni synchronizace agendy pro listu synchronizace (SetSyncStructure).
		/// </summary>
		protected DataExchangeStrip.SyncStructure syncStructure;

		/// <summary>
		/// Kontextova nabidka mrizky uz byla sestavena (UpdateContextMenu).
		/// </summary>
		protected bool ContextMenuUpdated;

		/// <summary>
		/// Prave se nacita nastaveni (LoadSettings); ukladani se vynecha.
		/// </summary>
		protected bool _loading;

		/// <summary>
		/// Klic textu, ktery se ukaze misto prazdneho seznamu, kdyz zaznamy vyloucil ApplyOtherFilters.
		/// </summary>
		protected string _otherFilterEmptyKey;

		/// <summary>
		/// Upozornovat na zmeny na serveru jen u upravovane agendy.
		/// </summary>
		protected bool _warnOnEditedAgendOnly;

		/// <summary>
		/// Druh dat presouvanych mysi z mrizky (DragData); prazdny = mrizka presun nezahajuje.
		/// </summary>
		protected string DragName { get; set; }

		#endregion

		public BaseCodebook() {
			SuspendLayout();
			Font = new Font("Tahoma", 8.25f);
			BackColor = Color.FromArgb(227, 238, 249);
			Size = new Size(600, 400);

			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = new Size(16, 16);

			headerPanel.Dock = DockStyle.Top;
			headerPanel.Height = 26;
			headerPanel.Font = new Font(Font, FontStyle.Bold);
			headerPanel.TextMargin = new Padding(8, 0, 0, 0);
			headerPanel.VerticalStringAlignment = StringAlignment.Center;

			btnAdd.Name = "btnAdd";
			btnAdd.Text = "Nový";
			btnAdd.Click += (sender, e) => btnAdd_Click(sender, e);
			btnEdit.Name = "btnEdit";
			btnEdit.Text = "Upravit";
			btnEdit.Click += (sender, e) => safeCall(EditItem);
			btnDelete.Name = "btnDelete";
			btnDelete.Text = "Smazat";
			btnDelete.Click += (sender, e) => safeCall(DeleteItem);
			btnRefresh.Name = "btnRefresh";
			btnRefresh.Text = "Obnovit";
			btnRefresh.Click += (sender, e) => safeCall(RefreshGrid);
			dataExchangeStrip.Name = "dataExchangeStrip";
			dataExchangeStrip.Alignment = ToolStripItemAlignment.Right;
			dataExchangeStrip.Visible = false;
			dataExchangeStrip.BeforeAction = (sender, e) => RefreshGrid();
			toolStrip.Dock = DockStyle.Top;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[] { btnAdd, btnEdit, btnDelete, new ToolStripSeparator(), btnRefresh, dataExchangeStrip });

			userToolStrip.Dock = DockStyle.Top;
			userToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			userToolStrip.Visible = false;

			filterToolbarControl.Dock = DockStyle.Top;
			filterToolbarControl.OnGridRefreshClicked += (sender, e) => safeCall(RefreshGrid);
			filterToolbarControl.OnFastFilterChanged += (sender, e) => safeCall(reloadData);
			// jiny vybrany filtr meni seznam, jen je-li filtr zapnuty
			filterToolbarControl.OnFilterChanged += (sender, e) => { if (filterToolbarControl.ActivateFilterButtonState) safeCall(reloadData); };
			filterToolbarControl.OnActivateFilterClicked += (sender, active) => safeCall(reloadData);
			filterToolbarControl.OnNewFilterClicked += (sender, e) => safeCall(newUserFilter);
			filterToolbarControl.OnSearchClick += (sender, e) => search(((FilterToolbarControl.SearchEventArgs)e).SearchText);

			warningPanel.Dock = DockStyle.Top;
			warningPanel.AutoHide = true;
			warningPanel.CanClose = true;
			warningPanel.CloseLastEnabled = true;
			warningPanel.Owner = this;

			infoPanel.Dock = DockStyle.Top;
			infoPanel.Height = 48;
			infoPanel.Visible = false;
			infoPanel.Owner = this;

			dataGrid.Dock = DockStyle.Fill;
			dataGrid.ReadOnly = true;
			dataGrid.AllowUserToDeleteRows = false;
			dataGrid.AllowUserToResizeRows = false;
			dataGrid.RowHeadersVisible = false;
			dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGrid.BackgroundColor = SystemColors.Window;
			dataGrid.ContextMenuStrip = gridMenu;
			dataGrid.CellValueNeeded += (sender, e) => cellValueNeeded(sender, e);
			dataGrid.CellFormatting += (sender, e) => GridCellFormatting(e);
			dataGrid.OnPaintCellBitmap += new AVDataGrid.PaintCellBitmap(dataGrid_OnPaintCellBitmap);
			dataGrid.SelectionChanged += (sender, e) => DoGridSelectionChanged();
			dataGrid.CellDoubleClick += dataGrid_CellDoubleClick;
			dataGrid.KeyDown += dataGrid_KeyDown;
			dataGrid.CellMouseDown += dataGrid_CellMouseDown;
			dataGrid.MouseMove += dataGrid_MouseMove;
			dataGrid.ColumnHeaderMouseClick += dataGrid_ColumnHeaderMouseClick;

			recordMenu.Dock = DockStyle.Bottom;
			recordMenu.Height = 25;
			recordMenu.Visible = false;
			recordMenu.OnFirstItemClick += (sender, e) => showPage(1);
			recordMenu.OnPrevItemClick += (sender, e) => showPage(dataCollection.PageIndex - 1);
			recordMenu.OnNextItemClick += (sender, e) => showPage(dataCollection.PageIndex + 1);
			recordMenu.OnLastItemClick += (sender, e) => showPage(dataCollection.PageCount);
			recordMenu.OnIndexChanged += (sender, e) => showPage(e.Index + 1);

			gridMenu.Opening += (sender, e) => GridMenuOpen(sender, e);
			ContextMenuStrip = gridMenu;

			splitter.Dock = DockStyle.Fill;
			splitter.Orientation = Orientation.Horizontal;
			splitter.Panel2Collapsed = true;
			splitter.Panel1.Controls.Add(dataGrid);
			splitter.Panel1.Controls.Add(recordMenu);

			Controls.Add(splitter);
			Controls.Add(infoPanel);
			Controls.Add(warningPanel);
			Controls.Add(filterToolbarControl);
			Controls.Add(userToolStrip);
			Controls.Add(toolStrip);
			Controls.Add(headerPanel);

			PropertiesForSaving = new List<string>();
			SupportsPaging = false;
			PagingMode = EnumPagingMode.Auto;
			PageSize = 1000;
			MaxCountForAutoPaging = 10000;
			MultiSelect = true;
			SynchronizationText = "Synchronizace dat";
			DownloadAllText = "Stáhnout vše ze serveru";
			DownloadChangedText = "Stáhnout změny ze serveru";
			ExportFileName = string.Empty;
			ImportFileName = string.Empty;
			ResumeLayout(false);
		}

		#region Vlastnosti

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DesignerInfrastructure Infrastructure {
			get { return infrastructure; }
			set {
				infrastructure = value;
				filterToolbarControl.Infrastructure = value;
				dataExchangeStrip.Infrastructure = value;
				recordMenu.Infrastructure = value;
				if (value != null && invoker == null)
					invoker = value.InterModuleMethodInvoker;
				if (value != null) {
					// rozvrzeni sloupcu mrizky se uklada k prihlasenemu uctu
					dataGrid.GridDefinition.DBEngine = value.DbEngine;
					if (value.BusinessCore != null && value.BusinessCore.UserSession != null)
						dataGrid.GridDefinition.AccountID = value.BusinessCore.UserSession.IDAccount;
				}
				applyHelpTopic();
			}
		}

		private InterModuleMethodInvoker invoker;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InterModuleMethodInvoker Invoker {
			get { return invoker; }
			set { invoker = value; filterToolbarControl.Invoker = value; }
		}

		/// <summary>
		/// Modul, ktery ciselnik zobrazuje (filtry a nastaveni se ukladaji k nemu).
		/// </summary>
		public Guid ModuleID { get; set; }

		/// <summary>
		/// Data ciselniku. Nastaveni kolekci pripravi (SetCollectionParameters, filtry, strankovani)
		/// a zobrazi v mrizce.
		/// </summary>
		[Browsable(false)]
		public SortedCollection DataCollection {
			get { return dataCollection; }
			set {
				dataCollection = value;
				if (value != null && value.BasicCollection != null) {
					value.Infrastructure = infrastructure;
					prepareCollection(value);
				}
				if (dataLocked)
					dataPending = true;
				else
					bindGrid(true);
			}
		}

		[Browsable(false)]
		public AVDataGrid DataGrid {
			get { return dataGrid; }
		}

		[Browsable(false)]
		public ToolStrip ToolStrip {
			get { return toolStrip; }
		}

		/// <summary>
		/// Druha lista pro prvky odvozeneho ciselniku; skryta, dokud ji nezobrazi.
		/// </summary>
		[Browsable(false)]
		protected ToolStrip UserToolStrip {
			get { return userToolStrip; }
		}

		[Browsable(false)]
		public FilterToolbarControl FilterToolbarControl {
			get { return filterToolbarControl; }
		}

		/// <summary>
		/// Lista stranek (pri strankovani).
		/// </summary>
		[Browsable(false)]
		protected RecordsToolbarControl RecordMenu {
			get { return recordMenu; }
		}

		/// <summary>
		/// Obrazky bunek mrizky (PaintCellBitmapEventArgs.ImageIndex).
		/// </summary>
		[Browsable(false)]
		public ImageList ImageList {
			get { return imageList; }
		}

		/// <summary>
		/// Oblast detailu vybraneho zaznamu pod mrizkou (ShowDetailClientArea).
		/// </summary>
		[Browsable(false)]
		public Panel DetailClientArea {
			get { return splitter.Panel2; }
		}

		public bool ShowDetailClientArea {
			get { return showDetailClientArea; }
			set {
				showDetailClientArea = value;
				splitter.Panel2Collapsed = !value;
				int free = splitter.Height - splitter.Panel2MinSize - splitter.SplitterWidth;
				if (value && free > splitter.Panel1MinSize)
					splitter.SplitterDistance = Math.Min(free, Math.Max(splitter.Panel1MinSize, splitter.Height * 3 / 5));
			}
		}

		public string HeaderText {
			get { return headerText; }
			set { headerText = value ?? string.Empty; updateHeader(); }
		}

		public string HeaderSubtitle {
			get { return headerSubtitle; }
			set { headerSubtitle = value ?? string.Empty; updateHeader(); }
		}

		public string HelpTopic {
			get { return helpTopic; }
			set { helpTopic = value; applyHelpTopic(); }
		}

		/// <summary>
		/// Jen pro cteni: bez pridavani, mazani a ukladani zmen (editor se otevre jen pro cteni).
		/// </summary>
		public bool ReadOnly {
			get { return readOnly; }
			set { readOnly = value; UpdateButtons(); }
		}

		public bool InfoPanelVisible {
			get { return infoPanel.Visible; }
			set { infoPanel.Visible = value; }
		}

		public InfoPanelPositionEnum InfoPanelPosition {
			get { return infoPanelPosition; }
			set {
				infoPanelPosition = value;
				// ukotvene prvky se rozmistuji od konce kolekce: spodni panel pred ostatnimi, horni
				// tesne pred mrizkou (ta se rozmistuje posledni)
				if (value == InfoPanelPositionEnum.Bottom) {
					infoPanel.Dock = DockStyle.Bottom;
					Controls.SetChildIndex(infoPanel, Controls.Count - 1);
				}
				else {
					infoPanel.Dock = DockStyle.Top;
					Controls.SetChildIndex(infoPanel, Controls.GetChildIndex(splitter) + 1);
				}
			}
		}

		/// <summary>
		/// Text informacniho panelu.
		/// </summary>
		public string InfoText {
			get { return infoText; }
			set { infoText = value ?? string.Empty; infoPanel.Text = infoText; }
		}

		/// <summary>
		/// Klic textu informacniho panelu v jazykovem souboru (precte se v PrepareGUI).
		/// </summary>
		public string InfoTextName { get; set; }

		/// <summary>
		/// Tip zobrazeny pod informacnim textem.
		/// </summary>
		public string Tip { get; set; }

		/// <summary>
		/// Ciselnik se zobrazuje v modalnim okne (CodebookHelper.ShowCodebook).
		/// </summary>
		public bool ShowAsModal { get; set; }

		/// <summary>
		/// Okno, ve kterem je ciselnik zobrazen modalne (vyber), jinak null.
		/// </summary>
		[Browsable(false)]
		public Form MasterModalDialog { get; set; }

		public bool MultiSelect {
			get { return dataGrid.MultiSelect; }
			set { dataGrid.MultiSelect = value; }
		}

		/// <summary>
		/// Primarni klic zaznamu, ktery se po nacteni dat vybere.
		/// </summary>
		public int? SelectedPrimaryKey { get; set; }

		/// <summary>
		/// Cislo definice mrizky (sloupce ciselniku).
		/// </summary>
		public int GridID {
			get { return dataGrid.GridDefinition.ID; }
			set { dataGrid.GridDefinition.ID = value; }
		}

		public bool UseGridCache { get; set; }

		public string ExportFileName { get; set; }

		public string ImportFileName { get; set; }

		public string SynchronizationText { get; set; }

		public string DownloadAllText { get; set; }

		public string DownloadChangedText { get; set; }

		/// <summary>
		/// Text tlacitka pridani.
		/// </summary>
		public string AddText {
			get { return btnAdd.Text; }
			set { btnAdd.Text = value; }
		}

		/// <summary>
		/// Text tlacitka smazani.
		/// </summary>
		public string DeleteText {
			get { return btnDelete.Text; }
			set { btnDelete.Text = value; }
		}

		public List<FastFilter> FastFilters {
			get { return filterToolbarControl.FastFilters; }
			set { filterToolbarControl.FastFilters = value; }
		}

		public Color ActiveFilterColor {
			get { return filterToolbarControl.ActiveFilterColor; }
			set { filterToolbarControl.ActiveFilterColor = value; }
		}

		/// <summary>
		/// Jmena vlastnosti ciselniku, ktere SaveSettings uklada do nastaveni uctu.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<string> PropertiesForSaving { get; private set; }

		public bool SupportsPaging { get; set; }

		public EnumPagingMode PagingMode { get; set; }

		public int PageSize { get; set; }

		public int MaxCountForAutoPaging { get; set; }

		/// <summary>
		/// Sloupce (velkymi pismeny), podle kterych lze radit i pri strankovani (na serveru).
		/// </summary>
		public string[] PagingSortableColumns { get; set; }

		/// <summary>
		/// Data se prave strankuji.
		/// </summary>
		[Browsable(false)]
		public bool IsPagingActive {
			get { return pagingActive; }
		}

		/// <summary>
		/// Titulek modalniho okna s ciselnikem.
		/// </summary>
		public virtual string ModalWindowCaption {
			get { return headerText; }
		}

		/// <summary>
		/// Titulek nemodalniho okna s ciselnikem.
		/// </summary>
		public virtual string WindowCaption {
			get { return ModalWindowCaption; }
		}

		#endregion

		#region Texty

		/// <summary>
		/// Text ciselniku z jazykoveho souboru (tabulka a predpona klice podle tridy, viz
		/// LanguageManager.GetString(object, string)).
		/// </summary>
		protected string getText(string key) {
			return getText(key, string.Empty);
		}

		protected string getText(string key, string defaultText) {
			string text = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(this, key) : null;
			if (string.IsNullOrEmpty(text) && infrastructure != null && infrastructure.LanguageManager != null)
				text = infrastructure.LanguageManager.GetString("BaseCodebook." + key);
			return string.IsNullOrEmpty(text) ? defaultText : text;
		}

		private void updateHeader() {
			headerPanel.Text = string.IsNullOrEmpty(headerSubtitle) ? headerText : headerText + " – " + headerSubtitle;
		}

		private void applyHelpTopic() {
			if (infrastructure != null && infrastructure.HelpProvider != null && !string.IsNullOrEmpty(helpTopic))
				infrastructure.SetHelpTopic(this, helpTopic);
		}

		#endregion

		#region Priprava

		/// <summary>
		/// Pripravi vzhled: texty, tlacitka podle prav (ReadOnly) a podporovanych akci, listu
		/// synchronizace a kontextovou nabidku. Data nenacita.
		/// </summary>
		public virtual void PrepareGUI() {
			btnAdd.Text = textOr(btnAdd.Text, "btnAdd", "Nový");
			btnEdit.Text = textOr(btnEdit.Text, "btnEdit", "Upravit");
			btnDelete.Text = textOr(btnDelete.Text, "btnDelete", "Smazat");
			btnRefresh.Text = textOr(btnRefresh.Text, "btnRefresh", "Obnovit");
			if (!string.IsNullOrEmpty(InfoTextName))
				InfoText = getText(InfoTextName, infoText);

			SetSyncStructure();
			if (!string.IsNullOrEmpty(syncStructure.SyncType) && infrastructure != null
				&& (syncStructure.SyncEnabled || syncStructure.DownloadAll || syncStructure.DownloadChanges || syncStructure.UploadAll || syncStructure.UploadChanges)) {
				dataExchangeStrip.LoadStrips(syncStructure);
				dataExchangeStrip.Visible = true;
			}
			else
				dataExchangeStrip.Visible = false;

			filterToolbarControl.PrepareGUI();
			loadUserFilters();
			if (!ContextMenuUpdated)
				UpdateContextMenu();
			UpdateButtons();
		}

		/// <summary>
		/// Text tlacitka: text nastaveny odvozenym ciselnikem zustava, vychozi se prelozi.
		/// </summary>
		private string textOr(string current, string key, string defaultText) {
			if (!string.IsNullOrEmpty(current) && current != defaultText)
				return current;
			return getText(key, defaultText);
		}

		/// <summary>
		/// Nastavi syncStructure pro listu synchronizace; zaklad synchronizaci nenabizi.
		/// </summary>
		protected virtual void SetSyncStructure() {
			syncStructure = new DataExchangeStrip.SyncStructure();
		}

		/// <summary>
		/// Vsechny business typy, jejichz zmena se v ciselniku projevi (pro obnovu po synchronizaci).
		/// </summary>
		protected virtual Type[] getAllDataTypes() {
			return new Type[0];
		}

		/// <summary>
		/// Naplni DataCollection; vola se pri kazdem nacteni dat.
		/// </summary>
		public virtual void PrepareData() {
		}

		/// <summary>
		/// Nastavi parametry kolekce (napr. omezeni na skupinu) pred jejim nactenim.
		/// </summary>
		public virtual void SetCollectionParameters(SortedCollection collection) {
		}

		/// <summary>
		/// Prida do dotazu kolekce dalsi podminky ciselniku; vraci true, omezily-li vyber.
		/// </summary>
		protected virtual bool ApplyOtherFilters() {
			return false;
		}

		/// <summary>
		/// Nacte data znovu (PrepareData); s keepSelection zustane vybrany stejny zaznam.
		/// </summary>
		protected void DoPrepareData(bool keepSelection) {
			int? selected = keepSelection ? selectedPrimaryKey() : null;
			PrepareData();
			if (selected.HasValue)
				SelectItem(selected.Value);
		}

		private void reloadData() {
			DoPrepareData(true);
		}

		/// <summary>
		/// Pripravi kolekci pred zobrazenim: parametry ciselniku, rychly filtr, dalsi filtry a
		/// strankovani.
		/// </summary>
		private void prepareCollection(SortedCollection collection) {
			SetCollectionParameters(collection);
			bool filtered = false;
			Filter filter = null;
			try {
				filter = filterToolbarControl.FastFilter;
			}
			catch (Exception) {
			}
			if (filter != null && infrastructure != null) {
				filter.ApplyFilter(collection.BasicCollection, infrastructure.BusinessCore);
				filtered = true;
			}
			Filter userFilter = activeUserFilter();
			if (userFilter != null) {
				userFilter.ApplyFilter(collection.BasicCollection, infrastructure.BusinessCore);
				filtered = true;
			}
			if (ApplyOtherFilters())
				filtered = true;
			collection.IsFiltered = filtered;

			pagingActive = false;
			if (SupportsPaging && PagingMode != EnumPagingMode.Never && PageSize > 0) {
				// se strankovanim zjisti pocet zaznamu dotaz COUNT, nenacitaji se vsechny
				collection.PageSize = PageSize;
				pagingActive = PagingMode == EnumPagingMode.Always || collection.FullCount > MaxCountForAutoPaging;
			}
			if (pagingActive) {
				collection.SortingEnabled = false;
				string[] constraints = getDefaultSortingConstraints();
				if (constraints != null && constraints.Length > 0 && infrastructure != null)
					addOrdering(collection, constraints, false);
				collection.PageSize = PageSize;
				collection.PageIndex = 1;
			}
			else
				collection.PageSize = 0;
		}

		/// <summary>
		/// Omezeni (constraints), podle kterych se pri strankovani radi sloupec colName.
		/// </summary>
		protected virtual string[] getSortConstraintNames(string colName) {
			return new string[] { colName };
		}

		/// <summary>
		/// Vychozi razeni pri strankovani (jmena omezeni); null = razeni dotazu.
		/// </summary>
		protected virtual string[] getDefaultSortingConstraints() {
			return null;
		}

		private void addOrdering(SortedCollection collection, string[] constraints, bool desc) {
			collection.BasicCollection.DynamicSql.Ordering.Clear();
			foreach (string name in constraints) {
				try {
					BusinessLayer.DynSql.Ordering order = new BusinessLayer.DynSql.Ordering(infrastructure.BusinessCore.Config.GetConstraint(name));
					order.IsDesc = desc;
					collection.BasicCollection.DynamicSql.Ordering.Add(order);
				}
				catch (BusinessLayer.BusinessConfig.EConstraintMissing) {
				}
			}
			collection.BasicCollection.Refresh();
		}

		#endregion

		#region Uzivatelske filtry

		/// <summary>
		/// Spravce uzivatelskych filtru (FilterManager), ktery designer drzi v infrastrukture; jeho sestava
		/// ciselniky nezna, proto se vola pozdne vazane.
		/// </summary>
		private dynamic filterManager {
			get { return infrastructure != null ? infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager) : null; }
		}

		/// <summary>
		/// Nacte ulozene filtry modulu do seznamu filtru nastrojove listy.
		/// </summary>
		private void loadUserFilters() {
			dynamic manager = filterManager;
			if (manager == null)
				return;
			userFilters = manager.GetFilters(ModuleID);
			filterToolbarControl.Filters = userFilters.Count > 0 ? userFilters.ConvertAll(f => f.Name) : null;
		}

		/// <summary>
		/// Novy filtr v editoru filtru (FilterManager.EditFilter); ulozeny se vybere v seznamu, zapne a omezi seznam.
		/// </summary>
		private void newUserFilter() {
			dynamic manager = filterManager;
			if (manager == null)
				return;
			Filter filter = new Filter { ModuleID = ModuleID, AccountID = infrastructure.BusinessCore.UserSession.IDAccount };
			if (!manager.EditFilter(filter, this))
				return;
			loadUserFilters();
			filterToolbarControl.SelectedFilter = userFilters.FindIndex(f => f.ID == filter.ID);
			filterToolbarControl.ActivateFilterButtonState = true;
			reloadData();
		}

		/// <summary>
		/// Zapnuty filtr vybrany v seznamu, cely s podminkami; null, neni-li zadny zapnuty.
		/// </summary>
		private Filter activeUserFilter() {
			int index = filterToolbarControl.SelectedFilter;
			if (!filterToolbarControl.ActivateFilterButtonState || index < 0 || index >= userFilters.Count)
				return null;
			return filterManager.GetFilter(userFilters[index].ID);
		}

		#endregion

		#region Mrizka

		/// <summary>
		/// Obnovi data z databaze a zobrazi je; vybrany zaznam zustane vybrany.
		/// </summary>
		public virtual void RefreshGrid() {
			if (dataCollection == null || dataCollection.BasicCollection == null) {
				DoPrepareData(true);
				return;
			}
			int? selected = selectedPrimaryKey();
			// z databaze, ne z cache (zaznamy jinych programu, napr. stazene objednavky, ji nezneplatni)
			dataCollection.BasicCollection.CacheExpirationTime = DateTime.Now;
			dataCollection.Refresh();
			bindGrid(false);
			if (selected.HasValue)
				SelectItem(selected.Value);
		}

		/// <summary>
		/// Znovu nacte vsechna data ciselniku (napr. po zmenach v jinem modulu).
		/// </summary>
		public virtual void RefreshAllData() {
			RefreshGrid();
		}

		/// <summary>
		/// Zmenil se stav agend vuci obchodu (synchronizace): lista synchronizace ukaze novy stav.
		/// </summary>
		public virtual void AgendsStatusUpdated() {
			dataExchangeStrip.UpdateGui();
		}

		/// <summary>
		/// Zobrazi DataCollection v mrizce (pocet radku, sloupce, stranky, prazdny text).
		/// </summary>
		private void bindGrid(bool newData) {
			dataPending = false;
			if (dataGrid.Columns.Count == 0 && dataCollection != null && dataCollection.BasicCollection != null)
				dataGrid.LoadStructureFromGridDefinition(dataCollection.BasicCollection);
			int count = 0;
			try {
				count = dataCollection != null && dataCollection.BasicCollection != null ? dataCollection.Count : 0;
			}
			catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
			dataGrid.RowCount = 0;
			dataGrid.RowCount = count;
			dataGrid.Invalidate();

			recordMenu.Visible = pagingActive;
			if (pagingActive) {
				recordMenu.ItemsCount = dataCollection.PageCount;
				recordMenu.Index = dataCollection.PageIndex - 1;
			}
			dataGrid.EmptyText = count == 0 && dataCollection != null && dataCollection.IsFiltered
				? getText(string.IsNullOrEmpty(_otherFilterEmptyKey) ? "EmptyFiltered" : _otherFilterEmptyKey, "Filtru neodpovídá žádný záznam.")
				: string.Empty;

			if (newData && SelectedPrimaryKey.HasValue)
				SelectItem(SelectedPrimaryKey.Value);
			if (GridCanTakeFocus() && ContainsFocus)
				dataGrid.Focus();
			DoGridSelectionChanged();
		}

		private void showPage(int page) {
			if (dataCollection == null || !pagingActive) return;
			dataCollection.PageIndex = Math.Max(1, Math.Min(page, dataCollection.PageCount));
			bindGrid(false);
		}

		/// <summary>
		/// Mrizka smi prevzit fokus po nacteni dat.
		/// </summary>
		protected virtual bool GridCanTakeFocus() {
			return true;
		}

		/// <summary>
		/// Zablokuje zobrazovani nove nastavenych dat (hromadne zmeny); UnlockData a EnsureData je
		/// zobrazi.
		/// </summary>
		public void LockData() {
			dataLocked = true;
		}

		public void UnlockData() {
			dataLocked = false;
		}

		/// <summary>
		/// Zobrazi data nastavena behem zablokovani, popr. je nacte, nejsou-li zadna.
		/// </summary>
		public void EnsureData() {
			if (dataCollection == null)
				DoPrepareData(true);
			else if (dataPending)
				bindGrid(true);
		}

		/// <summary>
		/// Polozka kolekce na radku mrizky; mimo rozsah null.
		/// </summary>
		public virtual IInShopItem GetItemFromCollection(int index) {
			if (dataCollection == null || dataCollection.BasicCollection == null || index < 0 || index >= dataCollection.Count)
				return null;
			return dataCollection[index] as IInShopItem;
		}

		/// <summary>
		/// Polozka prvniho vybraneho radku, jinak null.
		/// </summary>
		public BaseBusinessObject GetSelectedObject() {
			if (dataGrid.SelectedRows.Count == 0)
				return null;
			return GetItemFromCollection(dataGrid.SelectedRows[0].Index) as BaseBusinessObject;
		}

		/// <summary>
		/// Vybrane polozky (v poradi radku).
		/// </summary>
		public List<BaseBusinessObject> GetSelectedObjects() {
			List<int> rows = new List<int>();
			foreach (DataGridViewRow row in dataGrid.SelectedRows)
				rows.Add(row.Index);
			rows.Sort();
			List<BaseBusinessObject> result = new List<BaseBusinessObject>();
			foreach (int row in rows) {
				BaseBusinessObject item = GetItemFromCollection(row) as BaseBusinessObject;
				if (item != null)
					result.Add(item);
			}
			return result;
		}

		private int? selectedPrimaryKey() {
			BaseBusinessObject item = null;
			try {
				item = GetSelectedObject();
			}
			catch (Exception) {
			}
			return item != null && !item.IsNew ? (int?)item.PrimaryKey : null;
		}

		/// <summary>
		/// Vybere radek se zaznamem daneho primarniho klice; vraci false, neni-li v seznamu.
		/// </summary>
		public bool SelectItem(int primaryKey) {
			if (dataCollection == null || dataCollection.BasicCollection == null)
				return false;
			for (int i = 0; i < dataGrid.RowCount; i++) {
				BaseBusinessObject item = GetItemFromCollection(i) as BaseBusinessObject;
				if (item != null && item.PrimaryKey == primaryKey) {
					dataGrid.ClearSelection();
					dataGrid.Rows[i].Selected = true;
					if (dataGrid.Columns.Count > 0) {
						int column = dataGrid.FirstDisplayedScrollingColumnIndex >= 0 ? dataGrid.FirstDisplayedScrollingColumnIndex : 0;
						if (dataGrid.Columns[column].Visible)
							dataGrid.CurrentCell = dataGrid.Rows[i].Cells[column];
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hodnota bunky: vlastnost polozky podle PropertyFullName sloupce (cesta s teckami).
		/// </summary>
		protected virtual void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			if (e.ColumnIndex < 0 || e.ColumnIndex >= dataGrid.GridDefinition.Columns.Count)
				return;
			IInShopItem item = GetItemFromCollection(e.RowIndex);
			if (item == null)
				return;
			GridColumn column = dataGrid.GridDefinition.Columns[e.ColumnIndex];
			object value = GetPathValue(item, column.PropertyFullName);
			if (value is bool)
				value = (bool)value ? getText("Yes", "Ano") : getText("No", "Ne");
			else if ((value is int && (int)value == int.MinValue) || (value is DateTime && (DateTime)value == DateTime.MinValue))
				value = null;
			e.Value = value;
		}

		/// <summary>
		/// Hodnota vlastnosti polozky podle cesty "A.B.C" (GetValue na kazde urovni).
		/// </summary>
		public static object GetPathValue(IInShopItem item, string path) {
			if (item == null || string.IsNullOrEmpty(path))
				return null;
			object current = item;
			foreach (string part in path.Split('.')) {
				if (current == null)
					return null;
				IInShopItem inShopItem = current as IInShopItem;
				if (inShopItem != null)
					current = inShopItem.GetValue(part);
				else {
					PropertyInfo property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					current = property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(current, null) : null;
				}
			}
			return current;
		}

		private void cellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			try {
				CellValueNeeded(sender, e);
			}
			catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Formatovani zobrazene hodnoty bunky.
		/// </summary>
		protected virtual void GridCellFormatting(DataGridViewCellFormattingEventArgs e) {
		}

		/// <summary>
		/// Styl a obrazek bunky pred jejim nakreslenim; obrazky jsou z ImageList ciselniku.
		/// </summary>
		protected virtual void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e) {
		}

		private void dataGrid_OnPaintCellBitmap(object sender, PaintCellBitmapEventArgs e) {
			if (e.ImageList == null)
				e.ImageList = imageList;
			PaintCellBitmap(sender, e);
		}

		/// <summary>
		/// Zmena vyberu v mrizce: stav tlacitek a GridSelectionChanged.
		/// </summary>
		protected void DoGridSelectionChanged() {
			UpdateButtons();
			try {
				GridSelectionChanged();
			}
			catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Zmena vybraneho radku (napr. zobrazeni detailu).
		/// </summary>
		public virtual void GridSelectionChanged() {
		}

		private void dataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			if (e.Button != MouseButtons.Left || dataCollection == null || dataCollection.BasicCollection == null
				|| e.ColumnIndex < 0 || e.ColumnIndex >= dataGrid.GridDefinition.Columns.Count)
				return;
			string column = dataGrid.GridDefinition.Columns[e.ColumnIndex].PropertyFullName;
			bool desc = e.ColumnIndex == dataGrid.SortedColumn && dataGrid.SortDirection == SortDirection.Ascending;
			if (pagingActive) {
				if (PagingSortableColumns == null || Array.IndexOf(PagingSortableColumns, column.ToUpper()) < 0 || infrastructure == null)
					return;
				addOrdering(dataCollection, getSortConstraintNames(column), desc);
				dataCollection.PageIndex = 1;
			}
			else {
				dataCollection.SortedColumn = column;
				dataCollection.IsDescSorting = desc;
				dataCollection.SortingEnabled = true;
			}
			dataGrid.Invalidate();
		}

		private void search(string text) {
			if (string.IsNullOrEmpty(text) || dataGrid.RowCount == 0)
				return;
			int start = dataGrid.SelectedRows.Count > 0 ? dataGrid.SelectedRows[0].Index + 1 : 0;
			for (int n = 0; n < dataGrid.RowCount; n++) {
				int row = (start + n) % dataGrid.RowCount;
				foreach (DataGridViewColumn column in dataGrid.Columns) {
					if (!column.Visible)
						continue;
					object value = dataGrid.Rows[row].Cells[column.Index].Value;
					if (value != null && value.ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0) {
						dataGrid.ClearSelection();
						dataGrid.Rows[row].Selected = true;
						dataGrid.CurrentCell = dataGrid.Rows[row].Cells[column.Index];
						return;
					}
				}
			}
		}

		private void dataGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			if (e.RowIndex < 0)
				return;
			if (MasterModalDialog != null) {
				MasterModalDialog.DialogResult = DialogResult.OK;
				return;
			}
			safeCall(EditItem);
		}

		private void dataGrid_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) {
				e.Handled = true;
				if (MasterModalDialog != null && e.KeyCode == Keys.Enter)
					MasterModalDialog.DialogResult = DialogResult.OK;
				else
					safeCall(EditItem);
			}
			else if (e.KeyCode == Keys.Insert) {
				e.Handled = true;
				safeCall(AddItem);
			}
			else if (e.KeyCode == Keys.Delete) {
				e.Handled = true;
				safeCall(DeleteItem);
			}
			else if (e.KeyCode == Keys.F5) {
				e.Handled = true;
				safeCall(RefreshGrid);
			}
		}

		private void dataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				gridMenu.Tag = e.RowIndex >= 0 && e.ColumnIndex >= 0 ? dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex] : null;
				if (e.RowIndex >= 0 && !dataGrid.Rows[e.RowIndex].Selected) {
					dataGrid.ClearSelection();
					dataGrid.Rows[e.RowIndex].Selected = true;
				}
			}
			dragStart = e.Button == MouseButtons.Left && e.RowIndex >= 0 ? Control.MousePosition : Point.Empty;
		}

		private void dataGrid_MouseMove(object sender, MouseEventArgs e) {
			if (string.IsNullOrEmpty(DragName) || e.Button != MouseButtons.Left || dragStart == Point.Empty)
				return;
			Size drag = SystemInformation.DragSize;
			Point now = Control.MousePosition;
			if (Math.Abs(now.X - dragStart.X) < drag.Width && Math.Abs(now.Y - dragStart.Y) < drag.Height)
				return;
			dragStart = Point.Empty;
			List<BaseBusinessObject> selected = GetSelectedObjects();
			if (selected.Count > 0)
				dataGrid.DoDragDrop(new DragData(DragName, selected.ToArray()), DragDropEffects.Copy | DragDropEffects.Move);
		}

		#endregion

		#region Tlacitka a kontextova nabidka

		public virtual bool SupportAdd() {
			return true;
		}

		public virtual bool SupportEdit() {
			return true;
		}

		public virtual bool SupportDelete() {
			return true;
		}

		/// <summary>
		/// Nastavi viditelnost a dostupnost tlacitek podle podporovanych akci, prav a vyberu.
		/// </summary>
		protected void UpdateButtons() {
			bool selected = dataGrid.SelectedRows.Count > 0;
			btnAdd.Visible = SupportAdd();
			btnAdd.Enabled = !readOnly;
			btnEdit.Visible = SupportEdit();
			btnEdit.Enabled = selected;
			btnDelete.Visible = SupportDelete();
			btnDelete.Enabled = selected && !readOnly;
		}

		/// <summary>
		/// Sestavi kontextovou nabidku mrizky: pridat, upravit, smazat, obnovit.
		/// </summary>
		protected virtual void UpdateContextMenu() {
			gridMenu.Items.Clear();
			addMenuItem("ctxAdd", btnAdd.Text, (sender, e) => safeCall(AddItem));
			addMenuItem("ctxEdit", btnEdit.Text, (sender, e) => safeCall(EditItem));
			addMenuItem("ctxDelete", btnDelete.Text, (sender, e) => safeCall(DeleteItem));
			gridMenu.Items.Add(new ToolStripSeparator());
			addMenuItem("ctxRefresh", btnRefresh.Text, (sender, e) => safeCall(RefreshGrid));
			ContextMenuUpdated = true;
		}

		private void addMenuItem(string name, string text, EventHandler click) {
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.Name = name;
			item.Click += click;
			gridMenu.Items.Add(item);
		}

		/// <summary>
		/// Otevreni kontextove nabidky: dostupnost polozek podle vyberu a prav.
		/// </summary>
		protected virtual void GridMenuOpen(object sender, CancelEventArgs e) {
			bool selected = dataGrid.SelectedRows.Count > 0;
			setMenuItem("ctxAdd", SupportAdd(), !readOnly);
			setMenuItem("ctxEdit", SupportEdit(), selected);
			setMenuItem("ctxDelete", SupportDelete(), selected && !readOnly);
		}

		private void setMenuItem(string name, bool visible, bool enabled) {
			ToolStripItem[] found = gridMenu.Items.Find(name, false);
			if (found.Length > 0) {
				found[0].Visible = visible;
				found[0].Enabled = enabled;
			}
		}

		public virtual void btnAdd_Click(object sender, EventArgs e) {
			safeCall(AddItem);
		}

		/// <summary>
		/// Provede akci; chybejici pravo oznami, ostatni chyby zapise do protokolu a oznami.
		/// </summary>
		private void safeCall(Action action) {
			try {
				action();
			}
			catch (EAccountHasNotRight) {
				ShowMessageEAccountHasNotRight();
			}
			catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, infrastructure);
				warningPanel.AddError(ex.Message);
			}
		}

		#endregion

		#region Editace

		/// <summary>
		/// Vytvori editacni formular pro novy (editorMode Add) nebo existujici zaznam na radku index;
		/// null = formular se neotevre (napr. uz je otevreny).
		/// </summary>
		public virtual MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index) {
			return null;
		}

		/// <summary>
		/// Editacni formular s editorem clientType pro zaznam na radku index (nebo novy zaznam). Je-li
		/// zaznam uz otevreny, jeho okno se aktivuje a vysledek je null.
		/// </summary>
		protected MasterEditForm CreateMasterEditForm(EditorModes editorMode, int index, Type clientType) {
			if (editorMode != EditorModes.Add) {
				MasterEditForm opened = GetOpenedMasterForm(DataCollection[index].PrimaryKey);
				if (opened != null) {
					if (opened.WindowState == FormWindowState.Minimized)
						opened.WindowState = FormWindowState.Normal;
					opened.Activate();
					return null;
				}
			}
			MasterEditForm form = new MasterEditForm(GetType().Name, infrastructure, infrastructure.InterModuleMethodInvoker, editorMode);
			form.Codebook = this;
			form.DataCollection = DataCollection;
			if (editorMode != EditorModes.Add)
				form.Index = index;
			form.ClientUserControl = (UserControl)Activator.CreateInstance(clientType);
			return form;
		}

		/// <summary>
		/// Doplni do editacniho formulare spolecne udaje ciselniku (prava, obnoveni seznamu).
		/// </summary>
		protected void PrepareMasterEditForm(MasterEditForm form) {
			if (form.Codebook == null)
				form.Codebook = this;
			if (form.DataCollection == null)
				form.DataCollection = dataCollection;
			form.ReadOnly = readOnly;
			if (form.Infrastructure == null)
				form.Infrastructure = infrastructure;
		}

		/// <summary>
		/// Otevreny editacni formular ciselniku pro zaznam daneho primarniho klice, jinak null.
		/// </summary>
		public MasterEditForm GetOpenedMasterForm(int primaryKey) {
			foreach (Form form in Application.OpenForms) {
				MasterEditForm masterForm = form as MasterEditForm;
				if (masterForm != null && !masterForm.IsDisposed && masterForm.Codebook == this && masterForm.ActualItem != null
					&& !masterForm.ActualItem.IsNew && masterForm.ActualItem.PrimaryKey == primaryKey)
					return masterForm;
			}
			return null;
		}

		/// <summary>
		/// Otevre editor noveho zaznamu.
		/// </summary>
		public virtual void AddItem() {
			if (readOnly || !SupportAdd())
				return;
			MasterEditForm form = GetMasterEditFormForEdit(EditorModes.Add, 0);
			if (form == null)
				return;
			PrepareMasterEditForm(form);
			showMasterForm(form);
		}

		/// <summary>
		/// Otevre editor noveho zaznamu s predem pripravenou polozkou item (kopie zaznamu source).
		/// </summary>
		public virtual void AddCopyItem(BaseBusinessObject item, BaseBusinessObject source) {
			if (readOnly || !SupportAdd())
				return;
			MasterEditForm form = GetMasterEditFormForEdit(EditorModes.Add, 0);
			if (form == null)
				return;
			form.IgnoreCreateItem = true;
			PrepareMasterEditForm(form);
			form.ActualItem = item;
			form.AddingByTemplate = source != null;
			showMasterForm(form);
		}

		/// <summary>
		/// Otevre editor vybraneho zaznamu.
		/// </summary>
		public virtual void EditItem() {
			if (!SupportEdit() || dataGrid.SelectedRows.Count == 0)
				return;
			ProcessEditOneItem(dataGrid.SelectedRows[0].Index);
		}

		/// <summary>
		/// Otevre editor vybraneho zaznamu na strance dane vlastnostmi (napr. obrazky).
		/// </summary>
		public void EditItemProperties(Constants.EnumEditItemProperty property) {
			if (dataGrid.SelectedRows.Count == 0)
				return;
			MasterEditForm form = ProcessEditOneItem(dataGrid.SelectedRows[0].Index);
			if (form != null)
				form.SelectPage(property == Constants.EnumEditItemProperty.EditPictureProperties ? "Picture" : null);
		}

		/// <summary>
		/// Otevre editor zaznamu na radku index (pro cteni, je-li ciselnik ReadOnly) a vrati jej.
		/// </summary>
		protected MasterEditForm ProcessEditOneItem(int index) {
			MasterEditForm form = GetMasterEditFormForEdit(EditorModes.Edit, index);
			if (form == null)
				return null;
			PrepareMasterEditForm(form);
			showMasterForm(form);
			return form;
		}

		private void showMasterForm(MasterEditForm form) {
			if (MasterModalDialog != null || ShowAsModal)
				form.ShowDialog(ParentForm);
			else
				form.Show(ParentForm);
		}

		/// <summary>
		/// Muze byt zaznam smazan (a provest pripadne akce pred smazanim)?
		/// </summary>
		public virtual bool CanDeleteItem(BaseBusinessObject obj) {
			return !readOnly;
		}

		/// <summary>
		/// Akce tesne pred oznacenim zaznamu ke smazani.
		/// </summary>
		public virtual void DeletingItem(BaseBusinessObject obj) {
		}

		/// <summary>
		/// Po smazani zaznamu.
		/// </summary>
		public virtual void OnItemDeleted() {
		}

		public virtual void DeleteItem() {
			DeleteItem(getText("DeleteQuestion", "Opravdu smazat vybrané záznamy?"));
		}

		/// <summary>
		/// Po potvrzeni zpravy message smaze vybrane zaznamy (CanDeleteItem, DeletingItem), zavre
		/// jejich editory a nacte data znovu.
		/// </summary>
		public virtual void DeleteItem(string message) {
			if (readOnly || !SupportDelete() || dataGrid.SelectedRows.Count == 0)
				return;
			if (StandardHTMLDialog.Show(getText("DeleteCaption", "Smazání"), message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Cursor.Current = Cursors.WaitCursor;
			try {
				foreach (BaseBusinessObject item in GetSelectedObjects()) {
					if (!CanDeleteItem(item))
						continue;
					DeletingItem(item);
					item.SignedAsDeleted();
					MasterEditForm form = GetOpenedMasterForm(item.PrimaryKey);
					item.Save(false);
					if (form != null)
						form.ForceClose();
				}
			}
			catch (EAccountHasNotRight) {
				ShowMessageEAccountHasNotRight();
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
			DoPrepareData(false);
			OnItemDeleted();
		}

		/// <summary>
		/// Oznami, ze ucet nema pravo na zmenu.
		/// </summary>
		protected void ShowMessageEAccountHasNotRight() {
			StandardHTMLDialog.Show(getText("AccountHasNotRightCaption", "Nedostatečná oprávnění"),
				getText("AccountHasNotRight", "Nemáte oprávnění k této změně."), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// Oznami, ze vestaveny zaznam nelze smazat.
		/// </summary>
		protected void ShowMessageEDeleteBuiltIn() {
			StandardHTMLDialog.Show(getText("DeleteBuiltInCaption", "Smazání"),
				getText("DeleteBuiltIn", "Vestavěný záznam nelze smazat."), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		#endregion

		#region Nastaveni

		private string settingsSection {
			get { return "Codebooks." + GetType().Name + (ModuleID != Guid.Empty ? "." + ModuleID.ToString("N") : string.Empty); }
		}

		/// <summary>
		/// Ulozi vlastnosti z PropertiesForSaving do nastaveni prihlaseneho uctu.
		/// </summary>
		public virtual void SaveSettings() {
			if (_loading || infrastructure == null || infrastructure.SQLConfig == null)
				return;
			foreach (string name in PropertiesForSaving) {
				PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (property != null && property.CanRead) {
					object value = property.GetValue(this, null);
					infrastructure.SQLConfig.WriteValue(settingsSection, name, value != null ? value.ToString() : string.Empty);
				}
			}
			infrastructure.SQLConfig.ApplyChanges();
		}

		/// <summary>
		/// Nacte vlastnosti z PropertiesForSaving z nastaveni prihlaseneho uctu.
		/// </summary>
		protected virtual void LoadSettings() {
			if (infrastructure == null || infrastructure.SQLConfig == null)
				return;
			_loading = true;
			try {
				foreach (string name in PropertiesForSaving) {
					PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
					if (property == null || !property.CanWrite || !infrastructure.SQLConfig.ValueExists(settingsSection, name))
						continue;
					string text = infrastructure.SQLConfig.ReadString(settingsSection, name);
					try {
						object value = property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, text) : Convert.ChangeType(text, property.PropertyType);
						property.SetValue(this, value, null);
					}
					catch (Exception) {
					}
				}
			}
			finally {
				_loading = false;
			}
		}

		/// <summary>
		/// Nacte ulozena nastaveni ciselniku (vola CodebookHelper pri vytvoreni).
		/// </summary>
		internal void InitSettings() {
			LoadSettings();
		}

		#endregion
	}

	#endregion
}
