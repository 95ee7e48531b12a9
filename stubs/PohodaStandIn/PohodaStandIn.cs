// Stand-in for the accounting program POHODA as its connector (080) drives it; the program can't be had. It is
// started as the program is for its XML communication: /XML "<user>" "<password>" "<ini file>". PhDir.ini beside the
// program gives its folders ([Dirs] Data=, Log=), the ini's [XML] section the folder of the request files
// (input_dir), the folder for the responses (response_dir) and the accounting unit (database, a file of the data
// folder). The unit is this stand-in's own small XML file: its ICO, users, stock items, address book and the
// records it received. Each request file (dat:dataPack) is answered by a response of the same name
// (rsp:responsePack): list requests of stock, address book, orders and accounting units with the unit's records,
// any other item is received as a new record and answered with its new ID. A failed login is written to
// xml_err.xml in the log folder, as the program does.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Stubs.PohodaStandIn
{
	public static class Program
	{
		const string V2 = "http://www.stormware.cz/schema/version_2/";
		static readonly Encoding Win1250 = Encoding.GetEncoding(1250);

		public static int Main(string[] args)
		{
			int xml = Array.IndexOf(args, "/XML");
			if (xml < 0 || xml + 3 >= args.Length) { Console.Error.WriteLine("usage: /XML \"user\" \"password\" \"ini file\""); return 4; }
			string user = args[xml + 1], password = args[xml + 2], iniFile = args[xml + 3];

			string program = Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location));
			string data = Path.Combine(program, Ini(Path.Combine(program, "PhDir.ini"), Encoding.UTF8, "Data"));
			string log = Path.Combine(program, Ini(Path.Combine(program, "PhDir.ini"), Encoding.UTF8, "Log"));
			Directory.CreateDirectory(log);
			string input = Ini(iniFile, Win1250, "input_dir"), output = Ini(iniFile, Win1250, "response_dir");
			string unitFile = Path.Combine(data, Ini(iniFile, Win1250, "database"));

			XmlDocument unit = new XmlDocument();
			unit.Load(unitFile);
			if (unit.SelectSingleNode("/pohoda/user[@name=" + Literal(user) + " and @password=" + Literal(password) + "]") == null)
			{
				Write(Path.Combine(log, "xml_err.xml"), "err", "error", "Nepodařilo se přihlásit do účetní jednotky " + Path.GetFileName(unitFile) + ".", w => { });
				return 1;
			}

			foreach (string file in Directory.GetFiles(input, "*.xml").OrderBy(f => f))
			{
				XmlDocument request = new XmlDocument();
				request.Load(file);
				XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
				ns.AddNamespace("dat", V2 + "data.xsd");
				XmlElement pack = (XmlElement)request.SelectSingleNode("/dat:dataPack", ns);
				string response = Path.Combine(output, Path.GetFileName(file));
				if (pack == null || pack.GetAttribute("ico") != unit.DocumentElement.GetAttribute("ico"))
				{
					Write(response, pack == null ? "" : pack.GetAttribute("id"), "error", "Tento balíček není určen pro tuto jednotku.", w => { });
					continue;
				}
				Write(response, pack.GetAttribute("id"), "ok", null, w =>
				{
					foreach (XmlElement item in pack.SelectNodes("dat:dataPackItem", ns))
					{
						w.WriteStartElement("rsp", "responsePackItem", V2 + "response.xsd");
						w.WriteAttributeString("version", "2.0");
						w.WriteAttributeString("id", item.GetAttribute("id"));
						w.WriteAttributeString("state", "ok");
						XmlElement content = item.ChildNodes.OfType<XmlElement>().FirstOrDefault();
						if (content != null && content.LocalName.StartsWith("list") && content.LocalName.EndsWith("Request"))
							List(w, content, unit);
						else if (content != null)
							Receive(w, content, unit);
						w.WriteEndElement();
					}
				});
			}
			unit.Save(unitFile);
			return 0;
		}

		/// <summary>A key of an ini file (quotes around the value dropped).</summary>
		static string Ini(string file, Encoding encoding, string key)
		{
			string line = File.ReadAllLines(file, encoding).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase));
			if (line == null) throw new InvalidDataException(file + ": " + key + " is missing");
			return line.Substring(key.Length + 1).Trim().Trim('"');
		}

		static string Literal(string s)
		{
			return s.Contains("'") ? "\"" + s + "\"" : "'" + s + "'";
		}

		static void Write(string path, string id, string state, string note, Action<XmlWriter> items)
		{
			using (XmlWriter w = XmlWriter.Create(path, new XmlWriterSettings { Encoding = Win1250, Indent = true }))
			{
				w.WriteStartElement("rsp", "responsePack", V2 + "response.xsd");
				foreach (string prefix in new[] { "rdc", "typ", "lst", "lStk", "stk", "lAdb", "adb" })
					w.WriteAttributeString("xmlns", prefix, null, V2 + Schema(prefix));
				w.WriteAttributeString("version", "2.0");
				w.WriteAttributeString("id", id);
				w.WriteAttributeString("state", state);
				w.WriteAttributeString("programVersion", "stand-in");
				if (note != null) w.WriteAttributeString("note", note);
				items(w);
				w.WriteEndElement();
			}
		}

		static string Schema(string prefix)
		{
			switch (prefix)
			{
				case "rdc": return "documentresponse.xsd";
				case "typ": return "type.xsd";
				case "lst": return "list.xsd";
				case "lStk": return "list_stock.xsd";
				case "stk": return "stock.xsd";
				case "lAdb": return "list_addBook.xsd";
				default: return "addressbook.xsd";
			}
		}

		/// <summary>The unit's records a list request asks for (stock by the internet flag or a storage).</summary>
		static void List(XmlWriter w, XmlElement request, XmlDocument unit)
		{
			string what = request.LocalName.Substring(4, request.LocalName.Length - 11);
			string prefix = what == "Stock" ? "lStk" : what == "AddressBook" ? "lAdb" : "lst";
			w.WriteStartElement(prefix, "list" + what, V2 + Schema(prefix));
			w.WriteAttributeString("version", "2.0");
			w.WriteAttributeString("state", "ok");
			switch (what)
			{
				case "Stock":
					bool internet = request.SelectSingleNode(".//*[local-name()='internet']") != null;
					XmlNode storage = request.SelectSingleNode(".//*[local-name()='storage']");
					foreach (XmlElement item in unit.SelectNodes("/pohoda/stock/item"))
					{
						if (internet && item.GetAttribute("internet") != "true" || storage != null && item.GetAttribute("storage") != storage.InnerText.Trim()) continue;
						w.WriteStartElement("lStk", "stock", V2 + "list_stock.xsd");
						w.WriteAttributeString("version", "2.0");
						w.WriteStartElement("stk", "stockHeader", V2 + "stock.xsd");
						foreach (string field in new[] { "id", "code", "name", "sellingPrice", "sellingRateVAT", "count", "storage" })
							w.WriteElementString("stk", field, V2 + "stock.xsd", item.GetAttribute(field));
						w.WriteEndElement();
						w.WriteEndElement();
					}
					break;
				case "AddressBook":
					foreach (XmlElement item in unit.SelectNodes("/pohoda/addressBook/address"))
					{
						w.WriteStartElement("lAdb", "addressbook", V2 + "list_addBook.xsd");
						w.WriteAttributeString("version", "2.0");
						w.WriteStartElement("adb", "addressbookHeader", V2 + "addressbook.xsd");
						w.WriteElementString("adb", "id", V2 + "addressbook.xsd", item.GetAttribute("id"));
						w.WriteStartElement("adb", "identity", V2 + "addressbook.xsd");
						w.WriteStartElement("typ", "address", V2 + "type.xsd");
						foreach (string field in new[] { "company", "name", "city", "street", "zip" })
							w.WriteElementString("typ", field, V2 + "type.xsd", item.GetAttribute(field));
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteElementString("adb", "email", V2 + "addressbook.xsd", item.GetAttribute("email"));
						w.WriteEndElement();
						w.WriteEndElement();
					}
					break;
				default:
					// orders and accounting units: the records the unit keeps under that name
					foreach (XmlElement item in unit.SelectNodes("/pohoda/received/*[local-name()='" + what.Substring(0, 1).ToLower() + what.Substring(1) + "']"))
						item.WriteTo(w);
					break;
			}
			w.WriteEndElement();
		}

		/// <summary>An imported record (an order, an address...): kept with the unit's next ID, which the response gives.</summary>
		static void Receive(XmlWriter w, XmlElement record, XmlDocument unit)
		{
			XmlElement received = (XmlElement)unit.SelectSingleNode("/pohoda/received") ?? (XmlElement)unit.DocumentElement.AppendChild(unit.CreateElement("received"));
			string id = (received.ChildNodes.Count + 1).ToString();
			XmlElement kept = (XmlElement)received.AppendChild(unit.ImportNode(record, true));
			kept.SetAttribute("receivedId", id);

			w.WriteStartElement(record.Prefix, record.LocalName + "Response", record.NamespaceURI);
			w.WriteAttributeString("version", "2.0");
			w.WriteAttributeString("state", "ok");
			w.WriteStartElement("rdc", "producedDetails", V2 + "documentresponse.xsd");
			w.WriteElementString("rdc", "id", V2 + "documentresponse.xsd", id);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}
}
