/*
 * Event arguments that identify a designer module by its Guid.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
    public class DesignerModuleEventArgs : EventArgs {
        public Guid ModuleID;
        public DesignerModuleEventArgs() {
        }
    }
}
