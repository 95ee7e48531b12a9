/*
 * Action that downloads data from the server: Perform joins the import configuration fragments of
 * the requested types into the download configuration file, then runs at most one
 * ExchangeStep_ServerToLocal_Joined step through the EXCHANGE_CLIENT_CONTROL executor. An optional
 * start date given to the constructor is passed to that step after the base constructor has built
 * it.
 */
using System;
using System.Linq;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_ServerToLocal : ExchangeAction_Base
    {
        /// <summary>
        /// Optional start date; null is handed on to the step as null.
        /// </summary>
        DateTime? _DateFrom;

        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string sResult = "Stažení";
                if (_DataType.DownloadMode == ExchMode.Changes)
                    sResult += " změn";
                if (_DataType.DownloadMode == ExchMode.All)
                    sResult += " všech";
                return sResult;
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "ze serveru.";
            }
        }

        public ExchangeAction_ServerToLocal(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager,DateTime? DateFrom)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager,null)
        {
            _DateFrom = DateFrom;
            // CreateSteps ran inside the base constructor, before _DateFrom was set, so the date
            // is pushed into each joined server-to-local step afterwards; other step types are
            // skipped.
            foreach(ExchangeStep_Base x in _Steps)
            {
                ExchangeStep_ServerToLocal_Joined nStep = x as ExchangeStep_ServerToLocal_Joined;
                if(nStep != null)
                    nStep.DateFrom = _DateFrom;
            }
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        protected override EntityProcessingResult Perform()
        {
            XMLJoiner XmlJoiner = new XMLJoiner("IMPORT");
            if (_DataType.Catalogue)
                XmlJoiner.AddXML(_FileNames.ImportCatalogueCfg);
            if (_DataType.Customers)
                XmlJoiner.AddXML(_FileNames.ImportCustomersCfg);
            if (_DataType.Orders)
                XmlJoiner.AddXML(_FileNames.ImportOrdersCfg);

            // The sync action saves its download file without this call, while the download
            // configuration here is saved with "all".
            XmlJoiner.ReplaceRewriteOnServer("all");
            if (!XmlJoiner.Save(_FileNames.DownloadFromServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.DownloadFromServerCfg);
            }

            return base.Perform();
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            {
                ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

                // When enabled, one joined step gets the three type flags and both transfer modes;
                // otherwise the flags are cleared, giving an empty step list and a "dat"
                // description.
                if (!_Settings.Step_ServerToLocal_Joined_Disabled)
                {
                    ProcessingDataType DataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                    ProcessingEntity nStep = new ExchangeStep_ServerToLocal_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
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
}
