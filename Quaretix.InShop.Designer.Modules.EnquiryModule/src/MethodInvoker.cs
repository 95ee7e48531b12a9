using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    /// <summary>
    /// Methods other modules and the module manager call on the polls module by name; the module offers none of its
    /// own.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
    }
}
