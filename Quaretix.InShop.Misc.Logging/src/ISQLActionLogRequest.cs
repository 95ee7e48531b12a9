using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// Unlike IActionLogRequest, Duration here is a TimeSpan rather than seconds held in a Double.
    /// </summary>
    public interface ISQLActionLogRequest
    {
        LogFileIdentifier LogFileID { get; set; }
        /// <summary>Priorita zprávy</summary>
        Int32 Priority { get; set; }
        /// <summary>Popis zprávy</summary>
        String Description { get; set; }
        /// <summary>Čas zprávy</summary>
        DateTime TimeStamp { get; set; }
        /// <summary>Délka trvání zprávy</summary>
        TimeSpan Duration { get; set; }
        /// <summary>Zda jde o začátek, nebo konec akce</summary>
        ActionType ActionType { get; set; }
        /// <summary>ID akce</summary>
        Guid ActionID { get; set; }

        String SQLQuery { get; set; }
        String SQLServerName { get; set; }
        Int32 UserID { get; set; }
        Int32 ShopID { get; set; }
    }

    /// <summary>
    /// ActionStart is 0, so an unset ActionType reads as a start.
    /// </summary>
    public enum ActionType { ActionStart = 0, ActionFinish = 1}
}
