// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the vendor's messenger service
// (/managermessenger/GetMessage.asmx) that the Designer's home page (114) asks for news (ListMessages(domain, since)).
// The messages are kept in messages.xml of the data folder:
//   <messages><message guid="..." type="INFO|TIP|ERROR|MAINTENANCE|MAILING|OFFER|ANNOUNCEMENT" title="..."
//             publicFrom="..." publicTo="..." lastModified="..." test="false" domain="(optional: only this shop)">text</message></messages>
// A call gets the messages for its domain changed after since ("yyyy-MM-dd HH:mm:ss", empty for all).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class MessengerService : SoapService
	{
		public const string ServicePath = "/managermessenger/GetMessage.asmx";

		private readonly string _file;

		public MessengerService(string dataDir) : base(ServicePath, "http://www.inshop.cz/")
		{
			_file = Path.Combine(dataDir, "messages.xml");
			Operations["ListMessages"] = ListMessages;
		}

		private object ListMessages(SoapRequest request)
		{
			SoapArray result = new SoapArray("MessageDataObject");
			if (!File.Exists(_file))
				return result;
			string domain = request.Text("domain") ?? string.Empty;
			DateTime since = DateTime.MinValue;
			if (!string.IsNullOrEmpty(request.Text("since")))
				since = DateTime.ParseExact(request.Text("since"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			foreach (XElement message in XElement.Load(_file).Elements("message"))
			{
				DateTime modified = (DateTime?)message.Attribute("lastModified") ?? DateTime.MinValue;
				string only = (string)message.Attribute("domain");
				if (modified <= since && since > DateTime.MinValue || (!string.IsNullOrEmpty(only) && !string.Equals(only, domain, StringComparison.OrdinalIgnoreCase)))
					continue;
				result.Add(new SoapResult().Add("GUID", (string)message.Attribute("guid")).Add("Type", (string)message.Attribute("type"))
					.Add("Title", (string)message.Attribute("title")).Add("Message", message.Value)
					.Add("PublicFrom", (DateTime?)message.Attribute("publicFrom") ?? DateTime.MinValue)
					.Add("PublicTo", (DateTime?)message.Attribute("publicTo") ?? DateTime.MaxValue)
					.Add("LastModified", modified).Add("PublicTest", (bool?)message.Attribute("test") ?? false));
			}
			return result;
		}
	}
}
