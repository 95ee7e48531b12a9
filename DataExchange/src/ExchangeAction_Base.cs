/*
 * Defines the lifecycle shared by the exchange actions. The constructor asks the subclass for its
 * step list and then builds a Czech description from the action label, the data-type phrase and
 * the source/destination label. StartProcessing creates and initializes an executor under the
 * action's ID, Perform activates it and runs the steps while forwarding their progress, and Run
 * turns a failed initialization into CANCELED. Subclasses set _ExecutorType in their constructors
 * and override CreateSteps and the two label properties, while cancelling and result evaluation
 * are handed to the step list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.DesignerExchange;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ExchangeAction_Base : ProcessingEntity
    {
        /// <summary>
        /// Set by each subclass constructor, which runs after CreateSteps has already been called
        /// from this constructor; StartProcessing reads it when creating the executor.
        /// </summary>
        protected ExecutorTypes _ExecutorType;
        protected ExchangeFileNames _FileNames;
        protected DataExchangeSettings _Settings;
        protected ExchangeParams _Params;
        protected ExecutorsManager _ExecutorsManager;
        protected string _Description;
        protected ProcessingEntitiesList<ExchangeStep_Base> _Steps;

        /// <summary>
        /// Stays false until StartProcessing stores the executor's Initialize result; Run reads it
        /// to tell a failed initialization apart from other reasons the processing did not start.
        /// </summary>
        protected bool _ExecutorInitializationSucceded;

        /// <summary>
        /// Only the local-import action passes a batch here; the other actions pass null.
        /// </summary>
        protected OsfBatch _OSF;

        protected virtual string _ActionExchangeTypeDescription
        {
            get
            {
                return "Zpracování";
            }
        }

        protected virtual string _SourceDestinationDescription
        {
            get
            {
                return "";
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
        }

        public ExchangeAction_Base(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager, OsfBatch OSF)
            : base(ID, DataType)
        {
            _OSF = OSF;
            _FileNames = FileNames;
            _Settings = Settings;
            _Params = Params;
            _ExecutorsManager = ExecutorsManager;
            // Steps are built before the description because subclass CreateSteps overrides may
            // clear the catalogue, customer and order flags when their step is disabled, and the
            // description then reflects the cleared flags; both calls reach overrides before the
            // subclass constructor body has run.
            _Steps = CreateSteps();
            _Description = CreateDescription();
        }

        protected override void HandleCancelRequest()
        {
            _Steps.Cancel();
            base.HandleCancelRequest();
        }

        public List<string> ProtocolFileNames
        {
            get
            {
                // Collects each step's protocol files in step order and keeps only the first
                // occurrence: steps listing [a, b] and [b, c] give [a, b, c]. A null or empty step
                // list gives an empty list.
                List<string> nResult = new List<string>();
                if (_Steps == null || _Steps.Entities.Count == 0)
                    return nResult;
                else
                {
                    foreach (ExchangeStep_Base x in _Steps.Entities)
                    {
                        foreach (string file in x.ProtocolFileNames)
                        {
                            if (!nResult.Contains(file))
                                nResult.Add(file);
                        }
                    }

                    return nResult;
                }
            }
        }

        protected override bool StartProcessing()
        {
            // The executor must exist before base.StartProcessing and is then initialized under
            // the same ID; a false result is returned and remembered for Run.
            _ExecutorsManager.Create(ID, _ExecutorType);

            base.StartProcessing();
            _ExecutorInitializationSucceded = _ExecutorsManager.Initialize(ID);
            return _ExecutorInitializationSucceded;
        }

        protected override void EvaluateResults()
        {
            _ExchangeStatusResults = _Steps.ExchangeStatusResults;
        }

        public override EntityProcessingResult Run()
        {
            _Result = base.Run();
            // Only a start blocked by a failed executor initialization becomes CANCELED and is
            // finished here; other not-started results pass through unchanged.
            if (_Result == EntityProcessingResult.PROCESSING_DID_NOT_START)
            {
                if(!_ExecutorInitializationSucceded)
                {
                    _Result = EntityProcessingResult.CANCELED;
                    FinishProcessing();
                }
            }
            return Result;
        }

        protected override EntityProcessingResult Perform()
        {
            // No step has run yet, so only the entity's own cancel handling is needed, not the
            // step-list cancel of the override.
            if (Cancelling)
            {
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }
            else
            {
                _ExecutorsManager.Activate(ID);
                // Step progress reaches this entity's UpdateProgress only while the steps run.
                _Steps.Progress += new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);
                EntityProcessingResult nResult = _Steps.Run();
                _Steps.Progress -= Handle_Progress;

                // The executor is deactivated only after a successful run; any other result leaves
                // it as it is.
                if (nResult == EntityProcessingResult.SUCCESS)
                    _ExecutorsManager.Deactivate();

                return nResult;
            }
        }

        protected string CreateDescription()
        {
            // Joins the action label, data-type phrase and source/destination label with single
            // spaces and appends a period; an empty action label adds no leading space.
            string sDescription = "";
            if (!string.IsNullOrEmpty(_ActionExchangeTypeDescription))
            {
                sDescription += _ActionExchangeTypeDescription;
            }

            if (!string.IsNullOrEmpty(sDescription))
                sDescription += " ";

            sDescription += CreateDataTypeString();

            if(!string.IsNullOrEmpty(_SourceDestinationDescription))
            {
                if (!string.IsNullOrEmpty(sDescription))
                    sDescription += " ";

                sDescription += _SourceDestinationDescription;
            }

            sDescription += ".";

            return sDescription;
        }

        protected string CreateDataTypeString()
        {
            string sDescription = "";

            // Lists the selected types in Czech: catalogue and orders give "položek katalogu a
            // objednávek", all three give "položek katalogu, zákazníků a objednávek"; with no type
            // selected the result is "dat".
            if (_DataType.NotKnown)
                return sDescription + "dat";
            else
            {
                if (_DataType.Catalogue)
                    sDescription += "položek katalogu";

                if (_DataType.Customers)
                {
                    if (_DataType.Catalogue)
                    {
                        if (_DataType.Orders)
                            sDescription += ", zákazníků";
                        else
                            sDescription += " a zákazníků";
                    }
                    else
                        sDescription += "zákazníků";
                }

                if (_DataType.Orders)
                {
                    if (_DataType.Catalogue || _DataType.Customers)
                        sDescription += " a objednávek";
                    else
                        sDescription += "objednávek";
                }

                if (string.IsNullOrEmpty(sDescription))
                    sDescription = "dat";

                return sDescription;
            }
        }
        
        protected virtual ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            return new ProcessingEntitiesList<ExchangeStep_Base>();
        }

        private void Handle_Progress(object sender, ProcessingProgress_EventArgs e)
        {
            UpdateProgress(e.Progress);
        }

        public class Action_EventArgs : EventArgs
        {
            public ExchangeAction_Base Action;

            public Action_EventArgs(ExchangeAction_Base Action)
            {
                this.Action = Action;
            }
        }
    }
}
