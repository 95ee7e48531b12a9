using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web.Hosting;
using System.Xml.Linq;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// A shop site on a fresh shop database: a small catalogue (the department Foto with the category Kompakty and
	/// two cameras in it, the department Knihy), the visitors' account Guest, and a web application in a
	/// temporary folder (the test's Site folder, its assemblies in bin with the shop's config and business
	/// configuration, the catalogue module in the modules folder bin/Modules) run by ASP.NET in its own domain.
	/// </summary>
	public class ShopSiteFixture : IDisposable
	{
		public const string CatalogueModule = "Quaretix.InShop.Modules.Catalogue.dll";

		public readonly string ConnectionString;
		public readonly string SiteFolder;
		public readonly SiteHost Site;
		public readonly int IDFoto, IDKompakty, IDKnihy, IDCam1, IDCam2;

		public ShopSiteFixture() : this(null)
		{
		}

		/// <summary>
		/// The same with the site's application settings (web.config appSettings) given, as the site reads them when
		/// it starts.
		/// </summary>
		protected ShopSiteFixture(IDictionary appSettings)
		{
			ConnectionString = ShopTestDatabase.Create("ShopSiteTest_");
			string output = Path.GetDirectoryName(typeof(ShopSiteFixture).Assembly.Location);

			BusinessCore core = createCore(Path.Combine(output, "BusinessConfig"));
			Currency czk = new Currency(core);
			czk.Code = "CZK";
			czk.Symbol = "Kč";
			czk.IsRoot = true;
			czk.Save();
			Language cs = new Language(core);
			cs.Currency = czk;
			cs.Name = "Čeština";
			cs.Code = "CS";
			cs.IsDefault = true;
			cs.Save();
			core.ActiveLanguage = core.GetLanguage("CS");
			// the shop's default profile in Czech, as the installer makes it (Database/StartData/StartData.sql)
			DBEngine db = core.DBEngineMod;
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObject (strTextID) VALUES ('DEFAULT')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) SELECT MAX(intIDISObject), N'Výchozí profil', 1 FROM ISObject");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO LAY_ProfileLanguage (intIDProfile, intIDLanguage, bitIsDefault) SELECT MAX(P.intIDProfile), MAX(L.intIDLanguage), 1 FROM LAY_Profile P, [Language] L");
			// its skin with the template set and graphic scheme of the folders layout/templates/test and layout/schemata/test, as the Designer's layout module makes it
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO TemplateSet (strName, strDirectory) VALUES (N'Test', N'test')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [Schema] (strName, strDirectory) VALUES (N'Test', N'test')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Skin (strName, intIDTemplateSet, intIDSchema) SELECT N'Test', MAX(T.intIDTemplateSet), MAX(S.intIDSchema) FROM TemplateSet T, [Schema] S");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SkinUsageCondition (intIDSkin, intIDProfile, bitIsDefault) SELECT MAX(S.intIDSkin), MAX(P.intIDProfile), 1 FROM Skin S, LAY_Profile P");
			Account guest = core.CreateAccount();
			guest.Username = "Guest";
			guest.Password = "guest";
			guest.IDRole = (int)EnumRole.Customer;
			guest.Save();
			Level foto = ShopTestSite.NewLevel(core.GetLevelRoot(), "Foto");
			Level kompakty = ShopTestSite.NewLevel(foto, "Kompakty");
			Level knihy = ShopTestSite.NewLevel(core.GetLevelRoot(), "Knihy");
			IDFoto = foto.IDLevel;
			IDKompakty = kompakty.IDLevel;
			IDKnihy = knihy.IDLevel;
			IDCam1 = ShopTestSite.NewProduct(core, kompakty, "CAM-1", "Fotoaparát");
			IDCam2 = ShopTestSite.NewProduct(core, kompakty, "CAM-2", "Kompakt");

			SiteFolder = Path.Combine(Path.GetTempPath(), "shopsite-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			ShopTestSite.CopyFolder(Path.Combine(output, "Site"), SiteFolder);
			string bin = Path.Combine(SiteFolder, "bin");
			Directory.CreateDirectory(Path.Combine(bin, "Modules"));
			foreach (string file in Directory.GetFiles(output))
			{
				string name = Path.GetFileName(file);
				if (name == CatalogueModule)
					File.Copy(file, Path.Combine(bin, "Modules", name));
				else if (name.EndsWith(".dll") || name.EndsWith(".exe") || name.EndsWith(".pdb") || name.EndsWith(".mdb"))
					File.Copy(file, Path.Combine(bin, name));
			}
			ShopTestSite.CopyFolder(Path.Combine(output, "BusinessConfig"), Path.Combine(bin, "BusinessConfig"));
			Directory.CreateDirectory(Path.Combine(bin, "config"));
			ShopTestSite.WriteConfig(Path.Combine(output, "config", "config.xml"), Path.Combine(bin, "config", "config.xml"), ConnectionString);

			if (appSettings != null)
			{
				XDocument webConfig = XDocument.Load(Path.Combine(SiteFolder, "web.config"));
				XElement settings = new XElement("appSettings");
				foreach (DictionaryEntry setting in appSettings)
					settings.Add(new XElement("add", new XAttribute("key", setting.Key), new XAttribute("value", setting.Value)));
				webConfig.Root.AddFirst(settings);
				webConfig.Save(Path.Combine(SiteFolder, "web.config"));
			}

			// Mono's ASP.NET restarts the application when it sees the files just copied change: the test site
			// watches no files.
			Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
			Site = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", SiteFolder);
		}

		/// <summary>
		/// A business core over the site's database with the business configuration beside the tests.
		/// </summary>
		public BusinessCore CreateCore()
		{
			return createCore(Path.Combine(Path.GetDirectoryName(typeof(ShopSiteFixture).Assembly.Location), "BusinessConfig"));
		}

		private BusinessCore createCore(string configPath)
		{
			DBEngine db = new DBEngine(ConnectionString);
			SqlSettingsProvider.SqlConfig = new SQLConfig(db);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", configPath);
			return new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheInMemoryBase"), settings);
		}

		/// <summary>
		/// A request of the test page (test.aspx) with the query.
		/// </summary>
		public string Request(string query)
		{
			return Site.Get("test.aspx", query);
		}

		/// <summary>
		/// A request of the test page with the query and a posted form ("name=value&amp;...").
		/// </summary>
		public string Post(string query, string form)
		{
			return Site.Post("test.aspx", query, form);
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(SiteFolder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
