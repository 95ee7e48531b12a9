using System;
using System.Data.SqlClient;
using System.IO;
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

		/// <summary>
		/// The Designer's config file as the exchange (ExchangeForm) reads it again, saved into the folder data (its
		/// Config/config.xml; data is also the Designer's LocalUser folder): the shop database and the shop's services.
		/// </summary>
		public static void ConfigureExchange(DesignerFixture designer, string data)
		{
			SqlConnectionStringBuilder server = new SqlConnectionStringBuilder(Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION"));
			Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(DesignerFixture.Bin, "BusinessConfig"));
			config.WriteValue("Shop.Cache", "DiskImplementationName", "CacheInFileBlocks");
			config.WriteValue("Shop.Cache", "MemoryImplementationName", "CacheInMemoryBase");
			config.WriteValue("Shop.DatabaseLayer.Config", "CSCount", "1");
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "CS", "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%");
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "UID", server.UserID);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "PWD", server.Password);
			Directory.CreateDirectory(Path.Combine(data, "Config"));
			config.SaveConfig(Path.Combine(data, "Config", "config.xml"));
			designer.Infrastructure.DesignerPaths.Config = data;
			designer.Infrastructure.DesignerPaths.LocalUser = data;
		}
	}
}
