using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.MailServices
{
    /// <summary>
    /// Vysledek volani sluzby obchodu.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.inshop.cz/")]
    public class RequestResult
    {
        public bool Result { get; set; }

        public string ErrorType { get; set; }

        public string Message { get; set; }
    }

    [XmlSerializerFormat]
    [ServiceContract(Namespace = "http://www.inshop.cz/", ConfigurationName = "MailServiceSoap")]
    public interface MailServiceSoap
    {
        [OperationContract(Action = "http://www.inshop.cz/SendMail")]
        RequestResult SendMail(string user, string password, string sender, string recipient, string subject, string body, bool isHtml);
    }

    /// <summary>
    /// Klient sluzby odesilani posty obchodu (MailService.asmx).
    /// </summary>
    public class MailServiceSoapClient : ClientBase<MailServiceSoap>, MailServiceSoap
    {
        public MailServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public RequestResult SendMail(string user, string password, string sender, string recipient, string subject, string body, bool isHtml)
        {
            return Channel.SendMail(user, password, sender, recipient, subject, body, isHtml);
        }
    }
}
