/*
 * Edits a product's loyalty settings: whether it can be bought for points, its price in points,
 * and how many points its sale adds to the loyalty account. IMasterEditControl hosts this tab: it
 * assigns Infrastructure, which builds the LoyaltySetting every method reads, and later calls
 * IndexChanged, which loads the current product into the controls. Event handlers write each edit
 * straight back into the product and raise OnDataChanged. The _eventsLock counter stops those
 * handlers from writing while showData or a format update changes the controls, and
 * validateDepartment shows or clears a warning after each relevant change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.GUI.Forms;
using Quaretix.InShop.Designer.GUI.Forms.ProductDetailTabs;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    public partial class LoyaltyProductEditTab : UserControl, IIntegrableEditControl
    {
        private DesignerInfrastructure _infrastructure;        
        private string Title = null;
        private EditorModes editorMode = EditorModes.Edit;
        private BaseBusinessObject actualItem;
        /// <summary>
        /// Nesting counter, not a flag: handlers write to the product only while it is 0, so nested
        /// lock/unlock pairs stay balanced.
        /// </summary>
        private int _eventsLock = 0;

        /// <summary>
        /// Null when no item is set or the item is not a Product, and showData and the Enter
        /// handler stop on null.
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Product ActualProduct
        {
            get { return actualItem as Quaretix.InShop.BusinessLayer.Product; }
        }

        private IMasterEditControl owner = null;

        private bool _isDataChanged = false;
        private IMasterEditForm masterEditForm = null;
        private BusinessLayer.Loyalty.LoyaltySetting setting;
        public LoyaltyProductEditTab()
        {
            InitializeComponent();
        }
        #region IMasterEditControl Members

        public event EventHandler OnDataChanged;
        
        public IMasterEditControl Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Specifies if this tab should be visible, even in AddNew mode
        /// </summary>
        public bool IsTabVisible
        {
            get { return true; }
        }


        public System.Windows.Forms.TabControl ParentTabControl
        {
            get;
            set;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get
            {
                return _infrastructure;
            }
            set
            {
                _infrastructure = value;
                // Must happen before IndexChanged, because showData and validateDepartment read
                // setting without a null check.
                setting = new LoyaltySetting(_infrastructure.BusinessCore);
                UpdateGUI();
               
            }
        }        

        void IMasterEditControl.IndexChanged()
        {
            // Rebuilds every control from the product now in ActualItem.
            showData();
        }

        void IMasterEditControl.ActiveLanguageChanged()
        {
        }

        void IMasterEditControl.DefaultCurrencyChanged()
        {
        }

        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get
            {
                return actualItem;
            }
            // Only stores the item; the controls refresh on the next IndexChanged.
            set
            {
                actualItem = value;
                
            }
        }
        
        /// <summary>
        /// Edits are already written into the product by the handlers, so nothing is copied here;
        /// the result only reports whether the tab accepts edits.
        /// </summary>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            if (ReadOnly)
                return false;
            return true;
        }

        /// <summary>
        /// Helper method
        /// </summary>
        public void DataChanged()
        {            
            if (ReadOnly)
                return;

            // Stays true once set, because nothing in this class clears it.
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }        
        
        bool IMasterEditControl.IsDataChanged
        {
            get
            {
                return _isDataChanged;
            }
        }

        UserControl IMasterEditControl.ClientUserControl
        {
            get
            {
                return this;
            }
        }

        EditorModes IMasterEditControl.EditorMode
        {
            set
            {
                editorMode = value;
            }
        }

        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set
            {
                masterEditForm = value;
            }
        }

        void IMasterEditControl.UpdateGUI()
        {
            _infrastructure.LanguageManager.LocalizeControl(this);
        }

        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            return null;
        }

        void IMasterEditControl.FocusDefaultControl()
        {
            //noop
        }

        string IMasterEditControl.CurrentWindowText
        {
            get
            {
                return Title;
            }
        }

        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // Delegates to the owner, so Owner must be assigned before this is called.
            return owner.RefreshItemInCollection(index, dataCollection);
        }

        void IMasterEditControl.MasterFormClosing()
        {
            //noop
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
            //noop
        }
        #endregion

        private void UpdateGUI()
        {
            // Unlike the explicit IMasterEditControl.UpdateGUI, this checks for null, because the
            // Infrastructure setter calls it.
            if(_infrastructure!=null && _infrastructure.LanguageManager!=null)
                _infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void showData()
        {
            if (ActualProduct == null)
                return;

            // Assigning Checked and Value below raises the controls' change events, and the lock
            // keeps those handlers from writing the loaded values back or raising OnDataChanged.
            lockEvents();

            try
            {                               
                // Both checkboxes share one location, so only one is shown. In FreeForAll mode the
                // "enabled" box is ticked when the product may be bought for points. In any other
                // mode the "disabled" box is ticked when it may not.
                if(setting.BuyingForPointsSetting.ItemsRange == BusinessLayer.Loyalty.BuyingForPointsSetting.BuyingItemsRangeEnum.FreeForAll)
                {
                    chkBuyForPointsEnabled.Visible = true;
                    chkBuyForPointsDisabled.Visible = false;
                    chkBuyForPointsEnabled.Checked = setting.BuyingForPointsSetting.getCanBuyProduct((CanBuyForPointsEnum)this.ActualProduct.CanBuyForPoints);
                }
                else
                {
                    chkBuyForPointsEnabled.Visible = false;
                    chkBuyForPointsDisabled.Visible = true;
                    chkBuyForPointsDisabled.Checked = !setting.BuyingForPointsSetting.getCanBuyProduct((CanBuyForPointsEnum)this.ActualProduct.CanBuyForPoints);
                }
                 

                cePriceInPoints.Enabled = setting.BuyingForPointsSetting.getCanBuyProduct((CanBuyForPointsEnum)this.ActualProduct.CanBuyForPoints);
                cePriceInPoints.Value = ActualProduct.PriceInPoints;

                // int.MinValue in PointsGain means automatic, 0 means no points, and any other
                // value is a given amount, so exactly one radio ends up checked.
                rbGainAuto.Checked = (ActualProduct.PointsGain == int.MinValue);
                rbGainDisabled.Checked = (ActualProduct.PointsGain == 0);
                rbGainGiven.Checked = ActualProduct.PointsGain != int.MinValue && !(ActualProduct.PointsGain == 0);

                // int.MinValue is also the CurrencyEdit's unset value, so the box shows its null
                // text unless an amount is given.
                if (rbGainGiven.Checked)
                    cePointsGain.Value = ActualProduct.PointsGain;
                else
                    cePointsGain.Value = int.MinValue;

                // With order-price calculation off, a product set to automatic shows "no points".
                // This runs under the lock, so the product keeps int.MinValue until the user
                // changes a radio.
                if (!setting.GainForOrderSetting.CalculateFromOrderPriceEnabled)
                {
                    if (rbGainAuto.Checked)
                        this.rbGainDisabled.Checked = true;

                    rbGainAuto.Enabled = false;
                }
                 
               

                validateDepartment();

            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Pair every call with unlockEvents in a finally block, or handlers stay silent for the
        /// rest of the control's life.
        /// </summary>
        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Never drops below zero, so an extra unlock cannot leave the counter negative.
            if (_eventsLock > 0)
                _eventsLock--;
        }



        /// <summary>
        /// Keys are prefixed with the class name, for example
        /// "LoyaltyProductEditTab.CountOfPointsFormat". Without a language manager it returns an
        /// empty string.
        /// </summary>
        private string getText(string key)
        {                        
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                return _infrastructure.LanguageManager.GetString(this.GetType().Name + "."+key);
            else
                return string.Empty;
        }


        /// <summary>
        /// The warning applies only when buying is limited to one department and that department is
        /// set.
        /// </summary>
        private void validateDepartment()
        {

            if (
                    setting.BuyingForPointsSetting.ItemsRange == BusinessLayer.Loyalty.BuyingForPointsSetting.BuyingItemsRangeEnum.Department //nastaven nakup v oddelen
                    && !String.IsNullOrEmpty(setting.BuyingForPointsSetting.SelectedDepartment) //je v nem neco vybrano                
                    )
            {                
  
                // An unknown external ID returns null, and then the warning is cleared.
                BusinessLayer.Level selLevel = _infrastructure.BusinessCore.GetLevelByExternalID(setting.BuyingForPointsSetting.SelectedDepartment);

                if(selLevel != null)
                {
                    // Only products that could really be sold for points are checked: sale not
                    // forbidden, or forbidden sales allowed; the product's own setting allows
                    // buying; and, if only priced items count, a price is set.
                    if( //kontroluj pouze zbozi, ktere mu umoznuji se prodat
                        (this.ActualProduct.SaleForbidden == false || setting.BuyingForPointsSetting.SaleForbiddenEnabled == true)
                        &&                        
                         setting.BuyingForPointsSetting.getCanBuyProduct((CanBuyForPointsEnum)this.ActualProduct.CanBuyForPoints)
                        && 
                         (
                                setting.BuyingForPointsSetting.OnlyItemsWithPriceInPoints == false //nastaveno to, ze se kontroluje i bez ceny
                                || 
                                ActualProduct.PriceInPoints > int.MinValue //nastaveno to, ze pouze pro kt. je nastavena cena
                         )
                    )
                    {
                        bool isInLevel = ActualProduct.IsInLevel(selLevel, true);

                        if(!isInLevel)
                        {
                            warningPanel1.AddWarning(getText("ProductNotInSelDepartmentWarning")); 
                            // Returns early so the warning just added is not cleared below.
                            return;
                        }

                    }
                }
            }


            warningPanel1.ClearAll();

        }

        /// <summary>
        ///  "Povoleno" checkbox
        /// </summary>
        private void chkBuyForPointsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                // The checkbox state goes through BoolToCanBuyForPoints, so the stored value
                // depends on the current ItemsRange, not only on the tick.
                ActualProduct.CanBuyForPoints = (short)BoolToCanBuyForPoints(chkBuyForPointsEnabled.Checked);

                cePriceInPoints.Enabled = chkBuyForPointsEnabled.Checked;
                validateDepartment();
                DataChanged();
            }
        }

        /// <summary>
        /// Maps a yes/no choice to the stored enum for the current range. Yes in FreeForAll gives
        /// EnabledForOriginalPriceAndPoints, and yes in any other range gives Default. No in NoItem
        /// or Department gives Disabled, and no in any other range, FreeForAll included, gives
        /// Default.
        /// </summary>
        BusinessLayer.Loyalty.CanBuyForPointsEnum BoolToCanBuyForPoints(bool value)
        {
            if (value)
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.FreeForAll: return CanBuyForPointsEnum.EnabledForOriginalPriceAndPoints;
                    default: return CanBuyForPointsEnum.Default;
                }
            }
            else
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.NoItem: return CanBuyForPointsEnum.Disabled;
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.Department: return CanBuyForPointsEnum.Disabled;
                    default: return CanBuyForPointsEnum.Default;
                }
            }
        }

        /// <summary>
        ///  "Zakazano" checkbox
        /// </summary>
        private void chkBuyForPointsDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                // The box means "forbidden", so its state is negated before mapping: unticking it
                // in Department mode stores Default.
                ActualProduct.CanBuyForPoints = (short)BoolToCanBuyForPoints(!chkBuyForPointsDisabled.Checked);

                cePriceInPoints.Enabled = !chkBuyForPointsDisabled.Checked;
                validateDepartment();
                DataChanged();
            }
        }

        private void cePriceInPoints_TextChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                // Value is read on every text change, so each keystroke is written into the
                // product.
                ActualProduct.PriceInPoints = cePriceInPoints.Value;
                validateDepartment();
                DataChanged();
            }

            // Runs even while locked, so the suffix also updates when showData loads a value. The
            // lock stops any change event raised by reassigning CurrencyFormat from writing to the
            // product or calling DataChanged again.
            lockEvents();
            try
            {
               string forCustomLabelFormat = getPointsFormat(cePriceInPoints.Value);

               cePriceInPoints.CurrencyFormat=forCustomLabelFormat;
               
            }
            finally
            {
                unlockEvents();
            }

        }

        /// <summary>
        /// Builds the suffix by replacing every "bod" in the localized label format with the
        /// counted-points text. With the fallback "{0} bod" and counted text X, the result is "{0}
        /// X".
        /// </summary>
        private string getPointsFormat(double pointsValue)
        {
            string BodyPluralUncontextual = getText("CountOfPointsFormat");
            // Goes through InstanceInfo.Infrastructure rather than _infrastructure, so that one
            // must be initialised for this call.
            string CountOfPoints = InstanceInfo.Infrastructure.LanguageManager.FormatCountString(BodyPluralUncontextual, new object[] { pointsValue });
            string forCustomLabelFormat = getText("cePriceInPoints.CurrencyFormat");
            if (string.IsNullOrEmpty(forCustomLabelFormat))
                forCustomLabelFormat = "{0} bod";
            forCustomLabelFormat = forCustomLabelFormat.Replace("bod", CountOfPoints);
            return forCustomLabelFormat;
        }

        /// <summary>
        /// Refreshes the department warning each time the tab gets focus, because the product's
        /// levels may have changed on other tabs.
        /// </summary>
        private void LoyaltyProductEditTab_Enter(object sender, EventArgs e)
        {
            if (ActualProduct != null)
                validateDepartment();
        }

        /// <summary>
        /// The designer wires all three radios and cePointsGain's value change to this handler. A
        /// radio switch fires it for both the old and the new radio, and both calls store the same
        /// result.
        /// </summary>
        private void rbGainDisabled_CheckedChanged(object sender, EventArgs e)
        {             
            // Done before the ReadOnly check, so the amount box follows the radios even in
            // read-only mode.
            this.cePointsGain.Enabled = this.rbGainGiven.Checked;

            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {   
                // Writes the same encoding showData reads: 0 for none, the entered amount for
                // given, and int.MinValue for automatic.
                if (this.rbGainDisabled.Checked)
                    ActualProduct.PointsGain = 0;
                else
                    if (this.rbGainGiven.Checked)
                        ActualProduct.PointsGain = cePointsGain.Value;
                    else
                        ActualProduct.PointsGain = int.MinValue;

                DataChanged();
            }
           
        }
     }
}
