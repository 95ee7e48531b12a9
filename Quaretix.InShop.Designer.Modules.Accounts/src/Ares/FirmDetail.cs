namespace Quaretix.InShop.Designer.Modules.Ares
{
    /// <summary>
    /// A company as the register gives it: State false means the lookup failed (StateMessage says why);
    /// name, tax ID (DIC) and registered address (street, house number, orientation number, post code, city).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = ares.ServiceNamespace)]
    public class FirmDetail
    {
        public bool State;

        public string StateMessage;

        public string FirmName;

        public string DIC;

        public string Street;

        public string Number;

        public string Number2;

        public string PostCode;

        public string City;
    }
}
