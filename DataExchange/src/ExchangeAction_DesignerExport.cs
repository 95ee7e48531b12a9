/*
 * Action that runs the designer export through the DESIGNER_EXPORT executor as at most one
 * ExchangeStep_DesignerExchange step over the requested catalogue, customer and order types; it
 * passes no OSF batch.
 */
namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_DesignerExport : ExchangeAction_Base
    {
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                return "Export";
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                    return "z inShop3 Designeru.";
            }
        }

        public ExchangeAction_DesignerExport(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.DESIGNER_EXPORT;
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

            if(!_Settings.Step_DesignerExport_Disabled)
            {
                ProcessingDataType DataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false);
                ProcessingEntity nStep = new ExchangeStep_DesignerExchange(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                nResult.AddEntity(nStep);
            }
            else
            {
                // With the step disabled, clearing all three flags makes the description that the
                // base constructor builds next fall back to "dat"; the step list stays empty.
                _DataType.Catalogue = false;
                _DataType.Customers = false;
                _DataType.Orders = false;
            }

            return nResult;
        }
    }
}
