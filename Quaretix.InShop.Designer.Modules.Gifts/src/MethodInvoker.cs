/*
 * Methods reached by name through GiftsModule.InvokeMethod that reload or save the shared
 * control's settings, and do nothing while no control exists.
 */
namespace Quaretix.InShop.Designer.Modules.Gifts
{
    using Quaretix.InShop.Designer.Modules.Actions;

    public class MethodInvoker : ModuleMethodInvoker
    {
        public void Refresh()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.LoadSettings();
        }

        public void HidingModule()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.SaveSettings(false);
        }
    }
}
