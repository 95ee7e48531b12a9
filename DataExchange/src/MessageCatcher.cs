/*
 * Watches a Windows Forms message loop for chosen message IDs, raises an event for each match and
 * keeps the matched message from further dispatch. StartCatching adds IDs and registers the filter
 * once; StopCatching clears them all and unregisters. When an invoker control is given,
 * registering and unregistering run through Invoke on that control's thread. A lock guards the ID
 * list and the registered flag because callers and the filtering loop may be on different threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
    {
    public class MessageCatcher : IMessageFilter
        {
        /// <summary>
        /// Raised synchronously inside PreFilterMessage, on the thread running the message loop.
        /// </summary>
        public event EventHandler<MessageCatched_EventArgs> MessageCatched;
        public class MessageCatched_EventArgs : EventArgs
            {
            protected Message _CatchedMessage;
            public MessageCatched_EventArgs(Message CatchedMessage)
                {
                _CatchedMessage = CatchedMessage;
                }
            public Message CatchedMessage
                {
                get
                    {
                    return _CatchedMessage;
                    }
                }
            }
        /// <summary>
        /// Duplicate IDs are allowed; Contains matches either copy.
        /// </summary>
        protected List<int> _MessagesToCatch;
        protected object _LockObject;
        protected bool _Registered;
        protected Control _Invoker;
        public MessageCatcher(Control Invoker)
            {
            _Invoker = Invoker;
            _LockObject = new object();
            _MessagesToCatch = new List<int>();
            }
        //Prida zpravu do seznamu zprav ktere dokaze zachytit
        //Pokud je to prvni zprava, registruje vlastni message filter
        public void StartCatching(int MessageToCatch)
            {
            lock (_LockObject)
                {
                _MessagesToCatch.Add(MessageToCatch);
                if (!_Registered)
                    {
                    if (_Invoker == null) RegisterMessageFilter();
                    else _Invoker.Invoke(new MethodInvoker(RegisterMessageFilter));
                    _Registered = true;
                    }
                }
            }
        //Vymaze seznam zprav ktere dokaze zachytit
        //Odregistruje vlastni message filter, pokud sleduje aspon jednu zpravu
        public void StopCatching()
            {
            bool Unregister = false;
            lock (_LockObject)
                {
                if (_Registered)
                    {
                    Unregister = true;
                    _Registered = false;
                    }
                _MessagesToCatch.Clear();
                }
            if (Unregister)
                {
                if (_Invoker == null) UnregisterMessageFilter();
                else _Invoker.Invoke(new MethodInvoker(UnregisterMessageFilter));
                }
            }
        //implementace interface IMessageFilter
        public bool PreFilterMessage(ref Message Message)
            {
            bool CatchMessage = false;
            lock (_LockObject)
                {
                if (_MessagesToCatch.Contains(Message.Msg)) CatchMessage = true;
                }
            if (CatchMessage)
                {
                if (MessageCatched != null)
                    {
                MessageCatched(this, new MessageCatched_EventArgs(Message));
                    }
                return true;
                }
            else return false;
            }
        protected void RegisterMessageFilter()
            {
            Application.AddMessageFilter(this);
            }
        protected void UnregisterMessageFilter()
            {
            Application.RemoveMessageFilter(this);
            }
        }
    }
