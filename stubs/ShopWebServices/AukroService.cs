// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the relay to the auction portal
// (/inshop/WebServices/AukroService3.asmx) as the auctions module's client (082, AukroConnector) calls it. The portal's
// codebooks (categories, sell-form fields, countries, shipments) are the stand-in's own small set; what sellers send is
// kept in its data folder and answered from there:
//   aukro/accounts.txt        sellers (user, password hash, WebAPI key); a seller's first login registers him
//   aukro/auctions/<id>.xml   every listed auction (seller, external ID, nest, listing time, field values, cancelled)
//   aukro/orders/<n>.xml      the orders made by hand from deals (ManualCreateOrder)
// No buyer bids here, so sold items, deals, bids and contacts are empty lists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class AukroService : SoapService
	{
		public const string ServicePath = "/inshop/WebServices/AukroService3.asmx";
		private const string Version = "1.0";

		private readonly string _dataDir;
		private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

		// Categories: id, parent (0 = top), position, name.
		private static readonly object[][] Categories =
		{
			new object[] { 1, 0, 1, "Počítače" },
			new object[] { 2, 1, 1, "Notebooky" },
			new object[] { 3, 1, 2, "Příslušenství" },
			new object[] { 4, 0, 2, "Sport" }
		};

		// Sell-form fields: id, title, category (0 = all), field type, result type (1 text, 2 integer, 3 number,
		// 7 image, 9 date and time, 13 date), required, position, unit, option values, option descriptions.
		private static readonly object[][] Fields =
		{
			new object[] { 1, "Název", 0, 1, 1, 1, 1, "", "", "" },
			new object[] { 2, "Kategorie", 0, 6, 2, 1, 2, "", "", "" },
			new object[] { 3, "Začátek", 0, 9, 9, 0, 3, "", "", "" },
			new object[] { 4, "Doba trvání", 0, 4, 2, 1, 4, "", "0|1|2|3|4", "3 dny|5 dní|7 dní|10 dní|14 dní" },
			new object[] { 5, "Počet kusů", 0, 2, 2, 1, 5, "ks", "", "" },
			new object[] { 6, "Vyvolávací cena", 0, 3, 3, 0, 6, "Kč", "", "" },
			new object[] { 8, "Cena Kup teď", 0, 3, 3, 0, 8, "Kč", "", "" },
			new object[] { 9, "Země", 0, 4, 2, 1, 9, "", "", "" },
			new object[] { 10, "Kraj", 0, 4, 2, 0, 10, "", "", "" },
			new object[] { 11, "Město", 0, 1, 1, 1, 11, "", "", "" },
			new object[] { 12, "Poštovné platí", 0, 4, 2, 0, 12, "", "0|1", "kupující|prodávající" },
			new object[] { 16, "Obrázek", 0, 7, 7, 0, 16, "", "", "" },
			new object[] { 24, "Popis", 0, 8, 1, 0, 24, "", "", "" },
			new object[] { 32, "PSČ", 0, 1, 1, 0, 32, "", "", "" },
			new object[] { 35, "Platby zdarma", 0, 4, 2, 0, 35, "", "", "" },
			new object[] { 36, "Obyčejný balík - první kus", 0, 3, 3, 0, 36, "Kč", "", "" },
			new object[] { 136, "Obyčejný balík - další kus", 0, 3, 3, 0, 136, "Kč", "", "" },
			new object[] { 236, "Obyčejný balík - kusů v balíku", 0, 2, 2, 0, 236, "ks", "", "" },
			new object[] { 101, "Záruka", 2, 4, 2, 0, 101, "", "0|1|2", " - Nevybráno - |12 měsíců|24 měsíců" }
		};

		private static readonly int[] DurationDays = { 3, 5, 7, 10, 14 };

		public AukroService(string dataDir) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = Path.Combine(dataDir, "aukro");
			Directory.CreateDirectory(Path.Combine(_dataDir, "auctions"));
			Directory.CreateDirectory(Path.Combine(_dataDir, "orders"));
			Operations["GetLogin"] = GetLogin;
			Operations["getCategoryVersion"] = r => { WebApiKey(r); return Version; };
			Operations["getAttributeVersion"] = r => { WebApiKey(r); return Version; };
			Operations["GetCategories"] = r => { WebApiKey(r); return Array("CatInfoType", Categories.Select(c => new SoapResult().Add("catId", c[0]).Add("catName", c[3]).Add("catParent", c[1]).Add("catPosition", c[2]))); };
			Operations["GetAttributes"] = r => { WebApiKey(r); return Array("SellFormType", Fields.Select(SellForm)); };
			Operations["GetCountries"] = r => { WebApiKey(r); return Array("CountryInfoType", new[] { new SoapResult().Add("countryId", 56).Add("countryName", "Česká republika"), new SoapResult().Add("countryId", 209).Add("countryName", "Slovensko") }); };
			Operations["getShipments"] = r => { WebApiKey(r); return Array("ShipmentDataStruct", new[] { new SoapResult().Add("shipmentId", 36).Add("shipmentName", "Obyčejný balík") }); };
			Operations["checkAuction"] = r => { Seller(r); return Check(r) ?? (Fee(FieldValues(r)).ToString("0.00", CultureInfo.InvariantCulture) + " CZK"); };
			Operations["newAuction"] = NewAuction;
			Operations["cancelAuction"] = CancelAuction;
			Operations["updateAuctionOnServer"] = UpdateAuctionOnServer;
			Operations["getSoldItems"] = r => { Seller(r); return Array("MyAccountStruct2", new SoapResult[0]); };
			Operations["getTranss"] = r => { Seller(r); return Array("long", new object[0]); };
			Operations["getOrders"] = r => { Seller(r); return Array("PostBuyFormDataStruct", new SoapResult[0]); };
			Operations["getPostBuyData"] = r => { Seller(r); return Array("ItemPostBuyDataStruct", new SoapResult[0]); };
			Operations["getBidList"] = r => { Seller(r); return Array("BidListStruct2", new SoapResult[0]); };
			Operations["getDeals"] = r => { Seller(r); return Array("DealsStruct", new SoapResult[0]); };
			Operations["getContacts"] = r => { Seller(r); return Array("MyContactList", new SoapResult[0]); };
			Operations["GenerateOrders"] = r => new SoapResult().Add("Result", true).Add("Error", "");
			Operations["ManualCreateOrder"] = ManualCreateOrder;
		}

		private static SoapArray Array(string itemName, IEnumerable<object> items)
		{
			SoapArray array = new SoapArray(itemName);
			array.AddRange(items);
			return array;
		}

		private static SoapResult SellForm(object[] f)
		{
			return new SoapResult().Add("sellFormId", f[0]).Add("sellFormTitle", f[1]).Add("sellFormCat", f[2]).Add("sellFormType", f[3])
				.Add("sellFormResType", f[4]).Add("sellFormOpt", f[5]).Add("sellFormPos", f[6]).Add("sellFormUnit", f[7])
				.Add("sellFormOptsValues", f[8]).Add("sellFormDesc", f[9]).Add("sellFormFieldDesc", f[1]);
		}

		private static void WebApiKey(SoapRequest request)
		{
			if (string.IsNullOrEmpty(request.Text("webApiKey")))
				throw new SoapFaultException("AukroServiceError: the WebAPI key is missing");
		}

		private string AccountsFile
		{
			get { return Path.Combine(_dataDir, "accounts.txt"); }
		}

		private object GetLogin(SoapRequest request)
		{
			WebApiKey(request);
			string user = request.Text("userName"), hash = request.Text("userHashPassword");
			if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(hash))
				throw new SoapFaultException("AukroServiceError: user name and password are required");
			Dictionary<string, string> accounts = File.Exists(AccountsFile)
				? File.ReadAllLines(AccountsFile).Select(l => l.Split('\t')).ToDictionary(a => a[0], a => a[1])
				: new Dictionary<string, string>();
			string known;
			if (!accounts.TryGetValue(user, out known))
				File.AppendAllText(AccountsFile, user + "\t" + hash + "\t" + request.Text("webApiKey") + "\n");
			else if (known != hash)
				throw new SoapFaultException("AukroServiceError: invalid user name or password");
			string session = Guid.NewGuid().ToString("N");
			_sessions[session] = user;
			return session;
		}

		private string Seller(SoapRequest request)
		{
			string user;
			if (!_sessions.TryGetValue(request.Text("session") ?? string.Empty, out user))
				throw new SoapFaultException("AukroServiceError: invalid session");
			return user;
		}

		/// <summary>Field values of the request by field id (text of the value element the field's result type uses).</summary>
		private Dictionary<int, string> FieldValues(SoapRequest request)
		{
			Dictionary<int, string> values = new Dictionary<int, string>();
			XElement fields = request.Body.Element(Namespace + "fields");
			if (fields == null)
				return values;
			foreach (XElement field in fields.Elements())
			{
				int fid = int.Parse(field.Element(Namespace + "fid").Value, CultureInfo.InvariantCulture);
				object[] def = Fields.FirstOrDefault(f => (int)f[0] == fid);
				string element = def == null ? "fvalueString" : ResultElement((int)def[4]);
				XElement value = field.Element(Namespace + element);
				if (value != null && value.Value.Length > 0)
					values[fid] = value.Value;
			}
			return values;
		}

		private static string ResultElement(int resultType)
		{
			switch (resultType)
			{
				case 2: return "fvalueInt";
				case 3: return "fvalueFloat";
				case 7: return "fvalueImage";
				case 9: return "fvalueDatetime";
				case 13: return "fvalueDate";
				default: return "fvalueString";
			}
		}

		/// <summary>The first rule the auction breaks, null when it can be listed.</summary>
		private string Check(SoapRequest request)
		{
			Dictionary<int, string> values = FieldValues(request);
			foreach (object[] field in Fields)
				if ((int)field[5] == 1 && !values.ContainsKey((int)field[0]))
					return "Error: the required field is missing, fid: " + field[0];
			int category = int.Parse(values[2], CultureInfo.InvariantCulture);
			if (!Categories.Any(c => (int)c[0] == category))
				return "Error: unknown category, fid: 2";
			if (!values.ContainsKey(6) && !values.ContainsKey(8))
				return "Error: the auction has neither a starting price nor a buy-now price, fid: 8";
			return null;
		}

		/// <summary>Listing fee: 1 % of the buy-now price (else of the starting price).</summary>
		private static double Fee(Dictionary<int, string> values)
		{
			string price = values.ContainsKey(8) ? values[8] : values[6];
			return Math.Round(double.Parse(price, CultureInfo.InvariantCulture) * 0.01, 2);
		}

		private string AuctionFile(long id)
		{
			return Path.Combine(_dataDir, "auctions", id + ".xml");
		}

		private object NewAuction(SoapRequest request)
		{
			string seller = Seller(request);
			string error = Check(request);
			if (error != null)
				return error;
			long id = 1000000001 + Directory.GetFiles(Path.Combine(_dataDir, "auctions"), "*.xml").Length;
			XElement auction = new XElement("auction", new XAttribute("id", id), new XAttribute("seller", seller),
				new XAttribute("externalID", request.Text("externalID") ?? string.Empty), new XAttribute("nest", request.Text("idNest") ?? string.Empty),
				new XAttribute("listed", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture)),
				FieldValues(request).Select(v => new XElement("field", new XAttribute("fid", v.Key), v.Value)));
			auction.Save(AuctionFile(id));
			return id.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>The seller's listed auction, null when he has none with the id.</summary>
		private XElement SellersAuction(SoapRequest request, out string file)
		{
			string seller = Seller(request);
			file = AuctionFile(long.Parse(request.Text("itemId"), CultureInfo.InvariantCulture));
			if (!File.Exists(file))
				return null;
			XElement auction = XElement.Load(file);
			return (string)auction.Attribute("seller") == seller ? auction : null;
		}

		private object CancelAuction(SoapRequest request)
		{
			string file;
			XElement auction = SellersAuction(request, out file);
			if (auction == null || auction.Attribute("cancelled") != null)
				return false;
			auction.SetAttributeValue("cancelled", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
			auction.Save(file);
			return true;
		}

		/// <summary>The auction's state on the portal: start (the begin field, else the listing), end after its duration
		/// (or when it was cancelled), quantities and prices.</summary>
		private object UpdateAuctionOnServer(SoapRequest request)
		{
			string file;
			XElement auction = SellersAuction(request, out file);
			if (auction == null)
				return null;
			Dictionary<int, string> values = auction.Elements("field").ToDictionary(f => (int)f.Attribute("fid"), f => f.Value);
			DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			DateTime start = DateTime.Parse((string)auction.Attribute("listed"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			if (values.ContainsKey(3))
				start = unixStart.AddSeconds(double.Parse(values[3], CultureInfo.InvariantCulture));
			DateTime end = start.AddDays(DurationDays[Math.Min(int.Parse(values[4], CultureInfo.InvariantCulture), DurationDays.Length - 1)]);
			if (auction.Attribute("cancelled") != null)
				end = DateTime.Parse((string)auction.Attribute("cancelled"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			string startingPrice = values.ContainsKey(6) ? values[6] : "0";
			string buyNowPrice = values.ContainsKey(8) ? values[8] : "0";
			return new SoapResult().Add("itId", (long)auction.Attribute("id"))
				.Add("itStartingTime", (long)(start - unixStart).TotalSeconds).Add("itEndingTime", (long)(end - unixStart).TotalSeconds)
				.Add("itQuantity", values[5]).Add("itStartingQuantity", values[5])
				.Add("itStartingPrice", startingPrice).Add("itBuyNowPrice", buyNowPrice).Add("itPrice", values.ContainsKey(6) ? startingPrice : buyNowPrice);
		}

		private object ManualCreateOrder(SoapRequest request)
		{
			XElement order = request.Body.Element(Namespace + "order");
			if (order == null || order.Element(Namespace + "deals") == null || !order.Element(Namespace + "deals").HasElements)
				return new SoapResult().Add("Result", false).Add("Error", "The order has no deals");
			string file = Path.Combine(_dataDir, "orders", (Directory.GetFiles(Path.Combine(_dataDir, "orders"), "*.xml").Length + 1) + ".xml");
			order.Save(file);
			return new SoapResult().Add("Result", true).Add("Error", "");
		}
	}
}
