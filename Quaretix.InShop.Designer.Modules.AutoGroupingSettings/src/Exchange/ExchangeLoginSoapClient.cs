using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    /// <summary>
    /// The operations of the shop's exchange service (exchange.asmx) that the autogrouping settings call: the login of
    /// the exchange account (its session rides on the cookie), the start of a grouping run and the grouping's state.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "Exchange.ExchangeLoginSoap")]
    [XmlSerializerFormat(SupportFaults = true)]
    public interface ExchangeLoginSoap
    {
        [OperationContract(Action = "http://tempuri.org/SimpleLogin", ReplyAction = "*")]
        RequestResult SimpleLogin(string user, string password, string nestID);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/DoAutoGrouping", ReplyAction = "*")]
        IAsyncResult BeginDoAutoGrouping(AsyncCallback callback, object asyncState);

        RequestResult EndDoAutoGrouping(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/GetAutoGroupingStatus", ReplyAction = "*")]
        IAsyncResult BeginGetAutoGroupingStatus(AsyncCallback callback, object asyncState);

        AutoGroupingStatus EndGetAutoGroupingStatus(IAsyncResult result);
    }

    /// <summary>
    /// Client of the exchange service's operations of ExchangeLoginSoap over the binding and address given.
    /// </summary>
    public partial class ExchangeLoginSoapClient : ClientBase<ExchangeLoginSoap>, ExchangeLoginSoap
    {
        public ExchangeLoginSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public RequestResult SimpleLogin(string user, string password, string nestID)
        {
            return Channel.SimpleLogin(user, password, nestID);
        }

        public IAsyncResult BeginDoAutoGrouping(AsyncCallback callback, object asyncState)
        {
            return Channel.BeginDoAutoGrouping(callback, asyncState);
        }

        public RequestResult EndDoAutoGrouping(IAsyncResult result)
        {
            return Channel.EndDoAutoGrouping(result);
        }

        public IAsyncResult BeginGetAutoGroupingStatus(AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetAutoGroupingStatus(callback, asyncState);
        }

        public AutoGroupingStatus EndGetAutoGroupingStatus(IAsyncResult result)
        {
            return Channel.EndGetAutoGroupingStatus(result);
        }
    }
}
