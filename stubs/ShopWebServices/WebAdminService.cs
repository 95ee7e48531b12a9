// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's administration service
// (/inshop/webservices/webadmin.asmx, namespace http://tempuri.org/) as far as the Designer's Balikobot settings (022)
// call it: the shop's login and, through the shop's parcel service, a carrier's service types and manipulation units.
// The parcel service (Balikobot) is an outside service; the stand-in answers from its data folder:
//   parcel/<parcel service>/<carrier>_services.txt           one service type a line: code;name
//   parcel/<parcel service>/<carrier>_manipulationunits.txt   one manipulation unit a line: code;name
// A call without the parcel service's user name and API key is refused, as the service refuses it.
using System;
using System.IO;
using System.Text;

namespace Stubs.ShopWebServices
{
	public class WebAdminService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/webadmin.asmx";

		private readonly string _dataDir;
		private readonly string _user;
		private readonly string _password;

		public WebAdminService(string dataDir, string user, string password) : base(ServicePath, "http://tempuri.org/")
		{
			_dataDir = dataDir;
			_user = user;
			_password = password;
			Operations["Login"] = Login;
			Operations["PARCEL_GetServiceTypesForCarrier"] = r => ParcelList(r, "_services.txt", "CarrierServiceType");
			Operations["PARCEL_GetManipulationUnits"] = r => ParcelList(r, "_manipulationunits.txt", "ManipulationUnit");
		}

		private object Login(SoapRequest request)
		{
			bool ok = request.Text("username") == _user && request.Text("password") == _password;
			if (ok)
				request.SessionState["user"] = _user;
			return ok;
		}

		private object ParcelList(SoapRequest request, string fileSuffix, string itemName)
		{
			if (!request.SessionState.ContainsKey("user"))
				throw new SoapFaultException("Not logged in.");
			if (string.IsNullOrEmpty(request.Text("username")) || string.IsNullOrEmpty(request.Text("apiKey")))
				throw new SoapFaultException("The parcel service refused the request: user name or API key missing.");
			string file = Path.Combine(_dataDir, "parcel", Path.GetFileName(request.Text("parcelServiceCode")),
				Path.GetFileName(request.Text("carrierCode")) + fileSuffix);
			SoapResult result = new SoapResult();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					string[] parts = line.Split(new char[] { ';' }, 2);
					if (parts.Length == 2)
						result.Add(itemName, new SoapResult().Add("Code", parts[0]).Add("Name", parts[1]));
				}
			return result;
		}
	}
}
