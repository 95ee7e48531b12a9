/*
 * Action that exports local data to a file through the EXCHANGE_CLIENT_CONTROL executor using at
 * most one ExchangeStep_LocalToCSV_Joined step; unlike the server actions it prepares no
 * configuration file.
 */
using System.Linq;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_LocalToCSV : ExchangeAction_Base
    {
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string nResult = "Export";
                // The label follows DownloadMode, not UploadMode: Changes gives "Export změn", All
                // gives "Export všech".
                if (_DataType.DownloadMode == ExchMode.Changes)
                    nResult += " změn";
                if (_DataType.DownloadMode == ExchMode.All)
                    nResult += " všech";
                return nResult; ;
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "do souboru.";
            }
        }

        public ExchangeAction_LocalToCSV(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        /// <summary>
        /// Adds nothing to the base; the steps run through the base implementation.
        /// </summary>
        protected override EntityProcessingResult Perform()
        {
            return base.Perform();
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

            if (!_Settings.Step_LocalToCSV_Joined_Disabled)
            {
                // The step receives the type flags and both transfer modes; a disabled step
                // instead clears the flags, leaving an empty list and a "dat" description.
                ProcessingDataType DataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity nStep = new ExchangeStep_LocalToCSV_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                nResult.AddEntity(nStep);
            }
            else
            {
                _DataType.Catalogue = false;
                _DataType.Customers = false;
                _DataType.Orders = false;
            }

            return nResult;
        }
    }
}
