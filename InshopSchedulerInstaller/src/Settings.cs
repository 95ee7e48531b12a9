/*
 * Holds the installer's options, fills them from command-line arguments and from the live service
 * state, and turns them back into /Name="value" arguments. Only properties marked with
 * MyArgsAtribute are serialized, by reflection. Adding that attribute to a property is what passes
 * it to the elevated child process and to the assembly installer. InitFromCommandLine must run
 * before InitActualServiceState, because the service name and state-request flag it sets decide
 * which service is queried and whether it is queried at all.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer;

namespace Quaretix.InShop.Modules.Scheduler.Installer {
	/// <summary>
	/// Marks a Settings property for serialization and gives the argument name it is written under.
	/// </summary>
	public class MyArgsAtribute : Attribute {
		string _name;
		public MyArgsAtribute(string name) {
			_name = name;
		}
		public string Name {
			get { return _name; }
		}
	}


	public class Settings {
		private bool _help = false;

		private bool _silentMode = false;                   // no GUI

		// for get early state
		private bool _serviceStateRequired = false;

		// service attributes
		private string _serviceName = "InShopScheduler";
		private string _accountName = string.Empty;
		private string _accountPassword = string.Empty;
		private string _serviceStartType = "AutomaticDelayed";   // Manual, Automatic, AutomaticDelayed, Disabled
		private string _servicePath = string.Empty;          // if empty, then the DoAction has to get the service path itself
		private int _serviceTimeout = 120000;                  // 120 s

		// from system
		private bool _administratorPrivilege = false;
		private bool _serviceInstalled = false;
		private bool _serviceRunning = false;

		/// <summary>
		/// Holds a single action, so at most one ActionX flag is true at a time, and
		/// DoAction.Action tests them as an if-else chain.
		/// </summary>
		private string _doAction = "None";                   // Install | UnInstall | Start | Restart | Stop

		public Settings() {
		}

		public bool Help {
			get { return _help; }
		}

		[MyArgsAtribute("Silent")]
		public bool SilentMode {
			get { return _silentMode; }
			set { _silentMode = value; }
		}

		[MyArgsAtribute("ServiceStateRequired")]
		public bool ServiceStateRequired {
			get { return _serviceStateRequired; }
		}

		[MyArgsAtribute("ServiceName")]
		public string ServiceName {
			get { return _serviceName; }
		}

		[MyArgsAtribute("Account")]
		public string ServiceAcount {
			get { return "user"; }
		}

		[MyArgsAtribute("AccountName")]
		public string AccountName {
			get { return _accountName; }
			set { _accountName = value; }
		}

		[MyArgsAtribute("AccountPassword")]
		public string AccountPassword {
			get { return _accountPassword; }
			set { _accountPassword = value; }
		}

		[MyArgsAtribute("ServiceStartType")]
		public string ServiceStartType {
			get { return _serviceStartType; }
			set {
				// Matching is case-sensitive, so "manual" falls to the default and stores
				// "AutomaticDelayed".
				switch (value) {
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
		public string ServicePath {
			get { return _servicePath; }
			set { _servicePath = value; }
		}

		[MyArgsAtribute("ServiceTimeout")]
		public int ServiceTimeout {
			get { return _serviceTimeout; }
			set { _serviceTimeout = value; }
		}

		[MyArgsAtribute("DoAction")]
		public string DoAction {
			get { return _doAction; }
			set {
				// Any other value resets the action to "None", including different casing such as
				// "install"; DoAction.Action reports "None" as Skipped_AllDone.
				switch (value) {
				case "Install":
				case "UnInstall":
				case "Start":
				case "Stop":
				case "Restart":
					_doAction = value;
					break;
				default:
					_doAction = "None";
					break;

				}
			}
		}

		public bool ActionInstall {
			get { return _doAction == "Install"; }
			// Setting false leaves the current action untouched; only true replaces it.
			set { if (value) DoAction = "Install"; }
		}

		public bool ActionUnInstall {
			get { return _doAction == "UnInstall"; }
			set { if (value) DoAction = "UnInstall"; }
		}

		public bool ActionStart {
			get { return _doAction == "Start"; }
			set { if (value) DoAction = "Start"; }
		}

		public bool ActionStop {
			get { return _doAction == "Stop"; }
			set { if (value) DoAction = "Stop"; }
		}

		public bool ActionRestart {
			get { return _doAction == "Restart"; }
			set { if (value) DoAction = "Restart"; }
		}

		public bool AdministratorPrivilege {
			get { return _administratorPrivilege; }
		}

		public bool ServiceInstalled {
			get { return _serviceInstalled; }
		}

		public bool ServiceRunning {
			get { return _serviceRunning; }
		}

		public void InitFromCommandLine() {
			InitFromCommandLine(null);
		}

		public void InitFromCommandLine(Arguments arg) {
			// When no arguments are passed in, the process's own command line is parsed.
			if (arg == null) arg = new Arguments(Environment.GetCommandLineArgs());

			if (arg.Exist(new string[] { "help", "Help", "H", "h", "?" })) _help = true;

			// silent mode
			string[] serArg = new string[] { "silent", "Silent" };
			if (arg.Exist(serArg)) {
				bool b;
				// A bare /silent is stored by Arguments as "true" and turns silent mode on. A
				// value that TryParse rejects, such as "yes", turns it off.
				if (Boolean.TryParse(arg[serArg], out b)) {
					_silentMode = b;
				} else {
					_silentMode = false;
				}
			}

			// Service State Required
			serArg = new string[] { "servicestaterequired", "ServiceStateRequired" };
			if (arg.Exist(serArg)) {
				// Unlike silent mode, a present flag defaults to true and stays true when its
				// value cannot be converted, so /ServiceStateRequired=yes still requests the
				// state.
				_serviceStateRequired = true;
				try {
					string h = arg[serArg];
					_serviceStateRequired = Convert.ToBoolean(h);
				} catch { }
			}

			// Service Name
			serArg = new string[] { "servicename", "serviceName", "Servicename", "ServiceName" };
			if (arg.Exist(serArg)) _serviceName = arg[serArg];

			// Service Account Name
			serArg = new string[] { "accountname", "accountName", "Accountname", "AccountName" };
			if (arg.Exist(serArg)) _accountName = arg[serArg];

			// Service Account Password
			serArg = new string[] { "accountpassword", "accountPassword", "Accountpassword", "AccountPassword" };
			if (arg.Exist(serArg)) _accountPassword = arg[serArg];

			// doaction
			serArg = new string[] { "doaction", "doAction", "Doaction", "DoAction" };
			// Goes through the DoAction setter so that an unknown action is normalized to "None".
			if (arg.Exist(serArg)) DoAction = arg[serArg];

			// Service Start Type
			serArg = new string[] { "servicestarttype", "servicestartType", "Servicestarttype", "ServicestartType",
										"serviceStarttype", "serviceStartType", "ServiceStarttype", "ServiceStartType" };
			if (arg.Exist(serArg)) ServiceStartType = arg[serArg];

			// Service Path
			serArg = new string[] { "servicepath", "servicePath", "Servicepath", "ServicePath" };
			if (arg.Exist(serArg)) _servicePath = arg[serArg];

			// timeout
			serArg = new string[] { "servicetimeout", "serviceTimeout", "Servicetimeout", "ServiceTimeout",
									"timeout", "Timeout"};
			if (arg.Exist(serArg)) {
				string s = arg[serArg];
				try {
					// A non-numeric value such as "abc" makes Convert throw, which keeps the
					// 120000 ms default.
					_serviceTimeout = Convert.ToInt32(s);
				} catch { }
			}
		}

		public void InitActualServiceState() {
			_administratorPrivilege = SystemManipulate.AdministratorPrivilege();

			// Without administrator rights the service is queried only for a state request, which
			// needs no elevation; otherwise ServiceInstalled and ServiceRunning stay false.
			if (_administratorPrivilege || _serviceStateRequired) {
				_serviceInstalled = ServiceManipulate.Exist(ServiceName);

				if (_serviceInstalled) {
					_serviceRunning = ServiceManipulate.Running(ServiceName);
				}
			}
		}

		public List<string> getListCmdAtributtes() {
			List<string> cmdAtt = new List<string>();
			// Properties without MyArgsAtribute, such as Help and the ActionX flags, are left out.
			// The rest are emitted in the order reflection returns them.
			System.Reflection.PropertyInfo[] myProps = this.GetType().GetProperties();
			for (int i = 0; i < myProps.Length; i++) {
				object[] myattr = myProps[i].GetCustomAttributes(true);
				for (int j = 0; j < myattr.Length; j++) {
					if (myattr[j] is MyArgsAtribute) {

						// Each value is quoted; for example, ServiceTimeout 120000 becomes
						// /ServiceTimeout="120000". Booleans come out as "True" or "False", which
						// the parsing in InitFromCommandLine accepts once Arguments strips the
						// quotes.
						string it = string.Format("/{0}=\"{1}\"", (myattr[j] as MyArgsAtribute).Name, myProps[i].GetValue(this, null).ToString());
						cmdAtt.Add(it);
					}
				}
			}
			return cmdAtt;
		}

		public string[] getCmdAtributtes() {
			return getListCmdAtributtes().ToArray();
		}

		public string getStringCmdAtributtes() {
			string it = string.Empty;
			foreach (string s in getListCmdAtributtes()) {
				// A space is added before every item, so the joined string starts with a space and
				// is empty when no property is marked.
				it = it + " " + s;
			}
			return it;
		}
	}
}
