using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	/// <summary>
	/// A fresh shop database on the SQL Server stand-in, built from Database/Shop/*.sql, and business cores over it
	/// with the shipped business configuration and a memory cache.
	/// </summary>
	public class ShopDatabaseFixture
	{
		public readonly string ConnectionString;
		private readonly string _ConfigPath;

		public ShopDatabaseFixture()
		{
			string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(server);
			builder.InitialCatalog = "BusinessLayerTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			ConnectionString = builder.ConnectionString;

			string bin = Path.GetDirectoryName(typeof(ShopDatabaseFixture).Assembly.Location);
			_ConfigPath = Path.Combine(bin, "BusinessConfig");
			DirectoryInfo dir = new DirectoryInfo(bin);
			while (!Directory.Exists(Path.Combine(dir.FullName, "Database", "Shop")))
				dir = dir.Parent;
			using (DBEngine db = new DBEngine(ConnectionString))
			{
				string[] scripts = Directory.GetFiles(Path.Combine(dir.FullName, "Database", "Shop"), "*.sql");
				Array.Sort(scripts, StringComparer.Ordinal);
				foreach (string script in scripts)
					foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
						if (batch.Trim().Length > 0)
							db.ExecuteNonQuery(CommandType.Text, batch);
			}
		}

		public BusinessCore CreateCore()
		{
			DBEngine db = new DBEngine(ConnectionString);
			SqlSettingsProvider.SqlConfig = new SQLConfig(db);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", _ConfigPath);
			return new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheInMemoryBase"), settings);
		}
	}

	[CollectionDefinition("ShopDatabase")]
	public class ShopDatabaseCollection : ICollectionFixture<ShopDatabaseFixture>
	{
	}
}
