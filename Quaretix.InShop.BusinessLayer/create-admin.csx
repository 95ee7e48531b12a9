// Creates the first administrator account of a shop database through the business layer (BusinessCore.CreateAccount,
// Account.Password stores only the PBKDF2 hash). Run from the business layer's build output with Mono's C# shell:
//   cd Quaretix.InShop.BusinessLayer/bin/Debug
//   SHOP_CONNECTION='Data Source=127.0.0.1,<port>;User ID=sa;Password=<any>;Initial Catalog=shop' ADMIN_USERNAME=admin \
//   ADMIN_PASSWORD='<password>' csharp -r:System.Data -r:System.Configuration -r:Quaretix.InShop.DatabaseLayer.dll \
//   -r:Quaretix.InShop.Misc.Logging.dll -r:Quaretix.InShop.BusinessLayer.BusinessConfig.dll \
//   -r:Quaretix.InShop.BusinessLayer.dll ../../create-admin.csx
using System;
using System.Collections;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

string connection = Environment.GetEnvironmentVariable("SHOP_CONNECTION");
string username = Environment.GetEnvironmentVariable("ADMIN_USERNAME");
string password = Environment.GetEnvironmentVariable("ADMIN_PASSWORD");
if (string.IsNullOrEmpty(connection) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
{
	Console.Error.WriteLine("SHOP_CONNECTION, ADMIN_USERNAME and ADMIN_PASSWORD must be set");
	Environment.Exit(2);
}
Hashtable settings = new Hashtable();
settings.Add("ConfigPath", Path.Combine(Path.GetDirectoryName(typeof(BusinessCore).Assembly.Location), "BusinessConfig"));
BusinessCore core = new BusinessCore(new DBEngine(connection), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
Account account = core.CreateAccount();
account.Username = username;
account.Password = password;
account.IDRole = (int)EnumRole.Admin;
account.Save();
// the database layer reports an SQL error (e.g. no Account table in that database) and hands back no key
if (account.IDAccount == int.MinValue)
{
	Console.Error.WriteLine("administrator " + username + " was NOT created: the database saved no account (is the Initial Catalog of SHOP_CONNECTION the shop database?)");
	Environment.Exit(1);
}
Console.WriteLine("administrator " + account.Username + " created (IDAccount " + account.IDAccount + ")");
