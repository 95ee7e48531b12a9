// Builds the shop database from the schema scripts Database/Shop/*.sql (in name order, split at GO lines) and its start
// data Database/StartData/*.sql through the database layer's DBEngine, as the Designer's installer does. Run with
// Mono's C# shell from the business layer's build output (the database named in the connection string starts empty
// on the SQL Server stand-in):
//   cd Quaretix.InShop.BusinessLayer/bin/Debug
//   SHOP_CONNECTION='Data Source=127.0.0.1,1433;User ID=sa;Password=<any>;Initial Catalog=shop' \
//   csharp -r:System.Data -r:Quaretix.InShop.DatabaseLayer.dll -r:Quaretix.InShop.Misc.Logging.dll ../../../Database/create-shop-db.csx
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.InShop.DatabaseLayer;

string connection = Environment.GetEnvironmentVariable("SHOP_CONNECTION");
if (string.IsNullOrEmpty(connection))
{
	Console.Error.WriteLine("SHOP_CONNECTION must be set");
	Environment.Exit(2);
}
// SCRIPT_FOLDER names another folder of scripts (e.g. ../../../stubs/MoneySxDatabase, the Money S4/S5 stand-in); the
// shop's are the schema and then its start data (language, currency, country, default profile, skin, the visitors'
// account Guest)
string folder = Environment.GetEnvironmentVariable("SCRIPT_FOLDER");
List<string> scripts = new List<string>();
foreach (string scriptFolder in folder != null ? new string[] { folder } : new string[] { "../../../Database/Shop", "../../../Database/StartData" })
{
	string[] inFolder = Directory.GetFiles(scriptFolder, "*.sql");
	Array.Sort(inFolder, StringComparer.Ordinal);
	scripts.AddRange(inFolder);
}
using (DBEngine db = new DBEngine(connection))
{
	foreach (string script in scripts)
		foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
			if (batch.Trim().Length > 0)
				db.ExecuteNonQuery(CommandType.Text, batch);
}
Console.WriteLine("shop database created from " + scripts.Count + " scripts");
