using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The local preview (011) from its tree item, started in the Designer's program folder as the Designer is: the local
	/// site the build lays out beside it (LocalPreview, the shop site) copied into the user's data with the business
	/// configuration, its config.xml filled in with the Designer's database (a shop made by the setup wizard), and the
	/// site registered with the local web server (the stand-in's program picked when the preview asks for it), which
	/// serves the shop's page.
	/// </summary>
	[Collection("SetupModules")]
	public class LocalPreviewTests
	{
		private const string Module = "PreviewModule";
		private const int TreeItem = 1011;
		private readonly SetupModulesFixture designer;

		public LocalPreviewTests(SetupModulesFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void TheLocalSiteIsPreparedInTheUsersDataAndServed()
		{
			HttpStatusCode status = 0;
			string address = null, page = null;
			string site = Open(() =>
			{
				// the address the preview opens; the stand-in sends it on to the site's page under the xsp4 stand-in
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:7756/GoToApplication.aspx?AppID=ce760cb0-df34-11de-8a39-0800200c9a66");
				request.Timeout = 120000;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					status = response.StatusCode;
					address = response.ResponseUri.AbsolutePath;
					page = reader.ReadToEnd();
				}
			});
			Assert.Equal(HttpStatusCode.OK, status);
			Assert.Equal("/inshop/scripts/shop.aspx", address);
			// the shop's layout with its welcome page, not its error page (no texts of the templates in the start data)
			Assert.Contains("<div class=\"header\">", page);
			Assert.DoesNotContain("class=\"error\"", page);
			Assert.True(File.Exists(Path.Combine(Path.Combine(site, "scripts"), "shop.aspx")));
			string bin = Path.Combine(Path.Combine(site, "bin"), "config");
			Assert.True(File.Exists(Path.Combine(bin, "sqlquery_cfg.xml")));
			XmlDocument written = new XmlDocument();
			written.Load(Path.Combine(bin, "config.xml"));
			Assert.Equal(designer.Infrastructure.DbEngine.ConnectionString, written.SelectSingleNode("//Section[@Name='Shop.DatabaseLayer']/Value[@Key='SqlConnectionString']").InnerText);
		}

		/// <summary>
		/// The shop's pages, downloaded through the exchange engine with the Designer's Config/config.xml from the shop's
		/// exchange service into the local site's layout/pages.
		/// </summary>
		[Fact]
		public void TheShopsPagesAreDownloadedThroughTheExchange()
		{
			string data = Path.Combine(Path.GetTempPath(), "PreviewPagesTest");
			if (Directory.Exists(data))
				Directory.Delete(data, true);
			Directory.CreateDirectory(Path.Combine(data, "Config"));
			Directory.CreateDirectory(Path.Combine(data, "store"));
			const string pages = "<PAGES><PAGE Name=\"Shop.aspx\" /></PAGES>";
			File.WriteAllText(Path.Combine(Path.Combine(data, "store"), "PAGES.xml"), pages);
			DesignerInfrastructure infrastructure = designer.Infrastructure;
			string root = infrastructure.DesignerPaths.Config;
			using (ShopStandIn.Start(designer, new ExchangeService(data, "exchange", "vymena")))
			{
				infrastructure.ConfigManager.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "CS", infrastructure.DbEngine.ConnectionString);
				infrastructure.ConfigManager.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(DesignerFixture.Bin, "BusinessConfig"));
				infrastructure.ConfigManager.SaveConfig(Path.Combine(Path.Combine(data, "Config"), "config.xml"));
				infrastructure.DesignerPaths.Config = data;
				try
				{
					string downloaded = Path.Combine(Path.Combine(Path.Combine(Open(), "layout"), "pages"), "PAGES.xml");
					Assert.Equal(pages, File.ReadAllText(downloaded));
				}
				finally
				{
					infrastructure.DesignerPaths.Config = root;
				}
			}
		}

		/// <summary>
		/// Opens the preview from its tree item in the Designer's program folder (inshop/bin/Debug), over
		/// the local site and business configuration the build lays out beside it, answering its question for the web
		/// server with Yes and the stand-in's program (the one whose service the preview starts); runs whileRunning before
		/// the web server is stopped; gives the site copied into the user's data.
		/// </summary>
		private string Open(Action whileRunning = null)
		{
			string program = Path.GetFullPath(Path.Combine(DesignerFixture.Bin, "../../../../inshop/bin/Debug"));
			Directory.CreateDirectory(program);
			// Mono's file dialog opens on the desktop folder when the preview's c:\ and the dialog's last folder are missing
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			string local = Path.Combine(Application.LocalUserAppDataPath, "LocalPreview");
			if (Directory.Exists(local))
				Directory.Delete(local, true);
			string current = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(program);
			Form question = null, picker = null;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && f != question);
				if (form == null || picker != null)
					return;
				if (question == null)
					ModulesFixture.Find<Button>(question = form, "yesButton").PerformClick();
				else
				{
					picker = form;
					// Mono's file dialog: the file name box and its Open button
					ModulesFixture.Descendants(form).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
						Path.Combine(DesignerFixture.Bin, "UltiDevCassinWebServer2.exe");
					ModulesFixture.Descendants(form).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
				}
			};
			timer.Start();
			try
			{
				designer.ShowFromTree(Module, TreeItem);
				if (whileRunning != null)
					whileRunning();
			}
			finally
			{
				timer.Dispose();
				Directory.SetCurrentDirectory(current);
				designer.Close(Module);
				// the preview started the local web server's service (the stand-in of stubs/CassiniWebServer) on its port
				// 7756; stopping it ends the site's web server too
				try { new System.Net.WebClient().DownloadString("http://127.0.0.1:7756/Stop"); } catch (System.Net.WebException) { }
			}
			return Path.Combine(local, "inshop");
		}
	}
}
