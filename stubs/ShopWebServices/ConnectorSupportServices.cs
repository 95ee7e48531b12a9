// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the two services the Designer's connector
// modules call when the user sends an exchange's log to support (050 ActionResult.SendError), logged in with the
// shop's exchange user:
//   MailService.asmx        SendMail: each mail is kept as mails/<n>.txt (headers, a blank line, the body)
//   EsClearLogService.asmx  ClearDirectory: of the sub-folders of ftp/<path> (the shop's FTP as a folder) the newest
//                           keepCount (by name) stay, the others are deleted; Message = how many were deleted
// Both answer a RequestResult (Result, ErrorType, Message); a wrong login gives Result false, ErrorType "Login".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stubs.ShopWebServices
{
	public class MailService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/MailService.asmx";

		private readonly string _mails;

		public MailService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_mails = Path.Combine(dataDir, "mails");
			Operations["SendMail"] = r =>
			{
				if (r.Text("user") != user || r.Text("password") != password)
					return Result(false, "Login", "Wrong user or password.");
				if (string.IsNullOrEmpty(r.Text("recipient")))
					return Result(false, "Recipient", "No recipient.");
				Directory.CreateDirectory(_mails);
				string file = Path.Combine(_mails, (Directory.GetFiles(_mails).Length + 1) + ".txt");
				File.WriteAllText(file, "From: " + r.Text("sender") + "\nTo: " + r.Text("recipient") + "\nSubject: " + r.Text("subject") +
					"\nHtml: " + r.Bool("isHtml") + "\n\n" + r.Text("body"));
				return Result(true, "", "");
			};
		}

		internal static SoapResult Result(bool ok, string type, string message)
		{
			return new SoapResult().Add("Result", ok).Add("ErrorType", type).Add("Message", message);
		}
	}

	public class EsClearLogService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/EsClearLogService.asmx";

		public EsClearLogService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			string ftp = Path.Combine(dataDir, "ftp");
			Operations["ClearDirectory"] = r =>
			{
				if (r.Text("user") != user || r.Text("password") != password)
					return MailService.Result(false, "Login", "Wrong user or password.");
				string folder = Path.Combine(ftp, (r.Text("path") ?? "").Replace('\\', '/').Trim('/'));
				int keep;
				int.TryParse(r.Text("keepCount"), out keep);
				if (!Directory.Exists(folder))
					return MailService.Result(true, "", "0");
				List<string> old = Directory.GetDirectories(folder).OrderByDescending(d => Path.GetFileName(d), StringComparer.Ordinal).Skip(Math.Max(keep, 0)).ToList();
				foreach (string dir in old)
					Directory.Delete(dir, true);
				return MailService.Result(true, "", old.Count.ToString());
			};
		}
	}
}
