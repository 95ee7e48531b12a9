using System;

namespace Quaretix.InShop.Designer.Modules.Mailing.NewsService
{
    /// <summary>
    /// An address registered for the newsletter: the three texts the registration form asked for, when it was added
    /// and when its owner confirmed it (null = not yet).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = NewsService.ServiceNamespace)]
    public class RegisteredEmail
    {
        public string Email = string.Empty;

        public string Text1 = string.Empty;

        public string Text2 = string.Empty;

        public string Text3 = string.Empty;

        public DateTime AddedOn;

        public DateTime? ConfirmedOn;
    }
}
