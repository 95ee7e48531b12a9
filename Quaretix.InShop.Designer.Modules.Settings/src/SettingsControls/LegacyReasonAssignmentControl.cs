/*
 * Runs a batch job that assigns GDPR processing reasons to legacy personal-data holders, either
 * customer accounts or orders depending on HolderType, and shows its progress in a WinForms
 * control. Shown builds the localized labels, reads the remaining count from SQL into a
 * LegacyStatus, calls showStatus and then starts a BackgroundWorker. The worker's DoWork pages
 * through matching holders 1000 at a time, saves each one, moves LastID forward as a resume cursor
 * and reports percent progress back to the UI thread. When the worker ends, RunWorkerCompleted
 * recounts from LastID, shows the outcome and raises OnCompleted when nothing remains, or
 * OnCancelled otherwise. Cancelling uses a lock-guarded flag that the worker checks after each
 * item; the Cancel button and FormClosing both set it.
 */
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Helpers;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Settings;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer.Exchange;
using Quaretix.InShop.Designer.Modules.Settings;
using Quaretix.InShop.BusinessLayer.Filter;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public class LegacyReasonAssignmentControl : UserControl
    {
        #region Inner classes
        /// <summary>
        /// Remaining-work snapshot shared by the UI thread and the worker. ItemsCountToAssign comes
        /// from a count query. The worker writes AssignedItemsCount under _locker, and the progress
        /// handler reads it from the UI thread.
        /// </summary>
        private class LegacyStatus
        {
            public Nullable<TransferStatus> ExchangeStatus;
            public Exception Error;

            public int AssignedItemsCount
            {
                get { lock (_locker) return _AssignedItemsCount; }
                set { lock (_locker) _AssignedItemsCount = value; }
            }

            public bool Completed
            {
                // True only when the count query returned exactly zero; a positive count or the -1
                // "unknown" value both read as not completed.
                get { return ItemsCountToAssign == 0; }
            }

            //number of items that AFTER ASSIGNMENT should have the assignment tp key special reasons
            private int _AssignedItemsCount = 0;

            private object _locker = new object();

            public int ItemsCountToAssign = 0;
        }

        private class ECancelRequested : Exception { }

        /// <summary>
        /// Outcome passed from doMassAssignment through DoWorkEventArgs.Result to
        /// RunWorkerCompleted. Result is true on a normal finish, Cancelled is true when the cancel
        /// flag was seen, and Error holds any exception caught inside the paging loops.
        /// </summary>
        private class MassAssignmentResult
        {
            public Exception Error;
            public bool Result = false;
            public bool Cancelled = false;
        }
        #endregion


        /// <summary>
        /// One of these two events is raised whenever showStatus or RunWorkerCompleted evaluates
        /// _Status.Completed, so a host gets a signal after the first status read and again after
        /// every run.
        /// </summary>
        public event EventHandler OnCompleted;
        public event EventHandler OnCancelled;


        private bool enableEvents = true;


        private LegacyStatus _Status = new LegacyStatus();

        private bool _downloadInProgress = false;
        private object _cancelLocker = new object();
        private object _locker = new object();
        private bool _cancelRequest = false;
        /// <summary>
        /// Resume cursor holding the ID of the last item the worker handled. Account pages continue
        /// above it and order pages continue below it; 0 means "from the start" in both directions,
        /// because order queries turn any value &lt;= 0 into Int32.MaxValue.
        /// </summary>
        private int _lastID = 0;

        private EnumPersonalDataHolderType _holderType = EnumPersonalDataHolderType.Account;
        /// <summary>
        /// The setter re-applies the localized labels at once, so changing the holder type after
        /// Shown also updates the titles.
        /// </summary>
        public EnumPersonalDataHolderType HolderType
        {
            get { return _holderType; }
            set { _holderType = value; setHolderType(); }
        }

        /// <summary>
        /// The worker thread writes this after every item and the UI thread reads it when
        /// recounting, hence the lock; a host can preset it to resume an earlier run.
        /// </summary>
        public int LastID
        {
            get { lock (_locker) return _lastID; }
            set { lock (_locker) _lastID = value; }
        }

        /// <summary>
        /// Read only by setHolderType; it must be set before Shown, since that is where the
        /// description text is chosen.
        /// </summary>
        public bool IsFirstRun { get; set; }

        public bool Finished
        {
            get { return _Status.Completed; }
        }

        #region UI Events

        public LegacyReasonAssignmentControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters. Labels come first, then the blocking count query, then
        /// showStatus, which raises OnCompleted or OnCancelled from the fresh count, and finally
        /// Start. Start runs even when the count is zero; doMassAssignment then just reports 100
        /// and returns success.
        /// </summary>
        public void Shown()
        {
            setHolderType();
            _Status = getStatus();

            lblMassStatus.Visible = false;
            showStatus(false);

            Start();
        }

        /// <summary>
        /// Hosts should check this before closing, because the worker keeps saving items until it
        /// sees the cancel flag.
        /// </summary>
        public bool CanClose
        {
            get
            {
                return !backgroundWorker1.IsBusy;
            }
        }

        /// <summary>
        /// Sets the cancel flag and then waits. Pumping messages lets the worker's progress and
        /// completion callbacks, which are posted to this UI thread, run during the wait, so IsBusy
        /// can turn false. The loop polls every 100 ms and gives up after about 5 seconds. The
        /// handler never touches e, so the close goes on even if the worker is still busy.
        /// </summary>
        public void FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    setCancelRequest();

                    //cekat max 5 sekund na dobehnuti
                    DateTime time = DateTime.Now;
                    Application.DoEvents();
                    while (backgroundWorker1.IsBusy)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();

                        if ((DateTime.Now - time).TotalSeconds > 5.0)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }


        /// <summary>
        /// Resource keys are built from the enum name; for example, Account gives
        /// "lblTitle.Account" and "lblRunAssignmentTitle.Account".
        /// </summary>
        private void setHolderType()
        {
            string key = _holderType.ToString();
            lblTitle.Text = getText("lblTitle." + key);
            lblRunAssignmentTitle.Text = getText("lblRunAssignmentTitle." + key);

            if (!IsFirstRun)
                lblMainDescription.Text = getText("lblMainDescription.REPEAT");
        }


        private string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        }


        private void Infrastructure_OnShopConnectionStateChanged(object sender, ShopConnectionStateEventArgs args)
        {
        }


        /// <summary>
        /// Refreshes the status only while nothing is running, so a running job keeps its progress
        /// controls.
        /// </summary>
        private void doConnectionStateChanged()
        {
            if (!_downloadInProgress && !backgroundWorker1.IsBusy)
                showStatus(false);
        }


        /// <summary>
        /// Returns defValue for a DB NULL column. A null reader throws ArgumentNullException and a
        /// negative index throws ArgumentException.
        /// </summary>
        private static bool readBool(SqlDataReader reader, int field, bool defValue)
        {
            if (reader == null) throw new ArgumentNullException("Reader must be valid");
            if (field < 0) throw new ArgumentException("Field index is out of bounds.");

            if (reader.IsDBNull(field))
                return defValue;

            bool value = reader.GetBoolean(field);

            return value;
        }


        /// <summary>
        /// Same contract as readBool. The count queries pass -1 as the default, so a NULL reads as
        /// the "unknown" value.
        /// </summary>
        private static int readInt(SqlDataReader reader, int field, int defValue)
        {
            if (reader == null) throw new ArgumentNullException("Reader must be valid");
            if (field < 0) throw new ArgumentException("Field index is out of bounds.");

            if (reader.IsDBNull(field))
                return defValue;

            int value = reader.GetInt32(field);

            return value;
        }

        /// <summary>
        /// If the count query throws, ItemsCountToAssign is set to -1, so Completed reports
        /// false for that status.
        /// </summary>
        private LegacyStatus getStatus()
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                LegacyStatus Status = new LegacyStatus();

                try
                {
                    Status.ItemsCountToAssign = getItemsCountToAssign(this.LastID);
                }
                catch (Exception)
                {
                    //ok, asi to nejde na transfer serveru
                    Status.ItemsCountToAssign = -1;
                }

                return Status;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only the Account and Order holder types are handled. Any other type throws
        /// NotImplementedException, which getStatus turns into -1.
        /// </summary>
        private int getItemsCountToAssign(int lastID)
        {
            if (_holderType == EnumPersonalDataHolderType.Account)
                return getLegacyAccountsCount(lastID);
            else if(_holderType == EnumPersonalDataHolderType.Order)
                return getLegacyOrdersCount(lastID);
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Counts non-deleted customer accounts (role 1) that are not built-in and are not the
        /// guest account, whose linked holder is flagged legacy and whose ID is above the cursor.
        /// It returns -1 when no row is read. The query runs synchronously on the calling thread,
        /// which is the UI thread in getStatus and RunWorkerCompleted and the worker thread in
        /// doMassAssignment.
        /// </summary>
        private static int getLegacyAccountsCount(int LastIDAccount)
        {
            //Account - clenskych, nevestavenych a je LEGACY
            string strQuery = @"Select COUNT(*) FROM dbo.Account INNER JOIN ISObject ON ISObject.intIDISObject = Account.intIDISObject and ISobject.bitIsDeleted=0 
   INNER JOIN GDPR_PersonalDataHolder as PersonalDataHolder ON PersonalDataHolder.intIDPersonalDataHolder = Account.intIDPersonalDataHolder --uz ma prirazeneho PersonalDataHoldera
 WHERE Account.intIDRole=1 and strUsername != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST'  and ISObject.bitBuiltIn=0   --ne vestavene ucty
   AND PersonalDataHolder.bitIsLegacy=1  --je oznaceny jako LEGACY  
   AND Account.intIDAccount > @intLastIDAccount";

            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text,
                strQuery, new SqlParameter[] { new SqlParameter("@intLastIDAccount", LastIDAccount) }))
            {
                if (reader.Read())
                {
                    int value = readInt(reader, 0, -1);

                    return value;
                }
            }

            return -1;
        }

        /// <summary>
        /// Counts non-deleted orders whose linked holder is flagged legacy and whose ID is below
        /// the cursor, matching the descending walk in getLegacyOrders. For example, LastID 0
        /// becomes Int32.MaxValue and counts all of them; after a run that stopped at order 42000,
        /// only orders below 42000 are counted.
        /// </summary>
        private static int getLegacyOrdersCount(int LastIDOrder)
        {
            //Order - vestavenych, je LEGACY
            string strQuery = @"Select COUNT(*) from dbo.[Order] as O INNER JOIN ISObject ON ISObject.intIDISObject = O.intIDISObject and ISObject.bitIsDeleted=0  
   INNER JOIN GDPR_PersonalDataHolder as PersonalDataHolder ON PersonalDataHolder.intIDPersonalDataHolder = O.intIDPersonalDataHolder --uz ma prirazeneho PersonalDataHoldera
    WHERE  
   PersonalDataHolder.bitIsLegacy=1  --je oznaceny jako LEGACY  
      AND O.intIDOrder < @intLastIDOrder";

            int localLastIDOrder = LastIDOrder;
            if (localLastIDOrder <= 0) localLastIDOrder = Int32.MaxValue; //pri prvnim spusteni, projdu vsechno

            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text,
                strQuery, new SqlParameter[] { new SqlParameter("@intLastIDOrder", localLastIDOrder) }))
            {
                if (reader.Read())
                {
                    int value = readInt(reader, 0, -1);

                    return value;
                }
            }

            return -1;
        }

        private void RaiseOnCompleted()
        {
            if (OnCompleted != null)
                OnCompleted(this, EventArgs.Empty);
        }

        private void RaiseOnCancelled()
        {
            if (OnCancelled != null)
                OnCancelled(this, EventArgs.Empty);
        }

        /// <summary>
        /// The done icon and the done label follow Completed, and exactly one of OnCompleted or
        /// OnCancelled is raised. A completed status picks the ".Completed" title after a run and
        /// ".AlreadyCompleted" otherwise. The remaining-count line is always shown. When the label
        /// was already visible (the completed case) it starts with a newline; for example, a count
        /// of 0 gives "\n" followed by the formatted message.
        /// </summary>
        private void showStatus(bool afterRun)
        {
            pbCompleted.Visible = _Status.Completed;
            lblCompleted.Visible = _Status.Completed;

            if (_Status.Completed)
                RaiseOnCompleted();
            else
                RaiseOnCancelled();

            string key = _holderType.ToString();
            if (_Status.Completed)
            {
                if (afterRun)
                {
                    lblRunAssignmentTitle.Text = getText("lblRunAssignmentTitle." + key + ".Completed");
                }
                else
                    lblRunAssignmentTitle.Text = getText("lblRunAssignmentTitle." + key + ".AlreadyCompleted");
            }

            if (!_Status.Completed)
            {
                enableRunControls();
            }
            else
                disableRunControls();

            if (!lblCompleted.Visible) lblCompleted.Text = String.Empty;
            else lblCompleted.Text = "\n";

            lblCompleted.Text += String.Format(getText("msgRemainsToAssign."+ key), _Status.ItemsCountToAssign);
            lblCompleted.Visible = true;
        }


        private void enableRunControls()
        {
            lblRunAssignmentDescription.Visible = true;
            btnRunAssignment.Visible = true;
            btnRunAssignment.Enabled = true;
            lblRunAssignmentTitle.Visible = true;

            btnCancel.Visible = false;
            progressBar1.Visible = false;
        }

        /// <summary>
        /// The title stays visible so the completed text written by showStatus is shown.
        /// </summary>
        private void disableRunControls()
        {
            lblRunAssignmentDescription.Visible = false;
            btnRunAssignment.Visible = false;
            lblRunAssignmentTitle.Visible = true;

            progressBar1.Visible = false;
            btnCancel.Visible = false;
        }

        /// <summary>
        /// Read by the worker thread after each item; the lock pairs with setCancelRequest, which
        /// is called from the UI thread.
        /// </summary>
        private bool isCancelRequested()
        {
            lock (_cancelLocker)
            {
                return _cancelRequest;
            }
        }

        private void setCancelRequest()
        {
            lock (_cancelLocker)
            {
                _cancelRequest = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so UI work must go through ReportProgress. The returned
        /// MassAssignmentResult reaches RunWorkerCompleted as e.Result.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = doMassAssignment();
        }

        /// <summary>
        /// Builds one page of legacy, non-built-in customer accounts with an ID above LastID, in
        /// ascending ID order and capped at 1000 rows. The cache is off so each page is read fresh
        /// from the database. Ascending order makes the last item of a page the largest ID; for
        /// example, a page ending at 1873 makes the next query start with IDs &gt; 1873.
        /// </summary>
        private AccountCollection getLegacyAccounts(int LastID)
        {
            AccountCollection accounts = InstanceInfo.Infrastructure.BusinessCore.GetAccountCollection(EnumRole.Customer);
            accounts.CacheEnabled = false;

            Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue constraint =
                    accounts.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("PersonalDataHolderIsLegacy"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;
            constraint.Value = 1; //is_legacy=1

            constraint = accounts.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("AccountBuiltIn"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;
            constraint.Value = 0; //clenske ucty

            constraint = accounts.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("AccountID"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.MoreThan;
            constraint.Value = LastID;
            var ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("AccountID"));
            ordering.IsDesc = false; //vzestupne kvuli naslednemu dohledani
            accounts.DynamicSql.Ordering.Add(ordering);

            accounts.MaxCount = 1000;

            return accounts;
        }

        /// <summary>
        /// Mirror of getLegacyAccounts for orders, but it walks downward: the filter is ID &lt;
        /// cursor and the order is descending. The first run starts below Int32.MaxValue, and a
        /// page ending at order 42000 makes the next page fetch IDs &lt; 42000.
        /// </summary>
        private OrderCollection getLegacyOrders(int LastID)
        {
            OrderCollection orders = InstanceInfo.Infrastructure.BusinessCore.GetOrders();
            orders.CacheEnabled = false;

            Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue constraint =
                    orders.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("PersonalDataHolderIsLegacy"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;
            constraint.Value = 1; //is_legacy=1

            constraint = orders.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("BuiltIn"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;
            constraint.Value = 0; //vestavene ucty
        
            int localLastIDOrder = LastID;
            if (localLastIDOrder <= 0) localLastIDOrder = Int32.MaxValue; //pri prvnim spusteni, projdu vsechno

            constraint = orders.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDOrder"));
            constraint.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.LessThan;
            constraint.Value = localLastIDOrder;
            var ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDOrder"));
            ordering.IsDesc = true; //sestupne 
            orders.DynamicSql.Ordering.Add(ordering);

            orders.MaxCount = 1000;

            return orders;
        }

        /// <summary>
        /// Runs on the worker thread. Progress is processed items divided by the initial count, as
        /// a rounded percent that is reported only when it rises and is capped at 100. For example,
        /// with 2500 items, 25 processed gives round(1.0) = 1 and 1250 processed gives 50. An item
        /// that fails the legacy checks is still counted and still advances LastID.
        /// </summary>
        private MassAssignmentResult doMassAssignment()
        {
            MassAssignmentResult result = new MassAssignmentResult();

            // A negative count means the earlier query failed or read no row, so it is retried
            // here before the loop divides by it.
            int ItemsCount = _Status.ItemsCountToAssign;
            if (ItemsCount < 0) ItemsCount = getItemsCountToAssign(this.LastID);

            if (ItemsCount == 0)
            {
                backgroundWorker1.ReportProgress(100);
                result.Result = true;
                return result;
            }

            try
            {
                int lastProgress = 0;
                int assignCount = 0;
                int processedCount = 0;
                var core = InstanceInfo.Infrastructure.BusinessCore;

                if (_holderType == EnumPersonalDataHolderType.Account)
                {
                    var tmplGeneralProcessingReasons = GDPRHelper.GetAccountProcessingReasonKinds(core);

                    // Each pass fetches a page and opens the key before any save. The finally
                    // block closes the key on a break, on a cancel return or on an exception. The
                    // loop ends on an empty page, or on a page shorter than MaxCount, since that
                    // shows no further rows matched.
                    while (true)
                    {
                        AccountCollection accounts = getLegacyAccounts(this.LastID);
                        InstanceInfo.Infrastructure.BusinessCore.OpenKey("PersonalDataKey", "PersonalDataCert", InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword); //aby sel ulozit Account

                        try
                        {
                            if (accounts.Count == 0)
                            {
                                break;
                            }

                            for (int i = 0; i < accounts.Count; i++)
                            {
                                processedCount++;
                                Account account = accounts[i];
                                account.DisableChangeMark();

                                if (account.PersonalDataHolder != null
                                    && account.PersonalDataHolder.IsLegacy //je LEGACY
                                    && !account.IsAnonymous        //neni built-in ucet anonymni
                                    && !account.IsMerchant)        //neni built-in ucet obsluha)     
                                {
                                    //ukonceni duvodu, ktere jsou prirazeny z obchodu
                                    account.PersonalDataHolder.ProcessingReasons = accounts.GetAssignedProcessingReasons(account.CollectionIndex, account.PersonalDataHolder, false);

                                    bool res = GDPRHelper.AutoAssignProcessingReasons(core, tmplGeneralProcessingReasons, EnumMainAuxData.Main,
                                        account, account.PersonalDataHolder, EnumAutoAssignment.ToObjectsWithoutAssignReasons);
                                    // Only true results are counted; the count feeds
                                    // AssignedItemsCount, which is used only for the
                                    // remaining-count label.
                                    if (res) assignCount++; //pocitam vsechny, ktere by ulozil (i NEKONCENE)

                                    if (i != (accounts.Count - 1)) account.DisableRemovingFromCache(false);
                                    account.Save();
                                }

                                LastID = account.IDAccount; //LastID prirazuji vzdy na aktualni item, protoze az pri nalezeni dalsiho se zacne hledat s > LastIDAccount

                                // Uses processedCount and not assignCount, so skipped items still
                                // move the bar.
                                int progress = (int)Math.Round((processedCount * 100.0) / ((double)ItemsCount));
                                if (progress > lastProgress)
                                {
                                    _Status.AssignedItemsCount = assignCount;

                                    if (progress > 100) progress = 100;
                                    backgroundWorker1.ReportProgress(progress);
                                }
                                lastProgress = progress;


                                // Checked after the item is saved and LastID has moved past it, so
                                // a later Start resumes right after the last handled item.
                                if (isCancelRequested())
                                {
                                    result.Result = false;
                                    result.Cancelled = true;
                                    return result;
                                }
                            }

                            if (accounts.Count < accounts.MaxCount)
                            {
                                break;
                            }
                        }
                        finally
                        {
                            InstanceInfo.Infrastructure.BusinessCore.CloseKey("PersonalDataKey");
                        }
                    }

                }

                // Counts orders whose auto-assignment returned true; the order branch uses it in
                // place of assignCount.
                int processedOrders = 0;
                if (_holderType == EnumPersonalDataHolderType.Order)
                {
                    var tmplGeneralProcessingReasons = GDPRHelper.GetOrderProcessingReasonKinds(core);

                    // The order branch counts its own processed items from zero for its progress
                    // percentage.
                    processedCount = 0;

                    while (true)
                    {
                        OrderCollection orders = getLegacyOrders(this.LastID);
                        InstanceInfo.Infrastructure.BusinessCore.OpenKey("PersonalDataKey", "PersonalDataCert", InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword); //aby sel ulozit Order

                        try
                        {
                            if (orders.Count == 0)
                            {
                                break;
                            }

                            for (int i = 0; i < orders.Count; i++)
                            {
                                processedCount++;
                                Order order = orders[i];
                                order.DisableChangeMark();

                                if (order.PersonalDataHolder != null
                                    && order.PersonalDataHolder.IsLegacy) //je LEGACY)     
                                {
                                    //ukonceni duvodu, ktere jsou prirazeny z obchodu
                                    order.PersonalDataHolder.ProcessingReasons = orders.GetAssignedProcessingReasons(order.CollectionIndex, order.PersonalDataHolder, false);

                                    // Unlike the account branch, no template reason list is passed
                                    // here.
                                    bool res = GDPRHelper.AutoAssignProcessingReasons(core, EnumMainAuxData.Main,
                                         order, order.PersonalDataHolder, EnumAutoAssignment.ToObjectsWithoutAssignReasons);
                                    if (res)
                                    {
                                        processedOrders++; //pocitam vsechny, ktere by ulozil (i NEKONCENE)
                                    }

                                    if (i != (orders.Count - 1)) order.PersonalDataHolder.DisableRemovingFromCache(false);
                                    // Only the holder is saved here, whereas the account branch
                                    // saves the whole account.
                                    order.PersonalDataHolder.Save();
                                }

                                LastID = order.IDOrder; //LastID prirazuji vzdy na aktualni item, protoze az pri nalezeni dalsiho se zacne hledat s < LastIDOrder

                                int progress = (int)Math.Round((processedCount * 100.0) / ((double)ItemsCount));
                                if (progress > lastProgress)
                                {
                                    _Status.AssignedItemsCount = processedOrders;

                                    if (progress > 100) progress = 100;
                                    backgroundWorker1.ReportProgress(progress);
                                }
                                lastProgress = progress;

                                if (isCancelRequested())
                                {
                                    result.Result = false;
                                    result.Cancelled = true;
                                    return result;
                                }
                            }

                            // Same short-page rule as the account loop: fewer than 1000 rows means
                            // the last page was reached.
                            if (orders.Count < orders.MaxCount)
                            {
                                break;
                            }
                        }
                        finally
                        {
                            core.CloseKey("PersonalDataKey");
                        }

                    }



                }

                // A normal finish always reports 100, even when rounding had stopped short of it.
                backgroundWorker1.ReportProgress(100);
                result.Result = true;
                return result;


            }
            catch (Exception e)
            {
                // Any exception thrown inside the loops is returned here as the result instead of
                // failing the worker, so RunWorkerCompleted can show its message. LastID still
                // points at the last item handled before the failure.
                result.Error = e;
                result.Result = false;
                return result;
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The remaining value is the starting count minus items
            // assigned so far; for example, 2500 - 300 shows 2200.
            progressBar1.Value = e.ProgressPercentage;
            lblCompleted.Text = String.Format(getText("msgRemainsToAssign"), _Status.ItemsCountToAssign - _Status.AssignedItemsCount);
        }


        private void btnRunAssignment_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// The IsBusy guard keeps a click and Shown from starting a second run. The cancel flag is
        /// cleared before the worker starts, so a cancel left over from an earlier run does not
        /// stop this one at once.
        /// </summary>
        private void Start()
        {
            if (!backgroundWorker1.IsBusy)
            {
                this.Cursor = Cursors.AppStarting;

                lblRunAssignmentDescription.Visible = false;

                _cancelRequest = false;
                progressBar1.Visible = true;
                progressBar1.Maximum = 100;
                progressBar1.Value = 0;

                btnCancel.Visible = true;
                btnRunAssignment.Enabled = false;
                lblMassStatus.Visible = false;

                // Cancellation goes through _cancelRequest rather than the worker's own cancel
                // support, which is never enabled here.
                backgroundWorker1.WorkerReportsProgress = true;
                btnErrorDetail.Visible = false;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            setCancelRequest();
        }

        /// <summary>
        /// Runs on the UI thread after every run, whether it finished, was cancelled or failed. The
        /// count is re-queried from the current LastID, so a stopped run shows only what lies past
        /// the cursor. Run is enabled only for a positive count, so -1 leaves it disabled. An error
        /// is kept in _Status.Error for the detail button.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Any holder type other than Account is recounted as orders here.
            if (HolderType == EnumPersonalDataHolderType.Account)
                _Status.ItemsCountToAssign = getLegacyAccountsCount(LastID);
            else
                _Status.ItemsCountToAssign = getLegacyOrdersCount(LastID);

            lblCompleted.Text = String.Format(getText("msgRemainsToAssign"), _Status.ItemsCountToAssign);

            btnCancel.Visible = false;
            btnRunAssignment.Enabled = _Status.ItemsCountToAssign > 0;

            if (e.Result is MassAssignmentResult)
            {
                MassAssignmentResult massResult = e.Result as MassAssignmentResult;

                lblMassStatus.Visible = true;

                if (!massResult.Result)
                {
                    if (massResult.Error != null)
                    {
                        _Status.Error = massResult.Error;
                        btnErrorDetail.Visible = true;
                        lblMassStatus.Text = getText("massAssignmentError") + "\n" + massResult.Error.Message;
                    }
                    else if (massResult.Cancelled)
                        lblMassStatus.Text = getText("massAssignmentCancelled");
                }
                else
                    lblMassStatus.Text = getText("massAssignmentFinished");
            }

            // Decided from the fresh count, so a cancelled run that happened to reach the end
            // still raises OnCompleted.
            if (_Status.Completed)
                RaiseOnCompleted();
            else
                RaiseOnCancelled();

            this.Cursor = Cursors.Default;
        }




        /// <summary>
        /// Shows the exception kept from the last failed run, if any; it stays stored until _Status
        /// is replaced by a new getStatus call.
        /// </summary>
        private void btnErrorDetail_Click(object sender, EventArgs e)
        {
            if (_Status.Error != null)
                FormException.ShowError(_Status.Error, InstanceInfo.Infrastructure.LanguageManager);
        }

        #endregion

        #region Designer

        private Label lblMainDescription;
        private AVGradientPanel avGradientPanel3;
        private PictureBox pictureBox1;
        private AVGradientPanel avGradientPanel1;
        /// <summary>
        /// A gradient panel used as a heading, not a Label; setHolderType overwrites its Text.
        /// </summary>
        private AVGradientPanel lblTitle;
        private Label lblCompleted;
        private PictureBox pbCompleted;
        private Button btnCancel;
        private ProgressBar progressBar1;
        private Label lblRunAssignmentTitle;
        private Button btnRunAssignment;
        /// <summary>
        /// Its DoWork, ProgressChanged and RunWorkerCompleted handlers are wired in
        /// InitializeComponent, while WorkerReportsProgress is set in Start.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private Label lblMassStatus;
        private Label lblRunAssignmentDescription;
        private Button btnErrorDetail;

        /// <summary>
        /// Designer layout for the control. Besides placing the controls, it wires the button
        /// clicks and the three worker handlers. The Czech texts here are defaults; setHolderType,
        /// showStatus and RunWorkerCompleted replace the title, run-title, completed and status
        /// texts at runtime, while the run description keeps its designer text.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LegacyReasonAssignmentControl));
            this.lblMainDescription = new Label();
            this.lblCompleted = new Label();
            this.btnCancel = new Button();
            this.progressBar1 = new ProgressBar();
            this.lblRunAssignmentTitle = new Label();
            this.btnRunAssignment = new Button();
            this.backgroundWorker1 = new BackgroundWorker();
            this.lblTitle = new AVGradientPanel();
            this.lblMassStatus = new Label();
            this.lblRunAssignmentDescription = new Label();
            this.pbCompleted = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.btnErrorDetail = new Button();
            ((ISupportInitialize)(this.pbCompleted)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMainDescription
            // 
            this.lblMainDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMainDescription.BackColor = Color.Transparent;
            this.lblMainDescription.Location = new Point(31, 49);
            this.lblMainDescription.Name = "lblMainDescription";
            this.lblMainDescription.Size = new Size(492, 121);
            this.lblMainDescription.TabIndex = 59;
            this.lblMainDescription.Text = resources.GetString("lblMainDescription.Text");
            // 
            // lblCompleted
            // 
            this.lblCompleted.AutoSize = true;
            this.lblCompleted.Location = new Point(31, 263);
            this.lblCompleted.Name = "lblCompleted";
            this.lblCompleted.Size = new Size(172, 13);
            this.lblCompleted.TabIndex = 72;
            this.lblCompleted.Text = "Důvody zpracování byly přiřazeny.";
            this.lblCompleted.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.ButtonFace;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.btnCancel.ForeColor = Color.Black;
            this.btnCancel.Location = new Point(453, 213);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(114, 29);
            this.btnCancel.TabIndex = 78;
            this.btnCancel.Text = "Přerušit";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(34, 213);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(411, 29);
            this.progressBar1.TabIndex = 79;
            this.progressBar1.Visible = false;
            // 
            // lblRunAssignmentTitle
            // 
            this.lblRunAssignmentTitle.AutoSize = true;
            this.lblRunAssignmentTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblRunAssignmentTitle.Location = new Point(33, 195);
            this.lblRunAssignmentTitle.Name = "lblRunAssignmentTitle";
            this.lblRunAssignmentTitle.Size = new Size(352, 13);
            this.lblRunAssignmentTitle.TabIndex = 72;
            this.lblRunAssignmentTitle.Text = "Probíhá přiřazení důvodů zpracování dřívějším zákazníkům";
            // 
            // btnRunAssignment
            // 
            this.btnRunAssignment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRunAssignment.BackColor = SystemColors.ButtonFace;
            this.btnRunAssignment.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.btnRunAssignment.ForeColor = Color.Black;
            this.btnRunAssignment.Location = new Point(453, 184);
            this.btnRunAssignment.Name = "btnRunAssignment";
            this.btnRunAssignment.Size = new Size(114, 29);
            this.btnRunAssignment.TabIndex = 71;
            this.btnRunAssignment.Text = "Spustit...";
            this.btnRunAssignment.UseVisualStyleBackColor = false;
            this.btnRunAssignment.Visible = false;
            this.btnRunAssignment.Click += new EventHandler(this.btnRunAssignment_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // lblTitle
            // 
            this.lblTitle.BackgroundImageAlign = ImageAlign.TopLeft;
            this.lblTitle.BackgroundImageEnabled = false;
            this.lblTitle.ColorGradientEnd = Color.Transparent;
            this.lblTitle.ColorGradientStart = SystemColors.ControlLight;
            this.lblTitle.DoubleBufferedEnabled = true;
            this.lblTitle.DrawBottomLine = false;
            this.lblTitle.DrawGradient = true;
            this.lblTitle.DrawLeftLine = false;
            this.lblTitle.DrawRightLine = false;
            this.lblTitle.DrawTopLine = false;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.FrameBottomColor = Color.Gray;
            this.lblTitle.FrameLeftColor = Color.Gray;
            this.lblTitle.FrameRightColor = Color.Gray;
            this.lblTitle.FrameTopColor = Color.Gray;
            this.lblTitle.GradientAngle = 90F;
            this.lblTitle.HorizontalStringAlignment = StringAlignment.Near;
            this.lblTitle.Image = null;
            this.lblTitle.ImageXPos = 4;
            this.lblTitle.ImageYPos = 3;
            this.lblTitle.InnerMargin = new Padding(0);
            this.lblTitle.Location = new Point(14, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Resizable = false;
            this.lblTitle.Size = new Size(553, 21);
            this.lblTitle.TabIndex = 70;
            this.lblTitle.Text = "Přiřazení důvodů zpracování dřívějším zákaznickým účtům";
            this.lblTitle.TextMargin = new Padding(0);
            this.lblTitle.ThemesEnabled = true;
            this.lblTitle.VerticalStringAlignment = StringAlignment.Center;
            // 
            // lblMassStatus
            // 
            this.lblMassStatus.Location = new Point(33, 282);
            this.lblMassStatus.Name = "lblMassStatus";
            this.lblMassStatus.Size = new Size(412, 44);
            this.lblMassStatus.TabIndex = 80;
            this.lblMassStatus.Text = ".";
            this.lblMassStatus.Visible = false;
            // 
            // lblRunAssignmentDescription
            // 
            this.lblRunAssignmentDescription.AutoSize = true;
            this.lblRunAssignmentDescription.Location = new Point(31, 245);
            this.lblRunAssignmentDescription.Name = "lblRunAssignmentDescription";
            this.lblRunAssignmentDescription.Size = new Size(153, 13);
            this.lblRunAssignmentDescription.TabIndex = 80;
            this.lblRunAssignmentDescription.Text = "Akce může trvat desítky minut.";
            // 
            // pbCompleted
            // 
            this.pbCompleted.BackgroundImage = Properties.Resources.ok;
            this.pbCompleted.BackgroundImageLayout = ImageLayout.None;
            this.pbCompleted.Location = new Point(9, 193);
            this.pbCompleted.Name = "pbCompleted";
            this.pbCompleted.Size = new Size(19, 29);
            this.pbCompleted.TabIndex = 76;
            this.pbCompleted.TabStop = false;
            this.pbCompleted.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Properties.Resources.ManagerIconBackground;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox1.Location = new Point(456, 174);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(136, 146);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            // 
            // btnErrorDetail
            // 
            this.btnErrorDetail.Location = new Point(453, 277);
            this.btnErrorDetail.Name = "btnErrorDetail";
            this.btnErrorDetail.Size = new Size(108, 23);
            this.btnErrorDetail.TabIndex = 82;
            this.btnErrorDetail.Text = "Více...";
            this.btnErrorDetail.UseVisualStyleBackColor = true;
            this.btnErrorDetail.Visible = false;
            this.btnErrorDetail.Click += new EventHandler(this.btnErrorDetail_Click);
            // 
            // LegacyReasonAssignmentControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnErrorDetail);
            this.Controls.Add(this.lblRunAssignmentDescription);
            this.Controls.Add(this.lblMassStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pbCompleted);
            this.Controls.Add(this.lblRunAssignmentTitle);
            this.Controls.Add(this.lblCompleted);
            this.Controls.Add(this.btnRunAssignment);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMainDescription);
            this.Name = "LegacyReasonAssignmentControl";
            this.Size = new Size(592, 320);
            ((ISupportInitialize)(this.pbCompleted)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
