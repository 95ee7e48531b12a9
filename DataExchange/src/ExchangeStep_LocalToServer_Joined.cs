/*
 * Prepares an upload of local data to the server. It uploads either the whole store or only files,
 * and that choice sets both the exchange method and the export schema. File transfer, exchange
 * type and exchange mode can each be overridden by run parameters, with defaults from the data
 * types and mode 1. The three upload statuses are evaluated afterwards.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_LocalToServer_Joined: ExchangeStep_Base
    {
        public ExchangeStep_LocalToServer_Joined(int ID,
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
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersUpload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            // pokud neni zadano bereme, jestli bude uploadovat katalog ne....
            if (!_Params.LOCAL_TO_SERVER_WithFiles.HasValue)
                RunParams.WithFiles = _DataType.Catalogue;
            else
                RunParams.WithFiles = _Params.LOCAL_TO_SERVER_WithFiles.Value;

            RunParams.ImportFileInfoPath = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            // The file root is FileDir, unlike the import steps, which use ImportFileRootDir.
            RunParams.ImportFileRootDir = _FileNames.FileDir(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            // LOCAL_TO_SERVER_UploadStore picks both the method here and the schema below, so the
            // two always match.
            if (_Params.LOCAL_TO_SERVER_UploadStore)
                RunParams.ExchangeMethod = EnumExchangeMethod.UploadStoreToServer;
            else
                RunParams.ExchangeMethod = EnumExchangeMethod.UploadFilesToServer;

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_UploadToServer);

            // A non-empty LOCAL_TO_SERVER_ExchangeType replaces the string built from the data
            // types.
            if (string.IsNullOrEmpty(_Params.LOCAL_TO_SERVER_ExchangeType))
                RunParams.ExchangeType = CreateExchangeTypeString(_DataType);
            else
                RunParams.ExchangeType = _Params.LOCAL_TO_SERVER_ExchangeType;

            // The default is 1. An explicit mode is stored as its integer enum value.
            if (!_Params.LOCAL_TO_SERVER_ExchangeMode.HasValue)
                RunParams.ExchangeMode = 1;
            else
                RunParams.ExchangeMode = (int)_Params.LOCAL_TO_SERVER_ExchangeMode.Value;

            if(_Params.LOCAL_TO_SERVER_UploadStore)
                RunParams.ExportXmlSchema = _FileNames.UploadStoreCfg;
            else
                RunParams.ExportXmlSchema = _FileNames.UploadToServerCfg;

            // An empty string, so no import schema is used for an upload.
            RunParams.ImportXmlSchema = "";

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            return RunParams;
        }
    }
}
