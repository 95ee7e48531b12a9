/*
 * Checks whether a domain can be reached. isDomainOK does it synchronously with one web request.
 * isDomainOKAsync first resolves the name through DNS and then sends an HTTP request to the host,
 * carrying the domain and caller state in a RequestContext from one callback to the next. Both
 * stages end by raising DomainCheckFinished with a ResultDomainFunctionality. Because the event
 * comes from asynchronous callbacks, it may arrive on a worker thread.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases {
    public class DomainCheckEventArgs:EventArgs {
        public string Domain;
        public ResultDomainFunctionality CheckResult;
        public object userState;
    }

    public class DomainFunctionality {
        /// <summary>
        /// The domain must be a full URI with a scheme, unlike in isDomainOKAsync. Any exception,
        /// for example from a string with no scheme, yields Result false with the exception stored.
        /// </summary>
        public ResultDomainFunctionality isDomainOK(string domain) {
            ResultDomainFunctionality result=new ResultDomainFunctionality();
            result.Result = false;
            try {
                WebRequest resReq = WebRequest.Create(domain);
                // The 2000 ms timeout applies to the blocking GetResponse below.
                resReq.Timeout = 2000;

                using (HttpWebResponse resRes = (HttpWebResponse)resReq.GetResponse()) {
                    result.Result = true;
                }
            } catch (Exception ex) {
                result.Result = false;
                result.ex = ex;
            }
            return result;
        }

        private class RequestContext {
            public WebRequest request;
            public string domain;
            public object userState;

            public RequestContext(string domain, WebRequest request,object userState) {
                this.request = request;
                this.domain = domain;
                this.userState = userState;
            }
        }

        public event EventHandler<DomainCheckEventArgs> DomainCheckFinished;

        public void isDomainOKAsync(string domain,object userState) {
            RequestContext context = new RequestContext(domain,null,userState);
            try {
                // If BeginGetHostAddresses throws at once, the exception is dropped and
                // DomainCheckFinished is not raised for this call.
                System.Net.Dns.BeginGetHostAddresses(domain, new AsyncCallback(dnsLookupCompleeted),context);
            } catch (Exception) {
            }
        }

        private void startHttpRequest(string domain, RequestContext ctx) {
            try {
                // The http scheme is always prepended here, so callers pass a bare host name.
                HttpWebRequest resReq = (HttpWebRequest)WebRequest.Create("http://"+domain);
                resReq.AllowAutoRedirect = false; //pokud je nebudeme nechat přesměrovat, může se při chybách vyhodit vyjímka
                ctx.request = resReq;
                resReq.Timeout = 2000;
                resReq.BeginGetResponse(new AsyncCallback(getResponseFinished), ctx);
            } catch (Exception) {
                // The rethrow reaches the catch in dnsLookupCompleeted, so a failure to start the
                // request is reported through DnsLookupFailed with the name-resolution message.
                throw;
            }
        }

        private void dnsLookupCompleeted(IAsyncResult asyncResult) {
            object userState = null;
            string domain = string.Empty;
            try {
                RequestContext ctx = asyncResult.AsyncState as RequestContext;
                if (ctx != null) {
                    domain = ctx.domain;
                    userState = ctx.userState;
                }
                // The addresses themselves are not used; only success or an exception matters.
                System.Net.IPAddress[] addresses = System.Net.Dns.EndGetHostAddresses(asyncResult);
                //pokud tady nedojde k výjimce, znamena to že jsme dns jmeno nastavili totiž
                startHttpRequest(domain, ctx);
            } catch (Exception ex) {
                DnsLookupFailed(domain, ex, userState);
            }
        }

        private void DnsLookupFailed(string domain,Exception ex,object userState) {
            if (DomainCheckFinished != null) {
                ResultDomainFunctionality result = new ResultDomainFunctionality();
                result.Result = false;
                // The original exception is kept as the inner exception, and its message is
                // appended to the formatted text.
                result.ex = new Exception(string.Format("Chyba při překladu doménového jména '{0}': " + ex.Message, domain), ex);
                DomainCheckEventArgs args = new DomainCheckEventArgs();
                args.CheckResult = result;
                args.userState = userState;
                args.Domain = domain;
                DomainCheckFinished(this, args);
            }
        }
        /// <summary>
        /// The event is raised whether or not the response succeeds. If reading the context fails,
        /// Domain is empty and userState is null.
        /// </summary>
        private void getResponseFinished(IAsyncResult asyncResult) {
            object userState = null;
            string domain = string.Empty;
            ResultDomainFunctionality result=new ResultDomainFunctionality();
            try {
                RequestContext ctx = (RequestContext)asyncResult.AsyncState;
                domain = ctx.domain;
                userState = ctx.userState;
                WebRequest req = ctx.request;
                WebResponse res = req.EndGetResponse(asyncResult);
                // Only reaching the server matters, so the response is closed at once without
                // reading it.
                res.Close();
                result.Result = true;
            } catch (WebException ex) {
                result.Result = false;
                result.ex = ex;
            } catch (Exception ex) {
                result.Result = false;
                result.ex = ex;
            }
            if (DomainCheckFinished != null) {
                DomainCheckEventArgs args = new DomainCheckEventArgs();
                args.CheckResult = result;
                args.userState = userState;
                args.Domain = domain;
                DomainCheckFinished(this, args);
            }
        }
    }

    public class ResultDomainFunctionality {
        public bool Result { get; set; }
        public Exception ex { get; set; }
    }
}
