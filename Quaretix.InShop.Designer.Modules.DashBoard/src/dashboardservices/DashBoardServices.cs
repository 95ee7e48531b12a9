/*
 * Wraps the dashboard SOAP service: each operation has a blocking method that returns the typed
 * result and an Async variant that reports through a Completed event. Both variants send the same
 * argument array, the blocking one through Invoke and the Async one through Call. Call gets a
 * callback that wraps the completion in the operation's event-args class. The result classes below
 * are plain public-field types, all derived from RequestResult, so a caller checks Result before
 * reading the rest. Every operation except GetEETStatus sends the nest ID.
 */
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices
{
    /// <summary>
    /// Client of the shop's dashboard service (DashBoardServices.asmx, SOAP): login with the exchange account of the
    /// shop (the session goes in the cookie container), changes of the agendas on the server, the state of the orders
    /// and of the EET (registration of sales), the last catalogue upload with the counts of the server's catalogue.
    /// The caller sets Url from the shop's ShopInfo.
    /// </summary>
    [WebServiceBinding(Name = "DashBoardServicesSoap", Namespace = DashBoardServices.ServiceNamespace)]
    public class DashBoardServices : AsyncSoapClient
    {
        /// <summary>
        /// Used both as the SOAP action prefix and as the request and response namespace; each
        /// action is this prefix followed by the operation name.
        /// </summary>
        public const string ServiceNamespace = "http://www.inshop.cz/";

        /// <summary>
        /// Each event is raised from its Async method's callback only when a handler is subscribed;
        /// with no handler the result of that call is dropped.
        /// </summary>
        public event SimpleLoginCompletedEventHandler SimpleLoginCompleted;
        public event GetLastAgendChangeCompletedEventHandler GetLastAgendChangeCompleted;
        public event GetOrderDashBoardStateCompletedEventHandler GetOrderDashBoardStateCompleted;
        public event GetEETStatusCompletedEventHandler GetEETStatusCompleted;
        public event GetLastCatalogueUploadDateCompletedEventHandler GetLastCatalogueUploadDateCompleted;

        /// <summary>
        /// The attribute fixes document/literal wrapped messages, so the parameter names and order
        /// here define the request elements sent to the service.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "SimpleLogin", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult SimpleLogin(string user, string password, string nestID)
        {
            // The operation name and the order of the argument array must match this method and
            // its parameters; the first element of the array Invoke returns is the response
            // object, cast to the declared result type.
            return (RequestResult)Invoke("SimpleLogin", new object[] { user, password, nestID })[0];
        }

        public void SimpleLoginAsync(string user, string password, string nestID, object userState)
        {
            // userState goes to Call together with the arguments; the lambda turns the completion
            // arguments into SimpleLoginCompletedEventArgs and raises SimpleLoginCompleted with
            // this client as sender.
            Call("SimpleLogin", new object[] { user, password, nestID }, userState, a => { if (SimpleLoginCompleted != null) SimpleLoginCompleted(this, new SimpleLoginCompletedEventArgs(a)); });
        }

        /// <summary>
        /// Changes of the agendas (names joined by '_') since the nest's last synchronization.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "GetLastAgendChange", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AgendChangeResult GetLastAgendChange(string agends, string nestID)
        {
            // agends is a single string, e.g. two agendas named A and B are sent as "A_B".
            return (AgendChangeResult)Invoke("GetLastAgendChange", new object[] { agends, nestID })[0];
        }

        /// <summary>
        /// Takes no userState and passes null to Call, as GetLastCatalogueUploadDateAsync does, so
        /// handlers of these two events get no caller state back.
        /// </summary>
        public void GetLastAgendChangeAsync(string agends, string nestID)
        {
            Call("GetLastAgendChange", new object[] { agends, nestID }, null, a => { if (GetLastAgendChangeCompleted != null) GetLastAgendChangeCompleted(this, new GetLastAgendChangeCompletedEventArgs(a)); });
        }

        [SoapDocumentMethod(ServiceNamespace + "GetOrderDashBoardState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OrdersStateResponse GetOrderDashBoardState(string nestID)
        {
            // The response carries several order counts at once; only this one SOAP call is made
            // for the whole dashboard order state.
            return (OrdersStateResponse)Invoke("GetOrderDashBoardState", new object[] { nestID })[0];
        }

        public void GetOrderDashBoardStateAsync(string nestID, object userState)
        {
            Call("GetOrderDashBoardState", new object[] { nestID }, userState, a => { if (GetOrderDashBoardStateCompleted != null) GetOrderDashBoardStateCompleted(this, new GetOrderDashBoardStateCompletedEventArgs(a)); });
        }

        [SoapDocumentMethod(ServiceNamespace + "GetEETStatus", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public EETStatusResult GetEETStatus()
        {
            // The operation has no parameters, so an empty argument array is sent and the EET
            // status is not tied to a nest ID.
            return (EETStatusResult)Invoke("GetEETStatus", new object[0])[0];
        }

        public void GetEETStatusAsync(object userState)
        {
            // Same callback pattern as the other Async methods; the event args wrap
            // EETStatusResult.
            Call("GetEETStatus", new object[0], userState, a => { if (GetEETStatusCompleted != null) GetEETStatusCompleted(this, new GetEETStatusCompletedEventArgs(a)); });
        }

        [SoapDocumentMethod(ServiceNamespace + "GetLastCatalogueUploadDate", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CatalogueUploadResult GetLastCatalogueUploadDate(string nestID)
        {
            // Returns the upload dates and the catalogue counts in one response.
            return (CatalogueUploadResult)Invoke("GetLastCatalogueUploadDate", new object[] { nestID })[0];
        }

        public void GetLastCatalogueUploadDateAsync(string nestID)
        {
            Call("GetLastCatalogueUploadDate", new object[] { nestID }, null, a => { if (GetLastCatalogueUploadDateCompleted != null) GetLastCatalogueUploadDateCompleted(this, new GetLastCatalogueUploadDateCompletedEventArgs(a)); });
        }
    }

    #region Results

    /// <summary>
    /// Outcome of a call: Result, else the error.
    /// </summary>
    public class RequestResult
    {
        /// <summary>
        /// Public fields are serialized under their own names, so renaming any field here or in the
        /// result classes below breaks its mapping to the service's response, odd spellings
        /// included.
        /// </summary>
        public bool Result;
        public string ErrorType;
        public string Error;
    }

    public class AgendChangeResult : RequestResult
    {
        /// <summary>
        /// Stays null if the response carries no Agends element.
        /// </summary>
        public AgendChange[] Agends;
    }

    /// <summary>
    /// Changes of one agenda on the server: the last change (and the nest that made it), the last edit and addition.
    /// </summary>
    public class AgendChange
    {
        public string AgendName;
        public bool IsChange;
        /// <summary>
        /// DateTime fields cannot be null, so a date the response omits reads as DateTime.MinValue;
        /// this holds for every date in these classes.
        /// </summary>
        public DateTime LastChange;
        public string NestID;
        public bool IsEdit;
        public DateTime LastEdit;
        public string EditNestID;
        public bool IsAdd;
        public DateTime LastAdd;
        public string AddNestID;
        public DateTime DateFrom;
    }

    /// <summary>
    /// Number and total price (without and with VAT) of a set of orders.
    /// </summary>
    public class OrdersCount
    {
        public int Count;
        public double Price;
        public double PriceWitVat;
    }

    public class OrdersStateResponse : RequestResult
    {
        /// <summary>
        /// Each OrdersCount is its own element and stays null if the service omits it, so callers
        /// check it before reading Count or Price.
        /// </summary>
        public OrdersCount NewOrders;
        public OrdersCount NewCancelRequestOrders;
        public OrdersCount ToDayOrders;
        public OrdersCount YesterdayOrders;
        public OrdersCount Last7DaysOrders;
        public OrdersCount ToDayUnexecutedOrders;
        public OrdersCount YesterdayUnexecutedOrders;
        public OrdersCount Last3MonthsUnexecutedOrders;
        public DateTime LastOrdersDownload;
        public DateTime LastOrderCreatedOn;
    }

    public enum EnumEETStatus
    {
        /// <summary>
        /// Enum values travel as member names, so the names must stay exactly as spelled; UNKNOWN
        /// has value 0, the value a Status field keeps when its element is missing.
        /// </summary>
        UNKNOWN,
        READY,
        PERFECT,
        NORMAL,
        MINOR_DELAYS,
        MAJOR_DELAYS,
        PROBLEMS,
        SHUTDOWN,
        CONFIGERROR,
        WASERRORSIN24HOURS,
        CERTIFICATE_WARNING,
        INSTALLERROR,
        DEACTIVATED
    }

    public enum EetTransferRecordState
    {
        /// <summary>
        /// WAITING has value 0, the value State keeps when the element is missing.
        /// </summary>
        WAITING,
        SUCCESS,
        FAILED
    }

    /// <summary>
    /// One sale sent (or to be sent) to the EET.
    /// </summary>
    public class EETRecord
    {
        public EetTransferRecordState State;
        public bool IsPostponed;
        public DateTime SendOn;
        public DateTime LastAttemptDate;
        public DateTime TransferDate;
        public string Errors;
    }

    /// <summary>
    /// A time span as the service gives it.
    /// </summary>
    public class Duration
    {
        public int Days;
        public int Hours;
        public int Minutes;
        public int Seconds;
        /// <summary>
        /// TotalHours and TotalMinutes are sent alongside Days, Hours, Minutes and Seconds; nothing
        /// here derives one from the other.
        /// </summary>
        public double TotalHours;
        public double TotalMinutes;
    }

    public class EETStatusResult : RequestResult
    {
        public EnumEETStatus Status;
        public string Message;
        public DateTime CertificateValidTo;
        public int CurrentQueueLen;
        public Duration CurrentQueueMaxItemAge;
        public Duration CurrentQueueMinItemAge;
        public Duration TodayQueuedMaxItemAge;
        public int ItemsCountToday;
        public int ImmediateItemsCountToday;
        public int ErrorsCountToday;
        public int ItemsCountInLastHour;
        public int ImmediateItemsCountInLastHour;
        public int SuccessItemsCountInLastHour;
        public int ItemsCount24Hours;
        public int ErrorsCount24Hours;
        public DateTime LastErrorDate;
        /// <summary>
        /// Each record is null when the response carries no such element.
        /// </summary>
        public EETRecord LastEETRecord;
        public EETRecord LastFailedEETRecord;
    }

    /// <summary>
    /// Count of one kind of object (level, department, product) in the server's catalogue.
    /// </summary>
    public class ISObjectCount
    {
        public string ObjectName;
        public int Count;
    }

    public class CatalogueUploadResult : RequestResult
    {
        public DateTime LastUpload;
        public DateTime OtherNestLastUpload;
        public ISObjectCount[] ObjectCounts;
    }

    #endregion

    #region Completed events

    /// <summary>
    /// Each args class has an internal constructor, so only this assembly creates it: the Async
    /// method's callback builds it from the InvokeCompletedEventArgs that Call passes, and the
    /// typed result comes from the generic base class.
    /// </summary>
    public delegate void SimpleLoginCompletedEventHandler(object sender, SimpleLoginCompletedEventArgs e);
    public class SimpleLoginCompletedEventArgs : SoapCompletedEventArgs<RequestResult>
    {
        internal SimpleLoginCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }

    public delegate void GetLastAgendChangeCompletedEventHandler(object sender, GetLastAgendChangeCompletedEventArgs e);
    public class GetLastAgendChangeCompletedEventArgs : SoapCompletedEventArgs<AgendChangeResult>
    {
        internal GetLastAgendChangeCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }

    public delegate void GetOrderDashBoardStateCompletedEventHandler(object sender, GetOrderDashBoardStateCompletedEventArgs e);
    public class GetOrderDashBoardStateCompletedEventArgs : SoapCompletedEventArgs<OrdersStateResponse>
    {
        internal GetOrderDashBoardStateCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }

    public delegate void GetEETStatusCompletedEventHandler(object sender, GetEETStatusCompletedEventArgs e);
    public class GetEETStatusCompletedEventArgs : SoapCompletedEventArgs<EETStatusResult>
    {
        internal GetEETStatusCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }

    public delegate void GetLastCatalogueUploadDateCompletedEventHandler(object sender, GetLastCatalogueUploadDateCompletedEventArgs e);
    public class GetLastCatalogueUploadDateCompletedEventArgs : SoapCompletedEventArgs<CatalogueUploadResult>
    {
        internal GetLastCatalogueUploadDateCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }

    #endregion
}
