namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// Priorita zprav logu (LogObject, 1 nejdulezitejsi az 10): zprava se zapise, je-li jeji priorita
    /// nejvyse MinimalMessagePriority. Od Debug (8) se zapisuji i ladici zpravy databaze.
    /// </summary>
    public enum LogPriority
    {
        Highest = 1,
        High = 3,
        Normal = 5,
        Low = 7,
        Debug = 8,
        Detailed = 10
    }
}
