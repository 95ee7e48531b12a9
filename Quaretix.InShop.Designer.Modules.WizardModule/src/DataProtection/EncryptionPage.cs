/*
 * Drives the wizard step that encrypts personal data in the shop database, and lets the wizard
 * move on only once the database reports encryption as finished. When the page is shown, it blocks
 * the next step, reads the single status row, shows it and starts a background count of accounts,
 * addresses and optional fields. Pressing the run button reuses the same BackgroundWorker to call
 * three batch stored procedures in turn, reporting progress after each batch. The worker's
 * completion handler is swapped between the counting and encryption paths, and the shared
 * _encryptionStatus object is rebuilt after each encryption run. Cancellation is a locked flag
 * that the worker polls between batches.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Configuration;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Infrastructure;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
    [Localisation(ControlName = "DataProtectionWizard.EncryptionPage", TableName = "Wizards")]
	public class EncryptionPage : UserControl, IWizardPage
	{
		private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";
		private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";

		private DefaultWizard _wizard;
		private bool enableEvents = true;

		/// <summary>
		/// Last status read from dbo.EncryptionStatus. Shown and each finished encryption run
		/// rebuild it, and its Counts are replaced when a background count completes, so the shown
		/// counts belong to the most recent read.
		/// </summary>
		private EncryptionStatus _encryptionStatus;
		/// <summary>
		/// Guards _cancelRequest, which the UI thread sets and the worker thread polls between
		/// encryption batches.
		/// </summary>
		private object _cancelLocker = new object();
		private bool _cancelRequest = false;

		private AVGradientPanel avGradientPanel3;
		private PictureBox pictureBox1;
		private Button btnRunEncryption;
		private AVGradientPanel avGradientPanel1;
		private AVGradientPanel lblTitle;
		private System.ComponentModel.IContainer components;
		private Label lblStartEncryptionDescription;
		private ProgressBar progressBar1;
		private Label lblDescription;
		private Label lblStartEncryptionTitle;
		private Button btnCancelEncryption;
		private BackgroundWorker backgroundWorker1;
		private Label lblEncryptionStatus;
		private PictureBox pbStatus;

		public EncryptionPage()
		{
			InitializeComponent();
			// Localization is skipped when the infrastructure or its language manager is absent,
			// so the control can be constructed without them.
			if (InstanceInfo.Infrastructure != null
					&& InstanceInfo.Infrastructure.LanguageManager != null)
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}

		public static string Key
		{
			get { return "EncryptionPage"; }
		}

		#region IWizardPage Members

		public string PageKey
		{
			get { return EncryptionPage.Key; }
		}

		public string PageCaption
		{
			get { return getText("PageCaption"); }
		}

		public string NavigatorCaption
		{
			get { return getText("navigatorCaption"); }
		}

        public string MainNextPageKey
        {
            get { return PasswordHashingPage.Key; }
        }

		/// <summary>
		/// The next page is always the main one, so this page never branches.
		/// </summary>
		public string NextPageKey
		{
			get { return MainNextPageKey; }
		}

		public DefaultWizard Wizard
		{
			get
			{
				return _wizard;
			}
			set
			{
				_wizard = value;
			}
		}

		public ValidationResult ValidAndSave()
		{
			return Validate();
		}

		/// <summary>
		/// The status is read here only when none has been loaded yet, so this reflects the last
		/// read rather than the live database. Passing requires FINISHED; any other state,
		/// including UNKNOWN after a failed read, fails with a message.
		/// </summary>
		public ValidationResult Validate()
		{
			ValidationResult result = new ValidationResult();
			if (_encryptionStatus == null)
				_encryptionStatus = getEncryptionStatus();
			result.Result = (_encryptionStatus.Status == EncryptionStatus.EnumEncryptionStatus.FINISHED);
			if (!result.Result)
				result.ResultMsg = "Šifrování dat ještě nebylo dokončeno";

			return result;
		}

		public string HelpKeyword
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Metoda, ktera je volana po zobrazeni teto stranky a je urcena k
		/// jejimu nasledne inicializaci = h startu gui
		/// </summary>
		public void Shown()
		{
			//move to the next step only is the encryption has been completed
			Wizard.DisableMoveToNextStep();

			// Rereads the status each time the page is shown. showStatus re-enables the next step
			// only for FINISHED, so the disable above must come first.
			_encryptionStatus = getEncryptionStatus();
			showStatus();
			StartCountingItemsToEncrypt();
		}

		public bool CanClose
		{
			get { return true; }
		}

		/// <summary>
		/// If the worker is still running when the wizard closes, this requests cancellation and
		/// pumps messages every 100 ms so progress and completion events can still run on the UI
		/// thread. It gives up after about 5 seconds even if the worker is still busy.
		/// </summary>
		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
			if (backgroundWorker1.IsBusy)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					setCancelRequest();
					DateTime nastaven = DateTime.Now;
					Application.DoEvents();
					while (backgroundWorker1.IsBusy)
					{
						Thread.Sleep(100);
						Application.DoEvents();

						if ((DateTime.Now - nastaven).TotalSeconds > 5)
						{
							//already waited 5 seconds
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

		#endregion

		#region events
		/// <summary>
		/// Localizes the page again with the Normal style under the
		/// DataProtectionWizard.EncryptionPage prefix; enableEvents is false only for the duration
		/// of that call.
		/// </summary>
		private void WizardPageStart_Load(object sender, EventArgs e)
		{
			enableEvents = false;
			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("Normal",
				this, "DataProtectionWizard." + PageKey);
			enableEvents = true;

		}

		/// <summary>
		/// Builds the full resource key from the page key; for example, getText("PageCaption")
		/// looks up DataProtectionWizard.EncryptionPage.PageCaption.
		/// </summary>
		private string getText(string key)
		{
			return InstanceInfo.Infrastructure.LanguageManager.GetString("DataProtectionWizard." + PageKey + "." + key);
		}

		/// <summary>
		/// Switches the help icon to Help_16x16 while hovered and back to Help_grey_16x16 on leave;
		/// senders that are not a PictureBox are ignored.
		/// </summary>
		private void hlpName_MouseHover(object sender, EventArgs e)
		{
			if (sender is PictureBox)
				(sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_16x16;
		}

		private void hlpName_MouseLeave(object sender, EventArgs e)
		{
			if (sender is PictureBox)
				(sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_grey_16x16;
		}

		private void btnRunEncryption_Click(object sender, EventArgs e)
		{
			StartRunEncryption();

		}
		#endregion
		/// <summary>
		/// All three read helpers share this shape: a null reader or a negative index throws, a
		/// database NULL yields the caller's default, and otherwise the typed value is read. An
		/// index past the last column is left for the reader to reject.
		/// </summary>
		private bool readBool(SqlDataReader reader, int field, bool defValue)
		{
			if (reader == null)
				throw new ArgumentNullException("Reader must be valid");
			else
				if (field < 0)
					throw new ArgumentException("Field index is out of bounds.");
			if (reader.IsDBNull(field))
				return defValue;
			bool res = reader.GetBoolean(field);
			return res;
		}

		private int readInt(SqlDataReader reader, int field, int defValue)
		{
			if (reader == null)
				throw new ArgumentNullException("Reader must be valid");
			else
				if (field < 0)
					throw new ArgumentException("Field index is out of bounds.");
			if (reader.IsDBNull(field))
				return defValue;
			int res = reader.GetInt32(field);
			return res;
		}

		/// <summary>
		/// Reads a byte column and widens it to short, so intStatus is read as a single byte.
		/// </summary>
		private short readByte(SqlDataReader reader, int field, short defValue)
		{
			if (reader == null)
				throw new ArgumentNullException("Reader must be valid");
			else
				if (field < 0)
					throw new ArgumentException("Field index is out of bounds.");
			if (reader.IsDBNull(field))
				return defValue;
			short res = reader.GetByte(field);
			return res;
		}

		/// <summary>
		/// Reads row intID=1 of dbo.EncryptionStatus. Result is true only when that row exists. A
		/// missing row leaves Result false with no Error, and an exception is stored in Error
		/// rather than thrown; showStatus turns these two cases into different messages.
		/// </summary>
		private EncryptionStatus getEncryptionStatus()
		{
			EncryptionStatus result = new EncryptionStatus();
			try
			{
				string sql =
					"Select bitEncryptionRequired, bitDataEncrypted, intStatus, bitEncryptionFinished from dbo.EncryptionStatus where intID=1";
				using (SqlDataReader r = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.Text, sql))
				{
					if (r.Read())
					{
						bool encryptRequired = readBool(r, 0, false);
						bool dataEncrypted = readBool(r, 1, false);
						int status = Convert.ToInt32(readByte(r, 2, 0));
						bool encryptEnd = readBool(r, 3, false);
						result.IsActive = dataEncrypted;
						// The finished flag wins over intStatus; otherwise any positive intStatus
						// means a run was started but not completed. Example:
						// bitEncryptionFinished 0 with intStatus 2 gives NOT_FINISHED, while 0
						// with NULL gives NOT_ENCRYPTED.
						if (encryptEnd)
						{
							result.Status = EncryptionStatus.EnumEncryptionStatus.FINISHED;
						}
						else
						{
							if (status > 0)
								result.Status = EncryptionStatus.EnumEncryptionStatus.NOT_FINISHED;
							else
								result.Status = EncryptionStatus.EnumEncryptionStatus.NOT_ENCRYPTED;
						}
						result.Result = true;
					}
					else
						result.Result = false;
				}
			}
			catch (Exception e)
			{
				result.Error = e;
				result.Result = false;
			}
			return result;
		}

		/// <summary>
		/// Runs on the worker thread and issues six COUNT queries, a total and an encrypted count
		/// per table. The first failure aborts the rest and is returned in Error with Result false
		/// rather than thrown, so the label then shows a dash.
		/// </summary>
		private ItemsCounts doCountItemsToEncrypt()
		{
			ItemsCounts result = new ItemsCounts();
			try
			{
				result.AccountsTotal = getItemsCountForEncryption("Account", EnumItemEncryptionStatus.BOTH);
				result.AccountsEncrypted = getItemsCountForEncryption("Account", EnumItemEncryptionStatus.ENCRYPTED);
				result.AddressesTotal = getItemsCountForEncryption("Address", EnumItemEncryptionStatus.BOTH);
				result.AddressesEncrypted = getItemsCountForEncryption("Address", EnumItemEncryptionStatus.ENCRYPTED);
				result.OptFieldsTotal = getItemsCountForEncryption("SubjectOptionalField", EnumItemEncryptionStatus.BOTH);
				result.OptFieldsEncrypted = getItemsCountForEncryption("SubjectOptionalField", EnumItemEncryptionStatus.ENCRYPTED);
				result.Result = true;
			}
			catch (Exception e)
			{
				result.Result = false;
				result.Error = e;
			}

			return result;
		}
		/// <summary>
		/// shows encryption status in GUI
		/// </summary>
		/// <remarks>
		/// is necessary to have computed and valid _encryptionStatus. however
		/// there might not be valid the _encryptionStatus.Count property
		/// </remarks>
		private void showStatus()
		{
			// Only a successful read changes the titles and buttons. For FINISHED, the run button
			// is disabled and the wizard may advance; both unfinished states keep the run button
			// enabled so encryption can be run again.
			if (_encryptionStatus.Result)
			{
				switch (_encryptionStatus.Status)
				{
					case EncryptionStatus.EnumEncryptionStatus.FINISHED:
							lblStartEncryptionTitle.Text = getText("lblStartEncryptionTitle.EncryptionFinished");
							lblStartEncryptionDescription.Text = getText("lblStartEncryptionDescription.EncryptionFinished");
							btnRunEncryption.Enabled = false;
							Wizard.EnableMoveToNextStep();
							pbStatus.Visible = true;
						break;
					case EncryptionStatus.EnumEncryptionStatus.NOT_ENCRYPTED:
							lblStartEncryptionTitle.Text = getText("lblStartEncryptionTitle.NotStarted");
							lblStartEncryptionDescription.Text = getText("lblStartEncryptionDescription.NotStarted");
							btnRunEncryption.Enabled = true;
							pbStatus.Visible = false;
						break;
					case EncryptionStatus.EnumEncryptionStatus.NOT_FINISHED:
							lblStartEncryptionTitle.Text = getText("lblStartEncryptionTitle.NotFinished");
							lblStartEncryptionDescription.Text = getText("lblStartEncryptionDescription.NotFinished");
							btnRunEncryption.Enabled = true;
							pbStatus.Visible = false;
						break;
					default:
						pbStatus.Visible = false;
						break;
				}
			}
			else
			{
				// A failed read hides the ok icon and shows an error: the exception message when
				// one was caught, otherwise the missing-row text.
				pbStatus.Visible = false;
				if (_encryptionStatus.Error != null)
					StandardHTMLDialog.Show(getText("captionError"),
						getText("msgErrorReadingEncryptionStatus") + _encryptionStatus.Error.Message,
						MessageBoxButtons.OK, MessageBoxIcon.Error
						);
				else
					StandardHTMLDialog.Show(getText("captionError"),
						getText("msgErrorReadingEncryptionStatus") + getText("msgEncryptionStatusMissing"),
						MessageBoxButtons.OK, MessageBoxIcon.Error
					);
			}
		}

		private void showItemsCounts()
		{
			// Counts.Result stays false until a count succeeds, so before that, or after a failed
			// count, the label shows a dash. Example: totals 10, 5 and 3 with 10, 5 and 0
			// encrypted give TotalSum 18, FinishedSum 15 and RemainsToEncryptSum 3.
			if (_encryptionStatus.Counts.Result)
			{
				// Before any encryption, only the remaining sum is shown. Otherwise finished and
				// total are shown, with separate texts for nothing left and something left.
				if (_encryptionStatus.Status == EncryptionStatus.EnumEncryptionStatus.NOT_ENCRYPTED)
							lblEncryptionStatus.Text = string.Format(
								getText("ItemsToEncrypt"), 
								_encryptionStatus.Counts.RemainsToEncryptSum
								);
				else
					if (_encryptionStatus.Counts.RemainsToEncryptSum == 0)
							lblEncryptionStatus.Text = string.Format(
									getText("RemainsNoItemsToEncrypt"), 
									_encryptionStatus.Counts.FinishedSum, 
									_encryptionStatus.Counts.TotalSum
									);
					else
							lblEncryptionStatus.Text = string.Format(
									getText("RemainsItemsToEncrypt"),
									_encryptionStatus.Counts.FinishedSum,
									_encryptionStatus.Counts.TotalSum
									);
			}
			else
			{
				lblEncryptionStatus.Text = "–";
			}
		}

		private void StartCountingItemsToEncrypt()
		{
			// A count requested while the worker is busy is dropped, not queued.
			if (backgroundWorker1.IsBusy)
				return;

			// The wait cursor set here is reset by backgroundWorker1_CountingCompleted.
			this.Cursor = Cursors.WaitCursor;
			// Both completion handlers are removed before the counting one is added, so exactly
			// one handler runs. Removal with a new delegate works because delegates compare by
			// target and method, and it also detaches the handler wired in InitializeComponent.
			backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_CountingCompleted);
			backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
			backgroundWorker1.WorkerReportsProgress = false;
			backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_CountingCompleted);
			backgroundWorker1.RunWorkerAsync("countitems");
		}

		private void StartRunEncryption()
		{
			try
			{
				// A click while a count or an encryption is running is ignored.
				if (!backgroundWorker1.IsBusy)
				{
					btnRunEncryption.Enabled = false;
					progressBar1.Visible = true;
					btnCancelEncryption.Visible = true;
					btnCancelEncryption.Enabled = true;

					// Same handler swap as for counting, but with progress reporting on, because
					// doEncryptTable calls ReportProgress, which throws when WorkerReportsProgress
					// is false.
					backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_CountingCompleted);
					backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
					backgroundWorker1.WorkerReportsProgress = true;
					backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
					backgroundWorker1.RunWorkerAsync("runencryption");
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Builds a COUNT query for one of three tables; BOTH adds no bitEncrypted filter. The
		/// Account query already has a WHERE, so its filter is joined with AND, while the others
		/// open one. Example: Address with ENCRYPTED appends WHERE Address.bitEncrypted=1. Table
		/// names are compared case-insensitively, and a null or DBNull scalar counts as 0.
		/// </summary>
		private int getItemsCountForEncryption(string table, EnumItemEncryptionStatus encryptionStatus)
		{
			string sql = string.Empty;
			string encryptWhere = string.Empty;
			switch (encryptionStatus)
			{
				case EnumItemEncryptionStatus.ENCRYPTED:
					encryptWhere = " " + table + ".bitEncrypted=1";
					break;
				case EnumItemEncryptionStatus.NOT_ENCRYPTED:
					encryptWhere = " " + table + ".bitEncrypted=0";
					break;
			}
			string where = string.Empty;
			string where2 = string.Empty;
			if (!string.IsNullOrEmpty(encryptWhere))
			{
				where = " AND " + encryptWhere;
				where2 = " WHERE " + encryptWhere;
			}
			switch (table.ToLower())
			{
				case "account":
					sql = "SELECT COUNT(*) from Account INNER JOIN ISObject ON Account.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 WHERE Account.intIDRole=1 and Account.strUsername != 'GUEST' and Account.strUsername != 'shopadmin' " + where;
					break;
				case "address":
					sql = "SELECT COUNT(*) from Address INNER JOIN ISObject ON Address.intIDISObject = ISObject.intIDISObject AND ISObject.bitIsDeleted=0 " + where2;
					break;
				case "subjectoptionalfield":
					sql = "SELECT COUNT(*) from SubjectOptionalField " + where2;
					break;
			}
			object cnt = InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, sql);
			if (cnt != null && cnt != DBNull.Value)
			{
				int res = Convert.ToInt32(cnt);
				return res;
			}
			else
				return 0;
		}

		/// <summary>
		/// Dispatches on the string argument passed to RunWorkerAsync, case-insensitively; any
		/// other argument leaves e.Result null, which neither completion handler takes as new
		/// state.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			if (e.Argument is string)
			{
				string call = e.Argument.ToString();
				switch (call.ToLower())
				{
					case "runencryption":
						e.Result = doRunEncryption();
						break;
					case "countitems":
						e.Result = doCountItemsToEncrypt();
						break;
				}
			}
		}

		private EncryptionResult doRunEncryption()
		{
			EncryptionResult result = new EncryptionResult();
			try
			{
				// The cancel flag is reset first, so a request left over from an earlier run does
				// not stop this one.
				_cancelRequest = false;
				int allAccountsCount = getItemsCountForEncryption("Account", EnumItemEncryptionStatus.BOTH);
				int allAddressesCount = getItemsCountForEncryption("Address", EnumItemEncryptionStatus.BOTH);
				int allSubjectOptionalFieldsCount = getItemsCountForEncryption("SubjectOptionalField", EnumItemEncryptionStatus.BOTH);
				result.TotalAccountsCount = allAccountsCount;
				result.TotalAddressesCount = allAddressesCount;
				result.TotalSubjectOptionalFieldsCount = allSubjectOptionalFieldsCount;
				// maxValue is the total across the three tables, and current later starts at the
				// count already encrypted, so progress continues from where an earlier run
				// stopped. Example: 5000 records with 1200 already encrypted are measured from
				// 1200 of 5000.
				int maxValue = allAccountsCount + allAddressesCount + allSubjectOptionalFieldsCount;
				writeEncryptionStarted();
				int current = 0;
				double progr = 0;
				// No records at all is treated as a finished run: it is logged and the status row
				// is marked finished.
				if (maxValue == 0)
				{
					progr = 100;
					backgroundWorker1.ReportProgress((int)Math.Round(progr), new EncryptionProgressStatus(100, 100, string.Empty));
					result.Result = true;
					writeEncryptionFinished("No records to encrypt");
					return result;
				}
				int cntAccountsEncr = getItemsCountForEncryption("Account", EnumItemEncryptionStatus.ENCRYPTED);
				int cntAddressesEncr = getItemsCountForEncryption("Address", EnumItemEncryptionStatus.ENCRYPTED);
				int cntSubjectOptEncr = getItemsCountForEncryption("SubjectOptionalField", EnumItemEncryptionStatus.ENCRYPTED);
				current = cntAccountsEncr + cntAddressesEncr + cntSubjectOptEncr;

				// When everything is already encrypted, the status is also marked finished without
				// calling the procedures.
				if (current == maxValue)
				{
					progr = 100;
					backgroundWorker1.ReportProgress((int)Math.Round(progr), new EncryptionProgressStatus(current, maxValue, string.Empty));
					result.Result = true;
					writeEncryptionFinished("All records already encrypted");
					return result;
				}

				try
				{
					int cnt;
					// Tables are processed in a fixed order. intStatus is set to 2 after the first
					// and to 3 after the second, and getEncryptionStatus reads any positive value
					// as unfinished. current is passed through each call so all three share one
					// progress count.
					current = doEncryptTable("spEncrypt_Accounts", current, maxValue, out cnt);
					InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
						"Update dbo.EncryptionStatus Set intStatus=2" //Adresses
						);

					current = doEncryptTable("spEncrypt_Addresses", current, maxValue, out cnt);
					InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
						"Update dbo.EncryptionStatus Set intStatus=3" //SubjectOptionalFields
						);

					current = doEncryptTable("spEncrypt_SubjectOptionalFields", current, maxValue, out cnt);

					backgroundWorker1.ReportProgress((int)Math.Round(progr), new EncryptionProgressStatus(100, 100, string.Empty));

					writeEncryptionFinished();
					result.Result = true;
				}
				catch (ECancelRequested)
				{
					// A cancel between batches only logs the cancellation; the status row keeps
					// the intStatus it was last given.
					result.Result = false;
					result.Cancel = true;
					writeEncryptionCancelled();
				}
			}
			catch (Exception e)
			{
				// Any other failure is logged to dbo.EncryptionLog and returned in Error rather
				// than thrown.
				result.Result = false;
				result.Error = e;
				writeEncryptionError(e.Message);
			}
			return result;
		}

		/// <summary>
		/// Opens the named key once, then calls the procedure repeatedly with a batch limit of 1000
		/// until it returns 0; each return value is the number of records processed in that batch.
		/// The key is closed in finally, so it is released on cancel and on error too. Example:
		/// current 1200 plus a batch of 1000 over maxValue 5000 gives 2200, reported as 44%, with
		/// progress clamped at 100.
		/// </summary>
		private int doEncryptTable(string procedureName, int startValue, int maxValue, out int encryptedItems)
		{
			int current = startValue;
			encryptedItems = 0;
			string tbl = procedureName.ToLower().Substring(0);//sp.EncryptXXX
			InstanceInfo.Infrastructure.BusinessCore.OpenKey("PersonalDataKey", "PersonalDataCert", InstanceInfo.Infrastructure.BusinessCore.PersonalDataKeyPassword);
			try
			{
				while (true)
				{
					object res = InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.StoredProcedure,
						procedureName,
						new SqlParameter("strKeyName", "PersonalDataKey"),
						new SqlParameter("intMaxCount", 1000)
						);
					int cnt = Convert.ToInt32(res);
					if (cnt == 0)
					{
						break;//no more records
					}
					encryptedItems += cnt;
					current = current + cnt;
					double progr = (current * 100.0) / maxValue;
					if (progr > 100)
						progr = 100;
					backgroundWorker1.ReportProgress((int)Math.Round(progr), new EncryptionProgressStatus(current, maxValue, tbl));

					// Cancellation is checked only after a completed batch, so a running batch
					// always finishes before the exception unwinds to doRunEncryption.
					if (isCancelRequested())
					{
						throw new ECancelRequested();
					}
				}
			}
			finally
			{
				InstanceInfo.Infrastructure.BusinessCore.CloseKey("PersonalDataKey");
			}
			return current;
		}

		private bool isCancelRequested()
		{
			lock (_cancelLocker)
			{
				return _cancelRequest;
			}
		}

		/// <summary>
		/// Called on the UI thread by the cancel button and by WizardClosing; the flag stays set
		/// until the next doRunEncryption clears it.
		/// </summary>
		private void setCancelRequest()
		{
			lock (_cancelLocker)
			{
				_cancelRequest = true;
			}
		}


		/// <summary>
		/// Logs the start with intType 2 and sets intStatus to 1 with a start time, which
		/// getEncryptionStatus reads as NOT_FINISHED unless the finished flag is already set.
		/// </summary>
		private void writeEncryptionStarted()
		{
			string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				sql,
				new SqlParameter("@msg", "Zahajuji sifrovani dat: Pruvodce v Manageru")
				);
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"Update dbo.EncryptionStatus Set intStatus=1, datEncryptionStart=GetDate()"
				);
		}

		private void writeEncryptionError(string msg)
		{
			// Error entries use intType 3; the prefix is added in SQL, and the message itself is
			// passed as a parameter.
			string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (3, 'Chyba sifrovani dat: '+@msg)";
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				sql,
				new SqlParameter("@msg", msg)
				);
		}

		private void writeEncryptionFinished()
		{
			writeEncryptionFinished("Pruvodce v Manageru");
		}
		private void writeEncryptionFinished(string msg)
		{
			// Sets intStatus to 100, sets both flags and writes a finish time, then logs the
			// message; this is what later lets Validate pass.
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"Update dbo.EncryptionStatus Set intStatus=100, bitDataEncrypted=1, bitEncryptionFinished=1, datEncryptionFinished=GetDate()"
				);
			string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				sql,
				new SqlParameter("@msg", "Sifrovani dat dokonceno: " + msg)
				);
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"Update EncryptionStatus Set intStatus=100, bitDataEncrypted=1, bitEncryptionFinished=1, datEncryptionFinished=GetDate()"
				);
		}

		/// <summary>
		/// Only a log entry is written; the status row is not touched.
		/// </summary>
		private void writeEncryptionCancelled()
		{
			string sql = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				sql,
				new SqlParameter("@msg", "Sifrovani dat preruseno uzivatelem")
				);
		}

		#region BackgroundWorker callbacks
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs only after encryption runs, since the counting start detaches it. It re-enables
			// the run button first, and showStatus disables it again when the reread status is
			// FINISHED.
			btnRunEncryption.Enabled = true;
			btnCancelEncryption.Visible = false;
			EncryptionResult res = e.Result as EncryptionResult;
			if (res != null)
			{
				// Rereading replaces _encryptionStatus, which starts with empty Counts, so a
				// recount is queued through BeginInvoke and runs on the UI thread after this
				// handler returns.
				_encryptionStatus = getEncryptionStatus();
				showStatus();//this will invoke the attempt to move to next step
					//if it is possible
				this.BeginInvoke(new Action(StartCountingItemsToEncrypt));
			}
		}

		private void backgroundWorker1_CountingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A result that is not ItemsCounts keeps the previous counts, and those are displayed
			// again.
			if (e.Result is ItemsCounts)
				_encryptionStatus.Counts = e.Result as ItemsCounts;
			showItemsCounts();
			this.Cursor = Cursors.Default;
		}

		private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// The worker rounds the percentage and clamps batch progress at 100. The label is
			// replaced by the Table text of each report, which is the lowercased procedure name
			// during batches.
			progressBar1.Value = e.ProgressPercentage;
			if (e.UserState is EncryptionProgressStatus)
			{
				EncryptionProgressStatus status = e.UserState as EncryptionProgressStatus;
				lblEncryptionStatus.Text =
					status.Table;
			}
		}


		#endregion
		private void btnCancelEncryption_Click(object sender, EventArgs e)
		{
			// Only sets the flag; the worker stops after its current batch.
			setCancelRequest();
		}

		/// <summary>
		/// Designer layout. It also wires DoWork, ProgressChanged and the encryption completion
		/// handler, which the Start methods later swap.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnRunEncryption = new Button();
			this.lblStartEncryptionDescription = new Label();
			this.progressBar1 = new ProgressBar();
			this.lblDescription = new Label();
			this.lblStartEncryptionTitle = new Label();
			this.btnCancelEncryption = new Button();
			this.backgroundWorker1 = new BackgroundWorker();
			this.lblEncryptionStatus = new Label();
			this.pbStatus = new PictureBox();
			this.pictureBox1 = new PictureBox();
			this.lblTitle = new AVGradientPanel();
			((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnRunEncryption
			// 
			this.btnRunEncryption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnRunEncryption.BackColor = SystemColors.ButtonFace;
			this.btnRunEncryption.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnRunEncryption.ForeColor = Color.Black;
			this.btnRunEncryption.Location = new Point(453, 113);
			this.btnRunEncryption.Name = "btnRunEncryption";
			this.btnRunEncryption.Size = new Size(114, 29);
			this.btnRunEncryption.TabIndex = 65;
			this.btnRunEncryption.Text = "Spustit šifrování";
			this.btnRunEncryption.UseVisualStyleBackColor = false;
			this.btnRunEncryption.Click += new EventHandler(this.btnRunEncryption_Click);
			// 
			// lblStartEncryptionDescription
			// 
			this.lblStartEncryptionDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblStartEncryptionDescription.BackColor = Color.Transparent;
			this.lblStartEncryptionDescription.Location = new Point(33, 126);
			this.lblStartEncryptionDescription.Name = "lblStartEncryptionDescription";
			this.lblStartEncryptionDescription.Padding = new Padding(0, 6, 0, 0);
			this.lblStartEncryptionDescription.Size = new Size(414, 36);
			this.lblStartEncryptionDescription.TabIndex = 68;
			this.lblStartEncryptionDescription.Text = "Šifrování může trvat několik minut.\r\n";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.progressBar1.Location = new Point(36, 197);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(411, 29);
			this.progressBar1.TabIndex = 70;
			this.progressBar1.Visible = false;
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = Color.Transparent;
			this.lblDescription.Location = new Point(33, 33);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new Padding(0, 6, 0, 0);
			this.lblDescription.Size = new Size(534, 61);
			this.lblDescription.TabIndex = 68;
			this.lblDescription.Text = "Budou zašifrovány osobní údaje v adresách a zákaznických účtech.";
			// 
			// lblStartEncryptionTitle
			// 
			this.lblStartEncryptionTitle.AutoSize = true;
			this.lblStartEncryptionTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblStartEncryptionTitle.Location = new Point(33, 113);
			this.lblStartEncryptionTitle.Name = "lblStartEncryptionTitle";
			this.lblStartEncryptionTitle.Size = new Size(105, 13);
			this.lblStartEncryptionTitle.TabIndex = 71;
			this.lblStartEncryptionTitle.Text = "Spusťte šifrování";
			// 
			// btnCancelEncryption
			// 
			this.btnCancelEncryption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnCancelEncryption.BackColor = SystemColors.ButtonFace;
			this.btnCancelEncryption.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.btnCancelEncryption.ForeColor = Color.Black;
			this.btnCancelEncryption.Location = new Point(455, 197);
			this.btnCancelEncryption.Name = "btnCancelEncryption";
			this.btnCancelEncryption.Size = new Size(114, 29);
			this.btnCancelEncryption.TabIndex = 65;
			this.btnCancelEncryption.Text = "Přerušit";
			this.btnCancelEncryption.UseVisualStyleBackColor = false;
			this.btnCancelEncryption.Visible = false;
			this.btnCancelEncryption.Click += new EventHandler(this.btnCancelEncryption_Click);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// lblEncryptionStatus
			// 
			this.lblEncryptionStatus.AutoSize = true;
			this.lblEncryptionStatus.Location = new Point(33, 178);
			this.lblEncryptionStatus.Name = "lblEncryptionStatus";
			this.lblEncryptionStatus.Size = new Size(85, 13);
			this.lblEncryptionStatus.TabIndex = 74;
			this.lblEncryptionStatus.Text = "Zbývá zašifrovat";
			// 
			// pbStatus
			// 
			this.pbStatus.Image = global::WizardModule.Properties.Resources.ok;
			this.pbStatus.Location = new Point(14, 113);
			this.pbStatus.Name = "pbStatus";
			this.pbStatus.Size = new Size(19, 29);
			this.pbStatus.TabIndex = 75;
			this.pbStatus.TabStop = false;
			this.pbStatus.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
			this.pictureBox1.Location = new Point(456, 174);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(136, 146);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 64;
			this.pictureBox1.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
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
			this.lblTitle.Location = new Point(14, 14);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Resizable = false;
			this.lblTitle.Size = new Size(553, 16);
			this.lblTitle.TabIndex = 69;
			this.lblTitle.Text = "Šifrování osobních údajů";
			this.lblTitle.TextMargin = new Padding(0);
			this.lblTitle.ThemesEnabled = true;
			this.lblTitle.VerticalStringAlignment = StringAlignment.Center;
			// 
			// EncryptionPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pbStatus);
			this.Controls.Add(this.lblEncryptionStatus);
			this.Controls.Add(this.lblStartEncryptionTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStartEncryptionDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnCancelEncryption);
			this.Controls.Add(this.btnRunEncryption);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.progressBar1);
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Name = "EncryptionPage";
			this.Size = new Size(592, 320);
			this.Load += new EventHandler(this.WizardPageStart_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}


		/// <summary>
		/// UserState attached to each progress report; the progress handler reads only Table.
		/// </summary>
		class EncryptionProgressStatus
		{
			public int Current { get; private set; }
			public int MaxValue { get; private set; }
			public string Table { get; private set; }
			public EncryptionProgressStatus(int current, int maxValue, string table)
			{
				Current = current;
				MaxValue = maxValue;
				Table = table;
			}
		}

		/// <summary>
		/// Chooses the bitEncrypted filter in getItemsCountForEncryption; BOTH applies none.
		/// </summary>
		enum EnumItemEncryptionStatus
		{
			NOT_ENCRYPTED,
			ENCRYPTED,
			BOTH
		}

		/// <summary>
		/// Snapshot of the status row. UNKNOWN remains only when the read failed, and Counts starts
		/// empty with Result false until a count completes.
		/// </summary>
		class EncryptionStatus
		{
			public Exception Error;
			public bool Result = false;
			public EnumEncryptionStatus Status = EnumEncryptionStatus.UNKNOWN;
			public bool IsActive = false;
			public bool WasBackup = false;
			public ItemsCounts Counts= new ItemsCounts();

			public enum EnumEncryptionStatus
			{
				UNKNOWN,
				NOT_ENCRYPTED,
				NOT_FINISHED,
				FINISHED
			}
		}

		/// <summary>
		/// Outcome of one encryption run: Cancel marks a user stop and Error a failure, both with
		/// Result false.
		/// </summary>
		class EncryptionResult
		{
			public Exception Error;
			public bool Cancel { get; set; }
			public bool Result = false;
			public int AccountsCount = 0;
			public int AddressesCount = 0;
			public int SubjectOptionalFieldsCount = 0;
			public int TotalAccountsCount = 0;
			public int TotalAddressesCount = 0;
			public int TotalSubjectOptionalFieldsCount = 0;
		}

		/// <summary>
		/// Per-table totals and encrypted counts from one counting pass. The remaining and sum
		/// properties are computed on each read from the six separately queried values.
		/// </summary>
		class ItemsCounts
		{
			public Exception Error;
			public bool Result = false;
			public int AccountsTotal = 0;
			public int AccountsEncrypted = 0;
			public int AccountsRemainsToEncrypt
			{
				get
				{
					return AccountsTotal - AccountsEncrypted;
				}
			}
			public int AddressesTotal = 0;
			public int AddressesEncrypted = 0;
			public int AddressesRemainsToEncrypt
			{
				get
				{
					return AddressesTotal - AddressesEncrypted;
				}
			}
			public int OptFieldsTotal = 0;
			public int OptFieldsEncrypted = 0;
			private int OptFieldsRemainsToEncrypt
			{
				get
				{
					return OptFieldsTotal - OptFieldsEncrypted;
				}
			}

			public int RemainsToEncryptSum
			{
				get
				{
					return AccountsRemainsToEncrypt + AddressesRemainsToEncrypt + OptFieldsRemainsToEncrypt;
				}
			}
			public int TotalSum
			{
				get
				{
					return AccountsTotal + AddressesTotal + OptFieldsTotal;
				}
			}
			public int FinishedSum
			{
				get
				{
					return AccountsEncrypted + AddressesEncrypted + OptFieldsEncrypted;
				}
			}
		}

		/// <summary>
		/// Thrown in doEncryptTable only to unwind out of the batch loop and the remaining table
		/// calls to the handler in doRunEncryption.
		/// </summary>
		class ECancelRequested : Exception
		{
			public ECancelRequested()
				: base()
			{
			}
		}
	}
}
