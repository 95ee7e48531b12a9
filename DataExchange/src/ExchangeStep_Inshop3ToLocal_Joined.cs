/*
 * Prepares a combined file-to-store import of catalogue, customers and orders and records all
 * three upload statuses. The import type and exchange mode follow the settings' import mode only
 * for InShop3 imports. Catalogue runs ask the executor to build the file list unless the settings
 * say to reuse the existing one. Either a custom transformation schema from the settings or the
 * built-in InShop3 CSV schema is loaded.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_Inshop3ToLocal_Joined: ExchangeStep_Base
    {
        public ExchangeStep_Inshop3ToLocal_Joined(int ID,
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

            if (_Params.ImportFromInShop3)
            {
                // Mode 1 gives InsertOrUpdate with ExchangeMode 0, and mode 2 gives Delete with
                // ExchangeMode 1. Any other value forces Delete but leaves ExchangeMode as the
                // base set it. For imports not from InShop3, both values stay as the base set
                // them.
                switch (_Settings.ImportMode)
                {
                    case 1:
                        RunParams.ForcedImportType = EnumImportMode.InsertOrUpdate;
                        RunParams.ExchangeMode = 0;
                        break;
                    case 2:
                        RunParams.ForcedImportType = EnumImportMode.Delete;
                        RunParams.ExchangeMode = 1;
                        break;
                    default:
                        RunParams.ForcedImportType = EnumImportMode.Delete;
                        break;
                }
            }

            RunParams.WithFiles = _DataType.Catalogue;

            // The file list is built and a file-info XML path is given only for catalogue runs
            // that do not reuse the existing list. Otherwise the list flag is cleared and the path
            // is empty.
            if (RunParams.WithFiles && !_Settings.INSHOP3_TO_LOCAL_UseExistingFileList)
            {
                RunParams.CreateImportFileList = true;
                RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);
            }
            else
            {
                RunParams.CreateImportFileList = false;
                RunParams.ImportFileInfoPath = string.Empty;
            }

            RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ExchangeMethod = EnumExchangeMethod.File_to_Store;

            RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

            // A custom schema takes its type from the settings. A CSV schema is loaded into
            // ImportCSVSchema, and any other type is passed by path as ImportXmlSchema, leaving
            // the CSV document empty. Both paths are resolved through ExchangeClientRelative.
            if (_Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema)
            {
                RunParams.ExportTypeFile = GetTypeFile(_Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaType);

                if (RunParams.ExportTypeFile == EnumExchangeFile.CSV)
                    RunParams.ImportCSVSchema.Load(_FileNames.ExchangeClientRelative(_Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaFile));
                else
                    RunParams.ImportXmlSchema = _FileNames.ExchangeClientRelative(_Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaFile);
            }
            else
            {
                // Built-in default: XmlDocument.Load throws if the file is missing or not
                // well-formed XML.
                RunParams.ImportCSVSchema.Load(_FileNames.Import_Inshop3_Cfg);
                RunParams.ExportTypeFile = EnumExchangeFile.CSV;
            }
            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

            RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            return RunParams;
        }
    }
}
