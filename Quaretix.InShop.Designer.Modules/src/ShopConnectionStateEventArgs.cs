/*
 * Event arguments that carry a shop service connection state.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
    public class ShopConnectionStateEventArgs : EventArgs
    {
        public ServiceConnectionStateEnum State;
        public ShopConnectionStateEventArgs() { }
    }
}
