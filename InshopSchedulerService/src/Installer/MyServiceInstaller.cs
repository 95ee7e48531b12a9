/*
 * Configures and registers the Windows service when the installer tool runs this assembly. Before
 * installing, it reads Settings from the installer's context parameters, or from the process
 * command line when there are none, and copies the name, account, credentials and start type into
 * the service and process installers. Install lets the base installers create the service, then
 * adds an empty Parameters subkey under the service's registry key. Uninstall reads the settings
 * again to learn the service name, removes that Parameters subtree, and only then lets the base
 * installers remove the service.
 */
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    /// <summary>
    /// The attribute lets the installer tool find and run this class in the assembly.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class MyServiceInstaller : System.Configuration.Install.Installer
    {
        #region خخخ FIELD خخخ

        /// <summary>
        /// Both installers are created in the constructor and configured later in OnBeforeInstall
        /// or Uninstall, so their names and accounts are set only after one of those runs.
        /// </summary>
        ServiceInstaller _serviceInstaller;
        ServiceProcessInstaller _processInstaller;

        #endregion

        #region خخخ CONSTRUCTOR خخخ

        public MyServiceInstaller()
        {
            _processInstaller = new ServiceProcessInstaller();
            _serviceInstaller = new ServiceInstaller();

            // Adding them to Installers makes the base Install and Uninstall calls run them.
            Installers.Add(_serviceInstaller);
            Installers.Add(_processInstaller);
        }

        #endregion

        #region خخخ PROTECTED FUNCTIONS خخخ

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            Settings set = new Settings();

            // Parameters given to the installer tool take precedence; without a context, the
            // process command line is parsed instead.
            if ((this.Context != null) && (this.Context.Parameters != null))
                set.InitFromCommandLine(new Arguments(this.Context.Parameters, true));
            else
                set.InitFromCommandLine();

            _serviceInstaller.ServiceName = set.ServiceName;

            bool setData = false;
            // Settings.ServiceAcount always returns "user", so the user branch runs and the
            // account name and password are always copied; the other cases match only those exact
            // lowercase strings.
            switch (set.ServiceAcount)
            {
                case "user":
                    _processInstaller.Account = ServiceAccount.User;
                    setData = true;
                    break;
                case "localservice":
                    _processInstaller.Account = ServiceAccount.LocalService;
                    break;
                case "localsystem":
                    _processInstaller.Account = ServiceAccount.LocalSystem;
                    break;
                case "networkservice":
                    _processInstaller.Account = ServiceAccount.NetworkService;
                    break;
                default: //user
                    _processInstaller.Account = ServiceAccount.User;
                    setData = true;
                    break;
            }

            if (setData)
            {
                _processInstaller.Username = set.AccountName;
                _processInstaller.Password = set.AccountPassword;
            }

            // Settings already falls back to AutomaticDelayed for unknown values, so the default
            // branch repeats that choice; delayed start is expressed as Automatic plus
            // DelayedAutoStart.
            switch (set.ServiceStartType)
            {
                case "Manual":
                    _serviceInstaller.StartType = ServiceStartMode.Manual;
                    break;
                case "Automatic":
                    _serviceInstaller.StartType = ServiceStartMode.Automatic;
                    break;
                case "AutomaticDelayed":
                    _serviceInstaller.StartType = ServiceStartMode.Automatic;
                    _serviceInstaller.DelayedAutoStart = true;
                    break;
                case "Disabled":
                    _serviceInstaller.StartType = ServiceStartMode.Disabled;
                    break;
                default://AutomaticDelayed
                    _serviceInstaller.StartType = ServiceStartMode.Automatic;
                    _serviceInstaller.DelayedAutoStart = true;
                    break;
            }

            _serviceInstaller.DisplayName = "Služba plánovače Quaretix InShopu";
            _serviceInstaller.Description = "Zajišťuje spouštění naplánovaných úloh v Quaretix InShop Manageru.";
        }

        /// <summary>
        /// base.Install must run first: it creates the service's key under
        /// HKLM\System\CurrentControlSet\Services, which is then opened writable so the Parameters
        /// subkey can be created beneath it.
        /// </summary>
        public override void Install(IDictionary stateServer)
        {
            base.Install(stateServer);

            RegistryKey RK = Registry.LocalMachine;
            RegistryKey sysKey = RK.OpenSubKey("System");
            RegistryKey CCS = sysKey.OpenSubKey("CurrentControlSet");
            RegistryKey services = CCS.OpenSubKey("Services");
            RegistryKey sskey = services.OpenSubKey(_serviceInstaller.ServiceName, true);
            RegistryKey paramSK = sskey.CreateSubKey("Parameters");

            paramSK.Close();
            sskey.Close();
            services.Close();
            CCS.Close();
            sysKey.Close();
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
        }

        public override void Uninstall(IDictionary stateServer)
        {
            // Uninstall does not pass through OnBeforeInstall, so the service name is read again
            // here; base.Uninstall at the end removes the service by that name.
            Settings set = new Settings();

            if ((this.Context != null) && (this.Context.Parameters != null))
                set.InitFromCommandLine(new Arguments(this.Context.Parameters, true));
            else
                set.InitFromCommandLine();

            _serviceInstaller.ServiceName = set.ServiceName;

            RegistryKey RK = Registry.LocalMachine;
            RegistryKey sysKey = RK.OpenSubKey("System");
            RegistryKey CCS = sysKey.OpenSubKey("CurrentControlSet");
            RegistryKey services = CCS.OpenSubKey("Services");
            RegistryKey sskey = services.OpenSubKey(_serviceInstaller.ServiceName, true);

            // The Parameters subtree is deleted before base.Uninstall removes the service; a
            // missing service key skips both the delete and its Close.
            if (sskey != null) //pokud presto chce odinstalovat a nema takovy klic
                sskey.DeleteSubKeyTree("Parameters");

            if (sskey != null)
                sskey.Close();
            services.Close();
            CCS.Close();
            sysKey.Close();

            base.Uninstall(stateServer);
        }

        #endregion
    }
}
