/*
 * Exercises DBEngine against the shared fixture database, covering typed reads, scalars,
 * parameterised non-queries, a stored procedure with output and return values, transactions,
 * datasets and failing statements. Each test opens its own engine through _Db.Engine() and
 * disposes it when done. Rows go into TestItem through the Insert helper and are never deleted.
 * Because of that, the counting assertions filter on names that only their own test uses.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Xunit;

namespace Quaretix.InShop.DatabaseLayer.Tests
{
	/// <summary>
	/// Being in the "ShopDatabase" collection makes xUnit share one fixture instance with the other
	/// database test classes and run them one after another rather than in parallel.
	/// </summary>
	[Collection("ShopDatabase")]
	public class DBEngineTests
	{
		private readonly ShopDatabaseFixture _Db;

		public DBEngineTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// Returns the affected row count. A null price or guid is sent as DBNull.Value, since a
		/// SqlParameter with a null Value is not sent as SQL NULL. datCreated is fixed so that the
		/// reader test can compare it exactly.
		/// </summary>
		private static int Insert(DBEngine db, string name, decimal? price, bool active, Guid? guid)
		{
			return db.ExecuteNonQuery(CommandType.Text, "INSERT INTO TestItem (strName, decPrice, datCreated, bitActive, guidID) VALUES (@strName, @decPrice, @datCreated, @bitActive, @guidID)",
				new SqlParameter("@strName", name), new SqlParameter("@decPrice", (object)price ?? DBNull.Value), new SqlParameter("@datCreated", new DateTime(2024, 5, 6, 7, 8, 9)),
				new SqlParameter("@bitActive", active), new SqlParameter("@guidID", (object)guid ?? DBNull.Value));
		}

		[Fact]
		public void Reader_gives_typed_columns_and_nulls()
		{
			Guid guid = Guid.NewGuid();
			using (DBEngine db = _Db.Engine())
			{
				Insert(db, "Žluťoučký kůň", 12.35m, true, guid);
				Insert(db, "bez ceny", null, false, null);
				// The first row is matched by guid and the second by name; the upper-case "BEZ
				// CENY" only finds "bez ceny" if the database compares strings case-insensitively.
				using (SqlDataReader reader = db.ExecuteReader(CommandType.Text, "SELECT TOP 2 intID, strName, decPrice, datCreated, bitActive, guidID FROM dbo.TestItem WHERE guidID = @guidID OR strName = @strName ORDER BY intID",
					new SqlParameter("@guidID", guid), new SqlParameter("@strName", "BEZ CENY")))
				{
					Assert.True(reader.Read());
					Assert.True(reader.GetInt32(0) > 0);
					Assert.Equal("Žluťoučký kůň", reader.GetString(1));
					Assert.Equal(12.35m, reader.GetDecimal(2));
					Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), reader.GetDateTime(3));
					Assert.True(reader.GetBoolean(4));
					Assert.Equal(guid, reader.GetGuid(5));
					Assert.True(reader.Read());
					// The second row was inserted without price and guid, so those columns read as
					// DBNull and must be tested with IsDBNull before any typed getter.
					Assert.True(reader.IsDBNull(2));
					Assert.True(reader.IsDBNull(5));
					Assert.False(reader.GetBoolean(4));
					Assert.False(reader.Read());
				}
			}
		}

		[Fact]
		public void Scalar_gives_the_int_the_code_casts_to()
		{
			// COUNT(*) comes back as a boxed int, so the direct (int) unbox works; a bigint result
			// would throw InvalidCastException here.
			using (DBEngine db = _Db.Engine())
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM APP_Version WHERE strKey = 'DB'"));
		}

		[Fact]
		public void Parameterised_non_query_reports_affected_rows()
		{
			using (DBEngine db = _Db.Engine())
			{
				Assert.Equal(1, Insert(db, "update me", 1m, true, null));
				Assert.Equal(1, Insert(db, "update me", 2m, true, null));
				// Both "update me" rows change, and ISNULL turns a missing price into 0 first: (1
				// + 10) + (2 + 10) = 23, the sum checked next.
				Assert.Equal(2, db.ExecuteNonQuery(CommandType.Text, "UPDATE TestItem SET decPrice = ISNULL(decPrice, 0) + @add WHERE strName = @strName",
					new SqlParameter("@add", 10m), new SqlParameter("@strName", "update me")));
				Assert.Equal(23m, Convert.ToDecimal(db.ExecuteScalar(CommandType.Text, "SELECT SUM(decPrice) FROM TestItem WHERE strName = 'update me'")));
			}
		}

		[Fact]
		public void Procedure_gives_output_parameter_and_return_value()
		{
			using (DBEngine db = _Db.Engine())
			{
				Insert(db, "counted", null, true, null);
				Insert(db, "counted", null, true, null);
				SqlParameter count = new SqlParameter("@intCount", SqlDbType.Int) { Direction = ParameterDirection.Output };
				SqlParameter result = new SqlParameter("@RETURN_VALUE", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue };
				// The output parameter receives the number of rows named "counted", which is 2.
				// The return value parameter gets the procedure's RETURN code, 0 here. Both are
				// read only after the call.
				db.ExecuteProcedureNonQuery("TestItem_Count", new SqlParameter("@strName", "counted"), count, result);
				Assert.Equal(2, count.Value);
				Assert.Equal(0, result.Value);
			}
		}

		[Fact]
		public void Transaction_is_committed_or_rolled_back()
		{
			using (DBEngine db = _Db.Engine())
			{
				Assert.True(db.BeginTransaction());
				Insert(db, "kept", null, true, null);
				Assert.True(db.CommitTransaction());
				Assert.True(db.BeginTransaction());
				Insert(db, "discarded", null, true, null);
				// The uncommitted row already counts as 1, so commands issued while a transaction
				// is active run inside it.
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM TestItem WHERE strName = 'discarded'"));
				Assert.True(db.RollbackTransaction());
				Assert.False(db.IsTransactionActive);
				// After the rollback only "kept" remains, giving 1 across both names.
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM TestItem WHERE strName IN ('kept', 'discarded')"));
			}
		}

		[Fact]
		public void Dataset_query_inside_a_transaction_sees_its_rows()
		{
			using (DBEngine db = _Db.Engine())
			{
				Assert.True(db.BeginTransaction());
				Insert(db, "in transaction", null, true, null);
				// ExecuteDataset also has to run inside the open transaction to see the
				// uncommitted row.
				DataSet ds = db.ExecuteDataset(CommandType.Text, "SELECT strName FROM TestItem WHERE strName = 'in transaction'");
				Assert.Equal(1, ds.Tables[0].Rows.Count);
				Assert.True(db.RollbackTransaction());
			}
		}

		[Fact]
		public void Transaction_starts_after_the_connection_string_was_switched()
		{
			using (DBEngine db = _Db.Engine())
			{
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT 1"));
				// the Designer switching to another shop sets the engine's connection string
				db.ConnectionString = new SqlConnectionStringBuilder(_Db.ConnectionString) { ApplicationName = "QuaretixInShopManager" }.ConnectionString;
				// The engine has already run a command on the old connection string; beginning a
				// transaction must still work after the switch.
				Assert.True(db.BeginTransaction());
				Assert.True(db.RollbackTransaction());
			}
		}

		[Fact]
		public void Faulty_statement_throws_SqlException()
		{
			using (DBEngine db = _Db.Engine())
			{
				SqlException e = Assert.Throws<SqlException>(() => db.ExecuteNonQuery(CommandType.Text, "UPDATE NoSuchTable SET strName = 'x'"));
				// After the failed statement the engine must still serve the next scalar.
				Assert.Equal(208, e.Number);
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT 1"));
			}
		}
	}
}
