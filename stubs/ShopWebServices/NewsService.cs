// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's newsletter service
// (/inshop/webservices/newsservice.asmx) as the Designer's mailing module (092) calls it with the shop's exchange
// account: the addresses registered for the newsletter without a customer account, kept in news.xml of the data
// folder, and cancelling one of them:
//   <news> <email address="a@b.cz" text1="" text2="" text3="" added="2024-01-01T10:00:00" confirmed="..." /> </news>
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class NewsService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/newsservice.asmx";

		private readonly string _file;
		private readonly string _user;
		private readonly string _password;

		public NewsService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_file = Path.Combine(dataDir, "news.xml");
			_user = user;
			_password = password;
			Operations["GetXml"] = GetXml;
			Operations["DeleteEmail"] = DeleteEmail;
		}

		private XElement Load()
		{
			return File.Exists(_file) ? XElement.Load(_file) : new XElement("news");
		}

		private bool LoggedIn(SoapRequest request)
		{
			return request.Text("user") == _user && request.Text("password") == _password;
		}

		private static SoapResult Result(string error)
		{
			return new SoapResult().Add("Result", error == null).Add("Error", error ?? "");
		}

		private object GetXml(SoapRequest request)
		{
			if (!LoggedIn(request))
				return Result("Wrong user or password.");
			SoapResult emails = new SoapResult();
			foreach (XElement email in Load().Elements("email"))
			{
				SoapResult item = new SoapResult().Add("Email", (string)email.Attribute("address")).Add("Text1", (string)email.Attribute("text1") ?? "")
					.Add("Text2", (string)email.Attribute("text2") ?? "").Add("Text3", (string)email.Attribute("text3") ?? "")
					.Add("AddedOn", (DateTime?)email.Attribute("added") ?? DateTime.MinValue);
				if (email.Attribute("confirmed") != null)
					item.Add("ConfirmedOn", (DateTime)email.Attribute("confirmed"));
				emails.Add("RegisteredEmail", item);
			}
			return Result(null).Add("Emails", emails);
		}

		private object DeleteEmail(SoapRequest request)
		{
			if (!LoggedIn(request))
				return Result("Wrong user or password.");
			string address = (request.Text("email") ?? string.Empty).Trim();
			XElement news = Load();
			XElement email = news.Elements("email").FirstOrDefault(e => string.Equals((string)e.Attribute("address"), address, StringComparison.OrdinalIgnoreCase));
			if (email == null)
				return Result("The address " + address + " is not registered.");
			email.Remove();
			news.Save(_file);
			return Result(null);
		}
	}
}
