/*
 * Keeps an ordered list of callbacks that can be cut back to an earlier length and then run front
 * to back or back to front, swallowing any exception an action throws. A caller reads the count
 * from GetActualStateToRollback, adds actions, and may later pass that count to RollbackToState to
 * drop everything added since.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Misc.Cache
{
    public class ActionList
    {
        private List<Action> _actions = new List<Action>();

        public ActionList()
        {
        }

        public ActionList(ActionList actions)
        {
            _actions = new List<Action>(actions._actions);
        }

        public void Add(Action action)
        {
            // The list stores a new delegate that calls the given one, so a multicast action still
            // takes up a single entry.
            _actions.Add(new Action(action.Invoke));
        }

        public int GetActualStateToRollback()
        {
            return _actions.Count;
        }

        public void RollbackToState(int state)
        {
            // A negative state is ignored rather than clearing the list.
            if (state < 0)
                return;

            if (_actions.Count > state)
            {
                // Example: with 5 actions and state 3, indices 3 and 4 are removed; a state at or
                // above the count leaves the list as it is.
                _actions.RemoveRange(state, _actions.Count - state);
            }
        }

        public void Clear()
        {
            _actions.Clear();
        }

        public void DoActionsFiFo()
        {
            int loopCnt = 0;

            // The count is read again on each pass, so actions appended by a running action also
            // run.
            while (loopCnt < _actions.Count)
            {
                try
                {
                    _actions[loopCnt].Invoke();
                }
                catch (Exception)
                {
                }

                ++loopCnt;
            }
        }

        public void DoActionsLiFo()
        {
            int loopCnt = _actions.Count - 1;

            while (loopCnt >= 0)
            {
                try
                {
                    _actions[loopCnt].Invoke();
                }
                catch (Exception)
                {
                }

                --loopCnt;
            }
        }
    }
}
