/*
 * Edits the loyalty module's settings: points earned for orders, buying items for points, common
 * options and tags, and the module's texts. The constructor builds the designer controls and the
 * data-exchange strip. It then adds the service status panel, which enables or disables the whole
 * content area, and loads a LoyaltySetting and shows it while events are locked. After that, each
 * user edit reaches a handler that runs only when the lock counter is zero. The handler copies the
 * controls back into Setting through acceptGainForOrderSetting or acceptBuyingForPointsSetting,
 * enables the save button as the unsaved-changes flag and redraws the matching example.
 * SaveSettings writes Setting, clears the flag and refreshes the module instance; ReloadSettings
 * discards edits by reading a new Setting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections.Generic;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Loyalty.Properties;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// The ControlName here is the same string that getText puts in front of every key it looks up.
    /// </summary>
    [Localisation(ControlName="LoyaltySettingsModuleControl")]
    public class ModuleControl : UserControl
	{
		/// <summary>
		/// Null from construction until the constructor creates it after UpdateGUI, and replaced by
		/// ReloadSettings. The accept methods return early while it is null. Most other handlers
		/// dereference it directly when unlocked, and both example recalculations always do, so
		/// they need it set.
		/// </summary>
		private LoyaltySetting Setting;
		/// <summary>
		/// Created in the constructor. Its state decides whether pnlContent, and with it every
		/// editing control, is enabled.
		/// </summary>
		private Quaretix.InShop.Designer.Codebooks.MSServiceStatusPanel msServiceStatusPanel;
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl tagGroupControl;
        private string _infoText; // kvůli užmatlané struktuře designeru je tato proměnná pro uložení výchozího nadpisu v záložce Gain
        /// <summary>
        /// Created in UpdateGUI and placed alone on the texts tab. Its save and change events are
        /// routed into SaveSettings and DataChanged.
        /// </summary>
        private TextGroupControl textGroupControl;

        /// <summary>
        /// Only UpdateGUI reads this, so assigning it after construction does not lock or unlock
        /// any control.
        /// </summary>
        public bool ReadOnly { get; set; }

		/// <summary>
		/// Lock events: use only in this source!
		/// </summary>
		private int _eventsLock = 0;
		private bool _dataChanged = false;
		/// <summary>
		/// The property paths LoadUserSetting asks FormPlacementManager to restore; the list holds
		/// only whether infoPanel1 is visible.
		/// </summary>
		private string[] _SaveProperties = { "infoPanel1.Visible" };

		/// <summary>
		/// The steps run in a fixed order: designer controls, access rights, data-exchange strip,
		/// status panel, z-order, and only then the settings, all under the event lock.
		/// </summary>
		public ModuleControl()
		{
			// Must come first, because every later step uses the controls it creates.
			InitializeComponent();

            // Must be set before UpdateGUI, which reads it.
            ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE|MANAGER.MARKETING.CHANGE");

			//toolbar pro aktualizaci skladu
			Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip toolbarStrip = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
			// The exchange strip is appended to toolStrip1, so it sits next to the save button
			// created by the designer.
			toolStrip1.Items.Add(toolbarStrip);

			// The structure is filled in below and handed to LoadStrips only after all its flags
			// and the strip's Infrastructure are set.
			Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure toolbarStripSyncStructure = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure();
			// Attached before LoadStrips, so pending edits are saved ahead of any sync or upload
			// started from the strip's buttons.
			toolbarStrip.BeforeAction += new System.EventHandler(this.BeforeAction);

			toolbarStripSyncStructure.DownloadAll = true;
			toolbarStripSyncStructure.SyncType = "WEBCONFIG";
			toolbarStripSyncStructure.UploadAll = true;
			toolbarStripSyncStructure.UploadChanges = true;
			toolbarStripSyncStructure.DownloadChanges = false;
			toolbarStripSyncStructure.SyncEnabled = false;
			// Assigned before LoadStrips, which runs next and receives the finished structure.
			toolbarStrip.Infrastructure = InstanceInfo.Infrastructure;

			toolbarStrip.LoadStrips(toolbarStripSyncStructure);

			// The panel is built for the current shop domain. Its handler is attached right after,
			// before the first manual call below.
			msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.Domain, "loyalty module", InstanceInfo.Infrastructure);
			this.msServiceStatusPanel.OnChangeState += new EventHandler(this.msServiceStatusPanel_OnChangeState);
			// Credentials for the status panel come from the shop's exchange account in ShopInfo.
			msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
			msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
			// Called once by hand so the content panel starts in the right enabled state before
			// the first state change.
			this.msServiceStatusPanel_OnChangeState(this, EventArgs.Empty);
			// Docked to the top and added after the designer's controls, so its place in the stack
			// comes from the BringToFront calls below.
			msServiceStatusPanel.Dock = DockStyle.Top;
			this.Controls.Add(msServiceStatusPanel);

			// Docked controls are laid out from the back of the z-order to the front. This order
			// stacks tpMain, the tool strip, the status panel and the info panel from the top
			// down, and pnlContent, brought to front last, fills what remains.
			tpMain.BringToFront();
			this.toolStrip1.BringToFront();
			msServiceStatusPanel.BringToFront();
			this.infoPanel1.BringToFront();
			this.pnlContent.BringToFront();

			// Everything below fills controls in code. Without the lock, their handlers would
			// write into Setting, which is still null while UpdateGUI runs, and would enable the
			// save button.
			lockEvents();
			// The finally block releases the lock even if loading throws, so later user edits are
			// not silently ignored.
			try
			{
				// Runs while Setting is still null. It only localises and configures controls,
				// under its own nested lock.
				UpdateGUI();

				//nastavení modulu
				Setting = new LoyaltySetting(InstanceInfo.Infrastructure.BusinessCore);

				//načtení uživatelské definice
				LoadUserSetting();

				//theme
				Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

				//zobrazení aktuální konfigurace
				ShowSettings();
				// Loading must not count as a change, so the save button starts disabled.
				setDataChanged(false);
			}
			finally
			{
				// Brings the counter back to zero, so from here on user edits reach Setting.
				unlockEvents();
			}
		}

		/// <summary>
		/// Editing is possible only after a successful install or data exchange; any other state
		/// disables the whole content panel.
		/// </summary>
		private void msServiceStatusPanel_OnChangeState(object sender, EventArgs e)
		{
			// With no panel, pnlContent keeps whatever Enabled state it already has.
			if (msServiceStatusPanel != null)
				this.pnlContent.Enabled = msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.InstallSuccess
					|| msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.ExchangeDataSuccess;
		}

		/// <summary>
		/// Znova přečte nastavení (po importu modulu)
		/// </summary>
		public void ReloadSettings()
		{
			// Everything below is filled in code, so the lock keeps handlers from writing the
			// reloaded values back or enabling the save button.
			lockEvents();
			try
			{
				// A fresh LoyaltySetting is read, discarding any unsaved edits, and the save
				// button is reset to match.
				Setting = new LoyaltySetting(InstanceInfo.Infrastructure.BusinessCore);
				ShowSettings();
				setDataChanged(false);
                // Tags are reloaded together with the settings, so the common tab matches the
                // freshly read data.
                tagGroupControl1.LoadTags();

                // The texts control is refreshed last, still under the lock, so its reload does
                // not count as a user change.
                if(textGroupControl != null) {
                    textGroupControl.LoadTexts(null);
                    textGroupControl.UpdateTexts();
                }
			}
			finally
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Load user properties: half-transparent cover, etc.
		/// </summary>
		private void LoadUserSetting()
		{
			// Restores only the properties listed in _SaveProperties.
			InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, _SaveProperties);
		}

		/// <summary>
		/// Save user properties
		/// </summary>
		private void SaveUserSetting()
		{
			// Unlike LoadUserSetting, no property list is passed here.
			InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);
		}

		/// <summary>
		/// Před exportem nebo importem dat modulu
		/// </summary>
		private void BeforeAction(object sender, EventArgs e)
		{
			// Before a sync or an upload, pending edits are saved without asking, so the server
			// gets what is on screen. Other strip buttons, and the case with nothing to save, pass
			// through.
			if (
				sender != null &&
				sender is ToolStripButton &&
				this.btnSaveChanges.Enabled &&
				((((sender as ToolStripButton).Name == "tsSync") || ((sender as ToolStripButton).Name == "tsUploadAll"))
				  || ((sender as ToolStripButton).Name == "tsUploadChanges")))
				this.SaveSettings(true);
		}

		/// <summary>
		/// Ukládání nastavení
		/// </summary>
		/// <param name="force">
		/// True = Uložit bez ptaní. 
		/// False = Uložit, pokud je povolen button a uživatel souhlasí.
		/// </param>
		public bool SaveSettings(bool force)
		{
			//save user settings
			SaveUserSetting();

			// With force false, this returns false when nothing has changed or the user answers
			// anything but Yes. The user layout settings above are saved in every case.
			if (!force)
			{
				// The save button's Enabled state is the unsaved-changes flag, so a disabled
				// button means there is nothing to ask about.
				if (btnSaveChanges.Enabled)
				{
					//pokud jsou modifikovaná data ptáme se zda je uložit
					string msg = getText("msgQuerySaveChanges");
					// The message and caption come through getText, so both are empty strings when
					// no language manager is present.
					string title = getText("captionQuerySaveChanges");
					if (
						MessageBox.Show(
								msg, title,
								MessageBoxButtons.YesNo, MessageBoxIcon.Question
							)
							!= DialogResult.Yes)
						return false;
				}
				else
					return false;
			}

			//uložit
			Setting.SaveSetting();
			// After a successful write the flag and the button are cleared together.
			setDataChanged(false);

			//the settings of this module were changed - refresh information about it
			(InstanceInfo.ModuleInstance as LoyaltySettingsModule).Refresh();
			// True only when Setting.SaveSetting ran, whether forced or confirmed by the user.
			return true;
		}

		#region public properties

		public string Title
		{
			get { return this.tpMain.Text; }
			// The title also fills the description label.
			set { tpMain.Text = value; lblTabDesc.Text = value; }
		}

        /// <summary>
        /// The subtitle label sits inside the tpMain header panel, next to its text.
        /// </summary>
        public string Subtitle {
            get { return lblSubtitle.Text; }
            set { lblSubtitle.Text = value; }
        }

		public string Infotext
		{
			get { return this.infoPanel1.Text; }
			// The text is also kept in _infoText so tabMain_Selected can restore it.
			set { this._infoText = value; this.infoPanel1.Text = value; }
		}

		#endregion

		/// <summary>
		/// Aktualizace vzhledu GUI
		/// </summary>
		private void UpdateGUI()
		{
			//Lokalizace
			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // This value is replaced inside the locked block below before any edit receives it.
            String priceFormat = "{0} Kč";

            // Infrastructure must be set before LoadTags, which runs two lines later.
            tagGroupControl1.Infrastructure = InstanceInfo.Infrastructure;
            // The tag control is handed the shared info panel and can write into it;
            // tabMain_Selected puts the default text back.
            tagGroupControl1.InfoPanel = infoPanel1;
            tagGroupControl1.LoadTags();

            // It uses the same group name, Loyalty, as tagGroupControl1.TagGroupID in the
            // designer.
            textGroupControl = new TextGroupControl("Loyalty");
            // Dock starts as None and is set to Fill only after the control is in tpTexts, as the
            // later note requires.
            textGroupControl.Dock = DockStyle.None;
            // The texts tab is emptied so only the control created here is in it.
            tpTexts.Controls.Clear();

            // Both events are attached before the control is shown. A text edit marks this screen
            // as changed, and a save from the texts tab goes through SaveSettings(false).
            textGroupControl.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(textGroupControl_DataChangedEvent);
            textGroupControl.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(textGroupControl_SaveTextEvent);

            tpTexts.Controls.Add(textGroupControl);

            // dock musi být přesně až po zařazení do kolekce controls, jinak nebude ovládací prvek korektně zarovnán
            textGroupControl.Dock = DockStyle.Fill;

            // The edits' TextChanged handlers write into Setting; the lock keeps them from acting
            // while the formats are replaced.
            lockEvents();
			// The finally block releases this nested lock even if reading the default currency
			// throws.
			try
			{
                // "{0}" is passed as the price so the placeholder survives for the currency edits.
                // For example, a format of "{0} {1}" with the symbol "€" gives "{0} €".
                priceFormat = String.Format(InstanceInfo.Infrastructure.DefaultCurrency.PriceWithCurrencyFormat, "{0}", InstanceInfo.Infrastructure.DefaultCurrency.Symbol);
                // Only these four money edits take the currency format; the points edits get
                // theirs from updatePointsFormat.
                ceRateForGain.CurrencyFormat = priceFormat;
                ceExamplePrice.CurrencyFormat = priceFormat;
                ceRateForBuying.CurrencyFormat = priceFormat;
                ceBuyingExampleProductPrice.CurrencyFormat = priceFormat;
			}
			finally
			{
				// Lowers the counter by one; the constructor's outer lock stays held until its own
				// finally.
				unlockEvents();
			}

            // ReadOnly is set in the constructor before this call. Pages are disabled one by one
            // because chkModuleEnabled_CheckedChanged sets tabMain.Enabled itself whenever the
            // module is on.
            if (ReadOnly) {
                textGroupControl.ReadOnly = true;
                tagGroupControl1.ReadOnly = true;
                // The module switch is disabled as well, so a read-only user cannot turn the
                // module on or off.
                this.chkModuleEnabled.Enabled = false;
                foreach (TabPage page in tabMain.TabPages) {
                    page.Enabled = false;
                }
            }

        }

        /// <summary>
        /// Saving from the texts tab asks for confirmation and does nothing when there are no
        /// pending changes.
        /// </summary>
        private void textGroupControl_SaveTextEvent(object sender) {
            SaveSettings(false);
        }

        private void textGroupControl_DataChangedEvent(object sender) {
            // DataChanged does nothing while events are locked, so text changes made during
            // loading are not counted.
            DataChanged();
        }

		/// <summary>
		/// Fills every control from Setting under a nested lock. The module switch comes first,
		/// then automatic account creation, the gain panel, the buying panel and finally both
		/// examples.
		/// </summary>
		private void ShowSettings()
		{
			lockEvents();
			try
			{
				// Under the lock, the handlers this assignment raises only adjust enabled states
				// and fonts.
				chkModuleEnabled.Checked = this.Setting.ModuleEnabled;
				// Setting Checked to the value it already holds raises no CheckedChanged, so the
				// handler is called directly. This brings dependent enabled states, tabMain and
				// fonts in line; under the lock it touches only the controls.
				chkModuleEnabled_CheckedChanged(this, EventArgs.Empty);

				chkAutoCreateAccount.Checked = this.Setting.AutoCreateAccount;
				chkAutoCreateAccount_CheckedChanged(this, EventArgs.Empty);
                
                // Both helpers run inside this method's lock, so the value changes they make do
                // not reach the accept methods.
                showGainForOrderSetting();
                showBuyingForPointsSetting();

                // The examples are recomputed without the bold highlight, so loading does not
                // flash the results.
                recalculateGainExample(false);
                recalculateBuyingExample(false);
			}
			finally
			{
				unlockEvents();
			}
		}

        /// <summary>
        /// Runs only inside ShowSettings' lock. Assigning each control raises its handler, but only
        /// the enabling and font parts act; the writes into Setting are skipped.
        /// </summary>
        private void showGainForOrderSetting() {
            GainForOrderSetting setting = this.Setting.GainForOrderSetting;

            // Both checkboxes are set before the gain handler is called. The designer starts the
            // second one checked with its controls enabled, so only a change to unchecked raises
            // its handler to disable them.
            chkPointsGainForOrderEnabled.Checked = setting.Enabled;
            chkCalculatePointsGainFromOrderPrice.Checked = setting.CalculateFromOrderPriceEnabled;
            chkPointsGainForOrderEnabled_CheckedChanged(this, EventArgs.Empty);

            // This raises OnValueChanged and TextChanged on the edit, and both handlers are gated
            // by the lock.
            ceAddXPoints.Value = setting.MainRateMultiple;
            ceRateForGain.Value = setting.MainRate;
            // Combos start at index -1 from the designer, so these helpers give each one its first
            // real selection.
            showOrderPointsSubmitting(setting.OrderPointsSubmitting);
            showOrderPriceWithVat(setting.OrderPriceWithVat);
            showRoundType(cbOrderGainRoundType, setting.RoundType);
            chkCancelPointsWhenCancellingOrder.Checked = setting.CancelPointsWhenCancellingOrder;
            chkCancelPointsWhenUnexecutableOrder.Checked = setting.CancelPointsWhenUnexecutableOrder;

            showCustomerCoefficientUsage(setting.CustomerCoefficientUsage);
            chkAlwaysRoundPointsToInt.Checked = setting.AlwaysRoundPointsToInt;
            
            // Called with the bold highlight, so the first gain result is marked even when
            // loading.
            recalculateGainExample();
        }

        /// <summary>
        /// Values other than the two listed leave the combo's selection as it was.
        /// </summary>
        private void showCustomerCoefficientUsage(CustomerCoefficientUsageEnum value) {
            switch (value) {
                case CustomerCoefficientUsageEnum.None:
                    cbCustomerCoefficientUsage.SelectedIndex = 0;
                    break;
                case CustomerCoefficientUsageEnum.GainForOrder:
                    cbCustomerCoefficientUsage.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// The index comes from getRoundTypeIndex, so a value it does not know shows as Floor, at
        /// index 0.
        /// </summary>
        private void showRoundType(ComboBox combo, EnumRoundType value) {
            combo.SelectedIndex = getRoundTypeIndex(value);
        }

        /// <summary>
        /// Must mirror getRoundType: index 0 is Floor, 1 is Ceiling, and any other value shows as
        /// Floor.
        /// </summary>
        private int getRoundTypeIndex(EnumRoundType value) {
            int index = 0;
            switch (value) {
                case EnumRoundType.Ceiling:
                    index = 1;
                    break;
                case EnumRoundType.Floor:
                    index = 0;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Index 1 means with VAT, the same mapping that getOrderPriceWithVat reads back.
        /// </summary>
        private void showOrderPriceWithVat(bool value) {
            if (value)
                cbFromOrderPriceWithVat.SelectedIndex = 1;
            else
                cbFromOrderPriceWithVat.SelectedIndex = 0;
        }

        /// <summary>
        /// A value other than the two listed shows as index 0, the immediate choice.
        /// </summary>
        private void showOrderPointsSubmitting(OrderPointsSubmittingEnum value) {
            int index = 0;
            switch (value) {
                case OrderPointsSubmittingEnum.Immediatelly:
                    index = 0;
                    break;
                case OrderPointsSubmittingEnum.WhenExecuting:
                    index = 1;
                    break;
            }

            cbOrderPointsSubmitting.SelectedIndex = index;
        }

        /// <summary>
        /// Returns without effect while Setting is still null.
        /// </summary>
        private void acceptGainForOrderSetting() {
            if (this.Setting == null)
                return;
            GainForOrderSetting setting = this.Setting.GainForOrderSetting;

            // Every gain control is read each time, so one handler firing stores the whole panel's
            // current state, not just the control that changed.
            setting.Enabled = chkPointsGainForOrderEnabled.Checked;
            setting.CalculateFromOrderPriceEnabled = chkCalculatePointsGainFromOrderPrice.Checked;
            setting.MainRateMultiple = ceAddXPoints.Value;
            setting.MainRate = ceRateForGain.Value;
            // The same field is also written by cbOrderPointsSubmitting_SelectedIndexChanged,
            // which is not gated by the lock.
            setting.OrderPointsSubmitting = getOrderPointsSubmitting(cbOrderPointsSubmitting.SelectedIndex);
            setting.OrderPriceWithVat = getOrderPriceWithVat(cbFromOrderPriceWithVat.SelectedIndex);
            // Rounding is always switched on from this screen; only its direction is editable.
            setting.PointsRoundingEnabled = true;
            setting.RoundType = getRoundType(cbOrderGainRoundType.SelectedIndex);
            setting.CancelPointsWhenCancellingOrder = chkCancelPointsWhenCancellingOrder.Checked;
            setting.CancelPointsWhenUnexecutableOrder = chkCancelPointsWhenUnexecutableOrder.Checked;

            // The combo index goes through getCustomerCoefficientUsage, which turns any index
            // other than 0 into GainForOrder.
            setting.CustomerCoefficientUsage = getCustomerCoefficientUsage(cbCustomerCoefficientUsage.SelectedIndex);
            setting.AlwaysRoundPointsToInt = chkAlwaysRoundPointsToInt.Checked;
        }

        /// <summary>
        /// Index 0 is None; every other index, including -1, is GainForOrder.
        /// </summary>
        private CustomerCoefficientUsageEnum getCustomerCoefficientUsage(int index) {
            if (index == 0)
                return CustomerCoefficientUsageEnum.None;
            return CustomerCoefficientUsageEnum.GainForOrder;
        }

        /// <summary>
        /// Any index but 1, including -1 for no selection, gives Floor.
        /// </summary>
        private EnumRoundType getRoundType(int index) {
            switch (index) {
                case 1: return EnumRoundType.Ceiling;
                default: return EnumRoundType.Floor;
            }
        }

        /// <summary>
        /// Only index 1 means with VAT; -1 or any other index counts as without.
        /// </summary>
        private bool getOrderPriceWithVat(int index) {
            switch (index) {
                case 0: return false;
                case 1: return true;
            }
            return false;
        }

        /// <summary>
        /// Index 0 maps to Immediatelly; any other index, including -1, maps to WhenExecuting.
        /// </summary>
        private OrderPointsSubmittingEnum getOrderPointsSubmitting(int index) {
            switch (index) {
                case 0: return OrderPointsSubmittingEnum.Immediatelly;
                default: return OrderPointsSubmittingEnum.WhenExecuting;
            }
        }

        /// <summary>
        /// Shared handler: the rounding checkbox, the coefficient and rounding combos, the VAT
        /// combo and the rate edit are all wired to it in InitializeComponent.
        /// </summary>
        private void ceAddXPoints_ValueChanged(object sender, EventArgs e) {
            // Only user edits get through; changes made in code while locked are ignored here.
            if (_eventsLock == 0) {
                // Setting is updated before the example is redrawn, because recalculateGainExample
                // reads GainForOrderSetting from Setting.
                acceptGainForOrderSetting();
                DataChanged();
                recalculateGainExample();
            }
        }

        /// <summary>
        /// The plain call always requests the bold highlight.
        /// </summary>
        private void recalculateGainExample() {
            recalculateGainExample(true);
        }

        private void recalculateGainExample(bool markup) {
            // The lock keeps handlers reached by the value assignments below from writing into
            // Setting or marking data as changed.
            lockEvents();
            try {
                // Setting is used without a null check, so this must only run once Setting exists.
                // The designer sets the example edits' values before attaching their handlers.
                GainForOrderSetting gainSetting = this.Setting.GainForOrderSetting;
                double price = ceExamplePrice.Value;
                // The first example uses coefficient 1. The second uses numCoef, which the
                // designer keeps at 0.01 or more, starting at 2.0 and moving in steps of 0.1.
                double points1 = getGainForPrice(gainSetting, price, 1);
                // Setting the value raises the edit's TextChanged, whose handler rebuilds its
                // points format.
                ceGainExamplePoints1.Value = points1;

                // The label mirrors the display text of the chosen VAT option.
                lblExample2.Text = cbFromOrderPriceWithVat.Text;

                // numCoef is a decimal control, so its value is converted for the calculation. For
                // example, the starting 2.0 becomes 2.0 as a double.
                double coef = (double) numCoef.Value;
                double points2 = getGainForPrice(gainSetting, price, coef);
                ceGainExamplePoints2.Value = points2;

                // Only the first result is highlighted; the coefficient result is updated without
                // bold.
                if (markup) {
                    markupExampleResult(this.ceGainExamplePoints1);
                }
            }
            finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// Disabling first restarts the 1500 ms interval, so the result stays bold for 1.5 s after
        /// the latest change. timer1_Tick reads the control back from Tag.
        /// </summary>
        private void markupExampleResult(Control ctrl) {
            timer1.Enabled = false;
            ctrl.Font = new Font(ctrl.Font, FontStyle.Bold);
            timer1.Tag = ctrl;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Public and static so the gain calculation can be used without an instance; it only
        /// forwards to GainForOrderSetting.
        /// </summary>
        public static double getGainForPrice(GainForOrderSetting GainForOrderSetting, double price, double customerCoeff) {
            double result = GainForOrderSetting.getGainForPrice(price, customerCoeff);
            return result;
        }

        /// <summary>
        /// Events are locked by a counter, so locks nest. Each lockEvents needs a matching
        /// unlockEvents, usually in a finally block. Handlers act only while the count is zero,
        /// which keeps the programmatic filling of controls from writing back into Setting or
        /// marking data as changed.
        /// </summary>
        private void lockEvents() {
            this._eventsLock++;
        }

        /// <summary>
        /// The counter never drops below zero, so an extra unlock cannot leave handlers switched
        /// off for the next lock.
        /// </summary>
        private void unlockEvents() {
            if (this._eventsLock > 0)
                this._eventsLock--;
        }

        /// <summary>
        /// This only redraws the example and is not gated, so it also runs when the price is set in
        /// code. It never calls DataChanged.
        /// </summary>
        private void ceExamplePrice_OnValueChanged(object sender, EventArgs e) {
            recalculateGainExample();
        }

		private void chkModuleEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// tabMain's Enabled state below follows the checkbox even while locked, so the direct
			// call from ShowSettings keeps it in sync.
			if (_eventsLock == 0)
			{
				// This write and the one after it happen only on a real user change; loading skips
				// both.
				this.Setting.ModuleEnabled = this.chkModuleEnabled.Checked;
				DataChanged();
			}

			//povolení či zakázání panelu s nastavením
			tabMain.Enabled = chkModuleEnabled.Checked;
		}

		private void chkPointsGainForOrderEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// Enabling and font changes run regardless of the lock, so ShowSettings can call this
			// handler directly to sync them.
			bool chkd = chkPointsGainForOrderEnabled.Checked;

			//povolení či zakázání ovládacích prvků v panelu tpPointsGain
			lblOrderPointsSubmitting.Enabled = chkd;
			// Disabling the gradient panel also disables every control inside it, including the
			// example panel.
			cbOrderPointsSubmitting.Enabled = chkd;
            chkCancelPointsWhenCancellingOrder.Enabled = chkd;
            chkCancelPointsWhenUnexecutableOrder.Enabled = chkd;
            this.gpPointsGainFromOrderPrice.Enabled = chkd;
            if(chkd)
                this.chkPointsGainForOrderEnabled.Font = new Font(this.chkPointsGainForOrderEnabled.Font, FontStyle.Bold);
            else
                this.chkPointsGainForOrderEnabled.Font = new Font(this.chkPointsGainForOrderEnabled.Font, FontStyle.Regular);

			// The controls' state is updated first, and the settings are stored only when the user
			// made the change.
			if (_eventsLock == 0)
			{
                acceptGainForOrderSetting();
                DataChanged();
			}
		}

		/// <summary>
		/// Under the lock this handler does nothing at all, so ShowSettings' direct call has no
		/// effect beyond reading the value.
		/// </summary>
		private void chkAutoCreateAccount_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsLock == 0)
			{
				this.Setting.AutoCreateAccount = this.chkAutoCreateAccount.Checked;
				DataChanged();
			}
		}

		/// <summary>
		/// Událo se do GUI změna dat, je nutné umožnit ukládání modifikovaných dat
		/// </summary>
		private void DataChanged()
		{
			// Ignored while locked, so values set during loading never count as user changes.
			if (_eventsLock == 0)
				setDataChanged(true);
		}

		private void setDataChanged(bool value)
		{
			// Only this method writes the field; the rest of the control reads the save button.
			this._dataChanged = value;
			// The save button's Enabled state doubles as the unsaved-changes flag. SaveSettings
			// and BeforeAction read the button, not _dataChanged.
			this.btnSaveChanges.Enabled = value;
		}

		private void btnSelectLevel_Click(object sender, EventArgs e)
		{
            // Stays null when no department is stored, so the dialog opens with nothing
            // preselected.
            Level selectedDepartment = null;
			// An empty stored department opens the dialog with nothing preselected. Only
			// Department levels can be chosen, and a null result leaves everything unchanged.
			if (!string.IsNullOrEmpty(this.Setting.BuyingForPointsSetting.SelectedDepartment))
                selectedDepartment = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(Setting.BuyingForPointsSetting.SelectedDepartment);

			// The first argument is null. The list limits the choice to levels of type Department.
			Level l = CategorySelectorHelper.ShowDialog(null, selectedDepartment,
                new List<EnumLevelType>() { EnumLevelType.Department });

            if (l != null) {
                // Setting the text raises avleNewLevelParentLevel_TextChanged, which resets the
                // field's colour and the unselect button.
                this.avleNewLevelParentLevel.Text = l.Name;
                this.toolTip1.SetToolTip(this.avleNewLevelParentLevel, l.LevelPath);
                // The level's UniqueID is stored, and it is read back through GetLevelByExternalID
                // when the dialog opens again and when settings are shown.
                this.Setting.BuyingForPointsSetting.SelectedDepartment = l.UniqueID;
                // Set after the text change, so the unselect button ends enabled whatever the
                // TextChanged handler decided.
                this.btnUnselectLevel.Enabled = true;
                DataChanged();
            }
		}

		private void btnUnselectLevel_Click(object sender, EventArgs e)
		{
			// Clearing the text runs avleNewLevelParentLevel_TextChanged, which highlights the
			// empty field and disables this button when the department range is selected.
			this.avleNewLevelParentLevel.Text = string.Empty;
			// Cleared directly on the setting, because acceptBuyingForPointsSetting never touches
			// SelectedDepartment.
			this.Setting.BuyingForPointsSetting.SelectedDepartment = string.Empty;
			DataChanged();
		}

		private void chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged(object sender, EventArgs e)
		{
			// Only the restriction is considered here; chbBuyItemsForPointsEnabled_CheckedChanged
			// combines it with the enabled state.
			this.panelBuyingPriceCalculation.Enabled = !this.chbBuyingOnlyItemsWithPriceInPoints.Checked;

			// Only a user change stores the setting and redraws the example; under the lock only
			// the panel's Enabled state follows.
			if (_eventsLock == 0)
			{
                // Setting is updated before the example is recomputed, because
                // recalculateBuyingExample reads BuyingForPointsSetting.
                acceptBuyingForPointsSetting();
				DataChanged();
                recalculateBuyingExample();
			}
		}

		private void cbBuyingItemsRange_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A user change goes into Setting first, so the visibility and explanation below
			// already see the new range.
			if (_eventsLock == 0)
			{
				acceptBuyingForPointsSetting();
				DataChanged();
			}

            // Visibility and the explanation follow the value in Setting, not the combo index.
            // While locked, Setting is not updated, so they show the stored value.
            panelRangeDetail.Visible = (this.Setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment);
			// The key is built from the enum name, e.g. "BuyingItemsRangeExplanation.AllItems",
			// which getText prefixes with "LoyaltySettingsModuleControl.".
			lblItemsRangeExplanation.Text = getText("BuyingItemsRangeExplanation." 
				+ this.Setting.BuyingForPointsSetting.ItemsRange.ToString());
		}

		private string getText(string key)
		{
			// Without a language manager, every text is an empty string.
			if (InstanceInfo.Infrastructure.LanguageManager != null)
			{
				// The key gets the control's prefix, so "lblBuyingExample2" is looked up as
				// "LoyaltySettingsModuleControl.lblBuyingExample2".
				return (InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModuleControl." + key));
			}
			else
				return string.Empty;
		}


        /// <summary>
        /// Reads every buying control each time. A handler for any one of them therefore stores the
        /// whole panel, plus the free-delivery flag kept on Setting.
        /// </summary>
        private void acceptBuyingForPointsSetting() {
            if (this.Setting == null)
                return;
            BuyingForPointsSetting setting = this.Setting.BuyingForPointsSetting;

            setting.Enabled = chbBuyItemsForPointsEnabled.Checked;
            // The index goes through getBuyingItemsRange, so a combo with no selection (-1) stores
            // OnlyMarkedItems.
            setting.ItemsRange = getBuyingItemsRange(cbBuyingItemsRange.SelectedIndex);
            // Price rounding is always switched on; only the direction is chosen here.
            setting.PriceRoundingEnabled = true;
                
            // Index 0 of cbPriceInPointsCalculateFrom is the catalogue price, and index 1 of
            // cbProductPriceWithVat is the price with VAT.
            setting.PriceInPointsCalculateFromCataloguePrice = (cbPriceInPointsCalculateFrom.SelectedIndex == 0);
            setting.OnlyItemsWithPriceInPoints = chbBuyingOnlyItemsWithPriceInPoints.Checked;
            setting.FromPriceWithVat = (cbProductPriceWithVat.SelectedIndex == 1);
            // The multiple and the rate go to the setting as shown in the edits, with no
            // conversion here.
            setting.RateMultiple = cePriceInPointsMultiple.Value;
            setting.Rate = ceRateForBuying.Value;
            // The same index mapping as the gain rounding combo: 1 is Ceiling, anything else is
            // Floor.
            setting.RoundType = getRoundType(cbRoundTypeForBuying.SelectedIndex);
            setting.MinPriceInPoints = ceBuyingMinPriceInPoints.Value;
            setting.SaleForbiddenEnabled = chkSaleForbiddenEnabled.Checked;
            setting.ShowHiddenCatalogueItems = chkShowHiddenCatalogueItems.Checked;
            // Free delivery is stored on the LoyaltySetting, not on BuyingForPointsSetting.
            // SelectedDepartment is not written here; only the select and unselect buttons change
            // it.
            this.Setting.FreeDeliveryOnProductForPoints = chkFreeDeliveryOnProductForPoints.Checked;
        }

		/// <summary>
		/// Indexes follow the combo items; anything outside 0 to 2 falls back to OnlyMarkedItems.
		/// </summary>
		private BuyingForPointsSetting.BuyingItemsRangeEnum getBuyingItemsRange(int index)
		{
			switch (index)
			{
				case 0: return BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems;
				case 1: return BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems;
				case 2: return BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment;
				default: return BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems;
			}
		}

        /// <summary>
        /// Runs only inside ShowSettings' lock. Handlers raised by the assignments update enabled
        /// states, but do not store values or mark changes.
        /// </summary>
        private void showBuyingForPointsSetting() {
            BuyingForPointsSetting buyingSetting = this.Setting.BuyingForPointsSetting;

            // The checkbox is set and then its handler is called directly. Setting Checked to its
            // current value raises nothing, and the direct call still brings the dependent
            // controls' enabled states and font in line.
            this.chbBuyItemsForPointsEnabled.Checked = buyingSetting.Enabled;
            this.chbBuyItemsForPointsEnabled_CheckedChanged(this, EventArgs.Empty);
            
            // Comes before the price options, so panelRangeDetail and the department field are set
            // up before the panels below are enabled or disabled.
            this.showBuyingItemsRange(buyingSetting);

            // Index 0 is the catalogue price and index 1 the customer price, the inverse of what
            // acceptBuyingForPointsSetting reads.
            if (buyingSetting.PriceInPointsCalculateFromCataloguePrice)
                this.cbPriceInPointsCalculateFrom.SelectedIndex = 0;
            else
                this.cbPriceInPointsCalculateFrom.SelectedIndex = 1;

            // Called directly after the value is set, so the price-calculation panel follows the
            // restriction even when Checked did not change.
            this.chbBuyingOnlyItemsWithPriceInPoints.Checked = buyingSetting.OnlyItemsWithPriceInPoints;
            this.chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged(this, EventArgs.Empty);

            if (buyingSetting.FromPriceWithVat)
                this.cbProductPriceWithVat.SelectedIndex = 1;
            else
                this.cbProductPriceWithVat.SelectedIndex = 0;

            // Setting these values raises OnValueChanged on the edits, and the shared handler is
            // gated, so nothing is written back.
            this.cePriceInPointsMultiple.Value = buyingSetting.RateMultiple;
            this.ceRateForBuying.Value = buyingSetting.Rate;
            this.showRoundType(cbRoundTypeForBuying, buyingSetting.RoundType);
            this.ceBuyingMinPriceInPoints.Value = buyingSetting.MinPriceInPoints;
            this.chkShowHiddenCatalogueItems.Checked = buyingSetting.ShowHiddenCatalogueItems;
            this.chkSaleForbiddenEnabled.Checked = buyingSetting.SaleForbiddenEnabled;
            this.chkFreeDeliveryOnProductForPoints.Checked = this.Setting.FreeDeliveryOnProductForPoints;
            // The example is drawn with the highlight once the panel is filled.
            recalculateBuyingExample();
        }

        private void showBuyingItemsRange(BuyingForPointsSetting buyingSetting) {

            switch (buyingSetting.ItemsRange) {
                case BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems:
                    cbBuyingItemsRange.SelectedIndex = 0;
                    break;
                case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems:
                    cbBuyingItemsRange.SelectedIndex = 1;
                    break;
                case BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment:
                    cbBuyingItemsRange.SelectedIndex = 2;
                    // Only the department range shows the selected department; for other ranges
                    // the field keeps its previous text.
                    showSelectedDepartment(buyingSetting);
                    break;
            }
        }

        /// <summary>
        /// Resets the field, its tooltip and the unselect button, then fills them only when the
        /// stored department resolves to a level.
        /// </summary>
        private void showSelectedDepartment(BuyingForPointsSetting buyingSetting) {
            // The field is cleared first, so a department that no longer resolves shows empty and
            // avleNewLevelParentLevel_TextChanged highlights it.
            this.avleNewLevelParentLevel.Text = string.Empty;
            this.toolTip1.SetToolTip(this.avleNewLevelParentLevel, null);
            this.btnUnselectLevel.Enabled = false;
            if (buyingSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment) {
                panelRangeDetail.Visible = true;

                // The stored identifier is looked up as an external ID. A null result leaves the
                // field empty and the unselect button disabled.
                Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(buyingSetting.SelectedDepartment);
                if (level != null) {
                    this.avleNewLevelParentLevel.Text = level.Name;
                    this.toolTip1.SetToolTip(this.avleNewLevelParentLevel, level.LevelPath);
                    this.btnUnselectLevel.Enabled = true;
                }
            }
            else
                panelRangeDetail.Visible = false;
        }

        /// <summary>
        /// The setting is stored first; the controls' enabled states below are then set from the
        /// checkbox in every case.
        /// </summary>
        private void chbBuyItemsForPointsEnabled_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }

            bool chkd = chbBuyItemsForPointsEnabled.Checked;
            if (chkd)
                chbBuyItemsForPointsEnabled.Font = new Font(chbBuyItemsForPointsEnabled.Font, FontStyle.Bold);
            else
                chbBuyItemsForPointsEnabled.Font = new Font(chbBuyItemsForPointsEnabled.Font, FontStyle.Regular);

            // These controls follow the checkbox directly; the price panel also depends on the
            // restriction checkbox below.
            lblBuyingItemsRange.Enabled = chkd;
            cbBuyingItemsRange.Enabled = chkd;
            panelRangeDetail.Enabled = chkd;
            chbBuyingOnlyItemsWithPriceInPoints.Enabled = chkd;
            // Price calculation is editable only when buying for points is on and buying is not
            // restricted to items with their own points price.
            panelBuyingPriceCalculation.Enabled = chkd && (!chbBuyingOnlyItemsWithPriceInPoints.Checked);
        }

		/// <summary>
		/// The plain call always requests the bold highlight.
		/// </summary>
		private void recalculateBuyingExample()
		{
            recalculateBuyingExample(true);
        }

		private void recalculateBuyingExample(bool markup)
		{
			// The lock keeps handlers raised by the example assignments from storing values or
			// marking data as changed.
			lockEvents();
			try
			{
				// Setting is used without a null check, so this needs Setting to exist.
				BuyingForPointsSetting buyingSetting = this.Setting.BuyingForPointsSetting;
				double price = ceBuyingExampleProductPrice.Value;

				// Picks the text for the example sentence according to the stored price source,
				// not the current combo index.
				string priceType;
				if (buyingSetting.PriceInPointsCalculateFromCataloguePrice)
					priceType = getText("CataloguePriceInExample");
				else
					priceType = getText("CustomerPriceInExample");

				// The "lblBuyingExample2" text carries a {0} placeholder for the price type.
				lblBuyingExample2.Text = string.Format(getText("lblBuyingExample2"), priceType);
				// The points price comes from BuyingForPointsSetting itself, so the example uses
				// the values stored by the latest accept.
				double pointsPrice = buyingSetting.getPriceInPointsForPrice(price);
				ceBuyingExamplePriceInPoints.Value = pointsPrice;

				// Mirrors the VAT option's display text, with a comma that continues the example
				// sentence.
				this.lblBuyingExample3.Text = this.cbProductPriceWithVat.Text + ",";
                // Restarts the shared timer, so a previous highlight on the gain example is never
                // reset to regular by it.
                if (markup) markupExampleResult(this.ceBuyingExamplePriceInPoints);
			}
			finally
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Shared handler for the buying panel: the minimum price, points multiple, rate, rounding
		/// type and VAT combo are also wired to it.
		/// </summary>
		private void cbPriceInPointsCalculateFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Every control wired here stores the full buying panel, marks the change and redraws
			// the example, but only on user input.
			if (_eventsLock == 0)
			{
				acceptBuyingForPointsSetting();
				DataChanged();

				recalculateBuyingExample();
			}
		}

		/// <summary>
		/// Changing the example price only redraws the example; it never marks data as changed.
		/// </summary>
		private void ceBuyingExampleProductPrice_TextChanged(object sender, EventArgs e)
		{
			// Gated, unlike the gain example price, so setting the price in code while locked does
			// not redraw.
			if (_eventsLock == 0)
				recalculateBuyingExample();

		}

        private void tpPointsUsing_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Forced, because the button is enabled only when there are changes; no confirmation is
        /// asked.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e) {
            SaveSettings(true);
        }

        private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e) {
            // An empty department under the department range is shown in salmon as a missing
            // choice, and nothing can be unselected.
            if (string.IsNullOrEmpty(this.avleNewLevelParentLevel.Text) &&
                this.Setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment) {
                this.avleNewLevelParentLevel.BackColor = Color.LightSalmon;
                this.btnUnselectLevel.Enabled = false;
            } else {
                this.avleNewLevelParentLevel.BackColor = SystemColors.Control;
                this.btnUnselectLevel.Enabled = true;
            }
        }

        /// <summary>
        /// One-shot: the timer stops itself after restoring the regular font.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            Control lbl = this.timer1.Tag as Control;
            if (lbl != null) {
                lbl.Font = new Font(lbl.Font, FontStyle.Regular);
            }
            this.timer1.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the points wording of the format each time the text changes, so it follows the
        /// number shown.
        /// </summary>
        private void cePriceInPointsMultiple_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);

        }

        private void updatePointsFormat(object sender) {
            // Senders that are not a CurrencyEdit are ignored.
            Quaretix.InShop.Designer.GUI.Components.CurrencyEdit edit = sender as Quaretix.InShop.Designer.GUI.Components.CurrencyEdit;
            if (edit == null)
                return;

            // The designation is built from the CountOfPointsFormat text and the edit's current
            // Value, and is rebuilt on every text change.
            string pointsString = getText("CountOfPointsFormat");
            // The language manager is used here without the null check that getText makes.
            string pointsDesignation = InstanceInfo.Infrastructure.LanguageManager.FormatCountString(pointsString, edit.Value);

            // Each edit looks up its own key first, for example
            // "ceBuyingMinPriceInPoints.CurrencyFormat". If that text is empty, the shared
            // ceAddXPoints format is used.
            string format = getText(edit.Name + ".CurrencyFormat");
            if (string.IsNullOrEmpty(format))
                format = getText("ceAddXPoints.CurrencyFormat");

            // This is a plain substring replace, so "bod" inside a longer word is replaced as
            // well.
            format = format.Replace("bod", pointsDesignation);
            // The new format goes straight onto the edit that raised the change.
            edit.CurrencyFormat = format;
        }

        private void ceBuyingMinPriceInPoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        /// <summary>
        /// The rate edit also raises OnValueChanged, which goes to ceAddXPoints_ValueChanged with
        /// the same three steps. One edit can therefore run them twice, and each run stores the
        /// same control values.
        /// </summary>
        private void ceRateForGain_TextChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
                recalculateGainExample();
            }

        }

        /// <summary>
        /// Paired with ceAddXPoints_ValueChanged for the same edit, and gated in the same way.
        /// </summary>
        private void ceAddXPoints_TextChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
                recalculateGainExample();
            }
        }

        private void ceExamplePoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        private void ceBuyingExamplePriceInPoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        /// <summary>
        /// Only the example changes. The coefficient is not part of Setting, so this never marks
        /// data as changed and is not gated.
        /// </summary>
        private void numCoef_ValueChanged(object sender, EventArgs e) {
            recalculateGainExample();
        }

        private void chkSaleForbiddenEnabled_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
        }

        /// <summary>
        /// Also wired to chkFreeDeliveryOnProductForPoints, whose value
        /// acceptBuyingForPointsSetting stores on Setting itself.
        /// </summary>
        private void chkShowHiddenCatalogueItems_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
        }

        /// <summary>
        /// Shared by both help icons: hovering shows the coloured icon and leaving restores the
        /// grey one.
        /// </summary>
        private void helpPointsGainFromOrderPrice_MouseHover(object sender, EventArgs e) {
            PictureBox pbox = sender as PictureBox;
            if (pbox != null) {
                pbox.Image = Resources.Help_16x16;
            }
        }

        private void helpPointsGainFromOrderPrice_MouseLeave(object sender, EventArgs e) {
            PictureBox pbox = sender as PictureBox;
            if (pbox != null) {
                pbox.Image = Resources.Help_grey_16x16;
            }
        }

        private void chkCancelPointsWhenUnexecutableOrder_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
            }
        }

        private void tabMain_Selected(object sender, TabControlEventArgs e) {
            // Restores the text kept by Infotext whenever a tab other than the common one is
            // selected, since the tag control there shares infoPanel1.
            if (e.TabPage != tpCommon)
                infoPanel1.Text = this._infoText;
        }

        /// <summary>
        /// Not gated on the lock. While loading, it writes back the mapped value of what was just
        /// shown, and DataChanged ignores the call.
        /// </summary>
        private void cbOrderPointsSubmitting_SelectedIndexChanged(object sender, EventArgs e) {
            // Runs even while locked. During loading it writes back the mapped value of the index
            // just selected, and DataChanged ignores the call.
            Setting.GainForOrderSetting.OrderPointsSubmitting = getOrderPointsSubmitting(cbOrderPointsSubmitting.SelectedIndex);
            DataChanged();
        }

        private void chkCancelPointsWhenCancellingOrder_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
            }
        }

        /// <summary>
        /// The controls' enabled state follows the checkbox even while locked, so loading an
        /// unchecked value disables them.
        /// </summary>
        private void chkCalculatePointsGainFromOrderPrice_CheckedChanged(object sender, EventArgs e) {
            bool chkd = chkCalculatePointsGainFromOrderPrice.Checked;

            cbFromOrderPriceWithVat.Enabled = chkd;

            lbAddXPoints.Enabled = chkd;
            ceAddXPoints.Enabled = chkd;
            cbOrderGainRoundType.Enabled = chkd;
            ceRateForGain.Enabled = chkd;
            lblForEach.Enabled = chkd;
            lblFromOrderPrice.Enabled = chkd;

			// Only a user change stores the gain settings and enables the save button.
			if (_eventsLock == 0)
			{
                acceptGainForOrderSetting();
                DataChanged();
			}
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// timer1 is created with this container, so disposing the container also disposes the
        /// timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the container is disposed explicitly here before the base class runs its own
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control's starting values are assigned before its handlers are attached. The combos
        /// get no SelectedIndex here and stay at -1 until ShowSettings chooses an entry.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.pnTopSeparator = new System.Windows.Forms.Panel();
            this.chkModuleEnabled = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tpPointsGain = new System.Windows.Forms.TabPage();
            this.chkCancelPointsWhenUnexecutableOrder = new System.Windows.Forms.CheckBox();
            this.chkCancelPointsWhenCancellingOrder = new System.Windows.Forms.CheckBox();
            this.cbOrderPointsSubmitting = new System.Windows.Forms.ComboBox();
            this.lblOrderPointsSubmitting = new System.Windows.Forms.Label();
            this.chkPointsGainForOrderEnabled = new System.Windows.Forms.CheckBox();
            this.gpPointsGainFromOrderPrice = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkAlwaysRoundPointsToInt = new System.Windows.Forms.CheckBox();
            this.cbCustomerCoefficientUsage = new System.Windows.Forms.ComboBox();
            this.lblCustomerCoefficientUsage = new System.Windows.Forms.Label();
            this.cbOrderGainRoundType = new System.Windows.Forms.ComboBox();
            this.lblForEach = new System.Windows.Forms.Label();
            this.ceAddXPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lbAddXPoints = new System.Windows.Forms.Label();
            this.lblFromOrderPrice = new System.Windows.Forms.Label();
            this.ceRateForGain = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.cbFromOrderPriceWithVat = new System.Windows.Forms.ComboBox();
            this.chkCalculatePointsGainFromOrderPrice = new System.Windows.Forms.CheckBox();
            this.gpPointsGainFromOrderPriceTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.helpPointsGainFromOrderPrice = new System.Windows.Forms.PictureBox();
            this.pnlExample = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblExampleWithCorrCoeff2 = new System.Windows.Forms.Label();
            this.ceGainExamplePoints2 = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.numCoef = new System.Windows.Forms.NumericUpDown();
            this.lblExampleWithCorrCoef = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.lblExample1 = new System.Windows.Forms.Label();
            this.lblExample2 = new System.Windows.Forms.Label();
            this.lblExample3 = new System.Windows.Forms.Label();
            this.ceExamplePrice = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceGainExamplePoints1 = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.tpPointsUsing = new System.Windows.Forms.TabPage();
            this.chkSaleForbiddenEnabled = new System.Windows.Forms.CheckBox();
            this.chkShowHiddenCatalogueItems = new System.Windows.Forms.CheckBox();
            this.panelRangeDetail = new System.Windows.Forms.Panel();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.lblItemsRangeExplanation = new System.Windows.Forms.Label();
            this.chbBuyingOnlyItemsWithPriceInPoints = new System.Windows.Forms.CheckBox();
            this.cbBuyingItemsRange = new System.Windows.Forms.ComboBox();
            this.lblBuyingItemsRange = new System.Windows.Forms.Label();
            this.chbBuyItemsForPointsEnabled = new System.Windows.Forms.CheckBox();
            this.panelBuyingPriceCalculation = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.ceBuyingMinPriceInPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbPriceInPointsCalculateFrom = new System.Windows.Forms.ComboBox();
            this.lblPriceInPointsCalcFrom = new System.Windows.Forms.Label();
            this.ceBuyingExampleProductPrice = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceBuyingExamplePriceInPoints = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.lblBuyingExample4 = new System.Windows.Forms.Label();
            this.lblBuyingExample3 = new System.Windows.Forms.Label();
            this.lblBuyingExample2 = new System.Windows.Forms.Label();
            this.cbRoundTypeForBuying = new System.Windows.Forms.ComboBox();
            this.lblPriceInPointsForEach = new System.Windows.Forms.Label();
            this.cePriceInPointsMultiple = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblPriceInPointsAdd = new System.Windows.Forms.Label();
            this.lblPriceInPointsFromProductPrice = new System.Windows.Forms.Label();
            this.ceRateForBuying = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.cbProductPriceWithVat = new System.Windows.Forms.ComboBox();
            this.panelBuyingPriceCalculationTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.helpBuingPriceCalculation = new System.Windows.Forms.PictureBox();
            this.lblBuyingMinPriceInPoints = new System.Windows.Forms.Label();
            this.lblBuyingExample1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tpCommon = new System.Windows.Forms.TabPage();
            this.tagGroupControl1 = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl();
            this.chkAutoCreateAccount = new System.Windows.Forms.CheckBox();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlContent = new System.Windows.Forms.Panel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.toolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.chkFreeDeliveryOnProductForPoints = new System.Windows.Forms.CheckBox();
            this.toolStrip1.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.pnTopSeparator.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tpPointsGain.SuspendLayout();
            this.gpPointsGainFromOrderPrice.SuspendLayout();
            this.gpPointsGainFromOrderPriceTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).BeginInit();
            this.pnlExample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoef)).BeginInit();
            this.tpPointsUsing.SuspendLayout();
            this.panelRangeDetail.SuspendLayout();
            this.panelBuyingPriceCalculation.SuspendLayout();
            this.panelBuyingPriceCalculationTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBuingPriceCalculation)).BeginInit();
            this.tpCommon.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(728, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(7);
            this.pnlDescription.Size = new System.Drawing.Size(728, 42);
            this.pnlDescription.TabIndex = 4;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(39, 7);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(682, 28);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = Resources.clubcard_gif_32x32;
            this.pbImage.Location = new System.Drawing.Point(7, 7);
            this.pbImage.Margin = new System.Windows.Forms.Padding(5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 28);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // pnTopSeparator
            // 
            this.pnTopSeparator.Controls.Add(this.chkModuleEnabled);
            this.pnTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopSeparator.Location = new System.Drawing.Point(0, 42);
            this.pnTopSeparator.Name = "pnTopSeparator";
            this.pnTopSeparator.Size = new System.Drawing.Size(728, 31);
            this.pnTopSeparator.TabIndex = 19;
            // 
            // chkModuleEnabled
            // 
            this.chkModuleEnabled.AutoSize = true;
            this.chkModuleEnabled.Checked = true;
            this.chkModuleEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkModuleEnabled.Location = new System.Drawing.Point(43, 10);
            this.chkModuleEnabled.Name = "chkModuleEnabled";
            this.chkModuleEnabled.Size = new System.Drawing.Size(118, 17);
            this.chkModuleEnabled.TabIndex = 0;
            this.chkModuleEnabled.Text = "chkModuleEnabled";
            this.chkModuleEnabled.UseVisualStyleBackColor = true;
            this.chkModuleEnabled.CheckedChanged += new System.EventHandler(this.chkModuleEnabled_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 457);
            this.panel1.TabIndex = 21;
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tpPointsGain);
            this.tabMain.Controls.Add(this.tpPointsUsing);
            this.tabMain.Controls.Add(this.tpCommon);
            this.tabMain.Controls.Add(this.tpTexts);
            this.tabMain.Location = new System.Drawing.Point(18, 12);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(692, 431);
            this.tabMain.TabIndex = 0;
            this.tabMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabMain_Selected);
            // 
            // tpPointsGain
            // 
            this.tpPointsGain.AutoScroll = true;
            this.tpPointsGain.Controls.Add(this.chkCancelPointsWhenUnexecutableOrder);
            this.tpPointsGain.Controls.Add(this.chkCancelPointsWhenCancellingOrder);
            this.tpPointsGain.Controls.Add(this.cbOrderPointsSubmitting);
            this.tpPointsGain.Controls.Add(this.lblOrderPointsSubmitting);
            this.tpPointsGain.Controls.Add(this.chkPointsGainForOrderEnabled);
            this.tpPointsGain.Controls.Add(this.gpPointsGainFromOrderPrice);
            this.tpPointsGain.Location = new System.Drawing.Point(4, 22);
            this.tpPointsGain.Name = "tpPointsGain";
            this.tpPointsGain.Padding = new System.Windows.Forms.Padding(3);
            this.tpPointsGain.Size = new System.Drawing.Size(684, 390);
            this.tpPointsGain.TabIndex = 0;
            this.tpPointsGain.Text = "Gain";
            this.tpPointsGain.UseVisualStyleBackColor = true;
            // 
            // chkCancelPointsWhenUnexecutableOrder
            // 
            this.chkCancelPointsWhenUnexecutableOrder.AutoSize = true;
            this.chkCancelPointsWhenUnexecutableOrder.Location = new System.Drawing.Point(41, 117);
            this.chkCancelPointsWhenUnexecutableOrder.Name = "chkCancelPointsWhenUnexecutableOrder";
            this.chkCancelPointsWhenUnexecutableOrder.Size = new System.Drawing.Size(292, 17);
            this.chkCancelPointsWhenUnexecutableOrder.TabIndex = 10;
            this.chkCancelPointsWhenUnexecutableOrder.Text = "Zrušit body získané za objednávku, kterou nelze vyřídit.";
            this.chkCancelPointsWhenUnexecutableOrder.UseVisualStyleBackColor = true;
            this.chkCancelPointsWhenUnexecutableOrder.CheckedChanged += new System.EventHandler(this.chkCancelPointsWhenUnexecutableOrder_CheckedChanged);
            // 
            // chkCancelPointsWhenCancellingOrder
            // 
            this.chkCancelPointsWhenCancellingOrder.AutoSize = true;
            this.chkCancelPointsWhenCancellingOrder.Location = new System.Drawing.Point(41, 94);
            this.chkCancelPointsWhenCancellingOrder.Name = "chkCancelPointsWhenCancellingOrder";
            this.chkCancelPointsWhenCancellingOrder.Size = new System.Drawing.Size(331, 17);
            this.chkCancelPointsWhenCancellingOrder.TabIndex = 10;
            this.chkCancelPointsWhenCancellingOrder.Text = "Zrušit body získané za objednávku, je-li objednávka stornována.";
            this.chkCancelPointsWhenCancellingOrder.UseVisualStyleBackColor = true;
            this.chkCancelPointsWhenCancellingOrder.CheckedChanged += new System.EventHandler(this.chkCancelPointsWhenCancellingOrder_CheckedChanged);
            // 
            // cbOrderPointsSubmitting
            // 
            this.cbOrderPointsSubmitting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderPointsSubmitting.FormattingEnabled = true;
            this.cbOrderPointsSubmitting.Items.AddRange(new object[] {
            "immediatelly",
            "onexecute"});
            this.cbOrderPointsSubmitting.Location = new System.Drawing.Point(217, 59);
            this.cbOrderPointsSubmitting.Name = "cbOrderPointsSubmitting";
            this.cbOrderPointsSubmitting.Size = new System.Drawing.Size(262, 21);
            this.cbOrderPointsSubmitting.TabIndex = 9;
            this.cbOrderPointsSubmitting.SelectedIndexChanged += new System.EventHandler(this.cbOrderPointsSubmitting_SelectedIndexChanged);
            // 
            // lblOrderPointsSubmitting
            // 
            this.lblOrderPointsSubmitting.AutoSize = true;
            this.lblOrderPointsSubmitting.Location = new System.Drawing.Point(38, 62);
            this.lblOrderPointsSubmitting.Name = "lblOrderPointsSubmitting";
            this.lblOrderPointsSubmitting.Size = new System.Drawing.Size(173, 13);
            this.lblOrderPointsSubmitting.TabIndex = 8;
            this.lblOrderPointsSubmitting.Text = "Získané body připisovat na v.účet:";
            // 
            // chkPointsGainForOrderEnabled
            // 
            this.chkPointsGainForOrderEnabled.AutoSize = true;
            this.chkPointsGainForOrderEnabled.Checked = true;
            this.chkPointsGainForOrderEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPointsGainForOrderEnabled.Location = new System.Drawing.Point(21, 24);
            this.chkPointsGainForOrderEnabled.Name = "chkPointsGainForOrderEnabled";
            this.chkPointsGainForOrderEnabled.Size = new System.Drawing.Size(222, 17);
            this.chkPointsGainForOrderEnabled.TabIndex = 7;
            this.chkPointsGainForOrderEnabled.Text = "Získávání bodů za objednávky povoleno";
            this.chkPointsGainForOrderEnabled.UseVisualStyleBackColor = true;
            this.chkPointsGainForOrderEnabled.CheckedChanged += new System.EventHandler(this.chkPointsGainForOrderEnabled_CheckedChanged);
            // 
            // gpPointsGainFromOrderPrice
            // 
            this.gpPointsGainFromOrderPrice.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpPointsGainFromOrderPrice.BackgroundImageEnabled = false;
            this.gpPointsGainFromOrderPrice.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpPointsGainFromOrderPrice.Controls.Add(this.chkAlwaysRoundPointsToInt);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbCustomerCoefficientUsage);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblCustomerCoefficientUsage);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbOrderGainRoundType);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblForEach);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.ceAddXPoints);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lbAddXPoints);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblFromOrderPrice);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.ceRateForGain);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbFromOrderPriceWithVat);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.chkCalculatePointsGainFromOrderPrice);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.gpPointsGainFromOrderPriceTitle);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.pnlExample);
            this.gpPointsGainFromOrderPrice.DoubleBufferedEnabled = true;
            this.gpPointsGainFromOrderPrice.DrawBottomLine = true;
            this.gpPointsGainFromOrderPrice.DrawGradient = false;
            this.gpPointsGainFromOrderPrice.DrawLeftLine = true;
            this.gpPointsGainFromOrderPrice.DrawRightLine = true;
            this.gpPointsGainFromOrderPrice.DrawTopLine = false;
            this.gpPointsGainFromOrderPrice.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.GradientAngle = 90F;
            this.gpPointsGainFromOrderPrice.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpPointsGainFromOrderPrice.Image = null;
            this.gpPointsGainFromOrderPrice.ImageXPos = 4;
            this.gpPointsGainFromOrderPrice.ImageYPos = 3;
            this.gpPointsGainFromOrderPrice.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.Location = new System.Drawing.Point(41, 148);
            this.gpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.Name = "gpPointsGainFromOrderPrice";
            this.gpPointsGainFromOrderPrice.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gpPointsGainFromOrderPrice.Resizable = false;
            this.gpPointsGainFromOrderPrice.Size = new System.Drawing.Size(582, 193);
            this.gpPointsGainFromOrderPrice.TabIndex = 6;
            this.gpPointsGainFromOrderPrice.Text = " ";
            this.gpPointsGainFromOrderPrice.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.ThemesEnabled = false;
            this.gpPointsGainFromOrderPrice.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chkAlwaysRoundPointsToInt
            // 
            this.chkAlwaysRoundPointsToInt.AutoSize = true;
            this.chkAlwaysRoundPointsToInt.Location = new System.Drawing.Point(234, 121);
            this.chkAlwaysRoundPointsToInt.Name = "chkAlwaysRoundPointsToInt";
            this.chkAlwaysRoundPointsToInt.Size = new System.Drawing.Size(223, 17);
            this.chkAlwaysRoundPointsToInt.TabIndex = 45;
            this.chkAlwaysRoundPointsToInt.Text = "vypočítané body vždy zaokrouhlit na celé";
            this.chkAlwaysRoundPointsToInt.UseVisualStyleBackColor = true;
            this.chkAlwaysRoundPointsToInt.CheckedChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // cbCustomerCoefficientUsage
            // 
            this.cbCustomerCoefficientUsage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCustomerCoefficientUsage.FormattingEnabled = true;
            this.cbCustomerCoefficientUsage.Items.AddRange(new object[] {
            "ONREQUIREDPRICE",
            "ONGAINEDPOINTS"});
            this.cbCustomerCoefficientUsage.Location = new System.Drawing.Point(233, 96);
            this.cbCustomerCoefficientUsage.Name = "cbCustomerCoefficientUsage";
            this.cbCustomerCoefficientUsage.Size = new System.Drawing.Size(316, 21);
            this.cbCustomerCoefficientUsage.TabIndex = 44;
            this.cbCustomerCoefficientUsage.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // lblCustomerCoefficientUsage
            // 
            this.lblCustomerCoefficientUsage.AutoSize = true;
            this.lblCustomerCoefficientUsage.Location = new System.Drawing.Point(38, 100);
            this.lblCustomerCoefficientUsage.Name = "lblCustomerCoefficientUsage";
            this.lblCustomerCoefficientUsage.Size = new System.Drawing.Size(187, 13);
            this.lblCustomerCoefficientUsage.TabIndex = 43;
            this.lblCustomerCoefficientUsage.Text = "Použití korekčního koef. u zákazníka";
            // 
            // cbOrderGainRoundType
            // 
            this.cbOrderGainRoundType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderGainRoundType.FormattingEnabled = true;
            this.cbOrderGainRoundType.Items.AddRange(new object[] {
            "floor",
            "ceiling"});
            this.cbOrderGainRoundType.Location = new System.Drawing.Point(213, 63);
            this.cbOrderGainRoundType.Name = "cbOrderGainRoundType";
            this.cbOrderGainRoundType.Size = new System.Drawing.Size(121, 21);
            this.cbOrderGainRoundType.TabIndex = 23;
            this.cbOrderGainRoundType.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // lblForEach
            // 
            this.lblForEach.AutoSize = true;
            this.lblForEach.Location = new System.Drawing.Point(137, 67);
            this.lblForEach.Name = "lblForEach";
            this.lblForEach.Size = new System.Drawing.Size(61, 13);
            this.lblForEach.TabIndex = 22;
            this.lblForEach.Text = "za každých";
            // 
            // ceAddXPoints
            // 
            this.ceAddXPoints.AutoUpdateInterval = 500;
            this.ceAddXPoints.AutoUpdateValue = true;
            this.ceAddXPoints.CurrencyFormat = "{0} bod";
            this.ceAddXPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceAddXPoints.IgnoreDecimalSeparator = false;
            this.ceAddXPoints.Location = new System.Drawing.Point(84, 64);
            this.ceAddXPoints.MaxLength = 20;
            this.ceAddXPoints.MinusValueEnabled = false;
            this.ceAddXPoints.Name = "ceAddXPoints";
            this.ceAddXPoints.NullString = "(nezadáno)";
            this.ceAddXPoints.NumberFormat = "#,##0.00";
            this.ceAddXPoints.Size = new System.Drawing.Size(47, 20);
            this.ceAddXPoints.TabIndex = 21;
            this.ceAddXPoints.Text = "1 bod";
            this.ceAddXPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceAddXPoints.TruncateNumberFormat = "#,##0.";
            this.ceAddXPoints.Value = 1D;
            this.ceAddXPoints.OnValueChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            this.ceAddXPoints.TextChanged += new System.EventHandler(this.ceAddXPoints_TextChanged);
            // 
            // lbAddXPoints
            // 
            this.lbAddXPoints.AutoSize = true;
            this.lbAddXPoints.Location = new System.Drawing.Point(35, 67);
            this.lbAddXPoints.Name = "lbAddXPoints";
            this.lbAddXPoints.Size = new System.Drawing.Size(43, 13);
            this.lbAddXPoints.TabIndex = 20;
            this.lbAddXPoints.Text = "Připsat ";
            // 
            // lblFromOrderPrice
            // 
            this.lblFromOrderPrice.AutoSize = true;
            this.lblFromOrderPrice.Location = new System.Drawing.Point(453, 67);
            this.lblFromOrderPrice.Name = "lblFromOrderPrice";
            this.lblFromOrderPrice.Size = new System.Drawing.Size(96, 13);
            this.lblFromOrderPrice.TabIndex = 19;
            this.lblFromOrderPrice.Text = "z ceny objednávky";
            // 
            // ceRateForGain
            // 
            this.ceRateForGain.AutoUpdateInterval = 500;
            this.ceRateForGain.AutoUpdateValue = true;
            this.ceRateForGain.CurrencyFormat = "{0} Kč";
            this.ceRateForGain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRateForGain.IgnoreDecimalSeparator = false;
            this.ceRateForGain.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceRateForGain.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceRateForGain.LabelSpacing = 8;
            this.ceRateForGain.LabelText = "";
            this.ceRateForGain.Location = new System.Drawing.Point(344, 64);
            this.ceRateForGain.MaxLength = 20;
            this.ceRateForGain.MinusValueEnabled = false;
            this.ceRateForGain.Name = "ceRateForGain";
            this.ceRateForGain.NullString = "(nezadáno)";
            this.ceRateForGain.NumberFormat = "#,##0.00";
            this.ceRateForGain.Size = new System.Drawing.Size(94, 20);
            this.ceRateForGain.TabIndex = 17;
            this.ceRateForGain.Text = "100 Kč";
            this.ceRateForGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRateForGain.TruncateNumberFormat = "#,##0.";
            this.ceRateForGain.Value = 100D;
            this.ceRateForGain.OnValueChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            this.ceRateForGain.TextChanged += new System.EventHandler(this.ceRateForGain_TextChanged);
            // 
            // cbFromOrderPriceWithVat
            // 
            this.cbFromOrderPriceWithVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFromOrderPriceWithVat.FormattingEnabled = true;
            this.cbFromOrderPriceWithVat.Items.AddRange(new object[] {
            "WithoutVAT",
            "WithVAT"});
            this.cbFromOrderPriceWithVat.Location = new System.Drawing.Point(253, 33);
            this.cbFromOrderPriceWithVat.Name = "cbFromOrderPriceWithVat";
            this.cbFromOrderPriceWithVat.Size = new System.Drawing.Size(121, 21);
            this.cbFromOrderPriceWithVat.TabIndex = 16;
            this.cbFromOrderPriceWithVat.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // chkCalculatePointsGainFromOrderPrice
            // 
            this.chkCalculatePointsGainFromOrderPrice.AutoSize = true;
            this.chkCalculatePointsGainFromOrderPrice.Checked = true;
            this.chkCalculatePointsGainFromOrderPrice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalculatePointsGainFromOrderPrice.Location = new System.Drawing.Point(17, 37);
            this.chkCalculatePointsGainFromOrderPrice.Name = "chkCalculatePointsGainFromOrderPrice";
            this.chkCalculatePointsGainFromOrderPrice.Size = new System.Drawing.Size(220, 17);
            this.chkCalculatePointsGainFromOrderPrice.TabIndex = 1;
            this.chkCalculatePointsGainFromOrderPrice.Text = "Počítat získané body z ceny objednávky";
            this.chkCalculatePointsGainFromOrderPrice.UseVisualStyleBackColor = true;
            this.chkCalculatePointsGainFromOrderPrice.CheckedChanged += new System.EventHandler(this.chkCalculatePointsGainFromOrderPrice_CheckedChanged);
            // 
            // gpPointsGainFromOrderPriceTitle
            // 
            this.gpPointsGainFromOrderPriceTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpPointsGainFromOrderPriceTitle.BackgroundImageEnabled = false;
            this.gpPointsGainFromOrderPriceTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPointsGainFromOrderPriceTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.Controls.Add(this.helpPointsGainFromOrderPrice);
            this.gpPointsGainFromOrderPriceTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPointsGainFromOrderPriceTitle.DoubleBufferedEnabled = true;
            this.gpPointsGainFromOrderPriceTitle.DrawBottomLine = true;
            this.gpPointsGainFromOrderPriceTitle.DrawGradient = true;
            this.gpPointsGainFromOrderPriceTitle.DrawLeftLine = true;
            this.gpPointsGainFromOrderPriceTitle.DrawRightLine = false;
            this.gpPointsGainFromOrderPriceTitle.DrawTopLine = false;
            this.gpPointsGainFromOrderPriceTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPointsGainFromOrderPriceTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPointsGainFromOrderPriceTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPointsGainFromOrderPriceTitle.GradientAngle = 0F;
            this.gpPointsGainFromOrderPriceTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPointsGainFromOrderPriceTitle.Image = null;
            this.gpPointsGainFromOrderPriceTitle.ImageXPos = 1;
            this.gpPointsGainFromOrderPriceTitle.ImageYPos = 0;
            this.gpPointsGainFromOrderPriceTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPriceTitle.Location = new System.Drawing.Point(0, 1);
            this.gpPointsGainFromOrderPriceTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpPointsGainFromOrderPriceTitle.Name = "gpPointsGainFromOrderPriceTitle";
            this.gpPointsGainFromOrderPriceTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpPointsGainFromOrderPriceTitle.Resizable = false;
            this.gpPointsGainFromOrderPriceTitle.Size = new System.Drawing.Size(582, 16);
            this.gpPointsGainFromOrderPriceTitle.TabIndex = 15;
            this.gpPointsGainFromOrderPriceTitle.Text = "Výpočet bodů z ceny objednávky";
            this.gpPointsGainFromOrderPriceTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPriceTitle.ThemesEnabled = false;
            this.gpPointsGainFromOrderPriceTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // helpPointsGainFromOrderPrice
            // 
            this.helpPointsGainFromOrderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPointsGainFromOrderPrice.Image = ((System.Drawing.Image)(resources.GetObject("helpPointsGainFromOrderPrice.Image")));
            this.helpPointsGainFromOrderPrice.Location = new System.Drawing.Point(567, 1);
            this.helpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.helpPointsGainFromOrderPrice.Name = "helpPointsGainFromOrderPrice";
            this.helpPointsGainFromOrderPrice.Size = new System.Drawing.Size(14, 14);
            this.helpPointsGainFromOrderPrice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPointsGainFromOrderPrice.TabIndex = 13;
            this.helpPointsGainFromOrderPrice.TabStop = false;
            this.helpPointsGainFromOrderPrice.MouseLeave += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseLeave);
            this.helpPointsGainFromOrderPrice.MouseHover += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseHover);
            // 
            // pnlExample
            // 
            this.pnlExample.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlExample.BackgroundImageEnabled = false;
            this.pnlExample.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.pnlExample.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.Controls.Add(this.lblExampleWithCorrCoeff2);
            this.pnlExample.Controls.Add(this.ceGainExamplePoints2);
            this.pnlExample.Controls.Add(this.numCoef);
            this.pnlExample.Controls.Add(this.lblExampleWithCorrCoef);
            this.pnlExample.Controls.Add(this.lblExample);
            this.pnlExample.Controls.Add(this.lblExample1);
            this.pnlExample.Controls.Add(this.lblExample2);
            this.pnlExample.Controls.Add(this.lblExample3);
            this.pnlExample.Controls.Add(this.ceExamplePrice);
            this.pnlExample.Controls.Add(this.ceGainExamplePoints1);
            this.pnlExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlExample.DoubleBufferedEnabled = true;
            this.pnlExample.DrawBottomLine = true;
            this.pnlExample.DrawGradient = true;
            this.pnlExample.DrawLeftLine = true;
            this.pnlExample.DrawRightLine = false;
            this.pnlExample.DrawTopLine = false;
            this.pnlExample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlExample.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlExample.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlExample.GradientAngle = 0F;
            this.pnlExample.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlExample.Image = null;
            this.pnlExample.ImageXPos = 1;
            this.pnlExample.ImageYPos = 0;
            this.pnlExample.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlExample.Location = new System.Drawing.Point(0, 142);
            this.pnlExample.Margin = new System.Windows.Forms.Padding(1);
            this.pnlExample.Name = "pnlExample";
            this.pnlExample.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlExample.Resizable = false;
            this.pnlExample.Size = new System.Drawing.Size(582, 51);
            this.pnlExample.TabIndex = 42;
            this.pnlExample.Text = " ";
            this.pnlExample.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlExample.ThemesEnabled = false;
            this.pnlExample.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblExampleWithCorrCoeff2
            // 
            this.lblExampleWithCorrCoeff2.AutoSize = true;
            this.lblExampleWithCorrCoeff2.Location = new System.Drawing.Point(418, 31);
            this.lblExampleWithCorrCoeff2.Name = "lblExampleWithCorrCoeff2";
            this.lblExampleWithCorrCoeff2.Size = new System.Drawing.Size(62, 13);
            this.lblExampleWithCorrCoeff2.TabIndex = 38;
            this.lblExampleWithCorrCoeff2.Text = "to změní na";
            // 
            // ceGainExamplePoints2
            // 
            this.ceGainExamplePoints2.AutoUpdateInterval = 1500;
            this.ceGainExamplePoints2.AutoUpdateValue = false;
            this.ceGainExamplePoints2.CurrencyFormat = "{0} bodů";
            this.ceGainExamplePoints2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceGainExamplePoints2.IgnoreDecimalSeparator = false;
            this.ceGainExamplePoints2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceGainExamplePoints2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceGainExamplePoints2.LabelSpacing = 8;
            this.ceGainExamplePoints2.LabelText = "";
            this.ceGainExamplePoints2.Location = new System.Drawing.Point(493, 28);
            this.ceGainExamplePoints2.MaxLength = 20;
            this.ceGainExamplePoints2.MinusValueEnabled = false;
            this.ceGainExamplePoints2.Name = "ceGainExamplePoints2";
            this.ceGainExamplePoints2.NullString = "(nezadáno)";
            this.ceGainExamplePoints2.NumberFormat = "#,##0.00";
            this.ceGainExamplePoints2.ReadOnly = true;
            this.ceGainExamplePoints2.Size = new System.Drawing.Size(76, 21);
            this.ceGainExamplePoints2.TabIndex = 39;
            this.ceGainExamplePoints2.Text = "1525 bodů";
            this.ceGainExamplePoints2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceGainExamplePoints2.TruncateNumberFormat = "#,##0.";
            this.ceGainExamplePoints2.Value = 1525D;
            // 
            // numCoef
            // 
            this.numCoef.DecimalPlaces = 2;
            this.numCoef.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCoef.Location = new System.Drawing.Point(348, 28);
            this.numCoef.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numCoef.Name = "numCoef";
            this.numCoef.Size = new System.Drawing.Size(58, 21);
            this.numCoef.TabIndex = 36;
            this.numCoef.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            this.numCoef.ValueChanged += new System.EventHandler(this.numCoef_ValueChanged);
            // 
            // lblExampleWithCorrCoef
            // 
            this.lblExampleWithCorrCoef.AutoSize = true;
            this.lblExampleWithCorrCoef.Location = new System.Drawing.Point(234, 31);
            this.lblExampleWithCorrCoef.Name = "lblExampleWithCorrCoef";
            this.lblExampleWithCorrCoef.Size = new System.Drawing.Size(95, 13);
            this.lblExampleWithCorrCoef.TabIndex = 35;
            this.lblExampleWithCorrCoef.Text = "korekční koeficient";
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblExample.Location = new System.Drawing.Point(12, 10);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(49, 13);
            this.lblExample.TabIndex = 34;
            this.lblExample.Text = "Příklad:";
            // 
            // lblExample1
            // 
            this.lblExample1.AutoSize = true;
            this.lblExample1.BackColor = System.Drawing.SystemColors.Control;
            this.lblExample1.Location = new System.Drawing.Point(73, 11);
            this.lblExample1.Name = "lblExample1";
            this.lblExample1.Size = new System.Drawing.Size(124, 13);
            this.lblExample1.TabIndex = 26;
            this.lblExample1.Text = "Bude-li cena objednávky";
            // 
            // lblExample2
            // 
            this.lblExample2.AutoSize = true;
            this.lblExample2.Location = new System.Drawing.Point(286, 11);
            this.lblExample2.Name = "lblExample2";
            this.lblExample2.Size = new System.Drawing.Size(51, 13);
            this.lblExample2.TabIndex = 29;
            this.lblExample2.Text = "bez DPH,";
            // 
            // lblExample3
            // 
            this.lblExample3.AutoSize = true;
            this.lblExample3.Location = new System.Drawing.Point(353, 11);
            this.lblExample3.Name = "lblExample3";
            this.lblExample3.Size = new System.Drawing.Size(132, 13);
            this.lblExample3.TabIndex = 30;
            this.lblExample3.Text = "bude zákazníkovi připsáno";
            // 
            // ceExamplePrice
            // 
            this.ceExamplePrice.AutoUpdateInterval = 500;
            this.ceExamplePrice.AutoUpdateValue = true;
            this.ceExamplePrice.CurrencyFormat = "{0} Kč";
            this.ceExamplePrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceExamplePrice.IgnoreDecimalSeparator = false;
            this.ceExamplePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceExamplePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceExamplePrice.LabelSpacing = 8;
            this.ceExamplePrice.LabelText = "";
            this.ceExamplePrice.Location = new System.Drawing.Point(203, 8);
            this.ceExamplePrice.MaxLength = 20;
            this.ceExamplePrice.MinusValueEnabled = false;
            this.ceExamplePrice.Name = "ceExamplePrice";
            this.ceExamplePrice.NullString = "(nezadáno)";
            this.ceExamplePrice.NumberFormat = "#,##0.00";
            this.ceExamplePrice.Size = new System.Drawing.Size(76, 21);
            this.ceExamplePrice.TabIndex = 28;
            this.ceExamplePrice.Text = "1525 Kč";
            this.ceExamplePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceExamplePrice.TruncateNumberFormat = "#,##0.";
            this.ceExamplePrice.Value = 1525D;
            this.ceExamplePrice.OnValueChanged += new System.EventHandler(this.ceExamplePrice_OnValueChanged);
            // 
            // ceGainExamplePoints1
            // 
            this.ceGainExamplePoints1.AutoUpdateInterval = 1500;
            this.ceGainExamplePoints1.AutoUpdateValue = false;
            this.ceGainExamplePoints1.CurrencyFormat = "{0} bodů";
            this.ceGainExamplePoints1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceGainExamplePoints1.IgnoreDecimalSeparator = false;
            this.ceGainExamplePoints1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceGainExamplePoints1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceGainExamplePoints1.LabelSpacing = 8;
            this.ceGainExamplePoints1.LabelText = "";
            this.ceGainExamplePoints1.Location = new System.Drawing.Point(493, 8);
            this.ceGainExamplePoints1.MaxLength = 20;
            this.ceGainExamplePoints1.MinusValueEnabled = false;
            this.ceGainExamplePoints1.Name = "ceGainExamplePoints1";
            this.ceGainExamplePoints1.NullString = "(nezadáno)";
            this.ceGainExamplePoints1.NumberFormat = "#,##0.00";
            this.ceGainExamplePoints1.ReadOnly = true;
            this.ceGainExamplePoints1.Size = new System.Drawing.Size(76, 21);
            this.ceGainExamplePoints1.TabIndex = 32;
            this.ceGainExamplePoints1.Text = "1525 bodů";
            this.ceGainExamplePoints1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceGainExamplePoints1.TruncateNumberFormat = "#,##0.";
            this.ceGainExamplePoints1.Value = 1525D;
            this.ceGainExamplePoints1.TextChanged += new System.EventHandler(this.ceExamplePoints_TextChanged);
            // 
            // tpPointsUsing
            // 
            this.tpPointsUsing.AutoScroll = true;
            this.tpPointsUsing.Controls.Add(this.chkSaleForbiddenEnabled);
            this.tpPointsUsing.Controls.Add(this.chkFreeDeliveryOnProductForPoints);
            this.tpPointsUsing.Controls.Add(this.chkShowHiddenCatalogueItems);
            this.tpPointsUsing.Controls.Add(this.panelRangeDetail);
            this.tpPointsUsing.Controls.Add(this.lblItemsRangeExplanation);
            this.tpPointsUsing.Controls.Add(this.chbBuyingOnlyItemsWithPriceInPoints);
            this.tpPointsUsing.Controls.Add(this.cbBuyingItemsRange);
            this.tpPointsUsing.Controls.Add(this.lblBuyingItemsRange);
            this.tpPointsUsing.Controls.Add(this.chbBuyItemsForPointsEnabled);
            this.tpPointsUsing.Controls.Add(this.panelBuyingPriceCalculation);
            this.tpPointsUsing.Location = new System.Drawing.Point(4, 22);
            this.tpPointsUsing.Name = "tpPointsUsing";
            this.tpPointsUsing.Padding = new System.Windows.Forms.Padding(3);
            this.tpPointsUsing.Size = new System.Drawing.Size(684, 405);
            this.tpPointsUsing.TabIndex = 1;
            this.tpPointsUsing.Text = "Utrácení bodů";
            this.tpPointsUsing.UseVisualStyleBackColor = true;
            this.tpPointsUsing.Click += new System.EventHandler(this.tpPointsUsing_Click);
            // 
            // chkSaleForbiddenEnabled
            // 
            this.chkSaleForbiddenEnabled.AutoSize = true;
            this.chkSaleForbiddenEnabled.Location = new System.Drawing.Point(41, 337);
            this.chkSaleForbiddenEnabled.Name = "chkSaleForbiddenEnabled";
            this.chkSaleForbiddenEnabled.Size = new System.Drawing.Size(218, 17);
            this.chkSaleForbiddenEnabled.TabIndex = 15;
            this.chkSaleForbiddenEnabled.Text = "I výrobky s příznakem \"Zakázán prodej\"";
            this.chkSaleForbiddenEnabled.UseVisualStyleBackColor = true;
            this.chkSaleForbiddenEnabled.CheckedChanged += new System.EventHandler(this.chkSaleForbiddenEnabled_CheckedChanged);
            // 
            // chkShowHiddenCatalogueItems
            // 
            this.chkShowHiddenCatalogueItems.AutoSize = true;
            this.chkShowHiddenCatalogueItems.Location = new System.Drawing.Point(41, 360);
            this.chkShowHiddenCatalogueItems.Name = "chkShowHiddenCatalogueItems";
            this.chkShowHiddenCatalogueItems.Size = new System.Drawing.Size(247, 17);
            this.chkShowHiddenCatalogueItems.TabIndex = 15;
            this.chkShowHiddenCatalogueItems.Text = "V katalogu za body zobrazovat i skryté položky";
            this.chkShowHiddenCatalogueItems.UseVisualStyleBackColor = true;
            this.chkShowHiddenCatalogueItems.CheckedChanged += new System.EventHandler(this.chkShowHiddenCatalogueItems_CheckedChanged);
            // 
            // panelRangeDetail
            // 
            this.panelRangeDetail.Controls.Add(this.btnUnselectLevel);
            this.panelRangeDetail.Controls.Add(this.avleNewLevelParentLevel);
            this.panelRangeDetail.Controls.Add(this.btnSelectLevel);
            this.panelRangeDetail.Location = new System.Drawing.Point(59, 79);
            this.panelRangeDetail.Name = "panelRangeDetail";
            this.panelRangeDetail.Size = new System.Drawing.Size(581, 54);
            this.panelRangeDetail.TabIndex = 12;
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Enabled = false;
            this.btnUnselectLevel.Location = new System.Drawing.Point(485, 16);
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Size = new System.Drawing.Size(20, 23);
            this.btnUnselectLevel.TabIndex = 54;
            this.btnUnselectLevel.Text = "×";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.AcceptsReturn = true;
            this.avleNewLevelParentLevel.AcceptsTab = true;
            this.avleNewLevelParentLevel.ClearButtonVisible = false;
            this.avleNewLevelParentLevel.ClearOnBack = false;
            this.avleNewLevelParentLevel.EmptyText = "";
            this.avleNewLevelParentLevel.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(180, 18);
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(299, 20);
            this.avleNewLevelParentLevel.TabIndex = 53;
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = Resources.folder;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(517, 18);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(43, 21);
            this.btnSelectLevel.TabIndex = 52;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // lblItemsRangeExplanation
            // 
            this.lblItemsRangeExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblItemsRangeExplanation.Location = new System.Drawing.Point(70, 90);
            this.lblItemsRangeExplanation.Name = "lblItemsRangeExplanation";
            this.lblItemsRangeExplanation.Size = new System.Drawing.Size(528, 48);
            this.lblItemsRangeExplanation.TabIndex = 14;
            this.lblItemsRangeExplanation.Text = "Za body bude možné získat všechny produkty kromě těch, u nichž to na kartě produktu zakážete.";
            // 
            // chbBuyingOnlyItemsWithPriceInPoints
            // 
            this.chbBuyingOnlyItemsWithPriceInPoints.AutoSize = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.Checked = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBuyingOnlyItemsWithPriceInPoints.Location = new System.Drawing.Point(41, 141);
            this.chbBuyingOnlyItemsWithPriceInPoints.Name = "chbBuyingOnlyItemsWithPriceInPoints";
            this.chbBuyingOnlyItemsWithPriceInPoints.Size = new System.Drawing.Size(259, 17);
            this.chbBuyingOnlyItemsWithPriceInPoints.TabIndex = 13;
            this.chbBuyingOnlyItemsWithPriceInPoints.Text = "Jen produkty, které mají zadanou cenu v bodech";
            this.chbBuyingOnlyItemsWithPriceInPoints.UseVisualStyleBackColor = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.CheckedChanged += new System.EventHandler(this.chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged);
            // 
            // cbBuyingItemsRange
            // 
            this.cbBuyingItemsRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBuyingItemsRange.FormattingEnabled = true;
            this.cbBuyingItemsRange.Items.AddRange(new object[] {
            "AllItems",
            "OnlyMarkedItems",
            "InSelectedDepartment"});
            this.cbBuyingItemsRange.Location = new System.Drawing.Point(274, 54);
            this.cbBuyingItemsRange.Name = "cbBuyingItemsRange";
            this.cbBuyingItemsRange.Size = new System.Drawing.Size(230, 21);
            this.cbBuyingItemsRange.TabIndex = 11;
            this.cbBuyingItemsRange.SelectedIndexChanged += new System.EventHandler(this.cbBuyingItemsRange_SelectedIndexChanged);
            // 
            // lblBuyingItemsRange
            // 
            this.lblBuyingItemsRange.AutoSize = true;
            this.lblBuyingItemsRange.Location = new System.Drawing.Point(38, 57);
            this.lblBuyingItemsRange.Name = "lblBuyingItemsRange";
            this.lblBuyingItemsRange.Size = new System.Drawing.Size(204, 13);
            this.lblBuyingItemsRange.TabIndex = 10;
            this.lblBuyingItemsRange.Text = "Určete, které produkty lze za body získat:";
            // 
            // chbBuyItemsForPointsEnabled
            // 
            this.chbBuyItemsForPointsEnabled.AutoSize = true;
            this.chbBuyItemsForPointsEnabled.Checked = true;
            this.chbBuyItemsForPointsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBuyItemsForPointsEnabled.Location = new System.Drawing.Point(21, 24);
            this.chbBuyItemsForPointsEnabled.Name = "chbBuyItemsForPointsEnabled";
            this.chbBuyItemsForPointsEnabled.Size = new System.Drawing.Size(244, 17);
            this.chbBuyItemsForPointsEnabled.TabIndex = 8;
            this.chbBuyItemsForPointsEnabled.Text = "Přidávat do košíku výrobky za body povoleno";
            this.chbBuyItemsForPointsEnabled.UseVisualStyleBackColor = true;
            this.chbBuyItemsForPointsEnabled.CheckedChanged += new System.EventHandler(this.chbBuyItemsForPointsEnabled_CheckedChanged);
            // 
            // panelBuyingPriceCalculation
            // 
            this.panelBuyingPriceCalculation.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.panelBuyingPriceCalculation.BackgroundImageEnabled = false;
            this.panelBuyingPriceCalculation.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingMinPriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbPriceInPointsCalculateFrom);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblPriceInPointsCalcFrom);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingExampleProductPrice);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingExamplePriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample4);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample3);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample2);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbRoundTypeForBuying);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblPriceInPointsForEach);
            this.panelBuyingPriceCalculation.Controls.Add(this.cePriceInPointsMultiple);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblPriceInPointsAdd);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblPriceInPointsFromProductPrice);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceRateForBuying);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbProductPriceWithVat);
            this.panelBuyingPriceCalculation.Controls.Add(this.panelBuyingPriceCalculationTitle);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingMinPriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample1);
            this.panelBuyingPriceCalculation.DoubleBufferedEnabled = true;
            this.panelBuyingPriceCalculation.DrawBottomLine = true;
            this.panelBuyingPriceCalculation.DrawGradient = false;
            this.panelBuyingPriceCalculation.DrawLeftLine = true;
            this.panelBuyingPriceCalculation.DrawRightLine = true;
            this.panelBuyingPriceCalculation.DrawTopLine = false;
            this.panelBuyingPriceCalculation.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.GradientAngle = 90F;
            this.panelBuyingPriceCalculation.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.panelBuyingPriceCalculation.Image = null;
            this.panelBuyingPriceCalculation.ImageXPos = 4;
            this.panelBuyingPriceCalculation.ImageYPos = 3;
            this.panelBuyingPriceCalculation.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.Location = new System.Drawing.Point(41, 175);
            this.panelBuyingPriceCalculation.Margin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.Name = "panelBuyingPriceCalculation";
            this.panelBuyingPriceCalculation.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panelBuyingPriceCalculation.Resizable = false;
            this.panelBuyingPriceCalculation.Size = new System.Drawing.Size(596, 147);
            this.panelBuyingPriceCalculation.TabIndex = 9;
            this.panelBuyingPriceCalculation.Text = " ";
            this.panelBuyingPriceCalculation.TextMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.ThemesEnabled = false;
            this.panelBuyingPriceCalculation.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ceBuyingMinPriceInPoints
            // 
            this.ceBuyingMinPriceInPoints.AutoUpdateInterval = 500;
            this.ceBuyingMinPriceInPoints.AutoUpdateValue = true;
            this.ceBuyingMinPriceInPoints.CurrencyFormat = "{0} bodů";
            this.ceBuyingMinPriceInPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingMinPriceInPoints.IgnoreDecimalSeparator = false;
            this.ceBuyingMinPriceInPoints.Location = new System.Drawing.Point(158, 94);
            this.ceBuyingMinPriceInPoints.MaxLength = 20;
            this.ceBuyingMinPriceInPoints.MinusValueEnabled = false;
            this.ceBuyingMinPriceInPoints.Name = "ceBuyingMinPriceInPoints";
            this.ceBuyingMinPriceInPoints.NullString = "(nezadáno)";
            this.ceBuyingMinPriceInPoints.NumberFormat = "#,##0.00";
            this.ceBuyingMinPriceInPoints.Size = new System.Drawing.Size(75, 20);
            this.ceBuyingMinPriceInPoints.TabIndex = 37;
            this.ceBuyingMinPriceInPoints.Text = "10 bodů";
            this.ceBuyingMinPriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingMinPriceInPoints.TruncateNumberFormat = "#,##0.";
            this.ceBuyingMinPriceInPoints.Value = 10D;
            this.ceBuyingMinPriceInPoints.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            this.ceBuyingMinPriceInPoints.TextChanged += new System.EventHandler(this.ceBuyingMinPriceInPoints_TextChanged);
            // 
            // cbPriceInPointsCalculateFrom
            // 
            this.cbPriceInPointsCalculateFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriceInPointsCalculateFrom.FormattingEnabled = true;
            this.cbPriceInPointsCalculateFrom.Items.AddRange(new object[] {
            "CataloguePrice",
            "CustomerPrice"});
            this.cbPriceInPointsCalculateFrom.Location = new System.Drawing.Point(154, 33);
            this.cbPriceInPointsCalculateFrom.Name = "cbPriceInPointsCalculateFrom";
            this.cbPriceInPointsCalculateFrom.Size = new System.Drawing.Size(198, 21);
            this.cbPriceInPointsCalculateFrom.TabIndex = 36;
            this.cbPriceInPointsCalculateFrom.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // lblPriceInPointsCalcFrom
            // 
            this.lblPriceInPointsCalcFrom.AutoSize = true;
            this.lblPriceInPointsCalcFrom.Location = new System.Drawing.Point(18, 36);
            this.lblPriceInPointsCalcFrom.Name = "lblPriceInPointsCalcFrom";
            this.lblPriceInPointsCalcFrom.Size = new System.Drawing.Size(128, 13);
            this.lblPriceInPointsCalcFrom.TabIndex = 35;
            this.lblPriceInPointsCalcFrom.Text = "Cenu v bodech počítat z ";
            // 
            // ceBuyingExampleProductPrice
            // 
            this.ceBuyingExampleProductPrice.AutoUpdateInterval = 700;
            this.ceBuyingExampleProductPrice.AutoUpdateValue = true;
            this.ceBuyingExampleProductPrice.CurrencyFormat = "{0} Kč";
            this.ceBuyingExampleProductPrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingExampleProductPrice.IgnoreDecimalSeparator = false;
            this.ceBuyingExampleProductPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceBuyingExampleProductPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceBuyingExampleProductPrice.LabelSpacing = 8;
            this.ceBuyingExampleProductPrice.LabelText = "";
            this.ceBuyingExampleProductPrice.Location = new System.Drawing.Point(246, 125);
            this.ceBuyingExampleProductPrice.MaxLength = 20;
            this.ceBuyingExampleProductPrice.MinusValueEnabled = false;
            this.ceBuyingExampleProductPrice.Name = "ceBuyingExampleProductPrice";
            this.ceBuyingExampleProductPrice.NullString = "(nezadáno)";
            this.ceBuyingExampleProductPrice.NumberFormat = "#,##0.00";
            this.ceBuyingExampleProductPrice.Size = new System.Drawing.Size(59, 20);
            this.ceBuyingExampleProductPrice.TabIndex = 28;
            this.ceBuyingExampleProductPrice.Text = "1525 Kč";
            this.ceBuyingExampleProductPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingExampleProductPrice.TruncateNumberFormat = "#,##0.";
            this.ceBuyingExampleProductPrice.Value = 1525D;
            this.ceBuyingExampleProductPrice.TextChanged += new System.EventHandler(this.ceBuyingExampleProductPrice_TextChanged);
            // 
            // ceBuyingExamplePriceInPoints
            // 
            this.ceBuyingExamplePriceInPoints.AutoUpdateInterval = 1500;
            this.ceBuyingExamplePriceInPoints.AutoUpdateValue = false;
            this.ceBuyingExamplePriceInPoints.CurrencyFormat = "{0} bodů";
            this.ceBuyingExamplePriceInPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingExamplePriceInPoints.IgnoreDecimalSeparator = false;
            this.ceBuyingExamplePriceInPoints.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceBuyingExamplePriceInPoints.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceBuyingExamplePriceInPoints.LabelSpacing = 8;
            this.ceBuyingExamplePriceInPoints.LabelText = "";
            this.ceBuyingExamplePriceInPoints.Location = new System.Drawing.Point(502, 125);
            this.ceBuyingExamplePriceInPoints.MaxLength = 20;
            this.ceBuyingExamplePriceInPoints.MinusValueEnabled = false;
            this.ceBuyingExamplePriceInPoints.Name = "ceBuyingExamplePriceInPoints";
            this.ceBuyingExamplePriceInPoints.NullString = "(nezadáno)";
            this.ceBuyingExamplePriceInPoints.NumberFormat = "#,##0.00";
            this.ceBuyingExamplePriceInPoints.ReadOnly = true;
            this.ceBuyingExamplePriceInPoints.Size = new System.Drawing.Size(74, 20);
            this.ceBuyingExamplePriceInPoints.TabIndex = 32;
            this.ceBuyingExamplePriceInPoints.Text = "1525 bodů";
            this.ceBuyingExamplePriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingExamplePriceInPoints.TruncateNumberFormat = "#,##0.";
            this.ceBuyingExamplePriceInPoints.Value = 1525D;
            this.ceBuyingExamplePriceInPoints.TextChanged += new System.EventHandler(this.ceBuyingExamplePriceInPoints_TextChanged);
            // 
            // lblBuyingExample4
            // 
            this.lblBuyingExample4.AutoSize = true;
            this.lblBuyingExample4.Location = new System.Drawing.Point(372, 128);
            this.lblBuyingExample4.Name = "lblBuyingExample4";
            this.lblBuyingExample4.Size = new System.Drawing.Size(124, 13);
            this.lblBuyingExample4.TabIndex = 30;
            this.lblBuyingExample4.Text = "bude jej možné získat za";
            // 
            // lblBuyingExample3
            // 
            this.lblBuyingExample3.AutoSize = true;
            this.lblBuyingExample3.Location = new System.Drawing.Point(307, 128);
            this.lblBuyingExample3.Name = "lblBuyingExample3";
            this.lblBuyingExample3.Size = new System.Drawing.Size(69, 13);
            this.lblBuyingExample3.TabIndex = 29;
            this.lblBuyingExample3.Text = "včetně DPH,";
            // 
            // lblBuyingExample2
            // 
            this.lblBuyingExample2.AutoSize = true;
            this.lblBuyingExample2.BackColor = System.Drawing.SystemColors.Control;
            this.lblBuyingExample2.Location = new System.Drawing.Point(68, 128);
            this.lblBuyingExample2.Name = "lblBuyingExample2";
            this.lblBuyingExample2.Size = new System.Drawing.Size(170, 13);
            this.lblBuyingExample2.TabIndex = 26;
            this.lblBuyingExample2.Text = "Bude-li cena produktu před slevou";
            // 
            // cbRoundTypeForBuying
            // 
            this.cbRoundTypeForBuying.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoundTypeForBuying.FormattingEnabled = true;
            this.cbRoundTypeForBuying.Items.AddRange(new object[] {
            "floor",
            "ceiling"});
            this.cbRoundTypeForBuying.Location = new System.Drawing.Point(231, 63);
            this.cbRoundTypeForBuying.Name = "cbRoundTypeForBuying";
            this.cbRoundTypeForBuying.Size = new System.Drawing.Size(121, 21);
            this.cbRoundTypeForBuying.TabIndex = 23;
            this.cbRoundTypeForBuying.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // lblPriceInPointsForEach
            // 
            this.lblPriceInPointsForEach.AutoSize = true;
            this.lblPriceInPointsForEach.Location = new System.Drawing.Point(155, 67);
            this.lblPriceInPointsForEach.Name = "lblPriceInPointsForEach";
            this.lblPriceInPointsForEach.Size = new System.Drawing.Size(61, 13);
            this.lblPriceInPointsForEach.TabIndex = 22;
            this.lblPriceInPointsForEach.Text = "za každých";
            // 
            // cePriceInPointsMultiple
            // 
            this.cePriceInPointsMultiple.AutoUpdateInterval = 500;
            this.cePriceInPointsMultiple.AutoUpdateValue = true;
            this.cePriceInPointsMultiple.CurrencyFormat = "{0} bodů";
            this.cePriceInPointsMultiple.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cePriceInPointsMultiple.IgnoreDecimalSeparator = false;
            this.cePriceInPointsMultiple.Location = new System.Drawing.Point(75, 64);
            this.cePriceInPointsMultiple.MaxLength = 20;
            this.cePriceInPointsMultiple.MinusValueEnabled = false;
            this.cePriceInPointsMultiple.Name = "cePriceInPointsMultiple";
            this.cePriceInPointsMultiple.NullString = "(nezadáno)";
            this.cePriceInPointsMultiple.NumberFormat = "#,##0.00";
            this.cePriceInPointsMultiple.Size = new System.Drawing.Size(75, 20);
            this.cePriceInPointsMultiple.TabIndex = 21;
            this.cePriceInPointsMultiple.Text = "10 bodů";
            this.cePriceInPointsMultiple.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePriceInPointsMultiple.TruncateNumberFormat = "#,##0.";
            this.cePriceInPointsMultiple.Value = 10D;
            this.cePriceInPointsMultiple.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            this.cePriceInPointsMultiple.TextChanged += new System.EventHandler(this.cePriceInPointsMultiple_TextChanged);
            // 
            // lblPriceInPointsAdd
            // 
            this.lblPriceInPointsAdd.AutoSize = true;
            this.lblPriceInPointsAdd.Location = new System.Drawing.Point(17, 67);
            this.lblPriceInPointsAdd.Name = "lblPriceInPointsAdd";
            this.lblPriceInPointsAdd.Size = new System.Drawing.Size(54, 13);
            this.lblPriceInPointsAdd.TabIndex = 20;
            this.lblPriceInPointsAdd.Text = "Započítat";
            // 
            // lblPriceInPointsFromProductPrice
            // 
            this.lblPriceInPointsFromProductPrice.AutoSize = true;
            this.lblPriceInPointsFromProductPrice.Location = new System.Drawing.Point(462, 67);
            this.lblPriceInPointsFromProductPrice.Name = "lblPriceInPointsFromProductPrice";
            this.lblPriceInPointsFromProductPrice.Size = new System.Drawing.Size(83, 13);
            this.lblPriceInPointsFromProductPrice.TabIndex = 19;
            this.lblPriceInPointsFromProductPrice.Text = "z ceny produktu";
            // 
            // ceRateForBuying
            // 
            this.ceRateForBuying.AutoUpdateInterval = 500;
            this.ceRateForBuying.AutoUpdateValue = true;
            this.ceRateForBuying.CurrencyFormat = "{0} Kč";
            this.ceRateForBuying.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRateForBuying.IgnoreDecimalSeparator = false;
            this.ceRateForBuying.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceRateForBuying.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceRateForBuying.LabelSpacing = 8;
            this.ceRateForBuying.LabelText = "";
            this.ceRateForBuying.Location = new System.Drawing.Point(362, 64);
            this.ceRateForBuying.MaxLength = 20;
            this.ceRateForBuying.MinusValueEnabled = false;
            this.ceRateForBuying.Name = "ceRateForBuying";
            this.ceRateForBuying.NullString = "(nezadáno)";
            this.ceRateForBuying.NumberFormat = "#,##0.00";
            this.ceRateForBuying.Size = new System.Drawing.Size(94, 20);
            this.ceRateForBuying.TabIndex = 17;
            this.ceRateForBuying.Text = "1 Kč";
            this.ceRateForBuying.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRateForBuying.TruncateNumberFormat = "#,##0.";
            this.ceRateForBuying.Value = 1D;
            this.ceRateForBuying.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // cbProductPriceWithVat
            // 
            this.cbProductPriceWithVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProductPriceWithVat.FormattingEnabled = true;
            this.cbProductPriceWithVat.Items.AddRange(new object[] {
            "WithoutVAT",
            "WithVAT"});
            this.cbProductPriceWithVat.Location = new System.Drawing.Point(362, 33);
            this.cbProductPriceWithVat.Name = "cbProductPriceWithVat";
            this.cbProductPriceWithVat.Size = new System.Drawing.Size(121, 21);
            this.cbProductPriceWithVat.TabIndex = 16;
            this.cbProductPriceWithVat.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // panelBuyingPriceCalculationTitle
            // 
            this.panelBuyingPriceCalculationTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.panelBuyingPriceCalculationTitle.BackgroundImageEnabled = false;
            this.panelBuyingPriceCalculationTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.panelBuyingPriceCalculationTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.Controls.Add(this.helpBuingPriceCalculation);
            this.panelBuyingPriceCalculationTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBuyingPriceCalculationTitle.DoubleBufferedEnabled = true;
            this.panelBuyingPriceCalculationTitle.DrawBottomLine = true;
            this.panelBuyingPriceCalculationTitle.DrawGradient = true;
            this.panelBuyingPriceCalculationTitle.DrawLeftLine = true;
            this.panelBuyingPriceCalculationTitle.DrawRightLine = false;
            this.panelBuyingPriceCalculationTitle.DrawTopLine = false;
            this.panelBuyingPriceCalculationTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panelBuyingPriceCalculationTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.panelBuyingPriceCalculationTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.panelBuyingPriceCalculationTitle.GradientAngle = 0F;
            this.panelBuyingPriceCalculationTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.panelBuyingPriceCalculationTitle.Image = null;
            this.panelBuyingPriceCalculationTitle.ImageXPos = 1;
            this.panelBuyingPriceCalculationTitle.ImageYPos = 0;
            this.panelBuyingPriceCalculationTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculationTitle.Location = new System.Drawing.Point(0, 1);
            this.panelBuyingPriceCalculationTitle.Margin = new System.Windows.Forms.Padding(1);
            this.panelBuyingPriceCalculationTitle.Name = "panelBuyingPriceCalculationTitle";
            this.panelBuyingPriceCalculationTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelBuyingPriceCalculationTitle.Resizable = false;
            this.panelBuyingPriceCalculationTitle.Size = new System.Drawing.Size(596, 16);
            this.panelBuyingPriceCalculationTitle.TabIndex = 15;
            this.panelBuyingPriceCalculationTitle.Text = "Výpočet ceny v bodech z ceny výrobku";
            this.panelBuyingPriceCalculationTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculationTitle.ThemesEnabled = false;
            this.panelBuyingPriceCalculationTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // helpBuingPriceCalculation
            // 
            this.helpBuingPriceCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBuingPriceCalculation.Image = ((System.Drawing.Image)(resources.GetObject("helpBuingPriceCalculation.Image")));
            this.helpBuingPriceCalculation.Location = new System.Drawing.Point(581, 1);
            this.helpBuingPriceCalculation.Margin = new System.Windows.Forms.Padding(0);
            this.helpBuingPriceCalculation.Name = "helpBuingPriceCalculation";
            this.helpBuingPriceCalculation.Size = new System.Drawing.Size(14, 14);
            this.helpBuingPriceCalculation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpBuingPriceCalculation.TabIndex = 13;
            this.helpBuingPriceCalculation.TabStop = false;
            this.helpBuingPriceCalculation.MouseLeave += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseLeave);
            this.helpBuingPriceCalculation.MouseHover += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseHover);
            // 
            // lblBuyingMinPriceInPoints
            // 
            this.lblBuyingMinPriceInPoints.AutoSize = true;
            this.lblBuyingMinPriceInPoints.Location = new System.Drawing.Point(18, 97);
            this.lblBuyingMinPriceInPoints.Name = "lblBuyingMinPriceInPoints";
            this.lblBuyingMinPriceInPoints.Size = new System.Drawing.Size(130, 13);
            this.lblBuyingMinPriceInPoints.TabIndex = 38;
            this.lblBuyingMinPriceInPoints.Text = "Minimální cena v bodech:";
            // 
            // lblBuyingExample1
            // 
            this.lblBuyingExample1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.lblBuyingExample1.BackgroundImageEnabled = false;
            this.lblBuyingExample1.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblBuyingExample1.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBuyingExample1.DoubleBufferedEnabled = true;
            this.lblBuyingExample1.DrawBottomLine = true;
            this.lblBuyingExample1.DrawGradient = true;
            this.lblBuyingExample1.DrawLeftLine = true;
            this.lblBuyingExample1.DrawRightLine = false;
            this.lblBuyingExample1.DrawTopLine = false;
            this.lblBuyingExample1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuyingExample1.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.FrameRightColor = System.Drawing.Color.Gray;
            this.lblBuyingExample1.FrameTopColor = System.Drawing.Color.Gray;
            this.lblBuyingExample1.GradientAngle = 0F;
            this.lblBuyingExample1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblBuyingExample1.Image = null;
            this.lblBuyingExample1.ImageXPos = 1;
            this.lblBuyingExample1.ImageYPos = 0;
            this.lblBuyingExample1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblBuyingExample1.Location = new System.Drawing.Point(0, 123);
            this.lblBuyingExample1.Margin = new System.Windows.Forms.Padding(1);
            this.lblBuyingExample1.Name = "lblBuyingExample1";
            this.lblBuyingExample1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblBuyingExample1.Resizable = false;
            this.lblBuyingExample1.Size = new System.Drawing.Size(596, 24);
            this.lblBuyingExample1.TabIndex = 41;
            this.lblBuyingExample1.Text = " Příklad:";
            this.lblBuyingExample1.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblBuyingExample1.ThemesEnabled = false;
            this.lblBuyingExample1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpCommon
            // 
            this.tpCommon.Controls.Add(this.tagGroupControl1);
            this.tpCommon.Controls.Add(this.chkAutoCreateAccount);
            this.tpCommon.Location = new System.Drawing.Point(4, 22);
            this.tpCommon.Name = "tpCommon";
            this.tpCommon.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommon.Size = new System.Drawing.Size(684, 390);
            this.tpCommon.TabIndex = 2;
            this.tpCommon.Text = "Obecné nastavení";
            this.tpCommon.UseVisualStyleBackColor = true;
            // 
            // tagGroupControl1
            // 
            this.tagGroupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tagGroupControl1.AutoSave = true;
            this.tagGroupControl1.FixedInfoText = null;
            this.tagGroupControl1.InfoPanel = null;
            this.tagGroupControl1.Infrastructure = null;
            this.tagGroupControl1.Location = new System.Drawing.Point(6, 50);
            this.tagGroupControl1.Name = "tagGroupControl1";
            this.tagGroupControl1.Size = new System.Drawing.Size(661, 334);
            this.tagGroupControl1.TabIndex = 1;
            this.tagGroupControl1.TagGroupID = "Loyalty";
            this.tagGroupControl1.TagGroups = null;
            // 
            // chkAutoCreateAccount
            // 
            this.chkAutoCreateAccount.AutoSize = true;
            this.chkAutoCreateAccount.Location = new System.Drawing.Point(21, 27);
            this.chkAutoCreateAccount.Name = "chkAutoCreateAccount";
            this.chkAutoCreateAccount.Size = new System.Drawing.Size(548, 17);
            this.chkAutoCreateAccount.TabIndex = 0;
            this.chkAutoCreateAccount.Text = "Defaultně povolit věrnostní účet (noví zákazníci se vytvářejí s tímto defaultním nastavením věrnostního účtu)";
            this.chkAutoCreateAccount.UseVisualStyleBackColor = true;
            this.chkAutoCreateAccount.CheckedChanged += new System.EventHandler(this.chkAutoCreateAccount_CheckedChanged);
            // 
            // tpTexts
            // 
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(684, 390);
            this.tpTexts.TabIndex = 3;
            this.tpTexts.Text = "tpTexts";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.panel1);
            this.pnlContent.Controls.Add(this.pnTopSeparator);
            this.pnlContent.Controls.Add(this.pnlDescription);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 135);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(728, 530);
            this.pnlContent.TabIndex = 22;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 5F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 50);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.tpMain;
            this.infoPanel1.Size = new System.Drawing.Size(728, 85);
            this.infoPanel1.TabIndex = 20;
            this.infoPanel1.Visible = false;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Controls.Add(this.lblSubtitle);
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Resizable = false;
            this.tpMain.Size = new System.Drawing.Size(728, 25);
            this.tpMain.TabIndex = 2;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblSubtitle.Location = new System.Drawing.Point(162, 4);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(12, 18);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = " ";
            // 
            // toolTip1
            // 
            this.toolTip1.AdjustSize = false;
            this.toolTip1.Image = null;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.TitleColor = System.Drawing.Color.Empty;
            this.toolTip1.TitleFontSize = 0F;
            // 
            // chkFreeDeliveryOnProductForPoints
            // 
            this.chkFreeDeliveryOnProductForPoints.AutoSize = true;
            this.chkFreeDeliveryOnProductForPoints.Location = new System.Drawing.Point(41, 382);
            this.chkFreeDeliveryOnProductForPoints.Name = "chkFreeDeliveryOnProductForPoints";
            this.chkFreeDeliveryOnProductForPoints.Size = new System.Drawing.Size(260, 17);
            this.chkFreeDeliveryOnProductForPoints.TabIndex = 15;
            this.chkFreeDeliveryOnProductForPoints.Text = "Produkty koupené za body mají poštovné zdarma";
            this.chkFreeDeliveryOnProductForPoints.UseVisualStyleBackColor = true;
            this.chkFreeDeliveryOnProductForPoints.CheckedChanged += new System.EventHandler(this.chkShowHiddenCatalogueItems_CheckedChanged);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.infoPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tpMain);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(728, 665);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.pnTopSeparator.ResumeLayout(false);
            this.pnTopSeparator.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tpPointsGain.ResumeLayout(false);
            this.tpPointsGain.PerformLayout();
            this.gpPointsGainFromOrderPrice.ResumeLayout(false);
            this.gpPointsGainFromOrderPrice.PerformLayout();
            this.gpPointsGainFromOrderPriceTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).EndInit();
            this.pnlExample.ResumeLayout(false);
            this.pnlExample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoef)).EndInit();
            this.tpPointsUsing.ResumeLayout(false);
            this.tpPointsUsing.PerformLayout();
            this.panelRangeDetail.ResumeLayout(false);
            this.panelRangeDetail.PerformLayout();
            this.panelBuyingPriceCalculation.ResumeLayout(false);
            this.panelBuyingPriceCalculation.PerformLayout();
            this.panelBuyingPriceCalculationTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpBuingPriceCalculation)).EndInit();
            this.tpCommon.ResumeLayout(false);
            this.tpCommon.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Starts disabled in the designer, and its Enabled state is the unsaved-changes flag read
        /// by SaveSettings and BeforeAction.
        /// </summary>
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Panel pnTopSeparator;
        /// <summary>
        /// Shared with tagGroupControl1 as its info panel. Its visibility is the one user property
        /// restored through _SaveProperties.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
        private System.Windows.Forms.CheckBox chkModuleEnabled;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Enabled follows chkModuleEnabled, while ReadOnly disables its pages one by one.
        /// </summary>
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tpPointsGain;
        private System.Windows.Forms.TabPage tpPointsUsing;
        private System.Windows.Forms.TabPage tpCommon;
        private System.Windows.Forms.CheckBox chkAutoCreateAccount;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPointsGainFromOrderPrice;
        private System.Windows.Forms.CheckBox chkCalculatePointsGainFromOrderPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPointsGainFromOrderPriceTitle;
        private System.Windows.Forms.PictureBox helpPointsGainFromOrderPrice;
        private System.Windows.Forms.ComboBox cbFromOrderPriceWithVat;
        private System.Windows.Forms.Label lblFromOrderPrice;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceRateForGain;
        private System.Windows.Forms.CheckBox chkPointsGainForOrderEnabled;
        private System.Windows.Forms.ComboBox cbOrderPointsSubmitting;
        private System.Windows.Forms.Label lblOrderPointsSubmitting;
        private System.Windows.Forms.ComboBox cbOrderGainRoundType;
        private System.Windows.Forms.Label lblForEach;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceAddXPoints;
        private System.Windows.Forms.Label lbAddXPoints;
        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.CheckBox chkCancelPointsWhenCancellingOrder;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceGainExamplePoints1;
        private System.Windows.Forms.Label lblExample3;
        private System.Windows.Forms.Label lblExample2;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceExamplePrice;
        private System.Windows.Forms.Label lblExample1;
        private System.Windows.Forms.CheckBox chbBuyItemsForPointsEnabled;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel panelBuyingPriceCalculation;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceBuyingExampleProductPrice;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceBuyingExamplePriceInPoints;
        private System.Windows.Forms.Label lblBuyingExample4;
        private System.Windows.Forms.Label lblBuyingExample3;
        private System.Windows.Forms.Label lblBuyingExample2;
        private System.Windows.Forms.ComboBox cbRoundTypeForBuying;
        private System.Windows.Forms.Label lblPriceInPointsForEach;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePriceInPointsMultiple;
        private System.Windows.Forms.Label lblPriceInPointsAdd;
        private System.Windows.Forms.Label lblPriceInPointsFromProductPrice;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceRateForBuying;
        private System.Windows.Forms.ComboBox cbProductPriceWithVat;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel panelBuyingPriceCalculationTitle;
        private System.Windows.Forms.PictureBox helpBuingPriceCalculation;
        private System.Windows.Forms.ComboBox cbBuyingItemsRange;
        private System.Windows.Forms.Label lblBuyingItemsRange;
        private System.Windows.Forms.Panel panelRangeDetail;
        private System.Windows.Forms.Button btnUnselectLevel;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
        private System.Windows.Forms.Button btnSelectLevel;
        private System.Windows.Forms.CheckBox chbBuyingOnlyItemsWithPriceInPoints;
        private System.Windows.Forms.ComboBox cbPriceInPointsCalculateFrom;
        private System.Windows.Forms.Label lblPriceInPointsCalcFrom;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip toolTip1;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceBuyingMinPriceInPoints;
        private System.Windows.Forms.Label lblBuyingMinPriceInPoints;
        private System.Windows.Forms.Label lblItemsRangeExplanation;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pnlExample;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblBuyingExample1;
        /// <summary>
        /// Ticks after 1500 ms. Its Tick handler turns the control stored in Tag back to a regular
        /// font and stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox chkShowHiddenCatalogueItems;
        private System.Windows.Forms.ComboBox cbCustomerCoefficientUsage;
        private System.Windows.Forms.Label lblCustomerCoefficientUsage;
        private System.Windows.Forms.CheckBox chkAlwaysRoundPointsToInt;
        private System.Windows.Forms.Label lblExampleWithCorrCoeff2;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceGainExamplePoints2;
        /// <summary>
        /// Starts at 2.0 with a step of 0.1 and a minimum of 0.01. It only feeds the second gain
        /// example and is never stored.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCoef;
        private System.Windows.Forms.Label lblExampleWithCorrCoef;
        private System.Windows.Forms.Label lblExample;
        private System.Windows.Forms.CheckBox chkSaleForbiddenEnabled;
        private System.Windows.Forms.CheckBox chkCancelPointsWhenUnexecutableOrder;
        /// <summary>
        /// Enabled only while the status panel reports a successful install or data exchange.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
        /// <summary>
        /// Its Infrastructure and InfoPanel are null from the designer and are filled in by
        /// UpdateGUI before LoadTags runs.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl tagGroupControl1;
        private System.Windows.Forms.TabPage tpTexts;
        private System.Windows.Forms.CheckBox chkFreeDeliveryOnProductForPoints;

        #endregion
    }
}
