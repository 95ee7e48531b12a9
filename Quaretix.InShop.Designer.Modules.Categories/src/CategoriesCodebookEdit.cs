/*
 * Edits one category-like business object (cast to Level) inside a host master edit form. The
 * constructor builds the language toolbar, the own-fields panel and a shared editor log. UpdateGUI
 * applies access rights, localized captions, editor setup and read-only mode. IndexChanged reloads
 * the shown item while disableEvents is set, so loading does not count as an edit. DataChanged,
 * the handlers and the closing hooks share actualItem, _readOnly, disableEvents and dataChanged.
 * The Infrastructure property must be set before UpdateGUI runs, because UpdateGUI reads the
 * infrastructure field throughout.
 */
namespace Quaretix.InShop.Designer.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Designer.DynSql.POCO;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Images;
    using Quaretix.InShop.Designer.ImgViewer;
    using Quaretix.InShop.Designer.ImgViewer.Plugins;
    using Quaretix.InShop.Designer.Modules.PropertyChangeScripts.ViewModels;
    using Quaretix.InShop.Designer.UrlReferences;
    using Quaretix.InShop.Misc;
    using Quaretix.InShop.Misc.FileLog;

    public partial class CategoriesCodebookEdit : UserControl, IMasterEditControl
    {
        /// <summary>
        /// Builds the parts that InitializeComponent does not create and wires their events to this
        /// control. InitializeComponent must run first, because tbOwnFields, imageListBox and both
        /// WYSIWYG editors are only created there.
        /// </summary>
        public CategoriesCodebookEdit()
        {
            this.InitializeComponent();

            // The toolbar is created here in code, then added and docked. Its four events send the
            // add, delete, switch and copy-default language actions to handlers of this class.
            this.tbLangAttrs = new LangAttributesToolbar();
            this.Controls.Add(this.tbLangAttrs);
            this.tbLangAttrs.Dock = DockStyle.Top;
            this.tbLangAttrs.OnAddLanguageClicked += new EventHandler(this.tbLangAttrs_OnAddLanguageClicked);
            this.tbLangAttrs.OnDeleteLanguageClicked += new EventHandler(this.tbLangAttrs_OnDeleteLanguageClicked);
            this.tbLangAttrs.OnLanguageChanged += new EventHandler(this.tbLangAttrs_OnLanguageChanged);
            this.tbLangAttrs.OnCopyDefaultLangAttrs += new EventHandler(this.tbLangAttrs_OnCopyDefaultLangAttrs);

            // Uses InstanceInfo.Infrastructure directly because the infrastructure field is not
            // assigned in the constructor and is still null at this point.
            this.ownfields = new OwnFields();
            this.tbOwnFields.Controls.Add(this.ownfields);
            this.ownfields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ownfields.Infrastructure = InstanceInfo.Infrastructure;
            this.ownfields.OnDataChanged += new EventHandler(this.ownfields_datachanged);
            // Own-field edits reach this control through two events: a general data change and a
            // change of language attributes.
            ownfields.OnLangAttrsChanged += ownfields_OnLangAttrsChanged;

            this.imageListBox.MouseImageEmptyClick += new ImageListBox.OnMouseImageEmptyClick(this.imageListBox_MouseImageEmptyClick);

            // Both WYSIWYG editors write to this single Wysiwyg.log instance in the designer's log
            // folder.
            String logPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Log, "Wysiwyg.log");
            _fileLog = new FileLog(logPath, 1000, LoggingPriority.Lowest, 5000000);

            this.wysiwygEditorDescription.FileLog = _fileLog;
            this.wysiwygEditorEnhancedDescription.FileLog = _fileLog;

        }

        /// <summary>
        /// Assigned through the Infrastructure property, and read by UpdateGUI, CurrentWindowText
        /// and ActiveLanguageChanged.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private InterModuleMethodInvoker invoker;
        /// <summary>
        /// Chooses the caption string: 482 when the mode is emNew, otherwise 483. Both UpdateGUI
        /// and CurrentWindowText use it.
        /// </summary>
        private EditorModes editorMode;
        private IMasterEditForm masterEditForm;
        /// <summary>
        /// The edited object. TextBoxTextChanged and UpdateGUI cast it to Level.
        /// LoadUrlReferenceControl uses "as Level", which gives null for any other type.
        /// </summary>
        private BaseBusinessObject actualItem;
        private LangAttributesToolbar tbLangAttrs;
        /// <summary>
        /// UpdateGUI replaces this with a new instance on every call, built from the
        /// infrastructure's DbEngine.
        /// </summary>
        private SQLFS.SQLFileSystem sqlFileSystem;
        private PKPopup _popup;
        private string _backupExternalPath;
        /// <summary>
        /// UpdateGUI can only turn this on, by ORing it with a missing catalogue-change right. Only
        /// the ReadOnly setter can turn it off again.
        /// </summary>
        private bool _readOnly = false;
        private System.ComponentModel.IContainer components = null;

        private TabPage tpImages;
        private TabPage tbParams;
        private GroupBox gbLangAttrs;
        private TabControl tabControl2;
        private TabPage tpDescription;
        private TabPage tpEnhancedDescription;
        private AVLabeledEdit leCategoryName;
        private GroupBox gbCheckboxes;
        private CheckBox cbHidden;
        private CheckBox cbSaleForbidden;
        private TabControl tbFiles;
        private ImageListBox imageListBox;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton btnAddPicture;
        private ToolStripMenuItem btnAddThumbnail;
        private ToolStripMenuItem btnAddBigPicture;
        private ToolStripDropDownButton btnDeletePicture;
        private ToolStripMenuItem btnDeleteThumbnail;
        private ToolStripMenuItem btnDeleteBigPicture;
        private TabPage tpDiscounts;
        private TabControl tcDiscounts;
        private TabPage tpGlobal;
        private TabPage tpAccountGroupsDiscount;
        private DataGridView dgAccountGroupDiscount;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAccountGroupDiscountAdd;
        private ToolStripButton btnAccountGroupDiscountDelete;
        private TabPage tpAccountDiscount;
        private DataGridView dgAccountDiscount;
        private ToolStrip toolStrip3;
        private ToolStripButton btnAccountDiscountAdd;
        private ToolStripButton btnAccountDiscountDelete;
        private LabeledCurrencyEdit ceGuestDiscount;
        private LabeledCurrencyEdit ceDiscount;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ToolStripButton btnAccountGroupDiscountEdit;
        private ToolStripButton btnAccountDiscountEdit;
        private TabPage tabSEO;
        private Panel panel2;
        private Panel panel1;
        private ListBox lbKeyWords;
        private Panel panel7;
        private Button btnUpdateKeyWord;
        private Button btnDeleteKeyWord;
        private Button btnAddKeyWord;
        private Label label4;
        private UnderlineLabel ulKeywords;
        private Panel panel17;
        private AVLabeledEdit leShowUrl;
        private AVLabeledEdit tbFriendlyName;
        private CheckBox chbFriendlyNameEnabled;
        private UnderlineLabel underlineLabel1;
        private Panel panel12;
        private AVLabeledEdit tbPageDescription;
        private AVLabeledEdit tbTitle;
        private CheckBox chbTitleEnabled;
        private UnderlineLabel underlineLabel2;
        private TabPage tabUrl;
        private TabPage tbOwnFields;
        private WYSIWYGEditor wysiwygEditorDescription;
        private WYSIWYGEditor wysiwygEditorEnhancedDescription;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private WarningPanel warningPanel;
        private Panel panelMain;
        private Panel pBanner;
        private PictureBox pbBanner;
        private ToolStripMenuItem btnAddBanner;
        private ToolStripMenuItem btnDeleteBanner;
        private Splitter splitter1;
        private ToolStrip tsBanner;
        private ToolStripLabel toolStripLabel1;
        private LinkLabel linkLabel1;
        private TabPage tpExternalCategorizations;
        private Panel panel3;
        private AVLabeledEdit tbHeurekaCategory;
        private AVLabeledEdit tbGoogleCategory;
        private UnderlineLabel underlineLabel3;
        private Button btnSelectHeurekaCategory;
        private Button btnSelectGoogleCategory;
        private Button btnSelectZboziCZCategory;
        private AVLabeledEdit tbZboziCZCategory;
        private TabPage tpParams;
        private Label lbSelectPropertyKinds;
        private AVCheckedListBox clPropertyKinds;
        private ToolStrip tsProperties;
        private MKMoveToolStrip tsParamKindUp;
        private MKMoveToolStrip tsParamKindDown;
        private AVLabeledEdit tbOldUrl;
        private Button btnSelectHeurekaSKCategory;
        private Button btnSelectGoogleSKCategory;
        private AVLabeledEdit tbHeurekaSKCategory;
        private AVLabeledEdit tbGoogleSKCategory;
        private TabPage tpProductSaveRules;
        private ProductSaveRulesControl productSaveRulesControl1;

        /// <summary>
        /// Cleanup runs only when the item exists and its total save state is not standardData. In
        /// that case removeInsertedFiles runs, so files inserted during this edit do not stay
        /// behind. A null item skips the cleanup.
        /// </summary>
        public void MasterFormClosing()
        {
            if(ActualItemObject != null && ActualItemObject.GetTotalSaveState() != EnumSaveState.standardData)
            {
                removeInsertedFiles();
            }
        }

        /// <summary>
        /// Returns true, so UpdateGUI takes the branch that shows the product save rules tab.
        /// </summary>
        private bool IsProductSaveRulesEnabled
        {
            get {
                return true;
            }
        }

        /// <summary>
        /// Writes the values of the currently selected language back into the item before the host
        /// form closes. This keeps the last typed attribute values from being lost.
        /// </summary>
        void IMasterEditControl.BeforeMasterFormClosing()
        {
            this.UpdateLanguageAttributeValues();


        }

        /// <summary>
        /// The setter only stores the flag. Controls change state only when setupReadOnly runs at
        /// the end of UpdateGUI, so set this before calling UpdateGUI.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                this._readOnly = value;

            }
        }

        AVCategoryTreeView categoryTreeView = null;
        public AVCategoryTreeView CategoryTreeView
        {
            get
            {
                return this.categoryTreeView;
            }

            set
            {
                this.categoryTreeView = value;
            }

        }

        /// <summary>
        /// Created on first use by LoadUrlReferenceControl and then reused for every later item.
        /// </summary>
        private UrlReferenceControl urlReferenceControl = null;

        /// <summary>
        /// Set by DataChanged and cleared by IndexChanged after each load.
        /// </summary>
        private bool dataChanged = false;

        /// <summary>
        /// True while IndexChanged fills the controls. TextBoxTextChanged ignores changes and
        /// DataChanged does not notify the host form while it is set.
        /// </summary>
        private bool disableEvents = false;

        private int lastLoadedImagesID = -1;
        private List<Account> accountDiscounts = new List<Account>();

        private List<Account> accountDiscountsDeleted = new List<Account>();
        private List<AccountGroup> accountGroupDiscounts = new List<AccountGroup>();
        private List<AccountGroup> accountGroupDiscountsDeleted = new List<AccountGroup>();

        /// <summary>
        /// IndexChanged resets these two image lists and _insertedFiles to null when a new item is
        /// shown.
        /// </summary>
        List<System.Collections.Generic.KeyValuePair<Int32, String>> _prevDescriptionImages = null;
        List<System.Collections.Generic.KeyValuePair<Int32, String>> _prevEnhDescriptionImages = null;
        List<Guid> _insertedFiles = null;

        Discount customerRoleDiscount = null;
        Discount guestDiscount = null;

        Account guestAccount = null;
        Role customerRole = null;
        OwnFields ownfields;

        Quaretix.InShop.Misc.FileLog.FileLog _fileLog;

        /// <summary>
        /// Comes from MANAGER.SETTING.CHANGE. It controls product save rules editing separately
        /// from _readOnly.
        /// </summary>
        bool _settingChangeGranted = false;

        /// <summary>
        /// Returns the incoming item unchanged, so the host keeps the object it proposed.
        /// </summary>
        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        /// <summary>
        /// Creates the URL control only once, docks it into tabUrl and forwards its changes to
        /// DataChanged. Every call then refreshes its read-only flag, language and item. An
        /// actualItem that is not a Level gives the control null.
        /// </summary>
        private void LoadUrlReferenceControl()
        {
            if (urlReferenceControl == null)
            {
                urlReferenceControl = new LevelUrlControl(InstanceInfo.Infrastructure, null);
                urlReferenceControl.SliderButtonVisible = false;
                urlReferenceControl.Dock = System.Windows.Forms.DockStyle.Fill;
                urlReferenceControl.DataChanged += urlReferenceControl_DataChanged;
                tabUrl.Controls.Add(urlReferenceControl);
            }
            urlReferenceControl.ReadOnly = _readOnly;
            // Uses the language selected in this control's toolbar, not the global active
            // language.
            urlReferenceControl.ActiveLanguage = tbLangAttrs.GetSelectedLanguage();
            urlReferenceControl.ISObjectBase = actualItem as Level;
        }

        /// <summary>
        /// Passes URL edits into the same change tracking as every other field, including the
        /// read-only check.
        /// </summary>
        void urlReferenceControl_DataChanged(object sender, EventArgs e)
        {
            this.DataChanged();
        }

        /// <summary>
        /// Starts from string 482 or 483 filled with the level label. When the trimmed name is not
        /// empty, the name becomes argument 0 and that caption argument 1 of the host's
        /// TaskBarTextFormat. A name of only spaces keeps the plain caption.
        /// </summary>
        public string CurrentWindowText
        {
            get
            {
                string result = String.Format(editorMode == EditorModes.emNew ? infrastructure.LanguageManager.GetString(482) : infrastructure.LanguageManager.GetString(483), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));
                if (this.leCategoryName.Text.Trim() != String.Empty)
                    result = String.Format(masterEditForm.TaskBarTextFormat, new Object[] { this.leCategoryName.Text, result });
                return result;
            }
        }

        /// <summary>
        /// Reads the "wysiwig" flag from the module's SQL config section. If the key is absent, it
        /// returns true, so the editors start in design mode.
        /// </summary>
        private bool GetWysiwigDesignMode()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig"))
                return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig");
            return true;
        }

        /// <summary>
        /// ApplyChanges runs right after the write, so the chosen mode is stored at once.
        /// </summary>
        private void SetWysiwigDesignMode(bool value)
        {
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig", value);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        /// <summary>
        /// Shared by both editors. Only switches made by the user are stored, so the SwitchMode
        /// calls in UpdateGUI do not write to the config. The sender is expected to be a
        /// WYSIWYGEditor.
        /// </summary>
        private void weEnhancedDescription_OnSwitchMode(object sender, GUI.Components.UIChangedEventArgs e)
        {
            if (e.InvokedByUser)
                SetWysiwigDesignMode((sender as WYSIWYGEditor).DesignMode);
        }

        /// <summary>
        /// Refreshes rights, captions, editor settings and tabs, then applies read-only mode last,
        /// so it overrides the visibility set earlier in this method. Any exception is logged and
        /// not rethrown, and the steps after the failing one do not run.
        /// </summary>
        public void UpdateGUI()
        {
            try
            {
                // The OR keeps an explicitly set ReadOnly even when the user has the
                // catalogue-change right.
                this._readOnly = _readOnly || !this.infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");
                this._settingChangeGranted = this.infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
                this.productSaveRulesControl1.ReadOnly = !this._settingChangeGranted;
                // All three toolstrips are shown first. If read-only applies, setupReadOnly then
                // hides toolStrip1 again.
                toolStrip1.Visible = true;
                toolStrip2.Visible = true;
                toolStrip3.Visible = true;
                this.cbHidden.Enabled = true;
                // Runs the tab selection handler with null sender and arguments, so its effects
                // are applied for the current tab.
                this.tbFiles_SelectedIndexChanged(null, null);

                if (editorMode == EditorModes.emNew)
                {
                    masterEditForm.HeaderText = String.Format(infrastructure.LanguageManager.GetString(482), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));
                }
                else
                {
                    masterEditForm.HeaderText = String.Format(infrastructure.LanguageManager.GetString(483), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));

                    // For an item whose Type is 4, Hidden cannot be edited. A checked Hidden is
                    // cleared, copied to the Level and saved at once with Save(false), outside the
                    // host form's save.
                    if (ActualItemObject != null && ActualItemObject.Type == 4)
                    {
                        this.cbHidden.Enabled = false;

                        if (this.cbHidden.Checked)
                        {
                            this.cbHidden.Checked = false;
                            ((Level)this.actualItem).Hidden = this.cbHidden.Checked;
                            this.actualItem.Save(false);
                        }
                    }
                }

                // Captions that use the level label are rebuilt each time, so they follow the item
                // being edited.
                this.leCategoryName.LabelText = String.Format(infrastructure.LanguageManager.GetString(485), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));
                this.tbParams.Text = String.Format(infrastructure.LanguageManager.GetString(486), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                this.tpImages.Text = infrastructure.LanguageManager.GetString(488);
                tbOwnFields.Text = infrastructure.LanguageManager.GetString(2247);
                this.cbHidden.Text = String.Format(infrastructure.LanguageManager.GetString(489), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));
                this.cbSaleForbidden.Text = infrastructure.LanguageManager.GetString(490);
                this.tpDescription.Text = infrastructure.LanguageManager.GetString(491);
                this.tpEnhancedDescription.Text = infrastructure.LanguageManager.GetString(492);


                // Both editors get the same settings: image insertion, the shop domain of the
                // current warehouse, form placement and localization.
                this.wysiwygEditorDescription.InsertImageEnabled = true;
                this.wysiwygEditorDescription.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(InstanceInfo.Infrastructure.WarehouseIndex);
                this.wysiwygEditorEnhancedDescription.InsertImageEnabled = true;
                this.wysiwygEditorEnhancedDescription.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(InstanceInfo.Infrastructure.WarehouseIndex);

                this.wysiwygEditorDescription.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
                this.wysiwygEditorDescription.UpdateGui(InstanceInfo.Infrastructure.LanguageManager);
                this.wysiwygEditorEnhancedDescription.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
                this.wysiwygEditorEnhancedDescription.UpdateGui(InstanceInfo.Infrastructure.LanguageManager);
                this.wysiwygEditorDescription.WysiwygModeDisabled = InstanceInfo.Infrastructure.SQLConfig.WysiwygEditorDisabled;
                this.wysiwygEditorEnhancedDescription.WysiwygModeDisabled = InstanceInfo.Infrastructure.SQLConfig.WysiwygEditorDisabled;
                // Both editors start in the same stored mode, regardless of which editor last
                // stored it.
                bool designMode = GetWysiwigDesignMode();
                this.wysiwygEditorEnhancedDescription.SwitchMode(designMode);
                this.wysiwygEditorDescription.SwitchMode(designMode);
                this.wysiwygEditorEnhancedDescription.OnSwitchMode += new EventHandler<GUI.Components.UIChangedEventArgs>(this.weEnhancedDescription_OnSwitchMode);
                this.wysiwygEditorDescription.OnSwitchMode += new EventHandler<GUI.Components.UIChangedEventArgs>(this.weEnhancedDescription_OnSwitchMode);

                this.btnAddKeyWord.Text = infrastructure.LanguageManager.GetString(493);
                this.btnUpdateKeyWord.Text = infrastructure.LanguageManager.GetString(494);
                this.btnDeleteKeyWord.Text = infrastructure.LanguageManager.GetString(495);
                this.gbLangAttrs.Text = infrastructure.LanguageManager.GetString(496);

                this.gbCheckboxes.Text = String.Format(infrastructure.LanguageManager.GetString(497), InstanceInfo.GetLevelLabel4st(this.ActualItemObject));
                this.imageListBox.StrThumbnailNoItem = infrastructure.LanguageManager.GetString(549);
                this.imageListBox.StrImageNoItem = infrastructure.LanguageManager.GetString(550);
                this.imageListBox.StrSizeFormat = infrastructure.LanguageManager.GetString(551);
                this.btnAddPicture.Text = infrastructure.LanguageManager.GetString(506);
                this.btnAddThumbnail.Text = infrastructure.LanguageManager.GetString(507);
                this.btnAddBigPicture.Text = infrastructure.LanguageManager.GetString(508);
                this.btnDeletePicture.Text = infrastructure.LanguageManager.GetString(509);
                this.btnDeleteThumbnail.Text = infrastructure.LanguageManager.GetString(510);
                this.btnDeleteBigPicture.Text = infrastructure.LanguageManager.GetString(511);
                this.tpDiscounts.Text = infrastructure.LanguageManager.GetString(1450);
                this.tpGlobal.Text = infrastructure.LanguageManager.GetString(1437);
                this.ceDiscount.LabelText = infrastructure.LanguageManager.GetString(1438);
                this.ceGuestDiscount.LabelText = infrastructure.LanguageManager.GetString(1439);
                this.tpAccountGroupsDiscount.Text = infrastructure.LanguageManager.GetString(1440);
                this.btnAccountGroupDiscountAdd.Text = infrastructure.LanguageManager.GetString(1441);
                btnAccountGroupDiscountEdit.Text = infrastructure.LanguageManager.GetString(1457);
                this.btnAccountGroupDiscountDelete.Text = infrastructure.LanguageManager.GetString(1442);
                this.dgAccountGroupDiscount.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(1446);
                this.dgAccountGroupDiscount.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(1447);
                this.tpAccountDiscount.Text = infrastructure.LanguageManager.GetString(1443);
                this.btnAccountDiscountAdd.Text = infrastructure.LanguageManager.GetString(1444);
                this.btnAccountDiscountDelete.Text = infrastructure.LanguageManager.GetString(1445);
                this.btnAccountDiscountEdit.Text = infrastructure.LanguageManager.GetString(1457);
                this.dgAccountDiscount.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(1448);
                this.dgAccountDiscount.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(1449);
                // Both discount grids share the theme's group colors for normal and alternating
                // rows.
                this.dgAccountDiscount.DefaultCellStyle.BackColor = this.dgAccountGroupDiscount.DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.IGroupBackColor).FirstColor;
                this.dgAccountDiscount.AlternatingRowsDefaultCellStyle.BackColor = this.dgAccountGroupDiscount.AlternatingRowsDefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.IGroupAlternateRowBackColor).FirstColor;

                // The toolbar gets the infrastructure only once. Later calls keep the instance it
                // already has.
                if (this.tbLangAttrs.Infrastructure == null)
                    this.tbLangAttrs.Infrastructure = infrastructure;


                this.tabSEO.Text = infrastructure.LanguageManager.GetString(2056);
                this.underlineLabel1.Text = infrastructure.LanguageManager.GetString(2065);
                this.underlineLabel2.Text = infrastructure.LanguageManager.GetString(2066);
                this.chbTitleEnabled.Text = infrastructure.LanguageManager.GetString(2062);
                this.chbFriendlyNameEnabled.Text = infrastructure.LanguageManager.GetString(2058);
                this.tbFriendlyName.LabelText = infrastructure.LanguageManager.GetString(2059);
                this.tbTitle.LabelText = infrastructure.LanguageManager.GetString(2063);
                this.tbPageDescription.LabelText = infrastructure.LanguageManager.GetString(2064);
                this.leShowUrl.LabelText = infrastructure.LanguageManager.GetString(2060);


                // Rebuilds the property-kind list on every call, so its contents do not depend on
                // earlier calls.
                fillPropertyKinds();

                this.sqlFileSystem = new SQLFS.SQLFileSystem(infrastructure.DbEngine);
                infrastructure.LanguageManager.LocalizeControl(this);
                if (IsProductSaveRulesEnabled)
                {
                    productSaveRulesControl1.Infrastructure = infrastructure;
                    // The IndexOf check keeps repeated UpdateGUI calls from adding the tab twice.
                    if (this.tbFiles.TabPages.IndexOf(tpProductSaveRules) == -1)
                        this.tbFiles.TabPages.Add(tpProductSaveRules);
                }
                else
                {
                    this.tbFiles.TabPages.Remove(tpProductSaveRules);
                }

                // Runs last, so the read-only settings override everything made visible or enabled
                // above.
                if (_readOnly)
                    setupReadOnly();
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure);
            }
        }

        /// <summary>
        /// Passes the flag to the language toolbar in both cases. Otherwise it only hides or
        /// disables controls and never turns them back on; UpdateGUI turns back on only the three
        /// toolstrips and cbHidden.
        /// </summary>
        private void setupReadOnly()
        {
            tbLangAttrs.ReadOnly = _readOnly;
            if (_readOnly)
            {
                toolStrip1.Visible = false;
                leCategoryName.ReadOnly = true;
                this.wysiwygEditorDescription.ReadOnly = true;
                this.wysiwygEditorEnhancedDescription.ReadOnly = true;
                gbCheckboxes.Enabled = false;
                ownfields.ReadOnly = true;
                this.ceDiscount.Enabled = false;
                this.ceGuestDiscount.Enabled = false;
                this.btnAccountGroupDiscountAdd.Visible = false;
                this.btnAccountGroupDiscountEdit.Visible = false;
                this.btnAccountGroupDiscountDelete.Visible = false;
                this.btnAccountDiscountAdd.Visible = false;
                btnAccountDiscountDelete.Visible = false;
                btnAccountDiscountEdit.Visible = false;
                chbFriendlyNameEnabled.Enabled = false;
                tbOldUrl.ReadOnly = true;
                chbTitleEnabled.Enabled = false;
                tbPageDescription.ReadOnly = true;
                btnAddKeyWord.Visible = false;
                btnDeleteKeyWord.Visible = false;
                btnUpdateKeyWord.Visible = false;
                this.tbGoogleCategory.ReadOnly = true;
                this.tbGoogleSKCategory.ReadOnly = true;
                this.tbZboziCZCategory.ReadOnly = true;
                this.tbHeurekaCategory.ReadOnly = true;
                this.tbHeurekaSKCategory.ReadOnly = true;
                this.btnSelectGoogleCategory.Visible = false;
                this.btnSelectGoogleSKCategory.Visible = false;
                this.btnSelectZboziCZCategory.Visible = false;
                this.btnSelectHeurekaCategory.Visible = false;
                this.btnSelectHeurekaSKCategory.Visible = false;
                this.clPropertyKinds.Enabled = false;
                this.tsParamKindUp.Visible = false;
                this.tsParamKindDown.Visible = false;
            }
        }

        /// <summary>
        /// Does nothing when the control is read-only. Otherwise it always sets dataChanged, but it
        /// notifies the host form only while events are enabled. Changes during IndexChanged are
        /// flagged but then cleared when the load finishes.
        /// </summary>
        public void DataChanged()
        {
            if (ReadOnly)
                return;

            this.dataChanged = true;
            if (!this.disableEvents)
                this.masterEditForm.DataChanged();
        }

        

        #region UI Events


        /// <summary>
        /// Adds one item for each EnumPropertyKind value, in the order Enum.GetValues returns,
        /// which is by underlying value. EndUpdate is in finally, so the list starts redrawing
        /// again even if adding an item throws.
        /// </summary>
        private void fillPropertyKinds()
        {
            clPropertyKinds.BeginUpdate();
            try
            {
                clPropertyKinds.Items.Clear();

                foreach (EnumPropertyKind kind in Enum.GetValues(typeof(EnumPropertyKind)))
                {
                    clPropertyKinds.Items.Add(kind);
                }

            }
            finally
            {
                clPropertyKinds.EndUpdate();
            }

        }
        /// <summary>
        /// A shared handler for field changes. Whatever control raised it, it copies both checkbox
        /// states into the Level and marks the data as changed. If actualItem is not a Level, the
        /// cast fails, and the exception is logged instead of shown.
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                // This runs only while events are enabled, so filling the fields during loading
                // does not copy Hidden and SaleForbidden to the item.
                if (!this.disableEvents)
                {
                    ((Level)actualItem).Hidden = this.cbHidden.Checked;
                    ((Level)actualItem).SaleForbidden = this.cbSaleForbidden.Checked;
                    // Goes through DataChanged, so read-only mode still blocks both the change
                    // flag and the host notification.
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Trims leading and trailing spaces only when the sender is a TextBox; other senders keep
        /// their text. Setting Text raises that box's TextChanged if trimming changed it. Language
        /// attribute values are then stored for the selected language.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            if (sender is TextBox)
                (sender as TextBox).Text = (sender as TextBox).Text.Trim();
            this.UpdateLanguageAttributeValues();
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        public InterModuleMethodInvoker Invoker
        {
            get { return this.invoker; }
            set { this.invoker = value; }
        }

        /// <summary>
        /// With no item it returns at once and leaves all state as it was. Otherwise it drops the
        /// per-item image lists, inserted files and guest discount, loads the controls with events
        /// off, and then clears dataChanged, so a fresh load never looks like an unsaved edit.
        /// </summary>
        public void IndexChanged()
        {
            if (actualItem == null)
                return;

            _prevDescriptionImages = null;
            _prevEnhDescriptionImages = null;
            _insertedFiles = null;

            this.guestDiscount = null;
            this.disableEvents = true;
            this.UpdateGUIData();
            this.disableEvents = false;
            this.dataChanged = false;
        }

        /// <summary>
        /// Moves the toolbar to the infrastructure's active language. This requires the
        /// Infrastructure property to be set already.
        /// </summary>
        public void ActiveLanguageChanged()
        {
            this.tbLangAttrs.SelectLanguage(Infrastructure.ActiveLanguage.IDLanguage);
        }

        /// <summary>
        /// Intentionally empty; nothing here depends on the default currency.
        /// </summary>
        public void DefaultCurrencyChanged()
        {
        }
    }
}
