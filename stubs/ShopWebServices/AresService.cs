// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's company-registry service
// (/inshop/webservices/Ares.asmx), which on the real shop server asks the Czech register ARES (an outside service
// that can't be had here). The stand-in answers from its own small register in the data folder:
//   ares/<company ID>.xml   one company: <FirmDetail><FirmName/><DIC/><Street/><Number/><Number2/><PostCode/><City/></FirmDetail>
// A company ID that is not eight digits, or that the register does not hold, gives State false with the reason.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class AresService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/Ares.asmx";

		private static readonly string[] Fields = { "FirmName", "DIC", "Street", "Number", "Number2", "PostCode", "City" };
		private readonly string _register;

		public AresService(string dataDir) : base(ServicePath, "http://www.inshop.cz/")
		{
			_register = Path.Combine(dataDir, "ares");
			Operations["GetARESData"] = GetARESData;
		}

		private object GetARESData(SoapRequest request)
		{
			string ico = (request.Text("ico") ?? string.Empty).Trim();
			if (!Regex.IsMatch(ico, "^[0-9]{8}$"))
				return Failed("Neplatné IČO: " + ico);
			string file = Path.Combine(_register, ico + ".xml");
			if (!File.Exists(file))
				return Failed("Subjekt s IČO " + ico + " nebyl v registru nalezen.");
			XElement firm = XElement.Load(file);
			SoapResult result = new SoapResult().Add("State", true).Add("StateMessage", string.Empty);
			foreach (string field in Fields)
				result.Add(field, (string)firm.Elements().FirstOrDefault(e => e.Name.LocalName == field) ?? string.Empty);
			return result;
		}

		private static SoapResult Failed(string message)
		{
			return new SoapResult().Add("State", false).Add("StateMessage", message);
		}
	}
}
