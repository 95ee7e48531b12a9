using System.IO;
using System.Windows.Forms;
using System.Xml;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The local preview (011) from its tree item, started in its application folder as the Designer is: the local site
	/// (LocalPreview beside the program's folder) copied into the user's data with the business configuration, and its
	/// config.xml filled in with the Designer's database.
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
		public void TheLocalSiteIsPreparedInTheUsersData()
		{
			string site = Open();
			Assert.True(File.Exists(Path.Combine(Path.Combine(site, "Scripts"), "Shop.aspx")));
			string bin = Path.Combine(Path.Combine(site, "Bin"), "Config");
			Assert.True(File.Exists(Path.Combine(bin, "sqlquery_cfg.xml")));
			XmlDocument written = new XmlDocument();
			written.Load(Path.Combine(bin, "config.xml"));
			Assert.Equal(designer.Infrastructure.DbEngine.ConnectionString,
				written.SelectSingleNode("//Section[@Name='Shop.DatabaseLayer']/Value[@Key='SqlConnectionString']").InnerText);
		}

		/// <summary>
		/// The shop's pages, downloaded through the exchange engine with the Designer's Config/config.xml from the shop's
		/// exchange service into the local site's Layout/Pages.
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
					string downloaded = Path.Combine(Path.Combine(Path.Combine(Open(), "Layout"), "Pages"), "PAGES.xml");
					Assert.Equal(pages, File.ReadAllText(downloaded));
				}
				finally
				{
					infrastructure.DesignerPaths.Config = root;
				}
			}
		}

		/// <summary>
		/// Opens the preview from its tree item in the application folder, over a local site beside it; gives the site
		/// copied into the user's data.
		/// </summary>
		private string Open()
		{
			string application = Path.GetDirectoryName(DesignerFixture.Bin.TrimEnd(Path.DirectorySeparatorChar));
			string scripts = Path.Combine(Path.Combine(Path.Combine(application, "LocalPreview"), "inshop"), "Scripts");
			Directory.CreateDirectory(scripts);
			File.WriteAllText(Path.Combine(scripts, "Shop.aspx"), "<%@ Page Language=\"C#\" %>shop");
			string config = Path.Combine(application, "Config");
			Directory.CreateDirectory(config);
			foreach (string name in new[] { "businesscollections_cfg.xml", "businessobject_cfg.xml", "constraint_cfg.xml", "sqlquery_cfg.xml" })
				File.Copy(Path.Combine(Path.Combine(DesignerFixture.Bin, "BusinessConfig"), name), Path.Combine(config, name), true);
			string local = Path.Combine(Application.LocalUserAppDataPath, "LocalPreview");
			if (Directory.Exists(local))
				Directory.Delete(local, true);
			string current = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(DesignerFixture.Bin);
			try
			{
				ModulesFixture.ModalTexts(() => designer.ShowFromTree(Module, TreeItem));
			}
			finally
			{
				Directory.SetCurrentDirectory(current);
				designer.Close(Module);
				// the preview started the local web server's service (the stand-in of stubs/CassiniWebServer)
				try { new System.Net.WebClient().DownloadString("http://127.0.0.1:7756/Stop"); } catch (System.Net.WebException) { }
			}
			return Path.Combine(local, "inshop");
		}
	}
}
