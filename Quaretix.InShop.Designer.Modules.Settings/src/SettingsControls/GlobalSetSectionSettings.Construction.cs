/*
 * Builds the global settings page for prices, order numbering, order states and product
 * reservations, and validates the order-number layout. The constructor creates the controls,
 * prepares the price-formatting objects from the active language's currency, picks a tab for
 * _ShowSettingTab, applies the access right and the localized texts, then fills the fixed combo
 * items; enableEvents stays false until its last line. ReadOnly and the MANAGER.SETTING.CHANGE
 * right together decide whether the editing panels stay usable. Description and Image follow
 * _ShowSettingTab on every read. CheckOrderSettings inspects the elements held in
 * orderNumberConstuctor and reports a missing part with an error dialog and false.
 */
using System.Collections.Generic;
using System.Drawing;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.PriceModule;
using System.Windows.Forms;
using Resources = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	[TabID(900120)]
	public partial class GlobalSetSectionSettings : UserControl, ISettingsInterface, IReportsChanges
	{
        private const int MAXCHARCOUNT = 30;
        private const string DOCNUMPREV = "12345";
        /// <summary>
        /// Kept as a string so its leading zeros survive, unlike the number 142.
        /// </summary>
        private const string CUSTNUMPREV = "00142";
        /// <summary>
        /// A .NET custom format: four digits of year, then two of month and two of day, eight
        /// digits with no separators.
        /// </summary>
        private const string DATEFORMPREV = "yyyyMMdd";

        /// <summary>
        /// Selects which part of the settings this control stands for; Description, Image and the
        /// constructor's tab choice switch on it, and Discounts has no case of its own in any of
        /// them, so it falls to their defaults.
        /// </summary>
        public enum EnumSettingTab
        {
            /// <summary>
            /// Values are fixed at 0 to 3, so casting a stored int back to the enum keeps its
            /// meaning.
            /// </summary>
            OrderSetting = 0,
            Discounts = 1,
            Reservations = 2,
            PayRules = 3
        }

		public event DataChangedEventHandler DataChangedEvent;

		public delegate void SaveTextEventHandler(object sender);
		public event SaveTextEventHandler SaveTextEvent;
		/// <summary>
		/// Always "WEBCONFIG", through getSyncType.
		/// </summary>
		public string SyncType => getSyncType();
		
		public bool ReadOnly
		{
		    // True when the flag is set or the user lacks the setting-change right, so a denied
		    // user still reads true after ReadOnly is set to false.
		    get => _readOnly || !_settingChangeGranted;
		    set
		    {
		        _readOnly = value;
		        // Only setting true touches the controls: the input panels are disabled, while the
		        // order-state, preorder and custom-field panels and the toolstrips are hidden
		        // outright. Setting false just stores the flag and leaves the controls as they
		        // are.
		        if (_readOnly)
		        {
		            pDefaultDPHCountry.Enabled = false;
		            pMargins.Enabled = false;
		            pRounding.Enabled = false;
                    pAmountPrices.Enabled = false;
                    pActionPrices.Enabled = false;
                    pnlInternational.Enabled = false;
                    pDocumentNumber.Enabled = false;
		            toolStripDocNums.Visible = false;
                    chkReservationsEnabled.Enabled = false;
                    toolStripReservations.Visible = false;
                    pGeneralSettings.Enabled = false;
		            pnlOrderStates.Visible = false;
                    toolStripOrderStates.Visible = false;
		            pnlPreorders.Visible = false;
		            pnlCustomFields.Visible = false;
		        }
		    }
		}

        private string getSyncType()
        {
            return "WEBCONFIG";
        }

		public bool ShowPayRules
		{
			// True only while the page shows PayRules.
			get => _ShowSettingTab == EnumSettingTab.PayRules;
		    set
		    {
		        // Setting false is ignored, so this property never moves the page away from
		        // PayRules; ShowSettingTab does that.
		        if (value)
		            _ShowSettingTab = EnumSettingTab.PayRules;
		    }
		}


        public EnumSettingTab ShowSettingTab
        {
            get => _ShowSettingTab;
            // Plain store: Description and Image read the field on each call, but the tab the
            // constructor already selected is not changed.
            set { _ShowSettingTab = value; }
        }

        // vychozi hodnota pri zobrazovani sekce !!!

        private bool dataChanged = false;
        /// <summary>
        /// Still holds this value when the constructor runs its tab switch, so the constructor
        /// selects tOrderSettings.
        /// </summary>
        private EnumSettingTab _ShowSettingTab = EnumSettingTab.OrderSetting;
        /// <summary>
        /// Held false while the constructor fills the controls and set true on its last line.
        /// </summary>
        private bool enableEvents = false;

        private GlobalSettSection priceSettings;
        private GlobalSettSection orderSettings;
        private GlobalSettSection priceAdjustSection;

        private Country selectedCountry;
        private Discount buyingPriceDiscount;
        private Discount recommPriceDiscount;
        private Discount minBuyingPriceDiscount;


        // objekty z modulu cen, cilem je sjednotit format vypisu cen
        private CalcPrice calcPrice;

        //default role for CalcPrice
        private Level level;
        /// <summary>
        /// Together with level, the context the constructor takes from BusinessCore: the anonymous
        /// role and the root level.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.Role role;

        /// <summary>
        /// Must be assigned before CheckOrderSettings runs; that method walks its Elements, and a
        /// null here throws NullReferenceException.
        /// </summary>
        private OrderNumberConstructor orderNumberConstuctor;

        private int draggedIndex;
        private int lastIndex;

        private System.Collections.Hashtable orderNumberSettingsControls;

        private OrderStateMappings _orderStates;
        private bool _orderStatesChanged = false;

        // cachovani vyplnenych hodnot pro dane meny, priprava na vytahnuti nastaveni ze sekce Ceny z normalnich cen
        Dictionary<string, Quaretix.InShop.BusinessLayer.PriceAdjustSetting> _priceAdjustSettingForCurrency = new Dictionary<string, Quaretix.InShop.BusinessLayer.PriceAdjustSetting>();
		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
		private Quaretix.InShop.LayoutModule.TagGroups _mailSetting;
        private bool _readOnly = false;
        /// <summary>
        /// Starts true and is replaced in the constructor by the MANAGER.SETTING.CHANGE check; the
        /// ReadOnly getter reads it.
        /// </summary>
        private bool _settingChangeGranted = true;
        private bool _isPriceAdjustPopup = false;
        private bool _isPriceAdjustPopupWhenMouseDown = false;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor selects tPriceSettings, tOrderSettings or tpTempProductReservations in
        /// this tab control.
        /// </summary>
        private System.Windows.Forms.TabControl tGlobalSetSectionSettings;
        private System.Windows.Forms.TabPage tPriceSettings;
        private System.Windows.Forms.TabPage tOrderSettings;
        private System.Windows.Forms.Label lDefaultCountry;
        private System.Windows.Forms.CheckBox cbUsingBuyingPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leBuingPriceMargin;
        private System.Windows.Forms.CheckBox cbUsingRecommendedPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leRecommendedPriceMargin;
        private System.Windows.Forms.Button bDefaultCountry;
        private System.Windows.Forms.TextBox tbDefaultCountry;
        private System.Windows.Forms.Label lPriceRoundingType;
        private System.Windows.Forms.ComboBox cmbPriceRoundingType;
        private System.Windows.Forms.Panel pDefaultDPHCountry;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDefaultDPHCountry;
        private System.Windows.Forms.Panel pMargins;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpMargins;
        private System.Windows.Forms.Panel pRounding;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpRounding;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leExpirationTime;
        private System.Windows.Forms.Panel pGeneralSettings;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpGeneralSettings;
        private System.Windows.Forms.Panel pDocumentNumber;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDocumentNumber;
        private System.Windows.Forms.ComboBox cmbOrderRoundingMask;
        private System.Windows.Forms.Label lOrderRoundingMask;
        private System.Windows.Forms.ComboBox cmbPriceRoundingMask;
        private System.Windows.Forms.Label lPriceRoundingMask;
        private System.Windows.Forms.Label lPriceRoundingPreview;
        private System.Windows.Forms.Label lOrderRoundingPreview;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMinBuyingPriceMargin;
        private System.Windows.Forms.CheckBox cbCheckPriceVersusBuying;
        private System.Windows.Forms.ComboBox cmbOrderRoundingType;
        private System.Windows.Forms.Label lOrderRoundingType;
        private System.Windows.Forms.Panel pnlPreorders;
        private System.Windows.Forms.CheckBox chbPreOrderNotInStore;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pcPreOrder;
        private System.Windows.Forms.CheckBox chbPreOrderPreparing;
        private DoubleBufferedListBox lbOrderNumber;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.RichTextBox tbPreview;
        private System.Windows.Forms.Label lblMask;
        private System.Windows.Forms.Label lblSettings;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.ImageList ilImages;
        private System.Windows.Forms.Panel pnlSettingsInnerPanel;
        private System.Windows.Forms.CheckBox chbPriceGroup;
        private System.Windows.Forms.CheckBox chbIndividualPrice;
        private System.Windows.Forms.Label leDiscountWay;
        private System.Windows.Forms.Label leSpDiscountWay;
        private System.Windows.Forms.ComboBox cbDiscountWay;
        private System.Windows.Forms.ComboBox cbSpDiscountWay;
        private System.Windows.Forms.CheckBox chbPaymentFreeByDelivery;

        private System.Windows.Forms.Panel pnlCustomFields;
        private System.Windows.Forms.Label label1;
        private AVGradientPanel avGradientPanel1;
        private OrderedProductOwnFieldSetting ownField3;
        private OrderedProductOwnFieldSetting ownField2;
        private OrderedProductOwnFieldSetting ownField1;

        private System.Windows.Forms.Panel pAmountPrices;
        private System.Windows.Forms.ComboBox cbAmountLimit;
        private System.Windows.Forms.Label lAmountLimit;
        private System.Windows.Forms.CheckBox chbAmountPricesEnabled;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbAplyDiscountOnAmountPrices;
        private System.Windows.Forms.Label lAplyDiscountOnAmountPrices;
        private AVGradientPanel pAmountPricesLabel;
        
        private System.Windows.Forms.Panel pnlOrderStates;
        private System.Windows.Forms.DataGridView dgOrderStates;
        private AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.ToolStrip toolStripOrderStates;
        private System.Windows.Forms.ToolStripButton tsBtnAddOrderState;
        private System.Windows.Forms.ToolStripButton tsBtnDeleteOrderState;

        private System.Windows.Forms.Panel pnlInternational;
        private System.Windows.Forms.CheckBox chkAllowNoVatToRegisteredInEU;
        private System.Windows.Forms.CheckBox chkNoVATOutsideEU;
        private AVGradientPanel pInternationalLabel;
        private System.Windows.Forms.Label lblInternationalVATMode;
        private System.Windows.Forms.ComboBox cbInternationalVATMode;
        private System.Windows.Forms.CheckBox chkUseDefCountryVATForPrice;
        private System.Windows.Forms.ComboBox cbRecalcPriceWithDefCountry;
        private System.Windows.Forms.Label lblRecalcPricesRemark;
        private System.Windows.Forms.ComboBox cbVATRegistrationVerificationLevel;
        private System.Windows.Forms.CheckBox chkNoOnlinePaymentWithoutVATInEU;
        private System.Windows.Forms.CheckBox chkNoOnlinePaymentWithoutVATLocal;
        private System.Windows.Forms.CheckBox chkIAmTaxPayer;
        private System.Windows.Forms.Label lblVATRegistrationVerificationLevel;
        private System.Windows.Forms.CheckBox chkCheckCountryByIP;
        private PKHoverButton btnShowPriceAdjustCurrencies;
        private System.Windows.Forms.Label lblPriceAdjustSetting;
        private System.Windows.Forms.Label lblPriceAdjustLabel;
		private AVGradientPanel pnlAdjustPriceCurrencies;
		private AVCheckedListBox cblAdjustPriceCurrencies;
		private System.Windows.Forms.Button btnEditPriceAdjustSetting;
		private System.Windows.Forms.Panel pActionPrices;
        private System.Windows.Forms.CheckBox chkUseActionDiscountLimitOnActionPrice;
        private System.Windows.Forms.Label lblActionPricesRecalc;
        private System.Windows.Forms.RadioButton rbActionPriceRecalcDisabled;
        private System.Windows.Forms.RadioButton rbActionPriceRecalcEnabled;
        private AVGradientPanel pActionPricesLabel;
        private System.Windows.Forms.CheckBox chkActionPriceRecalcOnlyWithoutActionDiscount;
        private System.Windows.Forms.ComboBox cbPriceRecalcAfterMultiplicationMode;
        private System.Windows.Forms.CheckBox chkPriceRecalcAfterMultiplicationEnabled;
        private System.Windows.Forms.PictureBox pbRecalcWarning;
        private MKToolTip mkToolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrderState;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSendInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStateColor;
        private System.Windows.Forms.DataGridViewButtonColumn colEditOrderState;
        private CheckBox chkShippingVATRateByOrderedProducts;
        private CheckBox chkAutoUpdateExchangeRates;
        private ComboBox cbAutoExchangeRatesFrom;
        private Label lComponentDiscountApplyWay;
        private ComboBox cmbComponentDiscountApplyWay;
        private ComboBox cbAutoUpdatePeriod;
        private CheckBox chkIAmTaxPayerInEU;
        private CheckBox chkUseMinHistoricPriceAsCataloguePrice;
        private CheckBox chkMinHistoricPriceOnlyInEU;
        private CheckBox chkAlwaysUseBetterActionPrice;
        private CheckBox chkAlwaysUseBetterAmountPrice;
        private System.Windows.Forms.TabPage tpTempProductReservations;
        private System.Windows.Forms.Panel pnlReservations;
        private System.Windows.Forms.DataGridView dgProductReservations;
		private System.Windows.Forms.CheckBox chkReservationsEnabled;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnabled;
        private AVGradientPanel pnlReservationsCaption;
        private System.Windows.Forms.Panel pnlReservationGrid;
        /// <summary>
        /// Hidden together with toolStripReservations and toolStripOrderStates when ReadOnly is set
        /// true.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripDocNums;
        private System.Windows.Forms.ToolStripDropDownButton btnAdd;
        private System.Windows.Forms.ToolStripMenuItem btnUserText;
        private System.Windows.Forms.ToolStripMenuItem btnDateTime;
        private System.Windows.Forms.ToolStripMenuItem btnCustomerNumber;
        private System.Windows.Forms.ToolStripMenuItem btnOrderNumber;
        private System.Windows.Forms.ToolStripLabel lblIntoOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStrip toolStripReservations;
        private System.Windows.Forms.ToolStripButton tsBtnAddReservations;
        private System.Windows.Forms.ToolStripButton tsBtnRemoveReservations;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProducts;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValidity;
        private System.Windows.Forms.DataGridViewButtonColumn colSetting;
        #endregion
        
        public GlobalSetSectionSettings()
		{
            enableEvents = false;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Paints the control through an off-screen buffer, which cuts flicker while it
			// redraws.
			this.DoubleBuffered = true;

			// objekty z modulu cen, cilem je sjednotit format vypisu cen
			this.calcPrice = new CalcPrice(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.Currency, null);
			// Like the CalcPrice line above, this reads InstanceInfo.Infrastructure with no null
			// check, so the control can only be built once the infrastructure exists; prices are
			// then formatted in the active language's currency.
			this.level = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot();
			this.role = InstanceInfo.Infrastructure.BusinessCore.GetRole(EnumRole.ANONYMOUSROLE);
            // PayRules shows tPriceSettings, OrderSetting shows tOrderSettings and Reservations
            // shows tpTempProductReservations; Discounts keeps the tab control's default. At this
            // point _ShowSettingTab still holds its initializer value.
            switch (_ShowSettingTab)
            {
                case EnumSettingTab.PayRules:
                    this.tGlobalSetSectionSettings.SelectedTab = this.tPriceSettings;
                    break;
                case EnumSettingTab.OrderSetting:
                    this.tGlobalSetSectionSettings.SelectedTab = this.tOrderSettings;
                    break;
                case EnumSettingTab.Reservations:
                    this.tGlobalSetSectionSettings.SelectedTab = this.tpTempProductReservations;
                    break;
                default:
                    break;
            }
            
			// Localizes the control tree once before the explicit texts below are set, and again
			// after theming near the end.
			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // A missing right switches to ReadOnly here, before any texts are set, and also keeps
            // the ReadOnly getter true afterwards.
            _settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            if (!_settingChangeGranted)
                ReadOnly = true;

			// From here on, captions are set one by one from the language manager by numeric key,
			// each overwriting what the designer or the first LocalizeControl call put there.
			this.tPriceSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1618);
			this.tOrderSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1619);

			lDefaultCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1620);
			cbUsingBuyingPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1621);
			cbUsingRecommendedPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1622);


			// AVLabeledEdit takes its caption through LabelText rather than Text.
			this.leBuingPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1623);
			this.leRecommendedPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1624);

			bDefaultCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1625);

			this.gpDefaultDPHCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1626);
			this.gpRounding.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1628);
			this.gpMargins.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1627);

			this.lPriceRoundingType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1629);
			this.lOrderRoundingType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1656);
			this.lPriceRoundingMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1630);
			this.lOrderRoundingMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1640);

			this.lComponentDiscountApplyWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1631);
			
			this.gpDocumentNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1632);
            this.gpGeneralSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1638);

            this.leExpirationTime.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1639);
            this.leMinBuyingPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1645);
            this.cbCheckPriceVersusBuying.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1649);

			
			this.pcPreOrder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1730);
			this.chbPreOrderNotInStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1731); //předobjednat zboží v eshopu
			this.chbPreOrderPreparing.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1732); //vždy nabízet předobjednání zboží
			this.chbPaymentFreeByDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3915); //při objednávce s doručením .........

			// With any theme other than Standard, the five panels turn transparent so the themed
			// background shows through.
			if (ThemeColorManager.GetActiveTheme() != Enums.ComponentThemes.Standard)
			{
				pDefaultDPHCountry.BackColor = pMargins.BackColor = pRounding.BackColor = pDocumentNumber.BackColor = pGeneralSettings.BackColor = Color.Transparent;
			}

			// Captions of the numbering toolstrip: the add drop-down with its four items, its
			// label and delete, plus the mask, preview and settings labels.
			this.btnAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1928);
			this.lblIntoOrder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1929);
			this.btnDelete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1930);
			this.lblMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1931);
			this.lblPreview.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1933);
			this.lblSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1932);
			this.btnUserText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1934);
			this.btnDateTime.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1935);
			this.btnCustomerNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1936);
            this.btnOrderNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1937);

            // discounts
            this.chbIndividualPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2215);
            this.chbPriceGroup.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2216);
            leDiscountWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2217);
            // Items enter in this order, so SelectedIndex 0, 1 and 2 hold the strings for keys
            // 2218, 2223 and 2219; any code mapping indexes must follow this order, not the key
            // order.
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2218));
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2223));
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2219));
            leSpDiscountWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2220);
            // Only two choices here, at indexes 0 and 1.
            this.cbSpDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2221));
            this.cbSpDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2222));

			// Theming and the second localization run after all explicit texts and combo items are
			// in place.
			ThemeColorManager.ThemeForm(this);
			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // A double-click does not toggle the check mark.
            cblAdjustPriceCurrencies.CheckOnDoubleClick = false;
            cblAdjustPriceCurrencies.MeasureItem += cblAdjustPriceCurrencies_MeasureItem;

            // Cleared before adding, so the list holds exactly these two source names.
            cbAutoExchangeRatesFrom.Items.Clear();
            cbAutoExchangeRatesFrom.Items.Add("CNB");
            cbAutoExchangeRatesFrom.Items.Add("ECB");

            // Holds the enum values themselves, in Daily, Weekly, Monthly order, so SelectedItem
            // can be cast back to EnumRepeatPeriod.
            cbAutoUpdatePeriod.Items.Clear();
            cbAutoUpdatePeriod.Items.Add(Quaretix.InShop.Modules.PriceModule.PriceModule.EnumRepeatPeriod.Daily);
            cbAutoUpdatePeriod.Items.Add(Quaretix.InShop.Modules.PriceModule.PriceModule.EnumRepeatPeriod.Weekly);
            cbAutoUpdatePeriod.Items.Add(Quaretix.InShop.Modules.PriceModule.PriceModule.EnumRepeatPeriod.Monthly);

            // Last step: the flag turns true only after every control is filled.
            enableEvents = true;
        }
        private void cblAdjustPriceCurrencies_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Widens every item by the edit button's width plus 4 pixels, so with an 80-pixel
            // button each item grows by 84.
            e.ItemWidth += btnEditPriceAdjustSetting.Width + 4;
        }
 

		#region ISettingsInterface Members

        public string Description
        {
            get
            {
                // Picked anew on each read: the Reservations text comes from getText by key,
                // PayRules and everything else from the language manager, so Discounts gets the
                // same text as OrderSetting.
                switch (_ShowSettingTab)
                {
                    case EnumSettingTab.Reservations:
                        return getText("Reservations.Description");
                    case EnumSettingTab.PayRules:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(2233);
                    default:
                    case EnumSettingTab.OrderSetting:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(2232);
                }
            }
        }
            

		public System.Drawing.Image Image
		{
            get
            {
                // Picked anew on each read; Discounts falls to the default and shares the
                // Reservations image.
                switch (_ShowSettingTab)
                {
                    case EnumSettingTab.PayRules:
                        return Resources.pravidla_vypoctu_cen_nadpis; 
                    case EnumSettingTab.OrderSetting:
                        return Resources.cislovani_objednavek_nadpis;
                    case EnumSettingTab.Reservations:
                        return Resources.kostka;
                    default:
                        return Resources.kostka;
                }
            } 
		}

		public bool DataChanged
		{
			get
			{
				return dataChanged;
			}
		}
        #endregion

        /// <summary>
        /// Returns true when the element list holds an OrderNumber element plus the element its
        /// type needs; otherwise it shows an error dialog and returns false. Example: the elements
        /// UserText, OrderNumber of type NumberCounter and DateTime contain no NumberCounter
        /// element, so message 1961 appears and the result is false.
        /// </summary>
        private bool CheckOrderSettings()
        {
            //zadan cislovaci prvek?
            OrderNumberOrderNumber orderNumber = null;
            // Only the first OrderNumber element is taken; later ones are not checked.
            foreach(IOrderNumberElement element in this.orderNumberConstuctor.Elements )
            {
                if( element.ElementType == OrderNumberElementType.OrderNumber )
                {
                    // The cast assumes every element reporting OrderNumber is an
                    // OrderNumberOrderNumber; any other class throws InvalidCastException.
                    orderNumber = (OrderNumberOrderNumber)element;
                    break;
                }
            }

            // No OrderNumber element at all, including an empty list, fails before any type check.
            if( orderNumber == null )
            {
                // Title key 1959 is shared by all three failures; only the message key differs:
                // 1960 for no OrderNumber, 1961 for no counter, 1962 for no currency number.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1959), InstanceInfo.Infrastructure.LanguageManager.GetString(1960), MessageBoxButtons.OK, MessageBoxIcon.Error, InstanceInfo.Infrastructure.LanguageManager);
                return false;
            }
            
            // A counter-based order number needs a separate NumberCounter element somewhere in the
            // list.
            if( orderNumber.OrderNumberType == OrderNumberType.NumberCounter )
            {
                bool someNumberFound = false;
                // Scans the whole list again from the start, so the counter may stand before or
                // after the OrderNumber element.
                foreach(IOrderNumberElement element in this.orderNumberConstuctor.Elements )
                {
                    if( element.ElementType == OrderNumberElementType.NumberCounter )
                    {
                        someNumberFound = true;
                        break;
                    }
                }
                if( !someNumberFound )
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1959), InstanceInfo.Infrastructure.LanguageManager.GetString(1961), MessageBoxButtons.OK, MessageBoxIcon.Error, InstanceInfo.Infrastructure.LanguageManager);
                    return false;
                }
            }
            else if( orderNumber.OrderNumberType == OrderNumberType.CurrencyNumber )
            {
                // A currency-based order number needs a CurrencyNumber element, found the same
                // way.
                bool someCurrencyNumberFound = false;
                foreach (IOrderNumberElement element in this.orderNumberConstuctor.Elements)
                {
                    if (element.ElementType == OrderNumberElementType.CurrencyNumber)
                    {
                        someCurrencyNumberFound = true;
                        break;
                    }
                }
                if( !someCurrencyNumberFound )
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1959), InstanceInfo.Infrastructure.LanguageManager.GetString(1962), MessageBoxButtons.OK, MessageBoxIcon.Error, InstanceInfo.Infrastructure.LanguageManager);
                    return false;
                }
            }
            
            // Any other OrderNumberType passes with only the OrderNumber element present.
            return true;

        }
	}
}
