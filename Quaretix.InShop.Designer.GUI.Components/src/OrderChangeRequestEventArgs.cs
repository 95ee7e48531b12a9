/*
 * Event data carrying the requested OrderChangeRequest in a public field.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class OrderChangeRequestEventArgs : EventArgs
    {
        public OrderChangeRequest Change;
    }
}
