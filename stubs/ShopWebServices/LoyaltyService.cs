// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's loyalty programme
// (/inshop/webservices/LoyaltyService.asmx) as the Designer's loyalty module (043, LoyaltyConnector) calls it. It keeps
// the points accounts of customers and the points transactions of orders in loyalty.xml of its data folder:
//   <loyalty>
//     <account uid="..." suspended="false"> <transaction .../> </account>
//     <order uid="..." account="..."> <transaction description="..." points="120" type="ORDER" state="PREPARED"
//            created="2024-01-01T10:00:00" /> </order>
//   </loyalty>
// The orders' transactions are what the shop prepared when the orders were placed (the file is given); committing
// moves them onto the customer's account, cancelling takes them back. Calls before Login answer EUserNotLogin.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class LoyaltyService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/LoyaltyService.asmx";

		private readonly string _file;
		private readonly string _user;
		private readonly string _password;
		private readonly XElement _data;

		public LoyaltyService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_file = Path.Combine(dataDir, "loyalty.xml");
			_user = user;
			_password = password;
			_data = File.Exists(_file) ? XElement.Load(_file) : new XElement("loyalty");
			Operations["Login"] = Login;
			Operations["CreateAccount"] = r => AccountChange(r, false, account =>
			{
				if (account != null)
					return "Account exists.";
				Create(r.Text("uniqueID"));
				return null;
			});
			Operations["SuspendAccount"] = r => AccountChange(r, true, account => SetSuspended(account, true));
			Operations["ResumeAccount"] = r => AccountChange(r, true, account => SetSuspended(account, false));
			Operations["getAccountSummary"] = r => { LoggedIn(r); return Summary(Account(r.Text("uniqueID")), r, null); };
			Operations["makeDeposit"] = r => PointsChange(r, account => Double(r, "value"));
			Operations["setAccountPointsValues"] = r => PointsChange(r, account => Double(r, "value") - Sum(account));
			Operations["getOrderSummary2"] = r => { LoggedIn(r); return OrderSummary(Order(r.Text("orderUniqueID")), null); };
			Operations["commitPointsToOrder"] = r => OrderChange(r, "COMMITTED");
			Operations["cancelPointsToOrder"] = r => OrderChange(r, "CANCELLED");
		}

		/// <summary>
		/// A wrong user or password is refused with a fault (the client counts any answer as logged in).
		/// </summary>
		private object Login(SoapRequest request)
		{
			if (request.Text("user") != _user || request.Text("password") != _password)
				throw new SoapFaultException("EInvalidPassword: wrong user or password.");
			request.SessionState["user"] = _user;
			return Result(null);
		}

		private static void LoggedIn(SoapRequest request)
		{
			if (!request.SessionState.ContainsKey("user"))
				throw new SoapFaultException("EUserNotLogin: the user is not logged in.");
		}

		private static SoapResult Result(string error)
		{
			return new SoapResult().Add("Result", error == null).Add("Error", error ?? "");
		}

		private static double Double(SoapRequest request, string name)
		{
			return double.Parse(request.Text(name), CultureInfo.InvariantCulture);
		}

		private XElement Account(string uid)
		{
			return _data.Elements("account").FirstOrDefault(a => (string)a.Attribute("uid") == uid);
		}

		private XElement Order(string uid)
		{
			return _data.Elements("order").FirstOrDefault(o => (string)o.Attribute("uid") == uid);
		}

		private XElement Create(string uid)
		{
			XElement account = new XElement("account", new XAttribute("uid", uid), new XAttribute("suspended", false));
			_data.Add(account);
			return account;
		}

		private static string SetSuspended(XElement account, bool suspended)
		{
			if ((bool)account.Attribute("suspended") == suspended)
				return suspended ? "Account is suspended." : "Account is not suspended.";
			account.SetAttributeValue("suspended", suspended);
			return null;
		}

		private static double Sum(XElement account)
		{
			return account.Elements("transaction").Where(t => (string)t.Attribute("state") == "COMMITTED").Sum(t => (double)t.Attribute("points"));
		}

		private void Save()
		{
			_data.Save(_file);
		}

		/// <summary>
		/// Create, suspend, resume: the change answers an error text or null; existing tells whether the account must
		/// exist already.
		/// </summary>
		private object AccountChange(SoapRequest request, bool existing, Func<XElement, string> change)
		{
			LoggedIn(request);
			XElement account = Account(request.Text("uniqueID"));
			if (existing && account == null)
				return Result("Account does not exist.");
			string error = change(account);
			if (error == null)
				Save();
			return Result(error);
		}

		/// <summary>
		/// Deposit or new value: a committed transaction of the points the change computes.
		/// </summary>
		private object PointsChange(SoapRequest request, Func<XElement, double> points)
		{
			LoggedIn(request);
			XElement account = Account(request.Text("uniqueID"));
			if (account == null)
				return Summary(null, request, "Account does not exist.");
			if ((bool)account.Attribute("suspended"))
				return Summary(account, request, "Account is suspended.");
			double value = points(account);
			double before = Sum(account);
			account.Add(new XElement("transaction", new XAttribute("description", request.Text("remark") ?? ""), new XAttribute("points", value),
				new XAttribute("type", "MANUAL"), new XAttribute("state", "COMMITTED"), new XAttribute("created", DateTime.Now), new XAttribute("committed", DateTime.Now),
				new XAttribute("before", before), new XAttribute("after", before + value)));
			Save();
			return Summary(account, request, null);
		}

		/// <summary>
		/// Commits the order's prepared transactions onto its customer's account or cancels them (committed ones are
		/// taken back from the account).
		/// </summary>
		private object OrderChange(SoapRequest request, string state)
		{
			LoggedIn(request);
			XElement order = Order(request.Text("orderUniqueID"));
			if (order == null)
				return OrderSummary(null, "Order has no points.");
			XElement account = Account((string)order.Attribute("account")) ?? Create((string)order.Attribute("account"));
			foreach (XElement transaction in order.Elements("transaction").ToList())
			{
				string current = (string)transaction.Attribute("state");
				if (current == "CANCELLED" || (state == "COMMITTED" && current != "PREPARED"))
					continue;
				double before = Sum(account);
				double points = (double)transaction.Attribute("points");
				double after = current == "COMMITTED" ? before - points : state == "COMMITTED" ? before + points : before;
				transaction.SetAttributeValue("state", state);
				transaction.SetAttributeValue("committed", DateTime.Now);
				transaction.SetAttributeValue("before", before);
				transaction.SetAttributeValue("after", after);
				if (state == "COMMITTED" || current == "COMMITTED")
					account.Add(new XElement(transaction.Name, transaction.Attributes().Where(a => a.Name != "points" && a.Name != "state"),
						new XAttribute("points", state == "COMMITTED" ? points : -points), new XAttribute("state", "COMMITTED"),
						new XAttribute("order", (string)order.Attribute("uid"))));
			}
			Save();
			return OrderSummary(order, null);
		}

		private static SoapResult Transactions(XElement owner, int maxCount)
		{
			SoapResult list = new SoapResult();
			if (owner == null)
				return list;
			var transactions = owner.Elements("transaction");
			if (maxCount > 0)
				transactions = transactions.Reverse().Take(maxCount).Reverse();
			foreach (XElement t in transactions)
				list.Add("basicTransactionInfo", new SoapResult()
					.Add("Description", (string)t.Attribute("description") ?? "")
					.Add("PointsValue", (double)t.Attribute("points"))
					.Add("AccountPointsSumBeforeCommit", t.Attribute("before") != null ? (double)t.Attribute("before") : int.MinValue)
					.Add("AccountPointsSumAfterCommit", t.Attribute("after") != null ? (double)t.Attribute("after") : int.MinValue)
					.Add("Type", (string)t.Attribute("type") ?? "")
					.Add("State", (string)t.Attribute("state"))
					.Add("Created", t.Attribute("created") != null ? (DateTime)t.Attribute("created") : DateTime.MinValue)
					.Add("Committed", t.Attribute("committed") != null ? (DateTime)t.Attribute("committed") : DateTime.MinValue));
			return list;
		}

		private SoapResult Summary(XElement account, SoapRequest request, string error)
		{
			string maxCount = request.Body.Elements().Where(e => e.Name.LocalName == "filter").Elements().Where(e => e.Name.LocalName == "MaxCount").Select(e => e.Value).FirstOrDefault();
			return Result(error).Add("Exists", account != null).Add("Suspended", account != null && (bool)account.Attribute("suspended"))
				.Add("PointsSum", account != null ? Sum(account) : 0).Add("transactions", Transactions(account, maxCount != null ? int.Parse(maxCount) : 0));
		}

		private static SoapResult OrderSummary(XElement order, string error)
		{
			return Result(error).Add("transactions", Transactions(order, 0));
		}
	}
}
