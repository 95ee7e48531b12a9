/*
 * Declares a WMI event class for action records. Deriving from BaseEvent makes each public field
 * an event property that is readable when an instance is fired.
 */
using System.ComponentModel;
using System.Management;
using System.Management.Instrumentation;

namespace Quaretix.InShop.Misc.Logging
{
    public class WMIActionLogRequest : BaseEvent
    {
        public int LogFileID;
        public int Priority;
        public string Message;
        public string Description;
        public long TimeStamp;
        public int RequestType;
        public string ActionID;
        public int ShopID;
        public int UserID;
        public double Duration;
        public bool ActionType;
    }
}
