/*
 * Action that synchronizes local changes with the server in both directions: Perform writes a
 * download configuration from the import fragments and an upload configuration from the export
 * fragments of the requested types, then runs at most one ExchangeStep_LocalAndServerSync_Joined
 * step through the EXCHANGE_CLIENT_CONTROL executor.
 */
namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_LocalAndServerSync : ExchangeAction_Base
    {
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                return "Synchronizace změn";
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "inshop4 Manageru se serverem.";
            }
        }

        public ExchangeAction_LocalAndServerSync(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager,null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        protected override EntityProcessingResult Perform()
        {
            // The download configuration is written first; if saving it fails, the exception ends
            // the method before the upload configuration is written or any step runs.
            XMLJoiner XmlJoiner = new XMLJoiner("IMPORT");
            if (_DataType.Catalogue)
                XmlJoiner.AddXML(_FileNames.ImportCatalogueCfg);
            if (_DataType.Customers)
                XmlJoiner.AddXML(_FileNames.ImportCustomersCfg);
            if (_DataType.Orders)
                XmlJoiner.AddXML(_FileNames.ImportOrdersCfg);
            if (!XmlJoiner.Save(_FileNames.DownloadFromServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.DownloadFromServerCfg);
            }

            XmlJoiner = new XMLJoiner("EXPORT");

            if (_DataType.Catalogue)
                XmlJoiner.AddXML(_FileNames.ExportCatalogueCfg);
            if (_DataType.Customers)
                XmlJoiner.AddXML(_FileNames.ExportCustomersCfg);
            if (_DataType.Orders)
                XmlJoiner.AddXML(_FileNames.ExportOrdersCfg);

            // Only the upload configuration gets "all" here; the download configuration above is
            // saved without this call.
            XmlJoiner.ReplaceRewriteOnServer("all");
            if (!XmlJoiner.Save(_FileNames.UploadToServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.UploadToServerCfg);
            }

            return base.Perform();
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            {
                ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

                if(!_Settings.Step_LocalAndServerSync_Joined_Disabled)
                {
                    // The step receives both transfer modes as well as the type flags, unlike the
                    // designer export, which passes only the three flags.
                    ProcessingDataType DataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                    ProcessingEntity nStep = new ExchangeStep_LocalAndServerSync_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                    nResult.AddEntity(nStep);
                }
                else
                {
                    // As in the other actions, a disabled step clears the flags so the description
                    // reads "dat" and the step list stays empty.
                    _DataType.Catalogue = false;
                    _DataType.Customers = false;
                    _DataType.Orders = false;
                }

                return nResult;
            }
        }
    }
}
