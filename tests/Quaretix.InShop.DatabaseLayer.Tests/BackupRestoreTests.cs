/*
 * Runs a full backup and restore round trip through plain SqlCommand calls, reading progress and
 * completion text from the connection's InfoMessage event. It also checks that restoring from a
 * file that holds no backup fails with a given error number. The first test creates its own
 * database through ShopTestDatabase.Create and writes a row. It then backs the database up,
 * changes the data, restores it and checks that only the original row is back. The second test
 * needs only the SHOP_TEST_CONNECTION environment variable.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.DatabaseLayer.Tests
{
	/// <summary>
	/// BACKUP DATABASE and RESTORE on the SQL Server stand-in, sent through SqlCommand as the backup module does it
	/// (SqlBackupRestoreHelper: the backup with STATS progress, then the restore sequence with FILELISTONLY and MOVE).
	/// </summary>
	public class BackupRestoreTests
	{
		/// <summary>
		/// Every statement goes through ExecuteScalar, including DDL, BACKUP and RESTORE; for
		/// statements that return no rows the result is simply null and ignored.
		/// </summary>
		private static object Scalar(SqlConnection connection, string sql)
		{
			using (SqlCommand command = new SqlCommand(sql, connection))
				return command.ExecuteScalar();
		}

		[Fact]
		public void BackupThenRestoreBringsTheDataBack()
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ShopTestDatabase.Create("BackupTest_"));
			string db = builder.InitialCatalog, file = Path.Combine(Path.GetTempPath(), db + ".bak");
			List<string> messages = new List<string>();
			using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
			{
				// Collects every info message; with STATS = 1 the progress lines such as "50
				// percent processed." arrive through this event, not as results.
				connection.InfoMessage += (sender, e) => { foreach (SqlError message in e.Errors) messages.Add(message.Message); };
				connection.Open();
				Scalar(connection, "CREATE TABLE Kept (intID int NOT NULL PRIMARY KEY, strName nvarchar(50) NOT NULL)");
				Scalar(connection, "INSERT INTO Kept VALUES (1, N'zálohováno')");

				// WITH INIT overwrites any earlier backup sets in the file, so the file holds
				// exactly one set, which the later FILE = 1 relies on.
				Scalar(connection, string.Format("BACKUP database [{0}] TO DISK = '{1}' WITH INIT, NOUNLOAD, NOSKIP, STATS = 1, NOFORMAT, MEDIADESCRIPTION = 'test'", db, file));
				Assert.Contains("50 percent processed.", messages);
				Assert.Contains("100 percent processed.", messages);

				// Both changes come after the backup, so the restore must undo them and leave one
				// row with the first name.
				Scalar(connection, "UPDATE Kept SET strName = N'změněno'");
				Scalar(connection, "INSERT INTO Kept VALUES (2, N'po záloze')");

				// The path of the current file is read so that the MOVE target below lands in the
				// same directory, named after the database.
				string dataFile = (string)Scalar(connection, string.Format("use [{0}];select top 1 [filename] from sysfiles where status = 2 order by fileid", db));
				Scalar(connection, string.Format("alter database [{0}] SET AUTO_UPDATE_STATISTICS_ASYNC OFF", db));
				// Single-user mode with ROLLBACK IMMEDIATE ends other sessions, since RESTORE with
				// REPLACE needs the database to itself.
				Scalar(connection, string.Format("alter database [{0}] set single_user with rollback immediate", db));
				string logicalName;
				// "use master" moves this session off the database first; FILELISTONLY lists the
				// files in the backup, and the logical name of the first one, checked to be of
				// type D, feeds MOVE.
				using (SqlCommand command = new SqlCommand(string.Format("use master; RESTORE FILELISTONLY  FROM DISK = '{0}' WITH FILE = 1 ", file), connection))
				using (SqlDataReader reader = command.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal("D", reader.GetString(reader.GetOrdinal("Type")));
					logicalName = reader.GetString(reader.GetOrdinal("LogicalName"));
				}
				Scalar(connection, string.Format("use master; RESTORE database [{0}] FROM DISK = '{1}' WITH STATS = 1,REPLACE , Move '{2}' TO '{3}'",
					db, file, logicalName, Path.Combine(Path.GetDirectoryName(dataFile), db + ".mdf")));
				// Multi-user mode has to come back, otherwise the second connection below could
				// not open the database.
				Scalar(connection, string.Format("use master; alter database [{0}] set multi_user with rollback immediate", db));
				Assert.Contains("RESTORE DATABASE successfully processed", string.Join("\n", messages));

				// The session was left in master by the restore statements, so it switches back
				// before querying Kept.
				Scalar(connection, "use [" + db + "]");
				Assert.Equal(1, Convert.ToInt32(Scalar(connection, "SELECT COUNT(*) FROM Kept")));
				Assert.Equal("zálohováno", Scalar(connection, "SELECT strName FROM Kept WHERE intID = 1"));
			}
			// a session opened before the restore sees the restored data too
			using (SqlConnection other = new SqlConnection(builder.ConnectionString))
			{
				other.Open();
				Assert.Equal(1, Convert.ToInt32(Scalar(other, "SELECT COUNT(*) FROM Kept")));
			}
			File.Delete(file);
		}

		[Fact]
		public void RestoreOfAFileThatIsNoBackupFailsAsAMalformedMediaFamily()
		{
			// A temp file with plain text, so RESTORE finds no backup media in it.
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "no backup");
			using (SqlConnection connection = new SqlConnection(new SqlConnectionStringBuilder(Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION")).ConnectionString))
			{
				connection.Open();
				SqlException error = Assert.Throws<SqlException>(() => Scalar(connection, "use master; RESTORE database [BackupTest_none] FROM DISK = '" + file + "' WITH REPLACE"));
				// the backup module tells this case apart by its number
				Assert.Equal(3241, error.Number);
			}
			File.Delete(file);
		}
	}
}
