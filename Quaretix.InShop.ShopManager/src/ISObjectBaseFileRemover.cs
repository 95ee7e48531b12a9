/*
 * Removes the disk files that belong to an ISObjectBase's URL references. For each reference that
 * is neither a NewsMarket reference nor protected, it resolves the stored file names to absolute
 * paths. It then records each existing file through a stored procedure for later removal, or, when
 * that procedure does not exist, deletes the file at once. The procedure's existence is checked
 * once per process and cached in a static field, and one static FileLog is shared by all
 * instances. The result is true only when at least one file was deleted directly.
 */
namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.BusinessLayer.FileRemoving;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.Misc.FileLog;
    using Quaretix.InShop.BusinessLayer.Globalization;
    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.Modules;

    // Zarazka pro smazani vsech URLReferences pripojenych na ISObjectBase
    internal class ISObjectBaseFileRemover : IFileRemover
    {
        /// <summary>
        /// Ends with a backslash once the constructor runs, which MapPath relies on when it appends
        /// relative paths.
        /// </summary>
        protected string _AppPath;
        private static FileLog _fileLog;
        private static object _locker = new object();

        private string _DBConnectionString;
        private DBEngine _dbEngine;

        /// <summary>
        /// Null until the first check, then reused by every instance for the life of the process,
        /// so a procedure created later goes unnoticed until restart.
        /// </summary>
        private static bool? _procExists = null;

        public ISObjectBaseFileRemover(ServerFileRemover mainRemover)
        {
            this._AppPath = mainRemover.AppPath;
            this._DBConnectionString = mainRemover.DBConnectionString;

            // Example: AppPath "C:\web" becomes "C:\web\", so MapPath("~/files/12/a.pdf") yields
            // "C:\web\files\12\a.pdf".
            if (!string.IsNullOrEmpty(this._AppPath) && !this._AppPath.EndsWith("\\"))
                this._AppPath += "\\";

            // The first instance creates the log and all later instances share it; it is written
            // to Logs\ServerFileRemover.log under AppPath, with MaxCachedLines set to 20.
            if (_fileLog == null)
            {
                lock (_locker)
                {
                    _fileLog = new FileLog(Path.Combine(this._AppPath, "Logs", "ServerFileRemover.log"), 5000, LoggingPriority.LOW, FileLog.DEF_MAX_LOG_SIZE);
                    _fileLog.MaxCachedLines = 20;
                }
            }
        }

        public bool RemoveFiles(BaseBusinessObject owner)
        { return this.RemoveFiles(owner, string.Empty); }

        /// <summary>
        /// Objects that are not ISObjectBase are ignored and give false. Recording a file in the
        /// database leaves it on disk, so only direct deletions count toward the result: while the
        /// procedure exists, the method always returns false.
        /// </summary>
        public bool RemoveFiles(BaseBusinessObject owner, string Reason)
        {
            if (owner is ISObjectBase)
            {
                int deleted = 0;
                Dictionary<string, bool> dirDictionary = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
                ISObjectBase ISowner = owner as ISObjectBase;

                string filesDir = Path.Combine(this._AppPath, "Files");

                for (int i = 0; i < ISowner.AllUrlReferences.Count; i++)
                {
                    URLReference reference = ISowner.AllUrlReferences[i];
                    URLReference.EnumUrlReferenceType referenceType = (URLReference.EnumUrlReferenceType)reference.ReferenceType;
                    // NewsMarket references are never touched, and the check below also skips
                    // protected references.
                    if (referenceType == URLReference.EnumUrlReferenceType.NewsMarket)
                        // Zaznamy tohoto typu odmazavat nebudeme.
                        continue;

                    if (!reference.Protected)
                    {
                        // Zjistim fyzicke umisteni referencovaneho souboru
                        string[] paths = this.GetUrlReferencePaths(ISowner, reference);

                        foreach (string filePath in paths)
                        {
                            // Entries that failed to resolve come back null or empty, and files
                            // that are already gone are skipped without logging.
                            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                            {
                                string fileName = filePath;

                                // The database receives the path relative to Files, so
                                // "C:\web\Files\12\a.pdf" is stored as "12\a.pdf". The prefix test
                                // ignores case, and paths outside Files are stored in full.
                                if (fileName.ToLower().StartsWith(filesDir.ToLower()))
                                {
                                    // smazu cestu k Files
                                    fileName = fileName.Substring(filesDir.Length);

                                    // smazu lomitko
                                    if (fileName.StartsWith("\\"))
                                        fileName = fileName.Substring(1);
                                }

                                bool ok = this.insertIntoTable(reference, fileName, Reason);

                                // False means the stored procedure is missing, so the file is
                                // deleted right away instead.
                                if (!ok)
                                {
                                    // Smazu soubor fyzicky
                                    File.Delete(filePath);
                                    deleted++;

                                    string dirPath = Path.GetDirectoryName(filePath);

                                    if (dirPath.ToLower().Contains("\\files\\"))
                                    {
                                        if (!dirDictionary.ContainsKey(dirPath))
                                            dirDictionary.Add(dirPath, true);
                                    }

                                    this.log("ISObjectBaseFileRemover: deleted file: " + filePath);
                                }
                                else
                                {
                                    this.log("ISObjectBaseFileRemover: inserted into DB file: " + filePath);
                                }
                            }
                        }
                    }             
                }

                return deleted > 0;
            }

            return false;
        }

        #region Logging do databaze

        // Zapise soubor do DB k pozdejsimu odmazani, pokud existuje prislusna procedura.
        private bool insertIntoTable(URLReference urlRef, string file, string reason)
        {
            // Checked once and then cached statically. The DBEngine is created lazily from the
            // connection string taken from the main remover.
            if (!_procExists.HasValue)
                _procExists = this.getExistsDBObject("dbo.sp_insert_FileRemove_UrlReference");

            if (_procExists.Value)
            {
                if (this._dbEngine == null)
                    this._dbEngine = new DBEngine(this._DBConnectionString);

                List<System.Data.SqlClient.SqlParameter> spParams = new List<System.Data.SqlClient.SqlParameter>();
                spParams.Add(new System.Data.SqlClient.SqlParameter("@intIDUrlReference", urlRef.IDURLReference));
                spParams.Add(new System.Data.SqlClient.SqlParameter("@intIDISObject", urlRef.IDISobject));
                spParams.Add(new System.Data.SqlClient.SqlParameter("@strRefGuid", urlRef.Guid));
                spParams.Add(new System.Data.SqlClient.SqlParameter("@strFilePath", file));
                spParams.Add(new System.Data.SqlClient.SqlParameter("@strReason", reason));

                // Passes the reference's id, object id and guid together with the relative path
                // and the reason. Success returns true and the caller leaves the file in place;
                // any exception from the call is not caught here.
                this._dbEngine.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "sp_insert_FileRemove_UrlReference", spParams.ToArray());

                return true;
            }

            return false;
        }

        private bool getExistsDBObject(string name)
        {
            // OBJECT_ID returns null for a missing object, so the query yields 1 or 0, which
            // Convert.ToBoolean turns into true or false.
            string query  = "if OBJECT_ID(@name) IS NOT NULL select 1 else select 0";

            if (this._dbEngine == null)
                this._dbEngine = new DBEngine(this._DBConnectionString);

            System.Data.SqlClient.SqlParameter[] queryParams = new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@name", name) };
            bool ok = Convert.ToBoolean(this._dbEngine.ExecuteScalar(System.Data.CommandType.Text, query, queryParams));

            return ok;
        }

        #endregion

        #region Metody z URLReference.cs pro hledani cest

        /// <summary>
        /// A "~/" URL is joined onto AppPath with its slashes turned into backslashes. Any other
        /// URL, or an empty AppPath, falls back to Server.MapPath when an HTTP context exists;
        /// otherwise the result is an empty string, which isInsideFolder treats as outside.
        /// </summary>
        protected string MapPath(string url)
        {
            // zkusim podle AppPath, pokud se zarazka spousti mimo web server
            if (!string.IsNullOrEmpty(this._AppPath) && url.StartsWith("~/"))
            {
                string absolutePath = this._AppPath + url.Substring(2).Replace("/", "\\");
                return absolutePath;
            }
            else if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Server != null)
                // zkusim metodu Server.MapPath
                return System.Web.HttpContext.Current.Server.MapPath(url);
            else
                return string.Empty; // nepodarilo se
        }


        /// <summary>
        /// Ziskani v pripade, ze nenazany ISObject
        /// </summary>
        private string GetPublicReferencePath(ISObjectBase Owner, string path)
        {
            // A null owner returns the stored name unchanged, with no mapping and no folder check.
            if (Owner == null)
                return path;

            string result = string.Empty;
            try
            {
                string folder;
                // Shared file icons live under layout\img\fileicons and are checked against that
                // folder; every other name is mapped under ~/files/{ReferID}. Either way, a path
                // that resolves outside its folder, such as one climbing out with "..", gives
                // null, and so does any exception.
                if (!string.IsNullOrEmpty(path) && path.ToLower().StartsWith("layout\\img\\fileicons\\"))
                {
                    result = "~/" + path.Replace('\\', '/');
                    folder = "~/layout/img/fileicons";
                }
                else
                {
                    result = UrlPath.Combine("~/", "files", Owner.ReferID, path);
                    folder = "~/files/" + Owner.ReferID;
                }

                string absolutePath = this.MapPath(result);
                if (!isInsideFolder(absolutePath, this.MapPath(folder)))
                    return null;
                return absolutePath;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Ziskani v pripade, ze nenazany ISObject
        /// </summary>
        private string GetPublicLangReferencePath(ISObjectBase Owner, string langCode, string path)
        {
            if (Owner == null)
                return path;

            string result = string.Empty;
            try
            {
                string folder;
                if (!string.IsNullOrEmpty(path) && path.ToLower().StartsWith("layout\\img\\fileicons\\"))
                {
                    result = "~/" + path.Replace('\\', '/');
                    folder = "~/layout/img/fileicons";
                }
                else
                {
                    // Language files live in a folder named ReferID, an underscore and the
                    // language code, so ReferID "12" with code "cs" gives ~/files/12_cs/.
                    result = UrlPath.Combine("~/", "files", Owner.ReferID + "_" + langCode, path);
                    folder = "~/files/" + Owner.ReferID + "_" + langCode;
                }

                string absolutePath = this.MapPath(result);
                if (!isInsideFolder(absolutePath, this.MapPath(folder)))
                    return null;
                return absolutePath;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// GetFullPath resolves ".." segments before the comparison. The folder gets exactly one
        /// trailing separator so that a sibling sharing its prefix fails: with folder
        /// "C:\web\files\12", "C:\web\files\123\a.pdf" counts as outside. The comparison ignores
        /// case.
        /// </summary>
        private static bool isInsideFolder(string path, string folder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder))
                return false;

            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Ziskani v pripade, ze nenazany ISObject
        /// </summary>
        private string GetProtectedReferencePath(ISObjectBase Owner, string path)
        {
            if (Owner == null)
                return path;

            string result = string.Empty;

            // Protected files are mapped under ~/protectedfiles/{ReferID}.
            result = UrlPath.Combine("~/", "protectedfiles", Owner.ReferID, path);

            string absolutePath = this.MapPath(result);
            return absolutePath;
        }

        /// <summary>
        /// FileList holds several names separated by ';', and each is resolved on its own. For
        /// language-independent references every result is kept, nulls included, and RemoveFiles
        /// skips the nulls. For language-dependent ones, each language's list is resolved into that
        /// language's folder, empty results are dropped, and languages with an empty FileList are
        /// skipped.
        /// </summary>
        private string[] GetUrlReferencePaths(ISObjectBase holder, URLReference reference)
        {
            if (reference.Protected)
            {
                string filePath = this.GetProtectedReferencePath(holder, reference.URLAddress);
                return new string[] { filePath };
            }
            else
            {
                if (reference.LangInDependent)
                {
                    List<string> paths = new List<string>();

                    string[] list = reference.FileList.Split(new char[] { ';' });
                    foreach (string str in list)
                    {
                        string filePath = this.GetPublicReferencePath(holder, str);
                        paths.Add(filePath);
                    }

                    return paths.ToArray();
                }
                else
                {
                    List<string> paths = new List<string>();
                    for (int i = 0; i < reference.URLReferenceLangAttrs.Count; i++)
                    {
                        URLReferenceLangAttrs langAttr = reference.URLReferenceLangAttrs[i];

                        if (!string.IsNullOrEmpty(langAttr.FileList))
                        {
                            string[] list = langAttr.FileList.Split(new char[] { ';' });
                            foreach (string str in list)
                            {
                                string filePath = this.GetPublicLangReferencePath(holder, langAttr.Language.Code, str);
                                if (!string.IsNullOrEmpty(filePath))
                                    paths.Add(filePath);
                            }
                        }
                    }

                    return paths.ToArray();
                }
            }
        }

        /// <summary>
        /// Writes nothing when no log has been created.
        /// </summary>
        protected void log(string message)
        {
            if (_fileLog != null)
                _fileLog.Write(message);
        }

        #endregion
    }
}
