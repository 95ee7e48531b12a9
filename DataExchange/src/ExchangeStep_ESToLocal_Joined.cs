/*
 * Prepares a combined import of catalogue, customers and orders from files into the local store,
 * and records the result in the three upload statuses. PrepareExecutorRunParams starts from the
 * base parameters. It chooses the file list source, paths and the transformation schema and type,
 * and checks whether the data files hold deletions to set the exchange mode. It then adds any
 * special product-import options. The OSF batch given to the constructor is read only when
 * catalogue files are included, to find an existing picture file list. GetMode turns the delete
 * marker of one data file into an import mode.
 */
using System;
using Inshop3Utils;
using Quaretix.InShop.DataExchanger.Client;


namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_ESToLocal_Joined: ExchangeStep_Base
    {
        /// <summary>
        /// Optional; may be null, in which case the executor is asked to build the import file list
        /// itself.
        /// </summary>
        protected OsfBatch _OSF;

        public ExchangeStep_ESToLocal_Joined(int ID,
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
            // The same Result feeds each upload status, with the matching data-type flag passed
            // along.
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersUpload);
            EvaluateExchangeStatusFromResult(Result,_DataType.Orders, ref _ExchangeStatusResults.OrdersUpload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            // Files are handled only when the catalogue takes part. When
            // ES_TO_LOCAL_UseExistingFileList is set, neither the picture file nor
            // CreateImportFileList is touched, so the base values stay.
            RunParams.WithFiles = _DataType.Catalogue;

            if (RunParams.WithFiles && !_Settings.ES_TO_LOCAL_UseExistingFileList)
            {
                if (_OSF == null)
                {
                        // pro pripad bez fileOnstruct.osf
                        RunParams.CreateImportFileList = true;
                }
                else
                {
                    // The OSF batch may name a picture file under the import root. A null or empty
                    // answer falls back to having the executor build the list.
                    RunParams.CSVImportPictureFile = _OSF.GetPictureFile(_FileNames.ImportFileRootDir(_Params, 
                        _ExecutorsManager.InitParams, 
                        _Settings));
                    if (string.IsNullOrEmpty(RunParams.CSVImportPictureFile)) RunParams.CreateImportFileList = true;
                }
            }

            // A file-info XML path is given only for catalogue runs. Customer-only or order-only
            // runs get an empty string.
            if (_DataType.Catalogue)
                RunParams.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);
            else
                RunParams.ImportFileInfoPath = string.Empty;

            RunParams.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            RunParams.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);

            RunParams.ExchangeMethod = EnumExchangeMethod.File_to_Store;

            RunParams.ImportCSVSchema = new System.Xml.XmlDocument();
            RunParams.ImportCSVSchema = new System.Xml.XmlDocument();

            // The schema type has this precedence: run parameters first, then settings (only when
            // the settings' custom-schema flag is on), then CSV. This choice is made separately
            // from the schema file below, so a type from settings can be paired with a file from
            // the parameters.
            if (!string.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaType))
                RunParams.ExportTypeFile = this.GetTypeFile(_Params.ES_TO_LOCAL_CustomTransformationSchemaType);
            else if (_Settings.ES_TO_LOCAL_UseCustomTransformationSchema && !string.IsNullOrEmpty(_Settings.ES_TO_LOCAL_CustomTransformationSchemaType))
                RunParams.ExportTypeFile = this.GetTypeFile(_Settings.ES_TO_LOCAL_CustomTransformationSchemaType);
            else
                RunParams.ExportTypeFile = EnumExchangeFile.CSV;


            // Same precedence for the schema file, with custom paths resolved through
            // ExchangeClientRelative. The built-in Import_Inshop3_Cfg is the fallback.
            string schema;
            if (!string.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile))
                schema = _FileNames.ExchangeClientRelative(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile);
            else if (_Settings.ES_TO_LOCAL_UseCustomTransformationSchema && !string.IsNullOrEmpty(_Settings.ES_TO_LOCAL_CustomTransformationSchemaFile))
                schema = _FileNames.ExchangeClientRelative(_Settings.ES_TO_LOCAL_CustomTransformationSchemaFile);
            else
                schema = _FileNames.Import_Inshop3_Cfg;

            // CSV imports load the schema into ImportCSVSchema, where XmlDocument.Load throws if
            // the file is missing or not well-formed XML. Other types pass only the path as
            // ImportXmlSchema and leave ImportCSVSchema as an empty document.
            if (RunParams.ExportTypeFile == EnumExchangeFile.CSV)
            {
                // Emulation is switched on only for imports that do not come from InShop3.
                // Otherwise the base value is left.
                if (!_Params.ImportFromInShop3)
                    RunParams.InShop3Emulation = true;

                RunParams.ImportCSVSchema.Load(schema);

                // The data files decide the mode in a fixed order: store.txt, then customers.txt,
                // then orders.txt, and each later file is consulted only while the mode is still
                // unknown. Example: a catalogue and orders run where store.txt gives no marker and
                // orders.txt is marked as delete yields Delete, so ExchangeMode becomes 1.
                EnumImportMode needOperation = EnumImportMode.InsertOrUpdateUnknow;
                if (_DataType.Catalogue)
                    needOperation = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings,"store.txt"));

                if (needOperation == EnumImportMode.InsertOrUpdateUnknow && _DataType.Customers)
                    needOperation = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings,"customers.txt"));

                if (needOperation == EnumImportMode.InsertOrUpdateUnknow && _DataType.Orders)
                    needOperation = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings,"orders.txt"));


                // Reset so that only the Replace case below forces a specific import type.
                RunParams.ForcedImportType = EnumImportMode.InsertOrUpdateUnknow;

                // Only ever switched on here. When the flag is off, the base value remains.
                if (_Params.ES_TO_LOCAL_InsertDisabled) RunParams.InsertDisabled = true;

                switch (needOperation)
                {
                    case EnumImportMode.InsertOrUpdate:
                        RunParams.ExchangeMode = 0;
                        break;
                    case EnumImportMode.Delete:
                        RunParams.ExchangeMode = 1;
                        break;
                    case EnumImportMode.InsertOrUpdateUnknow:
                        // With no marker in any file, the explicit ES_TO_LOCAL_ImportMode
                        // parameter decides. Replace also runs with ExchangeMode 1 but
                        // additionally forces the Replace import type. Any other parameter value
                        // leaves ExchangeMode as the base set it.
                        if (_Params.ES_TO_LOCAL_ImportMode.HasValue)
                        {
                            switch (_Params.ES_TO_LOCAL_ImportMode.Value)
                            {
                                case EnumImportMode.InsertOrUpdate:
                                    RunParams.ExchangeMode = 0;
                                    break;
                                case EnumImportMode.Delete:
                                    RunParams.ExchangeMode = 1;
                                    break;
                                case EnumImportMode.Replace:
                                    RunParams.ExchangeMode = 1;
                                    RunParams.ForcedImportType = EnumImportMode.Replace;
                                    break;
                            }
                        }
                        else
                            RunParams.ExchangeMode = 1;
                        break;
                    // Any mode other than the three handled above aborts preparation with
                    // NotImplementedException, which carries the mode name.
                    default:
                        throw new NotImplementedException("Nepodporovany typ datove vymeny: " + needOperation.ToString());
                }
            }
            else
            {
                RunParams.ForcedImportType = EnumImportMode.InsertOrUpdateUnknow;
                RunParams.ImportXmlSchema = schema;
            }

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

            RunParams.ExchangeType = CreateExchangeTypeString(_DataType);

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            // Special import data is filled in when any special-product parameter differs from its
            // neutral value (None, empty text, false, or a null language list), or when a price
            // list ID is given. A currency code alone does not trigger the block.
            if (!(_Params.SpecialImportProduct_SpecialWay == EnumSpecialImportProductWay.None &&
                _Params.SpecialImportProduct_Department == EnumSpecialImportProductDepartment.None &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_CategorizationTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_DepartmentTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_LevelTextID) &&
                string.IsNullOrEmpty(_Params.SpecialImportProduct_SupplierTextID) &&
                !_Params.SpecialImportProduct_PreserveEndPrices &&
                (_Params.SpecialImportProduct_PreserveLanguages == null)) || !string.IsNullOrEmpty(_Params.SpecialImportProduct_PriceListTextID))
            {

                // A SpecialImportData object already supplied by the base is reused and
                // overwritten field by field.
                if (RunParams.SpecialImportData == null) RunParams.SpecialImportData = new DataTransfer.SpecialImportProduct();

                RunParams.SpecialImportData.SpecialWay = _Params.SpecialImportProduct_SpecialWay;
                RunParams.SpecialImportData.Department = _Params.SpecialImportProduct_Department;
                RunParams.SpecialImportData.CategorizationTextID = _Params.SpecialImportProduct_CategorizationTextID;
                RunParams.SpecialImportData.DepartmentTextID = _Params.SpecialImportProduct_DepartmentTextID;
                RunParams.SpecialImportData.LevelTextID = _Params.SpecialImportProduct_LevelTextID;
                RunParams.SpecialImportData.SupplierTextID = _Params.SpecialImportProduct_SupplierTextID;
                RunParams.SpecialImportData.PreserveEndPrices = _Params.SpecialImportProduct_PreserveEndPrices;
                RunParams.SpecialImportData.PreserveLanguages = _Params.SpecialImportProduct_PreserveLanguages;
                if (!string.IsNullOrEmpty(_Params.SpecialImportProduct_PriceListTextID))
                {
                    RunParams.SpecialImportData.PriceListTextID = _Params.SpecialImportProduct_PriceListTextID;
                }
                // The currency code is copied only when it is non-empty, so any value already
                // present on a reused object is kept otherwise.
                if (!string.IsNullOrEmpty(_Params.SpecialImportProduct_CurrencyCode))
                    RunParams.SpecialImportData.CurrencyCode = _Params.SpecialImportProduct_CurrencyCode;
            }

            return RunParams;
        }

        /// <summary>
        /// Functions.getIsDeleteRecord gives true for Delete, false for InsertOrUpdate, and null
        /// for InsertOrUpdateUnknow, which lets the caller go on to the next data file.
        /// </summary>
        protected EnumImportMode GetMode(string FileName)
        {
            bool? isDelete = Functions.getIsDeleteRecord(FileName);
            if (isDelete.HasValue)
            {
                if (isDelete.Value)
                    return EnumImportMode.Delete;
                else
                    return EnumImportMode.InsertOrUpdate;
            }
            else
                return EnumImportMode.InsertOrUpdateUnknow;
        }
    }
}
