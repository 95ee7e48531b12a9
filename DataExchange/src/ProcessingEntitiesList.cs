/*
 * Runs a list of entities one after another as a single processing object. Perform hands each
 * entity to ProcessSingleEntity, which relays that entity's events while it runs and merges its
 * result into a running result; the running result ends the loop on error or cancel.
 * EvaluateResults then folds every entity's six exchange statuses into totals, and each entity
 * progress report recomputes the list's average. Cancel waits briefly for a current entity and
 * forwards the request to it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Quaretix.InShop.DataExchange
{
    public class ProcessingEntitiesList<ItemType> : ProcessingObject, IEnumerable<ItemType> where ItemType : ProcessingEntity
	{
        /// <summary>
        /// Entities are stored as the base type, but Perform, enumeration and RecalculateProgress
        /// cast each one to ItemType, so an entity of another subtype passed to AddEntity throws
        /// InvalidCastException there.
        /// </summary>
        protected List<ProcessingEntity> _Entities;
        public List<ProcessingEntity> Entities { get { return _Entities; } }
        protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();
        protected ItemType _CurrentEntity;

        public event EventHandler<EntityEvent_EventArgs<ItemType>> EntityStarted;

        public event EventHandler<EntityEvent_EventArgs<ItemType>> EntityFinished;

        public ProcessingEntitiesList()
        {
            _Entities = new List<ProcessingEntity>();
        }

        public void AddEntity(ProcessingEntity Entity)
        {
            _Entities.Add(Entity);
        }

        /// <summary>
        /// Returns the current count, so an ID taken just before each AddEntity matches that
        /// entity's index: 0, 1, 2 and so on.
        /// </summary>
        public int GetNewID()
        {
            return _Entities.Count;
        }

        /// <summary>
        /// The request is handled at once after it is flagged, so the flag is cleared again as soon
        /// as a current entity has been cancelled.
        /// </summary>
        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            HandleCancelRequest();
        }

        protected override void HandleCancelRequest()
        {
            // Polls up to 20 times at 200 ms, blocking the caller for about 4 seconds at most
            // while no entity has started.
            for (int i = 0; i < 20; i++)
            {
                if (_CurrentEntity == null)
                    Thread.Sleep(200);
                else
                    break;
            }

            // With no current entity the flag stays set, and Perform picks it up before the next
            // entity and reports CANCELED.
            if (_CurrentEntity != null)
            {
                // Base handling then clears the flag, so Perform stops only if this entity's Run
                // returns something other than SUCCESS or WARNING.
                _CurrentEntity.Cancel();
                base.HandleCancelRequest();
            }
        }

        #region - ProcessingObject -        
        protected override EntityProcessingResult Perform()
        {
            EntityProcessingResult Result = EntityProcessingResult.NA;

            if (Cancelling)
            {
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }

            if (_Entities.Count > 0)
            {
                //This signals wheter to execute the next operation 
                Result = EntityProcessingResult.SUCCESS;

                //Process all entities in connection list
                foreach(ProcessingEntity PEntity in _Entities)
                {
                    ItemType Entity = (ItemType) PEntity;

                    if (Cancelling)
                    {
                        Result = EntityProcessingResult.CANCELED;
                        base.HandleCancelRequest();
                        break;
                    }
                    // Result carries across entities, and a WARNING is never turned back into
                    // SUCCESS. Example: SUCCESS, WARNING, SUCCESS gives WARNING; SUCCESS, ERROR
                    // stops after the second entity with ERROR.
                    ProcessSingleEntity(Entity, ref Result);

                    if (Result == EntityProcessingResult.ERROR || Result == EntityProcessingResult.CANCELED)
                        break;
                }
               
            }
            else
            {
                Result = EntityProcessingResult.NO_ENTITIES_TO_RUN;
            }


            return Result;
        }

        /// <summary>
        /// Run calls this after every Perform. Statuses are merged in list order, and afterwards
        /// the orders download total is tied to the customers download total.
        /// </summary>
        protected override void EvaluateResults()
        {
            foreach (ProcessingEntity PEntity in _Entities)
            {
                ComputeExchangeStatus(ref _ExchangeStatusResults.StoreDownload, PEntity.ExchangeStatusResults.StoreDownload);
                ComputeExchangeStatus(ref _ExchangeStatusResults.StoreUpload, PEntity.ExchangeStatusResults.StoreUpload);
                ComputeExchangeStatus(ref _ExchangeStatusResults.CustomersDownload, PEntity.ExchangeStatusResults.CustomersDownload);
                ComputeExchangeStatus(ref _ExchangeStatusResults.CustomersUpload, PEntity.ExchangeStatusResults.CustomersUpload);
                ComputeExchangeStatus(ref _ExchangeStatusResults.OrdersDownload, PEntity.ExchangeStatusResults.OrdersDownload);
                ComputeExchangeStatus(ref _ExchangeStatusResults.OrdersUpload, PEntity.ExchangeStatusResults.OrdersUpload);
            }

            // Example: OrdersDownload EX_DATA_UPLOADED with CustomersDownload EX_NO_DATA becomes
            // EX_NO_DATA.
            if (_ExchangeStatusResults.OrdersDownload == ExchangeStatusItemResult.EX_DATA_UPLOADED)
            {
                if (_ExchangeStatusResults.CustomersDownload != ExchangeStatusItemResult.EX_DATA_UPLOADED)
                    _ExchangeStatusResults.OrdersDownload = _ExchangeStatusResults.CustomersDownload;
            }
        }

        /// <summary>
        /// EX_NO_DATA always overrides, EX_DATA_UPLOADED replaces only EX_NO_CHANGES, and any other
        /// value leaves the total alone. Order matters: UPLOADED then NO_DATA gives NO_DATA, and
        /// NO_DATA then UPLOADED stays NO_DATA.
        /// </summary>
        private void ComputeExchangeStatus(ref ExchangeStatusItemResult CurrentValue, ExchangeStatusItemResult NewValue)
        {
            switch (NewValue)
            {
                case ExchangeStatusItemResult.EX_DATA_UPLOADED:
                    {
                        if (CurrentValue == ExchangeStatusItemResult.EX_NO_CHANGES)
                            CurrentValue = ExchangeStatusItemResult.EX_DATA_UPLOADED;
                        break;
                    }
                case ExchangeStatusItemResult.EX_NO_DATA:
                    {
                        CurrentValue = ExchangeStatusItemResult.EX_NO_DATA;
                        break;
                    }
                case ExchangeStatusItemResult.EX_NO_CHANGES:
                    {
                        //OK, no change
                        break;
                    }
            }

        }

        public ExchangeStatusItemsResults ExchangeStatusResults
        {
            get
            {
                return _ExchangeStatusResults;
            }
        }
        #endregion

        /// <summary>
        /// Returns at once unless Result is SUCCESS or WARNING, so a caller passing NA also skips
        /// the entity.
        /// </summary>
        protected void ProcessSingleEntity(ItemType Entity, ref EntityProcessingResult Result)
        {
            
            switch (Result)
            {
                case EntityProcessingResult.SUCCESS:
                    break;
                case EntityProcessingResult.WARNING:
                    break;
                case EntityProcessingResult.ERROR:
                    return;
                case EntityProcessingResult.CANCELED:
                    return;
                default:
                    return;

            }

            // Handlers are attached only around this Run call, so only the current entity's events
            // are relayed. _CurrentEntity is set first, so the relayed Started event already names
            // it.
            Entity.Started += Entity_Started;
            Entity.Finished += Entity_Finished;
            Entity.Progress += Entity_Progress;
            _CurrentEntity = Entity;

            EntityProcessingResult EntityResult = Entity.Run();

            Entity.Progress -= Entity_Progress;
            Entity.Finished -= Entity_Finished;
            Entity.Started -= Entity_Started;

            switch (EntityResult)
            {
                case EntityProcessingResult.SUCCESS:
                    break;

                case EntityProcessingResult.CANCELED:
                    Result = EntityProcessingResult.CANCELED;
                    break;
                
                case EntityProcessingResult.WARNING:
                    Result = EntityProcessingResult.WARNING;
                    break;

                default:
                    Result = EntityProcessingResult.ERROR;
                    break;
            }
        }

        private void Entity_Progress(object sender, ProcessingProgress_EventArgs e)
        {
            UpdateProgress(RecalculateProgress());
        }

        private void Entity_Started(object sender, EventArgs e)
        {
            FireEntityStarted();
        }

        private void Entity_Finished(object sender, EventArgs e)
        {
            FireEntityFinished();
        }

        protected void FireEntityStarted()
        {
            if (EntityStarted != null)
                EntityStarted(this, new EntityEvent_EventArgs<ItemType>(_CurrentEntity));
        }

        protected void FireEntityFinished()
        {
            if (EntityFinished != null)
                EntityFinished(this, new EntityEvent_EventArgs<ItemType>(_CurrentEntity));
        }

        #region - IEnumerable<ItemType> -
        public IEnumerator<ItemType> GetEnumerator()
        {
            foreach (ProcessingEntity PEntity in _Entities)
            { 
                ItemType item = (ItemType) PEntity;

                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region - Progress-related methods -
        /// <summary>
        /// Averages ProgressValue over all entities with integer truncation; entities not yet run
        /// contribute their stored value. Example: 100, 100 and 0 give 200/3 = 66.67, reported as
        /// 66.
        /// </summary>
        protected virtual int RecalculateProgress()
        {
            if (_Entities != null)
            {
                if (_Entities.Count == 0)
                    return 100;

                double SumProgress = 0;
                double ItemsCount = 0;

                foreach (ProcessingEntity PEntity in _Entities)
                {
                    ItemType item = (ItemType)PEntity;

                    SumProgress += item.ProgressValue;
                    ItemsCount++;
                }

                return  (int) (SumProgress/ItemsCount);
            }
            return 100;
        }
        #endregion
	}
}
