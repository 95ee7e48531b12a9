/*
 * Carries the string returned by an asynchronous hotline e-mail request to the handler that runs
 * on completion.
 */
namespace Quaretix.InShop.DataExchange.cz.inshop.www
{
    /// <summary>
    /// Vysledek asynchronniho volani GetHotlineEmail (text).
    /// </summary>
    public partial class GetHotlineEmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetHotlineEmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Throws instead of returning when the call failed or was cancelled, so handlers
                // check Error and Cancelled before reading Result. Otherwise the text is the first
                // result slot.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
