using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web.Hosting;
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
		public readonly int IDFoto, IDKompakty, IDKnihy;

		public ShopSiteFixture()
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
			// the shop's default profile in Czech, as the installer makes it (009 installdb.tail.sql)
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
			Level foto = newLevel(core.GetLevelRoot(), "Foto");
			Level kompakty = newLevel(foto, "Kompakty");
			Level knihy = newLevel(core.GetLevelRoot(), "Knihy");
			IDFoto = foto.IDLevel;
			IDKompakty = kompakty.IDLevel;
			IDKnihy = knihy.IDLevel;
			newProduct(core, kompakty, "CAM-1", "Fotoaparát");
			newProduct(core, kompakty, "CAM-2", "Kompakt");

			SiteFolder = Path.Combine(Path.GetTempPath(), "shopsite-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			copyFolder(Path.Combine(output, "Site"), SiteFolder);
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
			copyFolder(Path.Combine(output, "BusinessConfig"), Path.Combine(bin, "BusinessConfig"));
			Directory.CreateDirectory(Path.Combine(bin, "config"));
			string config = File.ReadAllText(Path.Combine(output, "config", "config.xml"));
			int from = config.IndexOf("<Value Key=\"SqlConnectionString\">") + "<Value Key=\"SqlConnectionString\">".Length;
			int to = config.IndexOf("</Value>", from);
			config = config.Substring(0, from) + System.Security.SecurityElement.Escape(ConnectionString) + config.Substring(to);
			File.WriteAllText(Path.Combine(bin, "config", "config.xml"), config);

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

		private static Level newLevel(Level parent, string name)
		{
			Level level = parent.CreateSubLevel();
			level.Name = name;
			level.Save();
			return level;
		}

		private static void newProduct(BusinessCore core, Level level, string code, string name)
		{
			Product product = new Product(core);
			product.CatalogueNumber = code;
			product.Name = name;
			product.AddNewLevel(level);
			product.Save();
		}

		private static void copyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string dir in Directory.GetDirectories(from))
				copyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		/// <summary>
		/// A request of the test page (test.aspx) with the query.
		/// </summary>
		public string Request(string query)
		{
			return Site.Get("test.aspx", query);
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
