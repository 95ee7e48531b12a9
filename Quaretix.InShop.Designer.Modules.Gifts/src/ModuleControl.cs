/*
 * Edits the settings for gifts given by order value: a general setting object, an ordered
 * collection of order price ranges, and tag groups and texts stored under the same module key.
 * Each range holds either manually listed gift products or automatic selection criteria. The
 * constructor builds the UI, derives ReadOnly from access rights, attaches a data exchange strip
 * and fills the flag and manufacturer lists, then LoadSettings loads all four data sources and
 * shows them. The save button's enabled state serves as the unsaved-changes flag: DataChanged sets
 * it unless a lockEvents/unlockEvents pair is active, and SaveSettings clears it after writing
 * everything back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Infrastructure;
using Quaretix.InShop.BusinessLayer.OrderGifts;
using Quaretix.InShop.DialogsLib;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.Gifts
{
    [Localisation(ControlName = "GiftsModuleControl")]
    public partial class ModuleControl : UserControl{
        #region Controls

        private DataExchangeStrip _DEStrip;
        private AVGradientPanel avGradientPanel1;
        private AVThickPanel tpText;
        private SplitContainer splitContainer1;
        private DataGridView dgRanges;
        private Panel panel2;
        private DataGridView dgProducts;
        private ToolStrip toolStrip1;
        private ToolStripButton btnSaveChanges;
        private ToolStripSeparator toolStripSeparator1;
        private Label lblRangesTitle;
        private InfoPanel infoPanel1;
        private TabControl tabControl1;
        private TabPage tpGifts;
        private AVGradientPanel pnlLeftTitle;
        private AVGradientPanel pnlRightTitle;
        private Label lblGiftsTitle;
        private TabPage tpSetting;
        private ToolStrip toolStrip2;
        private ToolStripButton tsBtnAddRange;
        private ToolStripButton tsBtnDeleteRange;
        private ToolStrip toolStrip3;
        private ToolStripButton tsBtnAddProduct;
        private ToolStripButton tsBtnDeleteProduct;
        private ToolStripButton tsBtnInsertRange;
        private DataGridViewTextBoxColumn colCatalogueNumber;
        private DataGridViewTextBoxColumn colProductName;
        private DataGridViewTextBoxColumn colProductPriceWithVat;
        private Panel pnlDescription;
        private Label lblDesc;
        private PictureBox pbImage;
        private Panel pnlMain;
        private CheckBox chkModuleEnabled;
        private AVGradientPanel gbLimitations;
        private CheckBox chkOnlyForMarkedProducts;
        private Label lblCartConditionsSubtitle;
        private AVGradientPanel gpLimitationsTitle;
        private PictureBox hlpRegParams;
        private ComboBox cbDisablingSign;
        private ComboBox cbEnablingSign;
        private CheckBox chkDisableForAccountGroups;
        private CheckBox chkDisableForDealers;
        private CheckBox chkDisableForMarkedProducts;
        private Label lblCustomerConditionsSubtitle;
        private AVCheckedListBox chklAccountGroups;
        private Button btnDropDownGroups;
        private Label lblGroupNames;
        private Label label2;
        private PKNumericUpDown numMaxPersonalDiscount;
        private CheckBox chkDisableForCustomersWithDiscount;
        private Label label3;
        private PKNumericUpDown numMaxProductDiscount;
        private CheckBox chkDisableForProductsWithDiscount;
        private Label label5;
        private PKNumericUpDown numMaxProductDiscountForLimit;
        private CheckBox chkProductsWithDiscountNotInLimit;
        private ComboBox cbProductSignNotInLimit;
        private CheckBox chkProductsWithSignNotInLimit;
        private Label lblExcludedGoodsSubtitle;
        private UnderlineLabel underlineLabel1;
        private AVGradientPanel gbGeneral;
        private AVGradientPanel gpGeneralTitle;
        private PictureBox hlpName;
        private Label lblShowGiftsFromRanges;
        private RadioButton rbShowCurrentAndPreviousRanges;
        private RadioButton rbShowAllRanges;
        private RadioButton rbShowOnlyCurrentRange;
        private RadioButton rbShowOnlyCurrentAndNext;
        private TabPage tpTexts;
        private LayoutModule.TagProperties.TagGroupControl tagGroupControl1;
        private LayoutModule.TextGroupControl textGroupControl1;
        private Panel pnlAutoSelection;
        private Panel pnlManualSelection;
        private AVLabeledEdit leCategory;
        private Button btnSelectLevel;
        private ComboBox cbAutoOrdering;
        private Label lblAutoOrdering;
        private CheckBox chkAutoRandom;
        private Label lblAutoDescription;
        private CheckBox chkAutoIncludeForbidden;
        private CheckBox chkAutoIncludeHidden;
        private AVGradientPanel gpAutoIncludeSigns;
        private PictureBox pictureBox2;
        private AVGradientPanel gpAutoOtherOptions;
        private PictureBox pictureBox3;
        private AVGradientPanel gpPriceLimits;
        private PictureBox pictureBox1;
        private Label lblAutoMaxCount;
        private Label lblAutoLevelMinPrice;
        private Label lblAutoLevelMaxPrice;
        private Label label1;
        private PKNumericUpDown numAutoProductsCount;
        private ComboBox cbSelectionType;
        private CurrencyEdit numAutoMaxPrice;
        private CurrencyEdit numAutoMinPrice;
        private CheckBox chkUnionPrevAndCurrent;
        private RadioButton rbShowAllPrevAndOnNext;
        private AVCheckedListBox chklProductSignsNotInLimit;
        private Button btnDropDownFlagsNotInLimit;
        private Label lblProductSignsNotInLimit;
        private Button btnDropDownDisablingSigns;
        private Label lblDisablingSigns;
        private AVCheckedListBox chklDisablingSigns;
        private Label lblOnlyForManufacturers;
        private Button btnDropDownManufacturersSelection;
        private Label lblManufacturersSelection;
        private AVCheckedListBox chklManufacturersSelection;
        private DataGridViewCheckBoxColumn colEnabled;
        private DataGridViewTextBoxColumn colOrderPriceFrom;
        private DataGridViewTextBoxColumn colOrderPriceTo;

        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Properties

        /// <summary>
        /// Set once in the constructor from the access check; when true, UpdateGUI disables the
        /// editing controls and SaveSettings stores only the form placement.
        /// </summary>
        public bool ReadOnly { get; set; }
        #endregion
        #region Fields

        /// <summary>
        /// Nesting counter rather than a bool, so inner lock/unlock pairs cannot re-enable change
        /// tracking while an outer fill is still running; any value above zero suppresses
        /// DataChanged.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Texts are written only while this is true, and SaveSettings resets it after writing
        /// them.
        /// </summary>
        private bool _isTextsChange = false;
        /// <summary>
        /// Rebuilt by ShowRanges; its order is kept in step with the rows of dgRanges, and each
        /// row's Tag holds the range it shows.
        /// </summary>
        private OrderGiftRangeCollection _ranges;
        /// <summary>
        /// Range shown by showSelectedRange; null leaves the add-product, delete-product and
        /// delete-range buttons disabled.
        /// </summary>
        private OrderGiftRange _selectedRange;
        private OrderGiftSetting _setting;
        private TagGroups _tagGroups;
        private TextGroup _textGroup;

        /// <summary>
        /// Public and named in UserProperties, so the form placement manager can restore it by name
        /// in LoadSettings.
        /// </summary>
        public string LastCategoryUID = string.Empty;

        private string[] UserProperties = new string[] { "LastCategoryUID" };

        /// <summary>
        /// Shared, name-sorted order used for every product sign combo and checked list, so all of
        /// them list the flags in the same order.
        /// </summary>
        private List<ProductFlag> flagsList = new List<ProductFlag>();
        #endregion
        #region Constructors

        public ModuleControl() {
            InitializeComponent();
            // Mono raises CellValidated before the edited value reaches the cell; CellEndEdit comes after it, so the
            // new minimum of a range is taken there too (a second call finds it already taken).
            dgRanges.CellEndEdit += dgRanges_CellValidated;

            // decide if is in ReadOnly mode due to authorization setting
            ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE|MANAGER.MARKETING.CHANGE");

            // Called after ReadOnly is set, so the read-only branch of UpdateGUI sees the final
            // value.
            UpdateGUI();

            // inicializace datove vymeny
            _DEStrip = new DataExchangeStrip();
            // The strip is appended after the save button already on toolStrip1.
            toolStrip1.Items.Add(_DEStrip);

			// The strip starts with CATALOGUE as its sync type; beforeExchange widens this only
			// when tags or texts have changed.
			DataExchangeStrip.SyncStructure SyncCommand = new DataExchangeStrip.SyncStructure();
			SyncCommand.DownloadAll = true;
			SyncCommand.SyncType = "CATALOGUE";
			SyncCommand.UploadAll = false;
			SyncCommand.UploadChanges = true;
			SyncCommand.DownloadChanges = false;
			SyncCommand.SyncEnabled = false;

			// Every exchange first runs beforeExchange, which saves without asking, so the sync
			// sees the edited data.
			_DEStrip.BeforeAction +=new EventHandler(beforeExchange);
            _DEStrip.Infrastructure = InstanceInfo.Infrastructure;
            _DEStrip.LoadStrips(SyncCommand);

			ThemeColorManager.ThemeForm(this);

			// With AutoSave off, tag edits persist only through _tagGroups.Save in SaveSettings.
			tagGroupControl1.AutoSave = false;

			// selection types
			cbSelectionType.Items.Clear();
			// Item order matters: index 0 is Manual and index 1 is Auto, matching the
			// SelectedIndex values set in showSelectedRange.
			cbSelectionType.Items.Add(OrderGiftRange.EnumOrderGiftSelection.Manual);
			cbSelectionType.Items.Add(OrderGiftRange.EnumOrderGiftSelection.Auto);

			fillProductSignCombos();
			fillManufacturersSelection();

			// nacteni dat
			LoadSettings();

			// enable horizontal scrolling
			tpSetting.HorizontalScroll.Enabled = true;
			pnlMain.HorizontalScroll.Enabled = true;
        }

		/// <summary>
		/// Saves with force, so no prompt appears during a sync. The sync type is then extended to
		/// WEBCONFIG when either the tag groups or the texts were modified after the server's last
		/// update of them.
		/// </summary>
		private void beforeExchange(object sender, EventArgs e) {
			SaveSettings(true);
			// syncing the CATALOGUE? and we want to sync WEBCONFIG too
			if(_tagGroups.LastModification > _tagGroups.ISObject.ServerUpdating ||
				_textGroup.LastModification > _textGroup.ISObject.ServerUpdating) {
				_DEStrip.SetSyncType("CATALOGUE;WEBCONFIG");
			}
		}

        #endregion

        #region Methods

        /// <summary>
        /// Order of steps: restore the user properties, load the setting, create and bind the tag
        /// groups and texts, then fill the UI. The save button is disabled last, so filling the UI
        /// does not leave the module marked as changed.
        /// </summary>
        public void LoadSettings() {
			InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, UserProperties);

			_setting = new OrderGiftSetting();
			_setting.Load(InstanceInfo.Infrastructure.BusinessCore);

			// portions
			_tagGroups = new TagGroups(InstanceInfo.Infrastructure.BusinessCore,
				"ORDERGIFTMODULE", InstanceInfo.Infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);

			tagGroupControl1.TagGroups = _tagGroups;
			tagGroupControl1.LoadTags();

			// texts
			_textGroup = new TextGroup(InstanceInfo.Infrastructure.BusinessCore,
				"ORDERGIFTMODULE", InstanceInfo.Infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);

			textGroupControl1.LoadTexts(_textGroup);
			// Text edits wait for SaveSettings instead of being written at once.
			textGroupControl1.SaveImmediatelly = false;



			ShowSetting();
			ShowRanges();
			btnSaveChanges.Enabled = false;
		}

		/// <summary>
		/// Saves the setting.
		/// </summary>
		/// <param name="force">True to save without asking; false to ask the user when there are unsaved changes.</param>
		internal void SaveSettings(bool force) {
			// The form placement is stored before the read-only check, so it is saved even for
			// users who may only view.
			InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);

			// if the user has only the right to look, the settings should not be saved
			if(ReadOnly) {
				return;
			}

			// Without force, nothing is saved unless the save button shows pending changes, and
			// then only if the user answers Yes.
			if(!force) {
				if(btnSaveChanges.Enabled) {
					string Message = getText("msgQuerySaveChanges");
					string Caption = getText("captionQuerySaveChanges");
					if(MessageBox.Show(Message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
						return;
					}
				} else {
					return;
				}
			}

			AcceptSetting();

			_setting.Save(InstanceInfo.Infrastructure.BusinessCore);
			_ranges.SaveCollection();

			// portions
			_tagGroups.Save();
			// Texts are marked as sent and their collection and group are saved only when texts
			// were changed, after which the flag is cleared.
			if(_isTextsChange) {
				_textGroup.MarkAsSend();
				_textGroup.AllUserTexts.SaveCollection();
				_textGroup.Save();
				_isTextsChange = false;
			}

			// Clears the unsaved-changes state once every part has been written.
			btnSaveChanges.Enabled = false;
		}

		/// <summary>
		/// Localises the control only when the infrastructure and its language manager exist. The
		/// read-only branch only disables controls and never re-enables them.
		/// </summary>
		public void UpdateGUI() {
			if(InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

			tagGroupControl1.Infrastructure = InstanceInfo.Infrastructure;

			if(ReadOnly) {
				chkModuleEnabled.Enabled = false;
				tagGroupControl1.ReadOnly = true;
				textGroupControl1.ReadOnly = true;
				btnSaveChanges.Visible = false;
				tpSetting.Enabled = false;
				pnlAutoSelection.Enabled = false;
				pnlManualSelection.Enabled = false;
				cbSelectionType.Enabled = false;
			}
		}

		/// <summary>
		/// True while at least one lockEvents call is not yet matched by unlockEvents.
		/// </summary>
		private bool eventsDisabled() {
			return _eventsLock > 0;
		}
		private void lockEvents() {
			_eventsLock++;
		}
		/// <summary>
		/// Guarded so an extra unlock cannot drive the counter below zero.
		/// </summary>
		private void unlockEvents() {
			if(_eventsLock > 0)
				_eventsLock--;
		}

		/// <summary>
		/// Marks the module as changed by enabling the save button; ignored while the UI is being
		/// filled programmatically.
		/// </summary>
		private void DataChanged() {
			if(!eventsDisabled())
				btnSaveChanges.Enabled = true;
		}

		#region Limitations

		/// <summary>
		/// Builds flagsList first, because the three combos and two checked lists below are all
		/// filled from it.
		/// </summary>
		private void fillProductSignCombos() {
			fillFlagsList();
			fillProductSignCombo(cbEnablingSign);
			fillProductSignCombo(cbDisablingSign);
			fillProductSignCombo(cbProductSignNotInLimit);
			fillProductSignList(chklProductSignsNotInLimit);
			fillProductSignList(chklDisablingSigns);
		}

		/// <summary>
		/// EndUpdate sits in finally, so the list redraws again even if loading the manufacturers
		/// throws.
		/// </summary>
		private void fillManufacturersSelection() {
			chklManufacturersSelection.BeginUpdate();
			try {
				chklManufacturersSelection.Items.Clear();
				ManufacturerCollection AllMans = InstanceInfo.Infrastructure.BusinessCore.GetManufacturers();
				for(int i = 0; i < AllMans.Count; i++) {
					Manufacturer Man = AllMans[i] as Manufacturer;
					chklManufacturersSelection.Items.Add(Man);
				}
			} finally {
				chklManufacturersSelection.EndUpdate();
			}
		}

		/// <summary>
		/// Adds 23 flags: nine named flags, Sign1 to Sign10, and four more. It then sorts them by
		/// their displayed names using compareFlagsByName.
		/// </summary>
		private void fillFlagsList() {
			flagsList.Add(ProductFlag.Action);
			flagsList.Add(ProductFlag.Hidden);
			flagsList.Add(ProductFlag.New);
			flagsList.Add(ProductFlag.NotInStore);
			flagsList.Add(ProductFlag.Preparing);
			flagsList.Add(ProductFlag.PriceHidden);
			flagsList.Add(ProductFlag.Sale);
			flagsList.Add(ProductFlag.SaleForbidden);
			flagsList.Add(ProductFlag.Tip);
			flagsList.Add(ProductFlag.Sign1);
			flagsList.Add(ProductFlag.Sign2);
			flagsList.Add(ProductFlag.Sign3);
			flagsList.Add(ProductFlag.Sign4);
			flagsList.Add(ProductFlag.Sign5);
			flagsList.Add(ProductFlag.Sign6);
			flagsList.Add(ProductFlag.Sign7);
			flagsList.Add(ProductFlag.Sign8);
			flagsList.Add(ProductFlag.Sign9);
			flagsList.Add(ProductFlag.Sign10);
			flagsList.Add(ProductFlag.FreeShipping);
			flagsList.Add(ProductFlag.FreeShippingForOrder);
			flagsList.Add(ProductFlag.Forbidden);
			flagsList.Add(ProductFlag.XmlForbidden);
			flagsList.Sort(compareFlagsByName);

		}

		/// <summary>
		/// True only for the ten numbered custom signs Sign1 to Sign10.
		/// </summary>
		private bool isCustomFlag(ProductFlag flag) {
			return
				flag == ProductFlag.Sign1 ||
				flag == ProductFlag.Sign2 ||
				flag == ProductFlag.Sign3 ||
				flag == ProductFlag.Sign4 ||
				flag == ProductFlag.Sign5 ||
				flag == ProductFlag.Sign6 ||
				flag == ProductFlag.Sign7 ||
				flag == ProductFlag.Sign8 ||
				flag == ProductFlag.Sign9 ||
				flag == ProductFlag.Sign10;
		}

		/// <summary>
		/// Compares flags by their names; custom flags with a number are compared by that number.
		/// </summary>
		private int compareFlagsByName(ProductFlag flag1, ProductFlag flag2) {
			// For two custom signs whose names contain '#', the text after the first '#' is parsed
			// as a number. For example, "A #2" and "B #10" compare as 2 < 10, where a plain string
			// compare would put "#10" first. If either part is not purely numeric, or either flag
			// is not custom, the plain string comparison decides.
			string F1 = getFlagName(flag1);
			string F2 = getFlagName(flag2);
			if(isCustomFlag(flag1) && isCustomFlag(flag2)) {
				if(F1.Contains('#') && F2.Contains('#')) {
					int Index1 = F1.IndexOf('#');
					int Index2 = F2.IndexOf('#');
					int N1 = -1;
					int N2 = -1;
					string Number1 = F1.Substring(Index1 + 1);
					string Number2 = F2.Substring(Index2 + 1);

					if(Int32.TryParse(Number1, out N1) && Int32.TryParse(Number2, out N2)) {
						return N1.CompareTo(N2);
					}
				}
			}
			return F1.CompareTo(F2);
		}

		/// <summary>
		/// Built-in flags map to localised strings; any flag without a case keeps its enum name.
		/// Custom signs prefer a name configured for that sign plus a formatted suffix. If no name
		/// is configured, or it is empty, a localised template with the sign number is used
		/// instead.
		/// </summary>
		private string getFlagName(ProductFlag flag) {
			DesignerInfrastructure Infrastructure = InstanceInfo.Infrastructure;
			string Result = flag.ToString();
			switch(flag) {
				case ProductFlag.Action:
					Result = Infrastructure.LanguageManager.GetString(670);
					break;
				case ProductFlag.Hidden:
					Result = Infrastructure.LanguageManager.GetString(672);
					break;
				case ProductFlag.New:
					Result = Infrastructure.LanguageManager.GetString(671);
					break;
				case ProductFlag.NotInStore:
					Result = Infrastructure.LanguageManager.GetString(673);
					break;
				case ProductFlag.Preparing:
					Result = Infrastructure.LanguageManager.GetString(674);
					break;
				case ProductFlag.PriceHidden:
					Result = Infrastructure.LanguageManager.GetString(675);
					break;
				case ProductFlag.Sale:
					Result = Infrastructure.LanguageManager.GetString(676);
					break;
				case ProductFlag.SaleForbidden:
					Result = Infrastructure.LanguageManager.GetString(677);
					break;
				case ProductFlag.Sign1:
				case ProductFlag.Sign10:
				case ProductFlag.Sign2:
				case ProductFlag.Sign3:
				case ProductFlag.Sign4:
				case ProductFlag.Sign5:
				case ProductFlag.Sign6:
				case ProductFlag.Sign7:
				case ProductFlag.Sign8:
				case ProductFlag.Sign9:
					string FlagName = flag.ToString();
					// Removes the four-character "Sign" prefix from the enum name, so Sign7 gives
					// "7" and Sign10 gives "10".
					string Number = FlagName.Substring(4);
					string FlagText = string.Format(getText("ownsignsuffix"), Number);
					Result = String.Empty;
					// Looks for a configured name under section OWNFIELD and key "nproductsigns_"
					// plus the number, for example "nproductsigns_7". The suffix is appended only
					// to a non-empty name.
					if(Infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_" + Number)) {
						Result = Infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_" + Number);
						if(!String.IsNullOrEmpty(Result))
							Result += FlagText;
					}
					if(String.IsNullOrEmpty(Result)) {
						// The template's "#1" placeholder becomes "#{0}", so the number follows a
						// '#'. That is the form compareFlagsByName parses to sort custom signs
						// numerically.
						FlagName = Infrastructure.LanguageManager.GetString(734).Replace("#1", "#{0}");
						Result = string.Format(FlagName, Number); // number already formatted
					}
					break;
				case ProductFlag.Tip:
					Result = Infrastructure.LanguageManager.GetString(930);
					break;
				case ProductFlag.FreeShipping:
					Result = Infrastructure.LanguageManager.GetString(3761);
					break;
				case ProductFlag.FreeShippingForOrder:
					Result = Infrastructure.LanguageManager.GetString(3896);
					break;
				case ProductFlag.Forbidden:
					Result = Infrastructure.LanguageManager.GetString(3897);
					break;
				case ProductFlag.XmlForbidden:
					Result = Infrastructure.LanguageManager.GetString(3898);
					break;
			}
			return Result;
		}

		/// <summary>
		/// The items are the ProductFlag values themselves, so the selected item can be read back
		/// as a flag. Clear runs first, so refilling does not duplicate items.
		/// </summary>
		private void fillProductSignCombo(ComboBox combo) {
			combo.BeginUpdate();
			try {
				combo.Items.Clear();
				foreach(ProductFlag Flag in flagsList)
					combo.Items.Add(Flag);
			} finally {
				combo.EndUpdate();
			}
		}

		/// <summary>
		/// Same filling as fillProductSignCombo, but for checked lists; the check states are reset
		/// by the Clear.
		/// </summary>
		private void fillProductSignList(CheckedListBox list) {
			list.BeginUpdate();
			try {
				list.Items.Clear();
				foreach(ProductFlag Flag in flagsList)
					list.Items.Add(Flag);
			} finally {
				list.EndUpdate();
			}
		}
		#endregion Limitations
		#region Ranges

		/// <summary>
		/// Reloads the ranges from the business core, discarding unsaved range edits, and rebuilds
		/// the grid. The delete button stays disabled until a selection enables it. When no rows
		/// exist, the empty selection is shown directly. When no ranges exist at all, clicking Add
		/// is simulated so the grid starts with one range.
		/// </summary>
		private void ShowRanges() {
			dgRanges.Rows.Clear();
			tsBtnDeleteRange.Enabled = false;
			_ranges = new OrderGiftRangeCollection(InstanceInfo.Infrastructure.BusinessCore, "Ranges");

			for(int i = 0; i < _ranges.Count; i++) {
				OrderGiftRange Range = _ranges[i];
				AddRangeInGrid(Range);
			}
			if(dgRanges.Rows.Count > 0) {
				dgRanges.Rows[0].Cells[colOrderPriceFrom.Index].Selected = true;
			} else {
				showSelectedRange();
			}
			
			// add a default with a click simulation
			if(_ranges.Count == 0)
				tsBtnAddRange_Click(tsBtnAddRange, EventArgs.Empty);
		}

		/// <summary>
		/// Only the lower bound is stored per range. Each row's read-only "to" cell is copied from
		/// the next row's lower bound when that row is added, so the last row's "to" stays empty.
		/// For example, minimums 0, 1000 and 2500 show as 0–1000, 1000–2500 and 2500–(empty).
		/// </summary>
		private void AddRangeInGrid(OrderGiftRange range) {
			int rowIndex = dgRanges.Rows.Add();

			// 0.Enabled
			// 1.OrderPriceFrom
			// 2.OrderPriceTo
			DataGridViewRow row = dgRanges.Rows[rowIndex];
			row.Tag = range;
			row.Cells[colEnabled.Index].Value = range.Enabled;
			row.Cells[colOrderPriceFrom.Index].Value = range.MinOrderPriceWithVat;
			row.Cells[colOrderPriceTo.Index].ReadOnly = true;
			row.Cells[colOrderPriceTo.Index].Style.BackColor = SystemColors.ButtonFace;

			if(rowIndex > 0) {
				DataGridViewRow prevRow = dgRanges.Rows[rowIndex - 1];
				prevRow.Cells[colOrderPriceTo.Index].Value = range.MinOrderPriceWithVat;
				prevRow.Cells[colOrderPriceTo.Index].ReadOnly = true;
				prevRow.Cells[colOrderPriceTo.Index].Style.BackColor = SystemColors.ButtonFace;
			}
		}

		/// <summary>
		/// Creates an enabled range at grid position iRow, with its minimum set to the rounded
		/// midpoint between the previous row's minimum and the minimum of the row it displaces. For
		/// example, previous 1000 and next 2500 give 1750; previous 1000 with no next row gives a
		/// next of 2000 and a minimum of 1500; no previous row and a next of 2500 gives 1250. The
		/// collection and the neighbouring row's "to" cell are updated to match.
		/// </summary>
		private OrderGiftRange InsertRangeInGrid(int iRow) {
			// create new range
			OrderGiftRange range = new OrderGiftRange(InstanceInfo.Infrastructure.BusinessCore);
			range.Enabled = true;

			OrderGiftRange previousRange = null;
			OrderGiftRange nextRange = null;
			if(iRow > 0) {
				previousRange = dgRanges.Rows[iRow - 1].Tag as OrderGiftRange;
			}
			// iRow equal to the row count means appending after the last row, so there is no next
			// range.
			if(iRow < dgRanges.Rows.Count) {
				nextRange = dgRanges.Rows[iRow].Tag as OrderGiftRange;
			}
			double previousValue = 0;
			if(previousRange != null)
				previousValue = previousRange.MinOrderPriceWithVat;

			// Math.Round uses banker's rounding by default, so a midpoint of 2.5 becomes 2. An
			// empty grid gives 0 for both bounds.
			double nextValue = 2 * previousValue; // used when there is no next range
			if(nextRange != null)
				nextValue = nextRange.MinOrderPriceWithVat;

			// insert it into the table
			dgRanges.Rows.Insert(iRow, 1);
			DataGridViewRow dgvr = dgRanges.Rows[iRow];
			dgvr.Tag = range;

			// set the middle value
			range.MinOrderPriceWithVat = Math.Round((nextValue + previousValue) / 2d);

			// insert into the ranges collection too
			if(previousRange != null) {
				// Keeps the collection order equal to the grid order: directly after the previous
				// range, or first when there is none.
				int pos = _ranges.IndexOf(previousRange);
				_ranges.Insert(range, pos + 1);
			} else {
				_ranges.Insert(range, 0);
			}

			// and its values
			dgvr.Cells[colEnabled.Index].Value = range.Enabled;
			dgvr.Cells[colOrderPriceFrom.Index].Value = range.MinOrderPriceWithVat;
			// The new row's "to" is the displaced row's minimum, or double the previous minimum
			// when appending.
			dgvr.Cells[colOrderPriceTo.Index].Value = nextValue;

			dgvr.Cells[colOrderPriceTo.Index].Style.BackColor = SystemColors.ButtonFace;
			dgvr.Cells[colOrderPriceTo.Index].ReadOnly = true;

			// plus update the previous range
			if(iRow > 0)
				dgRanges.Rows[iRow - 1].Cells[2].Value = range.MinOrderPriceWithVat;

			return range;
		}

		/// <summary>
		/// Events are locked while the controls are filled, so these programmatic changes do not
		/// mark the module as changed; finally unlocks even if filling throws. A manual range shows
		/// its product grid, an automatic range shows its criteria, and no range disables the range
		/// and product buttons.
		/// </summary>
		private void showSelectedRange() {
			lockEvents();
			try {
				dgProducts.Rows.Clear();
				if(_selectedRange != null) {
					tsBtnAddProduct.Enabled = !ReadOnly;
					tsBtnDeleteRange.Enabled = !ReadOnly;
					if(_selectedRange.SelectionType == OrderGiftRange.EnumOrderGiftSelection.Manual) {
						pnlAutoSelection.Visible = false;

						cbSelectionType.SelectedIndex = 0;
						OrderGiftProductCollection GPC = _selectedRange.GiftProducts;
						for(int i = 0; i < GPC.Count; i++) {
							ShowGiftProductInGrid(GPC[i]);
						}
						if(dgProducts.Rows.Count > 0) {
							dgProducts.Rows[0].Selected = true;
							tsBtnDeleteProduct.Enabled = !ReadOnly;
						} else {
							tsBtnDeleteProduct.Enabled = false;
						}
						pnlManualSelection.Visible = true;
					} else {
						pnlManualSelection.Visible = false;

						cbSelectionType.SelectedIndex = 1;
						if(_selectedRange.Level != null)
							leCategory.Text = _selectedRange.Level.Name;
						else
							leCategory.Text = String.Empty;
						chkAutoIncludeForbidden.Checked = _selectedRange.IncludeForbidden;
						chkAutoIncludeHidden.Checked = _selectedRange.IncludeHidden;
						numAutoMaxPrice.Value = _selectedRange.MaxProductPriceWithVat;
						numAutoMinPrice.Value = _selectedRange.MinProductPriceWithVat;
						// Int32.MinValue means no count is set; the default of 10 is written back
						// into the range itself, not only into the editor.
						if(_selectedRange.MaxCount == Int32.MinValue)
							_selectedRange.MaxCount = 10;
						numAutoProductsCount.Value = Convert.ToDecimal(_selectedRange.MaxCount);
						chkAutoRandom.Checked = _selectedRange.Random;
						cbAutoOrdering.SelectedIndex = getComboOrderingIndex(_selectedRange.Ordering, _selectedRange.IsDesc);

						pnlAutoSelection.Visible = true;
					}
				} else {
					tsBtnAddProduct.Enabled = false;
					tsBtnDeleteProduct.Enabled = false;
					tsBtnDeleteRange.Enabled = false;
				}
			} finally {
				unlockEvents();
			}
		}

		/// <summary>
		/// Case-insensitive. "price" and "pricewithvat" map to 0 when descending and 1 when
		/// ascending, "name" and "productname" map to 2, and any other name falls back to 0. For
		/// example, ("PriceWithVat", false) gives 1.
		/// </summary>
		private int getComboOrderingIndex(String orderingName, bool isDesc) {
			// sorting indexes
			// 0 - price DESC
			// 1 - price ASC
			// 2 - name
			switch(orderingName.ToLower()) {
				case "price":
				case "pricewithvat":
					if(isDesc)
						return 0;
					else
						return 1;
				case "name":
				case "productname":
					return 2;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Inverse mapping that returns only the field. Indices 0 and 1 both give "price", so the
		/// direction has to be kept separately from the name.
		/// </summary>
		private string getOrderingNameByComboIndex(int index) {
			// sorting indexes
			// 0 - price DESC
			// 1 - price
			// 2 - name
			switch(index) {
				case 0:
				case 1:
					return "price";
				case 2:
					return "name";
				default:
					return "price";
			}

		}

		/// <summary>
		/// The row's Tag holds the gift product so the row can be mapped back to it.
		/// </summary>
		private void ShowGiftProductInGrid(OrderGiftProduct giftProduct) {
			int RowIndex = dgProducts.Rows.Add();
			// 0.CatalogueNumber
			// 1.Name
			// 2.PriceWithVAT

			dgProducts.Rows[RowIndex].Tag = giftProduct;
			dgProducts.Rows[RowIndex].Cells[colCatalogueNumber.Index].Value = giftProduct.Product.CatalogueNumber;
			dgProducts.Rows[RowIndex].Cells[colProductName.Index].Value = giftProduct.Product.Name;
			// Int32.MinValue marks a missing price, which is shown as an empty cell rather than a
			// number.
			if(giftProduct.Product.ManagerEndPriceWithVat > Int32.MinValue)
				dgProducts.Rows[RowIndex].Cells[colProductPriceWithVat.Index].Value = giftProduct.Product.ManagerEndPriceWithVat;
			else
				dgProducts.Rows[RowIndex].Cells[colProductPriceWithVat.Index].Value = null;
		}
		#endregion Ranges

		#endregion
	}
}
