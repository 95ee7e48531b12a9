/*
 * Serves as the base for exchange steps that each run the external executor registered for their
 * action ID through ExecutorsManager, once per sub-step. Perform repeats the run _SubStepCount
 * times (one unless a subclass changes it) and stops at the first result that is neither SUCCESS
 * nor WARNING or at a pending cancel. PrepareExecutorRunParams is the hook through which
 * subclasses shape each run. Protocol files registered with AddProtocol are emptied first and
 * collected for ExchangeManager to join. Helpers map results to exchange status values and build
 * type strings.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ExchangeStep_Base : ProcessingEntity
    {
        #region Items

        protected ExecutorsManager _ExecutorsManager;

        /// <summary>
        /// The ID under which ExchangeManager registered the executor this step runs.
        /// </summary>
        protected Int32 _ActionID;

        protected ExchangeFileNames _FileNames;
        protected DataExchangeSettings _Settings;
        protected ExchangeParams _Params;

        /// <summary>
        /// Number of executor runs in Perform; it defaults to 1, and a subclass can raise it.
        /// </summary>
        protected int _SubStepCount;

        protected List<string> _ProtocolFileNames;

        #endregion

        #region Creating and destroy, init

        public ExchangeStep_Base(Int32 ID, Int32 ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params,
            ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager) : base(ID, DataType)
        {
            _ActionID = ActionID;
            _Params = Params;
            _Settings = Settings;
            _FileNames = FileNames;
            _ExecutorsManager = ExecutorsManager;

            _SubStepCount = 1;

            _ProtocolFileNames = new List<string>();
        }

        /// <summary>
        /// Stops the running executor before the base cancel handling, so a long external run does
        /// not block the cancel.
        /// </summary>
        protected override void HandleCancelRequest()
        {
            _ExecutorsManager.CancelExecutor();

            base.HandleCancelRequest();
        }
        
        #endregion

        #region Items PROPERTIES

        public List<string> ProtocolFileNames
        {
            get { return _ProtocolFileNames; }
        }

        #endregion

        #region Items METHODS

        /// <summary>
        /// Registers a protocol file and deletes any existing copy so the executor writes it from
        /// scratch; a failed delete is ignored. Null, empty and already registered names are not
        /// deleted or added again. The name is returned so the call can be used inline.
        /// </summary>
        protected string AddProtocol(string ProtocolFileName)
        {
            if (!String.IsNullOrEmpty(ProtocolFileName))
            {
                if (!_ProtocolFileNames.Contains(ProtocolFileName))
                {
                    #region Make empty file for cursor position control

                    try
                    {
                        if (File.Exists(ProtocolFileName))
                            File.Delete(ProtocolFileName);
                    }
                    catch (Exception)
                    {
                    }

                    #endregion

                    _ProtocolFileNames.Add(ProtocolFileName);
                }
            }

            return ProtocolFileName;
        }

        /// <summary>
        /// The base ignores the sub-step index and passes only the import flag; overrides can vary
        /// the parameters for each run.
        /// </summary>
        protected virtual ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams ERP = new ExecutorRunParams();

            ERP.ImportFromInShop = _Params.ImportFromInShop3;

            return ERP;
        }

        #endregion

        /// <summary>
        /// Returns the result of the last executor run. For example, with three sub-steps returning
        /// SUCCESS and then ERROR, the third is never started and ERROR is returned. With zero
        /// sub-steps the result stays NA, and a cancel noticed between runs returns CANCELED.
        /// </summary>
        protected override EntityProcessingResult Perform()
        {
            if (Cancelling)
            {
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }
            else
            {
                EntityProcessingResult Result = EntityProcessingResult.NA;

                for (int SubStep = 0; SubStep < _SubStepCount; SubStep++)
                {
                    if (CancelHandlingRequestWaiting())
                    {
                        Result = EntityProcessingResult.CANCELED;
                        break;
                    }
                    else
                    {
                        EntityProcessingResult RunResult = _ExecutorsManager.RunExecutor(_ActionID, PrepareExecutorRunParams(SubStep));

                        Result = RunResult;

                        if (!(Result == EntityProcessingResult.SUCCESS ||
                            Result == EntityProcessingResult.WARNING))
                        {
                            break;
                        }
                    }
                }

                return Result;
            }
        }

        /// <summary>
        /// Changes ItemResult only for items that were processed: SUCCESS and WARNING give
        /// E_SUCCESSFUL, ERROR and PROCESSING_DID_NOT_START give E_ERROR, and any other result,
        /// such as CANCELED, leaves the value unchanged.
        /// </summary>
        protected void EvaluateExchangeStatusFromResult(EntityProcessingResult EntityResult, Boolean ItemIsProcessed,
            ref ExchangeStatusItemResult ItemResult)
        {
            switch (EntityResult)
            {
                case EntityProcessingResult.SUCCESS:
                case EntityProcessingResult.WARNING:
                    if (ItemIsProcessed)
                        ItemResult = ExchangeStatusItemResult.E_SUCCESSFUL;
                    break;

                case EntityProcessingResult.ERROR:
                case EntityProcessingResult.PROCESSING_DID_NOT_START:
                    if (ItemIsProcessed)
                        ItemResult = ExchangeStatusItemResult.E_ERROR;
                    break;
            }
        }

        /// <summary>
        /// Appends a suffix for each selected data type in a fixed order; catalogue plus orders
        /// gives "ES_CATALOGUE_ORDERS", and no types gives just "ES".
        /// </summary>
        protected string CreateExchangeTypeString(ProcessingDataType DataTypes)
        {
            StringBuilder SB = new StringBuilder("ES");

            if (DataTypes.Catalogue)
                SB.Append("_CATALOGUE");
            if (DataTypes.Customers)
                SB.Append("_CUSTOMERS");
            if (DataTypes.Orders)
                SB.Append("_ORDERS");

            return SB.ToString();
        }

        protected void Handle_Progress(Object Sender, ProcessingProgress_EventArgs Args)
        {
            UpdateProgress(Args.Progress);
        }

        /// <summary>
        /// Matches the name case-insensitively; null, empty and unrecognised names all fall back to
        /// XML.
        /// </summary>
        protected EnumExchangeFile GetTypeFile(string TypeFileStr)
        {
            if (string.IsNullOrEmpty(TypeFileStr))
                return EnumExchangeFile.XML;

            switch (TypeFileStr.ToLower())
            {
                case "xml":
                    return EnumExchangeFile.XML;                    
                case "csv":
                    return EnumExchangeFile.CSV;                    
            }

            return EnumExchangeFile.XML;
        }
    }
}
