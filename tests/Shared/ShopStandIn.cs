using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.Designer.Modules.Tests;

namespace Stubs.ShopWebServices
{
	/// <summary>The shop's web services (stand-in) as the Designer's shop of warehouse 0 reaches them.</summary>
	public static class ShopStandIn
	{
		/// <summary>
		/// Starts the services on a free port and points the shop's WWW address there, with the exchange account
		/// exchange/vymena.
		/// </summary>
		public static SoapListener Start(DesignerFixture designer, params SoapService[] services)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			SoapListener shop = new SoapListener(port);
			foreach (SoapService service in services)
				shop.Add(service);
			shop.Start();
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + port);
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", "vymena");
			designer.Infrastructure.ShopInfoChanged();
			return shop;
		}
	}
}
