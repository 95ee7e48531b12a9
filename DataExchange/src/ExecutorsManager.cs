using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Xml;
using System.IO;

using Quaretix.Win32API;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ResourceManager;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Obstarává instance prováděcích objektů.
    /// </summary>
    public class ExecutorsManager
    {
        #region Fields
        /// <summary>
        /// ParentControl, který bude instancím prováděčích objektů dán jako vlastník ovládacích prvků.
        /// </summary>
        protected Control _ParentControl;

        /// <summary>
        /// Obsahuje instance prováděcích objektů asociované s příslušným indexem.
        /// </summary>
        protected Dictionary<int, Executor_Base> _Executors;

        /// <summary>
        /// Aktuální aktivovaný index
        /// </summary>
        protected int? _CurrentIndex;

        /// <summary>
        /// Inicializační data pro inicializaci instancí prováděcích objektů 
        /// </summary>
        protected ExecutorInitParams _InitParams;

        /// <summary>
        /// Názvy všech souborů
        /// </summary>
        protected ExchangeFileNames _FileNames;

        /// <summary>
        /// Nastavení synchronizace 
        /// </summary>
        protected DataExchangeSettings _Settings;

        /// <summary>
        /// Parametry synchronizace
        /// </summary>
        protected ExchangeParams _Params;

        /// <summary>
        /// Výměnná data 
        /// </summary>
        protected InterchangeData _InterchangeData;

        /// <summary>
        /// Parametry synchronizace
        /// </summary>
        public ExchangeParams Params
        {
            get { return _Params; }
        }
        /// <summary>
        /// Potlačí zobrazení chybové hlášky, pokud ji nastaví prováděcí objekt.
        /// </summary>
        public bool SuppressErrorMessage;
        #endregion

        /// <summary>
        /// Instance manažeru.
        /// </summary>
        /// <param name="ParentControl">ParentControl pro ovládací prvky prováděcích objektů.</param>
        /// <param name="FileNames"></param>
        /// <param name="Settings"></param>
        /// <param name="Params"></param>
        public ExecutorsManager(Control ParentControl, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params)
        {
            _FileNames = FileNames;
            _Settings = Settings;
            _Params = Params;
            _ParentControl = ParentControl;
            _InitParams = new ExecutorInitParams();
            _Executors = new Dictionary<int, Executor_Base>();
            _InterchangeData = new InterchangeData();
        }

        /// <summary>
        /// Inicializační data pro inicializaci instancí prováděcích objektů.
        /// </summary>
        public ExecutorInitParams InitParams
        {
            get { return _InitParams; }
        }
        
        /// <summary>
        /// Synchronizace pro zrušení operace/synchronizace.
        /// </summary>
        protected object CancelSyncObj = new object();

        /// <summary>
        /// Zda je nastaven příznak poadavku zrušení.
        /// </summary>
        protected bool Cancelling
        {
            // The flag is read and written under CancelSyncObj, so CancelExecutor and RunExecutor
            // can be called from different threads.
            get {
                lock (CancelSyncObj)
                { return _Cancelling; }
            }
            set {
                lock (CancelSyncObj)
                { _Cancelling = value; }
            }
        }
        /// <summary>
        /// Příznak zrušení.
        /// </summary>
        protected bool _Cancelling = false;

        /// <summary>
        /// Výměnná data.
        /// </summary>
        public InterchangeData InterchangeData
        {
            get { return _InterchangeData; } 
        }

        /// <summary>
        /// Vytvoří prováděcí objekt potomek Executor_Base podle specefikovaného typu a jeho instanci uloží v kolekci _Executors pod danný index.
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Type"></param>
        public void Create(int Index, ExecutorTypes Type)
        {
            // Each index can be used only once, because Dictionary.Add throws on a duplicate key.
            // Creation of the executor's control is marshalled to the parent control's thread.
            Executor_Base e;
            switch (Type)
            {
                case ExecutorTypes.DESIGNER_EXPORT: e = new Executor_DesignerExport(_FileNames, _Settings, _Params); break;
                case ExecutorTypes.EXCHANGE_CLIENT_CONTROL: e = new Executor_ClientControl(_FileNames, _Settings, _Params); break;
                default: e = null; break;
            }
            e.Create(_ParentControl);
            _Executors.Add(Index, e);
        }


        /// <summary>
        /// Inicializuje proveděcí objekt s daným indexem do kolekci _Executors.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public bool Initialize(int Index)
        {
            // The executor's initialization runs on the parent control's thread. A suppress
            // request is only ever set to true on the manager and is never cleared here.
            bool Result = _Executors[Index].Initialize(_ParentControl, _InitParams);
            if (_Executors[Index].SuppressErrorMessage) SuppressErrorMessage = true;
            return Result;
        }


        /// <summary>
        /// Aktivuje proveděcí objekt s daným indexem do kolekci _Executors.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public void Activate(int Index)
        {
            // Only one executor is shown at a time. Activating another one first deactivates the
            // current one, and activating the current index again does nothing.
            if (_CurrentIndex == null) // První aktivace
            {
                _Executors[Index].Activate(_ParentControl);
                _CurrentIndex = Index;
            }
            else // Bude následovat Deaktivace předchozího
            {
                if (Index != (int)_CurrentIndex)
                {
                    _Executors[(int)_CurrentIndex].Deactivate(_ParentControl);
                    _Executors[Index].Activate(_ParentControl);
                    _CurrentIndex = Index;
                }
            }
        }

        /// <summary>
        /// Spustí dany prováděcí objekt
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Params"></param>
        /// <returns></returns>
        public EntityProcessingResult RunExecutor(int Index, ExecutorRunParams Params)
        {
            // A cancel requested while nothing runs is consumed by the next call, which returns
            // CANCELED without starting. The flag is then cleared, so the run after that proceeds
            // normally.
            if (Cancelling)
            {
                Cancelling = false;
                return EntityProcessingResult.CANCELED;
            }
            return _Executors[Index].RunExecutor(_ParentControl, Params, _InterchangeData);
        }

        /// <summary>
        /// Zruší probíhající akci, kterou aktuálně provádí prováděči objekt (nastavuje Cancelling na true).
        /// </summary>
        public void CancelExecutor()
        {
            // The flag is set before forwarding the cancel, so a run that has not started yet is
            // refused as well.
            Cancelling = true;
            if (_CurrentIndex != null)
                _Executors[(int)_CurrentIndex].Cancel();
        }

        /// <summary>
        /// Deaktivuje prováděcí objekt.
        /// </summary>
        public void Deactivate()
        {
            if (_CurrentIndex != null)
            {
                _Executors[(int)_CurrentIndex].Deactivate(_ParentControl);
                _CurrentIndex = null;
            }
        }

        /// <summary>
        /// Odebere prováděcí objekt s daným indexem z kolekce _Executors.
        /// </summary>
        /// <param name="Index"></param>
        public void Remove(int Index)
        {
            // Removing the executor that is shown hides it first, so its control leaves the
            // parent.
            if (_CurrentIndex != null)
                if (Index == (int)_CurrentIndex)
                    Deactivate();
            _Executors.Remove(Index);
        }


        /// <summary>
        /// Odebere všechny prováděcí objekty z kolekce, kde volá jejich metody Dispose().
        /// Manager je tímto kompletně zničen.
        /// </summary>
        public void Dispose()
        {
            // All stored executors are disposed, whatever indexes they are stored under.
            if (_Executors != null)
                foreach (Executor_Base e in _Executors.Values)
                    e.Dispose();
        }
    }


    /// <summary>
    /// Třída parametrů potřebných pro inicializaci prováděcích objektů. Některé parametry jsou společné pro nejaké třídy.
    /// </summary>
    public class ExecutorInitParams
    {
        /// <summary>
        /// Initialization writes resolved credentials back into these fields, so executors
        /// initialized later share them.
        /// </summary>
        public string UserName;         // Společné pro CLIENT_CONTROL
        public string Password;         // Společné pro CLIENT_CONTROL
        public string StoreRoom;        // Společné pro CLIENT_CONTROL
        public int? SessionID;          // Společné pro CLIENT_CONTROL2
        public string ShopKey;          // Společné pro DESIGNER_EXPORT
        public string DesignerPath;     // Společné pro DESIGNER_EXPORT
        public string DownloadFromServerPath;
    }

    /// <summary>
    /// Třída parametrů potřebných pro běh prováděcích objektů. Některé parametry jsou společné pro nějaké třídy.
    /// Tyto parametry se setavují před každým svým volánim exekutoru.
    /// </summary>
    public class ExecutorRunParams
    {
        // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        // Input
        public string InputDir;
        public bool CreateImportFileList = false;   // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        // Exe
        public EnumExchangeFile ExportTypeFile = EnumExchangeFile.XML;            // Společné pro IF a CLIENT_CONTROL
        public bool ColumnLabelsEnabled = true; // Společné pro IF a CLIENT_CONTROL
        public string ColumnSeparator = ";";    // Společné pro IF a CLIENT_CONTROL
        public string IdiomSeparator = "\"";    // Společné pro IF a CLIENT_CONTROL
        public string ProtocolPath;             // Společné pro IF a CLIENT_CONTROL a CLIENT_CONTROL2
        public EnumImportMode ForcedImportType = (EnumImportMode)(-1); // Společné pro CLIENT_CONTROL
        public bool WithFiles;                  // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        public string ImportFileInfoPath;       // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        public string ImportFileRootDir;        // Společné pro CLIENT_CONTROL
        public EnumExchangeMethod ExchangeMethod;   // CLIENT_CONTROL
        public XmlDocument ImportCSVSchema;     // Společné pro CLIENT_CONTROL
        public string ImportXmlSchema;          // Společné pro CLIENT_CONTROL
        public string ExportXmlSchema;          // Společné pro CLIENT_CONTROL
        public bool InShop3Emulation;           // Společné pro CLIENT_CONTROL
        public int ExchangeMode;                // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        public string ExchangeType;             // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        public bool InsertDisabled = false;     // Společné pro CLIENT_CONTROL
        public bool ImportFromInShop;           // Společné pro CLIENT_CONTROL
        public string CSVImportPictureFile;     // Společné pro CLIENT_CONTROL
        /// <summary>
        /// Default text transform assembly and type passed to the client control unless a step sets
        /// others.
        /// </summary>
        public string TxtTransformAssembly = "RalsaRel"; // CLIENT_CONTROL
        public string TxtTransformType = "RalsaRel.Conversions"; // CLIENT_CONTROL

        public string DestDir;                  // Společné pro CLIENT_CONTROL a CLIENT_CONTROL2
        // CLIENT_CONTROL a CLIENT_CONTROL2
        public EventHandler<ProcessingProgress_EventArgs> ProgressHandler;
        public int ProgressUpdateInterval;
        // CLIENT_CONTROL
        public bool CopyDownloadedXMLs;
        public string CopyDownloadedXMLsDestDir;
        public string XslInputDir;
        public string XslOutputDir;
        public XslTransformationList XslTransformations;
        public string XslTransformationTemplateDir;
        /// <summary>
        /// Pokud nastaveno na true pak je ClientControl nastavuje InterchangeData.PathWithDownloadedData = _ClientControl.Exchanger.UserData.LocalInDir;
        /// </summary>
        public bool StorePathWithDownloadedData;
        public SpecialImportProduct SpecialImportData;   // CLIENT_CONTROL
        // CLIENT_CONTROL2
        public DateTime DateFrom;
    }

    /// <summary>
    /// Třída výměnných dat, která mohou být sdílena mezi jednoktlivými objekty.
    /// </summary>
    public class InterchangeData
    {
        /// <summary>
        /// Stahuje se v CLIENT_CONTROLER.Exchanger.UserData.LocalInDir.
        /// </summary>
        public string PathWithDownloadedData;
    }
}
