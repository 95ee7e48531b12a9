/*
 * Runs a data exchange through an ExchangeClientControl hosted on the UI thread, while the
 * executor's own work runs on a worker thread. Create_Invoked builds the control on the UI thread,
 * and Initialize_Invoked resolves credentials from three sources and picks one of several init
 * paths. Perform copies the run parameters onto the control, starts its asynchronous action and
 * blocks on a ManualResetEvent. OnActionCompleted, raised by the control, stores a copy of the
 * result and signals that event. Perform then unsubscribes, optionally records the download
 * directory in the shared interchange data and maps the finish state to an EntityProcessingResult.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Quaretix.Win32API;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.DataTransfer.Product;
using Quaretix.Util;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Proveděcí objekt pro konstrukci klienta pro předávání dat s plaformou inShop4 pro spolupráci s inShop3.
    /// </summary>
    class Executor_ClientControl : Executor_Base
    {
        #region Fields
        /// <summary>
        /// ClientControl je spouštěn klient programu.
        /// </summary>
        protected ExchangeClientControl _ClientControl;

        /// <summary>
        /// Objekt, který obdrží vyhodnocení operace (ovládací prvek se provádí v jiném threadu).
        /// </summary>
        protected ResultData _ResultData;

        /// <summary>
        /// Objekt pro synchronizaci ve waitObject operace.
        /// </summary>
        protected ManualResetEvent _WaitObject;
        #endregion

        /// <summary>
        /// Instance prováděcího objektu.
        /// </summary>
        /// <param name="FileNames"></param>
        /// <param name="Settings"></param>
        /// <param name="Params"></param>
        public Executor_ClientControl(ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params) : base(FileNames, Settings, Params)
        {
        }

        /// <summary>
        /// Instance ovládacího prvku se vytvoří ve vlákně UI.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected override void Create_Invoked(object Sender, EventArgs Args)
        {
            // Runs on the UI thread because the base Create invokes it through the parent control;
            // assigning _Control lets the base Activate_Invoked dock the client control into the
            // parent.
            base.Create_Invoked(Sender, Args);
            _ClientControl = new ExchangeClientControl();
            _Control = _ClientControl;
        }


        /// <summary>
        /// Pokud je Value nenastaven (null nebo EmptyString) pak se ponechá předchozí hodnota (doposud uložena v Ret).
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="Ret"></param>
        /// <returns></returns>
        protected string StringIsNullOrEmptyDef(string Value, string Ret)
        {
            // Example: a Value of null or "" returns Ret unchanged, and a Value of "x" returns
            // "x"; chaining calls this way lets each later source override only with a non-empty
            // value.
            if (string.IsNullOrEmpty(Value))
                return Ret;
            return Value;
        }


        /// <summary>
        /// Inicializace prováděcího objektu bez generování.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected override void Initialize_Invoked(object Sender, InitParams_EventArgs Args)
        {
            #region Nastavení přihlašovacích parametrů
            // Nastavení základních hodnot
            string UserName = null;
            string Password = null;
            string StoreRoom = null;
            string StoreName = null;
            int SessionID = 0;
            // SessionIDSetted records whether any source supplied a session ID, since SessionID
            // starts at 0 and that value alone cannot tell an unset ID from a supplied one.
            bool SessionIDSetted = false;
            int iSessionID;


            // Získání parametrů uživatele z Params a Settings
            UserName = StringIsNullOrEmptyDef(_Params.UserName, UserName); // Params.UserName
            Password = StringIsNullOrEmptyDef(_Params.Password, Password); // Params.Password
            StoreRoom = StringIsNullOrEmptyDef(_Params.StoreRoom, StoreRoom); // Params.StoreRoom
            StoreName = StringIsNullOrEmptyDef(_Params.StoreName, StoreName);
            // A session ID counts only if the string parses as an int; an unparsable or null
            // string leaves the earlier value and the flag untouched.
            if (int.TryParse(_Params.SessionID, out iSessionID)) { SessionID = iSessionID; SessionIDSetted = true; }

            // Settings override Params for user name, password, storeroom and session ID;
            // StoreName comes only from Params. Example: Params.UserName "a" with an empty
            // STOREROOM_UserName keeps "a", while a non-empty STOREROOM_UserName replaces it.
            UserName = StringIsNullOrEmptyDef(_Settings.STOREROOM_UserName, UserName); // STOREROOM_UserName
            Password = StringIsNullOrEmptyDef(_Settings.STOREROOM_Password, Password); // STOREROOM_Password
            StoreRoom = StringIsNullOrEmptyDef(_Settings.STOREROOM_StoreRoom, StoreRoom); // STOREROOM_Storeroom
            if (int.TryParse(_Settings.STOREROOM_SessionID, out iSessionID)) { SessionID = iSessionID; SessionIDSetted = true; }
            // Nastavení z InitParams - má nejvyšší prioritu

            UserName = StringIsNullOrEmptyDef(Args.InitParams.UserName, UserName);
            Password = StringIsNullOrEmptyDef(Args.InitParams.Password, Password);
            StoreRoom = StringIsNullOrEmptyDef(Args.InitParams.StoreRoom, StoreRoom);
            // Init params are applied last and so override both other sources; a non-null
            // SessionID there always counts as set.
            if (Args.InitParams.SessionID != null) { SessionID = (int)Args.InitParams.SessionID; SessionIDSetted = true; }
            #endregion

            #region Vyhodnocení inicializace
            // The ImportFromInShop3 path requires a session ID; without one from any source,
            // initialization fails without calling the control.
            if (_Params.ImportFromInShop3)
            {
                if (SessionIDSetted) // Inicializuje se s parametry
                {
                    _InitializeResult = _ClientControl.InitImportFrom3(_FileNames.ConfigXml, SessionID, StoreRoom);
                    // Writing the resolved values back into the init params makes them the
                    // highest-priority source for any later Initialize that receives the same
                    // object, as the manager passes its single instance each time.
                    Args.InitParams.SessionID = SessionID;
                    Args.InitParams.StoreRoom = StoreRoom;
                }
                else
                {
                    _InitializeResult = false;
                }
            }
            else
            {
                if (_Params.AutoCredentials)
                {
                    // AutoCredentials requires a storeroom or a store name; missing both throws
                    // instead of returning false.
                    if (string.IsNullOrEmpty(StoreRoom) && string.IsNullOrEmpty(StoreName))
                        throw new CustomException("S parametrem AutoCredentials musíte zároveň předat parametr StoreRoom nebo StoreName!");

                    _ClientControl.InitImportFromES(_FileNames.ConfigXml, UserName, Password, StoreRoom, StoreName, true);
                    _InitializeResult = true;

                    // The credentials the control settled on are published back to the init
                    // params.
                    Args.InitParams.UserName = _ClientControl.UserName;
                    Args.InitParams.Password = _ClientControl.Password;
                    Args.InitParams.StoreRoom = _ClientControl.StoreRoom;
                }
                #region Buď nejsou vyplněny parametry přihlášení nebo nebyly předány
                else if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(StoreRoom) && string.IsNullOrEmpty(StoreName)) // Relace je použita
                {
                    // This branch is taken when the user name is empty, or when the storeroom and
                    // the store name are both empty; && binds tighter than ||, so a user name
                    // together with a storeroom skips it. The control then initializes from its
                    // configuration alone, and credentials are published only on success.
                    _InitializeResult = _ClientControl.InitImportFromES(_FileNames.ConfigXml);
                    if (_InitializeResult)
                    {
                        Args.InitParams.UserName = _ClientControl.UserName;
                        Args.InitParams.Password = _ClientControl.Password;
                        Args.InitParams.StoreRoom = _ClientControl.StoreRoom;
                    }
                }
                #endregion
                else // Relace v ES není použita
                {
                    // With full credentials, an empty store name selects InitCore, otherwise
                    // InitImportFromES with the store name and false; both are treated as
                    // successful.
                    if (string.IsNullOrEmpty(StoreName))
                        _ClientControl.InitCore(_FileNames.ConfigXml, UserName, Password, StoreRoom, "Executor_ClientControl");
                    else
                        _ClientControl.InitImportFromES(_FileNames.ConfigXml, UserName, Password, StoreRoom, StoreName, false);

                    _InitializeResult = true;
                    // IDSelectedlanguage on the control is fixed to 1; the lookup below sets the
                    // exchanger's user data language separately.
                    _ClientControl.IDSelectedlanguage = 1;

                    MainExchanger core = _ClientControl.Exchanger;
                    BusinessLayer.GlobalSettSection esSettingsSection = core.BusinessCore.GetGlobalSettSection("ESSETTINGS");
                    if (esSettingsSection != null)
                    {
                        // The default language is looked up only when the ESSETTINGS section
                        // exists, its ESEnabled entry holds a bool and a DEFLANG entry exists. The
                        // DEFLANG value is used as the external ID of the language object whose
                        // primary key becomes the selected language.
                        object entry2 = esSettingsSection.FindValue("ESSETTINGS", "ESEnabled");
                        if (entry2 != null && entry2 is bool)
                        {
                            entry2 = esSettingsSection.FindValue("ESSETTINGS", "DEFLANG");
                            if (entry2 != null)
                            {
                                BusinessLayer.ISObjectType languageType = core.BusinessCore.GetISObjectType(11);
                                core.UserData.IDSelectedLanguage = ((BusinessLayer.BaseBusinessObject)core.BusinessCore.GetISObjectByExternalID(languageType, entry2.ToString())).PrimaryKey;
                            }
                        }
                    }
                }
            }
            // Pokud došlo chybě inicializace bylo pravděpodovně zobrazena jiná více informativní hláška;
            // hlášky potlačuje i parametr suppresserrormessages příkazové řádky.
            if (!_InitializeResult || _Params.SuppressErrorMessages)
                Args.SuppressErrorMessage = true;
            #endregion

            // Args.SuppressErrorMessage is set above when initialization failed or the
            // command-line flag asks for it; the base Initialize copies it to the executor
            // afterwards.
            base.Initialize_Invoked(Sender, Args);
        }


        /// <summary>
        /// Metoda provádí operace nad daty v jiném threadu než hlavním 
        /// </summary>
        protected override EntityProcessingResult Perform()
        {
            // The event is created before the action starts, so that a completion raised on the UI
            // thread right away still finds it to signal.
            _WaitObject = new ManualResetEvent(false);
            // All control properties are set on the control's thread. Invoke blocks this worker
            // thread until the parameters are copied, the completion handler is attached and the
            // asynchronous run has been started.
            _Control.Invoke(new MethodInvoker(() =>
            {
                #region Nastavení parametrů pro run
                _ClientControl.InputDir = _RunParams.InputDir;
                _ClientControl.CreateImportFileList = _RunParams.CreateImportFileList;
                _ClientControl.ExportTypeFile = _RunParams.ExportTypeFile;
                _ClientControl.TxtExportAttrs.ColumnLabelsEnabled = _RunParams.ColumnLabelsEnabled;
                _ClientControl.TxtExportAttrs.ColumnSeparator = _RunParams.ColumnSeparator;
                _ClientControl.TxtExportAttrs.IdiomSeparator = _RunParams.IdiomSeparator;
                _ClientControl.ProtocolPath = _RunParams.ProtocolPath;

                _ClientControl.ForcedImportType = _RunParams.ForcedImportType;
                _ClientControl.WithFiles = _RunParams.WithFiles;
                _ClientControl.ImportFileInfoPath = _RunParams.ImportFileInfoPath;
                _ClientControl.ImportFileRootDir = _RunParams.ImportFileRootDir;
                _ClientControl.ExchangeMethod = _RunParams.ExchangeMethod;
                _ClientControl.ImportCSVSchema = _RunParams.ImportCSVSchema;
                _ClientControl.ImportXmlSchema = _RunParams.ImportXmlSchema;
                _ClientControl.ExportXmlSchema = _RunParams.ExportXmlSchema;
                _ClientControl.ExchangeMode = _RunParams.ExchangeMode;
                _ClientControl.InsertImportDisabled = _RunParams.InsertDisabled;
                _ClientControl.ExchangeType = _RunParams.ExchangeType;
                _ClientControl.ImportFromInshop3 = _RunParams.ImportFromInShop;
                _ClientControl.CSVImportPictureFile = _RunParams.CSVImportPictureFile;
                _ClientControl.TxtTransformAssembly = _RunParams.TxtTransformAssembly;
                _ClientControl.TxtTransformType = _RunParams.TxtTransformType;
                _ClientControl.DestDir = _RunParams.DestDir;
                _ClientControl.InShop3Emulation = _RunParams.InShop3Emulation;
                _ClientControl.ConfigPath = _FileNames.ConfigPath;
                _ClientControl.XslInputDir = _RunParams.XslInputDir;
                _ClientControl.XslOutputDir = _RunParams.XslOutputDir;
                _ClientControl.XslTransformations = _RunParams.XslTransformations;
                _ClientControl.XslTransformationTemplateDir = _RunParams.XslTransformationTemplateDir;
                _ClientControl.CopyDownloadedXMLs = _RunParams.CopyDownloadedXMLs;
                _ClientControl.CopyDownloadedXMLsDestDir = _RunParams.CopyDownloadedXMLsDestDir;
                _ClientControl.SpecialImportData = _RunParams.SpecialImportData;
                // The executor's own flag, set during Initialize, is passed along rather than a
                // run parameter.
                _ClientControl.SuppressErrorMessage = this.SuppressErrorMessage;
                _ClientControl.DateFrom = _RunParams.DateFrom;

                #endregion
                _ClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(OnActionCompleted);
                _ClientControl.RunActionAsync();
            }
            ));

            // Testování zda Run provaděný asynchroně skončil v threadu UI
            if (_RunParams.ProgressUpdateInterval <= 0)
                _WaitObject.WaitOne();
            else
            {
                // With an interval of 250 ms, the loop wakes every 250 ms until the event is set,
                // each time reading ProgressState on the UI thread, reporting it and checking for
                // a pending cancel request. An interval of zero or less waits without any progress
                // or cancel handling.
                while (!_WaitObject.WaitOne(_RunParams.ProgressUpdateInterval, false))
                {
                    #region Aktualizace progress baru
                    if (_RunParams.ProgressHandler != null)
                    {
                        int CurrentProgress = 0;
                        _Control.Invoke(new MethodInvoker(() =>
                        {
                            // The local is written inside the invoked delegate; Invoke returns
                            // only after the delegate has run, so the value is ready for the
                            // handler.
                            CurrentProgress = _ClientControl.ProgressState;
                        }
                        ));
                        _RunParams.ProgressHandler(this, new ProcessingProgress_EventArgs(CurrentProgress));
                    }
                    #endregion
                    #region Zpracování požadavku na zrušení
                    if (CancelHandlingRequestWaiting())
                    {
                        // Cancelling presses the control's cancel button; the loop keeps waiting
                        // until the control reports completion.
                        HandleCancelRequest();
                    }
                    #endregion
                }
            }

            _Control.Invoke(new MethodInvoker(() =>
            {
                // A fresh delegate with the same target and method removes the earlier
                // subscription, so a reused executor does not receive completions twice.
                _ClientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(OnActionCompleted);

                // Only steps that ask for it publish the exchanger's local input directory into
                // the interchange data shared by the manager.
                if (_RunParams.StorePathWithDownloadedData)
                    _InterchangeData.PathWithDownloadedData = _ClientControl.Exchanger.UserData.LocalInDir;
            }
            ));

            // Uvolnění _WaitObject
            _WaitObject = null;

            // Success, StoppedByUser and FinishedWithWarnings map to SUCCESS, CANCELED and
            // WARNING; every other finish state is ERROR.
            switch (_ResultData.Result)
            {
                case EnumFinishState.Success: return EntityProcessingResult.SUCCESS;
                case EnumFinishState.StoppedByUser: return EntityProcessingResult.CANCELED;
                case EnumFinishState.FinishedWithWarnings: return EntityProcessingResult.WARNING;
                default: return EntityProcessingResult.ERROR;
            }
        }


        protected override void HandleCancelRequest()
        {
            _Control.Invoke(new MethodInvoker(() =>
            {
                // The cancel button handler has to run on the UI thread that owns the control.
                _ClientControl.btnCancel_Click(new EventArgs());
            }
            ));
            base.HandleCancelRequest();
        }

        /// <summary>
        /// Událost generující, když je dokončena synchronizace
        /// </summary>
        /// <param name="Result"></param>
        protected void OnActionCompleted(ResultData Result)
        {
            // The result fields are assigned to a new ResultData, which Perform reads after the
            // wait.
            _ResultData = new ResultData();
            _ResultData.Error = Result.Error;
            _ResultData.Errors = Result.Errors;
            _ResultData.Result = Result.Result;
            _ResultData.MissingUIDs = Result.MissingUIDs;

            // The null check covers a completion arriving after Perform has released the event.
            if (_WaitObject != null)
                _WaitObject.Set();
        }

        /// <summary>
        /// Uvolní prováděcí objekt.
        /// </summary>
        public override void Dispose()
        {
            _Control = null;
            // The core is deinitialized only when the control was created.
            if (_Created)
                if (_ClientControl != null)
                {
                    _ClientControl.DeInitCore("Executor_ClientControl.Dispose");
                }
            base.Dispose();
        }
    }
}
