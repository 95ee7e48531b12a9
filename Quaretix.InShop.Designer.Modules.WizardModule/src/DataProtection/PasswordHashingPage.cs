/*
 * Wizard page that checks whether customer password hashes have been downloaded from the server,
 * counts the accounts whose stored password is still short, and rehashes those accounts on a
 * background worker. Shown reads the flag and the count from the database into _Status, and
 * showStatus turns that state into visible controls and the wizard's next-step button. The
 * download runs through another module and reports back to passwordHashesDownload_Completed, which
 * records the flag, count and log entries. The rehash runs in doMassRehash on a worker thread,
 * shares _Status and the cancel flag with the UI thread, and its completion handler recounts from
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.LayoutModule.DesignObjects;
using Quaretix.InShop.Designer.DBEngine;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Codebooks;
using Quaretix.InShop.Designer.Dialogs;
using GDPR = Quaretix.InShop.BusinessLayer.GDPR;


namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
    /// <summary>
    /// The page keeps a single DownloadStatus in _Status. Shown replaces it with a fresh read,
    /// while the download completion, the worker and the rehash completion update its fields in
    /// place.
    /// </summary>
    [Localisation(ControlName = "DataProtectionWizard.PasswordHashingPage",
                          TableName = "Wizards")]
    public class PasswordHashingPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Page state shared by the UI thread and the rehash worker. Only RehashedCount is written
        /// from the worker, so only it is guarded by a lock.
        /// </summary>
        private class DownloadStatus
        {
            /// <summary>
            /// Set from the stored flag in getStatus or by setDownloadFinished after a completed
            /// download. No code here sets it back to false on an existing status object.
            /// </summary>
            public bool IsDownloaded = false;
            /// <summary>
            /// Number of accounts matched by getOldHashesCount. Together with IsDownloaded being
            /// true, a value of zero is what lets the wizard move on.
            /// </summary>
            public int OldHashesCount = 0;
            /// <summary>
            /// Null until a download ends without completing. Because Shown replaces the whole
            /// status object, it is cleared whenever the page is shown again.
            /// </summary>
            public TransferStatus? ExchangeStatus;
            public Exception Error;
            /// <summary>
            /// Count of accounts whose hash was written in the current run. The worker sets it to
            /// its own written count before each progress report.
            /// </summary>
            private int _RehashedCount = 0;
            private object _locker = new object();
            public int RehashedCount
            {
                get
                {
                    lock (_locker)
                    {
                        return _RehashedCount;
                    }
                }

                set
                {
                    lock (_locker)
                    {
                        _RehashedCount = value;
                    }
                }
            }
        }

        /// <summary>
        /// Outcome passed from DoWork to RunWorkerCompleted through e.Result. Error is set on
        /// failure, Cancelled on user cancel, and Result is true only on full completion.
        /// </summary>
        private class MassRehashResult
        {
            /// <summary>
            /// Defaults give Error null, Result false and Cancelled false. doMassRehash sets only
            /// the fields that differ from these.
            /// </summary>
            public MassRehashResult()
            {
            }

            public Exception Error;
            public bool Result = false;
            public bool Cancelled = false;
        }


        private class ECancelRequested : System.Exception
        {
            public ECancelRequested()
            {
            }
        }

        private const string CONFIG_SECTION_NAME = "Modules.WizardModule.DataProtectionWizard";

        /// <summary>
        /// Set by the hosting wizard through the Wizard property. showStatus and the rehash
        /// handlers call into it, so it must be assigned before the page is shown or a run starts.
        /// </summary>
        private DefaultWizard _wizard;
        private System.Windows.Forms.Label lblMainDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private AVGradientPanel avGradientPanel1;
        private AVGradientPanel lblTitle;
        private bool enableEvents = true;
        private Button btnDownloadHashes;
        private Label lblCompleted;
        private DownloadStatus _Status = new DownloadStatus();
        /// <summary>
        /// True from the download click until the completion callback. Together with the worker's
        /// IsBusy it gates CanClose and the connection-driven refresh.
        /// </summary>
        private bool _downloadInProgress = false;
        private PictureBox pbCompleted;
        private Label lblStatus;
        private Label lblDownloadHashesTitle;
        private Button btnCancel;
        private ProgressBar progressBar1;
        private Label lblRunRehash;
        private Button btnRunRehash;
        /// <summary>
        /// Guards _cancelRequest, which is set on the UI thread by the cancel button or
        /// WizardClosing and read on the worker thread after each account.
        /// </summary>
        private object _cancelLocker = new object();
        private bool _cancelRequest = false;
        private BackgroundWorker backgroundWorker1;
        private Label lblMassStatus;
        private Label lblRunRehashDescription;

        /// <summary>
        /// The null checks let the control be constructed without the infrastructure or its
        /// language manager. In that case the texts set in InitializeComponent remain.
        /// </summary>
        public PasswordHashingPage()
        {
            InitializeComponent();
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null) InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Static, so the key can be used without an instance, in the same way this page uses
        /// InitLegacyReasonAssignmentPage.Key as its next page.
        /// </summary>
        public static string Key
        {
            get { return "PasswordHashingPage"; }
        }

        #region IWizardPage Members
        public string PageKey
        {
            get { return Key; }
        }

        public string PageCaption
        {
            get { return this.getText("PageCaption"); }
        }

        public string NavigatorCaption
        {
            get { return this.getText("NavigatorCaption"); }
        }

        /// <summary>
        /// The next page is fixed, so NextPageKey never branches.
        /// </summary>
        public string MainNextPageKey
        {
            get { return InitLegacyReasonAssignmentPage.Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return this._wizard; }
            set { this._wizard = value; }
        }

        /// <summary>
        /// Nothing is saved here. The download flag and the remaining count are already written to
        /// the database as each step finishes.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {          
            ValidationResult result = new ValidationResult();

            // The page is valid only after the download is recorded and the count of old hashes is
            // exactly zero.
            if (_Status.IsDownloaded && (_Status.OldHashesCount == 0)) result.Result = true;
            else result.Result = false;

            return result;
        }

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The fresh read drops any ExchangeStatus or Error kept from an earlier failed download.
        /// Passing false selects the already-completed title instead of the success texts.
        /// </summary>
        public void Shown()
        {
            _Status = getStatus();
            lblMassStatus.Visible = false;
            this.showStatus(false);
        }

        public bool CanClose
        {
            // The wizard may close only when neither the download nor the background rehash is
            // running.
            get { return !_downloadInProgress && !backgroundWorker1.IsBusy; }
        }

        /// <summary>
        /// Only requests a cancel and waits. The closing event is never cancelled, so the form
        /// closes even when the worker is still busy after the wait.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {            
            if (backgroundWorker1.IsBusy)
            {
                Cursor = Cursors.WaitCursor;

                try
                {
                    setCancelRequest();

                    // Pumps messages while waiting so the worker's completion and progress events
                    // can still run on the UI thread. Waiting is capped at about 5 seconds.
                    var start = DateTime.Now;
                    // The first DoEvents runs before any sleep, so a worker that has already
                    // finished can raise its completion at once.
                    Application.DoEvents();
                    while (backgroundWorker1.IsBusy)
                    {                                                
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();

                        // Measured from start, so the limit covers the whole wait. For example, at
                        // 100 ms per sleep the loop gives up after roughly 50 passes.
                        if ((DateTime.Now - start).TotalSeconds > 5)
                        {
                            //ok, forced cleanup for something unexpected                            
                            break;
                        }
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }            
        }
        #endregion
        //-------------------------------------------------------------------------------------------------
        private void WizardPageStart_Load(object sender, EventArgs e)
        {
            // Events are suppressed while the connection handler is attached. The handler
            // refreshes the status only when no download or rehash is running.
            this.enableEvents = false;
            InstanceInfo.Infrastructure.OnShopConnectionStateChanged += this.Infrastructure_OnShopConnectionStateChanged;
            this.enableEvents = true;
        }
        //-------------------------------------------------------------------------------------------------
        private string getText(string key)
        {
            // For example, key "PageCaption" is looked up as
            // "DataProtectionWizard.PasswordHashingPage.PageCaption".
            return InstanceInfo.Infrastructure.LanguageManager.GetString("DataProtectionWizard." + this.PageKey + "." + key);
        }
        //-------------------------------------------------------------------------------------------------
        private void Infrastructure_OnShopConnectionStateChanged(object sender, ShopConnectionStateEventArgs args)
        {
            this.doConnectionStateChanged();
        }
        //-------------------------------------------------------------------------------------------------
        private void doConnectionStateChanged()
        {
            // Refreshing during work would reset buttons and labels that the running task owns.
            if (!_downloadInProgress && !backgroundWorker1.IsBusy) this.showStatus(false);
        }
        //-------------------------------------------------------------------------------------

        private void btnDownloadHashes_Click(object sender, EventArgs e)
        {
            // Re-enabled by the completion callback, and again by showStatus unless the shop is
            // known to be disconnected.
            btnDownloadHashes.Enabled = false;
            Cursor = Cursors.AppStarting;
            lblStatus.Visible = true;
            // The start entry is logged before the exchange is invoked, so the log shows the
            // attempt even if the invocation throws.
            writeDownloadStarted();        
            this._downloadInProgress = true;    

            // The exchange module is addressed by name strings. The handler passed here is how the
            // page learns the outcome.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "DownloadPasswordHashes",
                new EventHandler<TransferEventArgs>(passwordHashesDownload_Completed));
        }
        //-------------------------------------------------------------------------------------------------
        private void passwordHashesDownload_Completed(object sender, TransferEventArgs args)
        {            
            // Reset before the try so the button and flag recover even if logging or counting
            // below throws.
            this.btnDownloadHashes.Enabled = true;
            this._downloadInProgress = false;

            try
            {                
                // Only Completed counts as success. CompletedWithWarnings takes the else branch,
                // and showStatus reports it as an error.
                if (args.Status == TransferStatus.Completed)
                {
                    this.setDownloadFinished();
                    Cursor = Cursors.WaitCursor;
                    
                    // Count and log remaining old hashes right after a successful download.
                    // showStatus in finally uses this to decide whether the rehash controls
                    // appear.
                    _Status.OldHashesCount = getOldHashesCount();
                    writeRemainingOldHashes();
                }
                else
                {                                        
                    // Kept so showStatus can show a cancelled or error message. This happens only
                    // while IsDownloaded is still false.
                    _Status.ExchangeStatus = args.Status;
                    _Status.Error = args.Error;

                    // The exception message takes precedence. Without one, only Failed and
                    // Interrupted get a fixed log text, so Cancelled or CompletedWithWarnings
                    // without an error are not logged. Interrupted also falls to the default case
                    // in showStatus, so it shows no status text.
                    if (args.Error != null) writeDownloadError(args.Error.Message);
                    else if (args.Status == TransferStatus.Failed) writeDownloadError("Dokončeno s chybami");
                    else if (args.Status == TransferStatus.Interrupted) writeDownloadError("Přeruseno uživatelem");
                }
            }
            finally
            {
                // true selects the download-succeeded texts when IsDownloaded is now set. After a
                // failure, the ExchangeStatus branch decides what is shown.
                this.showStatus(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only negative indexes are rejected here. An index past the last column is left to the
        /// reader to report.
        /// </summary>
        private bool readBool(SqlDataReader reader, Int32 field, bool defValue)
        {
            if (reader == null) throw new ArgumentNullException("Reader must be valid");
            if (field < 0) throw new ArgumentException("Field index is out of bounds.");

            // A NULL column returns the given default instead of throwing.
            if (reader.IsDBNull(field)) return defValue;
            else
            {
                var res = reader.GetBoolean(field);
                return res;
            }
        }

        /// <summary>
        /// Errors are swallowed, so a failed read yields a status with IsDownloaded false and zero
        /// old hashes. The page then offers the download again.
        /// </summary>
        private DownloadStatus getStatus()
        {
            // The outer finally restores the cursor. The inner catch means an error reaches the
            // caller only as a default status object.
            Cursor = Cursors.WaitCursor;

            try
            {
                DownloadStatus result = new DownloadStatus();

                try
                {
                    // Only row 1 is read. If that row is missing, IsDownloaded keeps its default
                    // of false.
                    string sql = "Select bitPasswordHashesDownloaded from dbo.EncryptionStatus where intID=1";

                    using (var reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text, sql))
                    {
                        if (reader.Read())
                        {
                            result.IsDownloaded = readBool(reader, 0, false);                           
                        }
                    }

                    // The count is taken whether or not the flag is set, so the page can show the
                    // remaining number before any download.
                    int oldHashesCount = getOldHashesCount();
                    result.OldHashesCount = oldHashesCount;
                }
                catch (Exception)
                {
                    //ignore                    
                }

                return result;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Counts active customer accounts (role 1, not deleted, not the guest account) whose
        /// stored password is no longer than 30 characters. These are treated as old hashes.
        /// </summary>
        private static int getOldHashesCount()
        {
            // Deleted objects are filtered in the join condition, not in WHERE. The same filters
            // are repeated in the fetch query of doMassRehash, so both queries must be changed
            // together to keep the progress percentage consistent.
            string sql = "Select count(*) from Account INNER JOIN ISObject ON Account.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 " + 
                "WHERE Account.intIDRole = 1 and strUsername != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST' and Len(strPassword) <= 30";

            // COUNT(*) returns a single integer row, which Convert.ToInt32 turns into the result.
            // Any database error propagates to the caller.
            int oldHashesCount = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, sql));
            return oldHashesCount;
        }

        /// <summary>
        /// Rebuilds every visible control from _Status alone, so it can be called again at any
        /// time. afterDownload chooses between the just-completed and the already-completed texts.
        /// </summary>
        private void showStatus(bool afterDownload)
        {
            // Enabled first. Only the known-disconnected branch below disables it again.
            this.btnDownloadHashes.Enabled = true;
            // The tick image is always hidden here. lblCompleted carries the completion message
            // instead.
            pbCompleted.Visible = false;
            lblCompleted.Visible = _Status.IsDownloaded;

            // Navigation buttons are shared by the wizard, so only the page currently shown may
            // enable or disable them.
            if (Wizard.CurrentPage.PageKey == this.PageKey)
            {
                if (_Status.IsDownloaded && (_Status.OldHashesCount == 0)) Wizard.EnableMoveToNextStep();
                else Wizard.DisableMoveToNextStep();
            }

            if (_Status.IsDownloaded)
            {
                // When the page is only reopened, the old status line is hidden rather than
                // showing a stale message.
                lblStatus.Visible = afterDownload;

                if (afterDownload)
                {
                    lblDownloadHashesTitle.Text = getText("lblDownloadHashesTitle.Completed");
                    lblStatus.Text = getText("lblStatus.DownloadSucceeded");                    
                }
                else lblDownloadHashesTitle.Text = getText("lblDownloadHashesTitle.AlreadyCompleted");

                // The rehash controls appear only after a recorded download that still leaves old
                // hashes. In every other case they are hidden.
                if (_Status.OldHashesCount > 0)
                {
                    showRehashControls();
                }
                else hideRehashControls();
            }
            else
            {
                // Rehashing is not offered until the download has been recorded.
                hideRehashControls();

                lblDownloadHashesTitle.Text = getText("lblDownloadHashesTitle");
                lblStatus.Visible = false;
                
                // ExchangeStatus is set only by a failed download in this session. Without it, a
                // missing connection is reported unless its state is still Unknown.
                if (_Status.ExchangeStatus.HasValue)
                {
                    switch (_Status.ExchangeStatus.Value)
                    {
                        case TransferStatus.Cancelled:
                            lblStatus.Text = getText("lblStatus.Cancelled");
                            lblStatus.Visible = true;
                            break;

                        case TransferStatus.Failed:
                        case TransferStatus.CompletedWithWarnings:
                            lblStatus.Visible = true;
                            lblStatus.Text = getText("lblStatus.Error") + "\n";
                            if (_Status.Error != null) lblStatus.Text += _Status.Error.Message;
                            break;

                        default:
                            //ignore
                            break;
                    }
                }
                else
                {
                    // The connection is checked only when no failure status is stored, so a
                    // download error message takes priority over the connection message.
                    if (!InstanceInfo.Infrastructure.IsShopConnected)
                    {
                        if (InstanceInfo.Infrastructure.ShopConnectionState != ServiceConnectionStateEnum.Unknown)
                        {
                            lblStatus.Visible = true;
                            lblStatus.Text = getText("lblStatus.NoConnection");
                            // Download is blocked while the shop is known to be disconnected.
                            this.btnDownloadHashes.Enabled = false;
                        }
                        else
                        {
                            //ignore
                        }
                    }
                }
            }

            // A newline separates the remaining count from the completion text when that text is
            // visible. Otherwise the count starts the label. The label is shown in both cases.
            if (!lblCompleted.Visible) lblCompleted.Text = string.Empty;
            else lblCompleted.Text = "\n"; 

            lblCompleted.Text += string.Format(getText("msgRemainsOldPasswords"), _Status.OldHashesCount);
            lblCompleted.Visible = true;
        }

        private void setDownloadFinished()
        {
            // Sets the in-memory flag before the database write, so the following showStatus sees
            // the download as done.
            _Status.IsDownloaded = true;
            writeDownloadFinished();
        }
        
        private void writeDownloadFinished()
        {
            // The download flag and its log entry are written together so the next Shown reads the
            // page as already downloaded.
            var res1 = InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "Update dbo.EncryptionStatus Set bitPasswordHashesDownloaded=1");
            // Every log entry written by this page uses type 2 and a parameterised message.
            string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)"; 

            var res2 = InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, sql, new SqlParameter("@msg", "Download hashu ze serveru dokonceno"));            
        }

        private void writeDownloadError(string msg)
        {
            // The given message is appended to a fixed prefix before it is logged.
            string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";            
            InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, sql, new SqlParameter("@msg", "Download hashu ze serveru skoncil chybou: " + msg));            
        }

        private void writeRemainingOldHashes()
        {
            // Stores the same count that is shown, and logs it with the number in the message.
            var res1 = InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "Update dbo.EncryptionStatus Set intRemainingOldHashes=@intOldHashesCount", new SqlParameter("@intOldHashesCount", _Status.OldHashesCount));
            string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";            
            var res2 = InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, sql, new SqlParameter("@msg", "Aktualizovan pocet zbyvajicich starych hashu: " + _Status.OldHashesCount.ToString()));
        }

        private void writeDownloadStarted()
        {            
            string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";            
            var res = InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, sql, new SqlParameter("@msg", "Download hashu ze serveru zahajen"));            
        }

        private void showRehashControls()
        {            
            // Only the start controls are shown. The progress bar and the cancel button stay
            // hidden until btnRunRehash_Click starts a run.
            lblRunRehashDescription.Visible = true;
            btnRunRehash.Visible = true;
            lblRunRehash.Visible = true;

            btnCancel.Visible = false;
            progressBar1.Visible = false;
        }

        /// <summary>
        /// The progress bar and the cancel button are hidden as well, so no leftover run controls
        /// remain.
        /// </summary>
        private void hideRehashControls()
        {
            lblRunRehashDescription.Visible = false;
            btnRunRehash.Visible = false;
            lblRunRehash.Visible = false;
            progressBar1.Visible = false;
            btnCancel.Visible = false;
        }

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

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs off the UI thread. doMassRehash catches its own exceptions and always
            // returns a result object, so the outcome is read from e.Result and not from e.Error.
            e.Result = doMassRehash();
        }

        private MassRehashResult doMassRehash()
        {
            MassRehashResult result = new MassRehashResult();

            try
            {
                // Starts from the count already held in _Status. A negative value forces a fresh
                // database count, and zero reports 100% and succeeds without opening the key.
                int rehashedCount = _Status.OldHashesCount; 
                if (rehashedCount < 0) rehashedCount = getOldHashesCount();   
            
                if (rehashedCount == 0)
                {
                    this.backgroundWorker1.ReportProgress(100);
                    result.Result = true;
                    return result;
                }

                // The last percentage sent, starting at 0, so the first report happens at 1% or,
                // as in the zero case above, at 100.
                var reportProgressAt = 0;

                string fetchSql = "Select top 10000 Account.intIDAccount From dbo.Account INNER JOIN ISObject ON ISObject.intIDISObject = Account.intIDISObject and ISObject.bitIsDeleted= 0 " +
                    "WHERE Account.intIDRole=1 and Account.strUserName != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST' and Len(Account.strPassword) <= 30 order by Account.intIDAccount";

                // totalCount counts every account visited, including those whose hash did not
                // change. writtenCount counts only those written, and drives the remaining figure.
                int totalCount = 0;
                int writtenCount = 0;

                // The personal-data key must be open while RehashPasswordHash and the
                // personal-data holder are used. The inner finally closes it on normal end, on
                // cancel return and on exception alike.
                InstanceInfo.Infrastructure.BusinessCore.OpenKey("PersonalDataKey", "PersonalDataCert", InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword);

                try
                {
                    // Each pass re-runs the same top-10000 query rather than paging by ID. Rows
                    // drop out of its result once their stored password is rewritten longer than
                    // the length filter. The loop therefore ends only when the query returns no
                    // rows at all.
                    while (true)
                    {
                        // The ids are collected and the reader is disposed before the per-account
                        // work, which issues its own database commands.
                        List<Int32> ids = new List<int>();

                        using (var reader = (SqlDataReader)InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text, fetchSql))
                        {
                            // An empty batch is the only normal exit from the loop, and it leads
                            // to the success result below.
                            if (!reader.HasRows)
                            {
                                break;
                            }

                            while (reader.Read())
                            {
                                int idAccount = reader.GetInt32(0);
                                ids.Add(idAccount);
                            }
                        }

                        // Accounts are handled in ascending intIDAccount order, as the fetch query
                        // sorts them.
                        for (int i = 0; i < ids.Count; i++)
                        {
                            int idAccount = ids[i];

                            // Each account is loaded fresh by id.
                            Account account = InstanceInfo.Infrastructure.BusinessCore.GetAccount(idAccount);
                            // Change tracking is switched off before rehashing. The new hash is
                            // then written only through the stored procedure below, not by a
                            // general save of the account.
                            account.DisableChangeMark();

                            string oldHash = account.HashPassword;                            
                            // Needs the key opened above. If it throws, the outer catch ends the
                            // run, and accounts handled earlier keep their written hashes.
                            account.RehashPasswordHash();
                            string newHash = account.HashPassword;

                            // Only changed hashes are written. The procedure receives both the old
                            // and the new hash for the account.
                            if (oldHash != newHash)
                            {
                                //update criticals data only                                
                                InstanceInfo.Infrastructure.DbEngine.ExecuteProcedureNonQuery("sp_write_account_hashpassword", new SqlParameter("@intIDAccount", idAccount), new SqlParameter("@strOldHash", oldHash), new SqlParameter("@strNewHash", newHash));

                                //NOTE: also create the personal data holder
                                ++writtenCount;

                                // A holder is created only when the account has none. It is marked
                                // legacy and gets processing reasons auto-assigned for the
                                // password before the single Save. Accounts that already have a
                                // holder are not saved here.
                                if (account.PersonalDataHolder == null)
                                {
                                    // The new holder is created only when an account's hash was
                                    // written, not for accounts whose hash stayed the same.
                                    account.CreateMainPersonalDataHolder();
                                    account.PersonalDataHolder.IsLegacy = true;

                                    //automatically fetch all legacy assignments
                                    var assignmentPerformed = GDPR.GDPRHelper.AutoAssignProcessingReasons(InstanceInfo.Infrastructure.BusinessCore, GDPR.EnumMainAuxData.Account, account, account.PersonalDataHolder, GDPR.EnumAutoAssignment.Password);

                                    // Save runs after the hash procedure, so a failure here leaves
                                    // the new hash stored without the holder.
                                    account.Save();
                                }
                            }

                            ++totalCount;
                            // Percent of the count taken at start, rounded. For example, with 400
                            // old hashes, the 3rd account gives round(0.75) = 1 and the 200th
                            // gives 50. ReportProgress fires only when this value rises, so a
                            // large batch sends about 100 UI updates instead of one per account.
                            var newRepProgress = (int)Math.Round(totalCount * 100.0 / rehashedCount);
                            // Math.Round uses round-half-to-even by default. With 200 old hashes,
                            // the 1st account gives 0.5, which rounds to 0, so nothing is sent;
                            // the 2nd gives 1 and is reported.
                            if (newRepProgress > reportProgressAt)
                            {
                                // Set on the worker thread and read by ProgressChanged on the UI
                                // thread, which is why RehashedCount is locked. It counts only
                                // accounts whose hash actually changed, so the remaining figure
                                // shown is OldHashesCount minus written accounts, not minus
                                // visited ones.
                                _Status.RehashedCount = writtenCount;                                
                                this.backgroundWorker1.ReportProgress(newRepProgress);
                            }
                            // totalCount only grows, so this value never falls and each percentage
                            // is reported at most once.
                            reportProgressAt = newRepProgress;

                            // Cancel is polled after each account is fully written, so a request
                            // never leaves an account half-processed. At most one more account is
                            // handled after the click.
                            if (isCancelRequested())
                            {
                                // RehashedCount is not updated on cancel, so the label may lag.
                                // RunWorkerCompleted recounts from the database anyway.
                                result.Result = false;
                                result.Cancelled = true;
                                return result;
                            }
                        }
                    }

                    // Reached only after a fetch returns no rows, that is, when no matching short
                    // password remains.
                    result.Result = true;
                    return result;
                }
                finally
                {
                    // Runs before the catch below, so the key is closed before any error is
                    // recorded.
                    InstanceInfo.Infrastructure.BusinessCore.CloseKey("PersonalDataKey");
                }
            }
            catch (Exception ex)
            {
                // Cancelled stays false, so RunWorkerCompleted shows the error text for this
                // result.
                result.Error = ex;
                result.Result = false;
                return result;
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The percentage comes from doMassRehash, where the 1-to-100
            // step logic is.
            progressBar1.Value = e.ProgressPercentage;
            // For example, 400 old hashes with 150 written so far shows 250 remaining.
            lblCompleted.Text = string.Format(getText("msgRemainsOldPasswords"), _Status.OldHashesCount - _Status.RehashedCount);            
        }

        private void btnRunRehash_Click(object sender, EventArgs e)
        { 
            // Further clicks during a run are ignored.
            if (!backgroundWorker1.IsBusy)
            {
                Cursor = Cursors.AppStarting;
                lblRunRehashDescription.Visible = false;

                // Download is blocked during the run. RunWorkerCompleted re-enables it only if old
                // hashes remain.
                btnDownloadHashes.Enabled = false;
                // Going back is blocked for the whole run and re-enabled in RunWorkerCompleted.
                Wizard.DisableMoveToBackStep();

                // Cleared before each run so a cancel from an earlier run does not stop the new
                // one at once.
                _cancelRequest = false;

                progressBar1.Visible = true;
                progressBar1.Maximum = 100;
                // Reset, so a bar left at 100 from an earlier run starts empty.
                progressBar1.Value = 0;

                btnCancel.Visible = true;
                // Stays disabled when the run ends and no old hashes remain.
                btnRunRehash.Enabled = false;

                lblMassStatus.Visible = false;

                // Must be set before RunWorkerAsync, because ReportProgress is used from DoWork.
                this.backgroundWorker1.WorkerReportsProgress = true;
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The worker notices it after its current account, and
            // RunWorkerCompleted then restores the controls.
            setCancelRequest();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Re-enabled on every outcome, matching the disable in btnRunRehash_Click.
            Wizard.EnableMoveToBackStep();
            
            // Recounted from the database after every run, whether it finished, was cancelled or
            // failed. The label, stored remaining count and next-step state then reflect what was
            // really written, not the worker's counters.
            this._Status.OldHashesCount = getOldHashesCount();
            // Stores and logs the fresh count, so the next Shown and the log both see the number
            // left after this run.
            writeRemainingOldHashes();
            
            lblCompleted.Text = string.Format(getText("msgRemainsOldPasswords"), _Status.OldHashesCount);
            
            btnCancel.Visible = false;
            // Both buttons stay usable only while old hashes remain, so a finished run leaves
            // nothing to restart.
            btnRunRehash.Enabled = (_Status.OldHashesCount > 0);
            // The download button stays disabled once no old hashes remain, so the page cannot be
            // sent back to a download after a complete rehash.
            btnDownloadHashes.Enabled = (_Status.OldHashesCount > 0);

            // The type check guards the cast. doMassRehash returns a MassRehashResult on every
            // path.
            if (e.Result is MassRehashResult)
            {                
                MassRehashResult result = e.Result as MassRehashResult;
                lblMassStatus.Visible = true;

                // The error text takes precedence over the cancel text when both could apply.
                if (!result.Result)
                {
                    if (result.Error != null) lblMassStatus.Text = getText("massRehashError") + "\n" + result.Error.Message;
                    else if (result.Cancelled) lblMassStatus.Text = getText("massRehashCancelled");
                }
                else lblMassStatus.Text = getText("massRehashFinished");
            }

            // Same rule as Validate: next step only when the download is recorded and no old
            // hashes remain.
            if (_Status.IsDownloaded && (_Status.OldHashesCount == 0)) Wizard.EnableMoveToNextStep();
            else Wizard.DisableMoveToNextStep();

            // The cursor is reset only at the end. The recount above can take noticeable time on
            // large account tables.
            Cursor = Cursors.Default;
        }

        //-------------------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordHashingPage));
            this.lblMainDescription = new System.Windows.Forms.Label();
            this.btnDownloadHashes = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblCompleted = new System.Windows.Forms.Label();
            this.pbCompleted = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDownloadHashesTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblRunRehash = new System.Windows.Forms.Label();
            this.btnRunRehash = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.lblTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblMassStatus = new System.Windows.Forms.Label();
            this.lblRunRehashDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCompleted)).BeginInit();
            this.SuspendLayout();
                        lblMainDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblMainDescription.Location = new System.Drawing.Point(31, 49);
            this.lblMainDescription.Name = "lblMainDescription";
            this.lblMainDescription.Size = new System.Drawing.Size(492, 121);
            this.lblMainDescription.TabIndex = 59;
            lblMainDescription.Text = resources.GetString("lblMainDescription.Text");            this.btnDownloadHashes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownloadHashes.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnDownloadHashes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDownloadHashes.ForeColor = System.Drawing.Color.Black;
            this.btnDownloadHashes.Location = new System.Drawing.Point(405, 161);
            this.btnDownloadHashes.Name = "btnDownloadHashes";
            this.btnDownloadHashes.Size = new System.Drawing.Size(162, 29);
            this.btnDownloadHashes.TabIndex = 71;
            this.btnDownloadHashes.Text = "Spustit datovou výměnu...";
            this.btnDownloadHashes.UseVisualStyleBackColor = false;
            this.btnDownloadHashes.Click += new System.EventHandler(this.btnDownloadHashes_Click);
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
            this.pictureBox1.Location = new System.Drawing.Point(456, 174);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 146);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            this.lblCompleted.AutoSize = true;
            this.lblCompleted.Location = new System.Drawing.Point(31, 191);
            this.lblCompleted.Name = "lblCompleted";
            this.lblCompleted.Size = new System.Drawing.Size(127, 13);
            this.lblCompleted.TabIndex = 72;
            this.lblCompleted.Text = "Otisky hesel byly staženy.";
            this.lblCompleted.Visible = false;
            this.pbCompleted.Image = global::WizardModule.Properties.Resources.ok;
            this.pbCompleted.Location = new System.Drawing.Point(9, 170);
            this.pbCompleted.Name = "pbCompleted";
            this.pbCompleted.Size = new System.Drawing.Size(19, 29);
            this.pbCompleted.TabIndex = 76;
            this.pbCompleted.TabStop = false;
            this.pbCompleted.Visible = false;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(89, 222);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(228, 13);
            this.lblStatus.TabIndex = 72;
            this.lblStatus.Text = "Vyčkejte, prosím, dokončení datové výměny...";
            this.lblStatus.Visible = false;
            this.lblDownloadHashesTitle.AutoSize = true;
            this.lblDownloadHashesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDownloadHashesTitle.Location = new System.Drawing.Point(31, 170);
            this.lblDownloadHashesTitle.Name = "lblDownloadHashesTitle";
            this.lblDownloadHashesTitle.Size = new System.Drawing.Size(192, 13);
            this.lblDownloadHashesTitle.TabIndex = 77;
            this.lblDownloadHashesTitle.Text = "Stáhnout otisky hesel ze serveru";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(453, 274);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(114, 29);
            this.btnCancel.TabIndex = 78;
            this.btnCancel.Text = "Přerušit";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(34, 274);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(411, 29);
            this.progressBar1.TabIndex = 79;
            this.progressBar1.Visible = false;
            this.lblRunRehash.AutoSize = true;
            this.lblRunRehash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblRunRehash.Location = new System.Drawing.Point(33, 256);
            this.lblRunRehash.Name = "lblRunRehash";
            this.lblRunRehash.Size = new System.Drawing.Size(171, 13);
            this.lblRunRehash.TabIndex = 72;
            this.lblRunRehash.Text = "Zbývající otisky přetiskněte:";
            this.lblRunRehash.Visible = false;
            this.btnRunRehash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRunRehash.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnRunRehash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnRunRehash.ForeColor = System.Drawing.Color.Black;
            this.btnRunRehash.Location = new System.Drawing.Point(453, 245);
            this.btnRunRehash.Name = "btnRunRehash";
            this.btnRunRehash.Size = new System.Drawing.Size(114, 29);
            this.btnRunRehash.TabIndex = 71;
            this.btnRunRehash.Text = "Spustit...";
            this.btnRunRehash.UseVisualStyleBackColor = false;
            this.btnRunRehash.Visible = false;
            this.btnRunRehash.Click += new System.EventHandler(this.btnRunRehash_Click);
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.lblTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.None;
            this.lblTitle.BackgroundImageEnabled = false;
            this.lblTitle.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.DoubleBufferedEnabled = true;
            this.lblTitle.DrawBottomLine = false;
            this.lblTitle.DrawGradient = true;
            this.lblTitle.DrawLeftLine = false;
            this.lblTitle.DrawRightLine = false;
            this.lblTitle.DrawTopLine = false;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitle.GradientAngle = 90F;
            this.lblTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitle.Image = null;
            this.lblTitle.ImageXPos = 4;
            this.lblTitle.ImageYPos = 3;
            this.lblTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Location = new System.Drawing.Point(14, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Resizable = false;
            this.lblTitle.Size = new System.Drawing.Size(553, 21);
            this.lblTitle.TabIndex = 70;
            this.lblTitle.Text = "Zvýšení úrovně zabezpečení hesel zákazníků";
            this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.ThemesEnabled = true;
            this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.lblMassStatus.AutoSize = true;
            this.lblMassStatus.Location = new System.Drawing.Point(31, 306);
            this.lblMassStatus.Name = "lblMassStatus";
            this.lblMassStatus.Size = new System.Drawing.Size(139, 13);
            this.lblMassStatus.TabIndex = 80;
            this.lblMassStatus.Text = "Přerazítkování dokončeno.";
            this.lblMassStatus.Visible = false;
            this.lblRunRehashDescription.AutoSize = true;
            this.lblRunRehashDescription.Location = new System.Drawing.Point(33, 283);
            this.lblRunRehashDescription.Name = "lblRunRehashDescription";
            this.lblRunRehashDescription.Size = new System.Drawing.Size(153, 13);
            this.lblRunRehashDescription.TabIndex = 80;
            this.lblRunRehashDescription.Text = "Akce může trvat desítky minut.";
            this.lblRunRehashDescription.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRunRehashDescription);
            this.Controls.Add(this.lblMassStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblDownloadHashesTitle);
            this.Controls.Add(this.pbCompleted);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblRunRehash);
            this.Controls.Add(this.lblCompleted);
            this.Controls.Add(this.btnRunRehash);
            this.Controls.Add(this.btnDownloadHashes);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMainDescription);
            this.Name = "PasswordHashingPage";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.WizardPageStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCompleted)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
