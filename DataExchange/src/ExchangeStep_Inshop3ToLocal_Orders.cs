/*
 * Imports orders from files into the local store in two sub-steps: sub-step 0 loads order headers
 * with the orders schema, and sub-step 1 loads order items with the order-items schema. Both share
 * the same paths, protocol and progress reporting and differ only in the import type and schema.
 * Only the first sub-step follows the settings' import mode. The outcome always goes to the orders
 * upload status.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_Inshop3ToLocal_Orders : ExchangeStep_Base
    {
        public ExchangeStep_Inshop3ToLocal_Orders(int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager)
            : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
            // Two sub-steps, matching the cases 0 and 1 handled in PrepareExecutorRunParams.
            _SubStepCount = 2;
        }

        protected override void EvaluateResults()
        {
            // Passes true, so the orders upload status is evaluated on every run regardless of the
            // data-type flags.
            EvaluateExchangeStatusFromResult(Result, true, ref _ExchangeStatusResults.OrdersUpload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);
            string schema;
            // A SubStep other than 0 or 1 returns the base parameters unchanged.
            switch (SubStep)
            {
                case 0:
                    if (_Params.ImportFromInShop3)
                    {
                        // Mode 1 gives InsertOrUpdate, and mode 2 or any other value gives Delete.
                        // Imports not from InShop3 use InsertOrUpdate.
                        switch (_Settings.ImportMode)
                        {
                            case 1:
                                RunParams.ForcedImportType = EnumImportMode.InsertOrUpdate;
                                break;
                            case 2:
                                RunParams.ForcedImportType = EnumImportMode.Delete;
                                break;
                            default:
                                RunParams.ForcedImportType = EnumImportMode.Delete;
                                break;
                        }
                    }
                    else
                        RunParams.ForcedImportType = EnumImportMode.InsertOrUpdate;

                    RunParams.WithFiles = false;
                    RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);

                    RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
                    RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

                    RunParams.ExchangeMethod = EnumExchangeMethod.File_to_Store;

                    RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

                    // XmlDocument.Load throws if the orders schema is missing or not well-formed
                    // XML.
                    schema = _FileNames.Import_Orders_Inshop3_Cfg;
                    RunParams.ImportCSVSchema.Load(schema);
                    RunParams.ExportTypeFile = EnumExchangeFile.CSV;

                    RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

                    RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

                    RunParams.ProgressHandler = Handle_Progress;
                    RunParams.ProgressUpdateInterval = 250;
                    break;
                case 1:
                    // Items always use InsertOrUpdate, whatever the import mode. Example: with
                    // ImportMode 2, sub-step 0 runs as Delete and sub-step 1 as InsertOrUpdate.
                    RunParams.ForcedImportType = EnumImportMode.InsertOrUpdate;

                    RunParams.WithFiles = false;
                    RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);

                    RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
                    RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

                    RunParams.ExchangeMethod = EnumExchangeMethod.File_to_Store;

                    RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

                    // XmlDocument.Load throws if the order-items schema is missing or not
                    // well-formed XML.
                    schema = _FileNames.Import_OrderItems_Inshop3_Cfg;
                    RunParams.ImportCSVSchema.Load(schema);
                    RunParams.ExportTypeFile = EnumExchangeFile.CSV;

                    RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

                    RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

                    RunParams.ProgressHandler = Handle_Progress;
                    RunParams.ProgressUpdateInterval = 250;
                    break;
            }

            return RunParams;
        }
    }
}
