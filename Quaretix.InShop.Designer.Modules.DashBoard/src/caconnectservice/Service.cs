using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DashBoard.caconnectservice
{
    /// <summary>
    /// Client of the shop's CAConnect service (CAConnect/Service.asmx, SOAP): the state of the shop's service
    /// account (demo, invoices, stop) for the exchange account of the shop. The caller sets Url from the shop's
    /// ShopInfo.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.ServiceNamespace)]
    public class Service : AsyncSoapClient
    {
        public const string ServiceNamespace = "Quaretix.InShop.CAConnect";

        public event GetCAInfoCompletedEventHandler GetCAInfoCompleted;

        [SoapDocumentMethod(ServiceNamespace + "GetCAInfo", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CAInfo GetCAInfo(string user, string password)
        {
            return (CAInfo)Invoke("GetCAInfo", new object[] { user, password })[0];
        }

        public void GetCAInfoAsync(string user, string password)
        {
            Call("GetCAInfo", new object[] { user, password }, null, a => { if (GetCAInfoCompleted != null) GetCAInfoCompleted(this, new GetCAInfoCompletedEventArgs(a)); });
        }
    }

    public enum ServiceState
    {
        normal,
        demo,
        preparing,
        stop_warning,
        stopped,
        stoppedByUser
    }

    /// <summary>
    /// The shop's service account: its name, state, end of the demo, the invoice paid till and the due date.
    /// </summary>
    public class CAInfo
    {
        public string ServiceName;
        public string AccountLogin;
        public bool IsDemo;
        public ServiceState State;
        public DateTime DemoTo;
        public DateTime DueFrom;
        public DateTime InvoiceTill;
    }

    public delegate void GetCAInfoCompletedEventHandler(object sender, GetCAInfoCompletedEventArgs e);
    public class GetCAInfoCompletedEventArgs : SoapCompletedEventArgs<CAInfo>
    {
        internal GetCAInfoCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }
}
