// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's dashboard service
// (/inshop/webservices/dashboardservices.asmx) as the Designer's configuration parameters editor (104) calls it: a login
// (SimpleLogin, the exchange account; the session rides on the cookie) and the time an object last changed on the
// server (GetLastISObjectChange), answered from its data folder:
//   dashboard/changes.txt   one line per object changed on the server: "<UniqueID><TAB><time, ISO 8601>"
// An object not listed there is unknown to the server (Result false).
using System;
using System.Globalization;
using System.IO;

namespace Stubs.ShopWebServices
{
	public class DashBoardService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/dashboardservices.asmx";

		private readonly string _dataDir;
		private readonly string _user;
		private readonly string _password;

		public DashBoardService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = dataDir;
			_user = user;
			_password = password;
			Operations["SimpleLogin"] = SimpleLogin;
			Operations["GetLastISObjectChange"] = GetLastISObjectChange;
		}

		private object SimpleLogin(SoapRequest request)
		{
			bool ok = request.Text("user") == _user && request.Text("password") == _password;
			if (ok)
				request.SessionState["user"] = _user;
			return new SoapResult().Add("Result", ok).Add("ErrorType", ok ? "" : "ELoginFailed").Add("Error", ok ? "" : "Login failed.");
		}

		private object GetLastISObjectChange(SoapRequest request)
		{
			if (!request.SessionState.ContainsKey("user"))
				throw new SoapFaultException("Not logged in.");
			string file = Path.Combine(Path.Combine(_dataDir, "dashboard"), "changes.txt");
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2 && string.Compare(parts[0], request.Text("uniqueID"), true) == 0)
						return new SoapResult().Add("Result", true).Add("ErrorType", "").Add("Error", "")
							.Add("LastChange", DateTime.Parse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
				}
			return new SoapResult().Add("Result", false).Add("ErrorType", "EObjectNotFound").Add("Error", "Object " + request.Text("uniqueID") + " is unknown.")
				.Add("LastChange", DateTime.MinValue);
		}
	}
}
