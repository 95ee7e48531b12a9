/*
 * Resolves which exchanger action a progress event refers to and builds a display copy of it.
 * findActionInfo reads the action GUID from the event's UserState, searching a parent's subactions
 * first when the args carry a parent GUID. getActionInfo then copies the found action and puts its
 * parent's name in front of a subaction's name.
 */
using System;
using System.ComponentModel;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    internal static class ActionsHelper
    {
        public static ActionInfo getActionInfo(ActionInfoList exchangerActions, MainExchanger.ActionInfo action)
        {
            ActionInfo actInfo = new ActionInfo(action);
            // pokud je to subakce, tak pridam prefix
            if (!action.ParentGUID.Equals(Guid.Empty))
            {
                // A subaction's name gets its parent's name in front, e.g. parent "Import" and
                // subaction "Products" give "Import.Products"; if the parent isn't found the plain
                // name stays.
                MainExchanger.ActionInfo parent = exchangerActions.FindGuid(action.ParentGUID);
                if (parent != null)
                        actInfo.Name = $"{parent.Name}.{actInfo.Name}";
            }
            return actInfo;
        }

        public static MainExchanger.ActionInfo findActionInfo(ActionInfoList exchangerActions, ProgressChangedEventArgs e)
        {
            Guid tGuid = Guid.Empty;
            Guid tParGuid = Guid.Empty;
            bool hasParent = false;
            // Only these five argument types carry a GUID; any other UserState leaves tGuid empty
            // and the method returns null.
            if (e.UserState is InitActionArgs)
            {
                tGuid = (e.UserState as InitActionArgs).GuidAction;
            }
            else if (e.UserState is NextActionArgs)
            {
                tGuid = (e.UserState as NextActionArgs).Guid;
                tParGuid = (e.UserState as NextActionArgs).ParentGuid;
                hasParent = true;
            }
            else if (e.UserState is ProgressActionArgs)
            {
                tGuid = (e.UserState as ProgressActionArgs).Guid;
            }
            else if (e.UserState is FinishSubActionArgs)
            {
                tGuid = (e.UserState as FinishSubActionArgs).Guid;
                tParGuid = (e.UserState as FinishSubActionArgs).ParentGuid;
                hasParent = true;
            }
            else if (e.UserState is FinishActionArgs)
            {
                tGuid = (e.UserState as FinishActionArgs).Guid;
            }

            ActionInfoList actions = exchangerActions;
            if (hasParent)
            {
                // Next and finish-subaction args name a parent, so lookup is narrowed to that
                // parent's subactions when it has any; otherwise the top-level list is searched.
                MainExchanger.ActionInfo aiPar = exchangerActions.FindGuid(tParGuid);
                if ((aiPar != null) && (aiPar.Subactions != null))
                    actions = aiPar.Subactions;
            }
            if (tGuid == Guid.Empty)
                return null;
            MainExchanger.ActionInfo ai = actions.FindGuid(tGuid);
            // If the narrowed lookup misses, FindGuidDeep on the full list is the fallback.
            if (ai == null)
                ai = exchangerActions.FindGuidDeep(tGuid);
            return ai;

        }
    }
}
