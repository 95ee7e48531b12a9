namespace Quaretix.InShop.DataExchange.cz.inshop.www
{
    /// <summary>
    /// Vysledek odeslani protokolu na hotline (SendProtocolService).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://protocolservice.example/")]
    public enum ProtocolSendingError
    {
        OK,
        InvalidPassword,
        InvalidProtocol,
        SendingFailed
    }
}
