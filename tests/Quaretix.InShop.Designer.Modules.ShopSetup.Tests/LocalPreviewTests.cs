using System.IO;
using System.Windows.Forms;
using System.Xml;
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
			string application = Path.GetDirectoryName(DesignerFixture.Bin.TrimEnd(Path.DirectorySeparatorChar));
			string scripts = Path.Combine(Path.Combine(Path.Combine(application, "LocalPreview"), "inshop"), "Scripts");
			Directory.CreateDirectory(scripts);
			File.WriteAllText(Path.Combine(scripts, "Shop.aspx"), "<%@ Page Language=\"C#\" %>shop");
			string config = Path.Combine(application, "config");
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
			string site = Path.Combine(local, "inshop");
			Assert.True(File.Exists(Path.Combine(Path.Combine(site, "Scripts"), "Shop.aspx")));
			string bin = Path.Combine(Path.Combine(site, "Bin"), "Config");
			Assert.True(File.Exists(Path.Combine(bin, "sqlquery_cfg.xml")));
			XmlDocument written = new XmlDocument();
			written.Load(Path.Combine(bin, "config.xml"));
			Assert.Equal(designer.Infrastructure.DbEngine.ConnectionString,
				written.SelectSingleNode("//Section[@Name='Shop.DatabaseLayer']/Value[@Key='SqlConnectionString']").InnerText);
		}
	}
}
