/*
 * Shows a customer's points account on the shop's loyalty service as a tab of the customer editor
 * and lets the user change it. The editor sets ActualItem and Infrastructure and then calls
 * IndexChanged. That runs refreshAccountState, which asks getSummary for the account by UniqueID.
 * The answer drives the state label, which buttons and the points panel are visible, and the
 * transaction grid. Create, suspend and resume go through accountAction, which reads the account
 * again afterwards. Deposit and set go through pointsAction, which shows the account the service
 * returns. Each change goes to the service at once, and ReadOnly stops all of them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Tab of the customer editor with the customer's points account on the shop (LoyaltyService.asmx through
    /// LoyaltyConnector): state, points and transactions; creating, suspending and resuming the account and
    /// adding or setting its points. The account is the customer's UniqueID; the tab writes nothing to the
    /// customer itself.
    /// </summary>
    public class LoyaltyAccountEditTab : UserControl, IIntegrableEditControl
    {
        /// <summary>
        /// Set through IMasterEditControl.Infrastructure. While it is null, getText returns the
        /// default texts and UpdateGUI skips localizing. The constructor localizes through
        /// InstanceInfo.Infrastructure instead.
        /// </summary>
        private DesignerInfrastructure _infrastructure = null;
        private BaseBusinessObject actualItem;
        private IMasterEditControl owner;
        /// <summary>
        /// Set only by DataChanged; nothing in this class resets it.
        /// </summary>
        private bool _isDataChanged = false;
        /// <summary>
        /// Created once in the constructor. Its Connected value decides the refresh button once,
        /// and it is checked again on every refresh and UpdateGUI.
        /// </summary>
        private readonly LoyaltyConnector _Connector;
        /// <summary>
        /// The same filter instance goes to getSummary, makeTransaction and setValue, so the grid
        /// uses one transaction filter whichever call filled it.
        /// </summary>
        private readonly LoyaltyTransactionFilterSetting filter = new LoyaltyTransactionFilterSetting();

        private readonly WarningPanel warningPanel1 = new WarningPanel();
        private readonly Label lblState = new Label();
        private readonly ToolStrip toolStrip1 = new ToolStrip();
        private readonly ToolStripButton btnRefresh = new ToolStripButton();
        private readonly ToolStripButton btnCreateAccount = new ToolStripButton();
        private readonly ToolStripButton btnSuspend = new ToolStripButton();
        private readonly ToolStripButton btnResume = new ToolStripButton();
        private readonly Panel pnlPoints = new Panel();
        private readonly CurrencyEdit cePoints = new CurrencyEdit();
        private readonly AVLabeledEdit leRemark = new AVLabeledEdit();
        private readonly Button btnDeposit = new Button();
        private readonly Button btnSetValue = new Button();
        private readonly DataGridView dataGridView1 = new DataGridView();

        public LoyaltyAccountEditTab()
        {
            Name = "LoyaltyAccountEditTab";
            Size = new Size(560, 360);

            btnRefresh.Name = "btnRefresh";
            btnRefresh.Text = "Obnovit";
            btnRefresh.Image = Properties.Resources.refresh_01;
            btnRefresh.Click += (sender, e) => refreshAccountState();
            btnCreateAccount.Name = "btnCreateAccount";
            btnCreateAccount.Text = "Založit účet";
            // The lambdas read ActualAccount and the remark when clicked, not when built, so they
            // act on the customer shown at click time.
            btnCreateAccount.Click += (sender, e) => accountAction(() => _Connector.CreateAccount(ActualAccount.UniqueID));
            btnSuspend.Name = "btnSuspend";
            btnSuspend.Text = "Pozastavit účet";
            btnSuspend.Click += (sender, e) => accountAction(() => _Connector.suspendAccount(ActualAccount.UniqueID, leRemark.Text));
            btnResume.Name = "btnResume";
            btnResume.Text = "Obnovit účet";
            btnResume.Click += (sender, e) => accountAction(() => _Connector.resumeAccount(ActualAccount.UniqueID, leRemark.Text));
            toolStrip1.Dock = DockStyle.Top;
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { btnRefresh, new ToolStripSeparator(), btnCreateAccount, btnSuspend, btnResume });

            warningPanel1.Dock = DockStyle.Top;
            warningPanel1.Visible = false;
            lblState.Name = "lblState";
            lblState.Dock = DockStyle.Top;
            lblState.Height = 24;
            lblState.TextAlign = ContentAlignment.MiddleLeft;

            cePoints.Name = "cePoints";
            cePoints.LabelText = "Body";
            cePoints.Location = new Point(8, 8);
            cePoints.Width = 120;
            // Lets a negative number of points be entered and sent with a deposit.
            cePoints.MinusValueEnabled = true;
            leRemark.Name = "leRemark";
            leRemark.LabelText = "Poznámka";
            leRemark.Location = new Point(140, 8);
            leRemark.Width = 200;
            btnDeposit.Name = "btnDeposit";
            btnDeposit.Text = "Připsat body";
            btnDeposit.Location = new Point(350, 6);
            btnDeposit.Size = new Size(95, 24);
            btnDeposit.Click += (sender, e) => pointsAction(() => _Connector.makeTransaction(ActualAccount.UniqueID, cePoints.Value, leRemark.Text, filter));
            btnSetValue.Name = "btnSetValue";
            btnSetValue.Text = "Nastavit stav";
            btnSetValue.Location = new Point(450, 6);
            btnSetValue.Size = new Size(95, 24);
            btnSetValue.Click += (sender, e) => pointsAction(() => _Connector.setValue(ActualAccount.UniqueID, cePoints.Value, true, leRemark.Text, filter));
            pnlPoints.Dock = DockStyle.Top;
            pnlPoints.Height = 40;
            pnlPoints.Controls.AddRange(new Control[] { cePoints, leRemark, btnDeposit, btnSetValue });

            dataGridView1.Name = "dataGridView1";
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Each column is named "col" plus its field name, with the field name as header.
            // showAccount adds row cells in this same order, so the two lists must stay aligned.
            foreach (string column in new string[] { "Description", "PointsValue", "AccountPointsSumBeforeCommit", "AccountPointsSumAfterCommit", "Type", "State", "Created", "Committed" })
                dataGridView1.Columns.Add("col" + column, column);

            // Docked controls are laid out from the last added to the first. The toolbar therefore
            // ends up topmost, followed by the warning panel, the state label and the points
            // panel, and the grid fills the remaining space.
            Controls.Add(dataGridView1);
            Controls.Add(pnlPoints);
            Controls.Add(lblState);
            Controls.Add(warningPanel1);
            Controls.Add(toolStrip1);

            _Connector = new LoyaltyConnector();
            // The refresh button is enabled only here, from the connection state at construction.
            btnRefresh.Enabled = _Connector.Connected;
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        public Account ActualAccount
        {
            // Null when the item is not an Account. The refresh then shows nothing and every
            // action returns at once.
            get { return actualItem as Account; }
        }

        public event EventHandler OnDataChanged;

        public IMasterEditControl Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public bool IsTabVisible
        {
            get { return true; }
        }

        public TabControl ParentTabControl { get; set; }

        public bool ReadOnly { get; set; }

        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get { return _infrastructure; }
            set
            {
                _infrastructure = value;
                UpdateGUI();
            }
        }

        void IMasterEditControl.IndexChanged()
        {
            refreshAccountState();
        }

        void IMasterEditControl.ActiveLanguageChanged()
        {
        }

        void IMasterEditControl.DefaultCurrencyChanged()
        {
        }

        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        /// <summary>
        /// The account's points are changed on the shop at once; nothing is left to write into the customer.
        /// </summary>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            // Reports success only when the tab is editable; there is nothing to save into the
            // customer either way.
            return !ReadOnly;
        }

        public void DataChanged()
        {
            if (ReadOnly)
                return;
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        bool IMasterEditControl.IsDataChanged
        {
            get { return _isDataChanged; }
        }

        UserControl IMasterEditControl.ClientUserControl
        {
            get { return this; }
        }

        EditorModes IMasterEditControl.EditorMode
        {
            set { }
        }

        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set { }
        }

        void IMasterEditControl.UpdateGUI()
        {
            UpdateGUI();
        }

        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            return null;
        }

        void IMasterEditControl.FocusDefaultControl()
        {
        }

        string IMasterEditControl.CurrentWindowText
        {
            get { return getText("Title", "Věrnostní účet"); }
        }

        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // Passes the call to the owner, so Owner must be set before the editor calls it.
            return owner.RefreshItemInCollection(index, dataCollection);
        }

        void IMasterEditControl.MasterFormClosing()
        {
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
        }

        private void UpdateGUI()
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                _infrastructure.LanguageManager.LocalizeControl(this);
            // ClearAll also removes warnings and errors left by earlier actions. The connection
            // warning is then added again on every call while the service is unreachable.
            warningPanel1.ClearAll();
            if (!_Connector.Connected)
            {
                warningPanel1.AddStrongWarning(getText("WarningConnectionNotEstablished", "Spojení s věrnostním programem obchodu se nepodařilo navázat."));
                warningPanel1.Visible = true;
            }
        }

        private string getText(string key, string defaultText)
        {
            // The key is prefixed with the type name, e.g. "LoyaltyAccountEditTab.StateActive". A
            // missing or empty text falls back to the given default.
            string text = _infrastructure != null && _infrastructure.LanguageManager != null ? _infrastructure.LanguageManager.GetString(GetType().Name + "." + key) : null;
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }

        /// <summary>
        /// Reads the account from the shop and shows it; without a connection or a customer only the buttons are
        /// switched off.
        /// </summary>
        public void refreshAccountState()
        {
            dataGridView1.Rows.Clear();
            LoyaltyAccountRequestResult result = null;
            // Without a connection, with no Account, or for an unsaved customer, result stays
            // null, so showAccount blanks the label and hides every button and the points panel.
            if (_Connector.Connected && ActualAccount != null && !ActualAccount.IsNew)
                result = _Connector.getSummary(ActualAccount.UniqueID, filter);
            showAccount(result);
        }

        private void showAccount(LoyaltyAccountRequestResult result)
        {
            // Three cases: no answer hides everything; an answer without an account offers only
            // Create; an existing account offers Suspend or Resume, depending on its state, plus
            // the points panel.
            bool exists = result != null && result.Exists;
            bool suspended = exists && result.Suspended;
            if (result == null)
                lblState.Text = string.Empty;
            else if (!exists)
                lblState.Text = getText("StateNotExists", "Zákazník nemá věrnostní účet.");
            else
                lblState.Text = string.Format(getText(suspended ? "StateSuspended" : "StateActive", suspended ? "Účet je pozastaven, stav {0} bodů." : "Účet je aktivní, stav {0} bodů."), result.PointsSum);

            // ReadOnly hides every action control whatever the account's state.
            btnCreateAccount.Visible = result != null && !exists && !ReadOnly;
            btnSuspend.Visible = exists && !suspended && !ReadOnly;
            btnResume.Visible = suspended && !ReadOnly;
            pnlPoints.Visible = exists && !ReadOnly;

            // The grid is cleared again because pointsAction calls showAccount directly, without
            // going through refreshAccountState.
            dataGridView1.Rows.Clear();
            // A before or after sum equal to Int32.MinValue is shown as a dash instead of the
            // number.
            if (result != null && result.transactions != null)
                foreach (basicTransactionInfo transaction in result.transactions)
                    dataGridView1.Rows.Add(new object[] {
                        transaction.Description, transaction.PointsValue,
                        transaction.AccountPointsSumBeforeCommit == Int32.MinValue ? "—" : transaction.AccountPointsSumBeforeCommit.ToString(),
                        transaction.AccountPointsSumAfterCommit == Int32.MinValue ? "—" : transaction.AccountPointsSumAfterCommit.ToString(),
                        transaction.Type, transaction.State, transaction.Created, transaction.Committed });
        }

        /// <summary>
        /// Creates, suspends or resumes the account; a refused call shows the service's error.
        /// </summary>
        private void accountAction(Func<LoyaltyRequestResult> action)
        {
            if (ReadOnly || ActualAccount == null)
                return;
            // The account is read again whether or not the call succeeded, so the label and
            // buttons always follow the service's state.
            LoyaltyRequestResult result = action();
            if (result == null || !result.Result)
                showError(result);
            refreshAccountState();
        }

        /// <summary>
        /// Adds or sets the account's points; the answer is the account afterwards.
        /// </summary>
        private void pointsAction(Func<LoyaltyAccountRequestResult> action)
        {
            if (ReadOnly || ActualAccount == null)
                return;
            // A value of Int32.MinValue is taken as no number entered. The warning is added to any
            // earlier ones, because only UpdateGUI clears the panel.
            if (cePoints.Value == Int32.MinValue)
            {
                warningPanel1.AddWarning(getText("WarningPointsMissing", "Zadejte počet bodů."));
                warningPanel1.Visible = true;
                cePoints.Focus();
                return;
            }
            LoyaltyAccountRequestResult result = action();
            if (result == null || !result.Result)
                showError(result);
            else
            {
                // The remark is cleared only after a successful call, so a refused request can be
                // sent again with the same remark.
                leRemark.Text = string.Empty;
                showAccount(result);
            }
        }

        private void showError(RequestResult result)
        {
            // Shows the service's own error text when it gives one, and otherwise a general
            // refusal message, including when no result came back.
            warningPanel1.AddError(result != null && !string.IsNullOrEmpty(result.Error) ? result.Error : getText("ErrorRequestFailed", "Věrnostní program obchodu požadavek odmítl."));
            warningPanel1.Visible = true;
        }
    }
}
