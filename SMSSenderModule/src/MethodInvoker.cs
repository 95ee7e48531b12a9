using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.SMSSenderModule
{
    /// <summary>
    /// Holds the methods that InvokeMethod reaches by name; the module answers none of the Designer's calls yet.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
    }
}
