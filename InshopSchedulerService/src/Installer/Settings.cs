/*
 * Holds the installer's options with their defaults, fills them from command-line style arguments,
 * and turns them back into a switch string. InitFromCommandLine reads each option under several
 * spellings of its key. Start type and action go through property setters that replace unknown
 * values with a default, while the other strings are stored as given. Properties tagged with
 * MyArgsAtribute are found by reflection in getListCmdAtributtes and written as /Name="value"
 * pairs, so the attribute name is the switch each property is emitted under.
 */
using System;


namespace Quaretix.InShop.Modules.Scheduler.Installer
{
    /// <summary>
    /// Marks a Settings property with the switch name used when the settings are written back as
    /// arguments.
    /// </summary>
    public class MyArgsAtribute : Attribute
    {
        string _name;

        public MyArgsAtribute(string name)
        {
            this._name = name;
        }

        public string Name
        {
            get { return _name; }
        }

    }

    public class Settings
    {
        #region خخخ FIELD خخخ

        // InstallUtil "/ServiceName=""xxx"" /user=""yyy"" /password=""zzz"" /PATH=""c:/a/b.exe"" /doAction="Install""

        bool _help = false;

        bool _silentMode = false;

        string _serviceName = "InShopScheduler";
        string _accountName = string.Empty;
        string _accountPassword = string.Empty;
        /// <summary>
        /// Only the four values named here survive the ServiceStartType setter; anything else
        /// becomes AutomaticDelayed.
        /// </summary>
        string _serviceStartType = "AutomaticDelayed"; // Manual, Automatic, AutomaticDelayed, Disabled
        string _servicePath = string.Empty;
        /// <summary>
        /// This default is kept when the timeout argument is absent or cannot be converted to an
        /// int.
        /// </summary>
        int _serviceTimeout = 120000;

        /// <summary>
        /// Set through DoAction, so any value outside the four listed actions becomes "None".
        /// </summary>
        string _doAction = "None"; // Install, UnInstall, Start, Stop    

        #endregion

        #region خخخ CONSTRUCTOR خخخ

        public Settings()
        {
		}

        #endregion

        #region خخخ PROPERTIES خخخ

        public bool Help
        {
            get { return _help; }
        }

        [MyArgsAtribute("Silent")]
        public bool SilentMode
        {
            get { return _silentMode; }
            set { _silentMode = value; }
        }

        [MyArgsAtribute("ServiceName")]
        public string ServiceName
        {
            get { return _serviceName; }
        }

        /// <summary>
        /// The getter returns the constant "user" and ignores any Account argument; no field backs
        /// it.
        /// </summary>
        [MyArgsAtribute("Account")]
        public string ServiceAcount
        {
            get { return "user"; }
        }

        [MyArgsAtribute("AccountName")]
        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        [MyArgsAtribute("AccountPassword")]
        public string AccountPassword
        {
            get { return _accountPassword; }
            set { _accountPassword = value; }
        }

        [MyArgsAtribute("ServiceStartType")]
        public string ServiceStartType
        {
            get { return _serviceStartType; }
            set
            {
                // Matching is case-sensitive: "manual" is not recognised and stores
                // AutomaticDelayed, just as an empty or null value does.
                switch (value)
                {
                    case "Manual":
                    case "Automatic":
                    case "AutomaticDelayed":
                    case "Disabled":
                        _serviceStartType = value;
                        break;
                    default:
                        _serviceStartType = "AutomaticDelayed";
                        break;
                }
            }
        }

        [MyArgsAtribute("ServicePath")]
        public string ServicePath
        {
            get { return _servicePath; }
            set { _servicePath = value; }
        }

        [MyArgsAtribute("ServiceTimeout")]
        public int ServiceTimeout
        {
            get { return _serviceTimeout; }
            set { _serviceTimeout = value; }
        }

        [MyArgsAtribute("DoAction")]
        public string DoAction
        {
            get { return _doAction; }
            set
            {
                switch (value)
                {
                    case "Install":
                    case "UnInstall":
                    case "Start":
                    case "Stop":
                        _doAction = value;
                        break;
                    default:
                        _doAction = "None";
                        break;
                }
            }
        }

        /// <summary>
        /// Each Action setter acts only on true and routes through DoAction; assigning false leaves
        /// the current action untouched, and the getters compare against the stored string.
        /// </summary>
        public bool ActionInstall
        {
            get { return _doAction == "Install"; }
            set { if (value) DoAction = "Install"; }
        }

        public bool ActionUnInstall
        {
            get { return _doAction == "UnInstall"; }
            set { if (value) DoAction = "UnInstall"; }
        }

