/*
 * Finds old-to-new friendly URL mappings by comparing snapshots of the friendly-name tree over
 * time, and stores them in the database so that lookups of outdated addresses can be resolved.
 * CreateContinuityURL hands the tree to a ContinuityIISThread, whose worker DoContinuity writes
 * the tree as JSON lines to a timestamped ".waiting" file. It then compares each older waiting
 * file, in name order, with the newest ".processed" file, and finally compares the in-memory tree
 * with the newest processed file. As files are consumed they are renamed to processed or
 * corrupted, and the found differences are written to a ".log" file beside each snapshot.
 * TryGetValueFromDB reads the stored mappings back for a given key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Web.Hosting;
using System.Threading;
using System.Net.NetworkInformation;
using System.Web.Script.Serialization;

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.FriendlyURL.ContinuityURL
{
    /// <summary>
    /// Zachovani URL pro zmenene Friendly URL.
    /// Po BackgroundCommandu se aktualni strom FriendlyNames ulozi do souboru a v IIS threadu se porovna
    /// s predchozim zpracovanym souborem. Zmeny (stara URL => nova URL pro objekt v konkretnim jazyce)
    /// se ulozi do databaze a pouziji se pri pozadavku na neplatnou adresu.
    /// Zaznamy starsi nez nastaveny pocet dnu se z databaze mazou.
    /// </summary>
    public class ContinuityURLItemsTree
    {
        /// <summary>
        /// The same settings object is passed to the worker thread, so DoContinuity's assignment of
        /// DebugLog is visible here and in TryGetValueFromDB.
        /// </summary>
        private ContinuityURLSettings _settings = null;
        private ContinuityIISThread _cThread = null;

        public ContinuityURLItemsTree(ContinuityURLSettings settings)
        {
            _settings = settings;
            // The thread calls DoContinuity with the argument given to Start, so only one
            // comparison run can be active at a time.
            _cThread = new ContinuityIISThread(_settings, new ContinuityIISThread.d_DoWork(DoContinuity));
        }

        /// <summary>
        /// Pokud je zadany parametr vypocitat kontinuitu (settings.Enabled = true) mohou se ulozit zaznamy do souboru
        /// a zaznamy do databaze pro pouziti pri pozadavku na neplatnou adresu
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (_settings == null || _settings.Enabled == false) return false;
                return true;
            }
        }

        /// <summary>
        /// Vola se po BackgroundCommandu pro aktualni strukturu FriendlyNames.
        /// Pokud IIS thread prave pracuje, volani se ignoruje.
        /// </summary>
        /// <param name="FriendlyNames">aktualni strom Friendly URL</param>
        internal void CreateContinuityURL(ItemsTree FriendlyNames, ThreadPriority Priority)
        {
            _cThread.Start(FriendlyNames, Priority);
        }


        /// <summary>
        /// DoContinuity spousti IIS thread. Aktualni strom se ulozi do noveho souboru s prefixem CDataTree_ v adresari zadanem v Settings.
        /// Nezpracovane soubory se postupne porovnaji s poslednim zpracovanym souborem a pokracovani mezi starou a novou adresou
        /// pro konkretni objekt v konkretnim jazyce se ulozi do databaze (zaznamy starsi nez Settings.TimeContinuity dnu se mazou).
        /// </summary>
        /// <param name="O">musi byt typu ItemsTree</param>
        /// <param name="Settings">Nastaveni modulu ContinuityURL</param>
        /// <param name="Stopped">Vraci true, pokud byl thread pozadan o ukonceni (napr. pri zastaveni IIS apl. poolu); prace se pak prerusi.</param>
        internal void DoContinuity(object O, ContinuityURLSettings Settings, ContinuityIISThread.d_Stopped Stopped)
        {
            // Wrong argument type or disabled settings end the run silently, before any file or
            // database work is done.
            if (O == null || !(O is ItemsTree) || Settings == null || Settings.Enabled == false) return;
 
            try
            {
                CreateDirectoryIfNotExist(Settings);
                // This must run before the first log write: later writes in this method and in
                // FindDifferencesInFileAndTree use Settings.DebugLog.
                CreateDebugLogIfNotExist(Settings); //Nastavi Settings.DebugLog

                Settings.DebugLog.Write("ContinuityURL.DoContinuity start", LoggingPriority.DETAILED_DEBUG);

                ItemsTree friendlyNames = O as ItemsTree;

                // CreateDBEngine returns null when no connection string is configured. The
                // connection is released in the inner finally block, or before each recursive call
                // below.
                DBEngine DB = CreateDBEngine("FriendlyUrl.ContinuityURL");
                try
                {
                    // Expired rows are removed on every run, before any new rows are inserted.
                    DeleteOlderContinuityInDB(DB);

                    // The date format runs from year down to second with fixed-width fields, so
                    // sorting file names by string also sorts the snapshots by time, which the
                    // Find methods rely on.
                    string file = Path.Combine(Settings.DirectoryPath, Settings.FileNamePrefix + DateTime.Now.ToString(Settings.FileNameDateFormat) + Settings.FileNameSuffixWhenNotProcessed);

                    FlushFriendlyNamesToFile(Settings, Stopped, file, friendlyNames);
                    // If a stop was requested while writing, FlushFriendlyNamesToFile has already
                    // deleted the partial file, so the run ends before any comparison.
                    if (Stopped()) return;

                    List<String> notProcessesfiles, processesfiles;
                    // The file just written is excluded from the waiting list; it is compared
                    // later from the in-memory tree. On the very first run nothing else exists, so
                    // both loops below are skipped and the new file stays waiting until the next
                    // run, when it becomes the baseline.
                    GetAndPrepareFiles(Settings, file, out notProcessesfiles, out processesfiles);

                    if (notProcessesfiles.Count() != 0)
                    {
                        // The list cannot be empty here: either processed files already existed,
                        // or GetAndPrepareFiles promoted one. Because the list is ordered newest
                        // first, First() is the newest baseline.
                        string processesfile = processesfiles.First();
                        
                        // Waiting files are taken oldest first, and each one that is read cleanly
                        // becomes the baseline for the next. Example: with baseline A and waiting
                        // files B and C, the comparisons are A→B and then B→C.
                        foreach (string notProcessesfile in notProcessesfiles)
                        {
                            bool CorruptedLastDataInNotProcessesFile, CorruptedLastDataInProcessesFile;
                            FindDifferencesInFiles(Settings, DB, Stopped, notProcessesfile, processesfile, out CorruptedLastDataInNotProcessesFile, out CorruptedLastDataInProcessesFile);

                            // A waiting file whose last line cannot be parsed, or that repeats a
                            // key, is renamed to corrupted; the baseline stays unchanged for the
                            // next waiting file.
                            if (CorruptedLastDataInNotProcessesFile)
                            {
                                MarkFileAsCorrupted(Settings, notProcessesfile);
                                if (Settings != null && Settings.DebugLog != null)
                                {
                                    Settings.DebugLog.Write("Error ContinuityURL.DoContinuity: File corrupted: " + notProcessesfile, LoggingPriority.ERROR);
                                }
                            }
                            else if (!CorruptedLastDataInProcessesFile)
                            {
                                // The waiting file is promoted only when both files were read
                                // cleanly. MarkFile returns its new path, which becomes the
                                // baseline.
                                processesfile = MarkFileAsProcessed(Settings, notProcessesfile);
                            }

                            // A baseline with a broken last line is renamed to corrupted, so it
                            // drops out of the processed list. The whole run then starts again on
                            // the remaining files. The connection is released first because the
                            // recursive call opens its own.
                            if (CorruptedLastDataInProcessesFile)
                            {
                                MarkFileAsCorrupted(Settings, processesfile);
                                if (Settings != null && Settings.DebugLog != null)
                                {
                                    Settings.DebugLog.Write("Error ContinuityURL.DoContinuity: File corrupted: " + processesfile, LoggingPriority.ERROR);
                                }

                                // file doesn't exists any more => continue work with remaining files
                                DB?.DisposeConnection();
                                DB = null;
                                DoContinuity(O, Settings, Stopped);
                                return;
                            }

                            if (Stopped()) return;
                        }
                    }

                    // The list is read again because the loop above renamed files. It is ordered
                    // newest first.
                    processesfiles = FindProcessedFiles(Settings);

                    if (processesfiles.Count() != 0)
                    {
                        //newer is first
                        string processesfile = processesfiles.First();

                        bool CorruptedLastDataInProcessesFile;
                        // The current snapshot is compared straight from memory using
                        // GetItemsDictionary. Its file path is used only to name the .log file.
                        FindDifferencesInFileAndTree(Settings, DB, Stopped, friendlyNames.GetItemsDictionary(), file, processesfile, out CorruptedLastDataInProcessesFile);

                        if (CorruptedLastDataInProcessesFile)
                        {
                            MarkFileAsCorrupted(Settings, processesfile);
                            if (Settings != null && Settings.DebugLog != null)
                            {
                                Settings.DebugLog.Write("Error ContinuityURL.DoContinuity: File corrupted: " + processesfile, LoggingPriority.ERROR);
                            }

                            // file doesn't exists any more => continue work with remaining files
                            DB?.DisposeConnection();
                            DB = null;
                            DoContinuity(O, Settings, Stopped);
                            return;
                        }

                        // The current snapshot becomes the newest processed file. It is inserted
                        // at index 0 to keep the newest-first order that DeleteProcessesfiles
                        // depends on.
                        processesfile = MarkFileAsProcessed(Settings, file);
                        processesfiles.Insert(0, processesfile);

                        //delete not necesary files
                        DeleteProcessesfiles(Settings, processesfiles);
                        DeleteCorruptedfiles(Settings);
                    }

                } finally
                {
                    DB?.DisposeConnection();
                }
            } catch (Exception e)
            {
                if (Settings != null && Settings.DebugLog != null)
                {
                    Settings.DebugLog.Write("Error ContinuityURL.DoContinuity: " + e.ToString(), LoggingPriority.ERROR);
                }
            } finally
            {
                if (Settings != null && Settings.DebugLog != null)
                {
                    Settings.DebugLog.Write("ContinuityURL.DoContinuity finish", LoggingPriority.DETAILED_DEBUG);
                }
            }
        }

        internal void CreateDirectoryIfNotExist(ContinuityURLSettings Settings)
        {
            if (!Directory.Exists(Settings.DirectoryPath))
            {
                Directory.CreateDirectory(Settings.DirectoryPath);
            }
        }

        internal void CreateDebugLogIfNotExist(ContinuityURLSettings Settings)
        {
            if (Settings.DebugLog == null)
            {
                // The log file has a fixed name in the application root and is created only once
                // per settings object.
                string filename = Path.Combine(HttpRuntime.AppDomainAppPath, "ContinuityURL_DebugLog.txt");
                Settings.DebugLog = new FileLog(filename, 5000, LoggingPriority.NORMAL, Constants.MAX_LOG_SIZE);
            }
        }

        /// <summary>
        /// Writes one JSON line per tree entry. An existing file with the same name is deleted
        /// first, so AppendText starts from an empty file. The stop flag is checked after each
        /// line; if a stop was requested, the partial file is removed so that no incomplete
        /// snapshot is left.
        /// </summary>
        internal void FlushFriendlyNamesToFile(ContinuityURLSettings Settings, ContinuityIISThread.d_Stopped Stopped, string sFileName, ItemsTree friendlyNames)
        {
            KeyValuePair<ItemsTreeKey, ItemsTreeValue> item;
            string serializedItem;
            
            Dictionary<ItemsTreeKey, ItemsTreeValue>.Enumerator eItems = friendlyNames.GetItemsEnumerator();
            JavaScriptSerializer jss = new JavaScriptSerializer();

            FileInfo FileStop = new FileInfo(sFileName);
            if (FileStop.Exists) FileStop.Delete();

            using (StreamWriter FileOutput = FileStop.AppendText())
            {
                while (eItems.MoveNext())
                {
                    item = eItems.Current;
                    serializedItem = this.SerializeKeyValuePair(item, jss);
                    FileOutput.WriteLine(serializedItem);

                    if (Stopped())
                    {
                        break;
                    }
                }
            }

            if (Stopped() && File.Exists(sFileName)) File.Delete(sFileName);
        }

        internal string SerializeKeyValuePair(KeyValuePair<ItemsTreeKey, ItemsTreeValue> item, JavaScriptSerializer jss)
        {
            // JavaScriptSerializer writes a KeyValuePair as an object with Key and Value
            // properties, and KeyValuePairSerializable mirrors that shape so the line can be read
            // back.
            KeyValuePair<Object, Object> ser = new KeyValuePair<object, object>(item.Key.GetSerializableData(), item.Value.GetSerializableData());
            return jss.Serialize(ser);
        }

        /// <summary>
        /// Typed target for reading back a line written by SerializeKeyValuePair.
        /// </summary>
        internal class KeyValuePairSerializable {
            public KeyValuePairSerializable()
            {
                //deserializer potreboval deafult constructor
            }

            public ItemsTreeKeySerializable Key { get; set; }
            public ItemsTreeValueSerializable Value { get; set; }
        }

        /// <summary>
        /// Returns a default pair, with a null key and value, when the line deserializes to null or
        /// lacks Key or Value. Serializer exceptions propagate to the caller, which decides whether
        /// the line counts as corruption.
        /// </summary>
        internal KeyValuePair<ItemsTreeKey, ItemsTreeValue> DeserializeKeyValuePair(string sItem, JavaScriptSerializer jss)
        {
            KeyValuePairSerializable ser = (KeyValuePairSerializable)jss.Deserialize(sItem, typeof(KeyValuePairSerializable));
            if (ser != null && ser.Key != null && ser.Value != null)
            {
                return new KeyValuePair<ItemsTreeKey, ItemsTreeValue>(new ItemsTreeKey(ser.Key), new ItemsTreeValue(ser.Value));
            }
            else return new KeyValuePair<ItemsTreeKey, ItemsTreeValue>();
        }

        /// <summary>
        /// Waiting files other than the given one, sorted by full path in ascending order, so the
        /// oldest timestamp comes first.
        /// </summary>
        internal List<String> FindNotProcessedFiles(ContinuityURLSettings Settings, string actualContinutityFile)
        {
            var files = Directory.EnumerateFiles(Settings.DirectoryPath, "*.*", SearchOption.TopDirectoryOnly)
                    .Where(s => s.EndsWith(Settings.FileNameSuffixWhenNotProcessed) && s.CompareTo(actualContinutityFile) != 0).OrderBy(s => s);

            return files.ToList();
        }

        internal List<String> FindProcessedFiles(ContinuityURLSettings Settings)
        {
            // Sorted in descending order, so the newest processed file comes first.
            var files = Directory.EnumerateFiles(Settings.DirectoryPath, "*.*", SearchOption.TopDirectoryOnly)
                    .Where(s => s.EndsWith(Settings.FileNameSuffixWhenProcessed)).OrderByDescending(s => s);
            return files.ToList();
        }

        internal List<String> FindCorruptedFiles(ContinuityURLSettings Settings)
        {
            // Sorted in ascending order, so DeleteCorruptedfiles removes the oldest corrupted
            // files first.
            var files = Directory.EnumerateFiles(Settings.DirectoryPath, "*.*", SearchOption.TopDirectoryOnly)
                    .Where(s => s.EndsWith(Settings.FileNameSuffixWhenCorrupted)).OrderBy(s => s);
            return files.ToList();
        }

        /// <summary>
        /// Swaps the extension for Suffix; for example, "CDataTree_X.waiting" becomes
        /// "CDataTree_X.processed". An existing target is deleted first so that File.Move does not
        /// fail. Returns an empty string when the source file no longer exists.
        /// </summary>
        internal string MarkFile(string file, string Suffix)
        {
            if (File.Exists(file))
            {
                string newfile = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + Suffix);
                if (File.Exists(newfile))
                {
                    File.Delete(newfile);
                }
                File.Move(file, newfile);
                return newfile;
            }
            return String.Empty;
        }

        internal string MarkFileAsProcessed(ContinuityURLSettings Settings, string file)
        {
            return MarkFile(file, Settings.FileNameSuffixWhenProcessed);
        }

        internal string MarkFileAsCorrupted(ContinuityURLSettings Settings, string file)
        {
            return MarkFile(file, Settings.FileNameSuffixWhenCorrupted);
        }

        /// <summary>
        /// When a waiting file is promoted, it is also removed from the waiting list, so the caller
        /// never compares it with itself.
        /// </summary>
        internal void GetAndPrepareFiles(ContinuityURLSettings Settings, string actualContinutityFile, out List<String> notProcessesfiles, out List<String> processesfiles)
        {
            notProcessesfiles = FindNotProcessedFiles(Settings, actualContinutityFile);
            processesfiles = FindProcessedFiles(Settings);

            if (notProcessesfiles.Count() != 0)
            {
                if (processesfiles.Count() == 0)
                {
                    // new process started firstly always as processed
                    string processesfile = MarkFileAsProcessed(Settings, notProcessesfiles[0]);
                    notProcessesfiles.RemoveAt(0);
                    processesfiles.Add(processesfile);
                }
            }
        }

        /// <summary>
        /// Deletes the first deleteCount entries of the sequence, each together with its .log file.
        /// Nothing is deleted when deleteCount is zero or negative.
        /// </summary>
        private void DeleteFiles(ContinuityURLSettings Settings, int deleteCount, IEnumerable<string> processesfiles)
        {
            // Delete old one (and delete log files too)
            if (deleteCount > 0)
            {
                var enumfiles = processesfiles.GetEnumerator();
                while (deleteCount > 0 && enumfiles.MoveNext())
                {
                    string file = enumfiles.Current;
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }

                    string filelog = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + Settings.FileNameSuffixLog);
                    if (File.Exists(filelog))
                    {
                        File.Delete(filelog);
                    }

                    deleteCount--;
                }
            }
        }

        internal void DeleteProcessesfiles(ContinuityURLSettings Settings, IEnumerable<string> processesfiles)
        {
            // Example: 7 processed files, newest first, with ProcessedFileCount 5 gives
            // deleteCount 2. Reversing the list puts the oldest first, so the two oldest files and
            // their logs are deleted.
            int deleteCount = processesfiles.Count() - Settings.ProcessedFileCount;
            DeleteFiles(Settings, deleteCount, processesfiles.Reverse());
        }

        internal void DeleteCorruptedfiles(ContinuityURLSettings Settings)
        {
            IEnumerable<string> corruptedfiles = FindCorruptedFiles(Settings);
            // Example: 6 corrupted files with CorruptedFileCount 5 deletes the single oldest one.
            int deleteCount = corruptedfiles.Count() - Settings.CorruptedFileCount;
            DeleteFiles(Settings, deleteCount, corruptedfiles);
        }

        /// <summary>
        /// Reads the whole waiting file into a dictionary, then hands it to
        /// FindDifferencesInFileAndTree to be compared with the baseline file. The two out flags
        /// tell the caller which file to rename to corrupted.
        /// </summary>
        internal void FindDifferencesInFiles(ContinuityURLSettings Settings, DBEngine DB, ContinuityIISThread.d_Stopped Stopped, string notProcessesfile, string processesfile, out bool CorruptedLastDataInNotProcessesFile, out bool CorruptedLastDataInProcessesFile)
        {
            CorruptedLastDataInNotProcessesFile = false;
            CorruptedLastDataInProcessesFile = false;

            Dictionary<ItemsTreeKey, ItemsTreeValue> notProcessesItems = new Dictionary<ItemsTreeKey, ItemsTreeValue>();

            KeyValuePair<ItemsTreeKey, ItemsTreeValue> kvp = new KeyValuePair<ItemsTreeKey, ItemsTreeValue>();
            JavaScriptSerializer jss = new JavaScriptSerializer();

            string sItem;
            Exception exception = null;
            FileInfo Fi = new FileInfo(notProcessesfile);
            using (StreamReader sr = Fi.OpenText())
            {
                while (sr.Peek() >= 0)
                {
                    bool corruped = false;
                    sItem = sr.ReadLine();
                    try
                    {
                        kvp = DeserializeKeyValuePair(sItem, jss);
                    } catch (Exception e)
                    {
                        // Only a parse failure on the final line marks the file as corrupted, and
                        // the method returns before any database change. A failure on any earlier
                        // line skips that line, and the first such error is rethrown after the
                        // whole file has been read.
                        if (sr.Peek() < 0)
                        {
                            CorruptedLastDataInNotProcessesFile = true;
                            return; // process to be always finished successfully
                        } else
                        {
                            corruped = true;
                            if (exception == null) exception = e;
                        }
                    }

                    if (!corruped)
                    {
                        // A repeated key also marks the file as corrupted, which stops Add from
                        // throwing.
                        if (notProcessesItems.ContainsKey(kvp.Key))
                        {
                            CorruptedLastDataInNotProcessesFile = true;
                            return; // process to be always finished successfully
                        }

                        notProcessesItems.Add(kvp.Key, kvp.Value);
                    }

                    // After a stop the dictionary is incomplete; the comparison below is skipped
                    // because the stop flag is checked again.
                    if (Stopped())
                    {
                        break;
                    }
                }
            }

            // The rethrow happens after the reader is closed; DoContinuity catches and logs the
            // exception, and neither file is renamed.
            if (exception != null) throw exception;

            if (!Stopped())
            {
                FindDifferencesInFileAndTree(Settings, DB, Stopped, notProcessesItems, notProcessesfile, processesfile, out CorruptedLastDataInProcessesFile);
            }
        }

        /// <summary>
        /// Streams the baseline file line by line. Each entry that is missing or changed in the
        /// newer dictionary is logged, and its per-language mappings are inserted into the
        /// database. The log file is named after the newer snapshot and opened for appending, so a
        /// second run on the same snapshot adds to it.
        /// </summary>
        internal void FindDifferencesInFileAndTree(ContinuityURLSettings Settings, DBEngine DB, ContinuityIISThread.d_Stopped Stopped, Dictionary<ItemsTreeKey, ItemsTreeValue> notProcessesItems, string notProcessesfile, string processesfile, out bool CorruptedLastDataInProcessesFile)
        {
            CorruptedLastDataInProcessesFile = false;

            ContinutityTablePairs notProcessesTable = null;

            //Create log file
            string logfile = Path.Combine(Path.GetDirectoryName(notProcessesfile), Path.GetFileNameWithoutExtension(notProcessesfile) + Settings.FileNameSuffixLog);
            FileInfo Fi = new FileInfo(logfile);
            using (StreamWriter swLogg = Fi.AppendText())
            {
                KeyValuePair<ItemsTreeKey, ItemsTreeValue> kvpProcesses = new KeyValuePair<ItemsTreeKey, ItemsTreeValue>();
                JavaScriptSerializer jss = new JavaScriptSerializer();

                string sItem;
                FileInfo Fi2 = new FileInfo(processesfile);
                using (StreamReader sr = Fi2.OpenText())
                {
                    while (sr.Peek() >= 0)
                    {
                        sItem = sr.ReadLine();
                        try
                        {
                            kvpProcesses = DeserializeKeyValuePair(sItem, jss);
                        }
                        catch (Exception)
                        {
                            // The same last-line rule applies to the baseline file, but failures
                            // on earlier lines are rethrown at once. Rows already inserted for
                            // earlier lines stay in the database.
                            if (sr.Peek() < 0)
                            {
                                CorruptedLastDataInProcessesFile = true;
                                return; // process to be always finished successfully
                            }
                            else
                            {
                                throw;
                            }
                        }

                        if (!String.IsNullOrEmpty(kvpProcesses.Key.Name) && kvpProcesses.Value != null)
                        {
                            bool isEqualItemsByName = false;
                            // An entry counts as unchanged only when the same key exists in the
                            // newer tree and IsEqualItemsTreeValues accepts the two values.
                            if (notProcessesItems.ContainsKey(kvpProcesses.Key))
                            {
                                ItemsTreeValue itv = notProcessesItems[kvpProcesses.Key];
                                isEqualItemsByName = IsEqualItemsTreeValues(kvpProcesses.Value, itv);
                            }

                            if (!isEqualItemsByName)
                            {
                                //pokud v novem strome neexistuje objekt se stejnym ID a typem => objekt byl smazan.
                                //Jinak se hleda pokracovani pro jednotlive jazyky.

                                if (notProcessesTable == null)
                                {
                                    // The lookup table over the newer items is built only once per
                                    // call, and only when the first changed entry is found.
                                    notProcessesTable = new ContinutityTablePairs(notProcessesItems);
                                }

                                List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>> notProcessesPairs = notProcessesTable.GetPairsByIDAndType(kvpProcesses.Value.ID, kvpProcesses.Value.ItemType);
                                // A null result means no item with this ID and type exists in the
                                // newer tree, so the whole entry is logged as deleted.
                                if (notProcessesPairs == null)
                                {
                                    swLogg.WriteLine(this.SerializeKeyValuePair(kvpProcesses, jss) + " => DELETED");
                                }
                                else
                                {
                                    List<ContinuityFromPairToPair> cPairs = FindContinuityAndLogIt(kvpProcesses, notProcessesPairs, swLogg, jss);
                                    foreach (ContinuityFromPairToPair cPair in cPairs)
                                    {
                                        InsertContinuityToDB(DB, cPair);
                                    }
                                }
                            }
                        }
                        else
                        {
                            swLogg.WriteLine("Error: KeyValuePair is not initialized!");
                            Settings.DebugLog.Write("ContinuityURL.DoContinuity Error: KeyValuePair is not initialized!", LoggingPriority.ERROR);
                        }

                        if (Stopped())
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when ID and type match and every language of the old value is also
        /// present in the new one; extra languages in the new value are ignored. Example: old
        /// languages {1,2} and new {1,2,3} are equal, while old {1,3} and new {1} are not.
        /// </summary>
        internal bool IsEqualItemsTreeValues(ItemsTreeValue itvProcesses, ItemsTreeValue itvNotProcesses)
        {
            if (itvProcesses == null || itvNotProcesses == null) return false;
            else
                if (itvProcesses.ID == itvNotProcesses.ID && itvProcesses.ItemType == itvNotProcesses.ItemType)
                {
                    bool isEqualItemsByName = true;
                    foreach (int languageID in itvProcesses.ListLanguagesID())
                    {
                        if (!itvNotProcesses.ContainsLanguage(languageID))
                        {
                            isEqualItemsByName = false;
                        }
                    }
                    return isEqualItemsByName;
                }
            return false;
        }

        /// <summary>
        /// For each language of the old entry, takes the first newer entry that contains that
        /// language. A mapping is produced only when the name, parent ID or PreferCustomNames
        /// differ; a language with no newer entry is logged as deleted.
        /// </summary>
        internal List<ContinuityFromPairToPair> FindContinuityAndLogIt(KeyValuePair<ItemsTreeKey, ItemsTreeValue> pairProcesses, List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>> lPairsNotProcesses, StreamWriter swFileLog, JavaScriptSerializer jss)
        {
            List<ContinuityFromPairToPair> cPairs = new List<ContinuityFromPairToPair>();
            foreach (int languageID in pairProcesses.Value.ListLanguagesID())
            {
                KeyValuePair<ItemsTreeKey, ItemsTreeValue> notProcessesPair = new KeyValuePair<ItemsTreeKey, ItemsTreeValue>();
                bool found = false;
                foreach (KeyValuePair<ItemsTreeKey, ItemsTreeValue> item in lPairsNotProcesses)
                {
                    foreach (int langID in item.Value.ListLanguagesID())
                    {
                        if (languageID == langID)
                        {
                            // nalezen jazyk
                            notProcessesPair = item;
                            found = true;
                            break;
                        }
                    }
                    if (found) { break; };
                }
                if (found)
                {
                    // jazyk a thema existuje
                    if (pairProcesses.Key.Name != notProcessesPair.Key.Name || pairProcesses.Key.ParentID != notProcessesPair.Key.ParentID || pairProcesses.Key.PreferCustomNames != notProcessesPair.Key.PreferCustomNames)
                    {
                        swFileLog.WriteLine(this.SerializeKeyValuePair(pairProcesses, jss) + " - Language[" + languageID + "] => " + this.SerializeKeyValuePair(notProcessesPair, jss) + " - Language[" + languageID + "]");
                        ContinuityFromPairToPair cPair = new ContinuityFromPairToPair(languageID, pairProcesses, notProcessesPair);
                        cPairs.Add(cPair);
                    }
                }
                else
                {
                    swFileLog.WriteLine(this.SerializeKeyValuePair(pairProcesses, jss) + " - Language["+ languageID +"] => DELETED");
                }
            }
            return cPairs;
        }

        /// <summary>
        /// One language's move from an old key to a new key of the same item.
        /// </summary>
        internal class ContinuityFromPairToPair
        {
            public ContinuityFromPairToPair(int Languague,
                KeyValuePair<ItemsTreeKey, ItemsTreeValue> From,
                KeyValuePair<ItemsTreeKey, ItemsTreeValue> To)
            {
                this.Languague = Languague;
                this.From = From;
                this.To = To;
            }

            public int Languague { get; private set; }
            public KeyValuePair<ItemsTreeKey, ItemsTreeValue> From { get; private set; }
            public KeyValuePair<ItemsTreeKey, ItemsTreeValue> To { get; private set; }
        }

        /// <summary>
        /// Returns null when there are no settings or no connection string; the caller must release
        /// the connection.
        /// </summary>
        internal DBEngine CreateDBEngine(string reason)
        {
            DBEngine DB = null;
            if (_settings != null && !String.IsNullOrEmpty(_settings.DBConnectionString))
            {
                DB = new DBEngine(_settings.DBConnectionString);
                DB.CreationReason = reason;
            }
            return DB;
        }

        internal void DeleteOlderContinuityInDB(DBEngine DB)
        {
            SqlParameter[] parameters = new SqlParameter[1];
            parameters[0] = new SqlParameter("days", SqlDbType.Int);
            // The stored procedure receives the retention period in days from TimeContinuity.
            parameters[0].Value = _settings.TimeContinuity;
            DB.ExecuteScalar(CommandType.StoredProcedure, "sp_delete_ContinuityURL_OlderAs", parameters);
        }

        /// <summary>
        /// The old key becomes the continuity columns and the new key the actual columns,
        /// identified by the target item's type, ID and language. Both names are lowercased,
        /// matching the lowercased lookup in TryGetValueFromDB.
        /// </summary>
        internal void InsertContinuityToDB(DBEngine DB, ContinuityFromPairToPair cPair)
        {
            SqlParameter[] parameters = new SqlParameter[9];
            parameters[0] = new SqlParameter("intItemType", SqlDbType.Int);
            parameters[0].Value = cPair.To.Value.ItemType;
            parameters[1] = new SqlParameter("intItemID", SqlDbType.Int);
            parameters[1].Value = cPair.To.Value.ID;
            parameters[2] = new SqlParameter("intLanguageID", SqlDbType.Int);
            parameters[2].Value = cPair.Languague;
            //continuity
            parameters[3] = new SqlParameter("strContinuityName ", SqlDbType.NVarChar, 255);
            parameters[3].Value = cPair.From.Key.Name.ToLower();
            parameters[4] = new SqlParameter("intContinuityParentID", SqlDbType.Int);
            parameters[4].Value = cPair.From.Key.ParentID;
            parameters[5] = new SqlParameter("intContinuityPreferCustomNames", SqlDbType.Int);
            parameters[5].Value = cPair.From.Key.PreferCustomNames;
            //actual
            parameters[6] = new SqlParameter("strActualName ", SqlDbType.NVarChar, 255);
            parameters[6].Value = cPair.To.Key.Name.ToLower();
            parameters[7] = new SqlParameter("intActualParentID", SqlDbType.Int);
            parameters[7].Value = cPair.To.Key.ParentID;
            parameters[8] = new SqlParameter("intActualPreferCustomNames", SqlDbType.Int);
            parameters[8].Value = cPair.To.Key.PreferCustomNames;
            DB.ExecuteScalar(CommandType.StoredProcedure, "sp_insert_ContinuityURL", parameters);
        }

        /// <summary>
        /// Looks up the stored mappings for an old key and merges their language IDs into a single
        /// value. It opens and releases its own connection when none is passed in. Any exception is
        /// logged and the method returns false.
        /// </summary>
        public bool TryGetValueFromDB(DBEngine db, ItemsTreeKey Key, out ItemsTreeValue Value, out bool LetterCaseMatches)
        {
            Value = null;
            LetterCaseMatches = false;
            if (_settings == null || !_settings.Enabled)
            {
                return false; // no continutiy (don't try read db table)
            }

            bool disposeDB = false;
            if (db == null)
            {
                db = CreateDBEngine("FriendlyUrl.ContinuityUrl.TryGetValueFromDB");
                disposeDB = true;
            }

            try
            {
                SqlParameter[] parameters = new SqlParameter[3];
                parameters[0] = new SqlParameter("strContinuityName ", SqlDbType.NVarChar, 255);
                parameters[0].Value = Key.Name.ToLower();
                parameters[1] = new SqlParameter("intContinuityParentID", SqlDbType.Int);
                parameters[1].Value = Key.ParentID;
                parameters[2] = new SqlParameter("intContinuityPreferCustomNames", SqlDbType.Int);
                parameters[2].Value = Key.PreferCustomNames;

                using (SqlDataReader reader = db.ExecuteReader(CommandType.StoredProcedure, "sp_read_ContinuityURL", parameters))
                {
                    while (reader.Read())
                    {
                        int intLanguageID = (int)reader["intLanguageID"];
                        ItemsTreeValue newValue = new ItemsTreeValue((int)reader["intItemID"], (ItemTypes)Enum.ToObject(typeof(ItemTypes), (int)reader["intItemType"]), intLanguageID);
                        newValue.Name = Key.Name; // YES ! from ItemTreeKey ! Not from Db => without casing issued
                        newValue.IsUnpreferredName = false;
                        if (Value != null)
                        {
                            // connot differt items
                            if (Value.ID != newValue.ID || Value.ItemType != newValue.ItemType) throw new Exception();
                            if (!Value.ContainsLanguage(intLanguageID))
                            {
                                Value.AddLanguage(intLanguageID);
                            }
                        }
                        else
                        {
                            Value = newValue;
                        }
                    }

                    if (Value != null)
                    {
                        LetterCaseMatches = true; // Sql like are not case sensitive, but Name pass from key with right spelling
                        return true;
                    }
                    return false;
                }
            } catch (Exception e)
            {
                if (_settings != null && _settings.DebugLog != null)
                {
                    _settings.DebugLog.Write("Error ContinuityURL.TryGetValueFromDB: " + e.ToString(), LoggingPriority.ERROR);
                }
                return false;
            } finally
            {
                if (db != null && disposeDB)
                {
                    db.DisposeConnection();
                }
            }
        }
    }
}
