using System;
using System.Collections.Generic;

// OrderStateComparer came nested in the SMS sender's ModuleControl (003); the order-state settings (049) sort the states
// the same way, so it stands beside OrderStateInfo, where both reach it.
namespace Quaretix.InShop.Designer.Modules
{
    public class OrderStateComparer : IComparer<OrderStateInfo>
    {
        /// <summary>
        /// The order is by builtInState, which for a custom state is its parent's state, then
        /// by the numeric code. A custom state whose inner state is Shipped therefore sorts
        /// among the Shipped entries, and the smaller code comes first. Equal codes compare as
        /// 0, so an entry listed twice ends up next to its twin.
        /// </summary>
        public int Compare(OrderStateInfo x, OrderStateInfo y)
        {
            if (x.state == y.state)
                return 0;

            // Two built-in states compare by enum value only. Their codes equal their enum
            // values, so this matches comparing the codes.
            if (x.IsBuiltIn && y.IsBuiltIn)
            {
                return x.builtInState.CompareTo(y.builtInState);
            }
            else
            {
                if ((x.builtInState < y.builtInState) 
                    || (x.builtInState == y.builtInState) && (x.state < y.state))
                    return -1;
                return 1;
            }
        }
    }
}
