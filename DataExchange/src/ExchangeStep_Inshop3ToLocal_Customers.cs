/*
 * Prepares a CSV import of customers from files into the local store, using the fixed customers
 * schema. It always records the outcome in the customer upload status. The forced import type
 * comes from the settings' import mode only when the import is from InShop3.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_Inshop3ToLocal_Customers: ExchangeStep_Base
    {
        public ExchangeStep_Inshop3ToLocal_Customers(int ID,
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
            // Passes true rather than a data-type flag, so the customer upload status is evaluated
            // on every run of this step.
            EvaluateExchangeStatusFromResult(Result, true, ref _ExchangeStatusResults.CustomersUpload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            if (_Params.ImportFromInShop3)
            {
                // Mode 1 gives InsertOrUpdate. Mode 2 and any other value, including 0, give
                // Delete. Imports not from InShop3 always use InsertOrUpdate.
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
            // The file-info path is still supplied, even though no files are transferred.
            RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ExchangeMethod = EnumExchangeMethod.File_to_Store;

            RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

            string schema = _FileNames.Import_Customers_Inshop3_Cfg;
            // XmlDocument.Load throws if the customers schema file is missing or not well-formed
            // XML, which stops preparation.
            RunParams.ImportCSVSchema.Load(schema);
            RunParams.ExportTypeFile = EnumExchangeFile.CSV;

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

            RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            return RunParams;
        }
    }
}
