using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.SQLFS;
using Xunit;

namespace Quaretix.InShop.Designer.SQLFS.Tests
{
    /// <summary>
    /// Files stored in a fresh shop database on the SQL Server stand-in (SHOP_TEST_CONNECTION, set by
    /// stubs/start-for-tests.sh), built from Database/Shop/*.sql.
    /// </summary>
    public class SQLFileSystemTests
    {
        private static DBEngine shopDatabase()
        {
            string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
            if (string.IsNullOrEmpty(server))
                throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(server);
            builder.InitialCatalog = "SqlfsTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);

            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(SQLFileSystemTests).Assembly.Location));
            while (!Directory.Exists(Path.Combine(dir.FullName, "Database", "Shop")))
                dir = dir.Parent;
            DBEngine db = new DBEngine(builder.ConnectionString);
            string[] scripts = Directory.GetFiles(Path.Combine(dir.FullName, "Database", "Shop"), "*.sql");
            Array.Sort(scripts, StringComparer.Ordinal);
            foreach (string script in scripts)
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        db.ExecuteNonQuery(CommandType.Text, batch);
            return db;
        }

        [Fact]
        public void StoresFileListsItInItsLevelAndReadsTheSameBytesBack()
        {
            DBEngine db = shopDatabase();
            byte[] css = Encoding.UTF8.GetBytes("body { color: #123456; }");

            SQLFileSystem fs = new SQLFileSystem(db);
            SQLFile file = fs.CreateFile(SQLLevels.LevelDirectory, 42);
            file.OriginalFileName = "layout";
            file.OriginalExtension = ".css";
            file.AssignDataFromArray(css);
            fs.ApplyChanges(7, 0);
            Assert.NotEqual(Guid.Empty, file.ID);

            SQLFileSystem other = new SQLFileSystem(db);
            other.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, 99);
            Assert.Empty(other.Files);
            other.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, 42);
            SQLFile loaded = Assert.Single(other.Files);
            Assert.Equal("layout", loaded.OriginalFileName);
            Assert.Equal(7, loaded.IDOwner);
            Assert.Equal(css, loaded.Data);

            other.DeleteFileImmediately(SQLLevels.LevelDirectory, 42);
            other.LoadFilesFromLevel(SQLLevels.LevelDirectory, 42);
            Assert.Empty(other.Files);
        }
    }
}
