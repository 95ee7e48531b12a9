/*
 * Extracts img tags from the holder object's HTML descriptions, stores the local image files they
 * point to in the SQL file system, and keeps a semicolon-separated file list for each language on
 * the object's URL reference. ParseAndSaveImages parses the HTML and rewrites relative img src
 * values to a Files/<ReferID>_<ExternalID>/ path. It then uploads new files, updates the list and
 * can delete files that are no longer listed. The other public methods read that same list back,
 * either to export stored files to a directory, to build picture paths, or to compare snapshots
 * across languages and delete files that are gone. Each stored file is keyed by a sublevel number
 * that UrlReferenceControl.CreateItemIndentityForLang computes from the reference, a language and
 * the file name without extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using System.IO;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.FileLog;
using Attribute = Quaretix.InShop.Modules.HtmlParser.HtmlDoc.Attribute;

namespace Quaretix.InShop.Designer.UrlReferences
{
    /// <summary>
    /// Bound to one holder object and one active language; every method without a language
    /// parameter works on the language given to the constructor.
    /// </summary>
    public class HtmlImageHelper
    {
        private ISObjectBase _holder;
        private int _sublevel;        
        /// <summary>
        /// One instance is reused by every save, export and delete step, and this class calls Clear
        /// before each LoadFilesFromLevel.
        /// </summary>
        private SQLFileSystem sqlFileSystem;
        private DesignerInfrastructure _infrastructure;
        private Language activeLanguage;
        /// <summary>
        /// Optional; when null, debug writes nothing.
        /// </summary>
        private FileLog _fileLog = null;

        /// <summary>
        /// Without a log, every debug call in this class does nothing.
        /// </summary>
        public HtmlImageHelper(ISObjectBase holder, DesignerInfrastructure infrastructure, Language activeLanguage)
            :
            this(holder, infrastructure, activeLanguage, null)
        {
        }

        public HtmlImageHelper(ISObjectBase holder, DesignerInfrastructure infrastructure, Language activeLanguage, FileLog fileLog)
        {
            _holder = holder;
            _infrastructure = infrastructure;
            // Needs infrastructure to be non-null, because its DbEngine is read here.
            sqlFileSystem = new SQLFileSystem(infrastructure.DbEngine);
            this.activeLanguage = activeLanguage;
            _fileLog = fileLog;
        }

        /// <summary>
        /// Returns the HTML with its img src values rewritten, or htmlSource unchanged when it has
        /// no relative img with a src. refType picks the description reference, and onlyBody is
        /// passed on to getSource. insertedFiles receives the IDs of SQL files created by this
        /// call; it is created only when at least one file is added and it is still null.
        /// deleteUnused removes stored files whose names dropped out of this language's list.
        /// </summary>
        public string ParseAndSaveImages(URLReference.EnumUrlReferenceType refType, string htmlSource, bool onlyBody, ref List<Guid> insertedFiles, bool deleteUnused)
        {
            debug("ParseAndSaveImages: htmlSource=" + htmlSource);
            debug("--------------------------");
            HtmlParser parser = new HtmlParser();
            HtmlDocument pageDoc = parser.parse(htmlSource);
            // With both flags true, only images whose src is not absolute are returned, and their
            // src is rewritten inside pageDoc as a side effect.
            List<ImgFileInfo> imgList = retrieveImageList(pageDoc, true, true);

            // nacist si filelist z DB:
            List<string> prevFileList = null;
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);
            if(urlReference == null)
            {
                // A new reference is created only when there are images, so HTML without images
                // never adds an empty description reference.
                if (imgList.Count > 0)
                {
                    urlReference = _holder.ISObject.AddNewDescriptionFile();
                    urlReference.ReferenceType = (short)refType;
                    // The file list is kept per language, which is why the lookups below go
                    // through FindAttrsByLang.
                    urlReference.LangInDependent = false;
                }
            }
            else 
            {
                // prevFileList stays null when this language has no entry or an empty list, and
                // then every image counts as added.
                URLReferenceLangAttrs langUrl = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                if (langUrl != null && !String.IsNullOrEmpty(langUrl.FileList))
                    prevFileList = langUrl.FileList.Split(';').ToList();
            }

            if (urlReference != null)
            {
                // Compares by file name only, for example previous a.png;b.png with images a.png
                // and c.png gives just c.png to upload.
                List<ImgFileInfo> addedFiles = getAddedFiles(imgList, prevFileList);
                debug("..ParseAndSaveImages: addedFiles.Count=" + addedFiles.Count.ToString());
                if (addedFiles.Count > 0)
                {
                    if (insertedFiles == null)
                        insertedFiles = new List<Guid>();

                    foreach (ImgFileInfo addedFile in addedFiles)
                    {
                        debug("..ParseAndSaveImages: adding file: " + addedFile.fileName);
                        // Images whose path does not exist on disk are skipped here but are still
                        // written to the file list further down.
                        if (!File.Exists(addedFile.localPath))
                            continue;
                        string fileName = Path.GetFileNameWithoutExtension(addedFile.fileName);
                        // The extension is not part of the key passed in, so the sublevel depends
                        // on the reference, the active language and the bare name.
                        int subLevel = getSublevel(urlReference, fileName);
                        // ulozit soubor:
                        sqlFileSystem.Clear();
                        sqlFileSystem.LoadFilesFromLevel(SQLLevels.UrlReferenceLangAttrs, subLevel);
                        SQLFile sqlFile = sqlFileSystem.GetFileBySubLevel(subLevel);
                        // A new record is created only when none exists for this sublevel; an
                        // existing one is reused, and in both cases its data is replaced from
                        // disk.
                        if (sqlFile == null)
                        {
                            debug("sqlFile not found in DB for indentity: " + subLevel);
                            sqlFile = sqlFileSystem.CreateFile(fileName, Path.GetExtension(addedFile.fileName),
                                addedFile.localPath, SQLLevels.UrlReferenceLangAttrs, subLevel, urlReference.IDURLReference, _holder.ISObject.IDISObjectType);
                            insertedFiles.Add(sqlFile.ID);
                        }
                        else 
                        {                            
                            debug("sqlFile found in DB for indentity: " + subLevel);
                        }

                        debug("ParseAndSaveImages: sqlFile.AssignDataFromFile(" + addedFile.localPath + ")");
                        sqlFile.AssignDataFromFile(addedFile.localPath);
                        // Changes are applied once per file, so files already saved stay stored if
                        // a later one throws.
                        sqlFileSystem.ApplyChanges();
                    }
                }

                // Built from every relative image in document order, including files skipped above
                // and repeated names.
                List<string> fileList = getFilelist(imgList);
                debug("..ParseAndSaveImages: fileList=" + String.Join(";", fileList));
                URLReferenceLangAttrs langUrl = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                // An entry is created only for a non-empty list, so a language with no images and
                // no entry gets none.
                if (langUrl == null && fileList != null && fileList.Count > 0)
                    langUrl = urlReference.AddURLReferenceLangAttrs(activeLanguage);
                if (langUrl != null)
                {
                    // An empty list joins to an empty string, which clears a list stored earlier.
                    langUrl.FileList = String.Join(";", fileList);
                    debug("..ParseAndSaveImages: aktualizuji langUrl.fileList=" + langUrl.FileList);
                }
                else 
                {
                    debug("..ParseAndSaveImages: langUrl is NULL!");
                }

                // vymazat cisty DB soubor, na ktery je odkazano v puvodnim kodu 
                if (deleteUnused && prevFileList != null)
                {
                    // Each old name missing from the new list has its stored file deleted at once,
                    // using the same name-to-sublevel key used when saving; previous a.png;b.png
                    // and new a.png deletes b.png.
                    foreach (string oldFile in prevFileList)
                    {
                        int idx = fileList.IndexOf(oldFile);
                        if (idx == -1)
                        {                            
                            debug("..ParseAndSaveImages: mazu stary soubor: " + oldFile);
                            string fileName = Path.GetFileNameWithoutExtension(oldFile);
                            int subLevel = getSublevel(urlReference, fileName);
                            sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferenceLangAttrs, subLevel);
                        }
                    }
                }
            }

            // Reached even after the deletions above; the original text is returned instead of
            // being regenerated from the parsed document.
            if (imgList.Count == 0)
            {
                debug("ParseAndSaveImages returns=" + htmlSource);
                debug("--------------------------");
                return htmlSource; // nenalezl zadne img - neni co menit
            }

            pageDoc.XhtmlStrict = true;
            // The regenerated source carries the src values rewritten by retrieveImageList.
            string result = pageDoc.getSource(onlyBody);
            debug("ParseAndSaveImages returns=" + result);
            debug("--------------------------");
            return result;

        }

        /// <summary>
        /// Exports both the Description and the EnhancedDescription images for the active language.
        /// </summary>
        public void SaveImagesToDir(string rootDir)
        {
            SaveImagesToDir(rootDir, URLReference.EnumUrlReferenceType.Description);
            SaveImagesToDir(rootDir, URLReference.EnumUrlReferenceType.EnhancedDescription);
        }

        /// <summary>
        /// Writes every listed file of one reference type for the active language. Any exception
        /// stops the export and is not passed to the caller.
        /// </summary>
        private void SaveImagesToDir(string rootDir, URLReference.EnumUrlReferenceType refType)
        {
            try
            {
                URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);
                if (urlReference != null)
                {
                    URLReferenceLangAttrs urlLangAttr = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                    if (urlLangAttr != null)
                    {
                        if (!String.IsNullOrEmpty(urlLangAttr.FileList))
                        {
                            // Uses the same Files/<ReferID>_<ExternalID> layout as the src values
                            // written by getImgFileInfo, placed under rootDir.
                            string dir = Path.Combine(rootDir, Path.Combine("Files", _holder.ReferID + "_" + urlLangAttr.Language.ISObject.ExternalID));
                            if (!Directory.Exists(dir))
                                Directory.CreateDirectory(dir);

                            string[] fileList = urlLangAttr.FileList.Split(';');
                            foreach (string file in fileList)
                            {
                                string fileName = Path.GetFileNameWithoutExtension(file);
                                int subLevel = getSublevel(urlReference, fileName);
                                sqlFileSystem.Clear();
                                sqlFileSystem.LoadFilesFromLevel(SQLLevels.UrlReferenceLangAttrs, subLevel);
                                // Each file loaded for the sublevel is written under the listed
                                // name, and FileMode.Create overwrites an existing file.
                                foreach (SQLFile sqlFile in sqlFileSystem.Files)
                                {
                                    string fn = Path.Combine(dir, file);
                                    using (FileStream fs = new FileStream(fn, FileMode.Create))
                                    {
                                        sqlFile.WriteDataToStream(fs);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }

        }

        public List<string> GetDescriptionPictures()
        {
            return GetPictures(URLReference.EnumUrlReferenceType.Description);
        }

        public List<string> GetEnhancedDescriptionPictures()
        {
            return GetPictures(URLReference.EnumUrlReferenceType.EnhancedDescription);
        }

        private List<string> GetPictures(URLReference.EnumUrlReferenceType refType)
        {            
            return GetPictures(refType, activeLanguage);
        }

        /// <summary>
        /// Turns each listed name into Files\&lt;ReferID&gt;_&lt;ExternalID&gt;\&lt;name&gt;, for
        /// example ReferID 7, ExternalID "en" and a.png give Files\7_en\a.png. Returns null when
        /// there is no reference, no entry for the language or an empty list.
        /// </summary>
        private List<string> GetPictures(URLReference.EnumUrlReferenceType refType, Language lang)
        {
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);
            if (urlReference != null)
            {
                URLReferenceLangAttrs urlLang = urlReference.URLReferenceLangAttrs.FindAttrsByLang(lang);
                if (urlLang != null && !String.IsNullOrEmpty(urlLang.FileList))
                {
                    debug("GetPictures: FileList=" + urlLang.FileList);
                    List<string> fileList = urlLang.FileList.Split(';').ToList();
                    for (int i = 0; i < fileList.Count; i++)
                    {
                        string fileName = fileList[i];
                        string url = "Files\\" + _holder.ReferID + "_" + lang.ISObject.ExternalID + "\\" + fileName;
                        debug("..GetPictures: url=" + url);
                        fileList[i] = url;
                    }
                    return fileList;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects (language ID, bare file name) pairs for every given language; Path.GetFileName
        /// strips the Files\ prefix added by GetPictures. The result is empty when no language has
        /// pictures.
        /// </summary>
        public List<KeyValuePair<int, string>> getDescriptionFiles(URLReference.EnumUrlReferenceType refType, List<Language> allLanguages)
        {
            List<KeyValuePair<int, string>> ret = new List<KeyValuePair<int, string>>();
            foreach (Language lang in allLanguages)
            {
                List<string> pics = GetPictures(refType, lang);
                if (pics != null)
                {
                    foreach (string pic in pics)
                    {
                        ret.Add(new KeyValuePair<int, string>(lang.IDLanguage, Path.GetFileName(pic)));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Compares snapshots taken earlier with getDescriptionFiles against the current lists and
        /// deletes stored files whose (language, name) pair has gone. It then replaces each
        /// snapshot with the current list, so the next call compares against this state. A null or
        /// empty snapshot is skipped. A snapshot whose reference no longer exists is cleared
        /// without deleting anything.
        /// </summary>
        public void RemoveUnusedDescriptionImages(ref List<KeyValuePair<int, string>> prevDescriptionImages, 
            ref List<KeyValuePair<int, string>> prevEnhDescriptionImages, List<Language> allLanguages)
        {
            if (prevDescriptionImages != null && prevDescriptionImages.Count > 0)
            {
                URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.Description);
                if (urlReference != null)
                {
                    List<KeyValuePair<int, string>> descFiles = getDescriptionFiles(URLReference.EnumUrlReferenceType.Description, allLanguages);
                    foreach (KeyValuePair<int, string> pair in prevDescriptionImages)
                    {
                        Language lang = _infrastructure.BusinessCore.GetLanguage(pair.Key);
                        // KeyValuePair equality compares both language ID and name, so a name
                        // still used only in another language is still deleted for this one.
                        int idx = descFiles.IndexOf(pair);
                        if (idx == -1)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(pair.Value);
                            // The key is built with the pair's language rather than the active
                            // one, matching the language under which that file was saved.
                            int subLevel = UrlReferenceControl.CreateItemIndentityForLang(urlReference, lang, fileName);
                            sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferenceLangAttrs, subLevel);
                        }
                    }
                    prevDescriptionImages = descFiles; // po mazani si nahrat aktualni seznam
                }
                else
                    prevDescriptionImages.Clear();
            }

            if (prevEnhDescriptionImages != null && prevEnhDescriptionImages.Count > 0)
            {
                URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.EnhancedDescription);
                if (urlReference != null)
                {
                    List<KeyValuePair<int, string>> enhFiles = getDescriptionFiles(URLReference.EnumUrlReferenceType.EnhancedDescription, allLanguages);
                    foreach (KeyValuePair<int, string> pair in prevEnhDescriptionImages)
                    {
                        Language lang = _infrastructure.BusinessCore.GetLanguage(pair.Key);
                        int idx = enhFiles.IndexOf(pair);
                        if (idx == -1)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(pair.Value);
                            int subLevel = UrlReferenceControl.CreateItemIndentityForLang(urlReference, lang, fileName);
                            sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferenceLangAttrs, subLevel);
                        }
                    }
                    // Same steps as for Description, applied to the EnhancedDescription reference
                    // and snapshot.
                    prevEnhDescriptionImages = enhFiles; // po mazani si nahrat aktualni seznam
                }
                else
                    prevEnhDescriptionImages.Clear();
            }
        }

        /// <summary>
        /// Always keys by the active language; the cross-language code calls
        /// CreateItemIndentityForLang directly instead.
        /// </summary>
        private int getSublevel(URLReference urlReference, string url)
        {
            return UrlReferenceControl.CreateItemIndentityForLang(urlReference, activeLanguage, url);
        }

        /// <summary>
        /// Matching is exact and case-sensitive on file names. When there is no previous list, the
        /// input list itself is returned rather than a copy.
        /// </summary>
        private List<ImgFileInfo> getAddedFiles(List<ImgFileInfo> list, List<string> prevFileList)
        {
            if (prevFileList == null || prevFileList.Count == 0)
                return list;

            List<ImgFileInfo> addedFiles = new List<ImgFileInfo>();
            foreach (ImgFileInfo info in list)
            {
                int idx = prevFileList.IndexOf(info.fileName);
                if (idx == -1)
                    addedFiles.Add(info);
            }

            return addedFiles;
        }

        private List<string> getFilelist(List<ImgFileInfo> imgList)
        {
            List<string> ret = new List<string>();
            foreach (ImgFileInfo info in imgList)            
                ret.Add(info.fileName);

            return ret;
        }

        //===============================================================================================
        #region HTML img tags Parsing

        private class ImgFileInfo
        {
            public string fileName; // nazev souboru
            /// <summary>
            /// Null for absolute URLs; for relative ones it is set even when no such file exists.
            /// </summary>
            public string localPath; // umisteni na disku, pokud se jedna o nelokalni url o local me je null
            /// <summary>
            /// For an existing local file, the Files/... path written into src; otherwise it equals
            /// originalUrl.
            /// </summary>
            public string url; // url na zdroj
            public string originalUrl; // url na zdroj, nahrazena v HTML kodu
            /// <summary>
            /// Parsed from the width and height attributes; 0 when missing or not numeric.
            /// </summary>
            public int width;
            public int height;
            public bool isAbsoluteUrl = false;
        }

        /// <summary>
        /// Returns nothing unless replaceSrc is set. Tags without src give a null fileInfo and are
        /// dropped. With onlyRelative set, absolute images are left out of the result.
        /// </summary>
        private List<ImgFileInfo> retrieveImageList(HtmlDocument doc, bool onlyRelative, bool replaceSrc)
        {
            HtmlNodeList list = doc.SelectTags("img");
            debug("retrieveImageList:");
            List<ImgFileInfo> ret = new List<ImgFileInfo>();
            foreach (HtmlNode node in list)
            {
                HtmlTag imgTag = (HtmlTag)node;
                ImgFileInfo fileInfo = getImgFileInfo(imgTag);
                if (fileInfo != null)
                {
                    debug("..fileInfo.originalUrl=" + fileInfo.originalUrl);
                    debug("..fileInfo.url=" + fileInfo.url);
                    debug("..fileInfo.localPath=" + fileInfo.localPath);
                    debug("..fileInfo.isAbsoluteUrl=" + fileInfo.isAbsoluteUrl);
                }

                if (replaceSrc && fileInfo != null && (!fileInfo.isAbsoluteUrl || !onlyRelative))
                {
                    if (imgTag.hasAttribute("src"))
                    {
                        //upravit src img, aby byl odkazoval na ulozene umisteni SOUBORU                        
                        Attribute attr = imgTag.attributes["src"];
                        // Absolute URLs never get their src changed, even when onlyRelative is
                        // false and they are returned. A relative file that does not exist keeps
                        // its value, because its url equals originalUrl.
                        if (attr != null && !fileInfo.isAbsoluteUrl)
                            attr.value = fileInfo.url;
                        ret.Add(fileInfo);
                    }
                }
            }
            debug("retrieveImageList end");
            return ret;
        }

        private void debug(string msg)
        {
            if (_fileLog != null)
                _fileLog.Write(msg);
        }

        private string urlToLocalPath(string url)
        {
            if (url.StartsWith("about:"))
                url = url.Substring(6);

            if (!url.StartsWith("/") && !url.StartsWith("file:") && !url.StartsWith("http"))
                return url.Replace('/', Path.DirectorySeparatorChar); // nejedna se o URL, ale o jmeno souboru => predpokladame v aktualnim adresari na disku
            else if (url.StartsWith("file:"))
            {
                url = url.Substring(5);//odstranit file:
                //odstranit lomitka na zacatku :
                string path = url;
                while (path.StartsWith("/"))
                    path = path.Substring(1);
                //nahradit lomitka za zpetna lomitka :
                //dekodovat escape characs.
                return path.Replace('/', Path.DirectorySeparatorChar).Replace("%20"," ").Replace("%25","%");
            }
            else
                return url; // jine - protocol:// 
        }

        private bool isAbsUrl(string url)
        {
            if (url == null)
                return false;

            if (!url.ToLower().StartsWith("http://") && !url.ToLower().StartsWith("https://") && !url.StartsWith("/"))
                return false; // neni absolutni
            else
                return true; // absolutni
        }

        /// <summary>
        /// Returns null only when the tag has no src. For an absolute URL, fileName is the last
        /// path segment and nothing else is resolved. Otherwise the path is resolved on disk, and
        /// only an existing file gets a new Files/&lt;ReferID&gt;_&lt;ExternalID&gt;/&lt;name&gt;
        /// url.
        /// </summary>
        private ImgFileInfo getImgFileInfo(HtmlTag imgTag)
        {
            ImgFileInfo ret = new ImgFileInfo();
            String src = imgTag.getAttribute("src");
            if (src == null)
                return null;
            ret.originalUrl = src;
            if (isAbsUrl(src))
            {// target je zdroj zadaný absolutní URL - staci ulozit, nemusi se upravovat
                ret.url = src;
                ret.isAbsoluteUrl = true;
                ret.fileName = Path.GetFileName(ret.url);
            }
            else
            {
                string filePath = urlToLocalPath(src);
                if (File.Exists(filePath))
                {
                    ret.localPath = filePath;
                    ret.url = "Files/" + _holder.ReferID + "_" + activeLanguage.ISObject.ExternalID + "/" + Path.GetFileName(ret.localPath);
                    ret.fileName = Path.GetFileName(ret.localPath);
                }
                else
                {
                    ret.localPath = filePath;
                    ret.url = ret.originalUrl;
                    ret.fileName = Path.GetFileName(ret.localPath);
                }
            }
            ret.width = asInteger(imgTag.getAttribute("width"));
            ret.height = asInteger(imgTag.getAttribute("height"));
            return ret;
        }

        /// <summary>
        /// Strips a trailing "px" and parses the rest, so "120px" gives 120, while "50%", "" and
        /// null give 0.
        /// </summary>
        private int asInteger(String value)
        {
            if (String.IsNullOrEmpty(value))
                return 0;
            if (value.EndsWith("px"))
            {
                value = value.Substring(0, value.Length - 2);
            }
            int ret = 0;
            Int32.TryParse(value, out ret);
            return ret;
        }
        #endregion
        //===============================================================================================

        public void DeleteLangAttrs(int IDLanguage)
        {
            // Removes the first entry for the language from the Description reference and then
            // from the EnhancedDescription reference. The break right after Remove stops the loop
            // before the shifted indexes matter, so only one entry per reference is removed.
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.Description);
            if (urlReference != null)
            {
                for (int i = 0; i < urlReference.URLReferenceLangAttrs.Count; i++)
                {
                    URLReferenceLangAttrs urlRefLang = urlReference.URLReferenceLangAttrs[i];
                    if (urlRefLang.IDLanguage == IDLanguage)
                    {
                        urlReference.URLReferenceLangAttrs.Remove(i);
                        break;
                    }
                }
            }

            urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.EnhancedDescription);
            if (urlReference != null)
            {
                for (int i = 0; i < urlReference.URLReferenceLangAttrs.Count; i++)
                {
                    URLReferenceLangAttrs urlRefLang = urlReference.URLReferenceLangAttrs[i];
                    if (urlRefLang.IDLanguage == IDLanguage)
                    {
                        urlReference.URLReferenceLangAttrs.Remove(i);
                        break;
                    }
                }
            }
        }
    }
}
