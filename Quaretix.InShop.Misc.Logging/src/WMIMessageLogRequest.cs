/*
 * Declares a WMI event class for plain messages. Its public fields become event properties,
 * holding the request data in simple types such as int, long and string.
 */
using System.ComponentModel;
using System.Management;
using System.Management.Instrumentation;

namespace Quaretix.InShop.Misc.Logging
{
    public class WMIMessageLogRequest : BaseEvent
    {
        public int LogFileID;
        public int Priority;
        public string Message;
        public string Description;
        public long TimeStamp;
        public int RequestType;
        public string MessageID;
        public int ShopID;
        public int UserID;
    }
}
