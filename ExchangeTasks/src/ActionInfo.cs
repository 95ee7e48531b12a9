/*
 * Holds a detached copy of an exchanger action's GUID, parent GUID, name and label, which the
 * progress handler passes to listeners instead of the exchanger's own object.
 */
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class ActionInfo
    {
        public System.Guid GUID;
        public System.Guid ParentGUID;
        public string Name;
        public string Label;
        public string Phase;

        public ActionInfo(MainExchanger.ActionInfo action)
        {
            this.GUID = action.GUID;
            this.ParentGUID = action.ParentGUID;
            this.Name = action.Name;
            this.Label = action.Label;
        }
    }
}
