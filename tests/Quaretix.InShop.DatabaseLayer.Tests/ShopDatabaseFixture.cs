using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.InShop.DatabaseLayer;
using Xunit;

namespace Quaretix.InShop.DatabaseLayer.Tests
{
	/// <summary>
	/// A fresh shop database on the SQL Server stand-in (SHOP_TEST_CONNECTION, set by stubs/start-for-tests.sh),
	/// built from Database/Shop/*.sql through DBEngine, plus a table and a procedure of the tests' own.
	/// </summary>
	public class ShopDatabaseFixture
	{
		public readonly string ConnectionString;

		public ShopDatabaseFixture()
		{
			string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(server);
			builder.InitialCatalog = "DatabaseLayerTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			ConnectionString = builder.ConnectionString;

			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(ShopDatabaseFixture).Assembly.Location));
			while (!Directory.Exists(Path.Combine(dir.FullName, "Database", "Shop")))
				dir = dir.Parent;
			string[] scripts = Directory.GetFiles(Path.Combine(dir.FullName, "Database", "Shop"), "*.sql");
			Array.Sort(scripts, StringComparer.Ordinal);
			using (DBEngine db = new DBEngine(ConnectionString))
			{
				foreach (string script in scripts)
					foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
						if (batch.Trim().Length > 0)
							db.ExecuteNonQuery(CommandType.Text, batch);
				db.ExecuteNonQuery(CommandType.Text, @"CREATE TABLE TestItem (intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
					strName nvarchar(50) NOT NULL, decPrice money NULL, datCreated datetime NOT NULL, bitActive bit NOT NULL, guidID uniqueidentifier NULL)");
				db.ExecuteNonQuery(CommandType.Text, @"CREATE PROCEDURE TestItem_Count @strName nvarchar(50), @intCount int OUTPUT AS
					SELECT @intCount = COUNT(*) FROM TestItem WHERE strName = @strName
					IF @intCount = 0 RETURN 1
					RETURN 0");
			}
		}

		public DBEngine Engine()
		{
			return new DBEngine(ConnectionString);
		}
	}

	[CollectionDefinition("ShopDatabase")]
	public class ShopDatabaseCollection : ICollectionFixture<ShopDatabaseFixture>
	{
	}
}
