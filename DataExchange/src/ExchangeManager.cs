/*
 * Runs one data exchange as a list of actions chosen from the parameters and settings, then merges
 * their protocols and records the outcome. Either an InShop3 import (optionally confirmed in a
 * settings dialog) or the flags of a loaded .OSF file decide which actions go into a
 * ProcessingEntitiesList. Run writes the status files, the base class calls Perform, and Perform
 * builds and runs the list while forwarding its start, finish and progress events. Perform then
 * joins every action's protocol files into one XML file and copies it to the per-mode path.
 * EvaluateResults takes the list's status results and writes the status files again. Errors
 * escaping Run are turned into an Exception event by RunWithoutResult, which keeps the
 * Started/Finished events paired.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using System.IO;

using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Datove prenosovy nastroj - provadeci cast
    /// </summary>
    public class ExchangeManager : ProcessingObjectWithState
    {
        /// <summary>
        /// Optional; both log overloads skip writing when it is null.
        /// </summary>
        private Quaretix.InShop.Misc.FileLog.FileLog _logger;
        #region Items

        /// <summary>
        /// Command-line style parameters; they pick InShop3 import versus .OSF mode and supply
        /// dates, flags and the protocol target path.
        /// </summary>
        protected ExchangeParams _Params;
        /// <summary>
        /// Supplies the joined protocol path and the application path used for the status files.
        /// </summary>
        protected ExchangeFileNames _FileNames;

        protected Control _ParentControl;

        /// <summary>
        /// Stays null until CreateActionList runs inside Perform, which is why HandleCancelRequest
        /// checks it.
        /// </summary>
        protected ProcessingEntitiesList<ExchangeAction_Base> _Actions;

        protected ExecutorsManager _ExecutorsManager;
        protected DataExchangeSettings _Settings;

        /// <summary>
        /// Set by the FireStarted and FireFinished overrides so that RunWithoutResult can fire any
        /// missing half of the pair after an exception.
        /// </summary>
        protected bool _StartedFired;
        protected bool _FinishedFired;
        /// <summary>
        /// Path of the joined protocol once JoinProtocols has written something, otherwise empty;
        /// CopyProtocol does nothing while it is empty.
        /// </summary>
        protected string _ProtocolFileName;
        /// <summary>
        /// Destination for the copy of the joined protocol; it is deleted at the start of every
        /// Perform.
        /// </summary>
        protected string _ProtocolFileNameByMode;

        #endregion

        #region Events

        /// <summary>
        /// Raised by FireException; the event args carry the exception and whether it is to be
        /// treated as unexpected.
        /// </summary>
        public event EventHandler<Exception_EventArgs> Exception;
        /// <summary>
        /// Raised once the actions are in the list and before it runs, so subscribers can attach to
        /// the individual actions.
        /// </summary>
        public event EventHandler<ActionListCreated_EventArgs> ActionListCreated;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionStarted;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionFinished;

        #endregion

        #region Create and destroy, init

        /// <summary>
        /// Starts as a fresh result set, so the status files written in Run before any action runs
        /// reflect its default values; EvaluateResults replaces it with the list's results.
        /// </summary>
        protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();

        public ExchangeManager(
            ExchangeParams Params,
            DataExchangeSettings Settings,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager,
            Quaretix.InShop.Misc.FileLog.FileLog logger) : base()
        {
            _logger = logger;

            _Params = Params;
            _Settings = Settings;
            _FileNames = FileNames;

            _ExecutorsManager = ExecutorsManager;

            _ProtocolFileName = "";
            _ProtocolFileNameByMode = Params.ProtocolFileNameByMode;

            // Stores the textual form of the parameters in DataExchangeInfo and logs it.
            DataExchangeInfo.ExchangeParameters = Params.ToString();

            log("ExchangeParameters: " + DataExchangeInfo.ExchangeParameters);
        }

        /// <summary>
        /// Passes the cancel on to the running action list and then to the base class; before the
        /// list exists nothing is forwarded here, and Perform catches the pending request through
        /// its Cancelling check instead.
        /// </summary>
        protected override void HandleCancelRequest()
        {
            if (_Actions != null)
            {
                _Actions.Cancel();
                base.HandleCancelRequest();
            }
        }

        /// <summary>
        /// Records the request in the base class first, so that Cancelling is already set when the
        /// list is asked to cancel.
        /// </summary>
        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();

            HandleCancelRequest();
        }

        #endregion

        #region Items PROPERTIES

        public string ProtocolFileName
        {
            get { return _ProtocolFileName; }
        }

        #endregion

        #region Running

        /// <summary>
        /// Runs the exchange and reports any failure through the Exception event instead of
        /// throwing. A refused warning dialog is reported as unexpected. Any other exception is
        /// flagged as unexpected unless it is a UserMessageException, and if it came before
        /// FireStarted, Started and then Finished are fired so listeners still see a complete pair.
        /// </summary>
        public void RunWithoutResult()
        {
            try
            {
                Run();
            }
            catch (UserDisapprovedContinuingException E)
            {
                log(E);

                _Result = EntityProcessingResult.ERROR;
                FireException(E, true);
            }
            catch (Exception e)
            {
                log(e);

                if (!_StartedFired)
                    FireStarted();

                _Result = EntityProcessingResult.ERROR;
                FireException(e, !(e is UserMessageException));

                // Finished is fired only when Started was fired and Finished was not, so a failure
                // after normal completion does not fire it twice.
                if (_StartedFired && !_FinishedFired)
                    FireFinished();
            }
        }

        /// <summary>
        /// Stamps the start time into DataExchangeInfo before the base processing begins.
        /// </summary>
        protected override bool StartProcessing()
        {
            log("StartProcessing called");

            DataExchangeInfo.Started = new DateTime?(DateTime.Now);

            return base.StartProcessing();
        }

        /// <summary>
        /// Stamps the finish time into DataExchangeInfo before the base finishing runs.
        /// </summary>
        protected override void FinishProcessing()
        {
            log("FinishProcessing called");

            DataExchangeInfo.Finished = new DateTime?(DateTime.Now);

            base.FinishProcessing();
        }

        /// <summary>
        /// Opens the InShop3 directory dialog prefilled from the settings and returns true only
        /// when the user confirms with OK. On OK the choices are written back into _Settings,
        /// except IgnoreDesignerVersionCheck, which the dialog only reads. The form is disposed on
        /// both paths.
        /// </summary>
        protected bool ShowImportFromInshop3SettingsDialog()
        {
            log("ShowImportFromInshop3SettingsDialog start");

            frmSelectInShop3Dir F = new frmSelectInShop3Dir();

            F.DesignerPath = _Settings.SelectedDesignerPath;
            F.ShopKey = _Settings.SelectedShopKey;
            F.ImportCatalogue = _Settings.ImportCatalogue;
            F.ImportCustomers = _Settings.ImportCustomers;
            F.ImportOrders = _Settings.ImportOrders;
            F.ImportMode = _Settings.ImportMode;
            F.IgnoreDesignerVersionCheck = _Settings.IgnoreDesignerVersionCheck;

            System.Windows.Forms.DialogResult DR = F.ShowDialog();

            if (DR == System.Windows.Forms.DialogResult.OK)
            {
                _Settings.SelectedDesignerPath = F.DesignerPath;
                _Settings.SelectedShopKey = F.ShopKey;
                _Settings.ImportCatalogue = F.ImportCatalogue;
                _Settings.ImportCustomers = F.ImportCustomers;
                _Settings.ImportOrders = F.ImportOrders;
                _Settings.ImportMode = F.ImportMode;

                F.Dispose();

                return true;
            }
            else
            {
                F.Dispose();

                return false;
            }
        }

        /// <summary>
        /// Writes a UTF-8 XML file with a PROTOCOLS root holding the content of every protocol file
        /// of every action, in list order. Readable XML contributes its top-level nodes other than
        /// the declaration (whose node name is "xml"). Text that does not parse is copied as is.
        /// Missing or unreadable files are skipped silently.
        /// </summary>
        protected void JoinProtocols()
        {
            bool fReturn = false;

            // The joined file is overwritten each time, and it is created even when no protocol
            // contributes anything.
            using (StreamWriter JoinedLog = new StreamWriter(_FileNames.ProtocolPath_JoinedLog(), false, System.Text.Encoding.UTF8))
            {
                JoinedLog.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                JoinedLog.WriteLine(@"<PROTOCOLS>");

                // Enumerating _Actions requires CreateActionList to have run, which Perform
                // ensures before calling this method.
                foreach (ExchangeAction_Base EAB in _Actions)
                {
                    foreach (String ProtocolFileName in EAB.ProtocolFileNames)
                    {
                        try
                        {
                            if (File.Exists(ProtocolFileName))
                            {
                                // The stream is read again after a failed XML load, so it has to
                                // stay open across both branches.
                                using (FileStream FS = new FileStream(ProtocolFileName, FileMode.Open, FileAccess.Read))
                                {
                                    try
                                    {
                                        System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
                                        XmlDoc.Load(FS);
                                        bool b = false;

                                        foreach (XmlNode XN in XmlDoc.ChildNodes)
                                        {
                                            if (XN.Name.ToLower() != "xml")
                                            {
                                                JoinedLog.Write(XN.OuterXml);
                                                fReturn = true;
                                                b = true;
                                            }
                                        }

                                        if (b)
                                            JoinedLog.WriteLine();
                                    }
                                    catch (Exception)
                                    {
                                        //not valid xml - copy content as text
                                        FS.Seek(0, SeekOrigin.Begin);
                                        // Rewinding before this reader matters because the failed
                                        // Load has already moved the stream position.
                                        StreamReader Reader = new StreamReader(FS);
                                        JoinedLog.Write(Reader.ReadToEnd());
                                        JoinedLog.WriteLine();
                                        fReturn = true;
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                JoinedLog.WriteLine(@"</PROTOCOLS>");
            }

            // Only a file that received content is published; with nothing joined the path stays
            // empty and CopyProtocol skips the copy.
            if (fReturn)
                _ProtocolFileName = _FileNames.ProtocolPath_JoinedLog();
            else
                _ProtocolFileName = "";

        }

        /// <summary>
        /// Copies the joined protocol to the per-mode path and creates its directory when needed.
        /// File.Copy is called without overwrite, so it relies on DeleteProtocol having removed the
        /// target earlier in Perform.
        /// </summary>
        protected void CopyProtocol()
        {
            if (!String.IsNullOrEmpty(_ProtocolFileName))
            {
                if (!String.IsNullOrEmpty(_ProtocolFileNameByMode))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(_ProtocolFileNameByMode)))
                        Directory.CreateDirectory(Path.GetDirectoryName(_ProtocolFileNameByMode));

                    File.Copy(_ProtocolFileName, _ProtocolFileNameByMode);
                }
            }
        }

        /// <summary>
        /// Removes a protocol left at the per-mode path by a previous run; otherwise the later
        /// File.Copy would find an existing target.
        /// </summary>
        protected void DeleteProtocol()
        {
            if (!String.IsNullOrEmpty(_ProtocolFileNameByMode))
            {
                if (File.Exists(_ProtocolFileNameByMode))
                {
                    log("..deleting protocol: " + _ProtocolFileNameByMode);

                    File.Delete(_ProtocolFileNameByMode);

                    log("..protocol deleted: " + _ProtocolFileNameByMode);
                }
            }
        }

        /// <summary>
        /// Outside InShop3 import, the status ini and customer report are written before
        /// processing, using the initial results, and again in EvaluateResults after the actions
        /// have run.
        /// </summary>
        public override EntityProcessingResult Run()
        {
            if (!_Params.ImportFromInShop3)
            {
                WriteExchangeStatusIni();
                WriteReportCustomersTxt();
            }
            else
                log("Run start, is ImportFromInShop3 set.");

            return base.Run();
        }

        /// <summary>
        /// Runs the whole exchange: clears the old protocol, honours a pending cancel, optionally
        /// asks for InShop3 settings, then builds and runs the action list, and finally joins and
        /// copies the protocols. A declined dialog or a UserDisapprovedContinuingException gives
        /// CANCELED, and in that case no protocols are joined or copied.
        /// </summary>
        protected override EntityProcessingResult Perform()
        {
            // Until JoinProtocols sets it, ProtocolFileName reports the per-mode path; if the
            // method leaves early (cancel, declined dialog), that path is what the property
            // returns.
            _ProtocolFileName = _Params.ProtocolFileNameByMode;

            log("Perform start: calling DeleteProtocol");

            //delete old protocol
            DeleteProtocol();

            if (Cancelling)
            {
                log("Perform: cancelling, calling HandleCancelRequest");
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }
            else
            {
                EntityProcessingResult Result = EntityProcessingResult.NA;
                bool fCan;

                #region ShowImportFromInshop3SettingsDialog

                // The dialog is shown only for a manual InShop3 import; an automated run continues
                // with the stored settings.
                if (_Params.ImportFromInShop3 &&
                    _Settings.ManualRun)
                    fCan = ShowImportFromInshop3SettingsDialog();
                else
                    fCan = true;

                #endregion

                if (fCan)
                {
                    try
                    {
                        log("Perform: calling CreateActionList");

                        CreateActionList();

                        // The handlers are attached only for the duration of Run; removing them in
                        // the finally block, with new delegates that compare equal by target and
                        // method, detaches them even when Run throws.
                        _Actions.EntityStarted += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_EntityStarted);
                        _Actions.EntityFinished += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_EntityFinished);

                        _Actions.Progress += new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);

                        try
                        {
                            log("Perform: calling Actions.Run");

                            Result = _Actions.Run();

                            log("Perform: finished Actions.Run");
                        }
                        finally
                        {
                            _Actions.Progress -= new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);

                            _Actions.EntityFinished -= new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_EntityFinished);
                            _Actions.EntityStarted -= new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Handle_EntityStarted);
                        }

                        // Joining comes before copying because CopyProtocol copies the file
                        // JoinProtocols has just written.
                        JoinProtocols();
                        CopyProtocol();

                        //Evaluate Result will be processed in Run - after this Perform method
                        return Result;
                    }
                    catch (UserDisapprovedContinuingException)
                    {
                        return EntityProcessingResult.CANCELED;
                    }
                }
                else
                    return EntityProcessingResult.CANCELED;
            }
        }

        /// <summary>
        /// Takes the status results gathered by the action list and rewrites the status ini and
        /// customer report with them, except during an InShop3 import.
        /// </summary>
        protected override void EvaluateResults()
        {
            _ExchangeStatusResults = _Actions.ExchangeStatusResults;

            if (!_Params.ImportFromInShop3)
            {
                WriteExchangeStatusIni();
                WriteReportCustomersTxt();
            }
        }

        /// <summary>
        /// Each flag in the ini is true only when its item finished as E_SUCCESSFUL; E_NA and
        /// E_ERROR both become false.
        /// </summary>
        private void WriteExchangeStatusIni()
        {
            log("WriteExchangeStatusIni start");

            Exchange_Status_Ini ExchangeStatusIni = new Exchange_Status_Ini(_FileNames.ApplicationPath);

            ExchangeStatusIni.StoreUpload = (_ExchangeStatusResults.StoreUpload == ExchangeStatusItemResult.E_SUCCESSFUL);
            ExchangeStatusIni.CustomersDownload = (_ExchangeStatusResults.CustomersDownload == ExchangeStatusItemResult.E_SUCCESSFUL);
            ExchangeStatusIni.CustomersUpload = (_ExchangeStatusResults.CustomersUpload == ExchangeStatusItemResult.E_SUCCESSFUL);
            ExchangeStatusIni.OrdersDownload = (_ExchangeStatusResults.OrdersDownload == ExchangeStatusItemResult.E_SUCCESSFUL);
            ExchangeStatusIni.OrdersUpload = (_ExchangeStatusResults.OrdersUpload == ExchangeStatusItemResult.E_SUCCESSFUL);

            log("WriteExchangeStatusIni saving");

            ExchangeStatusIni.Save();

            log("WriteExchangeStatusIni ExchangeStatusIni saved");
        }

        /// <summary>
        /// The old report is deleted before a new one is constructed and saved in the application
        /// directory.
        /// </summary>
        private void WriteReportCustomersTxt()
        {
            log("WriteReportCustomersTxt deleting old file");

            Report_Customers_Txt.Delete(_FileNames.ApplicationPath);

            log("WriteReportCustomersTxt old file deleted");

            Report_Customers_Txt ReportCustomersTxt = new Report_Customers_Txt(_FileNames.ApplicationPath);

            ReportCustomersTxt.Save();

            log("WriteReportCustomersTxt new file saved");
        }

        private void ComputeExchangeStatus(ref ExchangeStatusItemResult CurrentValue, ExchangeStatusItemResult NewValue)
        {
            switch (NewValue)
            {
                case ExchangeStatusItemResult.E_SUCCESSFUL:
                    if (CurrentValue == ExchangeStatusItemResult.E_NA)
                        CurrentValue = ExchangeStatusItemResult.E_SUCCESSFUL;
                    break;

                case ExchangeStatusItemResult.E_ERROR:
                    CurrentValue = ExchangeStatusItemResult.E_ERROR;
                    break;

                case ExchangeStatusItemResult.E_NA:
                    break;
            }
        }

        /// <summary>
        /// Relays the list's overall progress as this manager's own progress.
        /// </summary>
        private void Handle_Progress(object sender, ProcessingProgress_EventArgs e)
        {
            UpdateProgress(e.Progress);
        }

        /// <summary>
        /// Relays the start of a single action to ActionStarted with the list as sender.
        /// </summary>
        private void Handle_EntityStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            FireActionStarted(sender, e);
        }

        private void Handle_EntityFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            FireActionFinished(sender, e);
        }

        protected void FireActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            if (ActionStarted != null)
                ActionStarted(sender, e);
        }

        protected void FireActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            if (ActionFinished != null)
                ActionFinished(sender, e);
        }

        /// <summary>
        /// Replaces any previous list with a new one, fills it for the current mode and announces
        /// it; action IDs come from the new list, so they start again for each list.
        /// </summary>
        protected void CreateActionList()
        {
            //Create List
            _Actions = new ProcessingEntitiesList<ExchangeAction_Base>();

            if (_Params.ImportFromInShop3)
                CreateActionsForImportFromInShop3();
            else
                CreateActionsFromOSFFile();

            FireActionListCreated();
        }

        /// <summary>
        /// Adds at most two actions, DesignerExport and then ESToLocal, each unless disabled in the
        /// settings; both take their data types from the import flags in the settings. A missing
        /// StoreRoom or SessionID stops the import with a CustomException before any action is
        /// added.
        /// </summary>
        public void CreateActionsForImportFromInShop3()
        {
            log("CreateActionsForImportFromInShop3 start");

            #region Check vstupnich parametru

            // The check applies only when the parameters really request an InShop3 import, because
            // the method is public and can be called in other modes.
            if (_Params.ImportFromInShop3)
                if (
                        (
                            String.IsNullOrEmpty(_Params.StoreRoom) ||
                            String.IsNullOrEmpty(_Params.SessionID)
                        )
                    )
                    throw new CustomException(@"Nebyly předány parametry vyžadované pro import z inShop3: StoreRoom a SessionID.");

            #endregion

            #region ActionDesignerExport

            if (!_Settings.Action_DesignerExport_Disabled)
            {
                ProcessingDataType ACTION_DATA_TYPE =
                    new ProcessingDataType(_Settings.ImportCatalogue, _Settings.ImportCustomers, _Settings.ImportOrders);

                ExchangeAction_Base ExchangeAction =
                    new ExchangeAction_DesignerExport(_Actions.GetNewID(), ACTION_DATA_TYPE,
                    _FileNames, _Settings, _Params, _ExecutorsManager);

                _Actions.AddEntity(ExchangeAction);
            }

            #endregion

            #region ActionESToLocal

            if (!_Settings.Action_ESToLocal_Disabled)
            {
                ProcessingDataType ACTION_DATA_TYPE =
                    new ProcessingDataType(_Settings.ImportCatalogue, _Settings.ImportCustomers, _Settings.ImportOrders, _Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema);

                // This action gets no OSF batch, unlike the one built in .OSF mode.
                ExchangeAction_Base ExchangeAction =
                    new ExchangeAction_ESToLocal(_Actions.GetNewID(), ACTION_DATA_TYPE,
                    _FileNames, _Settings, _Params, _ExecutorsManager, null);

                _Actions.AddEntity(ExchangeAction);
            }

            #endregion

            log("CreateActionsForImportFromInShop3 finished");
        }

        /// <summary>
        /// Prefixes each message with the class name before writing it to the logger.
        /// </summary>
        void log(string message)
        {
            if (_logger != null)
                _logger.Write("ExchangeManager: " + message);
        }

        void log(Exception ex)
        {
            if (_logger != null)
                _logger.Write(ex, LoggingPriority.Information);
        }

        /// <summary>
        /// Loads the .OSF file and adds actions in a fixed order: ESToLocal, LocalToServer,
        /// ServerToLocal, LocalAndServerSync, then ExportCatalogue or LocalToCSV. Each action is
        /// included according to the file's upload and download flags, the disabled switches in
        /// settings, parameters or the OSF, and the exchange modes. Missing parameters, an invalid
        /// flag combination or a failed load throw CustomException before anything is added.
        /// </summary>
        public void CreateActionsFromOSFFile()
        {
            log("CreateActionsFromOSFFile start");

            #region Check vstupnich parametru (OSF file)

            if (String.IsNullOrEmpty(_Params.OSFFile))
                throw new CustomException(@"Jako parametr nebyl předán .OSF soubor.");

            #endregion

            #region Load OSF file

            OsfBatch Osf = new OsfBatch();
            string OSFFileName;

            // A relative name is resolved against the executable's directory, e.g. "a.osf" becomes
            // the executable directory plus "a.osf".
            if (Path.IsPathRooted(_Params.OSFFile))
                OSFFileName = _Params.OSFFile;
            else
                OSFFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), _Params.OSFFile);

            // A missing file is an error unless its name is exportstore.osf (compared
            // case-insensitively); for that name, loadFromFile alone decides whether the file can
            // be used.
            if (
                    !File.Exists(OSFFileName) &&
                    Path.GetFileName(OSFFileName).ToLower() != "exportstore.osf"
                )
                throw new CustomException(@".OSF soubor " + OSFFileName + " nebyl nalezen.");

            if (!Osf.loadFromFile(OSFFileName))
                throw new CustomException(@"Načtení údajů z .OSF souboru " + OSFFileName + " se nezdařilo.");

            #endregion

            #region OSF -> short names

            bool ItemCatalogueDownload = Osf.IsCatalogDownload;
            bool ItemCatalogueUpload = Osf.IsCatalogUpload;
            bool ItemCustomersDownload = Osf.IsCustomersDownload;
            bool ItemCustomersUpload = Osf.IsCustomersUpload;
            bool ItemOrdersDownload = Osf.IsOrdersDownload;
            bool ItemOrdersUpload = Osf.IsOrdersUpload;
            bool ItemCatalogue;
            bool ItemCustomers;
            bool ItemOrders;
            bool ItemServerToLocal;
            bool ItemLocalToServer;

            // Each item is involved when it is either uploaded or downloaded; the direction flags
            // below are true when any item moves that way.
            ItemCatalogue = (ItemCatalogueDownload || ItemCatalogueUpload);
            ItemCustomers = (ItemCustomersDownload || ItemCustomersUpload);
            ItemOrders = (ItemOrdersDownload || ItemOrdersUpload);

            ItemServerToLocal =
                (ItemCatalogueDownload ||
                ItemCustomersDownload ||
                ItemOrdersDownload);

            ItemLocalToServer =
                (ItemCatalogueUpload ||
                ItemCustomersUpload ||
                ItemOrdersUpload);

            bool isMIXEDmode;

            isMIXEDmode =
                    (
                        (ItemCatalogueDownload != ItemCatalogueUpload) ||
                        (ItemCustomersDownload != ItemCustomersUpload) ||
                        (ItemOrdersDownload != ItemOrdersUpload)
                    );

            isMIXEDmode = true;

            // Together, these two checks require the customers and orders download flags to be
            // equal.
            if (ItemOrdersDownload && !ItemCustomersDownload)
                throw new CustomException(@"Objednávky nelze ze serveru stahovat samostatně. Je nutné s objednávkami zároveň stahovat i zákazníky.");

            if (ItemCustomersDownload && !ItemOrdersDownload)
                throw new CustomException(@"Zákazníky nelze ze serveru stahovat samostatně. Je nutné s nimi zároveň stahovat i objednávky.");

            ExchMode? ExchModeSettings_Catalogue;
            ExchMode? ExchModeSettings_Orders_Customers;
            DateTime? ModeCustomersSinceDate;

            ModeCustomersSinceDate = new DateTime?();

            ExchModeSettings_Catalogue = null;
            ExchModeSettings_Orders_Customers = null;

            // The since-date is decided by priority: the OSF's date, then DatumOd, then DateFrom,
            // each later one overriding. For example, with a customers download, an OSF date and
            // DatumOd set, DatumOd wins. DateFrom applies even when nothing is downloaded.
            if ((Osf.IsCustomersDownload || Osf.IsOrdersDownload) && (Osf.OrderDownloadFromDate != null))
                ModeCustomersSinceDate = Osf.OrderDownloadFromDate;

            if ((Osf.IsCustomersDownload || Osf.IsOrdersDownload) && (_Params.DatumOd.HasValue))
                ModeCustomersSinceDate = _Params.DatumOd;

            if (_Params.DateFrom != null)
                ModeCustomersSinceDate = _Params.DateFrom;

            // Either switch sets only the catalogue mode to All, and the orders/customers mode
            // stays null in that case; otherwise both become Changes.
            if (_Params.Vsechny || Osf.DownloadAllCustomers)
                ExchModeSettings_Catalogue = ExchMode.All;

            if (ExchModeSettings_Catalogue == null &&
                ExchModeSettings_Orders_Customers == null)
            {
                ExchModeSettings_Catalogue = ExchMode.Changes;
                ExchModeSettings_Orders_Customers = ExchMode.Changes;
            }

            if (ExchModeSettings_Catalogue == ExchMode.All ||
                ExchModeSettings_Orders_Customers == ExchMode.All)
                isMIXEDmode = true;

            #endregion

            #region ActionESToLocal

            // ESToLocal runs for any upload and gets the loaded OSF batch and the ES_TO_LOCAL
            // transformation-schema setting.
            if (ItemLocalToServer)
            {
                if (!_Settings.Action_ESToLocal_Disabled)
                {
                    ProcessingDataType ACTION_DATA_TYPE =
                        new ProcessingDataType(ItemCatalogueUpload, ItemCustomersUpload, ItemOrdersUpload,
                            _Settings.ES_TO_LOCAL_UseCustomTransformationSchema, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                    ExchangeAction_Base ExchangeAction =
                        new ExchangeAction_ESToLocal(_Actions.GetNewID(), ACTION_DATA_TYPE,
                        _FileNames, _Settings, _Params, _ExecutorsManager, Osf);

                    _Actions.AddEntity(ExchangeAction);
                }
            }

            #endregion

            #region ActionLocalToServer

            if (ItemLocalToServer && (isMIXEDmode || !ItemServerToLocal))
            {
                // LocalToServer can be switched off both in the settings and by the parameters.
                if (!_Settings.Action_LocalToServer_Disabled &&
                    _Params.LOCAL_TO_SERVER_Disabled == false)
                {
                    ProcessingDataType ACTION_DATA_TYPE =
                        new ProcessingDataType(ItemCatalogueUpload, ItemCustomersUpload, ItemOrdersUpload,
                        false, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                    ExchangeAction_Base ExchangeAction =
                        new ExchangeAction_LocalToServer(_Actions.GetNewID(), ACTION_DATA_TYPE,
                        _FileNames, _Settings, _Params, _ExecutorsManager);

                    _Actions.AddEntity(ExchangeAction);
                }
            }

            #endregion

            #region ActionServerToLocal

            if ((isMIXEDmode || !ItemLocalToServer) && ItemServerToLocal)
            {
                // The OSF file itself can switch off the server-to-local direction, which also
                // blocks the sync action below.
                if (!_Settings.Action_ServerToLocal_Disabled &&
                    Osf.ServerToLocal_Disabled == false)
                {
                    ProcessingDataType ACTION_DATA_TYPE =
                        new ProcessingDataType(ItemCatalogueDownload, ItemCustomersDownload, ItemOrdersDownload,
                        false, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                    // Only this action receives the since-date worked out above.
                    ExchangeAction_Base ExchangeAction =
                        new ExchangeAction_ServerToLocal(_Actions.GetNewID(), ACTION_DATA_TYPE,
                        _FileNames, _Settings, _Params, _ExecutorsManager, ModeCustomersSinceDate);

                    _Actions.AddEntity(ExchangeAction);
                }
            }

            #endregion

            #region ActionLocalAndServerSync

            if (ItemLocalToServer && ItemServerToLocal && !isMIXEDmode)
            {
                if (!_Settings.Action_LocalAndServerSync_Disabled &&
                    Osf.ServerToLocal_Disabled == false)
                {
                    ProcessingDataType ACTION_DATA_TYPE =
                        new ProcessingDataType(
                            ItemCatalogue, ItemCustomers, ItemOrders,
                            false, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                    ExchangeAction_Base ExchangeAction =
                        new ExchangeAction_LocalAndServerSync(_Actions.GetNewID(), ACTION_DATA_TYPE,
                        _FileNames, _Settings, _Params, _ExecutorsManager);

                    _Actions.AddEntity(ExchangeAction);
                }
            }

            #endregion

            #region ActionExportCatalog / ActionLocalToCSV

            // With a catalogue download, the catalogue export always runs with a catalogue-only
            // data type. Without one, the CSV export runs only when the settings allow it and
            // ExportCSV is requested.
            if (ItemServerToLocal)
            {
                if (ItemCatalogueDownload)
                {
                    ProcessingDataType ACTION_DATA_TYPE =
                        new ProcessingDataType(true, false, false, false, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                    ExchangeAction_Base ExchangeAction =
                        new ExchangeAction_ExportCatalogue(_Actions.GetNewID(), ACTION_DATA_TYPE,
                        _FileNames, _Settings, _Params, _ExecutorsManager);

                    _Actions.AddEntity(ExchangeAction);
                }
                else
                {
                    if (!_Settings.Action_LocalToCSV_Disabled)
                    if (_Params.ExportCSV)
                    {
                        // In this branch the catalogue download flag is false, so the CSV export
                        // covers at most customers and orders.
                        ProcessingDataType ACTION_DATA_TYPE =
                            new ProcessingDataType(ItemCatalogueDownload, ItemCustomersDownload, ItemOrdersDownload,
                            false, ExchModeSettings_Catalogue, ExchModeSettings_Orders_Customers);

                        ExchangeAction_Base ExchangeAction =
                            new ExchangeAction_LocalToCSV(_Actions.GetNewID(), ACTION_DATA_TYPE,
                            _FileNames, _Settings, _Params, _ExecutorsManager);

                        _Actions.AddEntity(ExchangeAction);
                    }
                }
            }

            #endregion

            log("CreateActionsFromOSFFile finished");
        }

        /// <summary>
        /// Shows a modal Yes/No warning; No throws UserDisapprovedContinuingException. Perform
        /// turns that exception into CANCELED, and RunWithoutResult reports it as an error.
        /// </summary>
        protected void WarnUserAndAskToContinue(string Message)
        {
            log("WarnUserAndAskToContinue: " + Message);

            DialogResult Result = System.Windows.Forms.MessageBox.Show(Message, "Upozornění", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (Result == System.Windows.Forms.DialogResult.No)
                throw new UserDisapprovedContinuingException();
        }

        protected void FireActionListCreated()
        {
            if (ActionListCreated != null)
            {
                // The event passes the live list instance, not a copy.
                ActionListCreated(this, new ActionListCreated_EventArgs(_Actions));
            }
        }

        protected override void FireStarted()
        {
            base.FireStarted();
            _StartedFired = true;
        }

        protected override void FireFinished()
        {
            base.FireFinished();
            _FinishedFired = true;
        }

        /// <summary>
        /// The flag tells listeners whether the error is unexpected; RunWithoutResult passes false
        /// only for UserMessageException.
        /// </summary>
        protected void FireException(Exception E, bool UnknownException)
        {
            if (Exception != null)
                Exception(this, new Exception_EventArgs(E, UnknownException));
        }

        #endregion

        /// <summary>
        /// Carries the action list that has just been created to ActionListCreated subscribers.
        /// </summary>
        public class ActionListCreated_EventArgs : EventArgs
        {
            public ProcessingEntitiesList<ExchangeAction_Base> ActionList;

            public ActionListCreated_EventArgs(ProcessingEntitiesList<ExchangeAction_Base> ActionList)
            {
                this.ActionList = ActionList;
            }
        }
    }
}
