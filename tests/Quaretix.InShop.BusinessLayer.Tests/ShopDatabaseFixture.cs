using System.Collections;
using System.IO;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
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
			ConnectionString = ShopTestDatabase.Create("BusinessLayerTest_");
			_ConfigPath = Path.Combine(Path.GetDirectoryName(typeof(ShopDatabaseFixture).Assembly.Location), "BusinessConfig");
		}

		public BusinessCore CreateCore()
		{
			return CreateCore(ConnectionString);
		}

		/// <summary>The same over another shop database.</summary>
		public BusinessCore CreateCore(string connectionString)
		{
			DBEngine db = new DBEngine(connectionString);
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
