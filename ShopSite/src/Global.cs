using System;
using System.IO;
using System.Web;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules.FriendlyURL;

namespace Quaretix.InShop.ShopSite
{
	/// <summary>
	/// Aplikace obchodu (Global.asax): pri startu preda modulu pratelskych URL pripojeni k databazi obchodu
	/// z konfigurace obchodu bin/config/config.xml (Shop.DatabaseLayer/SqlConnectionString), zaregistruje
	/// moduly obchodu ze slozky modulu (Shop.Modules/ModulesFolder) a necha modul pratelskych URL
	/// vygenerovat pratelska jmena sortimentu, ceka-li na ne (FRIENDLYURLGENERATE).
	/// </summary>
	public class Global : HttpApplication
	{
		protected void Application_Start(object sender, EventArgs e)
		{
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(HttpRuntime.AppDomainAppPath, "bin", "config", "config.xml"));
			ConnectionStringAccessor.ConnectionString = config.ReadValue("Shop.DatabaseLayer", "SqlConnectionString");
			ShopManager.ShopManager shopManager = new ShopManager.ShopManager("Global.Application_Start");
			string modules = Path.Combine(HttpRuntime.AppDomainAppPath, config.ReadValue("Shop.Modules", "ModulesFolder"));
			foreach (string module in Directory.GetFiles(modules, "*.dll"))
				shopManager.RegisterModule(Path.GetFileName(module));
			FriendlyURLManager.Current.GenerateAutoFriendlyNames(shopManager.BusinessCore, false);
		}
	}
}
