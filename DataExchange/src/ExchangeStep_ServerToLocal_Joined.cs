/*
 * Configures a download step that pulls customer and order data from the server into the local
 * store and maps its outcome onto the download status of both. PrepareExecutorRunParams starts
 * from the base run parameters and fills in the import directories, the protocol path, the XML
 * import configuration, the exchange mode and progress reporting. EvaluateResults later feeds the
 * single step result into the customer and order download statuses.
 */
using System;

using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_ServerToLocal_Joined : ExchangeStep_Base
    {
        #region Properties
        /// <summary>
        /// Pokud je nastaveno, jsou data načtena za toto období.
        /// </summary>
        internal DateTime? DateFrom
        {
            get { return _DateFrom; }
            set { _DateFrom = value; }
        }
        DateTime? _DateFrom;
        #endregion

        public ExchangeStep_ServerToLocal_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager) : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }
        #region Helpers
        protected override void EvaluateResults()
        {
            // Both statuses are derived from the same Result; the Customers and Orders flags of
            // _DataType are passed along with it.
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersDownload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams Result = base.PrepareExecutorRunParams(SubStep);
            // ClientControl
            Result.WithFiles = false;
            Result.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            Result.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);
            Result.ExchangeMethod = EnumExchangeMethod.PLATFORMS;
            // Exe
            Result.ExportTypeFile = EnumExchangeFile.XML;
            Result.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_DownloadFromServer);
            Result.ExchangeType = CreateExchangeTypeString(_DataType);
            Result.ColumnLabelsEnabled = true;
            // An explicit start date wins over DownloadMode: with DateFrom set, the mode is
            // DATEFROM whatever DownloadMode holds. Otherwise a null DownloadMode and any value
            // other than All both give NEW, and only All gives ALL.
            if (_DateFrom.HasValue)
            {
                Result.DateFrom = _DateFrom.Value;
                Result.ExchangeMode = (int)ExchangeParams.DataExchangeMode.DATEFROM; // Načítání dat za období
            }
            else
            {
                if (_DataType.DownloadMode == null)
                    Result.ExchangeMode = (int)ExchangeParams.DataExchangeMode.NEW; // Neřešeno
                else
                    Result.ExchangeMode = _DataType.DownloadMode == ExchMode.All ? // Načítat historii
                        (int)ExchangeParams.DataExchangeMode.ALL : // Všechno
                        (int)ExchangeParams.DataExchangeMode.NEW; // Novinky
            }
            Result.ExportXmlSchema = "";
            Result.ImportXmlSchema = _FileNames.DownloadFromServerCfg;
            Result.ProgressHandler = Handle_Progress;
            // Milliseconds between progress polls; a positive value makes the executor poll and
            // call Handle_Progress instead of waiting without updates.
            Result.ProgressUpdateInterval = 250;
            Result.StorePathWithDownloadedData = true;
            // Ostatní
            if (_Params.ExportXML)
            {
                Result.CopyDownloadedXMLs = true;
                if (string.IsNullOrEmpty(_Params.ExportDir))
                    Result.CopyDownloadedXMLsDestDir = _FileNames.ExportCatalogueDir;
                else
                    Result.CopyDownloadedXMLsDestDir = _Params.ExportDir;
            }
            return Result;
        }
        #endregion
    }
}
