/*
 * Prepares an export of the local store's catalogue to an XML file. The file is written back into
 * the import catalogue directory, and its outcome is recorded only in the store download status.
 * The schema defaults to a fixed file name unless the run parameters name a custom one. Special
 * product options, including stock-validity and storeroom-joining flags, are attached when any of
 * them is set.
 */
using Inshop3Utils;
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_ExportCatalogue : ExchangeStep_Base
    {
        /// <summary>
        /// Kept from the constructor; this class does not read it.
        /// </summary>
        protected OsfBatch _OSF;

        public ExchangeStep_ExportCatalogue(int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager,
            OsfBatch OSF)
            : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
            _OSF = OSF;
        }

        protected override void EvaluateResults()
        {
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreDownload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            RunParams.WithFiles = false;
            RunParams.ImportFileInfoPath = string.Empty;

            RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);
            // The destination is the same catalogue directory used as input, so the exported file
            // lands where a later import from that directory would look.
            RunParams.DestDir = RunParams.InputDir;

            RunParams.ExchangeMethod = EnumExchangeMethod.ConvertStore_to_File;

            RunParams.ExportTypeFile = EnumExchangeFile.XML;

            // The default is a bare relative name, unlike the override, which is resolved through
            // ExchangeClientRelative. Only the run parameter is consulted here; the settings'
            // custom schema is ignored.
            string filePath = "catalogue_cfg.xml";
             
            if (!string.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile))
                filePath  = _FileNames.ExchangeClientRelative(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile);
            
            RunParams.ForcedImportType = EnumImportMode.InsertOrUpdateUnknow;

            RunParams.ExportXmlSchema = filePath;

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Export());

            RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            // Unlike the import step, a non-null language list alone triggers this block and a
            // price list ID is not considered. KeepAmountInStoreValidity and
            // JoinDifferentStorerooms are copied inside the block but never trigger it on their
            // own.
            if (!(_Params.SpecialImportProduct_SpecialWay == EnumSpecialImportProductWay.None &&
                _Params.SpecialImportProduct_Department == EnumSpecialImportProductDepartment.None &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_CategorizationTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_DepartmentTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_LevelTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_SupplierTextID) &&
                !_Params.SpecialImportProduct_PreserveEndPrices)
                || (_Params.SpecialImportProduct_PreserveLanguages != null))
            {

                // A SpecialImportData object already supplied by the base is reused and its fields
                // are overwritten.
                if (RunParams.SpecialImportData == null) RunParams.SpecialImportData = new DataTransfer.SpecialImportProduct();

                RunParams.SpecialImportData.SpecialWay = _Params.SpecialImportProduct_SpecialWay;
                RunParams.SpecialImportData.Department = _Params.SpecialImportProduct_Department;
                RunParams.SpecialImportData.CategorizationTextID = _Params.SpecialImportProduct_CategorizationTextID;
                RunParams.SpecialImportData.DepartmentTextID = _Params.SpecialImportProduct_DepartmentTextID;
                RunParams.SpecialImportData.LevelTextID = _Params.SpecialImportProduct_LevelTextID;
                RunParams.SpecialImportData.SupplierTextID = _Params.SpecialImportProduct_SupplierTextID;
                RunParams.SpecialImportData.PreserveEndPrices = _Params.SpecialImportProduct_PreserveEndPrices;
                RunParams.SpecialImportData.PreserveLanguages = _Params.SpecialImportProduct_PreserveLanguages;
                RunParams.SpecialImportData.KeepAmountInStoreValidity = _Params.SpecialImportProduct_KeepAmountInStoreValidity;
                RunParams.SpecialImportData.JoinDifferentStorerooms = _Params.SpecialImportProduct_JoinDifferentStorerooms;
            }

            return RunParams;
        }

        /// <summary>
        /// Returns InsertOrUpdate whatever file name is passed; the file is not read.
        /// </summary>
        protected EnumImportMode GetMode(string FileName)
        {
            return EnumImportMode.InsertOrUpdate;
        }
    }
}
