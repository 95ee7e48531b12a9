/*
 * Provides the run lifecycle, progress events and cancel flags that its subclasses share. Run
 * calls StartProcessing, the abstract Perform, EvaluateResults and FinishProcessing in that order,
 * so Started fires before any work and Finished fires after the result is stored. UpdateProgress
 * raises Progress only when the value really changes. Cancellation uses two flags under one lock:
 * a request sets _Cancelling, and handling clears it while marking the request handled.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ProcessingObject
    {
        protected int _Progress;
        protected ProcessingDataType _DataType;
        protected abstract EntityProcessingResult Perform();
        protected EntityProcessingResult _Result = EntityProcessingResult.NA;
        protected bool _Running = false;

        public event EventHandler Started;
        public event EventHandler Finished;
        public event EventHandler<ProcessingProgress_EventArgs> Progress;


        protected object CancelSyncObj = new object();
        protected bool _Cancelling = false;
        protected bool _CancellingHandled = false;

        #region - Cancelling -
        public bool Cancelling
        {
            get 
            { 
                lock (CancelSyncObj)
                    return _Cancelling; 
            }
        }

        /// <summary>
        /// Is not veru thread safe - it might happen that the state of Running may change immediately after leaving this method
        /// However this is a simple query on value, which is changed only a few times during instance life.
        /// Thus the transition period is very small.
        /// </summary>
        /// <returns></returns>
        protected virtual bool CancellingIsNeccessary()
        {
            // Returns true only while no request is pending, so Cancel ignores a second call until
            // the first has been handled.
            lock(CancelSyncObj)
            { 
                if (!_Cancelling)
                {
                    //We are running, we are not trying to cancel
                    return true;
                }
            }
            return false;
        }

        protected virtual void SetCancelRequest()
        {
            lock(CancelSyncObj)
            { 
                // Clearing _CancellingHandled marks this request as new, even if an earlier one
                // was handled.
                _Cancelling = true;
                _CancellingHandled = false;
            }
        }

        public virtual void Cancel()
        {
            if (CancellingIsNeccessary())
            {
                SetCancelRequest();
            }
        }

        protected virtual bool CancelHandlingRequestWaiting()
        {
            // Reports a request that is set but not yet handled; once HandleCancelRequest clears
            // _Cancelling, this returns false.
            if (Cancelling)
                if (!_CancellingHandled)
                    return true;

            return false;
        }

        protected virtual void HandleCancelRequest()
        {
            lock(CancelSyncObj)
            { 
                _Cancelling = false;
                _CancellingHandled = true;
            }
        }
        #endregion

        #region - Run -
        public virtual EntityProcessingResult Result
        {
            get
            {
                return _Result;
            }
        } 

        /// <summary>
        /// StartProcessing resets _Result to NA and progress to 0, so the same object can be run
        /// again.
        /// </summary>
        public virtual EntityProcessingResult Run()
        {
            if (StartProcessing())
            {
                _Result = Perform();
                // EvaluateResults runs before FinishProcessing, so totals are complete when
                // Finished fires. Any subclass that reaches Run must override it, because the base
                // version throws.
                EvaluateResults();
                FinishProcessing();
            }
            else
            {
                _Result = EntityProcessingResult.PROCESSING_DID_NOT_START;
            }

            return _Result;
        }
        #endregion

        #region - Progress -   
        public virtual int ProgressValue
        {
            get
            {
                return _Progress;
            }
        }

        /// <summary>
        /// Should be overriden
        /// </summary>
        /// <returns></returns>
        protected virtual bool StartProcessing()
        {
            _Result = EntityProcessingResult.NA;
            _Running = true;
            // Progress is set directly rather than through UpdateProgress, so FireProgress reports
            // the 0 even when progress was already 0.
            _Progress = 0;
            
            FireStarted();
            FireProgress();

            return true;
        }

        protected virtual void EvaluateResults()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void FinishProcessing()
        {
            _Running = false;

            // Progress is forced to 100 only on SUCCESS, WARNING or NO_ENTITIES_TO_RUN; after
            // ERROR or CANCELED it stays where the run left it. Result is read through the virtual
            // property, so any override must be current by this point.
            if (Result == EntityProcessingResult.SUCCESS || Result == EntityProcessingResult.WARNING || Result == EntityProcessingResult.NO_ENTITIES_TO_RUN)
                UpdateProgress(100);

            FireFinished();
        }

        /// <summary>
        /// This method also handles firing Progress events
        /// </summary>
        /// <param name="NewProgress"></param>
        protected virtual void UpdateProgress(int NewProgress)
        {
            // Only a change fires Progress, so repeated equal values raise no events.
            if (NewProgress != _Progress)
            {
                _Progress = NewProgress;
                FireProgress();
            }
        }
        #endregion

        #region - Protected -
        protected virtual void FireStarted()
        {
            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        protected virtual void FireProgress()
        {
            if (Progress != null)
                Progress(this, new ProcessingProgress_EventArgs(_Progress));
        }

        protected virtual void FireFinished()
        {
            if (Finished != null)
                Finished(this, EventArgs.Empty);

        }
        #endregion
    }
}
