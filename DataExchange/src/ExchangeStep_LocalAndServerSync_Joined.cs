/*
 * Prepares a store-to-store synchronisation with the server, with no file transfer, and a CSV
 * schema chosen from the selected data types. After the run, the one Result updates the upload
 * statuses of all three data types and also the download statuses of customers and orders.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_LocalAndServerSync_Joined : ExchangeStep_Base
    {
        public ExchangeStep_LocalAndServerSync_Joined(int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager)
            : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        { }

        protected override void EvaluateResults()
        {
            // Catalogue affects only the store upload status, while customers and orders each
            // update two statuses from the same Result.
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersUpload);
            // prohazuju Upload za Download, vzhledem k tomu, ze se jedna o SyncWithServer, kde se tahne do InShopu
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersDownload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            RunParams.WithFiles = false;
            RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ExchangeMethod = EnumExchangeMethod.Store_to_Store;

            RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

            // The schema file depends on which data types are selected. XmlDocument.Load throws if
            // it is missing or not well-formed XML.
            RunParams.ImportCSVSchema.Load(_FileNames.ExchangeClientImportCSVSchema(_DataType));

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_SyncWithServer);

            // Always ExchangeMode 1, with no dependence on parameters or settings.
            RunParams.ExchangeMode = 1;

            RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            return RunParams;
        }
    }
}
