// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's poll service
// (/inshop/webservices/enquiryservice.asmx) as the Designer's polls module (073) calls it, on the shop server's login
// (the stand-in's user and password). The vote counts of the polls are what the shop counted; the stand-in keeps them
// in its data folder, one file per poll named after the poll's UniqueID:
//   enquiry/<UniqueID>.txt   the counts of answers 1 to 10 on one line, separated by ';'
// A wrong login answers LOGINFAILED, a poll without counts ITEMNOTEXISTS, as the service does.
using System.IO;
using System.Linq;

namespace Stubs.ShopWebServices
{
	public class EnquiryService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/enquiryservice.asmx";

		private readonly string _dataDir;
		private readonly string _user;
		private readonly string _password;

		public EnquiryService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = Path.Combine(dataDir, "enquiry");
			_user = user;
			_password = password;
			Operations["GetEnquiryResult"] = r => Call(r, (result, counts) =>
			{
				for (int i = 0; i < 10; i++)
					result.Add("Count" + (i + 1), i < counts.Length ? counts[i] : 0);
			});
			Operations["ResetCount"] = r => Call(r, (result, counts) => File.WriteAllText(CountsFile(r), string.Join(";", new string[10].Select(c => "0"))));
		}

		private string CountsFile(SoapRequest request)
		{
			return Path.Combine(_dataDir, Path.GetFileName(request.Text("uniqueID") ?? string.Empty) + ".txt");
		}

		private object Call(SoapRequest request, System.Action<SoapResult, int[]> answer)
		{
			if (request.Text("user") != _user || request.Text("password") != _password)
				return new SoapResult().Add("Result", false).Add("Error", "LOGINFAILED");
			string file = CountsFile(request);
			if (string.IsNullOrEmpty(request.Text("uniqueID")) || !File.Exists(file))
				return new SoapResult().Add("Result", false).Add("Error", "ITEMNOTEXISTS");
			int[] counts = File.ReadAllText(file).Trim().Split(';').Select(c => int.Parse(c.Trim())).ToArray();
			SoapResult result = new SoapResult().Add("Result", true).Add("Error", "");
			answer(result, counts);
			return result;
		}
	}
}
