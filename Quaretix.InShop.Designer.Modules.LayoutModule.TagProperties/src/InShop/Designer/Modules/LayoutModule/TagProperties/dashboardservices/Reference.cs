using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices
{
    /// <summary>
    /// Klient webove sluzby prehledu obchodu (dashboardservices.asmx, SOAP): prihlaseni (relace v
    /// CookieContainer) a cas posledni zmeny objektu na serveru. Adresu (Url) nastavuje volajici z
    /// ShopInfo obchodu; vysledky chodi udalostmi *Completed ve vlakne, ktere volani spustilo.
    /// </summary>
    [WebServiceBinding(Name = "DashBoardServicesSoap", Namespace = DashBoardServices.ServiceNamespace)]
    public class DashBoardServices : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";

        private SendOrPostCallback SimpleLoginOperationCompleted;
        private SendOrPostCallback GetLastISObjectChangeOperationCompleted;

        public event SimpleLoginCompletedEventHandler SimpleLoginCompleted;
        public event GetLastISObjectChangeCompletedEventHandler GetLastISObjectChangeCompleted;

        [SoapDocumentMethod(ServiceNamespace + "SimpleLogin", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult SimpleLogin(string user, string password, string nestID)
        {
            object[] results = this.Invoke("SimpleLogin", new object[] { user, password, nestID });
            return (RequestResult)results[0];
        }

        public void SimpleLoginAsync(string user, string password, string nestID, object userState)
        {
            if (SimpleLoginOperationCompleted == null)
                SimpleLoginOperationCompleted = new SendOrPostCallback(OnSimpleLoginOperationCompleted);
            this.InvokeAsync("SimpleLogin", new object[] { user, password, nestID }, SimpleLoginOperationCompleted, userState);
        }

        private void OnSimpleLoginOperationCompleted(object arg)
        {
            if (SimpleLoginCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                SimpleLoginCompleted(this, new SimpleLoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethod(ServiceNamespace + "GetLastISObjectChange", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LastISObjectChangeResult GetLastISObjectChange(string uniqueID, int isObjectType, string nestID)
        {
            object[] results = this.Invoke("GetLastISObjectChange", new object[] { uniqueID, isObjectType, nestID });
            return (LastISObjectChangeResult)results[0];
        }

        public void GetLastISObjectChangeAsync(string uniqueID, int isObjectType, string nestID, object userState)
        {
            if (GetLastISObjectChangeOperationCompleted == null)
                GetLastISObjectChangeOperationCompleted = new SendOrPostCallback(OnGetLastISObjectChangeOperationCompleted);
            this.InvokeAsync("GetLastISObjectChange", new object[] { uniqueID, isObjectType, nestID }, GetLastISObjectChangeOperationCompleted, userState);
        }

        private void OnGetLastISObjectChangeOperationCompleted(object arg)
        {
            if (GetLastISObjectChangeCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                GetLastISObjectChangeCompleted(this, new GetLastISObjectChangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    /// <summary>
    /// Vysledek volani sluzby: uspech, jinak druh a text chyby.
    /// </summary>
    [XmlType(Namespace = DashBoardServices.ServiceNamespace)]
    public class RequestResult
    {
        public bool Result;
        public string ErrorType;
        public string Error;
    }

    /// <summary>
    /// Cas posledni zmeny objektu na serveru (Result false: objekt server nezna).
    /// </summary>
    [XmlType(Namespace = DashBoardServices.ServiceNamespace)]
    public class LastISObjectChangeResult : RequestResult
    {
        public DateTime LastChange;
    }

    public delegate void SimpleLoginCompletedEventHandler(object sender, SimpleLoginCompletedEventArgs e);
    public delegate void GetLastISObjectChangeCompletedEventHandler(object sender, GetLastISObjectChangeCompletedEventArgs e);

    /// <summary>
    /// Result vyhodi vyjimku, pokud volani skoncilo chybou nebo bylo zruseno.
    /// </summary>
    public class SimpleLoginCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal SimpleLoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public RequestResult Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (RequestResult)results[0];
            }
        }
    }

    public class GetLastISObjectChangeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetLastISObjectChangeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public LastISObjectChangeResult Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (LastISObjectChangeResult)results[0];
            }
        }
    }
}
