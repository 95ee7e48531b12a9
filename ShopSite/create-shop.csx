// Creates the shop database of the site when it is missing: the schema Database/Shop/*.sql, the shop's start data
// (Database/StartData/StartData.sql: language, currency, country, default profile, skin with the template set
// "default", the visitors' account Guest), what the site adds (Database/ShopSite/StartData.sql: its texts, friendly
// URLs) and a small catalogue through the business layer (the department Foto, its
// categorization Fotoaparáty and category Kompakty with two cameras; the department Knihy, Odborné and Fotografie with
// a book), whose friendly names the site generates at its start (StartData.sql asks for them). Run by ShopSite/start.sh from ShopSite/bin with Mono's C# shell:
//   SHOP_CONNECTION='Data Source=127.0.0.1,1433;User ID=sa;Password=<any>;Initial Catalog=shop' csharp <references> ../create-shop.csx
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

string connection = Environment.GetEnvironmentVariable("SHOP_CONNECTION");
if (string.IsNullOrEmpty(connection))
{
	Console.Error.WriteLine("SHOP_CONNECTION must be set");
	Environment.Exit(2);
}
DBEngine db = new DBEngine(connection);
object accounts = null;
try { accounts = db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Account"); } catch (Exception) { }
if (accounts != null && !(accounts is DBNull))
{
	Console.WriteLine("shop database exists");
	Environment.Exit(0);
}
// one statement: Mono's C# shell goes on after a failed statement, a failure here ends the script with its error
try
{
	foreach (string folder in new string[] { "../../Database/Shop", "../../Database/StartData", "../../Database/ShopSite" })
	{
		string[] scripts = Directory.GetFiles(folder, "*.sql");
		Array.Sort(scripts, StringComparer.Ordinal);
		foreach (string script in scripts)
			foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				if (batch.Trim().Length > 0)
					db.ExecuteNonQuery(CommandType.Text, batch);
	}
	Hashtable settings = new Hashtable();
	settings.Add("ConfigPath", "BusinessConfig");
	BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheInMemoryBase"), settings);
	core.ActiveLanguage = core.GetLanguage("CS");
	Func<Level, string, Level> NewLevel = (parent, name) =>
	{
		Level level = parent.CreateSubLevel();
		level.Name = name;
		level.Save();
		return level;
	};
	Action<Level, string, string> NewProduct = (level, code, name) =>
	{
		Product product = new Product(core);
		product.CatalogueNumber = code;
		product.Name = name;
		product.AddNewLevel(level);
		product.Save();
	};
	Level kompakty = NewLevel(NewLevel(NewLevel(core.GetLevelRoot(), "Foto"), "Fotoaparáty"), "Kompakty");
	Level fotografie = NewLevel(NewLevel(NewLevel(core.GetLevelRoot(), "Knihy"), "Odborné"), "Fotografie");
	NewProduct(kompakty, "CAM-1", "Fotoaparát Optio");
	NewProduct(kompakty, "CAM-2", "Kompakt Lumix");
	NewProduct(fotografie, "BOOK-1", "Kniha o fotografii");
}
catch (Exception ex)
{
	Console.Error.WriteLine("shop database NOT created: " + ex);
	Environment.Exit(1);
}
Console.WriteLine("shop database created with its catalogue");
