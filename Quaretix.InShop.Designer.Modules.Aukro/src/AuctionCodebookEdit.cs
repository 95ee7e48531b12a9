/*
 * Edits one auction listing inside a master edit form that drives it through IMasterEditControl.
 * The host supplies the infrastructure, the form and the auction. UpdateGUI sets every caption and
 * fills the option lists from the provider's attribute columns. IndexChanged then copies the
 * auction into the controls while change events are muted. User edits go back into the same
 * auction object: selections, check lists and number boxes write at once, plain text boxes write
 * on Leave, and edits mark the form dirty through DataChanged, with the disableEvents flag telling
 * loading apart from editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LanguageManager;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Editor for one auction listing inside the master edit form. Controls are filled from
    /// actualItem, and edits are written back field by field through the event handlers below.
    /// </summary>
    public class AuctionCodebookEdit : UserControl, IMasterEditControl
    {
        #region priv. data
        /// <summary>
        /// Set through IMasterEditControl.Infrastructure and read only by UpdateObject and
        /// CurrentWindowText. Every other method takes its strings and settings from
        /// InstanceInfo.Infrastructure instead.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Written through the EditorMode setter and read only by CurrentWindowText, where
        /// EditorModes.New picks the new-item caption and any other mode picks the edit caption.
        /// </summary>
        private EditorModes editorMode;
        /// <summary>
        /// Receives DataChanged notifications and supplies AcceptButton, OKButton and
        /// TaskBarTextFormat. UpdateObject, CurrentWindowText and the description editor's Enter
        /// and Leave handlers use it without a null check, so it has to be set before those run.
        /// Both DataChanged methods skip the notification while it is null.
        /// </summary>
        private IMasterEditForm masterEditForm;
        /// <summary>
        /// nactena aukce
        /// </summary>
        private Quaretix.InShop.Modules.Aukro.Auction actualItem;
        /// <summary>
        /// Its text becomes the auction Title on Leave. It is also added to the window caption by
        /// CurrentWindowText and gets focus from FocusDefaultControl.
        /// </summary>
        private AVLabeledEdit tbTitle;
        private Label lSaleType;
        /// <summary>
        /// Its SelectedIndex drives the price layout. Index 0 shows the start price and locks the
        /// quantity at 1, and index 1 hides the start price and unlocks the quantity.
        /// </summary>
        private ComboBox cbSalesType;
        private Panel panel1;
        private Label lDescription;
        /// <summary>
        /// Entering this editor clears the form's accept button and leaving restores it and writes
        /// Description. Its CodeChanged handler also serves as the shared dirty marker for the
        /// plain text boxes.
        /// </summary>
        private WYSIWYGEditor wysiwygEditorDescription;
        /// <summary>
        /// UpdateGUIData walks the direct children of every page of this control to lock or unlock
        /// a listing by its Status.
        /// </summary>
        private TabControl tcMain;
        private TabPage tpCategories;
        private Label lDuration;
        private AVComboBox cbDuration;
        private Button btnCategory;
        /// <summary>
        /// Read-only display of the auction's CategoryPath. No handler here writes it back.
        /// </summary>
        private AVLabeledEdit txCategory;
        private TabPage tpOtherAttrs;
        /// <summary>
        /// Holds the per-category attribute panels built by ShowLevelsAttributes. The designer adds
        /// nothing to it.
        /// </summary>
        private Panel pOthersAttrs;
        private Panel pExtras;
        private AVThinPanel lExtras;
        private AVThinPanel lOthersAttrs;
        private Panel panel2;
        /// <summary>
        /// The integer value of each checked option is part of the ExtraElections sum kept by
        /// chbExtras_ItemCheck.
        /// </summary>
        private CheckedListBox chbExtras;
        private TabPage tpPictures;
        private Label lBuyNow;
        private Label lBeginPrice;
        /// <summary>
        /// Like txBeginPrice and txAmmount, this box starts with Value -2147483648, which equals
        /// Int32.MinValue, until UpdateGUIData loads the auction.
        /// </summary>
        private CurrencyEdit txBuyNow;
        private CurrencyEdit txBeginPrice;
        private AVComboBox cbMeasurementUnit;
        private Label lCountry;
        private ComboBox cbCountries;
        private Label lRegion;
        private ComboBox cbRegions;
        private AVLabeledEdit txCity;
        private TabPage tpDeliveries;
        private GroupBox gbPaymentBefore;
        private paymentSelect psRecommendedParcel;
        private paymentSelect psValuableLetter;
        private paymentSelect psGeneralLetter;
        private paymentSelect psEMS;
        private paymentSelect psValuableParcel;
        private paymentSelect psCommercialParcel;
        private paymentSelect psGeneralParcel;
        private Panel panel3;
        private Label lCount;
        private Label lFirstItem;
        private Label lNextItem;
        private Label lBilling;
        /// <summary>
        /// Filled from provider attribute column 12 and selected from the auction's Billing when a
        /// listing is loaded.
        /// </summary>
        private AVComboBox cbBilling;
        private TextBox txDeliveryInfo;
        private Label lDeliveryInfo;
        private AVLabeledEdit txBankAccount2;
        private AVLabeledEdit txBankAccount1;
        private GroupBox gbPayConds;
        private CheckedListBox chbPayConds;
        private GroupBox gbPayWay;
        private CheckedListBox chbPayWay;
        private GroupBox gbPaymentUponAccept;
        private paymentSelect psPersonCollect;
        private paymentSelect psCourierService2;
        private paymentSelect psCashOnDelivery;
        private Panel panel4;
        private Label lCount2;
        private Label lFirstItem2;
        private Label lNextItem2;
        private paymentSelect psShipmentAbroad;
        private paymentSelect psCourierService;
        private paymentSelect psEmail;
        /// <summary>
        /// Holds the piece count. It is forced to 1 and disabled whenever the sales type index is
        /// 0.
        /// </summary>
        private CurrencyEdit txAmmount;
        private Label lAmmount;
        private GroupBox gbAddress;
        private Label lAuctionState;
        private Label lBeginDate;
        /// <summary>
        /// Supplies only the date part of BeginDate. txBeginTime, shown as an up-down time picker,
        /// supplies the hours, minutes and seconds.
        /// </summary>
        private AVDateTimePicker txBeginDate;
        private Label lPostCode;
        private MaskedTextBox txPostCode;
        private Panel panelPicture;
        /// <summary>
        /// Shows the auction's Picture1, and pictureBox_BindingContextChanged chooses Normal or
        /// Zoom for it.
        /// </summary>
        private PictureBox pictureBox;
        private GroupBox gbState;
        private Label lAvalCount;
        private Label lEndDate;
        private Label lStartDate;
        private LinkLabel linkLabel;
        private AVDateTimePicker txBeginTime;
        /// <summary>
        /// Opens the auction's product in another module through btnEditProduct_Click.
        /// </summary>
        private Button btnEditProduct;
        private paymentSelect psAukroPointCash;
        /// <summary>
        /// psAukroPoint sits among the prepaid rows and psAukroPointCash among the
        /// cash-on-acceptance rows. Each is loaded from its own auction property.
        /// </summary>
        private paymentSelect psAukroPoint;

        #endregion
        #region priv. data
        /// <summary>
        /// dataChanged records unsaved edits. disableEvents is set while controls are being filled,
        /// so handlers can tell programmatic changes from user edits.
        /// </summary>
        private Boolean dataChanged = false;
        private Boolean disableEvents = false;
        /// <summary>
        /// Designer container; InitializeComponent never assigns it, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region ctor etc
        /// <summary>
        /// Only builds the controls. Nothing shows auction data until the host sets ActualItem and
        /// calls IndexChanged.
        /// </summary>
        public AuctionCodebookEdit()
        {
            InitializeComponent();
        }
        #endregion
        #region IMasterEditControl
        /// <summary>
        /// infarstruktura, predana z DesignerInfrast...
        /// </summary>
        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Product is used only by CreateNewItem, as the product a new auction is made for.
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// nacitam si z aukce data
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            // With no auction the method does nothing, so the controls keep whatever they showed
            // for the previous listing.
            if (actualItem != null)
            {
                // Controls are refilled with change events suppressed, so loading an auction does
                // not mark it dirty. dataChanged is then reset so the freshly loaded item starts
                // clean.
                disableEvents = true;
                UpdateGUIData();
                disableEvents = false;
                dataChanged = false;
            }

        }
        /// <summary>
        /// Select item from combobox
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="Value"></param>
        private void SetComboBoxIndex(ComboBox combo, Object Value)
        {
            // The stored value is formatted to a string and compared with each option's Value
            // string. If no option matches, SelectedIndex is left as it was. If several match, the
            // last one wins. Every item must be an AttributeColumnOption, so LoadAukroAttrsOptions
            // has to replace the designer placeholder items first.
            String customValue = XmlFormatter.Format(Value);
            // The loop does not stop at the first match, so every item is compared on each call.
            for (int i = 0; i < combo.Items.Count; ++i)
            {
                if ((combo.Items[i] as AttributeColumnOption).Value == customValue)
                {
                    combo.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Compare Equals flags and sets check of CheckBoxlist
        /// </summary>
        /// <param name="listBox"></param>
        /// <param name="Value"></param>
        private void SetCheckBoxlistIndex(CheckedListBox listBox, int Value)
        {
            for (int i = 0; i < listBox.Items.Count; ++i)
            {
                // Each option's Value string is parsed to an int here. The ItemCheck handlers
                // parse the same string, so loading and editing read each flag the same way.
                int itemValue = (int)XmlFormatter.Parse((listBox.Items[i] as AttributeColumnOption).Value, typeof(int));
                // An item is checked when all of its bits are already in Value. Example: Value 5
                // (binary 101) checks options 1 and 4 and leaves 2 unchecked. An option whose
                // value is 0 is always checked. This runs while disableEvents is set, so the
                // ItemCheck handlers do not add those flags to the stored value a second time.
                bool check = ((itemValue | Value) == Value);
                listBox.SetItemChecked(i, check);
            }
        }

        /// <summary>
        /// Copies every displayed field from actualItem into the controls and rebuilds the payment
        /// rows and attribute panels. It sets disableEvents itself, so the handlers are muted even
        /// when it is reached without IndexChanged.
        /// </summary>
        private void UpdateGUIData()
        {
            if (actualItem != null)
            {
                disableEvents = true;
                try
                {
                    // The same labels are reused for every auction, so they are made visible again
                    // before the checks below hide the ones without a value.
                    lEndDate.Visible = true;
                    lStartDate.Visible = true;
                    lAvalCount.Visible = true;
                    // A provider ID above 0 means the auction exists on the auction site, so a
                    // link is shown. Otherwise the label is emptied.
                    if (actualItem.IDProviderAuction > 0)
                    {
                        // String 4275 is a format taking the provider auction ID as its only
                        // argument.
                        linkLabel.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4275), actualItem.IDProviderAuction);
                    }
                    else
                        linkLabel.Text = String.Empty;

                    tbTitle.Text = actualItem.Title;
                    // The state line is string 4215 filled with the text returned by
                    // AuctionsCodebook.GetStatus for this auction.
                    lAuctionState.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4215), AuctionsCodebook.GetStatus(actualItem));
                    // DateTime.MinValue and Int32.MinValue mean "not set" here. The matching label
                    // is hidden instead of showing a placeholder date or number.
                    if (actualItem.End != DateTime.MinValue)
                        lEndDate.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4217), actualItem.End.ToString("dd.MM.yyyy HH:mm"));
                    else
                        lEndDate.Visible = false;
                    if (actualItem.Begin != DateTime.MinValue)
                        lStartDate.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4216), actualItem.Begin.ToString("dd.MM.yyyy HH:mm"));
                    else
                        lStartDate.Visible = false;
                    if (actualItem.QuantityAct!=Int32.MinValue)
                      lAvalCount.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4218), actualItem.QuantityAct);
                    else
                      lAvalCount.Visible = false;
                    txCategory.Text = actualItem.CategoryPath;

                    String description = actualItem.Description;
                    // The description is handed to the editor as XHTML body code. It returns to
                    // the auction only through wysiwygEditorDescription_Leave.
                    wysiwygEditorDescription.XhtmlBodyCode = description;

                    // Index 0 means auction and 1 means buy-now. Any other type is shown as
                    // buy-now. Setting SelectedIndex can raise cbSalesType_SelectedIndexChanged,
                    // and disableEvents keeps that handler from resetting StartPrice during
                    // loading.
                    switch (actualItem.GetAuctionType())
                    {
                        case AuctionProvider.AUCTIONTYPEENUM.AUCTION:
                            cbSalesType.SelectedIndex = 0;
                            break;
                        case AuctionProvider.AUCTIONTYPEENUM.BUYNOWOVERALL:
                            cbSalesType.SelectedIndex = 1;
                            break;
                        default:
                            cbSalesType.SelectedIndex = 1;
                            break;
                    }

                    // Both prices are loaded whatever the sales type. The buy-now case only hides
                    // the start price box.
                    txBeginPrice.Value = actualItem.StartPrice;
                    txBuyNow.Value = actualItem.BuyNowPrice;
                    // An auction always sells exactly one piece, so the quantity box is locked at
                    // 1. Only buy-now takes the stored StartAmmount.
                    if (cbSalesType.SelectedIndex == 0)
                    {
                        txAmmount.Enabled = false;
                        txAmmount.Value = 1;
                    }
                    else
                    {
                        txAmmount.Enabled = true;
                        txAmmount.Value = actualItem.StartAmmount;
                    }

                    // A new auction with no begin date defaults to now. Both pickers receive the
                    // same full DateTime; one shows the date and the other the time.
                    if (actualItem.BeginDate == DateTime.MinValue)
                    {
                        // Events are muted at this point, so the default "now" is only displayed.
                        // The auction's BeginDate stays DateTime.MinValue until the user changes
                        // either picker.
                        txBeginDate.Value = DateTime.Now;
                        txBeginTime.Value = txBeginDate.Value;
                    }
                    else
                    {
                        txBeginDate.Value = actualItem.BeginDate;
                        txBeginTime.Value = actualItem.BeginDate;
                    }
                    txCity.Text = actualItem.City;
                    txPostCode.Text = actualItem.PostCode;
                    txBankAccount1.Text = actualItem.BankAccount1;
                    txBankAccount2.Text = actualItem.BankAccount2;
                    txDeliveryInfo.Text = actualItem.DeliveryInfo;
                    // Stored values are matched by option value, not by list position, so a change
                    // in the order of the provider's options does not change what is selected.
                    SetComboBoxIndex(cbBilling, actualItem.Billing);
                    SetComboBoxIndex(cbCountries, actualItem.CountryIndex);
                    SetComboBoxIndex(cbRegions, actualItem.RegionIndex);
                    SetComboBoxIndex(cbMeasurementUnit, actualItem.MeasurementUnitIndex);
                    SetCheckBoxlistIndex(chbPayConds, actualItem.ExtraPaymentConditions);
                    SetCheckBoxlistIndex(chbPayWay, actualItem.Payments);
                    SetCheckBoxlistIndex(chbExtras, actualItem.ExtraElections);
                    SetComboBoxIndex(cbDuration, actualItem.Duration);
                    // The payment rows are refilled while disableEvents is still set, so any
                    // OnChange they raise reaches DataChanged and is dropped there.
                    UpdatePayments();
                    ShowLevelsAttributes();
                    if (actualItem.Picture1 != null)
                    {
                        pictureBox.Image = actualItem.Picture1;
                    }
                    else
                        pictureBox.Image = null;
                    // Status above 0 locks the listing by disabling the direct children of every
                    // tab page. Anything nested inside a group box or panel is disabled through
                    // its parent.
                    Boolean editDisabled = (actualItem.Status > 0);
                    for (int i = 0; i < tcMain.TabPages.Count; ++i)
                        for (int j = 0; j < tcMain.TabPages[i].Controls.Count; ++j)
                            tcMain.TabPages[i].Controls[j].Enabled =! editDisabled;
                    btnEditProduct.Enabled = true;
                    (this.ParentForm as AukroMasterEditForm).VerifyEnabled = (actualItem.Status <= 0);
                    // linkLabel and gbState are direct children of tpCategories, so re-enabling
                    // them here keeps the link and the state summary usable on a locked listing.
                    linkLabel.Enabled = true;
                    gbState.Enabled = true;
                }
                finally
                {
                    // Clearing the flag in finally matters: if loading throws and the flag stays
                    // set, every later edit would be ignored and never marked as a change.
                    disableEvents = false;
                }
            }
        }
        /// <summary>
        /// zobrazi urovnove atributy
        /// </summary>
        private void ShowLevelsAttributes()
        {
            // Without an auction or a category, the attribute tab keeps its previous panels,
            // because Clear runs only inside both checks.
            if (actualItem != null)
            {
                if (actualItem.AuctionCategory != null)
                {
                    // Attribute panels are rebuilt from scratch for each auction, because the
                    // category decides which attributes exist.
                    pOthersAttrs.Controls.Clear();
                    AttributeColumn attrCol;
                    // Each panel is docked to the top, and a top-docked control added later sits
                    // above the ones added before it, as panel3 does in gbPaymentBefore. The
                    // category's last attribute is therefore shown first.
                    for (int i = 0; i < actualItem.AuctionCategory.AllAttributes.Count; ++i)
                    {
                        attrCol = actualItem.AuctionCategory.AllAttributes[i];
                        // attrPanel stays null only for an unknown IDType, and that case leaves
                        // the iteration through continue before the panel is used.
                        IpAttribute attrPanel = null;
                        // Only these IDType codes have an editor panel. Types 4 and 5 share the
                        // combobox editor.
                        switch (attrCol.IDType)
                        {
                            case 1:
                                attrPanel = new pAttributeString();
                                break;
                            case 2:
                                attrPanel = new pAttributeInt();
                                break;
                            case 4:
                            case 5:
                                attrPanel = new pAttributeCombobox();
                                break;
                            case 9:
                                attrPanel = new pAttributeDateTime();
                                break;
                            case 13:
                                attrPanel = new pAttributeDate();
                                break;
                            case 3:
                                attrPanel = new pAttributeFloat();
                                break;
                            case 8:
                                attrPanel = new pAttributeTextarea();
                                break;
                            case 6:
                                attrPanel = new pAttributeCheckListbox();
                                break;
                            default:
                                continue;
                        }
                        (attrPanel as Control).Dock = DockStyle.Top; 
                        pOthersAttrs.Controls.Add((attrPanel as Control));
                        // Changed is hooked before the panel is filled. This method runs only from
                        // UpdateGUIData while disableEvents is set, so changes raised by the fill
                        // are ignored by DataChanged.
                        attrPanel.Changed += new EventHandler(attPanel_Changed);
                        // The panel first receives the attribute column definition and then the
                        // auction whose values it displays.
                        attrPanel.UpdateGui(actualItem.AuctionCategory.AllAttributes[i]);
                        attrPanel.UpdateGuiData(actualItem);
                    }
                }
            }
        }

        /// <summary>
        /// Only marks the form dirty. No auction field is written in this handler.
        /// </summary>
        private void attPanel_Changed(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// The cash-on-acceptance rows psCourierService2 and psAukroPointCash are filled from
        /// CourierCashService and AukroPointCash. They share label text with their prepaid
        /// counterparts, and only the group box tells the two apart.
        /// </summary>
        private void UpdatePayments()
        {
            // Each row is filled from its own auction property and then hooked to
            // Payment_OnChange. Row edits reach this class only as a dirty mark.
            psCashOnDelivery.UpdateGuiData(actualItem.CashOnDelivery);
            psCashOnDelivery.OnChange += new EventHandler(Payment_OnChange);
            psCommercialParcel.UpdateGuiData(actualItem.CommercialParcel);
            psCommercialParcel.OnChange += new EventHandler(Payment_OnChange);
            psCourierService.UpdateGuiData(actualItem.CourierService);
            psCourierService.OnChange += new EventHandler(Payment_OnChange);
            psCourierService2.UpdateGuiData(actualItem.CourierCashService);
            psCourierService2.OnChange += new EventHandler(Payment_OnChange);
            psEMS.UpdateGuiData(actualItem.EMS);
            psEMS.OnChange += new EventHandler(Payment_OnChange);
            psGeneralLetter.UpdateGuiData(actualItem.GeneralLetter);
            psGeneralLetter.OnChange += new EventHandler(Payment_OnChange);
            psGeneralParcel.UpdateGuiData(actualItem.GeneralParcel);
            psGeneralParcel.OnChange += new EventHandler(Payment_OnChange);
            psRecommendedParcel.UpdateGuiData(actualItem.RecommendedParcel);
            psRecommendedParcel.OnChange += new EventHandler(Payment_OnChange);
            psShipmentAbroad.UpdateGuiData(actualItem.ShipmentAbroad);
            psShipmentAbroad.OnChange += new EventHandler(Payment_OnChange);
            psValuableLetter.UpdateGuiData(actualItem.ValuableLetter);
            psValuableLetter.OnChange += new EventHandler(Payment_OnChange);
            psAukroPoint.UpdateGuiData(actualItem.AukroPoint);
            psAukroPoint.OnChange += new EventHandler(Payment_OnChange);
            psAukroPointCash.UpdateGuiData(actualItem.AukroPointCash);
            psAukroPointCash.OnChange += new EventHandler(Payment_OnChange);            
            psValuableParcel.UpdateGuiData(actualItem.ValuableParcel);
            psValuableParcel.OnChange += new EventHandler(Payment_OnChange);
            psPersonCollect.UpdateGuiData(actualItem.PersonCollect);
            psPersonCollect.OnChange += new EventHandler(Payment_OnChange);
            psEmail.UpdateGuiData(actualItem.EmailPayment);
            psEmail.OnChange += new EventHandler(Payment_OnChange);
        }

        /// <summary>
        /// Marks the form dirty for any payment row without looking at which row raised the event.
        /// </summary>
        private void Payment_OnChange(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Does nothing. Captions change only when UpdateGUI runs.
        /// </summary>
        void IMasterEditControl.ActiveLanguageChanged()
        {
        }

        /// <summary>
        /// Zmena default CurrencyModelu - predam
        /// </summary>
        void IMasterEditControl.DefaultCurrencyChanged()
        {
        }
        /// <summary>
        /// aktualni aukce+ setter
        /// </summary>
        public BaseBusinessObject ActualItem
        {
            // Returns the loaded Auction typed as BaseBusinessObject, or null when the last value
            // set was not an Auction.
            get { return actualItem; }
            // The "as" cast means any object that is not an Auction leaves actualItem null. Every
            // handler then does nothing and IndexChanged skips loading.
            set { actualItem = value as Quaretix.InShop.Modules.Aukro.Auction; }
        }
        /// <summary>
        /// Save teto aukce
        /// </summary>
        /// <param name="showMessage"></param>
        /// <param name="checkVersion"></param>
        /// <returns></returns>
        Boolean IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            // Moving focus onto the accept button makes the field being edited lose focus, so its
            // Leave handler copies the pending text into actualItem before Save runs. Title, city,
            // post code, bank accounts, delivery info and description reach the auction only
            // through Leave handlers.
            if (masterEditForm.AcceptButton != null)
                (masterEditForm.AcceptButton as Button).Focus();
            // The confirmation is asked only when showMessage is set and something changed.
            // Answering No returns true without saving.
            if (showMessage && dataChanged)
            {
                if (
                    StandardHTMLDialog.Show(
                        infrastructure.LanguageManager.GetString(69),
                        infrastructure.LanguageManager.GetString(68),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No)
                    return true;
            }
            // Save receives checkVersion unchanged, and actualItem is used without a null check,
            // so an auction has to be loaded. dataChanged is not cleared here; only IndexChanged
            // resets it.
            actualItem.Save(checkVersion);
            // True is returned after saving. An exception from Save is not caught here.
            return true;
        }

        void IMasterEditControl.DataChanged()
        {
            // Changes are recorded only once MasterEditForm has been assigned. Before that,
            // dataChanged stays false.
            if (!disableEvents)
            {
                if (masterEditForm != null)
                {
                    dataChanged = true;
                    masterEditForm.DataChanged();
                }
            }
        }
        /// <summary>
        /// bylo neco zmeneno??
        /// </summary>
        Boolean IMasterEditControl.IsDataChanged
        {
            // Set by either DataChanged method and cleared only by IndexChanged.
            get { return dataChanged; }
        }
        /// <summary>
        /// UC pro plochu wajdadla
        /// </summary>
        UserControl IMasterEditControl.ClientUserControl
        {
            // The control itself is the client area the host places in its window.
            get { return this; }
        }
        /// <summary>
        /// edit mod
        /// </summary>
        EditorModes IMasterEditControl.EditorMode
        {
            set { editorMode = value; }
        }
        /// <summary>
        /// hlavni window, ktereho jsem soucasti
        /// </summary>
        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set { masterEditForm = value; }
        }

        /// <summary>
        /// Returns null when InstanceInfo.Instance is not set, and CreateNewItem treats that as
        /// "cannot create".
        /// </summary>
        public AuctionCategory GetActiveAuctionCategory()
        {
            if (InstanceInfo.Instance != null)
                return InstanceInfo.Instance.ActiveCategory;
            return null;
        }
        /// <summary>
        /// update jazyka
        /// </summary>
        void IMasterEditControl.UpdateGUI()
        {
            // Each caption comes from LanguageManager by numeric string ID. The designer texts of
            // these controls are replaced on every call.
            btnEditProduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4334);
            tpCategories.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4107);
            tpDeliveries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4108);
            tpOtherAttrs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4109);
            tpPictures.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4117);
            lAmmount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4102);
            lBeginDate.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4105);
            lBuyNow.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4104);
            lBeginPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4103);
            txCategory.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4098);
            tbTitle.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4096);
            lDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4100);
            lSaleType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4101);
            lDuration.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4106);
            gbAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4144);
            txCity.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4173);
            lPostCode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4174);
            lRegion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4172);
            lCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4171);
            lExtras.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4110);
            lOthersAttrs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4116);
            lBilling.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4120);
            psCashOnDelivery.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4134);
            psCommercialParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4125);
            psCourierService.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4135);
            psCourierService2.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4135);
            psEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4131);
            psEMS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4127);
            psGeneralLetter.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4128);
            psGeneralParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4124);
            psPersonCollect.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4137);
            psRecommendedParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4130);
            psShipmentAbroad.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4133);
            psValuableLetter.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4129);
            psValuableParcel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4126);
            psAukroPoint.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4461);
            psAukroPointCash.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4461);
            gbPayConds.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4140);
            gbPaymentBefore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4138);
            gbPaymentUponAccept.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4137);
            gbPayWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4139);
            txBankAccount1.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4141);
            txBankAccount2.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4142);
            lDeliveryInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4143);
            gbState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4219);
            // The editor settings are applied in order: the global WYSIWYG switch, the placement
            // manager, the captions, then the saved design mode. The switch handler is attached
            // last, so on the first call the restoring SwitchMode runs before any handler is
            // attached.
            wysiwygEditorDescription.WysiwygModeDisabled = InstanceInfo.Infrastructure.SQLConfig.WysiwygEditorDisabled;
            wysiwygEditorDescription.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
            wysiwygEditorDescription.UpdateGui(InstanceInfo.Infrastructure.LanguageManager);
            wysiwygEditorDescription.SwitchMode(GetWysiwigDesignMode());
            wysiwygEditorDescription.OnSwitchMode += new EventHandler<UIChangedEventArgs>(weEnhancedDescription_OnSwitchMode);
            // UpdateGUI has to run before UpdateGUIData: the option lists filled here are what
            // SetComboBoxIndex and SetCheckBoxlistIndex search.
            LoadAukroAttrsOptions();
        }

        /// <summary>
        /// If the setting is missing, the editor opens in design mode. The key "wysiwig" must be
        /// spelled the same here and in SetWysiwigDesignMode.
        /// </summary>
        private Boolean GetWysiwigDesignMode()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(
                    InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig"))
                return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(
                    InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig");

            return true;
        }
        /// <summary>
        /// The value is written and ApplyChanges is called at once, so the chosen mode persists
        /// without waiting for the listing to be saved.
        /// </summary>
        private void SetWysiwigDesignMode(Boolean value)
        {
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig", value);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        private void weEnhancedDescription_OnSwitchMode(object sender, UIChangedEventArgs e)
        {
            // Only switches made by the user are stored. The SwitchMode call in UpdateGUI restores
            // the saved mode without writing it back.
            if (e.InvokedByUser)
                this.SetWysiwigDesignMode((sender as WYSIWYGEditor).DesignMode);
        }

        /// <summary>
        /// Each list is cleared before it is refilled, so repeated UpdateGUI calls do not duplicate
        /// options.
        /// </summary>
        private void LoadAukroAttrsOptions()
        {
            // The order of these two items is the sales-type rule used by UpdateGUIData and
            // cbSalesType_SelectedIndexChanged: index 0 is auction and index 1 is buy-now. The
            // designer's placeholder items are dropped here.
            cbSalesType.Items.Clear();
            cbSalesType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(4118));
            cbSalesType.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(4119));

            cbDuration.Items.Clear();
            // If the provider has no such column, the list stays empty and the matching stored
            // value cannot be selected.
            AttributeColumn attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(4);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    // The option objects themselves go into the list. The Format handlers show
                    // their Description, and the selection handlers parse their Value.
                    cbDuration.Items.Add(attrCol.Options[i]);
                }
            }

            cbMeasurementUnit.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(28);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    cbMeasurementUnit.Items.Add(attrCol.Options[i]);
                }
            }

            cbBilling.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(12);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    cbBilling.Items.Add(attrCol.Options[i]);
                }
            }

            // The check lists keep the provider's option order, and the ItemCheck handlers look
            // options up by e.Index in this same list.
            chbPayWay.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(14);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    chbPayWay.Items.Add(attrCol.Options[i]);
                }
            }

            chbPayConds.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(13);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    // Options described as "-" get no checkbox. Their bits stay in
                    // ExtraPaymentConditions untouched, because neither the load nor the ItemCheck
                    // handler sees them.
                    if (attrCol.Options[i].Description != "-")
                        chbPayConds.Items.Add(attrCol.Options[i]);
                }
            }
            cbCountries.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(9);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    cbCountries.Items.Add(attrCol.Options[i]);
                }
            }

            cbRegions.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(10);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                    cbRegions.Items.Add(attrCol.Options[i]);
                }
            }

            chbExtras.Items.Clear();
            attrCol = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(15);
            if (attrCol != null)
            {
                for (int i = 0; i < attrCol.Options.Count; ++i)
                {
                   chbExtras.Items.Add(attrCol.Options[i]);
                }
            }
        }

        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            Auction ret = null;
            // No active category means no auction can be created, and null is returned.
            // PrefillValues runs only on a successfully created auction.
            AuctionCategory actCat = GetActiveAuctionCategory();
            if (actCat != null)
            {
                ret = actCat.CreateNewAuction(Product);
                ret.PrefillValues();
            }
            return ret;
        }
        /// <summary>
        /// focus na prvni kontrolu
        /// </summary>
        void IMasterEditControl.FocusDefaultControl()
        {
            tbTitle.Focus();
        }
        /// <summary>
        /// text okna - setting
        /// </summary>
        string IMasterEditControl.CurrentWindowText
        {
            get
            {
                // The caption is string 4223 for EditorModes.New and string 4224 for every other
                // mode.
                String title = (editorMode == EditorModes.New) ? infrastructure.LanguageManager.GetString(4223) :
                    infrastructure.LanguageManager.GetString(4224);
                // The auction title is added to the window caption through TaskBarTextFormat only
                // when it is not blank. Otherwise only the new or edit caption is shown.
                if (tbTitle.Text.Trim() != String.Empty)
                    title =
                        String.Format(masterEditForm.TaskBarTextFormat, title,
                                      tbTitle.Text);
                return title;
            }
        }

        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            // Hands the incoming item back unchanged, so the host switches to exactly the item it
            // asked for.
            return item;
        }

        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // Returns false and leaves dataCollection untouched.
            return false;
        }

        /// <summary>
        /// Neither closing hook does anything; nothing is released or saved when the master form
        /// closes.
        /// </summary>
        void IMasterEditControl.MasterFormClosing()
        {
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
        }

        private void cbSalesType_Format(object sender, ListControlConvertEventArgs e)
        {
        }

        private void cbDuration_Format(object sender, ListControlConvertEventArgs e)
        {
            // Options are shown by their Description rather than by ToString. cbSalesType_Format
            // is empty because that list holds plain strings.
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void cbMeasurementUnit_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void cbCountries_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void cbRegions_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void cbBilling_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void chbPayWay_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void chbPayConds_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        private void chbExtras_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as AttributeColumnOption).Description;
        }

        /// <summary>
        /// Many text boxes hook their TextChanged to this handler just to mark the form dirty.
        /// Their values are copied into the auction in their own Leave handlers.
        /// </summary>
        private void wysiwygEditorDescription_CodeChanged(object sender, EventArgs e)
        {
            DataChanged();
        }
        #endregion

        /// <summary>
        /// This public copy follows the same rules as the interface DataChanged. Child panels and
        /// the shared handlers call this one.
        /// </summary>
        public void DataChanged()
        {
            if (!disableEvents)
            {
                if (masterEditForm != null)
                {
                    dataChanged = true;
                    masterEditForm.DataChanged();
                }
            }
        }

        /// <summary>
        /// Every Leave writes the description and calls DataChanged, whether or not the text
        /// changed.
        /// </summary>
        private void wysiwygEditorDescription_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // CodeChanged only marks the form dirty. The description is copied into the
                    // auction only here, when the editor loses focus.
                    actualItem.Description = wysiwygEditorDescription.XhtmlBodyCode;
                    DataChanged();
                }
            }

            // The accept button is restored on every Leave, even with no auction loaded or while
            // events are muted. This undoes wysiwygEditorDescription_Enter.
            masterEditForm.AcceptButton = masterEditForm.OKButton;

        }

        /// <summary>
        /// This handler does not call DataChanged. The TextChanged hook to
        /// wysiwygEditorDescription_CodeChanged has already marked the form dirty.
        /// </summary>
        private void tbTitle_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    actualItem.Title = tbTitle.Text;
                }
            }
        }

        /// <summary>
        /// The visibility and Enabled changes run even while loading. Only the write to the auction
        /// and the dirty mark wait until disableEvents is clear.
        /// </summary>
        private void cbSalesType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbSalesType.SelectedIndex)
            {
                case 0:
                    txBeginPrice.Visible = true;
                    lBeginPrice.Visible = true;
                    txAmmount.Enabled = false;
                    txAmmount.Value = 1;
                    break;
                case 1:
                    txBeginPrice.Visible = false;
                    lBeginPrice.Visible = false;
                    txAmmount.Enabled = true;
                    // Switching to buy-now clears StartPrice to Int32.MinValue, the value this
                    // class uses for "not entered". Switching back to auction does not restore the
                    // old price.
                    if (actualItem != null && !disableEvents) actualItem.StartPrice = Int32.MinValue;
                    break;
                default:
                    break;
            }
            // Any index change made by the user marks the form dirty, whichever case ran.
            if (actualItem != null && !disableEvents)DataChanged();
        }

        private void txBeginPrice_OnValueChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // The new price goes into StartPrice on every value change, not on Leave.
                    actualItem.StartPrice = txBeginPrice.Value;
                    DataChanged();
                }
            }

        }

        private void txBuyNow_OnValueChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // BuyNowPrice follows the box on every value change, the same way StartPrice
                    // does.
                    actualItem.BuyNowPrice = txBuyNow.Value;
                    DataChanged();
                }
            }

        }

        private void txBeginDate_ValueChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    DateTime time;
                    time = new DateTime();
                    // The start is built from the date part of txBeginDate plus the hour, minute
                    // and second of txBeginTime; milliseconds are dropped. Example: date D with
                    // time 14:30:15 gives D 14:30:15. Both pickers use this handler, so changing
                    // either one rebuilds BeginDate.
                    time = txBeginDate.Value.Date;
                    time = time.AddHours(txBeginTime.Value.Hour);
                    time = time.AddMinutes(txBeginTime.Value.Minute);
                    time = time.AddSeconds(txBeginTime.Value.Second);
                    actualItem.BeginDate = time;
                    DataChanged();
                }
            }

        }

        private void cbDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // SelectedItem is null while the list is empty or being refilled. The stored
                    // value is the option's parsed Value, not its position in the list.
                    if (cbDuration.SelectedItem != null)
                    {
                        actualItem.Duration = (int)XmlFormatter.Parse((cbDuration.SelectedItem as AttributeColumnOption).Value, typeof(int));
                        DataChanged();
                    }
                }
            }

        }

        private void cbMeasurementUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    if (cbMeasurementUnit.SelectedItem != null)
                    {
                        // Despite the name, MeasurementUnitIndex receives the option's parsed
                        // Value, which is the same key SetComboBoxIndex matches when the listing
                        // is loaded.
                        actualItem.MeasurementUnitIndex = (int)XmlFormatter.Parse((cbMeasurementUnit.SelectedItem as AttributeColumnOption).Value, typeof(int));
                        DataChanged();
                    }
                }
            }

        }

        private void txAmmount_OnValueChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // Convert.ToInt32 on a double rounds to the nearest integer, with halves going
                    // to the even number. Example: 2.5 becomes 2 and 3.5 becomes 4.
                    actualItem.StartAmmount = Convert.ToInt32(txAmmount.Value);
                    DataChanged();
                }
            }

        }

        private void cbCountries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    if (cbCountries.SelectedItem != null)
                    {
                        // Country and region are independent lists here. Changing the country
                        // neither refills nor resets cbRegions.
                        actualItem.CountryIndex = (int)XmlFormatter.Parse((cbCountries.SelectedItem as AttributeColumnOption).Value, typeof(int));
                        DataChanged();
                    }
                }
            }

        }

        private void cbRegions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    if (cbRegions.SelectedItem != null)
                    {
                        actualItem.RegionIndex = (int)XmlFormatter.Parse((cbRegions.SelectedItem as AttributeColumnOption).Value, typeof(int));
                        DataChanged();
                    }
                }
            }

        }

        private void txPostCode_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // Trim removes the blanks around the masked text before it is stored.
                    actualItem.PostCode = txPostCode.Text.Trim();
                }
            }

        }

        private void txCity_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // Unlike the post code, bank accounts and delivery info, the city is stored
                    // untrimmed.
                    actualItem.City = txCity.Text;
                }
            }

        }

        private void chbExtras_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // ItemCheck fires before the check state changes, so NewValue is the state
                    // being entered. The option's value is added when checked and subtracted when
                    // unchecked. The sum equals the OR of the checked flags only while every
                    // option is a distinct single bit and the stored value already matched the
                    // list. Example: Payments 5, checking option 2 gives 7, then unchecking option
                    // 4 gives 3.
                    int gain = e.NewValue == CheckState.Checked ? 1 : -1;
                    actualItem.ExtraElections += (int)XmlFormatter.Parse((chbExtras.Items[e.Index] as AttributeColumnOption).Value, typeof(int)) * gain;
                    DataChanged();
                }
            }

        }

        private void chbPayWay_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    int gain = e.NewValue == CheckState.Checked ? 1 : -1;
                    // Same add-or-subtract rule as chbExtras_ItemCheck, applied to Payments.
                    actualItem.Payments += (int)XmlFormatter.Parse((chbPayWay.Items[e.Index] as AttributeColumnOption).Value, typeof(int)) * gain;
                    DataChanged();
                }
            }
        }

        private void chbPayConds_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    int gain = e.NewValue == CheckState.Checked ? 1 : -1;
                    // Same add-or-subtract rule, applied to ExtraPaymentConditions.
                    actualItem.ExtraPaymentConditions += (int)XmlFormatter.Parse((chbPayConds.Items[e.Index] as AttributeColumnOption).Value, typeof(int)) * gain;
                    DataChanged();
                }
            }

        }

        private void txBankAccount1_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // Bank accounts are trimmed before they are stored. Like the other Leave
                    // handlers, this one leaves the dirty mark to TextChanged.
                    actualItem.BankAccount1 = txBankAccount1.Text.Trim();
                }
            }

        }

        private void txBankAccount2_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    actualItem.BankAccount2 = txBankAccount2.Text.Trim();
                }
            }

        }

        private void txDeliveryInfo_Leave(object sender, EventArgs e)
        {
            if (actualItem != null)
            {
                if (!disableEvents)
                {
                    // Trim also strips leading and trailing line breaks from this multiline box.
                    actualItem.DeliveryInfo = txDeliveryInfo.Text.Trim();
                }
            }
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link is marked visited before the launch, so it takes the visited colour even if
            // Process.Start fails.
            linkLabel.LinkVisited = true;
            // The label text itself is what the shell opens, so string 4275 formatted with the
            // provider ID must produce something that can be launched.
            System.Diagnostics.Process.Start(linkLabel.Text);
        }

        private void wysiwygEditorDescription_Enter(object sender, EventArgs e)
        {
            // Entering the description editor clears the form's accept button, so Enter inserts a
            // line break instead of confirming the dialog. Leave restores it.
            masterEditForm.AcceptButton = null;
        }

        private void btnEditProduct_Click(object sender, EventArgs e)
        {
            // actualItem is used without a null check, so this button needs a loaded auction.
            Object[] param = new Object[1] { actualItem.Product };
            // The product editor lives in another module, reached by its GUID and the method name
            // "ShowProduct", with the auction's product as the only argument.
            InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"), "ShowProduct", param);
        }

        private void pictureBox_BindingContextChanged(object sender, EventArgs e)
        {
            // Evaluated on BindingContextChanged. Normal is used only when the image fits the box
            // in both directions, otherwise Zoom. Example: a 400x300 image in a 498x386 box is
            // shown at full size, while 800x600 is scaled down.
            if (pictureBox.Image != null)
                pictureBox.SizeMode = ((pictureBox.Image.Size.Height <= pictureBox.Height) && (pictureBox.Image.Size.Width <= pictureBox.Width)) ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on a disposing call where it exists. base.Dispose still
            // releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lSaleType = new System.Windows.Forms.Label();
            this.cbSalesType = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wysiwygEditorDescription = new Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor();
            this.lDescription = new System.Windows.Forms.Label();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpCategories = new System.Windows.Forms.TabPage();
            this.txBeginTime = new Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker();
            this.gbState = new System.Windows.Forms.GroupBox();
            this.lAvalCount = new System.Windows.Forms.Label();
            this.lAuctionState = new System.Windows.Forms.Label();
            this.lEndDate = new System.Windows.Forms.Label();
            this.lStartDate = new System.Windows.Forms.Label();
            this.gbAddress = new System.Windows.Forms.GroupBox();
            this.btnEditProduct = new System.Windows.Forms.Button();
            this.lPostCode = new System.Windows.Forms.Label();
            this.txPostCode = new System.Windows.Forms.MaskedTextBox();
            this.cbCountries = new System.Windows.Forms.ComboBox();
            this.lCountry = new System.Windows.Forms.Label();
            this.lRegion = new System.Windows.Forms.Label();
            this.cbRegions = new System.Windows.Forms.ComboBox();
            this.txCity = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txAmmount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lAmmount = new System.Windows.Forms.Label();
            this.cbMeasurementUnit = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.lBuyNow = new System.Windows.Forms.Label();
            this.lBeginPrice = new System.Windows.Forms.Label();
            this.txBuyNow = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.txBeginPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lDuration = new System.Windows.Forms.Label();
            this.lBeginDate = new System.Windows.Forms.Label();
            this.txBeginDate = new Quaretix.InShop.Designer.GUI.Components.AVDateTimePicker();
            this.cbDuration = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.btnCategory = new System.Windows.Forms.Button();
            this.txCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.tpDeliveries = new System.Windows.Forms.TabPage();
            this.txDeliveryInfo = new System.Windows.Forms.TextBox();
            this.lDeliveryInfo = new System.Windows.Forms.Label();
            this.txBankAccount2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txBankAccount1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbPayConds = new System.Windows.Forms.GroupBox();
            this.chbPayConds = new System.Windows.Forms.CheckedListBox();
            this.gbPayWay = new System.Windows.Forms.GroupBox();
            this.chbPayWay = new System.Windows.Forms.CheckedListBox();
            this.gbPaymentUponAccept = new System.Windows.Forms.GroupBox();
            this.psAukroPointCash = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psPersonCollect = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psCourierService2 = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psCashOnDelivery = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lCount2 = new System.Windows.Forms.Label();
            this.lFirstItem2 = new System.Windows.Forms.Label();
            this.lNextItem2 = new System.Windows.Forms.Label();
            this.gbPaymentBefore = new System.Windows.Forms.GroupBox();
            this.psAukroPoint = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psShipmentAbroad = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psCourierService = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psEmail = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psRecommendedParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psValuableLetter = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psGeneralLetter = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psEMS = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psValuableParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psCommercialParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.psGeneralParcel = new Quaretix.InShop.Designer.Modules.Aukro.Controls.paymentSelect();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lCount = new System.Windows.Forms.Label();
            this.lFirstItem = new System.Windows.Forms.Label();
            this.lNextItem = new System.Windows.Forms.Label();
            this.lBilling = new System.Windows.Forms.Label();
            this.cbBilling = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.tpOtherAttrs = new System.Windows.Forms.TabPage();
            this.pOthersAttrs = new System.Windows.Forms.Panel();
            this.pExtras = new System.Windows.Forms.Panel();
            this.lExtras = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.lOthersAttrs = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chbExtras = new System.Windows.Forms.CheckedListBox();
            this.tpPictures = new System.Windows.Forms.TabPage();
            this.panelPicture = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpCategories.SuspendLayout();
            this.gbState.SuspendLayout();
            this.gbAddress.SuspendLayout();
            this.tpDeliveries.SuspendLayout();
            this.gbPayConds.SuspendLayout();
            this.gbPayWay.SuspendLayout();
            this.gbPaymentUponAccept.SuspendLayout();
            this.panel4.SuspendLayout();
            this.gbPaymentBefore.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpOtherAttrs.SuspendLayout();
            this.pExtras.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tpPictures.SuspendLayout();
            this.panelPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lSaleType
            // 
            this.lSaleType.AutoSize = true;
            this.lSaleType.Location = new System.Drawing.Point(15, 339);
            this.lSaleType.Name = "lSaleType";
            this.lSaleType.Size = new System.Drawing.Size(63, 13);
            this.lSaleType.TabIndex = 13;
            this.lSaleType.Text = "Typ prodeje";
            // 
            // cbSalesType
            // 
            this.cbSalesType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSalesType.FormattingEnabled = true;
            this.cbSalesType.Items.AddRange(new object[] {
            "3",
            "5",
            "7",
            "10",
            "30"});
            this.cbSalesType.Location = new System.Drawing.Point(18, 355);
            this.cbSalesType.Name = "cbSalesType";
            this.cbSalesType.Size = new System.Drawing.Size(219, 21);
            this.cbSalesType.TabIndex = 14;
            this.cbSalesType.SelectedIndexChanged += new System.EventHandler(this.cbSalesType_SelectedIndexChanged);
            this.cbSalesType.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSalesType_Format);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.wysiwygEditorDescription);
            this.panel1.Location = new System.Drawing.Point(18, 108);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(409, 210);
            this.panel1.TabIndex = 17;
            // 
            // wysiwygEditorDescription
            // 
            this.wysiwygEditorDescription.DesignMode = true;
            this.wysiwygEditorDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wysiwygEditorDescription.Domain = null;
            this.wysiwygEditorDescription.HtmlBodyCode = null;
            this.wysiwygEditorDescription.IsFullScreenEnabled = true;
            this.wysiwygEditorDescription.Location = new System.Drawing.Point(0, 0);
            this.wysiwygEditorDescription.Name = "wysiwygEditorDescription";
            this.wysiwygEditorDescription.Size = new System.Drawing.Size(409, 210);
            this.wysiwygEditorDescription.TabIndex = 2;
            this.wysiwygEditorDescription.WysiwygModeDisabled = false;
            this.wysiwygEditorDescription.XhtmlBodyCode = "";
            this.wysiwygEditorDescription.CodeChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.wysiwygEditorDescription.Enter += new System.EventHandler(this.wysiwygEditorDescription_Enter);
            this.wysiwygEditorDescription.Leave += new System.EventHandler(this.wysiwygEditorDescription_Leave);
            // 
            // lDescription
            // 
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(25, 108);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(33, 13);
            this.lDescription.TabIndex = 18;
            this.lDescription.Text = "Popis";
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpCategories);
            this.tcMain.Controls.Add(this.tpDeliveries);
            this.tcMain.Controls.Add(this.tpOtherAttrs);
            this.tcMain.Controls.Add(this.tpPictures);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(756, 552);
            this.tcMain.TabIndex = 23;
            // 
            // tpCategories
            // 
            this.tpCategories.Controls.Add(this.txBeginTime);
            this.tpCategories.Controls.Add(this.gbState);
            this.tpCategories.Controls.Add(this.gbAddress);
            this.tpCategories.Controls.Add(this.txAmmount);
            this.tpCategories.Controls.Add(this.lAmmount);
            this.tpCategories.Controls.Add(this.cbMeasurementUnit);
            this.tpCategories.Controls.Add(this.lBuyNow);
            this.tpCategories.Controls.Add(this.lBeginPrice);
            this.tpCategories.Controls.Add(this.txBuyNow);
            this.tpCategories.Controls.Add(this.txBeginPrice);
            this.tpCategories.Controls.Add(this.lDuration);
            this.tpCategories.Controls.Add(this.lBeginDate);
            this.tpCategories.Controls.Add(this.txBeginDate);
            this.tpCategories.Controls.Add(this.cbDuration);
            this.tpCategories.Controls.Add(this.btnCategory);
            this.tpCategories.Controls.Add(this.panel1);
            this.tpCategories.Controls.Add(this.lDescription);
            this.tpCategories.Controls.Add(this.cbSalesType);
            this.tpCategories.Controls.Add(this.txCategory);
            this.tpCategories.Controls.Add(this.lSaleType);
            this.tpCategories.Controls.Add(this.tbTitle);
            this.tpCategories.Controls.Add(this.linkLabel);
            this.tpCategories.Location = new System.Drawing.Point(4, 22);
            this.tpCategories.Name = "tpCategories";
            this.tpCategories.Padding = new System.Windows.Forms.Padding(3);
            this.tpCategories.Size = new System.Drawing.Size(748, 526);
            this.tpCategories.TabIndex = 0;
            this.tpCategories.Text = "Základní volby";
            this.tpCategories.UseVisualStyleBackColor = true;
            // 
            // txBeginTime
            // 
            this.txBeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.txBeginTime.Location = new System.Drawing.Point(171, 410);
            this.txBeginTime.Name = "txBeginTime";
            this.txBeginTime.ShowUpDown = true;
            this.txBeginTime.Size = new System.Drawing.Size(107, 20);
            this.txBeginTime.TabIndex = 69;
            this.txBeginTime.ValueChanged += new System.EventHandler(this.txBeginDate_ValueChanged);
            // 
            // gbState
            // 
            this.gbState.Controls.Add(this.lAvalCount);
            this.gbState.Controls.Add(this.lAuctionState);
            this.gbState.Controls.Add(this.lEndDate);
            this.gbState.Controls.Add(this.lStartDate);
            this.gbState.Location = new System.Drawing.Point(439, 6);
            this.gbState.Name = "gbState";
            this.gbState.Size = new System.Drawing.Size(259, 100);
            this.gbState.TabIndex = 65;
            this.gbState.TabStop = false;
            this.gbState.Text = "gbState";
            // 
            // lAvalCount
            // 
            this.lAvalCount.AutoSize = true;
            this.lAvalCount.Location = new System.Drawing.Point(18, 75);
            this.lAvalCount.Name = "lAvalCount";
            this.lAvalCount.Size = new System.Drawing.Size(136, 13);
            this.lAvalCount.TabIndex = 65;
            this.lAvalCount.Text = "Počet dosupných kusů: {0}";
            // 
            // lAuctionState
            // 
            this.lAuctionState.AutoSize = true;
            this.lAuctionState.Location = new System.Drawing.Point(18, 16);
            this.lAuctionState.Name = "lAuctionState";
            this.lAuctionState.Size = new System.Drawing.Size(85, 13);
            this.lAuctionState.TabIndex = 58;
            this.lAuctionState.Text = "Stav  aukce: {0}";
            // 
            // lEndDate
            // 
            this.lEndDate.AutoSize = true;
            this.lEndDate.Location = new System.Drawing.Point(18, 54);
            this.lEndDate.Name = "lEndDate";
            this.lEndDate.Size = new System.Drawing.Size(91, 13);
            this.lEndDate.TabIndex = 64;
            this.lEndDate.Text = "Konec aukce: {0}";
            // 
            // lStartDate
            // 
            this.lStartDate.AutoSize = true;
            this.lStartDate.Location = new System.Drawing.Point(18, 35);
            this.lStartDate.Name = "lStartDate";
            this.lStartDate.Size = new System.Drawing.Size(100, 13);
            this.lStartDate.TabIndex = 63;
            this.lStartDate.Text = "Začátek aukce: {0}";
            // 
            // gbAddress
            // 
            this.gbAddress.Controls.Add(this.btnEditProduct);
            this.gbAddress.Controls.Add(this.lPostCode);
            this.gbAddress.Controls.Add(this.txPostCode);
            this.gbAddress.Controls.Add(this.cbCountries);
            this.gbAddress.Controls.Add(this.lCountry);
            this.gbAddress.Controls.Add(this.lRegion);
            this.gbAddress.Controls.Add(this.cbRegions);
            this.gbAddress.Controls.Add(this.txCity);
            this.gbAddress.Location = new System.Drawing.Point(433, 108);
            this.gbAddress.Name = "gbAddress";
            this.gbAddress.Size = new System.Drawing.Size(265, 210);
            this.gbAddress.TabIndex = 54;
            this.gbAddress.TabStop = false;
            this.gbAddress.Text = "groupBox1";
            // 
            // btnEditProduct
            // 
            this.btnEditProduct.Location = new System.Drawing.Point(138, 172);
            this.btnEditProduct.Name = "btnEditProduct";
            this.btnEditProduct.Size = new System.Drawing.Size(111, 23);
            this.btnEditProduct.TabIndex = 72;
            this.btnEditProduct.Text = "Upravit výrobek...";
            this.btnEditProduct.UseVisualStyleBackColor = true;
            this.btnEditProduct.Click += new System.EventHandler(this.btnEditProduct_Click);
            // 
            // lPostCode
            // 
            this.lPostCode.AutoSize = true;
            this.lPostCode.Location = new System.Drawing.Point(9, 158);
            this.lPostCode.Name = "lPostCode";
            this.lPostCode.Size = new System.Drawing.Size(35, 13);
            this.lPostCode.TabIndex = 47;
            this.lPostCode.Text = "label1";
            // 
            // txPostCode
            // 
            this.txPostCode.Location = new System.Drawing.Point(9, 174);
            this.txPostCode.Mask = "000 00";
            this.txPostCode.Name = "txPostCode";
            this.txPostCode.PromptChar = ' ';
            this.txPostCode.Size = new System.Drawing.Size(100, 20);
            this.txPostCode.TabIndex = 46;
            this.txPostCode.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.txPostCode.Leave += new System.EventHandler(this.txPostCode_Leave);
            // 
            // cbCountries
            // 
            this.cbCountries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Location = new System.Drawing.Point(9, 41);
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.Size = new System.Drawing.Size(207, 21);
            this.cbCountries.TabIndex = 36;
            this.cbCountries.SelectedIndexChanged += new System.EventHandler(this.cbCountries_SelectedIndexChanged);
            this.cbCountries.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCountries_Format);
            // 
            // lCountry
            // 
            this.lCountry.AutoSize = true;
            this.lCountry.Location = new System.Drawing.Point(6, 25);
            this.lCountry.Name = "lCountry";
            this.lCountry.Size = new System.Drawing.Size(34, 13);
            this.lCountry.TabIndex = 37;
            this.lCountry.Text = "Země";
            // 
            // lRegion
            // 
            this.lRegion.AutoSize = true;
            this.lRegion.Location = new System.Drawing.Point(6, 65);
            this.lRegion.Name = "lRegion";
            this.lRegion.Size = new System.Drawing.Size(25, 13);
            this.lRegion.TabIndex = 39;
            this.lRegion.Text = "Kraj";
            // 
            // cbRegions
            // 
            this.cbRegions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegions.FormattingEnabled = true;
            this.cbRegions.Location = new System.Drawing.Point(6, 81);
            this.cbRegions.Name = "cbRegions";
            this.cbRegions.Size = new System.Drawing.Size(240, 21);
            this.cbRegions.TabIndex = 38;
            this.cbRegions.SelectedIndexChanged += new System.EventHandler(this.cbRegions_SelectedIndexChanged);
            this.cbRegions.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbRegions_Format);
            // 
            // txCity
            // 
            this.txCity.AcceptsReturn = true;
            this.txCity.AcceptsTab = true;
            this.txCity.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txCity.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txCity.LabelSpacing = 3;
            this.txCity.LabelText = "Město";
            this.txCity.Location = new System.Drawing.Point(9, 131);
            this.txCity.Name = "txCity";
            this.txCity.Size = new System.Drawing.Size(240, 20);
            this.txCity.TabIndex = 42;
            this.txCity.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.txCity.Leave += new System.EventHandler(this.txCity_Leave);
            // 
            // txAmmount
            // 
            this.txAmmount.CurrencyFormat = "{0}";
            this.txAmmount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txAmmount.IgnoreDecimalSeparator = false;
            this.txAmmount.Location = new System.Drawing.Point(439, 414);
            this.txAmmount.MaxLength = 20;
            this.txAmmount.MinusValueEnabled = false;
            this.txAmmount.Name = "txAmmount";
            this.txAmmount.NullString = "(nezadáno)";
            this.txAmmount.NumberFormat = "#,##0.00";
            this.txAmmount.Size = new System.Drawing.Size(100, 20);
            this.txAmmount.TabIndex = 49;
            this.txAmmount.Text = "(nezadáno)       ";
            this.txAmmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txAmmount.TruncateNumberFormat = "#,##0.";
            this.txAmmount.Value = -2147483648D;
            this.txAmmount.OnValueChanged += new System.EventHandler(this.txAmmount_OnValueChanged);
            this.txAmmount.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            // 
            // lAmmount
            // 
            this.lAmmount.AutoSize = true;
            this.lAmmount.Location = new System.Drawing.Point(436, 392);
            this.lAmmount.Name = "lAmmount";
            this.lAmmount.Size = new System.Drawing.Size(61, 13);
            this.lAmmount.TabIndex = 48;
            this.lAmmount.Text = "Počet kusů";
            // 
            // cbMeasurementUnit
            // 
            this.cbMeasurementUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeasurementUnit.FormattingEnabled = true;
            this.cbMeasurementUnit.Location = new System.Drawing.Point(569, 414);
            this.cbMeasurementUnit.Name = "cbMeasurementUnit";
            this.cbMeasurementUnit.Size = new System.Drawing.Size(113, 21);
            this.cbMeasurementUnit.TabIndex = 34;
            this.cbMeasurementUnit.SelectedIndexChanged += new System.EventHandler(this.cbMeasurementUnit_SelectedIndexChanged);
            this.cbMeasurementUnit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbMeasurementUnit_Format);
            // 
            // lBuyNow
            // 
            this.lBuyNow.AutoSize = true;
            this.lBuyNow.Location = new System.Drawing.Point(281, 340);
            this.lBuyNow.Name = "lBuyNow";
            this.lBuyNow.Size = new System.Drawing.Size(84, 13);
            this.lBuyNow.TabIndex = 33;
            this.lBuyNow.Text = "Cena \"Kup teď\"";
            // 
            // lBeginPrice
            // 
            this.lBeginPrice.AutoSize = true;
            this.lBeginPrice.Location = new System.Drawing.Point(436, 340);
            this.lBeginPrice.Name = "lBeginPrice";
            this.lBeginPrice.Size = new System.Drawing.Size(84, 13);
            this.lBeginPrice.TabIndex = 32;
            this.lBeginPrice.Text = "Počáteční cena";
            // 
            // txBuyNow
            // 
            this.txBuyNow.CurrencyFormat = "{0} Kč";
            this.txBuyNow.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txBuyNow.IgnoreDecimalSeparator = false;
            this.txBuyNow.Location = new System.Drawing.Point(284, 356);
            this.txBuyNow.MaxLength = 20;
            this.txBuyNow.MinusValueEnabled = false;
            this.txBuyNow.Name = "txBuyNow";
            this.txBuyNow.NullString = "(nezadáno)";
            this.txBuyNow.NumberFormat = "#,##0.00";
            this.txBuyNow.Size = new System.Drawing.Size(131, 20);
            this.txBuyNow.TabIndex = 31;
            this.txBuyNow.Text = "(nezadáno)       ";
            this.txBuyNow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txBuyNow.TruncateNumberFormat = "#,##0.";
            this.txBuyNow.Value = -2147483648D;
            this.txBuyNow.OnValueChanged += new System.EventHandler(this.txBuyNow_OnValueChanged);
            this.txBuyNow.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            // 
            // txBeginPrice
            // 
            this.txBeginPrice.AcceptsReturn = true;
            this.txBeginPrice.CurrencyFormat = "{0} Kč";
            this.txBeginPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txBeginPrice.IgnoreDecimalSeparator = false;
            this.txBeginPrice.Location = new System.Drawing.Point(439, 356);
            this.txBeginPrice.MaxLength = 20;
            this.txBeginPrice.MinusValueEnabled = false;
            this.txBeginPrice.Name = "txBeginPrice";
            this.txBeginPrice.NullString = "(nezadáno)";
            this.txBeginPrice.NumberFormat = "#,##0.00";
            this.txBeginPrice.Size = new System.Drawing.Size(137, 20);
            this.txBeginPrice.TabIndex = 30;
            this.txBeginPrice.Text = "(nezadáno)         ";
            this.txBeginPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txBeginPrice.TruncateNumberFormat = "#,##0.";
            this.txBeginPrice.Value = -2147483648D;
            this.txBeginPrice.OnValueChanged += new System.EventHandler(this.txBeginPrice_OnValueChanged);
            this.txBeginPrice.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            // 
            // lDuration
            // 
            this.lDuration.AutoSize = true;
            this.lDuration.Location = new System.Drawing.Point(281, 392);
            this.lDuration.Name = "lDuration";
            this.lDuration.Size = new System.Drawing.Size(66, 13);
            this.lDuration.TabIndex = 29;
            this.lDuration.Text = "Délka trvání";
            // 
            // lBeginDate
            // 
            this.lBeginDate.AutoSize = true;
            this.lBeginDate.Location = new System.Drawing.Point(15, 392);
            this.lBeginDate.Name = "lBeginDate";
            this.lBeginDate.Size = new System.Drawing.Size(85, 13);
            this.lBeginDate.TabIndex = 28;
            this.lBeginDate.Text = "Začátek prodeje";
            // 
            // txBeginDate
            // 
            this.txBeginDate.Location = new System.Drawing.Point(18, 410);
            this.txBeginDate.Name = "txBeginDate";
            this.txBeginDate.Size = new System.Drawing.Size(143, 20);
            this.txBeginDate.TabIndex = 27;
            this.txBeginDate.ValueChanged += new System.EventHandler(this.txBeginDate_ValueChanged);
            // 
            // cbDuration
            // 
            this.cbDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDuration.FormattingEnabled = true;
            this.cbDuration.Location = new System.Drawing.Point(284, 413);
            this.cbDuration.Name = "cbDuration";
            this.cbDuration.Size = new System.Drawing.Size(113, 21);
            this.cbDuration.TabIndex = 26;
            this.cbDuration.SelectedIndexChanged += new System.EventHandler(this.cbDuration_SelectedIndexChanged);
            this.cbDuration.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbDuration_Format);
            // 
            // btnCategory
            // 
            this.btnCategory.Enabled = false;
            this.btnCategory.Location = new System.Drawing.Point(398, 26);
            this.btnCategory.Name = "btnCategory";
            this.btnCategory.Size = new System.Drawing.Size(29, 23);
            this.btnCategory.TabIndex = 25;
            this.btnCategory.Text = "...";
            this.btnCategory.UseVisualStyleBackColor = true;
            this.btnCategory.Visible = false;
            // 
            // txCategory
            // 
            this.txCategory.AcceptsReturn = true;
            this.txCategory.AcceptsTab = true;
            this.txCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txCategory.LabelSpacing = 3;
            this.txCategory.LabelText = "Kategorie";
            this.txCategory.Location = new System.Drawing.Point(18, 26);
            this.txCategory.Name = "txCategory";
            this.txCategory.ReadOnly = true;
            this.txCategory.Size = new System.Drawing.Size(374, 20);
            this.txCategory.TabIndex = 24;
            // 
            // tbTitle
            // 
            this.tbTitle.AcceptsReturn = true;
            this.tbTitle.AcceptsTab = true;
            this.tbTitle.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.tbTitle.LabelSpacing = 3;
            this.tbTitle.LabelText = "Titulek";
            this.tbTitle.Location = new System.Drawing.Point(18, 72);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(409, 20);
            this.tbTitle.TabIndex = 0;
            this.tbTitle.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.tbTitle.Leave += new System.EventHandler(this.tbTitle_Leave);
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(219, 56);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(55, 13);
            this.linkLabel.TabIndex = 68;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "linkLabel1";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // tpDeliveries
            // 
            this.tpDeliveries.Controls.Add(this.txDeliveryInfo);
            this.tpDeliveries.Controls.Add(this.lDeliveryInfo);
            this.tpDeliveries.Controls.Add(this.txBankAccount2);
            this.tpDeliveries.Controls.Add(this.txBankAccount1);
            this.tpDeliveries.Controls.Add(this.gbPayConds);
            this.tpDeliveries.Controls.Add(this.gbPayWay);
            this.tpDeliveries.Controls.Add(this.gbPaymentUponAccept);
            this.tpDeliveries.Controls.Add(this.gbPaymentBefore);
            this.tpDeliveries.Controls.Add(this.lBilling);
            this.tpDeliveries.Controls.Add(this.cbBilling);
            this.tpDeliveries.Location = new System.Drawing.Point(4, 22);
            this.tpDeliveries.Name = "tpDeliveries";
            this.tpDeliveries.Padding = new System.Windows.Forms.Padding(3);
            this.tpDeliveries.Size = new System.Drawing.Size(748, 526);
            this.tpDeliveries.TabIndex = 1;
            this.tpDeliveries.Text = "Doprava a platba";
            this.tpDeliveries.UseVisualStyleBackColor = true;
            // 
            // txDeliveryInfo
            // 
            this.txDeliveryInfo.Location = new System.Drawing.Point(424, 394);
            this.txDeliveryInfo.Multiline = true;
            this.txDeliveryInfo.Name = "txDeliveryInfo";
            this.txDeliveryInfo.Size = new System.Drawing.Size(286, 111);
            this.txDeliveryInfo.TabIndex = 38;
            this.txDeliveryInfo.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.txDeliveryInfo.Leave += new System.EventHandler(this.txDeliveryInfo_Leave);
            // 
            // lDeliveryInfo
            // 
            this.lDeliveryInfo.AutoSize = true;
            this.lDeliveryInfo.Location = new System.Drawing.Point(424, 375);
            this.lDeliveryInfo.Name = "lDeliveryInfo";
            this.lDeliveryInfo.Size = new System.Drawing.Size(192, 13);
            this.lDeliveryInfo.TabIndex = 37;
            this.lDeliveryInfo.Text = "Doplňující infrmace k dopravě a platbě";
            // 
            // txBankAccount2
            // 
            this.txBankAccount2.AcceptsReturn = true;
            this.txBankAccount2.AcceptsTab = true;
            this.txBankAccount2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txBankAccount2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txBankAccount2.LabelSpacing = 8;
            this.txBankAccount2.LabelText = "Bankovní účet 2";
            this.txBankAccount2.Location = new System.Drawing.Point(427, 295);
            this.txBankAccount2.Name = "txBankAccount2";
            this.txBankAccount2.Size = new System.Drawing.Size(286, 20);
            this.txBankAccount2.TabIndex = 36;
            this.txBankAccount2.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.txBankAccount2.Leave += new System.EventHandler(this.txBankAccount2_Leave);
            // 
            // txBankAccount1
            // 
            this.txBankAccount1.AcceptsReturn = true;
            this.txBankAccount1.AcceptsTab = true;
            this.txBankAccount1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txBankAccount1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txBankAccount1.LabelSpacing = 8;
            this.txBankAccount1.LabelText = "Bankovní účet 1";
            this.txBankAccount1.Location = new System.Drawing.Point(427, 241);
            this.txBankAccount1.Name = "txBankAccount1";
            this.txBankAccount1.Size = new System.Drawing.Size(286, 20);
            this.txBankAccount1.TabIndex = 33;
            this.txBankAccount1.TextChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
            this.txBankAccount1.Leave += new System.EventHandler(this.txBankAccount1_Leave);
            // 
            // gbPayConds
            // 
            this.gbPayConds.Controls.Add(this.chbPayConds);
            this.gbPayConds.Location = new System.Drawing.Point(424, 120);
            this.gbPayConds.Name = "gbPayConds";
            this.gbPayConds.Size = new System.Drawing.Size(289, 94);
            this.gbPayConds.TabIndex = 32;
            this.gbPayConds.TabStop = false;
            this.gbPayConds.Text = "Dodatečné podmínky dopravy";
            // 
            // chbPayConds
            // 
            this.chbPayConds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chbPayConds.FormattingEnabled = true;
            this.chbPayConds.Location = new System.Drawing.Point(3, 16);
            this.chbPayConds.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.chbPayConds.Name = "chbPayConds";
            this.chbPayConds.Size = new System.Drawing.Size(283, 75);
            this.chbPayConds.TabIndex = 30;
            this.chbPayConds.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chbPayConds_ItemCheck);
            this.chbPayConds.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbPayConds_Format);
            // 
            // gbPayWay
            // 
            this.gbPayWay.Controls.Add(this.chbPayWay);
            this.gbPayWay.Location = new System.Drawing.Point(424, 12);
            this.gbPayWay.Name = "gbPayWay";
            this.gbPayWay.Size = new System.Drawing.Size(289, 94);
            this.gbPayWay.TabIndex = 31;
            this.gbPayWay.TabStop = false;
            this.gbPayWay.Text = "Způsoby platby";
            // 
            // chbPayWay
            // 
            this.chbPayWay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chbPayWay.FormattingEnabled = true;
            this.chbPayWay.Location = new System.Drawing.Point(3, 16);
            this.chbPayWay.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.chbPayWay.Name = "chbPayWay";
            this.chbPayWay.Size = new System.Drawing.Size(283, 75);
            this.chbPayWay.TabIndex = 30;
            this.chbPayWay.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chbPayWay_ItemCheck);
            this.chbPayWay.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbPayWay_Format);
            // 
            // gbPaymentUponAccept
            // 
            this.gbPaymentUponAccept.Controls.Add(this.psAukroPointCash);
            this.gbPaymentUponAccept.Controls.Add(this.psPersonCollect);
            this.gbPaymentUponAccept.Controls.Add(this.psCourierService2);
            this.gbPaymentUponAccept.Controls.Add(this.psCashOnDelivery);
            this.gbPaymentUponAccept.Controls.Add(this.panel4);
            this.gbPaymentUponAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbPaymentUponAccept.Location = new System.Drawing.Point(3, 375);
            this.gbPaymentUponAccept.Name = "gbPaymentUponAccept";
            this.gbPaymentUponAccept.Size = new System.Drawing.Size(381, 145);
            this.gbPaymentUponAccept.TabIndex = 29;
            this.gbPaymentUponAccept.TabStop = false;
            this.gbPaymentUponAccept.Text = "Platba při převzetí";
            // 
            // psAukroPointCash
            // 
            this.psAukroPointCash.Dock = System.Windows.Forms.DockStyle.Top;
            this.psAukroPointCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psAukroPointCash.LabelText = "Výdejna AukroPoint";
            this.psAukroPointCash.Location = new System.Drawing.Point(3, 118);
            this.psAukroPointCash.Name = "psAukroPointCash";
            this.psAukroPointCash.Size = new System.Drawing.Size(375, 27);
            this.psAukroPointCash.TabIndex = 28;
            // 
            // psPersonCollect
            // 
            this.psPersonCollect.Dock = System.Windows.Forms.DockStyle.Top;
            this.psPersonCollect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psPersonCollect.LabelText = "Osobní převzetí";
            this.psPersonCollect.Location = new System.Drawing.Point(3, 91);
            this.psPersonCollect.Name = "psPersonCollect";
            this.psPersonCollect.Size = new System.Drawing.Size(375, 27);
            this.psPersonCollect.TabIndex = 27;
            // 
            // psCourierService2
            // 
            this.psCourierService2.Dock = System.Windows.Forms.DockStyle.Top;
            this.psCourierService2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psCourierService2.LabelText = "Kurýrní služba";
            this.psCourierService2.Location = new System.Drawing.Point(3, 64);
            this.psCourierService2.Name = "psCourierService2";
            this.psCourierService2.Size = new System.Drawing.Size(375, 27);
            this.psCourierService2.TabIndex = 25;
            // 
            // psCashOnDelivery
            // 
            this.psCashOnDelivery.Dock = System.Windows.Forms.DockStyle.Top;
            this.psCashOnDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psCashOnDelivery.LabelText = "Dobírka";
            this.psCashOnDelivery.Location = new System.Drawing.Point(3, 37);
            this.psCashOnDelivery.Name = "psCashOnDelivery";
            this.psCashOnDelivery.Size = new System.Drawing.Size(375, 27);
            this.psCashOnDelivery.TabIndex = 24;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lCount2);
            this.panel4.Controls.Add(this.lFirstItem2);
            this.panel4.Controls.Add(this.lNextItem2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panel4.Location = new System.Drawing.Point(3, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(375, 21);
            this.panel4.TabIndex = 26;
            // 
            // lCount2
            // 
            this.lCount2.AutoSize = true;
            this.lCount2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lCount2.Location = new System.Drawing.Point(284, 5);
            this.lCount2.Name = "lCount2";
            this.lCount2.Size = new System.Drawing.Size(87, 13);
            this.lCount2.TabIndex = 25;
            this.lCount2.Text = "Množství v 1 bal.";
            // 
            // lFirstItem2
            // 
            this.lFirstItem2.AutoSize = true;
            this.lFirstItem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lFirstItem2.Location = new System.Drawing.Point(142, 3);
            this.lFirstItem2.Name = "lFirstItem2";
            this.lFirstItem2.Size = new System.Drawing.Size(70, 13);
            this.lFirstItem2.TabIndex = 24;
            this.lFirstItem2.Text = "První položka";
            // 
            // lNextItem2
            // 
            this.lNextItem2.AutoSize = true;
            this.lNextItem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNextItem2.Location = new System.Drawing.Point(217, 4);
            this.lNextItem2.Name = "lNextItem2";
            this.lNextItem2.Size = new System.Drawing.Size(69, 13);
            this.lNextItem2.TabIndex = 23;
            this.lNextItem2.Text = "Další položka";
            // 
            // gbPaymentBefore
            // 
            this.gbPaymentBefore.Controls.Add(this.psAukroPoint);
            this.gbPaymentBefore.Controls.Add(this.psShipmentAbroad);
            this.gbPaymentBefore.Controls.Add(this.psCourierService);
            this.gbPaymentBefore.Controls.Add(this.psEmail);
            this.gbPaymentBefore.Controls.Add(this.psRecommendedParcel);
            this.gbPaymentBefore.Controls.Add(this.psValuableLetter);
            this.gbPaymentBefore.Controls.Add(this.psGeneralLetter);
            this.gbPaymentBefore.Controls.Add(this.psEMS);
            this.gbPaymentBefore.Controls.Add(this.psValuableParcel);
            this.gbPaymentBefore.Controls.Add(this.psCommercialParcel);
            this.gbPaymentBefore.Controls.Add(this.psGeneralParcel);
            this.gbPaymentBefore.Controls.Add(this.panel3);
            this.gbPaymentBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbPaymentBefore.Location = new System.Drawing.Point(3, 36);
            this.gbPaymentBefore.Name = "gbPaymentBefore";
            this.gbPaymentBefore.Size = new System.Drawing.Size(381, 333);
            this.gbPaymentBefore.TabIndex = 28;
            this.gbPaymentBefore.TabStop = false;
            this.gbPaymentBefore.Text = "Platba předem";
            // 
            // psAukroPoint
            // 
            this.psAukroPoint.Dock = System.Windows.Forms.DockStyle.Top;
            this.psAukroPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psAukroPoint.LabelText = "Výdejna AukroPoint";
            this.psAukroPoint.Location = new System.Drawing.Point(3, 307);
            this.psAukroPoint.Name = "psAukroPoint";
            this.psAukroPoint.Size = new System.Drawing.Size(375, 27);
            this.psAukroPoint.TabIndex = 35;
            // 
            // psShipmentAbroad
            // 
            this.psShipmentAbroad.Dock = System.Windows.Forms.DockStyle.Top;
            this.psShipmentAbroad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psShipmentAbroad.LabelText = "Zásilka do zahraničí";
            this.psShipmentAbroad.Location = new System.Drawing.Point(3, 280);
            this.psShipmentAbroad.Name = "psShipmentAbroad";
            this.psShipmentAbroad.Size = new System.Drawing.Size(375, 27);
            this.psShipmentAbroad.TabIndex = 34;
            // 
            // psCourierService
            // 
            this.psCourierService.Dock = System.Windows.Forms.DockStyle.Top;
            this.psCourierService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psCourierService.LabelText = "Kurýrní služba";
            this.psCourierService.Location = new System.Drawing.Point(3, 253);
            this.psCourierService.Name = "psCourierService";
            this.psCourierService.Size = new System.Drawing.Size(375, 27);
            this.psCourierService.TabIndex = 33;
            // 
            // psEmail
            // 
            this.psEmail.Dock = System.Windows.Forms.DockStyle.Top;
            this.psEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psEmail.LabelText = "Elektronická pošta";
            this.psEmail.Location = new System.Drawing.Point(3, 226);
            this.psEmail.Name = "psEmail";
            this.psEmail.Size = new System.Drawing.Size(375, 27);
            this.psEmail.TabIndex = 32;
            // 
            // psRecommendedParcel
            // 
            this.psRecommendedParcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.psRecommendedParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psRecommendedParcel.LabelText = "Doporučená zásilka";
            this.psRecommendedParcel.Location = new System.Drawing.Point(3, 199);
            this.psRecommendedParcel.Name = "psRecommendedParcel";
            this.psRecommendedParcel.Size = new System.Drawing.Size(375, 27);
            this.psRecommendedParcel.TabIndex = 31;
            // 
            // psValuableLetter
            // 
            this.psValuableLetter.Dock = System.Windows.Forms.DockStyle.Top;
            this.psValuableLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psValuableLetter.LabelText = "Cenné psaní";
            this.psValuableLetter.Location = new System.Drawing.Point(3, 172);
            this.psValuableLetter.Name = "psValuableLetter";
            this.psValuableLetter.Size = new System.Drawing.Size(375, 27);
            this.psValuableLetter.TabIndex = 30;
            // 
            // psGeneralLetter
            // 
            this.psGeneralLetter.Dock = System.Windows.Forms.DockStyle.Top;
            this.psGeneralLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psGeneralLetter.LabelText = "Obyčejné psaní";
            this.psGeneralLetter.Location = new System.Drawing.Point(3, 145);
            this.psGeneralLetter.Name = "psGeneralLetter";
            this.psGeneralLetter.Size = new System.Drawing.Size(375, 27);
            this.psGeneralLetter.TabIndex = 29;
            // 
            // psEMS
            // 
            this.psEMS.Dock = System.Windows.Forms.DockStyle.Top;
            this.psEMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psEMS.LabelText = "EMS";
            this.psEMS.Location = new System.Drawing.Point(3, 118);
            this.psEMS.Name = "psEMS";
            this.psEMS.Size = new System.Drawing.Size(375, 27);
            this.psEMS.TabIndex = 28;
            // 
            // psValuableParcel
            // 
            this.psValuableParcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.psValuableParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psValuableParcel.LabelText = "Cenný balík";
            this.psValuableParcel.Location = new System.Drawing.Point(3, 91);
            this.psValuableParcel.Name = "psValuableParcel";
            this.psValuableParcel.Size = new System.Drawing.Size(375, 27);
            this.psValuableParcel.TabIndex = 27;
            // 
            // psCommercialParcel
            // 
            this.psCommercialParcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.psCommercialParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psCommercialParcel.LabelText = "Obchodní balík";
            this.psCommercialParcel.Location = new System.Drawing.Point(3, 64);
            this.psCommercialParcel.Name = "psCommercialParcel";
            this.psCommercialParcel.Size = new System.Drawing.Size(375, 27);
            this.psCommercialParcel.TabIndex = 25;
            // 
            // psGeneralParcel
            // 
            this.psGeneralParcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.psGeneralParcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.psGeneralParcel.LabelText = "Obyčejný balík";
            this.psGeneralParcel.Location = new System.Drawing.Point(3, 37);
            this.psGeneralParcel.Name = "psGeneralParcel";
            this.psGeneralParcel.Size = new System.Drawing.Size(375, 27);
            this.psGeneralParcel.TabIndex = 24;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lCount);
            this.panel3.Controls.Add(this.lFirstItem);
            this.panel3.Controls.Add(this.lNextItem);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(375, 21);
            this.panel3.TabIndex = 26;
            // 
            // lCount
            // 
            this.lCount.AutoSize = true;
            this.lCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lCount.Location = new System.Drawing.Point(284, 5);
            this.lCount.Name = "lCount";
            this.lCount.Size = new System.Drawing.Size(87, 13);
            this.lCount.TabIndex = 25;
            this.lCount.Text = "Množství v 1 bal.";
            // 
            // lFirstItem
            // 
            this.lFirstItem.AutoSize = true;
            this.lFirstItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lFirstItem.Location = new System.Drawing.Point(142, 3);
            this.lFirstItem.Name = "lFirstItem";
            this.lFirstItem.Size = new System.Drawing.Size(70, 13);
            this.lFirstItem.TabIndex = 24;
            this.lFirstItem.Text = "První položka";
            // 
            // lNextItem
            // 
            this.lNextItem.AutoSize = true;
            this.lNextItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNextItem.Location = new System.Drawing.Point(217, 4);
            this.lNextItem.Name = "lNextItem";
            this.lNextItem.Size = new System.Drawing.Size(69, 13);
            this.lNextItem.TabIndex = 23;
            this.lNextItem.Text = "Další položka";
            // 
            // lBilling
            // 
            this.lBilling.AutoSize = true;
            this.lBilling.Location = new System.Drawing.Point(6, 12);
            this.lBilling.Name = "lBilling";
            this.lBilling.Size = new System.Drawing.Size(131, 13);
            this.lBilling.TabIndex = 27;
            this.lBilling.Text = "Náklady na dopravu hradí";
            // 
            // cbBilling
            // 
            this.cbBilling.FormattingEnabled = true;
            this.cbBilling.Location = new System.Drawing.Point(154, 9);
            this.cbBilling.Name = "cbBilling";
            this.cbBilling.Size = new System.Drawing.Size(220, 21);
            this.cbBilling.TabIndex = 26;
            this.cbBilling.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbBilling_Format);
            // 
            // tpOtherAttrs
            // 
            this.tpOtherAttrs.Controls.Add(this.pOthersAttrs);
            this.tpOtherAttrs.Controls.Add(this.pExtras);
            this.tpOtherAttrs.Location = new System.Drawing.Point(4, 22);
            this.tpOtherAttrs.Name = "tpOtherAttrs";
            this.tpOtherAttrs.Padding = new System.Windows.Forms.Padding(3);
            this.tpOtherAttrs.Size = new System.Drawing.Size(748, 526);
            this.tpOtherAttrs.TabIndex = 2;
            this.tpOtherAttrs.Text = "Další volby a atributy";
            this.tpOtherAttrs.UseVisualStyleBackColor = true;
            // 
            // pOthersAttrs
            // 
            this.pOthersAttrs.AutoScroll = true;
            this.pOthersAttrs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pOthersAttrs.Location = new System.Drawing.Point(3, 156);
            this.pOthersAttrs.Name = "pOthersAttrs";
            this.pOthersAttrs.Size = new System.Drawing.Size(722, 317);
            this.pOthersAttrs.TabIndex = 16;
            // 
            // pExtras
            // 
            this.pExtras.Controls.Add(this.lExtras);
            this.pExtras.Controls.Add(this.lOthersAttrs);
            this.pExtras.Controls.Add(this.panel2);
            this.pExtras.Dock = System.Windows.Forms.DockStyle.Top;
            this.pExtras.Location = new System.Drawing.Point(3, 3);
            this.pExtras.Name = "pExtras";
            this.pExtras.Size = new System.Drawing.Size(722, 153);
            this.pExtras.TabIndex = 15;
            // 
            // lExtras
            // 
            this.lExtras.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lExtras.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lExtras.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.lExtras.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.lExtras.DoubleBufferedEnabled = true;
            this.lExtras.DrawBottomLine = false;
            this.lExtras.DrawGradient = true;
            this.lExtras.DrawLeftLine = false;
            this.lExtras.DrawRightLine = false;
            this.lExtras.DrawTopLine = false;
            this.lExtras.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lExtras.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lExtras.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lExtras.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lExtras.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.lExtras.GradientAngle = 90F;
            this.lExtras.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lExtras.Image = null;
            this.lExtras.ImageXPos = 4;
            this.lExtras.ImageYPos = 3;
            this.lExtras.Location = new System.Drawing.Point(7, 3);
            this.lExtras.Name = "lExtras";
            this.lExtras.Size = new System.Drawing.Size(712, 19);
            this.lExtras.TabIndex = 13;
            this.lExtras.Text = "Nadstandardní volby";
            this.lExtras.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lOthersAttrs
            // 
            this.lOthersAttrs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lOthersAttrs.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lOthersAttrs.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.lOthersAttrs.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.lOthersAttrs.DoubleBufferedEnabled = true;
            this.lOthersAttrs.DrawBottomLine = false;
            this.lOthersAttrs.DrawGradient = true;
            this.lOthersAttrs.DrawLeftLine = false;
            this.lOthersAttrs.DrawRightLine = false;
            this.lOthersAttrs.DrawTopLine = false;
            this.lOthersAttrs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lOthersAttrs.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lOthersAttrs.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lOthersAttrs.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lOthersAttrs.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.lOthersAttrs.GradientAngle = 90F;
            this.lOthersAttrs.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lOthersAttrs.Image = null;
            this.lOthersAttrs.ImageXPos = 4;
            this.lOthersAttrs.ImageYPos = 3;
            this.lOthersAttrs.Location = new System.Drawing.Point(7, 126);
            this.lOthersAttrs.Name = "lOthersAttrs";
            this.lOthersAttrs.Size = new System.Drawing.Size(712, 19);
            this.lOthersAttrs.TabIndex = 14;
            this.lOthersAttrs.Text = "Další atributy výrobku";
            this.lOthersAttrs.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chbExtras);
            this.panel2.Location = new System.Drawing.Point(7, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(524, 43);
            this.panel2.TabIndex = 14;
            // 
            // chbExtras
            // 
            this.chbExtras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chbExtras.FormattingEnabled = true;
            this.chbExtras.Items.AddRange(new object[] {
            "a",
            "b",
            "c",
            "d",
            "e",
            "f"});
            this.chbExtras.Location = new System.Drawing.Point(0, 0);
            this.chbExtras.MultiColumn = true;
            this.chbExtras.Name = "chbExtras";
            this.chbExtras.Size = new System.Drawing.Size(524, 43);
            this.chbExtras.TabIndex = 0;
            this.chbExtras.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chbExtras_ItemCheck);
            this.chbExtras.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chbExtras_Format);
            // 
            // tpPictures
            // 
            this.tpPictures.Controls.Add(this.panelPicture);
            this.tpPictures.Location = new System.Drawing.Point(4, 22);
            this.tpPictures.Name = "tpPictures";
            this.tpPictures.Padding = new System.Windows.Forms.Padding(3);
            this.tpPictures.Size = new System.Drawing.Size(748, 526);
            this.tpPictures.TabIndex = 3;
            this.tpPictures.Text = "Obrázky";
            this.tpPictures.UseVisualStyleBackColor = true;
            // 
            // panelPicture
            // 
            this.panelPicture.Controls.Add(this.pictureBox);
            this.panelPicture.Location = new System.Drawing.Point(18, 15);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(498, 386);
            this.panelPicture.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(498, 386);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.BindingContextChanged += new System.EventHandler(this.pictureBox_BindingContextChanged);
            // 
            // AuctionCodebookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcMain);
            this.Name = "AuctionCodebookEdit";
            this.Size = new System.Drawing.Size(756, 552);
            this.panel1.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpCategories.ResumeLayout(false);
            this.tpCategories.PerformLayout();
            this.gbState.ResumeLayout(false);
            this.gbState.PerformLayout();
            this.gbAddress.ResumeLayout(false);
            this.gbAddress.PerformLayout();
            this.tpDeliveries.ResumeLayout(false);
            this.tpDeliveries.PerformLayout();
            this.gbPayConds.ResumeLayout(false);
            this.gbPayWay.ResumeLayout(false);
            this.gbPaymentUponAccept.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.gbPaymentBefore.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tpOtherAttrs.ResumeLayout(false);
            this.pExtras.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tpPictures.ResumeLayout(false);
            this.panelPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
