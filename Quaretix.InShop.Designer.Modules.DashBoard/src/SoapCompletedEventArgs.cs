using System;
using System.ComponentModel;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    /// <summary>
    /// Result of an asynchronous call of one of the module's web service clients (the Completed events of their
    /// *Async methods). Reading Result of a failed or cancelled call throws, wrapping the error.
    /// </summary>
    public class SoapCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        protected SoapCompletedEventArgs(InvokeCompletedEventArgs args)
            : base(args.Error, args.Cancelled, args.UserState)
        {
            results = args.Results;
        }

        public T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (T)results[0];
            }
        }
    }

    /// <summary>
    /// Starts the asynchronous SOAP calls of the module's clients; the Completed event comes in the caller's
    /// synchronization context.
    /// </summary>
    public abstract class AsyncSoapClient : SoapHttpClientProtocol
    {
        protected void Call(string methodName, object[] parameters, object userState, Action<InvokeCompletedEventArgs> completed)
        {
            InvokeAsync(methodName, parameters, arg => completed((InvokeCompletedEventArgs)arg), userState);
        }
    }
}
