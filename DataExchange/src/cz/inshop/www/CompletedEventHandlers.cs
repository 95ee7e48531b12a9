/*
 * Each delegate pairs one service call with its own completed-args type, so a handler reads either
 * a typed Result or the Error of that call.
 */
namespace Quaretix.InShop.DataExchange.cz.inshop.www
{
    // Obsluhy dokonceni asynchronnich volani SendProtocolService (Reference.cs).
    public delegate void SendProtocolCompletedEventHandler(object sender, SendProtocolCompletedEventArgs e);

    public delegate void SendProtocolToHotlineCompletedEventHandler(object sender, SendProtocolToHotlineCompletedEventArgs e);

    public delegate void SendProtocolToHotlineTestCompletedEventHandler(object sender, SendProtocolToHotlineTestCompletedEventArgs e);

    public delegate void GetHotlineEmailCompletedEventHandler(object sender, GetHotlineEmailCompletedEventArgs e);

    public delegate void GetSMTPCompletedEventHandler(object sender, GetSMTPCompletedEventArgs e);
}
