/*
 * Defines an exchange step that adds nothing to the base class: it uses the base run parameters
 * for every sub-step unchanged and records no exchange status after the run.
 */
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    internal class ExchangeStep_DesignerExchange : ExchangeStep_Base
    {
        public ExchangeStep_DesignerExchange(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager) : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);
            return RunParams;
        }

        protected override void EvaluateResults()
        {
        }
    }
}
