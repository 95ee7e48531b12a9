// Part of the stand-in for the shop's web services (stubs/ShopWebServices): the shop's data exchange service
// (/inshop/webservices/exchange.asmx) as the exchange engine's client (Server/ExchangeLogin) calls it. It keeps what
// it is sent in its data folder and answers from there:
//   uploads/<package>   every package received (UploadData; decrypted when a key comes with it)
//   store/              the shop's data: ImportUploadedData unpacks a package here (object files, Files/...);
//                       DownloadData packs the object files the configuration names (mode "new": not yet confirmed)
//   store/confirmed/    object files confirmed by ConfirmDownload (still served in mode "all")
//   commands.log        the server commands run (RunCommand), the availability feed rebuilds asked for
//                       (ForceGenerateAvailabilityFeed, which the scheduler's task calls without a login)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	public class ExchangeService : SoapService
	{
		public const string ServicePath = "/inshop/webservices/exchange.asmx";

		private readonly string _dataDir;
		private readonly string _user;
		private readonly string _password;
		private readonly HashSet<string> _running = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public ExchangeService(string dataDir, string user, string password) : base(ServicePath, "http://www.inshop.cz/")
		{
			_dataDir = dataDir;
			_user = user;
			_password = password;
			Directory.CreateDirectory(Store);
			Operations["SimpleLogin"] = SimpleLogin;
			Operations["TestConnection"] = r => { LoggedIn(r); return "ShopWebServices stand-in"; };
			Operations["GetRunningExchanges"] = r => { LoggedIn(r); return new List<string>(_running).ToArray(); };
			Operations["BeginExchange"] = r => { LoggedIn(r); _running.Add(r.Text("machineName")); return Ok(); };
			Operations["EndExchange"] = r => { LoggedIn(r); _running.Remove(r.Text("machineName")); return Ok(); };
			Operations["UploadData"] = UploadData;
			Operations["ImportUploadedData"] = ImportUploadedData;
			Operations["DownloadData"] = DownloadData;
			Operations["ConfirmDownload"] = ConfirmDownload;
			Operations["RunCommand"] = RunCommand;
			Operations["ForceGenerateAvailabilityFeed"] = ForceGenerateAvailabilityFeed;
		}

		private string Store
		{
			get { return Path.Combine(_dataDir, "store"); }
		}

		private static SoapResult Ok()
		{
			return new SoapResult().Add("Result", true).Add("ErrorType", "").Add("Error", "");
		}

		private static SoapResult Failed(string type, string error)
		{
			return new SoapResult().Add("Result", false).Add("ErrorType", type).Add("Error", error);
		}

		private static void LoggedIn(SoapRequest request)
		{
			if (!request.SessionState.ContainsKey("user"))
				throw new SoapFaultException("Not logged in.");
		}

		private object SimpleLogin(SoapRequest request)
		{
			bool ok = request.Text("user") == _user && request.Text("password") == _password;
			if (ok)
				request.SessionState["user"] = _user;
			return ok;
		}

		private object UploadData(SoapRequest request)
		{
			LoggedIn(request);
			string name = Path.GetFileName(request.Text("fileName"));
			byte[] data = request.Bytes("data");
			string key = request.Text("encryptionKey");
			if (!string.IsNullOrEmpty(key))
				data = Decrypt(data, Convert.FromBase64String(key));
			string uploads = Path.Combine(_dataDir, "uploads");
			Directory.CreateDirectory(uploads);
			File.WriteAllBytes(Path.Combine(uploads, name), data);
			File.WriteAllText(Path.Combine(uploads, name + ".cfg.xml"), request.Text("config") ?? "");
			return Ok();
		}

		private static byte[] Decrypt(byte[] data, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, iv, iv.Length);
				aes.Key = key;
				aes.IV = iv;
				using (MemoryStream plain = new MemoryStream())
				{
					using (CryptoStream crypto = new CryptoStream(new MemoryStream(data, iv.Length, data.Length - iv.Length), aes.CreateDecryptor(), CryptoStreamMode.Read))
						crypto.CopyTo(plain);
					return plain.ToArray();
				}
			}
		}

		private object ImportUploadedData(SoapRequest request)
		{
			LoggedIn(request);
			string package = Path.Combine(Path.Combine(_dataDir, "uploads"), Path.GetFileName(request.Text("fileName")));
			if (!File.Exists(package))
				return Failed("EFileNotFound", "Package " + request.Text("fileName") + " was not uploaded.");
			using (ZipArchive zip = ZipFile.OpenRead(package))
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (string.IsNullOrEmpty(entry.Name) || entry.FullName.Contains(".."))
						continue;
					string target = Path.Combine(Store, entry.FullName);
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
				}
			return Ok();
		}

		/// <summary>
		/// The object files the configuration (root IMPORT, one element per object, IMPORTFile or its name) names.
		/// </summary>
		private static List<string> ObjectFiles(string config)
		{
			List<string> files = new List<string>();
			foreach (XElement item in XDocument.Parse(config).Root.Elements())
				files.Add(((string)item.Attribute("IMPORTFile") ?? item.Name.LocalName) + ".xml");
			return files;
		}

		private object DownloadData(SoapRequest request)
		{
			LoggedIn(request);
			bool all = request.Text("mode") != "new";
			using (MemoryStream stream = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
					foreach (string file in ObjectFiles(request.Text("config")))
					{
						string path = Path.Combine(Store, file);
						if (!File.Exists(path) && all)
							path = Path.Combine(Path.Combine(Store, "confirmed"), file);
						if (File.Exists(path))
							zip.CreateEntryFromFile(path, file);
					}
				return stream.ToArray();
			}
		}

		private object ConfirmDownload(SoapRequest request)
		{
			LoggedIn(request);
			string confirmed = Path.Combine(Store, "confirmed");
			Directory.CreateDirectory(confirmed);
			foreach (string file in ObjectFiles(request.Text("config")))
				if (File.Exists(Path.Combine(Store, file)))
				{
					File.Copy(Path.Combine(Store, file), Path.Combine(confirmed, file), true);
					File.Delete(Path.Combine(Store, file));
				}
			return Ok();
		}

		private object RunCommand(SoapRequest request)
		{
			LoggedIn(request);
			File.AppendAllText(Path.Combine(_dataDir, "commands.log"), DateTime.Now.ToString("s") + " " + request.Text("command") + " " + request.Text("parameters") + Environment.NewLine);
			return Ok();
		}

		private object ForceGenerateAvailabilityFeed(SoapRequest request)
		{
			File.AppendAllText(Path.Combine(_dataDir, "commands.log"), DateTime.Now.ToString("s") + " ForceGenerateAvailabilityFeed" + Environment.NewLine);
			return Ok();
		}
	}
}
