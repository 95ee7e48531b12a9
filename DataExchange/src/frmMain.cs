/*
 * Runs one data exchange in a window and reports how it ended. The constructor reads the settings
 * and the command-line parameters. It may also show a dialog for choosing an inShop3 source, and
 * any failure only sets ExitImmediately. On Shown the form then closes, waits for manually typed
 * parameters, or calls RunDataExchange. That method builds the controller, wires its events to
 * handlers that fill and mark the action list, move the progress bar and report errors, and starts
 * it. When the exchange finishes, PerformCleanupOnExchangeEnd sets DataExchangeInfo.ExitCode,
 * restores the buttons, shows a closing message and may close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.FileLog;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Main window of the exchange; the constructor must complete before Shown fires, because Shown
	/// acts on ExitImmediately and _CmdLineParams.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region deklarace

		/// <summary>
		/// Stays null until the first RunDataExchange call; the cancel and closing handlers check
		/// for null before using it.
		/// </summary>
		private ExchangeController Exchanger;
		private ExchangeParams cmdlineParams;

		/// <summary>
		/// Built with the client panel. Its Params decide whether handlers show message boxes, and
		/// cleanup disposes it before the closing message.
		/// </summary>
		private ExecutorsManager _ExecutorsManager;
		private ExchangeFileNames _ExchangeFileNames;
		private DataExchangeSettings _Settings;
		/// <summary>
		/// Parsed either from the override string in the ini file or from the real args; Shown
		/// passes it to RunDataExchange in automatic mode.
		/// </summary>
		private ExchangeParams _CmdLineParams;

		/// <summary>
		/// Set by ActionStarted and cleared by ActionFinished, so it is non-null only while a list
		/// entry carries the "-&gt; " marker.
		/// </summary>
		protected EntityEvent_EventArgs<ExchangeAction_Base> _CurrentAction = null;
		/// <summary>
		/// Set after any exception event, even when the box was suppressed; the final summary for
		/// WARNING, ERROR and CANCELED is then skipped.
		/// </summary>
		protected bool _ErrorMessageDisplayed = false;
		private Designer.Languages.LanguageManager _LanguageManager;

		private System.Windows.Forms.Panel pnlMessage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlButtonsActions;
		private System.Windows.Forms.Panel pnlExchangeClient;
		private System.Windows.Forms.ListBox lbActions;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbManualParams;
		private System.Windows.Forms.CheckBox cbAutoClose;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.ProgressBar pbTotalProgress;
		/// <summary>
		/// Its 30000 ms interval is set in InitializeComponent; it runs only while one of the timed
		/// message boxes is open.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region konstruktory a destruktory

		public string[] args;
		/// <summary>
		/// Set when the settings path is shown through a command-line flag, when the inShop3 dialog
		/// is not confirmed, or when the constructor fails.
		/// </summary>
		public bool ExitImmediately = false;

		/// <summary>
		/// All setup runs inside one try, so a failure at any step is shown and turns into
		/// ExitImmediately instead of escaping from the constructor.
		/// </summary>
		public frmMain(string[] args)
		{
			try
			{
				// The file log is created by a field initializer, which runs before this body, so
				// logging already works here.
				log("--------- APP START ----------");
				this.FormClosed += frmMain_FormClosed;


				// temporary code, end when project data exchange will be properly ported to new laguage management

				_ExchangeFileNames = new ExchangeFileNames(Application.StartupPath);
				// The settings file location is derived from the application startup directory.
				_Settings = new DataExchangeSettings(_ExchangeFileNames.DataExchangeSettings_Ini);
				_LanguageManager = new Designer.Languages.LanguageManager();
				// The language folder is a sibling of the executable's folder; for an executable
				// in app\bin it becomes app\bin\..\languages.
				_LanguageManager.LanguageDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Path.Combine("..", "languages"));
				_LanguageManager.LoadLanguages();
				// The culture is fixed; getText falls back to the built-in Czech text for any key
				// this language lacks.
				_LanguageManager.SelectLanguage("cs-CZ");

				// end of temporary code

				InitializeComponent();

				cbAutoClose.Checked = _Settings.AutoCloseWindow;
				// With the override enabled, the ini string is parsed and the real args are
				// ignored.
				if (_Settings.OverrideCommandlineArguments)
				{
					_CmdLineParams = new ExchangeParams(_Settings.OverridenCommandlineArguments);
					if (_Settings.ManualRun) tbManualParams.Text = _Settings.OverridenCommandlineArguments;
				}
				else
				{
					_CmdLineParams = new ExchangeParams(args);
					// Each argument is wrapped in quotes so the text box can be parsed back by
					// btnRun_Click; args {a, "b c"} give "a" "b c", and no args give "".
					if (_Settings.ManualRun) tbManualParams.Text = "\"" + String.Join("\" \"", args) + "\"";
				}
				// Either flag shows the path, but only the command-line flag stops the run; the
				// ini flag alone lets the exchange continue.
				if (_Settings.ShowSettingsPath || _CmdLineParams.ShowSettingsPath)
				{
					MessageBox.Show("Cesta k souboru s nastavením: \n\r" + _ExchangeFileNames.DataExchangeSettings_Ini, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					if (_CmdLineParams.ShowSettingsPath) ExitImmediately = true;
				}
				
				// The source dialog appears only in automatic mode, and only when nothing has
				// already asked to exit.
				if (!ExitImmediately && (!_Settings.ManualRun) && _CmdLineParams.ImportFromInShop3)
				{
					// The bottom panel with the action list, progress bar and buttons is taken off
					// the form; DoEvents repaints it before the modal dialog opens.
					this.Controls.Remove(pnlButtonsActions);
					Application.DoEvents();
					frmSelectInShop3Dir z = new frmSelectInShop3Dir();
					z.DesignerPath = _Settings.SelectedDesignerPath;
					z.ShopKey = _Settings.SelectedShopKey;
					z.ImportCatalogue = _Settings.ImportCatalogue;
					z.ImportCustomers = _Settings.ImportCustomers;
					z.ImportOrders = _Settings.ImportOrders;
					z.ImportMode = _Settings.ImportMode;
					z.IgnoreDesignerVersionCheck = _Settings.IgnoreDesignerVersionCheck;
					// On OK the choices are written back into _Settings, which later reaches both
					// ExecutorsManager and the controller; any other result ends the run.
					DialogResult aa = z.ShowDialog();
					if (aa == System.Windows.Forms.DialogResult.OK)
					{
						_Settings.SelectedDesignerPath = z.DesignerPath;
						_Settings.SelectedShopKey = z.ShopKey;
						_Settings.ImportCatalogue = z.ImportCatalogue;
						_Settings.ImportCustomers = z.ImportCustomers;
						_Settings.ImportOrders = z.ImportOrders;
						_Settings.ImportMode = z.ImportMode;
						z.Dispose();
					}
					else
					{
						z.Dispose();
						ExitImmediately = true;
					}
				}

			}
			catch (CommandlineArgumentValueException ex)
			{
				// This catch comes before the general one so the message can name the parameter
				// and its value; "{0}" and "{1}" take ParamName and ParamValue.
				ExitImmediately = true;
				string Message = getText("errInvalidParameterValue", "Chybná hodnota parametru {0}: \"{1}\"");
				ShowErrorMessageBox(String.Format(Message, ex.ParamName, ex.ParamValue));
			}
			catch (UserMessageException ex)
			{
				ExitImmediately = true;
				ShowErrorMessageBox(ex.Message);
			}
			catch (System.Exception ex)
			{
				ExitImmediately = true;
				string Message = getText("errApplicationException", "V aplikaci nastala výjimka:");
				// The exception text and stack trace are joined with no separator between them.
				ShowErrorMessageBox(Message + " " + ex.Message + ex.StackTrace);
			}			
		}




		/// <summary>
		/// Looks up "DataExchange." plus key in the "Exchanges" section; "captionError" becomes
		/// "DataExchange.captionError". A null manager or an empty value returns def.
		/// </summary>
		private string getText(string key, string def)
		{
			if (_LanguageManager == null) return def;
			string value = _LanguageManager.GetString("Exchanges", "DataExchange." + key);
			if (string.IsNullOrEmpty(value)) return def;
			return value;
		}

		private void ShowErrorMessageBox(string Message)
		{
			// While a box is open, timer1 runs; if nobody answers within its 30000 ms interval,
			// timer1_Tick ends the application, so an unattended run never hangs on a modal
			// dialog. An error raised before InitializeComponent has no timer1, and its box waits.
			if (timer1 != null) timer1.Start();
			string Caption = getText("captionError", "Chyba");
			log("showing error: " + Message);
			System.Windows.Forms.MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			if (timer1 != null) timer1.Stop();
		}

		/// <summary>
		/// Unlike ShowErrorMessageBox this does not check timer1, so it may be called only after
		/// InitializeComponent.
		/// </summary>
		private void ShowInfoMessageBox(string Message)
		{
			timer1.Start();
			log("showing info: " + Message);
			System.Windows.Forms.MessageBox.Show(Message, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			timer1.Stop();
		}

		private void ShowWarningMessageBox(string Message)
		{
			string Caption = getText("captionWarning", "Upozornění");
			timer1.Start();
			log("showing warning: " + Message);
			System.Windows.Forms.MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			timer1.Stop();
		}

		/// <summary>
		/// Disables Run and Close and enables Cancel; DoEvents repaints them before any pause box
		/// or setup work.
		/// </summary>
		public void RunDataExchange(ExchangeParams Params)
		{
			btnRun.Enabled = false;
			btnClose.Enabled = false;
			btnCancel.Enabled = true;

			Application.DoEvents();

			// The controller is built only on the first call; once Exchanger exists, a later call
			// only changes the buttons.
			if (Exchanger == null)
			{
				// This pause box starts no timer, so it waits for the user however long it takes.
				if (_Settings.PauseOnStart)
				{
					string msg = getText("msgProgramStoppedBySetting", "Na základě nastavení DataExchangeSettings.ini byl program pozastaven. Pro pokračování stiskněte OK.");
					string cap = getText("captionProgramStoppedBySetting", "Pauza před začátkem.");
					log("showing message: " + msg);
					System.Windows.Forms.MessageBox.Show(msg, cap);
				}

				// The manager and the controller get the same client panel, and the controller
				// also gets the file log.
				_ExecutorsManager = new ExecutorsManager(pnlExchangeClient, _ExchangeFileNames, _Settings, Params);
				Exchanger = new ExchangeController(Params, _Settings, _ExchangeFileNames, _ExecutorsManager, this.pnlExchangeClient, _fileLog);
				// Every handler is attached before RunAsynchronously, so no event raised after the
				// start is missed.
				Exchanger.Exception += new EventHandler<Exception_EventArgs>(Exchanger_Exception);
				Exchanger.ActionListCreated += new EventHandler<ExchangeManager.ActionListCreated_EventArgs>(Exchanger_ActionListCreated);
				Exchanger.ExchangeStarted += new EventHandler(Exchanger_ExchangeStarted);
				Exchanger.ExchangeFinished += new EventHandler(Exchanger_ExchangeFinished);
				Exchanger.ActionStarted += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Exchanger_ActionStarted);
				Exchanger.ActionFinished += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Exchanger_ActionFinished);
				Exchanger.Progress += new EventHandler<ProcessingProgress_EventArgs>(Exchanger_Progress);

				// Set before the start so that the first cleanup call restores the UI.
				_CleanupNecessary = true;
				log("calling Exchanger.RunAsynchronously");
				Exchanger.RunAsynchronously();
			}
		}


		#endregion

		#region éventy

		/// <summary>
		/// The log file is log.txt in the per-user local application data folder.
		/// </summary>
		private FileLog _fileLog = new FileLog(System.IO.Path.Combine(Application.LocalUserAppDataPath, "log.txt"), 3000, LoggingPriority.None, 5000000);

		private void log(System.Exception ex)
		{
			// Exceptions are written at VeryHigh priority; plain messages use the writer's
			// default.
			if (_fileLog != null) _fileLog.Write(ex, LoggingPriority.VeryHigh);
		}

		private void log(string message)
		{
			if (_fileLog != null) _fileLog.Write(message);
		}

		/// <summary>
		/// Always logs. The box, with the stack trace only for unknown exceptions, appears unless
		/// messages are suppressed. The current list entry is then closed by passing its stored
		/// args to Exchanger_ActionFinished.
		/// </summary>
		private void Exchanger_Exception(object sender, Exception_EventArgs e)
		{
			log(e.Exception);
			if (!_ExecutorsManager.Params.SuppressErrorMessages)
			{
				timer1.Start();
				if (e.UnknownException)
				{
					string Message = getText("errApplicationException", "V aplikaci došlo k výjimce:\n\r");
					System.Windows.Forms.MessageBox.Show(Message + " " + e.Exception.Message + e.Exception.StackTrace, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else System.Windows.Forms.MessageBox.Show(e.Exception.Message, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Error);
				timer1.Stop();
			}
			_ErrorMessageDisplayed = true;
			if (this._CurrentAction != null) Exchanger_ActionFinished(this, this._CurrentAction);
		}

		private void Exchanger_Progress(object sender, ProcessingProgress_EventArgs e)
		{
			// Assigned directly, so e.Progress must lie within the bar's Minimum..Maximum (0..100
			// by default) or ProgressBar throws.
			pbTotalProgress.Value = e.Progress;
		}

		/// <summary>
		/// Entity.ID is used as the list index, so IDs must match the positions filled in by
		/// ActionListCreated; the three-character "-&gt; " prefix marks the running action.
		/// </summary>
		private void Exchanger_ActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
		{
			log("ActionStarted event fired for " + e.Entity.ID);
			lbActions.Items[e.Entity.ID] = "-> " + (string)lbActions.Items[e.Entity.ID];
			this._CurrentAction = e;
		}

		/// <summary>
		/// Acts only when the finished entity is the current one. The first three characters
		/// ("-&gt; ") are stripped and a status is appended, so "-&gt; Export" becomes "Export
		/// OK". _CurrentAction is cleared even when the IDs differ.
		/// </summary>
		private void Exchanger_ActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
		{
			log("ActionFinished event fired for " + e.Entity.ID);
			if (_CurrentAction != null)
			{
				if (e.Entity.ID == _CurrentAction.Entity.ID)
				{
					switch (e.Entity.Result)
					{
						case EntityProcessingResult.SUCCESS: lbActions.Items[e.Entity.ID] = ((string)lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   OK"; break;
						case EntityProcessingResult.CANCELED: lbActions.Items[e.Entity.ID] = ((string)lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   ZRUŠENO"; break;
						// Every result other than SUCCESS and CANCELED, including WARNING, is
						// shown as an error.
						default: lbActions.Items[e.Entity.ID] = ((string)lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   CHYBA!"; break;
					}
				}
				this._CurrentAction = null;
			}
		}

		/// <summary>
		/// Rebuilds the list in the order of ActionList, one Description per action; a null list
		/// leaves it empty.
		/// </summary>
		private void Exchanger_ActionListCreated(object sender, ExchangeManager.ActionListCreated_EventArgs Args)
		{
			log("ActionListCreated event fired");
			this.lbActions.Items.Clear();
			if (Args.ActionList != null)
			{
				foreach (ExchangeAction_Base ExchAction in Args.ActionList)
				{
					this.lbActions.Items.Add(ExchAction.Description);
				}
			}
		}

		private void Exchanger_ExchangeStarted(object sender, System.EventArgs e)
		{
			log("ExchangeStarted event fired");
			tbManualParams.Enabled = false;
			Application.DoEvents();
		}

		private void Exchanger_ExchangeFinished(object sender, System.EventArgs e)
		{
			log("ExchangeFinished event fired");
			// Messages from cleanup are allowed unless the parameters suppress error messages.
			PerformCleanupOnExchangeEnd(!_ExecutorsManager.Params.SuppressErrorMessages);
		}

		/// <summary>
		/// The lock serializes callers. ExitCode is written only when no earlier code set it; NA
		/// and PROCESSING_DID_NOT_START map to ERROR, NO_ENTITIES_TO_RUN maps to NOWORK, and any
		/// unlisted result leaves it empty.
		/// </summary>
		public void PerformCleanupOnExchangeEnd(bool ErrorMessageBoxAllowed)
		{
			log("PerformCleanupOnExchangeEnd start");
			lock (_CleanupLockObject)
			{
				if (!DataExchangeInfo.ExitCode.HasValue)
				{
					switch (Exchanger.Result)
					{
						case EntityProcessingResult.CANCELED:
							DataExchangeInfo.ExitCode = ExitCodeEnum.CANCELLED;
							break;
						case EntityProcessingResult.ERROR:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.NA:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.NO_ENTITIES_TO_RUN:
							DataExchangeInfo.ExitCode = ExitCodeEnum.NOWORK;
							break;
						case EntityProcessingResult.PROCESSING_DID_NOT_START:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.SUCCESS:
							DataExchangeInfo.ExitCode = ExitCodeEnum.SUCCESS;
							break;
						case EntityProcessingResult.WARNING:
							DataExchangeInfo.ExitCode = ExitCodeEnum.WARNING;
							break;

					}
				}

				// The flag is cleared inside the lock, so the UI part runs once for each exchange
				// that was started.
				if (_CleanupNecessary)
				{
					_CleanupNecessary = false;
					tbManualParams.Enabled = true;
					this.btnCancel.Enabled = false;
					this.btnClose.Enabled = true;
					switch (Exchanger.Result)
					{
						case EntityProcessingResult.SUCCESS:
							pbTotalProgress.ForeColor = System.Drawing.Color.Green;
							break;
						case EntityProcessingResult.ERROR:
							pbTotalProgress.ForeColor = System.Drawing.Color.Red;
							break;
						case EntityProcessingResult.NA:
							break;
						default:
							pbTotalProgress.ForeColor = System.Drawing.Color.Orange;
							break;
					}
					Application.DoEvents();

					_ExecutorsManager.Dispose();

					switch (Exchanger.Result)
					{
						case EntityProcessingResult.SUCCESS:
							if (Exchanger.Params.ImportFromInShop3)
							{
								if (!_ExecutorsManager.SuppressErrorMessage)
								{
									ShowInfoMessageBox("Import dat z prodejny inShop3 byl úspěšně dokončen.");
								}
							}
							break;
						case EntityProcessingResult.WARNING:
						case EntityProcessingResult.ERROR:
							// WARNING and ERROR share one branch. When a protocol file exists, a
							// Yes/No box with no timeout offers the ProtocolForm; without one, a
							// plain box appears only if ErrorMessageBoxAllowed.
							if ((!_ExecutorsManager.Params.SuppressErrorMessages) && (!_ErrorMessageDisplayed))
							{
								if (!String.IsNullOrEmpty(Exchanger.ProtocolFileName))
								{
									string msg;
									if (Exchanger.Params.ImportFromInShop3)
									{
										if (Exchanger.Result == EntityProcessingResult.ERROR)
											msg = "Import z inShop3 se nezdařil. Chcete zobrazit protokol ?";
										else
											msg = "Import z inShop3 byl dokončen s chybami. Chcete zobrazit protokol ?";
									}
									else
									{
										if (Exchanger.Result == EntityProcessingResult.ERROR)
											msg = getText("msgExchangeFailed", "Datová výměna se nezdařila. Chcete zobrazit protokol ?");
										else
											msg = getText("msgExchangedFinishedWithErrors", "Datová výměna byla dokončena s chybami. Chcete zobrazit protokol ?");
									}

									if (MessageBox.Show(this, msg, "DataExchange",
													MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
									{
										ProtocolForm frm = new ProtocolForm(_LanguageManager);
										frm.ProtocolFile = Exchanger.ProtocolFileName;
										frm.ShowDialog(this);
										frm.Dispose();
										frm = null;
									}
								}
								else
								{
									if (ErrorMessageBoxAllowed)
									{
										string msg;
										if (Exchanger.Params.ImportFromInShop3)
											msg = "Import dat z prodejny inShop3 byl neúspěšný.";
										else
											msg = getText("msgExchangeFailedNoProtocol", "Datová výměna byla neúspěšná.");
										ShowErrorMessageBox(msg);
									}
								}

							}
							break;
						case EntityProcessingResult.NA:
							break;
						case EntityProcessingResult.CANCELED:
							// A cancelled run is reported unless the manager suppresses messages
							// or an error box has already appeared.
							if (!_ExecutorsManager.SuppressErrorMessage &&
								 !_ErrorMessageDisplayed)
							{
								if (Exchanger.Params.ImportFromInShop3)
									ShowWarningMessageBox("Import dat z prodejny inShop3 byl přerušen.");
								else
									ShowWarningMessageBox(getText("msgExchangeCancelled", "Datová výměna byla přerušena."));
							}
							break;
					}

					// Closing goes through the same path as the Close button, so FormClosing can
					// still cancel it while the controller reports Running.
					if (_Settings.AutoCloseWindow || _ExecutorsManager.Params.SuppressErrorMessages) btnClose_Click(this, EventArgs.Empty);
				}
			}
		}

		protected object _CleanupLockObject = new object();

		protected bool _CleanupNecessary = false;

		private void clientControl_ActionCompleted(ResultData target)
		{
		}

		/// <summary>
		/// The edited text is parsed as one parameter string, the same format the constructor
		/// writes into the box.
		/// </summary>
		private void btnRun_Click(object sender, EventArgs e)
		{
			RunDataExchange(new ExchangeParams(tbManualParams.Text));
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			log("MainForm_Shown start");
			// Closing here instead of in the constructor lets the handle exist and FormClosed
			// record DataExchangeInfo.CloseReason.
			if (ExitImmediately)
			{
				log("MainForm_Shown: ExitImmediately, calling Close");
				Close();
			}
			else
			{
				if (this._Settings.ManualRun)
				{
					log("MainForm_Shown: manual run");
					tbManualParams.Visible = true;
					btnRun.Visible = true;
				}
				else
				{
					log("MainForm_Shown: calling RunDataExchange");
					RunDataExchange(_CmdLineParams);
				}
			}
		}

		private void RunNextStep()
		{
		}

		/// <summary>
		/// Only true has an effect, enabling Close; false leaves the buttons as they are.
		/// </summary>
		private void SetFinishEnabled(bool value)
		{
			if (value)
			{
				CloseWindowBySetting();
			}
		}

		private void CloseWindowBySetting()
		{
			btnClose.Enabled = true;
		}

		/// <summary>
		/// Asks the running exchange to stop; the actions end as cancelled.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (Exchanger != null && Exchanger.Running)
				Exchanger.Cancel();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private string CreateJoinedXML()
		{
			Boolean Success = true;
			XmlDocument ResultDoc = new XmlDocument();
			ResultDoc.LoadXml("<?xml version=\"1.0\" encoding=\"Windows-1250\"?><EXPORT>\r\n</EXPORT>");
			string path = null;
			if (Success)
			{
				try
				{
					path = GetManagerTempFileName("upload_cfg.xml");
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					if (File.Exists(path))
					{
						string BackupPath = path + ".bak";
						if (File.Exists(BackupPath)) File.Delete(BackupPath);
						File.Move(path, BackupPath);
					}
					ResultDoc.Save(path);
				}
				catch (Exception)
				{
					Success = false;
				}
			}
			if (Success)
				return path;
			else return null;
		}

		/// <summary>
		/// Copies each top-level child of the source root into the result root unless a child with
		/// that name is already there, so the first node of a name wins. Returns false when loading
		/// fails or either root is missing.
		/// </summary>
		private bool JoinXML(XmlDocument ResultXML, string SourceXMLFileName)
		{
			bool result = false;
			XmlDocument SourceXML = new XmlDocument();
			try
			{
				SourceXML.Load(SourceXMLFileName);
				if (SourceXML.DocumentElement != null && ResultXML.DocumentElement != null)
				{
					foreach (XmlNode SourceNode in SourceXML.DocumentElement.ChildNodes)
					{
						// The node name is used as an XPath relative to the result root, which
						// matches direct children of that name.
						if (ResultXML.DocumentElement.SelectSingleNode(SourceNode.Name) == null)
						{
							XmlNode node = ResultXML.ImportNode(SourceNode, true);
							ResultXML.DocumentElement.AppendChild(node);
						}
					}
					result = true;
				}
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}

		private string GetManagerTempFileName(string FileName)
		{
			return Path.Combine(GetManagerTempDir(), FileName);
		}

		private string GetManagerTempDir()
		{
			return Path.Combine(Path.GetTempPath(), "Manager");

		}

		private string GetFilePathInExchangeClient(string FileName)
		{
			// Resolves the file under the ExchangeClient folder below InshopInstaller.GetRoot().
			return Path.Combine(Path.Combine(InshopInstaller.GetRoot(), "ExchangeClient"), FileName);
		}

		private void RunServerDataExchange()
		{
		}

		private void cbAutoClose_CheckedChanged(object sender, EventArgs e)
		{
			_Settings.AutoCloseWindow = cbAutoClose.Checked;
		}

		private void lbActions_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// While the controller reports Running, the close is refused and a cancel is requested;
		/// the form closes on a later close request.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (Exchanger != null)
			{
				if (Exchanger.Running)
				{
					Exchanger.Cancel();
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Stores the close reason for DataExchangeInfo. The PauseOnEnd box has no timer, so it
		/// waits for the user.
		/// </summary>
		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			DataExchangeInfo.CloseReason = new Nullable<System.Windows.Forms.CloseReason>(e.CloseReason);
			log("frmMain_FormClosed");
			if (_Settings.PauseOnEnd)
			{
				string msg = getText("msgProgramStoppedBySetting", "Na základě nastavení DataExchangeSettings.ini byl program pozastaven. Pro pokračování stiskněte OK.");
				string cap = getText("captionProgramStoppedBeforeEnd", "Pauza před ukončením.");
				MessageBox.Show(msg, cap);
			}
		}

		/// <summary>
		/// Fires only when a timed box stays unanswered for the full interval; Application.Exit
		/// ends the message loop with the box still open.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			log("Timeout elapsed after showing dialog, exiting");
			Application.Exit();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Besides the layout, this hides the manual parameter box, the Run button and the
		/// auto-close check box, disables Cancel, sets the 30-second timer, and wires Shown and
		/// FormClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMessage = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlButtonsActions = new System.Windows.Forms.Panel();
			this.pbTotalProgress = new System.Windows.Forms.ProgressBar();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbManualParams = new System.Windows.Forms.TextBox();
			this.cbAutoClose = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.lbActions = new System.Windows.Forms.ListBox();
			this.pnlExchangeClient = new System.Windows.Forms.Panel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.pnlMessage.SuspendLayout();
			this.pnlButtonsActions.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMessage
			// 
			this.pnlMessage.BackColor = System.Drawing.SystemColors.Info;
			this.pnlMessage.Controls.Add(this.label1);
			this.pnlMessage.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.pnlMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlMessage.Location = new System.Drawing.Point(0, 0);
			this.pnlMessage.Name = "pnlMessage";
			this.pnlMessage.Size = new System.Drawing.Size(647, 28);
			this.pnlMessage.TabIndex = 12;
			this.pnlMessage.UseWaitCursor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Čekejte, provádí se datová výměna se Quaretix inShop 4 Managerem.";
			this.label1.UseWaitCursor = true;
			// 
			// pnlButtonsActions
			// 
			this.pnlButtonsActions.Controls.Add(this.pbTotalProgress);
			this.pnlButtonsActions.Controls.Add(this.pnlButtons);
			this.pnlButtonsActions.Controls.Add(this.lbActions);
			this.pnlButtonsActions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtonsActions.Location = new System.Drawing.Point(0, 480);
			this.pnlButtonsActions.Margin = new System.Windows.Forms.Padding(5);
			this.pnlButtonsActions.Name = "pnlButtonsActions";
			this.pnlButtonsActions.Size = new System.Drawing.Size(647, 128);
			this.pnlButtonsActions.TabIndex = 8;
			// 
			// pbTotalProgress
			// 
			this.pbTotalProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pbTotalProgress.Location = new System.Drawing.Point(3, 68);
			this.pbTotalProgress.Name = "pbTotalProgress";
			this.pbTotalProgress.Size = new System.Drawing.Size(641, 28);
			this.pbTotalProgress.Step = 1;
			this.pbTotalProgress.TabIndex = 25;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.tbManualParams);
			this.pnlButtons.Controls.Add(this.cbAutoClose);
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Controls.Add(this.btnRun);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 99);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(647, 29);
			this.pnlButtons.TabIndex = 24;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Enabled = false;
			this.btnCancel.Location = new System.Drawing.Point(486, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "Zrušit";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbManualParams
			// 
			this.tbManualParams.Location = new System.Drawing.Point(3, 3);
			this.tbManualParams.Name = "tbManualParams";
			this.tbManualParams.Size = new System.Drawing.Size(107, 20);
			this.tbManualParams.TabIndex = 22;
			this.tbManualParams.Text = "  ";
			this.tbManualParams.Visible = false;
			// 
			// cbAutoClose
			// 
			this.cbAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAutoClose.AutoSize = true;
			this.cbAutoClose.Location = new System.Drawing.Point(355, 6);
			this.cbAutoClose.Name = "cbAutoClose";
			this.cbAutoClose.Size = new System.Drawing.Size(125, 17);
			this.cbAutoClose.TabIndex = 21;
			this.cbAutoClose.Text = "Po dokončení zavřít";
			this.cbAutoClose.UseVisualStyleBackColor = true;
			this.cbAutoClose.Visible = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(567, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(77, 23);
			this.btnClose.TabIndex = 20;
			this.btnClose.Text = "Zavřít";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnRun
			// 
			this.btnRun.Location = new System.Drawing.Point(116, 3);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new System.Drawing.Size(75, 23);
			this.btnRun.TabIndex = 19;
			this.btnRun.Text = "Spustit";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Visible = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// lbActions
			// 
			this.lbActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lbActions.FormattingEnabled = true;
			this.lbActions.Location = new System.Drawing.Point(3, 6);
			this.lbActions.Name = "lbActions";
			this.lbActions.Size = new System.Drawing.Size(641, 56);
			this.lbActions.TabIndex = 23;
			this.lbActions.SelectedIndexChanged += new System.EventHandler(this.lbActions_SelectedIndexChanged);
			// 
			// pnlExchangeClient
			// 
			this.pnlExchangeClient.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlExchangeClient.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlExchangeClient.Location = new System.Drawing.Point(0, 28);
			this.pnlExchangeClient.Margin = new System.Windows.Forms.Padding(5);
			this.pnlExchangeClient.Name = "pnlExchangeClient";
			this.pnlExchangeClient.Size = new System.Drawing.Size(647, 452);
			this.pnlExchangeClient.TabIndex = 14;
			// 
			// timer1
			// 
			this.timer1.Interval = 30000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(647, 608);
			this.Controls.Add(this.pnlExchangeClient);
			this.Controls.Add(this.pnlButtonsActions);
			this.Controls.Add(this.pnlMessage);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "frmMain";
			this.Text = "Quaretix inShop 4 - Datová výměna";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.pnlMessage.ResumeLayout(false);
			this.pnlMessage.PerformLayout();
			this.pnlButtonsActions.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	} // class frmMain;

	/// <summary>
	/// Carries the processed entity; the list handlers read its ID as an index and its Result for
	/// the status text.
	/// </summary>
	public class EntityEvent_EventArgs<ItemType> : System.EventArgs where ItemType : ProcessingEntity
	{
		public ItemType Entity;
		public EntityEvent_EventArgs(ItemType Entity)
		{
			this.Entity = Entity;
		}
	}
}
