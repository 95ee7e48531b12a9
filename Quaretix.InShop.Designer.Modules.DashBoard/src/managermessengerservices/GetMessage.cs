using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.DashBoard.managermessengerservices
{
    /// <summary>
    /// Client of the vendor's messenger service (SOAP): the messages for the shop's domain changed since a time
    /// ("yyyy-MM-dd HH:mm:ss", empty for all). Its address is the Designer config's value MessengerServiceUrl of the
    /// section DashBoard; without it the address on this computer (the stand-in stubs/ShopWebServices on its default
    /// port).
    /// </summary>
    [WebServiceBinding(Name = "GetMessageSoap", Namespace = GetMessage.ServiceNamespace)]
    public class GetMessage : AsyncSoapClient
    {
        public const string ServiceNamespace = "http://www.inshop.cz/";
        public const string DefaultUrl = "http://127.0.0.1:8095/managermessenger/GetMessage.asmx";

        public event ListMessagesCompletedEventHandler ListMessagesCompleted;

        public GetMessage()
        {
            Url = DashBoardSettings.Read("MessengerServiceUrl", DefaultUrl);
        }

        [SoapDocumentMethod(ServiceNamespace + "ListMessages", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MessageDataObject[] ListMessages(string domain, string since)
        {
            return (MessageDataObject[])Invoke("ListMessages", new object[] { domain, since })[0];
        }

        public void ListMessagesAsync(string domain, string since)
        {
            Call("ListMessages", new object[] { domain, since }, null, a => { if (ListMessagesCompleted != null) ListMessagesCompleted(this, new ListMessagesCompletedEventArgs(a)); });
        }
    }

    public enum MessageType
    {
        unknown,
        tip,
        announcement,
        error,
        info,
        planned_maintenance,
        mailing,
        offer
    }

    /// <summary>
    /// A message of the vendor: text and title, its type (TIP, INFO, ERROR, MAINTENANCE, ...), when it is published and
    /// whether it is a test.
    /// </summary>
    public class MessageDataObject
    {
        public string GUID;
        public string Type;
        public string Title;
        public string Message;
        public DateTime PublicFrom;
        public DateTime PublicTo;
        public DateTime LastModified;
        public bool PublicTest;
    }

    public delegate void ListMessagesCompletedEventHandler(object sender, ListMessagesCompletedEventArgs e);
    public class ListMessagesCompletedEventArgs : SoapCompletedEventArgs<MessageDataObject[]>
    {
        internal ListMessagesCompletedEventArgs(InvokeCompletedEventArgs args) : base(args) { }
    }
}
