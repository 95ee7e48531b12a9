// Stand-in for the shop's web services (the shop server's exchange.asmx and the other services of
// /inshop/webservices/ are not among the parts): one HTTP listener on 127.0.0.1 answering the SOAP calls of the suite's
// own clients, keeping what it is sent in its data folder and answering from that. Services: ExchangeService
// (exchange.asmx), LoyaltyService (LoyaltyService.asmx), AresService (Ares.asmx, the company register), NewsService
// (newsservice.asmx), MailService and EsClearLogService (ConnectorSupportServices.cs), AukroService (AukroService3.asmx,
// the relay to the auction portal), WebAdminService (webadmin.asmx), HeurekaService (heurekaservice.asmx), DashBoardService
// (dashboardservices.asmx), MessengerService (the vendor's messenger, /managermessenger/GetMessage.asmx), EnquiryService
// (enquiryservice.asmx). A later part adds the methods it calls to a service (Operations["Name"] = handler) or a new
// SoapService to Main.
// Start: mono ShopWebServicesStub.exe <port> <data folder> <exchange user>:<password>
using System;
using System.Threading;

namespace Stubs.ShopWebServices
{
	public static class ShopWebServicesStub
	{
		public static void Main(string[] args)
		{
			if (args.Length < 3 || !args[2].Contains(":"))
			{
				Console.Error.WriteLine("usage: ShopWebServicesStub.exe <port> <data folder> <exchange user>:<password>");
				Environment.Exit(2);
			}
			string[] login = args[2].Split(new char[] { ':' }, 2);
			using (SoapListener listener = new SoapListener(int.Parse(args[0])))
			{
				listener.Add(new ExchangeService(args[1], login[0], login[1]));
				listener.Add(new LoyaltyService(args[1], login[0], login[1]));
				listener.Add(new AresService(args[1]));
				listener.Add(new NewsService(args[1], login[0], login[1]));
				listener.Add(new MailService(args[1], login[0], login[1]));
				listener.Add(new EsClearLogService(args[1], login[0], login[1]));
				listener.Add(new AukroService(args[1]));
				listener.Add(new WebAdminService(args[1], login[0], login[1]));
				listener.Add(new HeurekaService(args[1]));
				listener.Add(new DashBoardService(args[1], login[0], login[1]));
				listener.Add(new MessengerService(args[1]));
				listener.Add(new EnquiryService(args[1], login[0], login[1]));
				listener.Start();
				Console.WriteLine("ShopWebServices stand-in listening on http://127.0.0.1:" + args[0] + ExchangeService.ServicePath);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
