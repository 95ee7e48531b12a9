// Stand-in for the vendor's hotline web service SendProtocolService (not among the parts; the exchange program sends
// a failed exchange's protocol to it): answers SendProtocolToHotline, SendProtocol and SendProtocolToHotlineTest on
// 127.0.0.1 with ProtocolSendingError "OK" and keeps each protocol sent as protocol_<n>.xml in its data folder, with
// the sender, subject and note beside it (protocol_<n>.txt). Uses the SOAP listener of stubs/ShopWebServices.
// Start: mono SendProtocolServiceStub.exe <port> <data folder>   (the program's config points at port 8097)
using System;
using System.IO;
using System.Text;
using System.Threading;
using Stubs.ShopWebServices;

namespace Stubs.SendProtocolService
{
	public static class SendProtocolServiceStub
	{
		public const string ServicePath = "/SendProtocolService.asmx";

		public static SoapService Create(string dataDir)
		{
			Directory.CreateDirectory(dataDir);
			SoapService service = new SoapService(ServicePath, "http://protocolservice.example/");
			Func<SoapRequest, object> keep = r =>
			{
				int n = Directory.GetFiles(dataDir, "protocol_*.xml").Length + 1;
				File.WriteAllText(Path.Combine(dataDir, "protocol_" + n + ".xml"), r.Text("Protocol") ?? "", Encoding.UTF8);
				File.WriteAllText(Path.Combine(dataDir, "protocol_" + n + ".txt"), "Sender: " + r.Text("Sender") + "\nSubject: " + r.Text("Subject") + "\nComment: " + r.Text("Comment") + "\n", Encoding.UTF8);
				return "OK";
			};
			service.Operations["SendProtocolToHotline"] = keep;
			service.Operations["SendProtocol"] = keep;
			service.Operations["SendProtocolToHotlineTest"] = keep;
			service.Operations["GetHotlineEmail"] = r => "hotline@protocolservice.example";
			service.Operations["GetSMTP"] = r => "127.0.0.1";
			return service;
		}

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: SendProtocolServiceStub.exe <port> <data folder>");
				Environment.Exit(2);
			}
			using (SoapListener listener = new SoapListener(int.Parse(args[0])))
			{
				listener.Add(Create(args[1]));
				listener.Start();
				Console.WriteLine("SendProtocolService stand-in listening on http://127.0.0.1:" + args[0] + ServicePath);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
