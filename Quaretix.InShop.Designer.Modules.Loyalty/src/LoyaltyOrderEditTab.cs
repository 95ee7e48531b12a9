/*
 * Shows one order's loyalty points as a tab of the order edit form: points gained and spent, the
 * list of point transactions fetched through LoyaltyConnector, and buttons that commit or cancel
 * those transactions. The host assigns Infrastructure, which builds the LoyaltySetting and
 * refreshes the GUI, then ActualItem, and calls IndexChanged, which runs showData. showData fills
 * the point fields, then refreshAccountState asks the connector for the order's transactions and
 * refreshPointsStates rebuilds the grid and decides which buttons show. The _eventsLock counter
 * stops DataChanged from firing while code fills fields. ReadOnly keeps the commit and cancel
 * buttons hidden.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;
using Quaretix.InShop.BusinessLayer.Loyalty;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    public partial class LoyaltyOrderEditTab : UserControl, IIntegrableEditControl, IMasterEditControl
    {
        //Reference na DesignerInfrastructure
        DesignerInfrastructure _infrastructure = null;

        //Titulek okna
        string Title;

        //Reference na actualItem - je nastavovaná v ActualItem
        BaseBusinessObject actualItem;

        //Reference na vlastníka - je nastavovaná v Owner
        IMasterEditControl owner;

        //Reference na FItemEdit
        IMasterEditForm masterEditForm = null;

        /// <summary>
        /// Created once in the constructor; its Connected flag is read again in UpdateGUI and
        /// refreshAccountState, and no transaction query is sent while it is false.
        /// </summary>
        LoyaltyConnector _Connector = null;

        /// <summary>
        /// Built each time Infrastructure is assigned, so BoolToCanBuyForPoints depends on that
        /// assignment having happened first.
        /// </summary>
        private LoyaltySetting setting;

        public LoyaltyOrderEditTab()
        {
            InitializeComponent();

            _Connector = new LoyaltyConnector();
            // The refresh button's enabled state is decided only here, from the connection state
            // at construction.
            btnRefresh.Enabled = _Connector.Connected;
            if (!_Connector.Connected)
            {
                // _infrastructure is still null at this point, so getText returns an empty string;
                // UpdateGUI adds the warning again with localized text once Infrastructure is set.
                this.warningPanel1.AddStrongWarning(getText("WarningConnectionNotEstablished"));
                this.warningPanel1.Visible = true;
            }

            // The static InstanceInfo infrastructure is used because this instance's own
            // infrastructure has not been assigned yet.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        private const EditorModes iDefaultEditorMode = EditorModes.Edit;

        private EditorModes editorMode = iDefaultEditorMode;
        
        /// <summary>
        /// Null when the edited item is not an Order, in which case showData does nothing.
        /// </summary>
        public Order ActualOrder
        {
            get
            {
                return actualItem as Order;
            }
        }

        //Event pro oznámení: byla změnna data na zadaném GUI
        public event EventHandler OnDataChanged;

        //Implementace rozhraní IMasterEditControl

        //Reference na vlastníka
        public IMasterEditControl Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public bool IsTabVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Can we fill data?
        /// </summary>
        private int _eventsLock = 0;

        public System.Windows.Forms.TabControl ParentTabControl { get; set; }

        public bool ReadOnly { get; set; }

        //--- Implementace rozhraní IMasterEditControl ---

        //Nastavení infrastruktury
        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get { return _infrastructure; }
            // Each assignment replaces the setting with one built from the new business core and
            // re-runs the private UpdateGUI.
            set
            {
                _infrastructure = value;
                setting = new LoyaltySetting(_infrastructure.BusinessCore);
                UpdateGUI();
            }
        }

        /// <summary>
        /// Moving to another record reloads both the point values and the transaction grid.
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            showData();
        }

        void IMasterEditControl.ActiveLanguageChanged()
        {
        }

        void IMasterEditControl.DefaultCurrencyChanged()
        {
        }

        //Nastavení objektu k editaci do tohoto controlu
        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get
            {
                return actualItem;
            }
            set
            {
                actualItem = value;
            }
        }

        /// <summary>
        /// Nothing is written back to the order; the result only reports false when the tab is
        /// read-only.
        /// </summary>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            if (ReadOnly)
                return false;

            return true;
        }

        /// <summary>
        /// Metoda volaná při změně dat v komponentě.
        /// </summary>
        public void DataChanged()
        {
            // Změny v režimu ReadOnly ignorujeme
            if (ReadOnly)
                return;

            // The flag backs IsDataChanged; the event is raised after it is set so handlers
            // already see the change.
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        private bool _isDataChanged = false;

        /// <summary>
        /// Byla provedena změna a pokud ano tak vrací true.
        /// </summary>
        bool IMasterEditControl.IsDataChanged
        {
            get { return _isDataChanged; }
        }

        /// <summary>
        /// Vrátí klientský UserControl.
        /// </summary>
        UserControl IMasterEditControl.ClientUserControl
        {
            get
            {
                return this;
            }
        }

        //Nastavení chování control - EditorModes.New (Nový záznam), EditorModes.Edit (Editace záznamu)
        EditorModes IMasterEditControl.EditorMode
        {
            set
            {
                editorMode = value;
            }
        }

        //Nastavení vlastníka
        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set
            {
                masterEditForm = value;
            }
        }

        void IMasterEditControl.UpdateGUI()
        {
            // Unlike the private UpdateGUI, this uses _infrastructure without a null check, so it
            // needs Infrastructure assigned beforehand.
            _infrastructure.LanguageManager.LocalizeControl(this);
            setupReadOnly();
        }

        /// <summary>
        /// Only hides the buttons; making them visible happens solely in refreshPointsStates.
        /// </summary>
        private void setupReadOnly()
        {
            if (ReadOnly)
            {
                btnCancelPoints.Visible = false;
                btnCommitPoints.Visible = false;
            }
        }

        //----------------------------------------------------------------
        //Implementace Generic Create New Item
        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            return null;
        }
        //-----------------------------------------------------------------

        void IMasterEditControl.FocusDefaultControl()
        {
        }

        string IMasterEditControl.CurrentWindowText
        {
            get { return Title; }
        }

        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        /// <summary>
        /// Delegates to the owner, so Owner must be set before the host calls this.
        /// </summary>
        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return owner.RefreshItemInCollection(index, dataCollection);
        }

        //Zavolání metody po zavření master edit formu.
        void IMasterEditControl.MasterFormClosing()
        {
        }

        //Zavolání metody před zavřením master edit formu.
        void IMasterEditControl.BeforeMasterFormClosing()
        {
        }

        //-----------------------
        //Metody volané z fomulářů
        private void UpdateGUI ()
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                _infrastructure.LanguageManager.LocalizeControl(this);

            // While disconnected, each call adds the strong warning to the panel again.
            if (!_Connector.Connected)
            {
                this.warningPanel1.AddStrongWarning(getText("WarningConnectionNotEstablished"));
                this.warningPanel1.Visible = true;
            }

            setupReadOnly();
        }

        private void showData ()
        {
            if (ActualOrder == null)
                return;

            // Setting Value below can raise cePriceInPoints.TextChanged; the lock makes that
            // handler skip DataChanged so loading does not mark the order as edited.
            lockEvents();
            try
            {
                ceIncommingPoints.Value = ActualOrder.GainedPoints;
                cePriceInPoints.Value = ActualOrder.UsedPoints;

                // Cleared first so rows of a previous order do not stay when the connector is down
                // or returns no result.
                dataGridView1.Rows.Clear();
                refreshAccountState();

                setupReadOnly();
            }
            finally
            {
                unlockEvents();
            }
        }

        private void lockEvents ()
        {
            _eventsLock++;
        }

        /// <summary>
        /// Never goes below zero, so an extra unlock cannot leave the counter negative.
        /// </summary>
        private void unlockEvents ()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        /// <summary>
        /// Keys are prefixed with the type name, e.g. "WarningConnectionNotEstablished" is looked
        /// up as "LoyaltyOrderEditTab.WarningConnectionNotEstablished".
        /// </summary>
        private string getText (string key)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                return _infrastructure.LanguageManager.GetString(GetType().Name + "." + key);
            else
                return String.Empty;
        }

        private void chkBuyForPointsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }

        /// <summary>
        /// Maps a checkbox state to the three-valued enum using the configured items range: true
        /// with OnlyGoods gives Yes, true with any other range gives Unknown; false with AnyItem or
        /// OnlyPromos gives No, false otherwise Unknown. The second braced block runs only for
        /// false because the first block always returns.
        /// </summary>
        private CanBuyForPointsEnum BoolToCanBuyForPoints (bool value)
        {
            if (value)
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyGoods:
                        return CanBuyForPointsEnum.Yes;
                }
                return CanBuyForPointsEnum.Unknown;
            }
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.AnyItem:
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyPromos:
                        return CanBuyForPointsEnum.No;
                }
                return CanBuyForPointsEnum.Unknown;
            }
        }

        private void chkBuyForPointsDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }


        /// <summary>
        /// The field is read-only, so its text changes from code; the lock check filters out those
        /// made while showData loads values.
        /// </summary>
        private void cePriceInPoints_TextChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }

        /// <summary>
        /// Buttons start hidden and each row can only turn them on, so after the loop they reflect
        /// all transactions: any PREPARED row shows both, a COMMITTED row shows cancel. Example:
        /// rows COMMITTED then PREPARED leave both visible.
        /// </summary>
        private void refreshPointsStates (LoyaltyOrderRequestResult result)
        {
            try
            {
                // The lock is raised for the whole rebuild and released in finally even if filling
                // the grid throws.
                _eventsLock++;
                btnCommitPoints.Visible = btnCancelPoints.Visible = false;

                dataGridView1.Rows.Clear();
                foreach (basicTransactionInfo transaction in result.transactions)
                {
                    // Int32.MinValue in the account sums is shown as a dash instead of the number.
                    int rowIndex = dataGridView1.Rows.Add(new object[] {
                        transaction.Description,
                        transaction.PointsValue,
                        transaction.AccountPointsSumBeforeCommit == Int32.MinValue ? "—" : transaction.AccountPointsSumBeforeCommit.ToString(),
                        transaction.AccountPointsSumAfterCommit == Int32.MinValue ? "—" : transaction.AccountPointsSumAfterCommit.ToString(),
                        transaction.Type,
                        transaction.State,
                        transaction.Created,
                        transaction.Committed,
                    });
                    // Positive point values are coloured green; zero or negative ones yellow.
                    dataGridView1.Rows[rowIndex].DefaultCellStyle.BackColor = transaction.PointsValue > 0 ?
                        Color.LightGreen : Color.LightYellow;

                    if (transaction.State == EnumPointsTransactionState.PREPARED)
                    {
                        btnCommitPoints.Visible = btnCancelPoints.Visible = !ReadOnly;
                    }
                    else if (transaction.State == EnumPointsTransactionState.COMMITTED)
                        btnCancelPoints.Visible = !ReadOnly;
                }
            }
            finally
            {
                _eventsLock--;
            }
        }

        public void refreshAccountState ()
        {
            // Hidden before the connection check so that a disconnected or empty refresh leaves no
            // stale buttons.
            btnCommitPoints.Visible = btnCancelPoints.Visible = false;

            if (!_Connector.Connected)
                return;

            // A null result leaves the grid as it was; showData has already cleared it.
            var result = _Connector.getOrderTransactions(ActualOrder);
            if (result != null)
                refreshPointsStates(result);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The lock covers the whole refresh so field changes made during it do not count
                // as user edits.
                _eventsLock++;
                refreshAccountState();
            }
            finally
            {
                _eventsLock--;
            }
        }

        private void btnCommitPoints_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            try
            {
                _eventsLock++;
                // The connector's returned transaction list replaces the grid and recomputes
                // button visibility.
                var result = _Connector.commitOrderTransactions(ActualOrder);
                refreshPointsStates(result);
            }
            finally
            {
                _eventsLock--;
            }
        }

        private void btnCancelPoints_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            try
            {
                _eventsLock++;
                // Like commit, the grid and buttons are rebuilt from the transactions the cancel
                // call returns.
                var result = _Connector.cancelOrderTransactions(ActualOrder);
                refreshPointsStates(result);
            }
            finally
            {
                _eventsLock--;
            }
        }
    }
}
