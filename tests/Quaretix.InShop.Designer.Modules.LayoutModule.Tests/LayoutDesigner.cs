using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Stubs.CAConnect;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer after login (MarketingDesigner) with the shop's default profile in Czech as the active profile, as
	/// the setup gives a new shop one (Database/StartData/StartData.sql) and frmMain makes it active, with its default
	/// skin, and the shop's services on one port of 127.0.0.1: the CAConnect stand-in (domain 127.0.0.1:port: the
	/// shop's one alias is http://127.0.0.1:port, its main domain 127.0.0.1) and the shop web services stand-in
	/// (exchange, dashboard), both with the exchange account of the warehouse's connection. The domain checker (113)
	/// lies beside the tests, on PATH as the module needs it.
	/// </summary>
	public class LayoutDesigner : MarketingDesigner, IDisposable
	{
		public const string ServerUser = "exchange";
		public const string ServerPassword = "Exch4nge";
		public readonly Profile Profile;
		public readonly CAConnectStub CAConnect;
		public readonly SoapListener ShopServices;
		public readonly string ShopData = Path.Combine(Path.GetTempPath(), "LayoutModuleTests_" + Guid.NewGuid().ToString("N"));
		public readonly int Port;

		public LayoutDesigner()
		{
			// the folders frmMain takes from the config (Shop.Directories): the exe's and the language packs'
			Infrastructure.DesignerPaths.Bin = Bin;
			Infrastructure.DesignerPaths.Languages = Path.Combine(Bin, "Languages");

			BusinessCore core = Infrastructure.BusinessCore;
			Profile = new Profile(core);
			Profile.Name = "Výchozí profil";
			Profile.IsDefault = true;
			Profile.TextID = "DEFAULT";
			Profile.Save();
			ProfileLanguage language = new ProfileLanguage(core);
			language.IDProfile = Profile.IDProfile;
			language.Language = Infrastructure.DefaultLanguage;
			language.IsDefault = true;
			language.Save();
			core.ActiveProfile = Profile;
			// the profile's default skin on its template set, as the shop's installed skins give it
			TemplateSet templates = new TemplateSet(core);
			templates.Name = "Standard";
			templates.Save();
			Skin skin = new Skin(core);
			skin.Name = "Standardní vzhled";
			skin.TemplateSet = templates;
			skin.Save();
			SkinUsageCondition usage = new SkinUsageCondition(core);
			usage.Skin = skin;
			usage.Profile = Profile;
			usage.IsDefault = true;
			usage.Save();

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			ShopServices = new SoapListener(Port);
			ShopServices.Add(new ExchangeService(ShopData, ServerUser, ServerPassword));
			ShopServices.Add(new DashBoardService(ShopData, ServerUser, ServerPassword));
			ShopServices.Start();
			CAConnect = new CAConnectStub(Port, "127.0.0.1:" + Port);
			CAConnect.Login = ServerUser + ":" + ServerPassword;
			CAConnect.Start();
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + Port);
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", ServerUser);
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", ServerPassword);
			Infrastructure.ShopInfoChanged();

			Environment.SetEnvironmentVariable("PATH", Bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
		}

		/// <summary>
		/// Pumps the message loop until the condition holds (at most 20 s).
		/// </summary>
		public static bool WaitFor(Func<bool> condition)
		{
			DateTime deadline = DateTime.Now.AddSeconds(20);
			while (!condition() && DateTime.Now < deadline)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}

		/// <summary>
		/// Leaves the module (Close) answering No when it asks to save pending changes.
		/// </summary>
		public void CloseDiscarding(Guid moduleId)
		{
			DesignerWindow.WithModals(() => Close(moduleId), dialog => dialog.DialogResult = DialogResult.No);
		}

		public void Dispose()
		{
			CAConnect.Dispose();
			ShopServices.Dispose();
		}
	}

	[CollectionDefinition("Layout")]
	public class LayoutCollection : ICollectionFixture<LayoutDesigner>
	{
	}
}
