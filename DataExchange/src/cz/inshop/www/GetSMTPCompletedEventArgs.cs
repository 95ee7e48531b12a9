/*
 * Delivers the string result of an asynchronous GetSMTP call to its handler, together with the
 * error and cancel state kept by the base class.
 */
namespace Quaretix.InShop.DataExchange.cz.inshop.www
{
    /// <summary>
    /// Vysledek asynchronniho volani GetSMTP (text).
    /// </summary>
    public partial class GetSMTPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSMTPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // A failed or cancelled call throws here rather than returning a value. Otherwise
                // results[0] is cast to string.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
