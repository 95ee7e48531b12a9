/*
 * Checks that files written through SQLFileSystem into a new shop database come back unchanged.
 * Each database test calls ShopTestDatabase.Create with its own prefix, saves through one
 * SQLFileSystem and reads through a second one over the same DBEngine, so what is read comes from
 * the stored rows. The first two tests cover listing, deleting and renaming. The
 * StoredAndLoadedAgain helper serves two tests that set or clear data on a reloaded file before
 * its Data was read. The GIF test builds an SQLFile directly and uses no database.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.SQLFS.Tests
{
    /// <summary>
    /// Files stored in a fresh shop database on the SQL Server stand-in (SHOP_TEST_CONNECTION, set by
    /// stubs/start-for-tests.sh), built from Database/Shop/*.sql.
    /// </summary>
    public class SQLFileSystemTests
    {
        [Fact]
        public void StoresFileListsItInItsLevelAndReadsTheSameBytesBack()
        {
            // Each test creates its own database, so the sub-level ids 42 to 45 used below cannot
            // meet rows left by another test.
            DBEngine db = new DBEngine(ShopTestDatabase.Create("SqlfsTest_"));
            byte[] css = Encoding.UTF8.GetBytes("body { color: #123456; }");

            SQLFileSystem fs = new SQLFileSystem(db);
            // The new file stays in memory until ApplyChanges runs; its ID is checked as non-empty
            // only after the save.
            SQLFile file = fs.CreateFile(SQLLevels.LevelDirectory, 42);
            file.OriginalFileName = "layout";
            file.OriginalExtension = ".css";
            file.AssignDataFromArray(css);
            fs.ApplyChanges(7, 0);
            Assert.NotEqual(Guid.Empty, file.ID);

            // A second instance has none of the first one's files in memory, so whatever it lists
            // was read from the database.
            SQLFileSystem other = new SQLFileSystem(db);
            // Sub-level 99 holds nothing, which shows that loading is filtered by the sub-level id
            // as well as by the level.
            other.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, 99);
            Assert.Empty(other.Files);
            // The file was created under LevelDirectory but is expected to be found when
            // CascadingStyleSheets is loaded with the same id 42.
            other.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, 42);
            SQLFile loaded = Assert.Single(other.Files);
            Assert.Equal("layout", loaded.OriginalFileName);
            Assert.Equal(7, loaded.IDOwner);
            Assert.Equal(css, loaded.Data);

            // The row is removed at once, without ApplyChanges, so the reload on the next line
            // finds nothing.
            other.DeleteFileImmediately(SQLLevels.LevelDirectory, 42);
            other.LoadFilesFromLevel(SQLLevels.LevelDirectory, 42);
            Assert.Empty(other.Files);
        }

        [Fact]
        public void FileStoredWithTheMinimumDateIsSavedAfterARename()
        {
            DBEngine db = new DBEngine(ShopTestDatabase.Create("SqlfsDate_"));
            SQLFileSystem fs = new SQLFileSystem(db);
            SQLFile file = fs.CreateFile(SQLLevels.LevelDirectory, 43);
            file.OriginalFileName = "layout";
            file.OriginalExtension = ".css";
            file.AssignDataFromArray(Encoding.UTF8.GetBytes("p { margin: 0; }"));
            fs.ApplyChanges(7, 0);
            // stored with SQL Server's first date, as files without a known change date are
            db.ExecuteNonQuery(CommandType.Text, "UPDATE DSG_SQLFS_Files SET datChangedOn = '1753-01-01' WHERE intSubLevelID = 43");

            // The rename goes through a fresh instance that reads the row carrying the forced
            // 1753-01-01 date, and is saved from there.
            SQLFileSystem other = new SQLFileSystem(db);
            other.LoadFilesFromLevel(SQLLevels.LevelDirectory, 43);
            Assert.Single(other.Files).OriginalFileName = "print";
            other.ApplyChanges(7, 0);

            // A third instance rereads the row to confirm that the new name was written and not
            // just held in memory.
            SQLFileSystem again = new SQLFileSystem(db);
            again.LoadFilesFromLevel(SQLLevels.LevelDirectory, 43);
            Assert.Equal("print", Assert.Single(again.Files).OriginalFileName);
        }

        /// <summary>
        /// Stores one CSS file under LevelDirectory with the given sub-level id and content, then
        /// returns the single file listed by a second instance. Nothing reads the returned file's
        /// Data before the caller gets it.
        /// </summary>
        private static SQLFile StoredAndLoadedAgain(DBEngine db, int subLevelID, string content)
        {
            SQLFileSystem fs = new SQLFileSystem(db);
            SQLFile file = fs.CreateFile(SQLLevels.LevelDirectory, subLevelID);
            file.OriginalFileName = "layout";
            file.OriginalExtension = ".css";
            file.AssignDataFromArray(Encoding.UTF8.GetBytes(content));
            fs.ApplyChanges(7, 0);
            SQLFileSystem other = new SQLFileSystem(db);
            other.LoadFilesFromLevel(SQLLevels.LevelDirectory, subLevelID);
            return Assert.Single(other.Files);
        }

        [Fact]
        public void ContentAssignedFromAFileBeforeTheStoredOneIsReadStaysTheContent()
        {
            DBEngine db = new DBEngine(ShopTestDatabase.Create("SqlfsAssign_"));
            SQLFile loaded = StoredAndLoadedAgain(db, 44, "p { margin: 0; }");
            // A GUID in the name keeps runs from clashing, and the finally block deletes the file
            // even if the assignment throws.
            string path = Path.Combine(Path.GetTempPath(), "SqlfsAssign_" + Guid.NewGuid().ToString("N") + ".css");
            File.WriteAllText(path, "p { margin: 2px; }");
            try
            {
                loaded.AssignDataFromFile(path);
            }
            finally
            {
                File.Delete(path);
            }
            // Data must hold the temporary file's text, not the stored "p { margin: 0; }" content
            // of the row.
            Assert.Equal("p { margin: 2px; }", Encoding.UTF8.GetString(loaded.Data));
        }

        [Fact]
        public void ContentClearedBeforeTheStoredOneIsReadStaysCleared()
        {
            DBEngine db = new DBEngine(ShopTestDatabase.Create("SqlfsClear_"));
            SQLFile loaded = StoredAndLoadedAgain(db, 45, "p { margin: 0; }");
            // ClearData is called before Data was ever read on this file; Data must then be null,
            // not the stored bytes.
            loaded.ClearData();
            Assert.Null(loaded.Data);
        }

        /// <summary>
        /// Takes ownership of the bitmap and disposes it through the using block, so callers must
        /// not touch it afterwards. Returns the bytes encoded in the given format.
        /// </summary>
        private static byte[] Encoded(Bitmap bitmap, ImageFormat format)
        {
            using (bitmap)
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        [Fact]
        public void StoredGifImageIsRead()
        {
            SQLFile file = new SQLFile();
            // A 5×4 bitmap cleared to white, so every pixel is opaque before it is encoded as GIF.
            Bitmap white = new Bitmap(5, 4);
            using (Graphics g = Graphics.FromImage(white))
                g.Clear(Color.White);
            file.AssignDataFromArray(Encoded(white, ImageFormat.Gif));

            using (Image image = file.GetImageAsImage())
            {
                Assert.NotNull(image);
                Assert.Equal(new Size(5, 4), image.Size);
                // The pixel at (2,2) must come back with alpha 255, meaning the decoded GIF keeps
                // the opaque white and does not turn transparent.
                Assert.Equal(255, ((Bitmap)image).GetPixel(2, 2).A);
            }
        }
    }
}
