/*
 * Event argument types for connector execution events. EventArgs<T> carries an arbitrary payload
 * in Data. ExecutedEventArgs fixes an ActionsIdentifier at construction and carries an optional
 * set of ExchangeEntity items. Its subclasses add begin flags, a completion state, or a failure
 * message and exception. DebugEventArgs carries only a text message.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors
{
    public class EventArgs<T> : System.EventArgs
    {
        private T _data;

        public EventArgs()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, then stores the payload through the Data setter.
        /// </summary>
        public EventArgs(T data)
            :this()
        {
            this.Data = data;
        }

        public T Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }

    /// <summary>
    /// Derives from System.EventArgs, because the generic EventArgs&lt;T&gt; above has a different
    /// arity.
    /// </summary>
    public class ExecutedEventArgs : EventArgs
    {
        private ActionsIdentifier _actionIdentifier;
        private IEnumerable<ExchangeEntity> _exchangeEntites;

        /// <summary>
        /// ExchangeEntites stays null until a subclass or caller assigns it.
        /// </summary>
        public ExecutedEventArgs(ActionsIdentifier actionIdentifier)
        {
            this.ActionIdentifier = actionIdentifier;
        }

        public ActionsIdentifier ActionIdentifier
        {
            get { return _actionIdentifier; }
            // Private setter: the identifier cannot change after construction.
            private set { this._actionIdentifier = value; }
        }

        public IEnumerable<ExchangeEntity> ExchangeEntites
        {
            get { return _exchangeEntites; }
            set
            {
                this._exchangeEntites = value;
            }
        }
    }

    public class ExecutedBeginEventArgs : ExecutedEventArgs
    {
        private bool _cancelRequired;

        public ExecutedBeginEventArgs(ActionsIdentifier actionIdentifier)
            : base(actionIdentifier)
        { }

        /// <summary>
        /// Writable flag a handler can set on the args instance it received.
        /// </summary>
        public bool CancelRequired
        {
            get { return _cancelRequired; }
            set { _cancelRequired = value; }
        }


        /// <summary>
        /// Defaults to false unless assigned after construction.
        /// </summary>
        private bool _isFirst = false;
        public bool IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

    }

    public class ExecutedCompletedEventArgs : ExecutedEventArgs
    {
        private bool _isExecuteCompleted;
        private States _state;

        /// <summary>
        /// Shorthand that records a not-completed execution with state States.Undefine.
        /// </summary>
        public ExecutedCompletedEventArgs(ActionsIdentifier actionIdentifier, IEnumerable<ExchangeEntity> exchangeEntites)
            : this(actionIdentifier, false, States.Undefine, exchangeEntites)
        { }

        public ExecutedCompletedEventArgs(ActionsIdentifier actionIdentifier, bool isExecuteCompleted, States state, IEnumerable<ExchangeEntity> exchangeEntites)
            : base(actionIdentifier)
        {
            this.IsExecuteCompleted = isExecuteCompleted;
            this.State = state;

            this.ExchangeEntites = exchangeEntites;
        }

        public bool IsExecuteCompleted
        {
            get { return _isExecuteCompleted; }
            // Fixed at construction, whereas State below stays publicly settable afterwards.
            private set { _isExecuteCompleted = value; }
        }

        public States State
        {
            get { return _state; }
            set { _state = value; }
        }
    }

    public class ExecutedFailEventArgs : ExecutedEventArgs
    {
        private Exception _exception;
        private string _message;

        /// <summary>
        /// Both message and exception are stored as given. Either may be null, since neither is
        /// checked.
        /// </summary>
        public ExecutedFailEventArgs(ActionsIdentifier actionIdentifier, string message, Exception exception, IEnumerable<ExchangeEntity> exchangeEntites)
           : base(actionIdentifier)
        {
            this.Message = message;
            this.Exception = exception;
            this.ExchangeEntites = exchangeEntites;
        }

        public Exception Exception
        {
            get { return _exception; }
            private set { _exception = value; }
        }

        public string Message
        {
            get { return _message; }
            private set { _message = value; }
        }
    }

    public class DebugEventArgs : EventArgs
    {   
        /// <summary>
        /// Public field with no constructor, so it is null until assigned.
        /// </summary>
        public String Message;
    }
}
