using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.EsClearLogService
{
    /// <summary>
    /// Vysledek volani sluzby obchodu (Message: pocet smazanych slozek).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.inshop.cz/")]
    public class RequestResult
    {
        public bool Result { get; set; }

        public string ErrorType { get; set; }

        public string Message { get; set; }
    }

    [XmlSerializerFormat]
    [ServiceContract(Namespace = "http://www.inshop.cz/", ConfigurationName = "EsClearLogServiceSoap")]
    public interface EsClearLogServiceSoap
    {
        [OperationContract(Action = "http://www.inshop.cz/ClearDirectory")]
        RequestResult ClearDirectory(string path, string user, string password, int keepCount);
    }

    /// <summary>
    /// Klient sluzby obchodu, ktera uklizi slozky logu konektoru na FTP obchodu (EsClearLogService.asmx).
    /// </summary>
    public class EsClearLogServiceSoapClient : ClientBase<EsClearLogServiceSoap>, EsClearLogServiceSoap
    {
        public EsClearLogServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public RequestResult ClearDirectory(string path, string user, string password, int keepCount)
        {
            return Channel.ClearDirectory(path, user, password, keepCount);
        }
    }
}
