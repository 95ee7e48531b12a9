/*
 * Queues edits to a Configuration and applies them later. Each ConfigurationItemModifyAction walks
 * from the configuration through getItemByType, once per path parameter. For an Add action it then
 * appends its object to the item it reaches. ConfigurationItemModify collects these actions and
 * runs them in order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class ConfigurationItemModifyAction
    {
        IConfigurationItemTypeParam[] _typePathsParams;
        ConfigurationItemModifyActionType _actionType;
        object _actionObject;
          public ConfigurationItemModifyAction(IConfigurationItemTypeParam[] typePathsParams, ConfigurationItemModifyActionType actionType,object actionObject)
        {
            _typePathsParams = typePathsParams;
            _actionType = actionType;
            _actionObject = actionObject;
        }
        /// <summary>
        /// Walking stops quietly, with no change, when an intermediate item does not implement
        /// IConfigurationItemType; only the Add action type is acted on.
        /// </summary>
        public void Modify(Configuration configuration)
        {
            object obj = configuration;
            foreach (var param in _typePathsParams)
            {
                if (obj != null && !(obj is IConfigurationItemType)) return;
                obj =(obj as IConfigurationItemType).getItemByType(param);
            }
            if (obj != null && _actionType==ConfigurationItemModifyActionType.Add)
            {
                // Non-generic lists and items that are not lists are skipped, so the action has no
                // effect on them.
                if (obj.GetType().IsGenericType && obj is IList)
                {
                    (obj as IList).Add(_actionObject);
                }
            }

        }
    }
    public class ConfigurationItemModify
    {
        List<ConfigurationItemModifyAction> _actions;
        public ConfigurationItemModify()
        {
            _actions = new List<ConfigurationItemModifyAction>();
        }
        public void addModification(ConfigurationItemModifyAction action)
        {
            _actions.Add(action);
        }
        /// <summary>
        /// Actions run in the order they were added; an exception from one action is swallowed so
        /// the rest still run, and the list is kept until ClearModifycations.
        /// </summary>
        public void ApplyModifycations(Configuration configuration)
        {
            foreach (var action in _actions)
            {
                try
                {
                    action.Modify(configuration);
                }
                catch (Exception)
                {}
            }
        }
        public void ClearModifycations(){
            _actions.Clear();
        }
    }
}
