namespace Quaretix.InShop.Designer.Modules.Mailing.NewsService
{
    /// <summary>
    /// Answer of the newsletter service: success (otherwise Error says why; a success may carry a message too) and the
    /// registered addresses.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = NewsService.ServiceNamespace)]
    public class NewsResult
    {
        public bool Result;

        public string Error;

        public RegisteredEmail[] Emails = new RegisteredEmail[0];
    }
}
