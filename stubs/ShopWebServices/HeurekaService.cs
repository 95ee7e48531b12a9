// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's Heureka service
// (/inshop/webservices/heurekaservice.asmx, namespace http://www.inshop.cz/), which hands the Designer's Heureka module
// (021+097) the Heureka cart codebooks and depots as JSON. Heureka is an outside service; the stand-in answers from its
// data folder: heureka/codes.json (LoadCodes) and heureka/depots.json (LoadDepots); without the file the answer says
// the data could not be had (Result false), as when Heureka does not answer the shop.
using System.IO;
using System.Text;

namespace Stubs.ShopWebServices
{
	public class HeurekaService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/heurekaservice.asmx";

		private readonly string _dataDir;

		public HeurekaService(string dataDir) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = dataDir;
			Operations["LoadCodes"] = r => Json("codes.json");
			Operations["LoadDepots"] = r => Json("depots.json");
		}

		private object Json(string fileName)
		{
			string file = Path.Combine(_dataDir, "heureka", fileName);
			bool found = File.Exists(file);
			return new SoapResult().Add("Result", found).Add("JsonText", found ? File.ReadAllText(file, Encoding.UTF8) : "");
		}
	}
}
