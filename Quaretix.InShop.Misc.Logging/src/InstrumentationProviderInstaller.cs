/*
 * Lets installer tools register this assembly's WMI instrumentation schema through the default
 * management installer.
 */
using System.Management.Instrumentation;
using System.ComponentModel;

namespace Quaretix.InShop.Misc.Logging
{
    [RunInstaller(true)]
    public class InstrumentationProviderInstaller : DefaultManagementProjectInstaller
    {
    }
}
