/*
 * Resolves the files behind a URL reference to absolute disk paths and either records each file in
 * the database for later removal or deletes it at once. RemoveFiles first gathers the paths used
 * by every other reference of the same holder object, so that shared files are skipped. Each
 * remaining existing file goes to insertIntoTable, and it is deleted physically only when no
 * stored procedure is found. Path resolution runs GetUrlReferencePaths, then the per-type path
 * builders, then MapPath, and is limited to the holder's own files folder. The log, the disable
 * flag and the procedure check are static and shared by all instances.
 */
namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Configuration;

    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.BusinessLayer.FileRemoving;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.Misc.FileLog;
    using Quaretix.InShop.BusinessLayer.Globalization;
    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.Modules;

    /// <summary>
    /// Built from a ServerFileRemover, whose connection string and application path it copies, so
    /// it needs no web request to resolve "~/" paths.
    /// </summary>
    internal class URLReferenceFileRemover : IURLReferenceFileRemover
    {
        #region Odstraneni souboru pouzivanych v URLReference objektu

        /// <summary>
        /// Application root, always ending in a backslash when not empty, because MapPath joins it
        /// to relative paths by plain string concatenation.
        /// </summary>
        protected string _AppPath;
        /// <summary>
        /// One log file shared by all instances; it is created by the first constructor call and
        /// lives for the process.
        /// </summary>
        private static FileLog _fileLog;
        private static object _locker = new object();

        #region DB Connection string

        /// <summary>
        /// Used only to create _dbEngine when it is first needed.
        /// </summary>
        private string _DBConnectionString;

        #endregion

        #region Priznak zakazu odmazavani (v WebConfigu)

        /// <summary>
        /// Null until Disabled is first read, after which the config value stays cached.
        /// </summary>
        private static bool? _disabled = null;
        /// <summary>
        /// When true, both RemoveFiles and RemoveFile return false before touching any file or the
        /// database.
        /// </summary>
        private static bool Disabled
        {
            get
            {
                if (!_disabled.HasValue)
                    _disabled = URLReferenceFileRemover.getWebConfigValue("Disabled");

                return _disabled.Value;
            }
        }

        /// <summary>
        /// Reads the appSettings key "ServerFileRemover.UrlReference." plus name, passing false as
        /// the fallback, so a missing key leaves removal enabled.
        /// </summary>
        public static bool getWebConfigValue(string name)
        {
            return StaticFunctions.ConvertToBool(WebConfigurationManager.AppSettings["ServerFileRemover.UrlReference." + name], false);
        }
        #endregion

        #region Priznak ukladani souboru do DB
        /// <summary>
        /// Static cache of whether the insert procedure exists; the database is queried once and
        /// every later instance reuses the answer.
        /// </summary>
        private static bool? _procExists = null;
        /// <summary>
        /// Created lazily by insertIntoTable or getExistsDBObject, whichever runs first, and then
        /// reused by this instance.
        /// </summary>
        private DBEngine _dbEngine = null;
        #endregion

        /// <summary>
        /// Does nothing when the shared log was not created.
        /// </summary>
        protected void log(string message)
        {
            if (_fileLog != null)
                _fileLog.Write(message);
        }

        /// <summary>
        /// The log path is built from the normalized _AppPath, so the trailing backslash must be
        /// added before the log is created.
        /// </summary>
        public URLReferenceFileRemover(ServerFileRemover mainRemover)
        {
            this._DBConnectionString = mainRemover.DBConnectionString;
            this._AppPath = mainRemover.AppPath;

            // Example: "C:\Shop" becomes "C:\Shop\", so that "~/files/x" later maps to
            // "C:\Shop\files\x" and not "C:\Shopfiles\x".
            if (!string.IsNullOrEmpty(this._AppPath) && !this._AppPath.EndsWith("\\"))
                this._AppPath += "\\";

            if (_fileLog == null)
            {
                lock (_locker)
                {
                    // Writes to Logs\ServerFileRemover.log under the application root.
                    _fileLog = new FileLog(Path.Combine(this._AppPath, "Logs", "ServerFileRemover.log"), 5000, LoggingPriority.LOW, FileLog.DEF_MAX_LOG_SIZE);
                    _fileLog.MaxCachedLines = 20;
                }
            }
        }

        public bool RemoveFiles(BaseBusinessObject owner)
        { return this.RemoveFiles(owner, string.Empty); }

        /// <summary>
        /// Returns true only when at least one file was deleted or queued in the database; other
        /// owner types, NewsMarket references, protected references and a disabled remover all give
        /// false.
        /// </summary>
        public bool RemoveFiles(BaseBusinessObject owner, string Reason)
        {
            if (owner is URLReference)
            {
                URLReference reference = owner as URLReference;

                if (Disabled)
                {
                    this.log("UrlReferenceFileRemover: RemoveFiles for " + reference.Guid + " - deleting disabled. Called by reason: " + Reason);
                    return false;
                }

                int deleted = 0;
                int inserted = 0;

                // Lower-cased absolute paths used by the holder's other references; any path found
                // here is left alone.
                Dictionary<string, bool> otherFiles = new Dictionary<string, bool>();
                // Case-insensitive set of the directories of deleted files; only entries under a
                // "\files\" folder are collected.
                Dictionary<string, bool> dirDictionary = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);

                // Root that is cut from each path before it is stored, so the database gets a path
                // relative to Files.
                string filesDir = Path.Combine(this._AppPath, "Files");

                this.log("UrlReferenceFileRemover: called RemoveFiles for " + reference.Guid + ", reason: " + Reason);

                if (!reference.Protected)
                {
                    // V jake ISObject je reference pouzita?
                    ISObjectBase holder = reference.Owner;
                    // Nactu si vsechny cesty k souborum, na ktere ukazuji ostatni reference stejneho objektu.
                    // Ty musim vynechat pri DELETE a nevolat s nimi File.Delete()
                    otherFiles = this.loadOtherFiles(reference, holder);

                    URLReference.EnumUrlReferenceType referenceType = (URLReference.EnumUrlReferenceType)reference.ReferenceType;
                    // NewsMarket references have no local files here, so nothing is deleted or
                    // queued for them.
                    if (referenceType != URLReference.EnumUrlReferenceType.NewsMarket)
                    {
                        // Zjistim fyzicke umisteni referencovaneho souboru
                        string[] otherPaths = this.GetUrlReferencePaths(holder, reference);

                        // Projdu cesty aktualni reference
                        foreach (string filePath in otherPaths)
                        {
                            // Keys are lower-cased, so the lookup must lower-case too; otherwise
                            // "A.PDF" and "a.pdf" would not match.
                            if (!otherFiles.ContainsKey(filePath.ToLower()))
                            {
                                // Nejedna se o stejnojmennou cestu k nejakemu jinemu referencnimu souboru. Najety soubor tedy muzu smazat.
                                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                                {
                                    string fileName = filePath;
                                    // Example: with filesDir "C:\Shop\Files", the path
                                    // "C:\Shop\Files\12\a.pdf" is stored as "12\a.pdf"; a path
                                    // outside that root is stored whole.
                                    if (fileName.ToLower().StartsWith(filesDir.ToLower()))
                                    {
                                        // smazu cestu k Files
                                        fileName = fileName.Substring(filesDir.Length);

                                        // smazu lomitko
                                        if (fileName.StartsWith("\\"))
                                            fileName = fileName.Substring(1);
                                    }

                                    // False means no procedure exists, and only in that case is
                                    // the file removed from disk.
                                    bool ok = this.insertIntoTable(reference, fileName, Reason);

                                    if (!ok)
                                    {
                                        // Smazu soubor fyzicky
                                        File.Delete(filePath);
                                        deleted++;

                                        string dirPath = Path.GetDirectoryName(filePath);

                                        // The directory is recorded only when it lies below a
                                        // folder named files, matched case-insensitively with
                                        // separators on both sides.
                                        if (dirPath.ToLower().Contains("\\files\\"))
                                        {
                                            if (!dirDictionary.ContainsKey(dirPath))
                                                dirDictionary.Add(dirPath, true);
                                        }

                                        this.log("UrlReferenceFileRemover: deleted file: " + filePath + ", reason: " + Reason);
                                    }
                                    else
                                    {
                                        this.log("UrlReferenceFileRemover: added to DB file: " + filePath + ", reason: " + Reason);
                                        inserted++;
                                    }
                                }

                                this.log("UrlReferenceFileRemover: deleted file: " + filePath + ", reason: " + Reason);
                            }
                            else
                                this.log("UrlReferenceFileRemover: cannot delete file: " + filePath + ", it is used in another UrlReference");
                        }
                    }
                }
                else
                {
                    this.log("UrlReferenceFileRemover: deleting protected files prohibited, file: " + reference.URLAddress);
                }

                // A file that is skipped because it is shared or missing counts toward neither
                // total.
                return deleted > 0 || inserted > 0;
            }

            // Reached only when owner is not a URLReference.
            return false;
        }

        #region Logging do databaze

        // Zapise soubor do DB k pozdejsimu odmazani, pokud existuje prislusna procedura.
        private bool insertIntoTable(URLReference urlRef, string file, string reason)
        {
            // The first call on any instance runs the existence query, and from then on the cached
            // answer decides.
            if (!_procExists.HasValue)
                _procExists = this.getExistsDBObject("dbo.sp_insert_FileRemove_UrlReference");

            // When the procedure exists, the file stays on disk and is only recorded with its
            // reference id, holder id, guid, relative path and reason.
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

                // The existence check uses "dbo." but the call uses the bare name, so it resolves
                // through the connection user's default schema.
                this._dbEngine.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "sp_insert_FileRemove_UrlReference", spParams.ToArray());

                // True even though no file was deleted, which makes the caller count it as
                // inserted and skip File.Delete.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when OBJECT_ID finds the named object; the query selects 1 or 0 and
        /// Convert.ToBoolean maps that to true or false.
        /// </summary>
        private bool getExistsDBObject(string name)
        {
            string query  = "if OBJECT_ID(@name) IS NOT NULL select 1 else select 0";

            if (this._dbEngine == null)
                this._dbEngine = new DBEngine(this._DBConnectionString);

            System.Data.SqlClient.SqlParameter[] queryParams = new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@name", name) };
            bool ok = Convert.ToBoolean(this._dbEngine.ExecuteScalar(System.Data.CommandType.Text, query, queryParams));

            return ok;
        }

        #endregion

        /// <summary>
        /// Builds a set of the lower-cased paths of every other reference on holder, matched by
        /// PrimaryKey, and skips NewsMarket ones; a null holder gives an empty set.
        /// </summary>
        private Dictionary<string, bool> loadOtherFiles(URLReference urlRef, ISObjectBase holder)
        {
            Dictionary<string, bool> dictionary = new Dictionary<string, bool>();

            if (holder != null)
            {
                URLReferenceCollection urlRefs = holder.AllUrlReferences;
                for (int i = 0; i < urlRefs.Count; i++)
                {
                    URLReference reference = urlRefs[i];

                    // Referenci s mym primary Key bych zaradit nemel
                    if (reference.PrimaryKey != urlRef.PrimaryKey)
                    {
                        URLReference.EnumUrlReferenceType referenceType = (URLReference.EnumUrlReferenceType)reference.ReferenceType;

                        if (referenceType != URLReference.EnumUrlReferenceType.NewsMarket)
                        {
                            // Zjistim fyzicke umisteni referencovaneho souboru
                            string[] paths = this.GetUrlReferencePaths(holder, reference);
                            // Duplicates across references are added once, because Dictionary.Add
                            // would throw on a repeated key.
                            foreach (string str in paths)
                                if (!dictionary.ContainsKey(str.ToLower()))
                                    dictionary.Add(str.ToLower(), true);
                        }
                    }
                }
            }

            return dictionary;
        }


        /// <summary>
        /// Deletes the exact file given, without the shared-file check that RemoveFiles makes, and
        /// then removes its directory if that directory is left with no files.
        /// </summary>
        public bool RemoveFile(URLReference reference, string fileName)
        {
            bool result = false;

            URLReference.EnumUrlReferenceType referenceType = (URLReference.EnumUrlReferenceType)reference.ReferenceType;
            // NewsMarket references return false at once, before the Disabled and Protected checks
            // are made.
            if (referenceType != URLReference.EnumUrlReferenceType.NewsMarket)
            {
                if (Disabled)
                {
                    this.log("UrlReferenceFileRemover: RemoveFile - deleting disabled, fileName: " + fileName);
                    return false;
                }

                if (reference.Protected)
                {
                    this.log("UrlReferenceFileRemover: RemoveFile - deleting protected files prohibited, fileName: " + fileName);
                    return false;
                }

                int deleted = 0;
                Dictionary<string, bool> dirDictionary = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);

                string[] paths = this.GetUrlReferencePaths(reference.Owner, reference);
                string file = fileName;

                // An empty name or a file that does not exist leaves result false and deletes
                // nothing.
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    File.Delete(file);
                    deleted++;
                    result = true;

                    string dirPath = Path.GetDirectoryName(file);

                    if (dirPath.ToLower().Contains("\\files\\"))
                    {
                        if (!dirDictionary.ContainsKey(dirPath))
                            dirDictionary.Add(dirPath, true);
                    }

                    this.log("UrlReferenceFileRemover: RemoveFile - deleted file: " + file);
                }

                // Holds at most the one directory of the file just deleted.
                if (dirDictionary.Count > 0)
                {
                    foreach (string dir in dirDictionary.Keys)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(dir);
                        // Only files are counted, so a directory that holds only subdirectories
                        // still counts as empty here.
                        FileInfo[] files = dirInfo.GetFiles();

                        if (files.Length == 0)
                        {
                            Directory.Delete(dir);
                            this.log("UrlReferenceFileRemover: deleted dir: " + dir);
                        }
                    }
                }
            }

            return result;
        }

        #region Metody z URLReference.cs pro hledani cest

        /// <summary>
        /// Example: with _AppPath "C:\Shop\", "~/files/12/a.pdf" gives "C:\Shop\files\12\a.pdf".
        /// Without an app path it falls back to Server.MapPath in a live request, and otherwise it
        /// returns an empty string.
        /// </summary>
        protected string MapPath(string url)
        {
            // zkusim podle AppPath, pokud se zarazka spousti mimo web server
            if (!string.IsNullOrEmpty(this._AppPath) && url.StartsWith("~/"))
            {
                string absolutePath = this._AppPath + url.Substring(2).Replace("/", "\\");
                return absolutePath;
            }
            else if ((url.StartsWith("http:")) || (url.StartsWith("https:")))
                return string.Empty; // adresy k souborum na webu odmazavat nebudu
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
            // With no holder, the raw path is returned unmapped and unchecked.
            if (Owner == null)
                return path;

            string result = string.Empty;

            // An empty string means "no local file", and GetUrlReferencePaths drops such entries.
            if (string.IsNullOrEmpty(path) || path.ToLower().StartsWith("http:") || path.ToLower().StartsWith("https:"))
                return string.Empty;

            if (path.ToLower().StartsWith("c:\\"))
                return string.Empty;

            string folder;
            // Shared file icons map to the layout folder and not to the holder's files folder.
            // Example: "layout\img\fileicons\pdf.png" becomes "~/layout/img/fileicons/pdf.png".
            if (!string.IsNullOrEmpty(path) && path.ToLower().StartsWith("layout\\img\\fileicons\\"))
            {
                result = "~/" + path.Replace('\\', '/');
                folder = "~/layout/img/fileicons";
            }
            else
            {
                // Example: ReferID "12" and path "a.pdf" give "~/files/12/a.pdf", which must stay
                // within "~/files/12".
                result = UrlPath.Combine("~/", "files", Owner.ReferID, path);
                folder = "~/files/" + Owner.ReferID;
            }

            // Any exception while mapping or checking the path gives an empty string, so that
            // entry is skipped and no exception reaches the caller.
            try
            {
                string absolutePath = this.MapPath(result);
                // Rejects paths whose ".." segments lead out of the holder's folder; a path the
                // folder check rejects is never deleted or queued.
                if (!isInsideFolder(absolutePath, this.MapPath(folder)))
                    return string.Empty;
                return absolutePath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ziskani v pripade, ze nenazany ISObject
        /// </summary>
        private string GetPublicLangReferencePath(ISObjectBase Owner, string langCode, string path)
        {
            // Same rules as GetPublicReferencePath, except that the folder name carries the
            // language code.
            if (Owner == null)
                return path;

            string result = string.Empty;

            if (string.IsNullOrEmpty(path) || path.ToLower().StartsWith("http:") || path.ToLower().StartsWith("https:"))
                // adresy souboru na vzdalene cesty
                return string.Empty;

            if (path.ToLower().StartsWith("c:\\"))
                // absolutni cesty na C:\ nelze dohledat
                return string.Empty;

            string folder;
            if (!string.IsNullOrEmpty(path) && path.ToLower().StartsWith("layout\\img\\fileicons\\"))
            {
                result = "~/" + path.Replace('\\', '/');
                folder = "~/layout/img/fileicons";
            }
            else
            {
                // Example: ReferID "12" with language "cs" gives "~/files/12_cs/a.pdf".
                result = UrlPath.Combine("~/", "files", Owner.ReferID + "_" + langCode, path);
                folder = "~/files/" + Owner.ReferID + "_" + langCode;
            }

            try
            {
                string absolutePath = this.MapPath(result);
                if (!isInsideFolder(absolutePath, this.MapPath(folder)))
                    return string.Empty;
                return absolutePath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Both values are normalized with Path.GetFullPath, so ".." segments are resolved before
        /// the prefix compare. A missing or empty value counts as outside.
        /// </summary>
        private static bool isInsideFolder(string path, string folder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder))
                return false;

            // The trailing separator stops "C:\Shop\files\12" from matching a sibling such as
            // "C:\Shop\files\120\x".
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Ziskani v pripade, ze nenazany ISObject
        /// </summary>
        private string GetProtectedReferencePath(ISObjectBase Owner, string path)
        {
            // Unlike the public builders, this one has no scheme, drive or folder checks and no
            // exception handling.
            if (Owner == null)
                return path;

            string result = string.Empty;

            // Example: ReferID "12" and address "a.pdf" give "~/protectedfiles/12/a.pdf".
            result = UrlPath.Combine("~/", "protectedfiles", Owner.ReferID, path);

            string absolutePath = this.MapPath(result);
            return absolutePath;
        }

        /// <summary>
        /// Returns absolute paths for every file the reference points to; the same mapping is used
        /// for the current reference and for the others, so the two sets can be compared.
        /// </summary>
        private string[] GetUrlReferencePaths(ISObjectBase holder, URLReference reference)
        {
            // A protected reference always yields exactly one entry, built from its URLAddress,
            // and that entry may be empty.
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

                    // FileList holds several names separated by semicolons. Example: "a.pdf;b.pdf"
                    // gives two paths, and an empty segment from a trailing ";" gives an empty
                    // path that is dropped.
                    string[] list = reference.FileList.Split(new char[] { ';' });
                    foreach (string str in list)
                    {
                        string filePath = this.GetPublicReferencePath(holder, str);
                        if (!string.IsNullOrEmpty(filePath))
                            paths.Add(filePath);
                    }

                    return paths.ToArray();
                }
                else
                {
                    List<string> paths = new List<string>();
                    // Language-dependent references collect files from every language attribute,
                    // each under its own language folder.
                    for (int i = 0; i < reference.URLReferenceLangAttrs.Count; i++)
                    {
                        URLReferenceLangAttrs langAttr = reference.URLReferenceLangAttrs[i];

                        // Attributes with no file list add nothing.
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
        #endregion

        #endregion
    }
}
