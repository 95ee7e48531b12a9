using System.Data;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Tests;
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
			ConnectionString = ShopTestDatabase.Create("DatabaseLayerTest_");
			using (DBEngine db = new DBEngine(ConnectionString))
			{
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
