/*
 * Keeps an in-memory list of file records for one level and sub-level at a time, backed by a SQL
 * Server database through stored procedures. Callers load rows with LoadFilesFromLevel, then
 * create, edit or remove records in the list, and nothing reaches the database until ApplyChanges
 * runs. ApplyChanges writes the queued deletions first, then inserts or updates changed files,
 * then fills in missing owner IDs. Large blob contents are not read during loading; a file raises
 * RawDataNeeded and the handler here fetches its bytes on demand. The Windows shell function
 * SHGetFileInfo supplies a readable type name for each file extension.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quaretix.InShop.DatabaseLayer;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Quaretix.InShop.Designer.SQLFS
{
    
    public class SQLFileSystem
    {
        /// <summary>
        /// All reads and writes go through this engine, so every instance shares whatever
        /// connection handling it applies.
        /// </summary>
        private DBEngine dbEngine;
        private List<SQLFile> files;
        /// <summary>
        /// Persisted files that were removed from the list, waiting for ApplyChanges to delete
        /// their rows. Files that were never saved are not queued here.
        /// </summary>
        private List<SQLFile> deletedFiles;
        /// <summary>
        /// Set once in the constructor. When true, raw data is never fetched on demand and the
        /// used-space checks before inserts are skipped.
        /// </summary>
        private bool _isServer = false;
        /// <summary>
        /// Files that have no owner ID yet. ApplyChanges gives them an owner once it is called with
        /// a positive owner ID. Clear does not empty this list.
        /// </summary>
        private List<SQLFile> filesWithoutOwner = new List<SQLFile>();

        public SQLFileSystem(DBEngine dbEngine)
        {
            this.dbEngine = dbEngine;
            this._isServer = this.getIsServer();
            this.files = new List<SQLFile>();
            this.deletedFiles = new List<SQLFile>();
        }

        /// <summary>
        /// Reads the server flag from the first value the query returns. An int of 1 or -1 counts
        /// as true, a bool is used as it is, and null or any other type gives false.
        /// </summary>
        private bool getIsServer()
        {
            string query = "select bitIsServer from dbo.APP_Version";
            object val = this.dbEngine.ExecuteScalar(CommandType.Text, query);
            if (val is int)
                return (int)val == 1 || (int)val == -1;
            else if (val is bool)
                return (bool)val;
            return false;
        }

        /// <summary>
        /// Linear search that returns the first match or null. The match is an exact string compare
        /// against Guid.ToString(), so fileID must be in the 36-character lowercase hyphenated
        /// form, for example "3f2504e0-4f89-11d3-9a0c-0305e82c3301". An uppercase or braced string
        /// finds nothing.
        /// </summary>
        public SQLFile GetFileByID(string fileID)
        {
            SQLFile file = null;
            foreach (SQLFile f in this.files)
            {
                if (f.ID.ToString().CompareTo(fileID) == 0)
                {
                    file = f;
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Returns only the first file in list order with that sub-level, whatever its level, or
        /// null if there is none.
        /// </summary>
        public SQLFile GetFileBySubLevel(int fileID)
        {
            SQLFile file = null;
            foreach (SQLFile f in this.files)
            {
                if (f.SubLevelID.CompareTo(fileID) == 0)
                {
                    file = f;
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Loads files from specified level and subLevelID, deleting all items from given level first
        /// </summary>
        /// <param name="level"></param>
        /// <param name="subLevelID"></param>
        public void LoadFilesFromLevel(SQLLevels level, int subLevelID)
        {
            this.LoadFilesFromLevel(level, subLevelID, true);
        }

        /// <summary>
        /// Loads files from specified level and subLevelID with ALL files count loaded
        /// </summary>
        /// <param name="level"></param>
        /// <param name="subLevelID"></param>
        /// <param name="countFilesLoaded"></param>
        public void LoadFilesFromLevel(SQLLevels level, int subLevelID, ref int countFilesLoaded)
        {
            this.LoadFilesFromLevel(level,subLevelID,true,ref countFilesLoaded);
        }

        /// <summary>
        /// Loads files from specified level and subLevelID sets boolean if delete all items from given level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="subLevelID"></param>
        /// <param name="ClearOld"></param>
        public void LoadFilesFromLevel(SQLLevels level, int subLevelID, bool ClearOld)
        {
            int a = 0;
            this.LoadFilesFromLevel(level, subLevelID, ClearOld, ref a);
        }

        /// <summary>
        /// Loads files from specified level and subLevelID, sets boolean if delete all items from given level, set count of all items
        /// </summary>
        /// <param name="level"></param>
        /// <param name="subLevelID"></param>
        /// <param name="ClearOld"></param>
        /// <param name="countFilesLoaded"></param>
        public void LoadFilesFromLevel(SQLLevels level, int subLevelID, bool ClearOld, ref int countFilesLoaded)
        {
            // Reset at the start, so the count covers only this call even when ClearOld is false
            // and the list already holds files.
            countFilesLoaded = 0;
            if (ClearOld)
            {
                // A sub-level of -1 clears every local file of the level, not just one sub-level.
                // This removal only touches the list and queues no database deletions, so unsaved
                // local edits for that level are dropped.
                if (subLevelID == -1)
                {
                    this.InternalDeleteFiles(level);
                }
                else
                {
                    this.InternalDeleteFiles(level, subLevelID);
                }
            }
            // The same level and sub-level, including -1, are passed to the procedure. Rows are
            // appended without a duplicate check, so loading with ClearOld false over files that
            // are already loaded adds them again.
            using (SqlDataReader dr = this.dbEngine.ExecuteReader("DSG_SQLFS_Files_Get", (int)level, subLevelID))
            {
                while (dr.Read())
                {
                    SQLFile file = new SQLFile();
                    file.IsNew = false;
                    file.ID = new Guid(Convert.ToString(dr["guidID"]));
                    file.Level = (SQLLevels)Convert.ToInt32(dr["intLevelID"]);
                    file.SubLevelID = Convert.ToInt32(dr["intSubLevelID"]);
                    file.OriginalFileName = Convert.ToString(dr["strOriginalFileName"]);
                    file.OriginalExtension = Convert.ToString(dr["strOriginalExtension"]);
                    file.OriginalPath = Convert.ToString(dr["strOriginalPath"]);
                    file.Size = Convert.ToInt32(dr["intSize"]);
                    // Missing dimensions become int.MinValue. ApplyChanges sends that value back
                    // unchanged if the file is saved again.
                    file.DataWidth = dr["intDataWidth"] != DBNull.Value ? Convert.ToInt32(dr["intDataWidth"]) : int.MinValue;
                    file.DataHeight = dr["intDataHeight"] != DBNull.Value ? Convert.ToInt32(dr["intDataHeight"]) : int.MinValue;
                    file.ImageType = (Convert.ToInt32(dr["intType"]));
                    file.IDOwner = null;
                    if (dr["intIDOwner"] != DBNull.Value)
                    {
                        file.IDOwner = (Convert.ToInt32(dr["intIDOwner"]));
                    }
                    if (dr["intIDISObjectType"] != DBNull.Value)
                    {
                        file.IDISObjectType = Convert.ToInt32(dr["intIDISObjectType"]);
                    }

                    // The extension with a leading "*" is enough because SHGFI_USEFILEATTRIBUTES
                    // makes the shell answer from the extension alone, without opening the path.
                    SHFILEINFO shinfo = new SHFILEINFO();
                    SHFileInfo.SHGetFileInfo("*" + file.OriginalExtension,
                                        (uint)0,
                                        ref shinfo,
                                        (uint)Marshal.SizeOf(shinfo),
                                        (uint)(SHFileInfo.SHGFI_TYPENAME | SHFileInfo.SHGFI_USEFILEATTRIBUTES));

                    file.FileDescription = shinfo.szTypeName;
                    // Marked as assigned even though the blob has not been read, so ApplyChanges
                    // can treat the file as complete. The bytes are fetched only when the file
                    // raises RawDataNeeded.
                    file.DataAssigned = true;
                    if (dr["blobThumbnail"] != DBNull.Value)
                    {
                        using (MemoryStream str = new MemoryStream())
                        {
                            // Reads the thumbnail by column ordinal 10 rather than by name, so the
                            // procedure's column order must keep that position.
                            SaveBlobToStream(dr, 10, str);
                            file.AssignThumbnailFromStream(str);
                        }
                    }
                    // Reset after all fields are set, so that ApplyChanges skips a freshly loaded
                    // file until a caller modifies it.
                    file.Changed = false;
                    file.RawDataNeeded += new EventHandler(this.file_RawDataNeeded);
                    this.files.Add(file);
                    // Owner-less files are remembered so a later ApplyChanges with a positive
                    // owner ID can attach them.
                    if (!file.IDOwner.HasValue)
                    {
                        this.filesWithoutOwner.Add(file);
                    }
                    countFilesLoaded += 1;
                    // The file is already in the list when these reads run. If either one throws,
                    // the file keeps whatever ChangedOn and DataHashCode it had and loading goes
                    // on with the next row.
                    try
                    {
                        file.ChangedOn = Convert.ToDateTime(dr["datChangedOn"]);
                        // SQL Server's smallest datetime is mapped back to DateTime.MinValue.
                        // ApplyChanges reverses this by clamping anything at or below that value,
                        // so an unset date survives a round trip.
                        if ((SqlDateTime)(file.ChangedOn) == SqlDateTime.MinValue)
                        {
                            file.ChangedOn = DateTime.MinValue;
                        }
                        file.DataHashCode = dr["intDataHashCode"] != DBNull.Value ? Convert.ToInt64(dr["intDataHashCode"]) : long.MinValue;
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Runs directly against the database and bypasses the local list and the deletion queue,
        /// so matching files already in the list stay there.
        /// </summary>
        public void DeleteFileImmediately(SQLLevels level, int subLevelID)
        {
            this.dbEngine.ExecuteSP("DSG_SQLFS_File_Delete_Ex", (int)level, subLevelID);
        }

        public void DeleteFileImmediately(Guid id)
        {
            this.dbEngine.ExecuteSP("DSG_SQLFS_File_Delete", id);
        }

        /// <summary>
        /// Copies a binary column in 32768-byte chunks for as long as each read fills the buffer.
        /// For a 70000-byte blob the reads return 32768, 32768 and then 4464, and the final partial
        /// chunk is written after the loop. For exactly 65536 bytes the third read returns 0 and
        /// nothing more is written.
        /// </summary>
        private void SaveBlobToStream(SqlDataReader dr, int colIndex,Stream str)
        {
            byte[] blobBuffer = new byte[32768];
            long retval=0;
            long startPos = 0;
            retval = dr.GetBytes(colIndex, startPos, blobBuffer, 0, blobBuffer.Length);
            while (retval == blobBuffer.Length)
            {
                str.Write(blobBuffer,0,(int)retval);
                startPos += blobBuffer.Length;
                retval = dr.GetBytes(colIndex, startPos, blobBuffer, 0, blobBuffer.Length);
            }
            if (retval > 0)
                str.Write(blobBuffer, 0, (int)retval);
        }

        /// <summary>
        /// Handler for the file's request for its blob. On a server instance it does nothing, so
        /// the file receives no data from here.
        /// </summary>
        private void file_RawDataNeeded(object sender, EventArgs e)
        {
            SQLFile file = (SQLFile)sender;
            if (!_isServer)
            {
                using (SqlDataReader dr = this.dbEngine.ExecuteReader("DSG_SQLFS_File_GetRawData", file.ID))
                {
                    if (dr.Read())
                    {
                        // A null blob leaves the file's data untouched, and a missing row does the
                        // same.
                        if (dr[0] != DBNull.Value)
                        {
                            using (MemoryStream str = new MemoryStream())
                            {
                                SaveBlobToStream(dr,0,str);
                                file.AssignDataFromStream(str);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops both the loaded files and the pending deletions, so a following ApplyChanges
        /// writes nothing for them.
        /// </summary>
        public void Clear()
        {
            this.files.Clear();
            this.deletedFiles.Clear();
        }

        public List<SQLFile> Files
        {
            get { return this.files; }
        }

        public void DeleteFile(string fileID)
        {
            SQLFile file=this.GetFileByID(fileID);
            if (file!=null)
            {
                this.files.Remove(file);
                // Files with an empty ID or marked new have no database row, so they are dropped
                // without queuing a delete.
                if (file.ID!=Guid.Empty && !file.IsNew)
                    this.deletedFiles.Add(file);
            }
        }

        /// <summary>
        /// Unlike InternalDeleteFiles(level), this queues the persisted files so that ApplyChanges
        /// removes their rows.
        /// </summary>
        public void DeleteFiles(SQLLevels level)
        {
            // Loops backwards because entries are removed from the list during the loop.
            for (int i = this.files.Count - 1; i >= 0; i--)
                if (this.files[i].Level == level)
                {
                    SQLFile file = this.files[i];
                    this.files.RemoveAt(i);
                    if (file.ID != Guid.Empty && !file.IsNew)
                        this.deletedFiles.Add(file);
                }
        }

        public void DeleteFiles(SQLLevels level, int subLevelID)
        {
            for (int i = this.files.Count - 1; i >= 0; i--)
                if (this.files[i].Level == level && this.files[i].SubLevelID == subLevelID)
                {
                    SQLFile file = this.files[i];
                    this.files.RemoveAt(i);
                    if (file.ID != Guid.Empty && !file.IsNew)
                        this.deletedFiles.Add(file);
                }
        }

        private void InternalDeleteFiles(SQLLevels level)
        {
            for (int i = this.files.Count - 1; i >= 0; i--)
                if (this.files[i].Level == level)
                    this.files.RemoveAt(i);
        }

        /// <summary>
        /// Queues every file in the list for deletion, without the Guid.Empty or IsNew check that
        /// the other delete methods apply.
        /// </summary>
        public void DeleteFiles()
        {
            for (int i = this.files.Count - 1; i >= 0; i--)
            {
                this.deletedFiles.Add(this.files[i]);
                this.files.RemoveAt(i);
            }
        }
        
        /// <summary>
        /// Removes files from the list only. Their rows stay in the database because nothing is
        /// queued.
        /// </summary>
        private void InternalDeleteFiles(SQLLevels level, int subLevelID)
        {
            for (int i = this.files.Count - 1; i >= 0; i--)
                if (this.files[i].Level == level && this.files[i].SubLevelID==subLevelID)
                    this.files.RemoveAt(i);
        }

        /// <summary>
        /// Empties the list without touching the deletion queue or the database.
        /// </summary>
        public void InternalDeleteFiles()
        {
            this.files.Clear();
        }

        /// <summary>
        /// Sub-levels of the skin pictures by the kind of data (the skin module reads its pictures from sub-level 0).
        /// </summary>
        public static class sqlDataType
        {
            public const int dtJpg = 0;
        }

        public SQLFile CreateFile(SQLLevels level, int subLevelID)
        {
            return this.CreateFile(level, subLevelID, null, null);
        }

        /// <summary>
        /// A file of an owner (e.g. a category's picture) whose ISObject type is not recorded.
        /// </summary>
        public SQLFile CreateFile(SQLLevels level, int subLevelID, int? idOwner)
        {
            return this.CreateFile(level, subLevelID, idOwner, null);
        }

        /// <summary>
        /// The new file's ID and IsNew come from SQLFile's defaults. ApplyChanges writes it only
        /// after both Changed and DataAssigned are true, and neither is set here.
        /// </summary>
        public SQLFile CreateFile(SQLLevels level, int subLevelID, int? idOwner, int? idISObjectType)
        {
            SQLFile file = new SQLFile();
            file.Level = level;
            file.SubLevelID = subLevelID;
            file.RawDataNeeded += new EventHandler(this.file_RawDataNeeded);
            this.files.Add(file);
            // Stamped with local time. ApplyChanges sends it unchanged unless it is at or below
            // SQL Server's minimum date.
            file.ChangedOn = DateTime.Now;
            file.IDOwner = idOwner;
            file.IDISObjectType = idISObjectType;
            return file;
        }

        /// <summary>
        /// Same as the four-argument overload, but it also records the original name, extension and
        /// path and looks up the shell type description from the extension.
        /// </summary>
        public SQLFile CreateFile(string fileName, string fileExt, string filePath, SQLLevels level, int subLevelID, int? idOwner, int? idISObjectType)
        {
            SQLFile file = new SQLFile();
            file.OriginalFileName = fileName;
            file.OriginalExtension = fileExt;
            file.OriginalPath = filePath;
            file.Level = level;
            file.SubLevelID = subLevelID;
            file.ChangedOn = DateTime.Now;
            SHFILEINFO shinfo = new SHFILEINFO();
            SHFileInfo.SHGetFileInfo("*" + fileExt,
                            (uint)0,
                            ref shinfo,
                            (uint)Marshal.SizeOf(shinfo),
                            (uint)(SHFileInfo.SHGFI_TYPENAME | SHFileInfo.SHGFI_USEFILEATTRIBUTES));
            file.FileDescription = shinfo.szTypeName;
            file.IDOwner = idOwner;
            file.IDISObjectType = idISObjectType;
            file.RawDataNeeded += new EventHandler(this.file_RawDataNeeded);
            this.files.Add(file);
            
            return file;
        }

        /// <summary>
        /// Only refreshes the description and does not change OriginalExtension, so the two can end
        /// up describing different extensions.
        /// </summary>
        public void SetFileDescription(SQLFile file, string fileExt)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            SHFileInfo.SHGetFileInfo("*" + fileExt,
                            (uint)0,
                            ref shinfo,
                            (uint)Marshal.SizeOf(shinfo),
                            (uint)(SHFileInfo.SHGFI_TYPENAME | SHFileInfo.SHGFI_USEFILEATTRIBUTES));

            file.FileDescription = shinfo.szTypeName;
        }

        public void ApplyChanges()
        {
            // Passing 0 for the owner turns off every owner back-fill step in ApplyChanges,
            // because those steps require IDOwner > 0.
            this.ApplyChanges(0, 0);
        }

        /// <summary>
        /// Deletions run before inserts and updates, and the deletion queue is cleared right after
        /// them. If a delete call throws, the queue is left intact and no saves are attempted.
        /// </summary>
        public void ApplyChanges(int IDOwner, int IDOwnerISObject)
        {
            foreach (SQLFile file in this.deletedFiles)
            {
                this.dbEngine.ExecuteSP("DSG_SQLFS_File_Delete", file.ID);
            }
            this.deletedFiles.Clear();
            foreach (SQLFile file in this.files)
            {
                if (file.Changed && file.DataAssigned)
                {
                    // Fills in a missing or non-positive owner before saving. Example: with
                    // IDOwner 42 and IDOwnerISObject 7, a Products file gets 42, while a
                    // UrlReferences or UrlReferencesLanguageIndependent file gets 7.
                    if ((!file.IDOwner.HasValue || file.IDOwner.Value <= 0) && IDOwner > 0)
                    {
                        if (file.Level == SQLLevels.UrlReferences || file.Level == SQLLevels.UrlReferencesLanguageIndependent)
                            file.IDOwner = IDOwnerISObject;
                        else
                            file.IDOwner = IDOwner;
                    }
                    SqlParameter pLevelID = new SqlParameter("@intLevelID", (int)file.Level);
                    SqlParameter pSubLevelID = new SqlParameter("@intSubLevelID", file.SubLevelID);
                    SqlParameter pOriginalFileName = new SqlParameter("@strOriginalFileName", file.OriginalFileName);
                    SqlParameter pOriginalExtension = new SqlParameter("@strOriginalExtension", file.OriginalExtension);
                    SqlParameter pOriginalPath = new SqlParameter("@strOriginalPath", file.OriginalPath);
                    SqlParameter pSize = new SqlParameter("@intSize", file.Size);
                    SqlParameter pDataWidth = new SqlParameter("@intDataWidth", file.DataWidth);
                    SqlParameter pDataHeight = new SqlParameter("@intDataHeight", file.DataHeight);
                    SqlParameter pImageType = new SqlParameter("@intType", file.ImageType);
                    SqlParameter pIDOwner;
                    if (file.IDOwner.HasValue)
                    {
                        pIDOwner = new SqlParameter("@intIDOwner", file.IDOwner.Value);
                    }
                    else
                    {
                        pIDOwner = new SqlParameter("@intIDOwner", null);
                        // Files saved without an owner are remembered for the back-fill loop below
                        // or for a later call. The IndexOf check stops the same file from being
                        // listed twice.
                        if (this.filesWithoutOwner.IndexOf(file) == -1)
                        {
                            this.filesWithoutOwner.Add(file);
                        }
                    }

                    SqlParameter pIDISObjectType;
                    if (file.IDISObjectType.HasValue)
                    {
                        pIDISObjectType = new SqlParameter("@intIDISObjectType", file.IDISObjectType.Value);
                    }
                    else
                    {
                        pIDISObjectType = new SqlParameter("@intIDISObjectType", null);
                    }

                    DateTime assignDate = file.ChangedOn;
                    // DateTime.MinValue and any other date earlier than SQL Server's minimum
                    // datetime would be out of range for the parameter, so they are clamped to
                    // that minimum.
                    if (file.ChangedOn <= (DateTime)SqlDateTime.MinValue)
                    {
                        assignDate=(DateTime)SqlDateTime.MinValue;
                    }

                    SqlParameter pChangedOn = new SqlParameter("@datChangedOn",assignDate);
                    SqlParameter pHashCode = new SqlParameter("@intDataHashCode",file.DataHashCode);
                    SqlParameter pBlobThumb = new SqlParameter("@blobThumbnail",SqlDbType.Image);
                    if (file.IsThumbnailAssigned())
                    {
                        using (MemoryStream str = new MemoryStream())
                        {
                            file.WriteThumnailToStream(str);
                            str.Position = 0;
                            // GetBuffer returns the stream's underlying array, not a copy trimmed
                            // to the written length.
                            pBlobThumb.Value = str.GetBuffer();
                            str.Close();
                        }
                    }
                    else
                    {
                        pBlobThumb.Value = DBNull.Value;
                    }
                    SqlParameter pBlobData = new SqlParameter("@blobData", SqlDbType.Image);
                    if (file.IsDataAssigned())
                    {
                        pBlobData.Value = file.Data;
                    }
                    else
                    {
                        pBlobData.Value = DBNull.Value;
                    }
                    // A file with no ID or flagged new is inserted. For an empty ID, DBNull is
                    // sent and the Guid that the procedure returns becomes the file's ID. A file
                    // marked new that already has an ID is inserted under that ID.
                    if (file.ID == Guid.Empty || file.IsNew)
                    {
                        SqlParameter pID;
                        if (file.ID == Guid.Empty)
                            pID = new SqlParameter("@guidID", DBNull.Value);
                        else
                            pID = new SqlParameter("@guidID", file.ID);

                        // Runs the used-space bookkeeping with the file's size before each insert.
                        // Updates do not count toward it.
                        this.CheckNewFilesDBIfNeeded(file.Size);
                        file.ID = (Guid)this.dbEngine.ExecuteScalar(CommandType.StoredProcedure, "DSG_SQLFS_File_Insert", pID, pLevelID, pSubLevelID, pOriginalFileName, pOriginalExtension, pOriginalPath, pSize, pDataWidth, pDataHeight, pImageType, pBlobThumb, pBlobData, pChangedOn, pHashCode, pIDOwner,pIDISObjectType);
                    }
                    else
                    {
                        SqlParameter pID = new SqlParameter("@guidID", file.ID);
                        this.dbEngine.ExecuteScalar(CommandType.StoredProcedure, "DSG_SQLFS_File_Update", pID, pLevelID, pSubLevelID, pOriginalFileName, pOriginalExtension, pOriginalPath, pSize, pDataWidth, pDataHeight, pImageType, pBlobThumb, pBlobData, pChangedOn, pHashCode, pIDOwner, pIDISObjectType);
                    }
                    // Both flags are cleared only after a successful write. If the procedure
                    // throws, the file stays changed and is retried on the next ApplyChanges.
                    file.Changed = false;
                    file.IsNew = false;
                }
            }
            if (IDOwner > 0)
            {
                foreach (SQLFile file in this.filesWithoutOwner)
                {
                    // Uses the same level rule as the save loop. Files that already got an owner
                    // in the save loop above have a positive IDOwner here and are skipped.
                    if ((!file.IDOwner.HasValue || file.IDOwner.Value <= 0) && IDOwner > 0)
                    {
                        if (file.Level == SQLLevels.UrlReferences || file.Level == SQLLevels.UrlReferencesLanguageIndependent)
                            file.IDOwner = IDOwnerISObject;
                        else
                            file.IDOwner = IDOwner;
                        SqlParameter pID = new SqlParameter("@guidID", file.ID);
                        SqlParameter pIDOwner = new SqlParameter("@intIDOwner", file.IDOwner.Value);
                        this.dbEngine.ExecuteScalar(CommandType.StoredProcedure, "DSG_SQLFS_File_UpdateOwner", pID, pIDOwner);
                    }
                }
                // Cleared only when an owner was given, so ApplyChanges() with no arguments keeps
                // the owner-less files for a later call.
                this.filesWithoutOwner.Clear();
            }
        }
        /// <summary>
        /// Static, so the running total and the last check point are shared by every instance in
        /// the process. A value of -1 means not yet read.
        /// </summary>
        static long _UsedSpace = -1;
        static long _LastCheck = -1;

        /// <summary>
        /// Calls the files-database check when usage is above 500000000 or has grown more than
        /// 100000000 since the last check. Example: on the first call the total is read as
        /// 120000000 and _LastCheck is -1, so the difference is 120000001 and the check runs.
        /// Afterwards _LastCheck equals the reread total, and each insert adds its size until the
        /// growth passes 100000000 again. Once the total exceeds 500000000, every insert runs the
        /// check.
        /// </summary>
        private void CheckNewFilesDBIfNeeded(int newSize)
        {
            if (!_isServer)
            {
                if (_UsedSpace == -1)
                {
                    _UsedSpace = getCurrentFilesDBUsedSpace();
                }

                if (_UsedSpace > 500000000L || _UsedSpace - _LastCheck > 100000000L)
                {
                    //check
                    this.CheckNewFilesDB();
                    // Reread after the check because the procedure may switch the open files
                    // database, which changes the current total. If no open row exists this
                    // returns -1, and the next call reads it again.
                    _UsedSpace = getCurrentFilesDBUsedSpace();
                    _LastCheck = _UsedSpace;
                }

                _UsedSpace += newSize;

            }
        }

        private long getCurrentFilesDBUsedSpace()
        {
            // Takes the open row with the highest intID. GetInt64 requires the column to come back
            // as a 64-bit integer.
            string query = "Select top 1 intUsedSpace from dbo.DSG_SQLFS_FilesDB where bitIsClosed=0 order by intID desc";
            using (SqlDataReader dr=this.dbEngine.ExecuteReader(CommandType.Text, query))
            {
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0))
                    {
                        return dr.GetInt64(0);
                    }
                }
            }

            return -1;
        }

        private void CheckNewFilesDB()
        {
            if (!_isServer)
            {
                string procName = "DSG_SQLFS_Check_FilesDB";

                this.dbEngine.ExecuteProcedureNonQuery(procName);
            }
        }

        /// <summary>
        /// Writes the owner straight to the database for each ID and leaves the in-memory files and
        /// filesWithoutOwner unchanged.
        /// </summary>
        public void UpdateIDOwner(List<Guid> insertedFiles, int IDOwner)
        {
            foreach (Guid id in insertedFiles)
            {
                SqlParameter pID = new SqlParameter("@guidID", id);
                SqlParameter pIDOwner = new SqlParameter("@intIDOwner", IDOwner);
                this.dbEngine.ExecuteScalar(CommandType.StoredProcedure, "DSG_SQLFS_File_UpdateOwner", pID, pIDOwner);
            }
        }
    }

    public class SHFileInfo
    {
        /// <summary>
        /// The return value is ignored by every caller in this class. Only the szTypeName field of
        /// the struct is read.
        /// </summary>
        [DllImport("Shell32.dll")]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbFileInfo,
            uint uFlags
            );

        public const uint SHGFI_TYPENAME = 0x000000400;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
    }

    /// <summary>
    /// The field order and the fixed string lengths must match the native struct for the shell to
    /// fill it correctly. With no CharSet given, both this struct and the import use ANSI
    /// marshalling, which keeps them consistent.
    /// </summary>
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };

    /// <summary>
    /// These values are stored as intLevelID and cast back when rows are loaded. Products through
    /// UrlReferenceIcon take 2 to 7 from the implicit increment, so inserting a member among them
    /// would shift stored values. Value 8 has no member.
    /// </summary>
    public enum SQLLevels
    {
        Categories=1,
        Products,
        SkinImages,
        CascadingStyleSheets,
        UrlReferencesLanguageIndependent, //odkizy nezavisle na jazyku
        UrlReferences,
        UrlReferenceIcon, //ikona pro odkaz
        Language      = 9,
        GlobalSettSection=10,
        Manufacturers=11,
        TagGroups = 12,
        Certificates = 13,

        // names the callers use for the levels above
        Category = Categories, Level = Categories, sqlLevels_Categories = Categories,
        slLayout = SkinImages, slsLayoutProfile = SkinImages, LevelFile = SkinImages, Images = SkinImages, Zps = SkinImages, SKIN = SkinImages, REPOSITORIES = SkinImages,
        LevelDirectory = CascadingStyleSheets,
        BusinessObjectDependent = UrlReferencesLanguageIndependent, URLReferenceItemUnicode = UrlReferencesLanguageIndependent,
        BusinessObjectLangDependent = UrlReferences, URLReferenceLanguageSubItemOnly = UrlReferences, UrlReferenceLangAttrs = UrlReferences,
        BusinessObject = UrlReferenceIcon, URLReferenceIcon = UrlReferenceIcon, SQLL_KATALOG = UrlReferenceIcon,
        GroupLevel = GlobalSettSection, TblPlusStore = GlobalSettSection, IMAGES_SYSTEM = GlobalSettSection,
        all = TagGroups
    }
}
