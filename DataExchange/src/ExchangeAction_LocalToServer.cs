/*
 * Action that sends local data to the server: Perform joins the export configuration fragments of
 * the requested types into the upload configuration file, then runs at most one
 * ExchangeStep_LocalToServer_Joined step through the EXCHANGE_CLIENT_CONTROL executor.
 */
using System.Linq;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_LocalToServer : ExchangeAction_Base
    {
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string nResult = "Odeslání";
                // The label follows UploadMode: Changes gives "Odeslání změn", All gives "Odeslání
                // všech", any other mode just "Odeslání".
                if (_DataType.UploadMode == ExchMode.Changes)
                    nResult += " změn";
                if (_DataType.UploadMode == ExchMode.All)
                    nResult += " všech";
                return nResult;
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "na server.";
            }
        }

        public ExchangeAction_LocalToServer(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager,null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        protected override EntityProcessingResult Perform()
        {
            XMLJoiner XmlJoiner = new XMLJoiner("EXPORT");
            if (_DataType.Catalogue)
                XmlJoiner.AddXML(_FileNames.ExportCatalogueCfg);
            if (_DataType.Customers)
                XmlJoiner.AddXML(_FileNames.ExportCustomersCfg);
            if (_DataType.Orders)
                XmlJoiner.AddXML(_FileNames.ExportOrdersCfg);

            // The sync action writes the same upload file with "all", while this passes an empty
            // value; a failed save throws before any step runs.
            XmlJoiner.ReplaceRewriteOnServer("");
            if (!XmlJoiner.Save(_FileNames.UploadToServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.UploadToServerCfg);
            }

            return base.Perform();
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

            // The step is added only when neither the settings nor the exchange parameters disable
            // it.
            if (!_Settings.Step_LocalToServer_Joined_Disabled && !_Params.LOCAL_TO_SERVER_Disabled)
            {
                ProcessingDataType DataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity nStep = new ExchangeStep_LocalToServer_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                nResult.AddEntity(nStep);
            }
            else
            {
                // Only the catalogue flag is cleared here, so the description still names
                // customers or orders when they were requested.
                _DataType.Catalogue = false;
            }

            return nResult;
        }
    }
}
