/*
 * Wizard page that gives customer accounts and orders with no personal-data holder a new legacy
 * holder with automatically assigned processing reasons, and lets the wizard move on only once
 * none remain. Shown counts the remaining rows with direct SQL into _Status, and showStatus turns
 * those counts into labels, run controls and next-step enabling. The run button starts
 * backgroundWorker1, whose DoWork calls doMassAssignment on a worker thread: it pages through
 * accounts and then orders in batches of up to 10000, saves each record, reports percentages and
 * polls the locked cancel flag. RunWorkerCompleted counts again from the database, shows the
 * outcome and restores navigation. When the wizard closes, the page sets the cancel flag and waits
 * about five seconds at most for the worker.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.BusinessLayer.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Codebooks;
using Quaretix.InShop.Designer.Modules.Export;
using Quaretix.InShop.Designer.Modules.Import;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Utils;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
	[LocalisationAttribute(ControlName = "DataProtectionWizard.InitLegacyReasonAssignmentPage", TableName = "Wizards")]
	public partial class InitLegacyReasonAssignmentPage : UserControl, IWizardPage
	{
		#region Constants

		private const string CONFIG_SECTION_NAME = "Modules.WizardModule.DataProtectionWizard";

		#endregion

		#region Fields

		/// <summary>
		/// Cleared only while the Load handler subscribes to the connection-state event, then set
		/// back to true.
		/// </summary>
		private bool enableEvents = true;

		/// <summary>
		/// Counts and outcome shared by the UI thread and the worker; Shown replaces the whole
		/// object, and the worker writes only the two assigned counters, which lock internally.
		/// </summary>
		private InitLegacyStatus _Status = new InitLegacyStatus();

		/// <summary>
		/// Set by btnDownloadHashes_Click and cleared by accountsDownload_Completed; while it is
		/// true, connection-state changes do not redraw the status.
		/// </summary>
		private bool _downloadInProgress = false;

		/// <summary>
		/// Guards _cancelRequest, which the UI thread sets and the worker reads through
		/// isCancelRequested after each record.
		/// </summary>
		private object _cancelLocker = new object();
		private bool _cancelRequest = false;

		private DefaultWizard _wizard;
		#endregion

		#region Constructors

		public InitLegacyReasonAssignmentPage()
		{
			// Controls must exist before LocalizeControl can replace their texts, so localization
			// runs after InitializeComponent and only when the infrastructure and its language
			// manager are present.
			InitializeComponent();

			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Static so the key can be read without an instance; PageKey, MainNextPageKey and
		/// NextPageKey all return this same value.
		/// </summary>
		public static string Key
		{
			get{ return "InitLegacyReasonAssignmentPage"; }
		}

		public string PageKey
		{
			get { return Key; }
		}

		public string PageCaption
		{
			get { return getText("PageCaption"); }
		}

		public string NavigatorCaption
		{
			get { return getText("NavigatorCaption"); }
		}

		public string MainNextPageKey
		{
			get { return Key; }
		}

		public string NextPageKey
		{
			get { return MainNextPageKey; }
		}
		#endregion

		#region Private Properties

		public DefaultWizard Wizard
		{
			get { return _wizard; }
			set { _wizard = value; }
		}

		/// <summary>
		/// Saves nothing; the result is exactly that of Validate.
		/// </summary>
		public ValidationResult ValidAndSave()
		{
			return Validate();
		}

		/// <summary>
		/// Passes only when both remaining counts are exactly zero; a failed count stored as -1
		/// makes validation fail.
		/// </summary>
		public ValidationResult Validate()
		{
			var res = new ValidationResult();

			if (_Status.AccountsWithoutPersonalDataHolder == 0 && _Status.OrdersWithoutPersonalDataHolder == 0)
				res.Result = true;
			else
				res.Result = false;

			return res;
		}

		/// <summary>
		/// Key slov
		/// (v DD spoleèný pro stránky wizardu a pole)
		/// </summary>
		public string HelpKeyword
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Reloads the counts from the database each time the page is shown and hides the message
		/// left by any earlier run.
		/// </summary>
		public void Shown()
		{
			_Status = getStatus();
			lblMassStatus.Visible = false;

			showStatus(false);
		}

		#endregion

		#region Event Processing
		/// <summary>
		/// The wizard may close only when no mass assignment is running.
		/// </summary>
		public bool CanClose
		{
			get
			{
				return !backgroundWorker1.IsBusy;
			}
		}

		/// <summary>
		/// Zve wizard, když se uzavírá, zda je na nìm wizard uzavøít, èi ne
		/// </summary>
		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
			// Pumping messages is needed because the worker's progress and completion callbacks
			// are posted to this UI thread, and IsBusy turns false only once the completion is
			// processed there. The worker sees the flag only after its current record, and after
			// five seconds the wait gives up and closing goes on.
			if (backgroundWorker1.IsBusy)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					setCancelRequest();
					DateTime st = DateTime.Now;
					Application.DoEvents();
					while (backgroundWorker1.IsBusy)
					{
						Thread.Sleep(100);
						Application.DoEvents();
						if ((DateTime.Now - st).TotalSeconds > 5)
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

		private void WizardPageStart_Load(object sender, EventArgs e)
		{
			enableEvents = false;
			InstanceInfo.Infrastructure.OnShopConnectionStateChanged += Infrastructure_OnShopConnectionStateChanged;
			enableEvents = true;
		}

		/// <summary>
		/// Builds keys of the form
		/// "DataProtectionWizard.InitLegacyReasonAssignmentPage.&lt;key&gt;".
		/// </summary>
		private string getText(string key)
		{
			return InstanceInfo.Infrastructure.LanguageManager.GetString("DataProtectionWizard." + PageKey + "." + key);
		}

		private void Infrastructure_OnShopConnectionStateChanged(object sender, ShopConnectionStateEventArgs args)
		{
			doConnectionStateChanged();
		}

		/// <summary>
		/// Skips the redraw during a download or a run, because showStatus would reset the progress
		/// bar and buttons in the middle of work.
		/// </summary>
		private void doConnectionStateChanged()
		{
			if (!_downloadInProgress && !backgroundWorker1.IsBusy)
				showStatus(false);
		}

		private void btnDownloadHashes_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.AppStarting;
			_downloadInProgress = true;
		}

		/// <summary>
		/// On success it records the download in the database and counts the accounts again;
		/// otherwise it keeps the transfer status and error. In every case the finally block
		/// redraws with afterRun set to true and restores the cursor.
		/// </summary>
		private void accountsDownload_Completed(object sender, TransferEventArgs args)
		{
			_downloadInProgress = false;

			try
			{
				if (args.Status == TransferStatus.tsSucceeded)
				{
					setDownloadFinished();
					this.Cursor = Cursors.WaitCursor;
					_Status.AccountsWithoutPersonalDataHolder = getAccountsCountWithoutPersonalDataHolder();
				}
				else
				{
					_Status.ExchangeStatus = args.Status;
					_Status.Error = args.Error;

					if (args.Error != null)
						writeDownloadError(args.Error.Message);
					else if (args.Status == TransferStatus.tsFinishedWithErrors)
						writeDownloadError("Dokončeno s chybami");
					else if (args.Status == TransferStatus.tsCanceledByUser)
						writeDownloadError("Přeruseno uživatelem");
				}

			}
			finally
			{
				showStatus(true);
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A database null yields defValue; reader and index are checked before reading.
		/// </summary>
		private static bool readBool(SqlDataReader reader, int field, bool defValue)
		{
			if (reader == null)
				throw new ArgumentNullException("Reader must be valid");
			if (field < 0)
				throw new ArgumentException("Field index is out of bounds.");

			if (reader.IsDBNull(field))
				return defValue;
			bool res = reader.GetBoolean(field);
			return res;
		}
		/// <summary>
		/// Count queries pass -1 as the default, so a null count is shown as unknown rather than
		/// zero.
		/// </summary>
		private static int readInt(SqlDataReader reader, int field, int defValue)
		{
			if (reader == null)
				throw new ArgumentNullException("Reader must be valid");
			if (field < 0)
				throw new ArgumentException("Field index is out of bounds.");

			if (reader.IsDBNull(field))
				return defValue;
			int res = reader.GetInt32(field);
			return res;
		}

		/// <summary>
		/// Progress state of the page; only the assigned counters are locked, because the worker
		/// writes them and ProgressChanged reads them on the UI thread.
		/// </summary>
		private class InitLegacyStatus
		{
			public TransferStatus? ExchangeStatus;
			public Exception Error;

			public int AssignedAccountsCount
			{
				get
				{
					lock (_locker)
						return _AssignedAccountsCount;
				}
				set
				{
					lock (_locker)
						_AssignedAccountsCount = value;
				}
			}

			public int AssignedOrdersCount
			{
				get
				{
					lock (_locker)
						return _AssignedOrdersCount;
				}
				set
				{
					lock (_locker)
						_AssignedOrdersCount = value;
				}
			}

			private int _AssignedAccountsCount = 0;
			private int _AssignedOrdersCount = 0;
			private object _locker = new object();

			public bool IsDownloaded = false;
			public int AccountsWithoutPersonalDataHolder = 0;
			public int OrdersWithoutPersonalDataHolder = 0;
			/// <summary>
			/// getStatus sets both counts to -1 on failure, which sums to -2, so a failed count is
			/// not shown as completed.
			/// </summary>
			public bool Completed
			{
				get
				{
					return AccountsWithoutPersonalDataHolder + OrdersWithoutPersonalDataHolder == 0;
				}
			}
		}

		/// <summary>
		/// If the count queries throw, the exception is swallowed and both counts are set to -1,
		/// so the status does not read as completed.
		/// </summary>
		private InitLegacyStatus getStatus()
		{
			// The cursor is restored in the finally block even when a count throws.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				InitLegacyStatus res = new InitLegacyStatus();
				try
				{
					res.AccountsWithoutPersonalDataHolder = getAccountsCountWithoutPersonalDataHolder();
					res.OrdersWithoutPersonalDataHolder = getOrdersCountWithoutPersonalDataHolder();
				}
				catch (Exception)
				{
					res.AccountsWithoutPersonalDataHolder = -1;
					res.OrdersWithoutPersonalDataHolder = -1;
				}
				return res;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Counts non-deleted accounts with role 1 and no holder, leaving out the guest account by
		/// username and by external ID; it returns -1 when no row comes back.
		/// </summary>
		private static int getAccountsCountWithoutPersonalDataHolder()
		{
			const string queryTemplate = @"Select count(*) from dbo.Account INNER JOIN ISObject ON ISObject.intIDISObject = Account.intIDISObject and ISobject.bitIsDeleted=0 where Account.intIDRole=1 and strUsername != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST' and Account.intIDPersonalDataHolder is null";
			using (var reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text, queryTemplate))
			{
				if (reader.Read())
				{
					int res =  readInt(reader, 0, -1);
					return res;
				}
			}
			return -1;
		}
		private static int getOrdersCountWithoutPersonalDataHolder()
		{
			// Counts non-deleted orders with no holder; -1 when no row or a null comes back.
			const string queryTemplate = @"Select count(*) from dbo.[Order] as O INNER JOIN ISObject ON ISObject.intIDISObject = O.intIDISObject and ISobject.bitIsDeleted=0 where O.intIDPersonalDataHolder is null";
			using (var reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text, queryTemplate))
			{
				if (reader.Read())
				{
					int res = readInt(reader, 0, -1);
					return res;
				}
			}
			return -1;
		}
		/// <summary>
		/// afterRun decides whether the title reads as just finished or as already completed.
		/// Wizard navigation is changed only while this page is the current one. Run controls are
		/// offered only while work remains, and the count label is always left visible, with a
		/// leading newline when the completion message shows.
		/// </summary>
		private void showStatus(bool afterRun)
		{
			pbCompleted.Visible = _Status.Completed;
			lblCompleted.Visible = _Status.Completed;

			if (Wizard.CurrentPage.PageKey == PageKey)
			{
				if (_Status.Completed)
					Wizard.EnableMoveToNextStep();
				else
					Wizard.DisableMoveToNextStep();
			}

			if (_Status.Completed)
			{
				if (afterRun)
				{ 
					lblRunAssignmentTitle.Text = getText("lblRunAssignmentTitle.Completed");
				}
				else
					lblRunAssignmentTitle.Text = getText("lblRunAssignmentTitle.AlreadyCompleted");
			}

			if (!_Status.Completed)
			{
				enableRunControls();
			}

			else
				disableRunControls();

			if (!lblCompleted.Visible)
				lblCompleted.Text = string.Empty;
			else
				lblCompleted.Text = "\n";
			lblCompleted.Text += string.Format(getText("msgRemainsToAssign"), _Status.AccountsWithoutPersonalDataHolder, _Status.OrdersWithoutPersonalDataHolder);

			lblCompleted.Visible = true;
			
			
		}

		/// <summary>
		/// Sets the flag in memory and also writes it to the database through
		/// writeDownloadFinished.
		/// </summary>
		private void setDownloadFinished()
		{
			_Status.IsDownloaded = true;
			writeDownloadFinished();
		}

		private void writeDownloadFinished()
		{
			// Updates every row of the table, since there is no where clause.
			const string queryTemplate = @"Update dbo.EncryptionStatus Set bitPasswordHashesDownloaded=1";
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, queryTemplate);
		}

		private void writeDownloadError(string msg)
		{
		}

		/// <summary>
		/// Shows the run button and description and hides the cancel button and progress bar, which
		/// btnRunAssignment_Click shows instead.
		/// </summary>
		private void enableRunControls()
		{
			lblRunAssignmentDescription.Visible = true;
			btnRunAssignment.Enabled = true;
			lblRunAssignmentTitle.Visible = true;
			btnCancel.Visible = false;
			btnRunAssignment.Visible = true;
			btnRunAssignment.Enabled = true;
			progressBar1.Visible = false;
		}

		/// <summary>
		/// Hides everything needed to start a run but keeps the title, which showStatus has set to
		/// a completion text.
		/// </summary>
		private void disableRunControls()
		{
			lblRunAssignmentDescription.Visible = false;
			btnRunAssignment.Visible = false;
			lblRunAssignmentTitle.Visible = true;
			btnRunAssignment.Enabled = false;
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


		/// <summary>
		/// Runs on the worker thread; the returned MassAssignmentResult arrives as e.Result in
		/// RunWorkerCompleted.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			e.Result = doMassAssignment();
		}

		/// <summary>
		/// Customer accounts that have no holder and are not built-in, ordered by account ID, at
		/// most 10000 per page with caching off. Each saved account gains a holder, so running the
		/// same query again returns the next batch.
		/// </summary>
		private AccountCollection getAccountsWithoutPersonalDataHolder()
		{
			var res = InstanceInfo.Infrastructure.BusinessCore.GetAccountCollection(EnumRole.rlCustomer);
			res.CacheEnabled = false;
			var whereValue = res.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDPersonalDataHolder"));
			whereValue.CompareOperator = EnumCompareOperator.spcoIsNull;
			whereValue = res.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("AccountBuiltIn"));
			whereValue.CompareOperator = EnumCompareOperator.spcoEqual;
			whereValue.Value = 0;

			Ordering ordering = new Ordering(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("AccountID"));
			res.DynamicSql.Ordering.Add(ordering);

			res.MaxCount = 10000;		//Po každé stránce se ukládají zmìny, aby se neplnila Undo frota, je notn jen ètení
			return res;
		}

		/// <summary>
		/// Same paging scheme as for accounts, filtered on non-built-in orders and sorted by order
		/// ID in descending order.
		/// </summary>
		private OrderCollection getOrdersWithoutPersonalDataHolder()
		{
			var res = InstanceInfo.Infrastructure.BusinessCore.GetOrders();
			res.CacheEnabled = false;
			var whereValue = res.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDPersonalDataHolder"));
			whereValue.CompareOperator = EnumCompareOperator.spcoIsNull;
			whereValue = res.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("BuiltIn"));
			whereValue.CompareOperator = EnumCompareOperator.spcoEqual;
			whereValue.Value = 0;

			Ordering ordering = new Ordering(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDOrder"));
			ordering.IsDesc = true;			//Od posledních
			res.DynamicSql.Ordering.Add(ordering);

			res.MaxCount = 10000;		//Po každé stránce se ukládají zmìny, aby se neplnila Undo frota, je notn jen ètení
			return res;
		}

		private MassAssignmentResult doMassAssignment()
		{
			var res = new MassAssignmentResult();

			// A failed earlier count leaves -1 values and a negative sum, so both counts are read
			// again here.
			int totalCount = _Status.AccountsWithoutPersonalDataHolder + _Status.OrdersWithoutPersonalDataHolder;
			if (totalCount < 0)
				totalCount = getAccountsCountWithoutPersonalDataHolder() + getOrdersCountWithoutPersonalDataHolder();

			// Nothing to do: the run reports 100 and succeeds without opening the key.
			if (totalCount == 0)
			{
				this.backgroundWorker1.ReportProgress(100);
				res.Result = true;
				return res;
			}

			try
			{
				int curPerc = 0;
				int assignedGlobal = 0;

				BusinessCore core = InstanceInfo.Infrastructure.BusinessCore;
				ProcessingReasonKindCollection allKinds = GDPRHelper.GetAccountProcessingReasonKinds(core);
				

				//Pro úèty
				int processed = 0;
				while (true)
				{
					var accounts = getAccountsWithoutPersonalDataHolder();
					// The key is opened for each batch and closed in the finally block, so it is
					// closed again on the empty-batch break, on a cancel return and on an
					// exception.
					core.OpenKey("PersonalDataKey", "PersonalDataCert", core.PersonalDataKeyPassword);
					try
					{
						if (accounts.Count == 0)
							break;	//Hotovo

						for (int j = 0; j < accounts.Count; j++)
						{
							++processed;
							Account acc = accounts[j];
							acc.DisableChangeMark();
							if (acc.PersonalDataHolder == null)
							{
								// The new holder is flagged as legacy before reasons are assigned
								// to it; assignedGlobal counts only records for which the helper
								// returns true.
								acc.CreateMainPersonalDataHolder();
								acc.PersonalDataHolder.IsLegacy = true;
								bool assigned = GDPRHelper.AutoAssignProcessingReasons(core, allKinds, EnumMainAuxData.mainData,
									acc, acc.PersonalDataHolder,
									EnumAutoAssignment.atInitialLegacy);

								if (assigned)
									++assignedGlobal;

								bool isLast = j == accounts.Count - 1;
								if (!isLast)
									acc.DisableRemovingFromCache(false);
								acc.Save();
							}
							// Example: with 300 remaining accounts and 200 remaining orders,
							// totalCount is 500, so the 5th account gives round(5 * 100 / 500) =
							// 1, which is above 0 and is reported. Progress is reported only when
							// the percentage grows, and it is capped at 100 in case rows appeared
							// after counting.
							int newPerc = (int)Math.Round(processed * 100.0 / totalCount);
							if (newPerc > curPerc)
							{
								_Status.AssignedAccountsCount = assignedGlobal;
								if (newPerc > 100)
									newPerc = 100;
								this.backgroundWorker1.ReportProgress(newPerc);
							}
							curPerc = newPerc;
							// Checked after each record, so a cancel takes effect once the current
							// save is done; the return still runs the finally that closes the key.
							if (isCancelRequested())
							{
								res.Result = false;
								res.Cancelled = true;
								return res;
							}
						}
					}
					finally
					{
						core.CloseKey("PersonalDataKey");
					}
					// A short page means the query is exhausted; a full page sends the loop round
					// again to fetch the next 10000.
					if (accounts.Count < accounts.MaxCount)
						break;	//Hotovo, v poslední davce nekdo pribyl, v novém kole se ponecháv, ale je prázdný
				}

				//Pro objednávky
				assignedGlobal = 0;
				processed = 0;
				allKinds = GDPRHelper.GetOrderProcessingReasonKinds(core);
				while (true)
				{
					var orders = getOrdersWithoutPersonalDataHolder();
					core.OpenKey("PersonalDataKey", "PersonalDataCert", core.PersonalDataKeyPassword);
					try
					{
						if (orders.Count == 0)
							break;	//Hotovo

						for (int j = 0; j < orders.Count; j++)
						{
							++processed;
							Order ord = orders[j];
							ord.DisableChangeMark();
							if (ord.PersonalDataHolder == null)
							{
								ord.CreateMainPersonalDataHolder();
								ord.PersonalDataHolder.IsLegacy = true;

								bool assigned = GDPRHelper.AutoAssignProcessingReasons(core, EnumMainAuxData.mainData,
									ord, ord.PersonalDataHolder,
									EnumAutoAssignment.atInitialLegacy);

								if (assigned)
									++assignedGlobal;

								bool isLast = j == orders.Count - 1;
								if (!isLast)
								{
									ord.PersonalDataHolder.DisableRemovingFromCache(false);
									ord.DisableRemovingFromCache(false);
								}
								// The holder is saved by itself first; then it is assigned back to
								// the order and only the order's attributes are saved.
								ord.PersonalDataHolder.Save();

								ord.PersonalDataHolder = ord.PersonalDataHolder;	//id je negenerované
								ord.SaveAttrsOnly();
								
								
							}
							int newPerc = (int)Math.Round(processed * 100.0 / totalCount);
							if (newPerc > curPerc)
							{
								_Status.AssignedOrdersCount = assignedGlobal;
								if (newPerc > 100)
									newPerc = 100;
								this.backgroundWorker1.ReportProgress(newPerc);
							}
							curPerc = newPerc;
							if (isCancelRequested())
							{
								res.Result = false;
								res.Cancelled = true;
								return res;
							}
						}
					}
					finally
					{
						core.CloseKey("PersonalDataKey");
					}
					if (orders.Count < orders.MaxCount)
						break;	//Hotovo, v poslední davce nekdo pribyl, v novém kole se ponecháv, ale je prázdný
				}

				this.backgroundWorker1.ReportProgress(100);
				res.Result = true;
				return res;
			}
			catch (Exception exc)
			{
				res.Error = exc;
				res.Result = false;
				return res;
			}
		}

		/// <summary>
		/// Result is true only on a full run; Cancelled and Error each come with Result false.
		/// </summary>
		private class MassAssignmentResult
		{
			public Exception Error = null;
			public bool Result = false;
			public bool Cancelled = false;
		}

		private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			progressBar1.Value = e.ProgressPercentage;
			// Remaining count is the figure counted before the run minus the assigned counter; for
			// example, 120 accounts counted and 30 assigned shows 90.
			lblCompleted.Text = string.Format(getText("msgRemainsToAssign"), _Status.AccountsWithoutPersonalDataHolder - _Status.AssignedAccountsCount,
				_Status.OrdersWithoutPersonalDataHolder - _Status.AssignedOrdersCount);
		}

		/// <summary>
		/// Back navigation is disabled until RunWorkerCompleted enables it again; a click while the
		/// worker is busy is ignored.
		/// </summary>
		private void btnRunAssignment_Click(object sender, EventArgs e)
		{
			if (!backgroundWorker1.IsBusy)
			{
				this.Cursor = Cursors.AppStarting;

				lblRunAssignmentDescription.Visible = false;
				Wizard.DisableMoveToBackStep();

				// Cleared so that a cancel from an earlier run does not stop the new one at its
				// first record.
				_cancelRequest = false;

				progressBar1.Visible = true;
				progressBar1.Maximum = 100;
				progressBar1.Value = 0;

				btnCancel.Visible = true;

				btnRunAssignment.Enabled = false;
				lblMassStatus.Visible = false;

				backgroundWorker1.WorkerReportsProgress = true;
				btnErrorDetail.Visible = false;
				backgroundWorker1.RunWorkerAsync();
			}
		}

		private class ECancelRequested : Exception
		{
			public ECancelRequested()
			{
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			setCancelRequest();
		}

		/// <summary>
		/// Counts are always read again from the database, whatever the outcome, so the labels and
		/// the Validate result reflect the rows actually saved.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Wizard.EnableMoveToBackStep();

			_Status.AccountsWithoutPersonalDataHolder = getAccountsCountWithoutPersonalDataHolder();
			_Status.OrdersWithoutPersonalDataHolder = getOrdersCountWithoutPersonalDataHolder();

			lblCompleted.Text = string.Format(getText("msgRemainsToAssign"), _Status.AccountsWithoutPersonalDataHolder,
				_Status.OrdersWithoutPersonalDataHolder);

			btnCancel.Visible = false;
			// Allows running again after a cancel or error as long as any rows remain.
			btnRunAssignment.Enabled = _Status.AccountsWithoutPersonalDataHolder + _Status.OrdersWithoutPersonalDataHolder > 0;

			// The result label is shown only for a MassAssignmentResult; the error detail button
			// appears only when an exception was caught.
			if (e.Result is MassAssignmentResult)
			{
				MassAssignmentResult res = e.Result as MassAssignmentResult;

				lblMassStatus.Visible = true;
				if (!res.Result)
				{
					_Status.Error = res.Error;
					if (res.Error != null)
					{
						lblMassStatus.Text = getText("massAssignmentError") + "\n" + res.Error.Message;
						btnErrorDetail.Visible = true;
					}
					else if (res.Cancelled)
						lblMassStatus.Text = getText("massAssignmentCancelled");
				}
				else
					lblMassStatus.Text = getText("massAssignmentFinished");
			}

			if (_Status.AccountsWithoutPersonalDataHolder + _Status.OrdersWithoutPersonalDataHolder == 0)
				Wizard.EnableMoveToNextStep();
			else
				Wizard.DisableMoveToNextStep();

			this.Cursor = Cursors.Default;	
		}

		/// <summary>
		/// Does nothing unless a failed run or download has stored an error.
		/// </summary>
		private void btnErrorDetail_Click(object sender, EventArgs e)
		{
			if (_Status.Error == null)
				return;
			FormException.ShowError(_Status.Error, InstanceInfo.Infrastructure.LanguageManager);
		}
		#endregion
	}
}
