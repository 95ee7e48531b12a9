/*
 * Adds a lock-guarded state, a published copy of the result and a running signal to the lifecycle,
 * so other threads can query a run or wait on it. StartProcessing moves to RUNNING and sets the
 * signal before the base raises Started. FinishProcessing resets the signal, moves to FINISHED and
 * publishes the result before the base raises Finished.
 */
using System;
using System.Threading;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ProcessingObjectWithState : ProcessingObject
    {
        #region - Protected Members -
        protected ProcessingState _State;
        protected EntityProcessingResult _SyncResult;
        protected ManualResetEvent _RunningSignal;
        /// <summary>
        /// Guards _State, _SyncResult and _RunningSignal for the public getters and for the start
        /// and finish transitions.
        /// </summary>
        protected object _LockObject;
        #endregion

        #region - Cancel -
        protected override bool CancelHandlingRequestWaiting()
        {
            // Outside RUNNING, a pending request is never reported as waiting.
            if (State == ProcessingState.RUNNING)
                return base.CancelHandlingRequestWaiting();
            return false;
        }

        protected override void HandleCancelRequest()
        {
            _State = ProcessingState.CANCELLING;
            base.HandleCancelRequest();
        }
        #endregion

        #region - Run -
        /// <summary>
        /// Property request is svnc
        /// </summary>
        public override EntityProcessingResult Result
        {
            get
            {
                // Reads the copy made in FinishProcessing, not _Result, so it shows NA while
                // Perform is still running.
                lock (_LockObject)
                {
                    return _SyncResult;
                }
            }
        }
        #endregion

        #region - Properties -
        public ProcessingState State
        {
            get
            {
                lock (_LockObject)
                {
                    return _State;
                }
            }
        }
        public ManualResetEvent RunningSignal
        {
            get
            {
                lock (_LockObject)
                {
                    return _RunningSignal;
                }
            }
        }   
        #endregion

        #region - Constructor -
        public ProcessingObjectWithState()
        {
            _LockObject = new Object();
            _State = ProcessingState.NOT_STARTED;
            _RunningSignal = new ManualResetEvent(false);
        }
        #endregion

        #region - Progress -
        protected override bool StartProcessing()
        {
            lock (_LockObject)
            {
                _State = ProcessingState.RUNNING;
                _SyncResult = EntityProcessingResult.NA;
                _RunningSignal.Set();
            }

            return base.StartProcessing();
        }

        protected override void FinishProcessing()
        {
            lock (_LockObject)
            {
                _RunningSignal.Reset();
                _State = ProcessingState.FINISHED;
                // The copy must be made before base.FinishProcessing, which reads Result to decide
                // whether progress goes to 100.
                _SyncResult = _Result;
            }

            base.FinishProcessing();
        }
        #endregion
    }
}
