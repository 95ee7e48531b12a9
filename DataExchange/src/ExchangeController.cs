/*
 * Runs an ExchangeManager on a worker thread for a Windows Forms caller and re-raises each of the
 * manager's events as its own, marshalled onto the thread of the given Control when one is
 * supplied. RunAsynchronously starts the thread once and waits for the manager's running signal;
 * Cancel can come before, during or after start-up and is passed on only while the exchange runs.
 * The controller keeps Running, Cancelling and the final Result: an Exception event marks the run
 * as ERROR, and the finished event otherwise copies the manager's result. The file also holds the
 * exception types thrown by the actions and the data of the Exception event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.DataExchange
{
    public class ExchangeController
    {
        public event EventHandler<Exception_EventArgs> Exception;
        public event EventHandler<ExchangeManager.ActionListCreated_EventArgs> ActionListCreated;
        public event EventHandler ExchangeStarted;
        public event EventHandler ExchangeFinished;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionStarted;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionFinished;
        public event EventHandler<ProcessingProgress_EventArgs> Progress;

        private ExchangeManager _ExchangeManager;

        /// <summary>
        /// Worker thread that runs the manager; the calling thread only waits for the manager's
        /// running signal.
        /// </summary>
        private Thread ExecutingThread;

        /// <summary>
        /// Control whose thread receives forwarded events; when null, handlers run on whichever
        /// thread raised the event.
        /// </summary>
        private Control _Invoker;

        /// <summary>
        /// Guards _Cancelling for both the property and Cancel, so a cancel cannot be recorded
        /// twice.
        /// </summary>
        private object CancelSyncObj = new object();
        private bool _Cancelling = false;
        
        private object RunningSyncObj = new object();

        private FileLog _logger;

        public bool Cancelling
        {
            get
            {
                lock(CancelSyncObj)
                {
                    return _Cancelling;
                }
            }
            set
            {
                lock(CancelSyncObj)
                {
                    _Cancelling = value;
                }
            }
        }

        private EntityProcessingResult _Result;
        private ExchangeParams _Params;

        private bool _Running;
        private bool _ExceptionOccured;

        public bool Running
        {
            get
            {
                lock (RunningSyncObj)
                {
                    return _Running;
                }
            }
            set
            {
                lock (RunningSyncObj)
                {
                    _Running = value;
                }
            }
        }

        public EntityProcessingResult Result
        {
            get
            {
                return _Result;
            }
        }

        public ExchangeParams Params
        {
            get
            {
                return _Params;
            }
        }

        public string ProtocolFileName
        {
            get
            {
                return _ExchangeManager.ProtocolFileName;
            }
        }

        public ExchangeController(ExchangeParams Params, DataExchangeSettings Settings, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager, Control Invoker, FileLog logger)
        {
            _Invoker = Invoker;
            _Params = Params;
            _logger = logger;

            _ExchangeManager = new ExchangeManager(Params, Settings, FileNames, ExecutorsManager, _logger);
            _ExchangeManager.Exception      += Handle_Exception;
            _ExchangeManager.ActionListCreated += HandleActionListCreated;
            _ExchangeManager.Started        += HandleExchangeStarted;
            _ExchangeManager.Finished       += HandleExchangeFinished;
            _ExchangeManager.ActionStarted  += Handle_ActionStarted;
            _ExchangeManager.ActionFinished += Handle_ActionFinished;
            _ExchangeManager.Progress       += Handle_Progress;
            _Result = EntityProcessingResult.NA;
        }

        public void RunAsynchronously()
        {
            // Starts only once: a manager already past NOT_STARTED, or a cancel requested before
            // this call, makes the method do nothing.
            if (_ExchangeManager.State == ProcessingState.NOT_STARTED)
            {
                if (!Cancelling)
                {
                    // Running is set before the thread starts so that a Cancel arriving during
                    // start-up is passed to the manager.
                    _Running = true;
                    ExecutingThread = new Thread(_ExchangeManager.RunWithoutResult);
                    ExecutingThread.Start();
                    // Blocks the caller until the manager signals that it runs; checking
                    // Cancelling afterwards passes on a cancel requested during that wait.
                    _ExchangeManager.RunningSignal.WaitOne();
                    if (Cancelling)
                        _ExchangeManager.Cancel();
                }
            }
        }

        public void Cancel()
        {
            lock (CancelSyncObj)
            {
                // A second Cancel does nothing; the manager is told only while an exchange runs,
                // and a cancel made before RunAsynchronously keeps it from starting.
                if (!_Cancelling)
                {
                    _Cancelling = true;
                    if (Running)
                        _ExchangeManager.Cancel();
                }
            }
        }

        protected void HandleActionListCreated(object Sender, ExchangeManager.ActionListCreated_EventArgs Args)
        {
            ForwardEventInvoked(ActionListCreated, Sender, Args);
        }

        private void Handle_Progress(object Sender, ProcessingProgress_EventArgs Args)
        {
            ForwardEventInvoked(Progress, Sender, Args);
        }

        protected void HandleExchangeStarted(object Sender, EventArgs Args)
        {
            ForwardEventInvoked(ExchangeStarted, Sender, Args);
        }

        protected void HandleExchangeFinished(object Sender, EventArgs Args)
        {
            _Running = false;
            // An Exception event seen earlier forces ERROR even when the manager reports another
            // result.
            if (_ExceptionOccured)
            {
                _Result = EntityProcessingResult.ERROR;
            }
            else
            {
                _Result = _ExchangeManager.Result;
            }

            ForwardEventInvoked(ExchangeFinished, Sender, Args);
        }

        private void Handle_ActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            ForwardEventInvoked(ActionStarted,sender,e);
        }

        private void Handle_ActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            ForwardEventInvoked(ActionFinished, sender, e);
        }

        private void Handle_Exception(object sender, Exception_EventArgs e)
        {
            // The flags are set before forwarding, so subscribers already see ERROR and Running
            // false; if the finished event follows, HandleExchangeFinished keeps the ERROR.
            _ExceptionOccured = true;
            _Result = EntityProcessingResult.ERROR;
            _Running = false;
            ForwardEventInvoked(Exception, sender, e);
        }

        protected void ForwardEventInvoked(Delegate Handler, object Sender, EventArgs Args)
        {
            if (Handler != null)
            {
                // Any exception from a subscriber or from the marshalling is caught and dropped
                // here, so it never reaches the manager's thread.
                try
                {
                    // Without an invoker, or when already on the control's thread, the handler
                    // runs directly; otherwise Control.Invoke marshals the call to the control's
                    // thread and blocks the raising thread until it returns.
                    if (_Invoker == null)
                    {
                        Handler.DynamicInvoke(Sender, Args);
                    }
                    else
                    {
                        if (_Invoker.InvokeRequired)
                        {
                            _Invoker.Invoke(Handler, Sender, Args);
                        }
                        else
                        {
                            Handler.DynamicInvoke(Sender, Args);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Exception carrying a message, thrown by the actions when a configuration file cannot be
    /// built or written.
    /// </summary>
    public class CustomException : UserMessageException
    {
        public CustomException(string Message)
            : base(Message)
        { 
            
        }
    }

    public class UserDisapprovedContinuingException : Exception
    {
        public UserDisapprovedContinuingException()
        { 
            
        }
    }

    /// <summary>
    /// Event data for the Exception event; UnknownException is a flag set by whoever raises the
    /// event.
    /// </summary>
    public class Exception_EventArgs : EventArgs
    {
        public Exception Exception;
        public bool UnknownException;

        public Exception_EventArgs(Exception Exception, bool UnknownException)
        {
            this.Exception = Exception;
            this.UnknownException = UnknownException;
        }
    }
}
