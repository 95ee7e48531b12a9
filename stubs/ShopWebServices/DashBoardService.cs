// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's dashboard service
// (/inshop/webservices/dashboardservices.asmx) as the Designer's configuration parameters editor (104) and home page (114)
// call it, answered from its data folder:
//   SimpleLogin                  the exchange account (the session rides on the cookie; a wrong one is refused in the
//                                result)
//   GetLastISObjectChange        the time an object last changed on the server, from dashboard/changes.txt: one line per
//                                object, "<UniqueID><TAB><time, ISO 8601>"; an object not listed is unknown (Result false)
// and from what the exchange service keeps in the data folder (store/, see ExchangeService):
//   GetLastAgendChange           per agenda: ORDERS and CUSTOMERS are changed while their object files (ORDER.xml,
//                                CUSTOMER.xml) wait in store/ for a download, CATALOGUE when store/PRODUCT.xml was
//                                uploaded; the others have no changes
//   GetOrderDashBoardState       the orders of store/ORDER.xml (new: not yet downloaded) and store/confirmed/ORDER.xml
//                                (downloaded): counts and prices (attributes Price, PriceWithVat) of the new orders, of
//                                today's, yesterday's and the last 7 days' orders and of the unexecuted ones (states 1,
//                                4, 5, 6, 9), the last download and the newest order
//   GetEETStatus                 the shop registers no sales with the EET: DEACTIVATED
//   GetLastCatalogueUploadDate   when store/PRODUCT.xml was uploaded, with the counts of products (PRODUCT.xml) and of
//                                categories and departments (LEVEL.xml, attribute Type 1 and 3)
// Calls other than SimpleLogin need a login of the session.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class DashBoardService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/dashboardservices.asmx";

		private static readonly int[] UnexecutedStates = { 1, 4, 5, 6, 9 };
		private const int CanceledState = 2;

		private readonly string _dataDir;
		private readonly string _store;
		private readonly string _user;
		private readonly string _password;

		public DashBoardService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = dataDir;
			_store = Path.Combine(dataDir, "store");
			_user = user;
			_password = password;
			Operations["SimpleLogin"] = SimpleLogin;
			Operations["GetLastISObjectChange"] = GetLastISObjectChange;
			Operations["GetLastAgendChange"] = r => { LoggedIn(r); return AgendChanges(r.Text("agends")); };
			Operations["GetOrderDashBoardState"] = r => { LoggedIn(r); return OrdersState(); };
			Operations["GetEETStatus"] = r => { LoggedIn(r); return Ok().Add("Status", "DEACTIVATED"); };
			Operations["GetLastCatalogueUploadDate"] = r => { LoggedIn(r); return CatalogueUpload(); };
		}

		private static SoapResult Ok()
		{
			return new SoapResult().Add("Result", true).Add("ErrorType", "").Add("Error", "");
		}

		private object SimpleLogin(SoapRequest request)
		{
			if (request.Text("user") != _user || request.Text("password") != _password)
				return new SoapResult().Add("Result", false).Add("ErrorType", "ELoginFailed").Add("Error", "Login failed.");
			request.SessionState["user"] = _user;
			return Ok();
		}

		private static void LoggedIn(SoapRequest request)
		{
			if (!request.SessionState.ContainsKey("user"))
				throw new SoapFaultException("EUserNotLogin: the user is not logged in.");
		}

		private object GetLastISObjectChange(SoapRequest request)
		{
			LoggedIn(request);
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

		private string StoreFile(string name)
		{
			return Path.Combine(_store, name);
		}

		private static DateTime Written(string file)
		{
			return File.Exists(file) ? File.GetLastWriteTime(file) : DateTime.MinValue;
		}

		/// <summary>
		/// The rows (child elements) of an object file, none when it is missing.
		/// </summary>
		private static List<XElement> Rows(string file)
		{
			return File.Exists(file) ? XElement.Load(file).Elements().ToList() : new List<XElement>();
		}

		private object AgendChanges(string agends)
		{
			SoapArray result = new SoapArray("AgendChange");
			foreach (string agend in (agends ?? "").Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string file = agend == "ORDERS" ? "ORDER.xml" : agend == "CUSTOMERS" ? "CUSTOMER.xml" : agend == "CATALOGUE" ? "PRODUCT.xml" : null;
				DateTime changed = file == null ? DateTime.MinValue : Written(StoreFile(file));
				bool waiting = file != null && agend != "CATALOGUE" && changed > DateTime.MinValue;
				result.Add(new SoapResult().Add("AgendName", agend).Add("IsChange", waiting).Add("LastChange", changed).Add("NestID", "")
					.Add("IsEdit", false).Add("LastEdit", DateTime.MinValue).Add("EditNestID", "")
					.Add("IsAdd", waiting).Add("LastAdd", waiting ? changed : DateTime.MinValue).Add("AddNestID", "")
					.Add("DateFrom", Written(Path.Combine(StoreFile("confirmed"), file ?? "-"))));
			}
			return Ok().Add("Agends", result);
		}

		private static SoapResult Count(IEnumerable<XElement> orders)
		{
			List<XElement> list = orders.ToList();
			return new SoapResult().Add("Count", list.Count).Add("Price", list.Sum(o => Number(o, "Price"))).Add("PriceWitVat", list.Sum(o => Number(o, "PriceWithVat")));
		}

		private static double Number(XElement row, string attribute)
		{
			double value;
			return double.TryParse((string)row.Attribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		private static DateTime Created(XElement order)
		{
			DateTime created;
			return DateTime.TryParse((string)order.Attribute("CreatedOn"), CultureInfo.InvariantCulture, DateTimeStyles.None, out created) ? created : DateTime.MinValue;
		}

		private static int State(XElement order)
		{
			int state;
			return int.TryParse((string)order.Attribute("State"), out state) ? state : 0;
		}

		private object OrdersState()
		{
			List<XElement> fresh = Rows(StoreFile("ORDER.xml"));
			string downloaded = Path.Combine(StoreFile("confirmed"), "ORDER.xml");
			List<XElement> all = fresh.Concat(Rows(downloaded)).ToList();
			DateTime today = DateTime.Today;
			Func<XElement, bool> unexecuted = o => UnexecutedStates.Contains(State(o));
			return Ok()
				.Add("NewOrders", Count(fresh))
				.Add("NewCancelRequestOrders", Count(fresh.Where(o => State(o) == CanceledState)))
				.Add("ToDayOrders", Count(all.Where(o => Created(o).Date == today)))
				.Add("YesterdayOrders", Count(all.Where(o => Created(o).Date == today.AddDays(-1))))
				.Add("Last7DaysOrders", Count(all.Where(o => Created(o).Date > today.AddDays(-7))))
				.Add("ToDayUnexecutedOrders", Count(all.Where(o => unexecuted(o) && Created(o).Date == today)))
				.Add("YesterdayUnexecutedOrders", Count(all.Where(o => unexecuted(o) && Created(o).Date == today.AddDays(-1))))
				.Add("Last3MonthsUnexecutedOrders", Count(all.Where(o => unexecuted(o) && Created(o) > today.AddMonths(-3))))
				.Add("LastOrdersDownload", Written(downloaded))
				.Add("LastOrderCreatedOn", all.Count == 0 ? DateTime.MinValue : all.Max(o => Created(o)));
		}

		private object CatalogueUpload()
		{
			List<XElement> levels = Rows(StoreFile("LEVEL.xml"));
			SoapArray counts = new SoapArray("ISObjectCount");
			counts.Add(new SoapResult().Add("ObjectName", "level").Add("Count", levels.Count(l => (string)l.Attribute("Type") == "1")));
			counts.Add(new SoapResult().Add("ObjectName", "department").Add("Count", levels.Count(l => (string)l.Attribute("Type") == "3")));
			counts.Add(new SoapResult().Add("ObjectName", "product").Add("Count", Rows(StoreFile("PRODUCT.xml")).Count));
			return Ok().Add("LastUpload", Written(StoreFile("PRODUCT.xml"))).Add("OtherNestLastUpload", DateTime.MinValue).Add("ObjectCounts", counts);
		}
	}
}