        public bool ActionStart
        {
            get { return _doAction == "Start"; }
            set { if (value) DoAction = "Start"; }
        }

        public bool ActionStop
        {
            get { return _doAction == "Stop"; }
            set { if (value) DoAction = "Stop"; }
        }

        #endregion

        #region خخخ PUBLIC FUNCTIONS خخخ

        public void InitFromCommandLine()
        {
            InitFromCommandLine(null);
        }

        public void InitFromCommandLine(Arguments arg)
        {
            // With no Arguments supplied, the process's own command line is parsed, and its first
            // element is the program itself.
            if (arg == null)
                arg = new Arguments(Environment.GetCommandLineArgs());

            if (arg.Exist("help", "Help")) _help = true;

            // A present Silent switch whose value does not parse as a boolean, such as "1" or
            // "yes", turns silent mode off rather than leaving it unchanged.
            if (arg.Exist("silent", "Silent"))
            {
                bool silentMode;
                if (bool.TryParse(arg["silent", "Silent"], out silentMode))
                {
                    _silentMode = silentMode;
                }
                else
                {
                    _silentMode = false;
                }
            }

            if (arg.Exist("servicename", "serviceName", "Servicename", "ServiceName"))
                _serviceName = arg["servicename", "serviceName", "Servicename", "ServiceName"];

            if (arg.Exist("accountname", "accountName", "Accountname", "AccountName"))
                _accountName = arg["accountname", "accountName", "Accountname", "AccountName"];

            if (arg.Exist("accountpassword", "accountPassword", "Accountpassword", "AccountPassword"))
                _accountPassword = arg["accountpassword", "accountPassword", "Accountpassword", "AccountPassword"];

            // DoAction and ServiceStartType are assigned through their properties so invalid
            // values are normalised; the name, account and path fields take the raw value.
            if (arg.Exist("doaction", "doAction", "Doaction", "DoAction"))
                DoAction = arg["doaction", "doAction", "Doaction", "DoAction"];

            if (arg.Exist("servicestarttype", "servicestartType", "Servicestarttype", "ServicestartType", "serviceStarttype", "serviceStartType", "ServiceStarttype", "ServiceStartType"))
                ServiceStartType = arg["servicestarttype", "servicestartType", "Servicestarttype", "ServicestartType", "serviceStarttype", "serviceStartType", "ServiceStarttype", "ServiceStartType"];

            if (arg.Exist("servicepath", "servicePath", "Servicepath", "ServicePath"))
                _servicePath = arg["servicepath", "servicePath", "Servicepath", "ServicePath"];

            if (arg.Exist("servicetimeout", "serviceTimeout", "Servicetimeout", "ServiceTimeout", "timeout", "Timeout"))
            {
                string to = arg["servicetimeout", "serviceTimeout", "Servicetimeout", "ServiceTimeout", "timeout", "Timeout"];

                // A value that Convert.ToInt32 rejects, for example "abc" or "99999999999", is
                // swallowed, and the timeout keeps its previous value, which is 120000 if nothing
                // set it earlier.
                try
                {
                    _serviceTimeout = Convert.ToInt32(to);
                }
                catch { }
				
            }
        }

        /// <summary>
        /// Walks every public property and, for each MyArgsAtribute on it, adds /Name="value" using
        /// the value's ToString. With defaults, ServiceName yields /ServiceName="InShopScheduler"
        /// and SilentMode yields /Silent="False". The order is whatever reflection returns; the
        /// code does not sort it.
        /// </summary>
        public System.Collections.Generic.List<string> getListCmdAtributtes()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

            System.Reflection.PropertyInfo[] pis = this.GetType().GetProperties();
            for (int i = 0; i < pis.Length; i++)
            {
                object[] customAttributes = pis[i].GetCustomAttributes(true);
                for (int j = 0; j < customAttributes.Length; j++)
                {
                    if (customAttributes[j] is MyArgsAtribute)
                    {
                        string cmdStr = string.Format("/{0}=\"{1}\"", ((MyArgsAtribute)customAttributes[j]).Name, pis[i].GetValue(this, null).ToString());
                        list.Add(cmdStr);
                    }
                }
            }

            return list;
        }

        public string[] getCmdAtributtes()
        {
            return getListCmdAtributtes().ToArray();
        }

        /// <summary>
        /// Each switch is prefixed by one space, so a non-empty result starts with a space and an
        /// empty list gives an empty string.
        /// </summary>
        public string getStringCmdAtributtes()
        {
            string res = string.Empty;

            foreach (string s in getListCmdAtributtes())
            {
                res += " " + s;
            }

            return res;
        }

        #endregion
    }


}
