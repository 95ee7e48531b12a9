/*
 * Builds the in-memory tree of friendly URL names from the database, loads the settings that
 * control it, and turns objects, action rules and script rules into friendly URLs.
 * LoadFriendlyNamesTree runs under SyncObjectForInitialization. It returns early if Settings are
 * not loaded or IsLoaded is already true. Otherwise it runs a fixed sequence of queries through
 * ReadDataFromDatabase: languages, level parents, level names, optionally catalogue numbers,
 * product placements, then product names. After that it adds synthetic language and
 * application-directory root nodes with descending IDs. A static polling loop reads a reload
 * request timestamp from SVR_Garbage and reloads the manager once that request is newer than the
 * last load and old enough. The CreateFriendlyURLFor* overloads fill in defaults and end in
 * CreateFriendlyURLForObjectInternal.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

using System.Globalization;
using System.Text;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Dependencies;
using Quaretix.InShop.BusinessLayer.InShop;
using Quaretix.InShop.BusinessLayer.InShop.Common;
using Quaretix.InShop.BusinessLayer.Init;
using Quaretix.InShop.Security;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DatabaseLayer.ConfigVariables;

using Quaretix.InShop.FriendlyURL.CacheInvalidation;
using Quaretix.InShop.Misc.ExtString;
using Quaretix.InShop.ModuleInterface;

using Quaretix.InShop.FriendlyURL.RoutingApp;

using Quaretix.InShop.UrlRewrite;

using Quaretix.InShop.Module.FriendlyURL.ParamNames;

using Quaretix.InShop.Misc.DBInterfaces;

using Quaretix.InShop.FriendlyURL.HelpFolderIfsfStructure;
using Quaretix.InShop.FriendlyURL.FolderForIsfStructure;

using Quaretix.InShop.FriendlyURL.ProductCatalogue;

using Quaretix.InShop.FriendlyURL.Collections;

using Quaretix.InShop.FriendlyURL;
using Quaretix.InShop.FriendlyURL.ProductCatalogue.UrlLocator;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.FriendlyURL.Collections;

using Quaretix.InShop.FriendlyURL.Settings;


using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Manager překladu URL stránek ISF a všech ostatních to ovlivňujících operací.
    /// </summary>
	public partial class FriendlyURLManager: IFriendlyURLManager, IDisposable
	{
        /// <summary>
        /// Runs one polling pass and always schedules the next one from its finally block, so the
        /// chain continues for as long as the process runs. A reload happens only when a request
        /// stored under FRIENDLYURLRELOAD-REQUIRED is newer than the current manager's
        /// LastLoadedTime and is at least MaxMinutesToReload minutes old.
        /// </summary>
        private static async Task CheckReloadNeededAndRepeatAsync(string connectionString)
        {
            // The default wait is the full window; for example, MaxMinutesToReload = 5 gives 300
            // seconds until the next pass. This value is used after a reload, when there is no
            // pending request, or when no manager exists yet.
            int seconds = MaxMinutesToReload * 60;

            // Every exception, including database failures, is swallowed here so that the finally
            // block still schedules the next pass with whatever wait was computed so far.
            try
            {
                // With no current manager nothing is read, and the next pass is scheduled at the
                // full interval.
                if (FriendlyURLManagerAccessor.Current != null)
                {
                    DateTime lastGenerationRequested = DateTime.MinValue;
                    // A short-lived engine is opened just for this read and is disposed by the
                    // using block before any reload starts.
                    using (var dbEngine = new DBEngine(connectionString))
                    {
                        dbEngine.CreationReason = "FriendlyUrlManager.CheckReloadNeededAndRepeatAsync";

                        // A missing row, an empty value or an unparsable value all come back as
                        // DateTime.MinValue, which the next check treats as no request.
                        lastGenerationRequested = await readSVRGarbageDateAsync(dbEngine, "FRIENDLYURLRELOAD-REQUIRED", DateTime.MinValue);
                    }

                    if (lastGenerationRequested > DateTime.MinValue)
                    {
                        // A request that is not newer than the last load is already covered by
                        // that load, so it is ignored and the full interval is kept.
                        if (lastGenerationRequested > FriendlyURLManagerAccessor.Current.LastLoadedTime)
                        {
                            TimeSpan elapsed = DateTime.Now - lastGenerationRequested;

                            // A request is acted on only after it has aged MaxMinutesToReload
                            // minutes, measured against local DateTime.Now.
                            if (elapsed.TotalMinutes >= MaxMinutesToReload)
                            {
                                ReloadFriendlyUrlManager();
                            }
                            else
                            {
                                // This shortens the next wait so that the pass lands when the
                                // window closes. For example, with MaxMinutesToReload = 5 and a
                                // request made 2 minutes ago, timeToWait is about 3 minutes and
                                // seconds becomes 180.
                                var timeToWait = lastGenerationRequested.AddMinutes(MaxMinutesToReload) - DateTime.Now;
                                seconds = Convert.ToInt32(Math.Round(timeToWait.TotalSeconds));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                // The wait is converted to milliseconds for Task.Delay.
                int delay = seconds * 1000;
                // The continuation is not awaited, so this pass finishes at once and the next pass
                // starts on its own after the delay.
                Task.Delay(delay).ContinueWith(async _ => await CheckReloadNeededAndRepeatAsync(connectionString));
            }
        }
        /// <summary>
        /// Synchronous counterpart of readSVRGarbageDateAsync with the same parsing rules. It first
        /// tries the round-trip "o" format with RoundtripKind, which keeps the stored DateTimeKind.
        /// If that fails it falls back to Convert.ToDateTime in the current culture. Null, empty or
        /// unparsable text yields defValue.
        /// </summary>
        private static DateTime readSVRGarbageDate(DBEngine dbEngine, string key, DateTime defValue)
        {
            var sValue = readSVRGarbage(dbEngine, key);
            if (string.IsNullOrEmpty(sValue))
                return defValue;

            DateTime dateValue;
            if (DateTime.TryParseExact(sValue, "o", null, DateTimeStyles.RoundtripKind, out dateValue))
                return dateValue;

            // Only FormatException from the culture-dependent fallback is caught, and it leads to
            // defValue.
            try
            {
                return Convert.ToDateTime(sValue);
            }
            catch (FormatException)
            {
                // ignored
            }

            return defValue;
        }
        /// <summary>
        /// Async version used by the polling loop; it parses in the same order and returns defValue
        /// in the same cases as readSVRGarbageDate.
        /// </summary>
        private static async Task<DateTime> readSVRGarbageDateAsync(DBEngine dbEngine, string key, DateTime defValue)
        {
            var sValue = await readSVRGarbageAsync(dbEngine, key);
            if (string.IsNullOrEmpty(sValue))
                return defValue;

            DateTime dateValue;
            if (DateTime.TryParseExact(sValue, "o", null, DateTimeStyles.RoundtripKind, out dateValue))
                return dateValue;

            try
            {
                return Convert.ToDateTime(sValue);
            }
            catch (FormatException)
            {
                // ignored
            }

            return defValue;
        }
        /// <summary>
        /// Looks up the strValue stored for key in SVR_Garbage with a parameterized query. Only the
        /// first row is read, and null is returned when no row matches.
        /// </summary>
        private static string readSVRGarbage(DBEngine dbEngine, string key)
        {
            const string cmd = "Select strValue from SVR_Garbage where strKey = @strKey";

            using (SqlDataReader reader = dbEngine.ExecuteReader(CommandType.Text, cmd,
                new SqlParameter[] {new SqlParameter("@strKey", key)}))
            {
                if (reader.Read())
                {
                    var strValue = reader.GetString(0);
                    return strValue;
                }
            }

            return null;
        }
        /// <summary>
        /// Async counterpart of readSVRGarbage with the same query and the same handling of the
        /// first row and of no match.
        /// </summary>
        private static async Task<string> readSVRGarbageAsync(DBEngine dbEngine, string key)
        {
            const string cmd = "Select strValue from SVR_Garbage where strKey = @strKey";

            using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync(CommandType.Text, cmd,
                new SqlParameter[] {new SqlParameter("@strKey", key)}))
            {
                if (await reader.ReadAsync())
                {
                    var strValue = await reader.GetFieldValueAsync<string>(0);
                    return strValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Kalíšek pro pěkné názvy se naplní daty - pěknými URL.
        /// </summary>
        private void LoadFriendlyNamesTree()
        {
            // The same lock is taken by LoadSettings and ReloadSettingsForFriendlyNameGenerating,
            // so settings cannot be reloaded while the tree is being built.
            lock (SyncObjectForInitialization)
            {
                // The tree depends on Settings throughout (letter case, product ID format,
                // language format, application directory), so loading without them is refused.
                if (!Settings.IsLoaded)
                {
                    DebugLog.Write("ERROR! Nelze nacist pekne URL, pokud neni nacteno nastaveni.", LoggingPriority.HIGH);
                    return;
                }
                // A caller that waited on the lock while another thread finished the load returns
                // here instead of building the tree a second time.
                if (IsLoaded)
                {
                    DebugLog.Write("Pěkné názvy už jsou načteny (pravděpodobně pokus o načtení z více vláken zároveň), končím načítání.", LoggingPriority.HIGH);
                    return;
                }

                DBEngine DBEngine = null;
                DateTime TimeStart = DateTime.Now;
                // A failed query step clears this flag, but the remaining steps still run. The
                // tree is kept, and _IsLoaded ends up false.
                bool IsLoadedSuccessfully = true;
                try
                {
                    DebugLog.Write("Načítám seznam pěkných názvů (LoadFriendlyNamesTree)....", LoggingPriority.NORMAL);
                    // A fresh tree replaces the previous catalogue;
                    // Settings.RedirectInvalidLetterCase is passed to its constructor.
                    _FriendlyNamesCatalogue = new ItemsTree(this.Settings.RedirectInvalidLetterCase);

                    string SQL;

                    // The same temporary collections are passed to every ReadDataFromDatabase
                    // call, so data gathered by one query step is available to the steps that
                    // follow.
                    LevelsParentsInfoCollection tmpLevelsParentsInfo = new LevelsParentsInfoCollection();
                    ProductsInlevelsList tmpProductsInLevels = new ProductsInlevelsList();

                    // The level-parent information is kept in _LevelsParentsInfo only when a
                    // preferred or non-preferred level for products in URLs is configured.
                    if (Settings.NonpreferredLevelIdForProductInURL != null || Settings.PreferredLevelIdForProductInURL != null)
                    {
                        _LevelsParentsInfo = tmpLevelsParentsInfo;
                    }


                    // These local tables are filled by the query steps through
                    // ReadDataFromDatabase, and only that method decides what ends up in them.
                    NumberedItemsLookupTable _CatalogueNumbersLookupTable = new NumberedItemsLookupTable();
                    Dictionary<int, string> _RealCatalogueNumbers = new Dictionary<int, string>();
                    Dictionary<int, int> _FixedProductIDCatalogue = new Dictionary<int, int>();

                    // One engine serves every query step and the finishing calls after the tree is
                    // built; it is released in the finally block.
                    DBEngine = new DBEngine(this.ConnectionString);
                    DBEngine.CreationReason = "FriendlyUrlManager.Load";

                    DebugLog.Write("Jazyky...", LoggingPriority.LOW);
                    // Selects only languages whose ISObject is not deleted, has an external ID and
                    // appears in at least one LAY_ProfileLanguage row. DISTINCT removes the
                    // duplicates that arise when a language is linked to several profiles.
                    SQL = @"
                        SELECT DISTINCT
                                L.intIDLanguage,
                                I.strExternalID,
                                L.bitIsDefault
                        FROM 
        	                Language AS L
                        INNER JOIN
        	                ISObject AS I
                        ON
        	                L.intIDISObject=I.intIDISObject AND I.bitIsDeleted=0
                        INNER JOIN
							LAY_ProfileLanguage AS PL
                        ON
							L.intIDLanguage=PL.intIDLanguage
                        WHERE
                             I.strExternalID IS NOT NULL
                        ORDER BY
                            L.intIDLanguage";

                    DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                    if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.Language, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                    {
                        IsLoadedSuccessfully = false;
                    }
                
					DebugLog.Write("LevelsParents...", LoggingPriority.LOW);
                    // Levels without a parent are given Constants.ALLLEVELS_PARENT_ID, so every
                    // non-deleted level comes back with a parent value together with its intType.
                    SQL = @"
                        SELECT
                            Level.intIDLevel,
                            case WHEN Level.intIDParentLevel IS NULL THEN "+Constants.ALLLEVELS_PARENT_ID+@" ELSE Level.intIDParentLevel END AS intIDParentLevel,
                            Level.intType
                        FROM
	                        Level /*WITH(NOLOCK)*/
                        INNER JOIN
	                        ISObject /*WITH(NOLOCK)*/
                        ON
                            Level.intIDISObject=ISObject.intIDIsObject
                        WHERE
	                        ISObject.bitIsDeleted=0
                        ";

					DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                    if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.LevelsParents, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                    {
                        IsLoadedSuccessfully = false;
                    }

					// _AllStoreID is taken from the parent data gathered by the previous step, so
					// this line must stay after the LevelsParents read.
					_AllStoreID = tmpLevelsParentsInfo.GetAllLevelsID();

                    DebugLog.Write("Kategorie...", LoggingPriority.LOW);
                    // The text of versionIdCondition is spliced into the WHERE clause right after
                    // the deleted-object filter.
                    var versionIdCondition = " ";
					// Returns both the automatic and the manually set friendly name of each
					// non-deleted level per language, ordered by level ID.
					SQL = @"
                        SELECT
                            LevelLangAttrs.intIDLevel,
	                        LevelLangAttrs.intIDLanguage,
	                        LevelLangAttrs.strAutoFriendlyName,
	                        LevelLangAttrs.strFriendlyName
                        FROM
                            LevelLangAttrs
                        INNER JOIN
                            Level
                        ON
	                        Level.intIDLevel=LevelLangAttrs.intIDLevel
                        INNER JOIN
	                        ISObject
                        ON
                            Level.intIDISObject=ISObject.intIDIsObject
                        WHERE
	                        ISObject.bitIsDeleted=0 "+versionIdCondition+@"
                        ORDER BY
                            LevelLangAttrs.intIDLevel
                        ";

					DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                    if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.Level, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                    {
                        IsLoadedSuccessfully = false;
                    }

                    // Catalogue numbers are read only when the product ID format puts an ID before
                    // or after the friendly name.
                    if (Settings.ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName || Settings.ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName)
                    {
                        DebugLog.Write("Katalogová čísla výrobků...", LoggingPriority.LOW);
                        // Every non-deleted product is returned, including products whose
                        // ProductBase has no catalogue number.
                        SQL = @"
                        SELECT
                    	    Product.intIDProduct,
    						ProductBase.strCatalogueNumber
                        FROM
        	                ProductBase
                        INNER JOIN           
        	                Product
                        ON
    	                    Product.intIDProductBase=ProductBase.intIDProductBase
                        INNER JOIN
        	                ISObject
                        ON
        	                Product.intIDISObject=ISObject.intIDIsObject
                        WHERE
    	                    ISObject.bitIsDeleted=0 /*AND IsNull(ProductBase.strCatalogueNumber, '') <> ''*/
                        ORDER BY
                            Product.intIDProduct
                        ";

                        DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                        if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.CatalogueNumbers, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                        {
                            IsLoadedSuccessfully = false;
                        }
                    }

					DebugLog.Write("Zařazení výrobků...", LoggingPriority.LOW);
                    // Only direct (non-inherited) placements of non-deleted products are read,
                    // together with the bitHidden flag of each placement.
                    SQL = @"
                        SELECT
                    	    Inlevels.intIDProduct,
	                        Inlevels.intIDLevel,
                            Inlevels.bitHidden
                        FROM
        	                Product
                        INNER JOIN
        	                Inlevels
                        ON
        	                Product.intIDProduct=Inlevels.intIDProduct AND Inlevels.bitInherited=0
                        INNER JOIN           
        	                ISObject
                        ON
        	                Product.intIDISObject=ISObject.intIDIsObject AND ISObject.bitIsDeleted=0
                        ORDER BY
                            Product.intIDProduct
                        ";

					DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                    if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.ProductInLevels, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                    {
                        IsLoadedSuccessfully = false;
                    }

					DebugLog.Write("Výrobky...", LoggingPriority.LOW);
                    // Product names come from ProductBaseLangAttrs through the product's base, so
                    // products sharing a ProductBase get the same name rows.
                    SQL = @"
                        SELECT
                    	    Product.intIDProduct,
	                        ProductBaseLangAttrs.intIDLanguage,
	                        ProductBaseLangAttrs.strAutoFriendlyName,
	                        ProductBaseLangAttrs.strFriendlyName
                        FROM
        	                Product
                        INNER JOIN
        	                ProductBaseLangAttrs
                        ON
        	                Product.intIDProductBase=ProductBaseLangAttrs.intIDProductBase
                        INNER JOIN           
        	                ISObject
                        ON
        	                Product.intIDISObject=ISObject.intIDIsObject
                        WHERE
    	                    ISObject.bitIsDeleted=0 
                        ORDER BY
                            Product.intIDProduct
                        ";

                    DebugLog.Write(SQL, LoggingPriority.DETAILED_DEBUG);
                    if (!ReadDataFromDatabase(DBEngine, SQL, ReadItemsType.Product, tmpLevelsParentsInfo, tmpProductsInLevels, _CatalogueNumbersLookupTable, _RealCatalogueNumbers, _FixedProductIDCatalogue))
                    {
                        IsLoadedSuccessfully = false;
                    }


                    // Synthetic root nodes take IDs counting down from DEPARTMENTS_PARENT_ID. Each
                    // node hangs under the ID one below it, and the counter is decremented after
                    // each layer.
                    _UltimateRootParentID = Constants.DEPARTMENTS_PARENT_ID;
                
                    // Language nodes become a root layer only when the language is always part of
                    // the URL and is formatted as a root level.
                    if (Settings.LanguageInFriendlyUrl == UseLanguageInUrl.Always)
                    {
                        if (this.Settings.LanguageFormat == LanguageInUrlType.LanguageAsRootLevel)
                        {
                            // Every language node in this layer gets the same ID, R, and the same
                            // parent, R−1; they are told apart by LanguageID. The layer above then
                            // starts from R−1.
                            InLevelsList RootParentsList = new InLevelsList();

                            RootParentsList.Add(_UltimateRootParentID - 1);
                            foreach (LanguageItem Language in _LanguagesCatalogue)
                            {
                                ItemsTreeValue PathInfo;// nevyužitá proměnná

                                // The node name is the language text run through NormalizeName
                                // with the current Settings, the same treatment given to
                                // application directory names below.
                                _FriendlyNamesCatalogue.AddItem(
                                    NormalizeName(Language.LanguageText, Settings),
                                    ItemTypes.Language,
                                    _UltimateRootParentID,
                                    false,
                                    Language.LanguageID,
                                    RootParentsList,
                                    out PathInfo);

                                // This check keeps the log string from being built when the
                                // logging priority would discard it.
                                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH)
                                    DebugLog.Write("Přidána kategorie \"" + NormalizeName(Language.LanguageText, Settings) + "\", ID=" + _UltimateRootParentID.ToString() + ", ParentID=" + (_UltimateRootParentID - 1).ToString() + ", LanguageID=" + Language.LanguageID.ToString());
                            }
                            _UltimateRootParentID--;
                        }
                    }

                    // Only the local references are dropped; if the parent collection was stored
                    // in _LevelsParentsInfo above, it stays reachable through that field.
                    tmpLevelsParentsInfo = null;
                    tmpProductsInLevels = null;

                    // The virtual server path and FriendlyApplicationDir are joined and then split
                    // into directory segments, each of which becomes a root layer.
                    string virtualPath = @"";
                    virtualPath += _VirtualServerPath;

                    // cesta k aplikaci
                    virtualPath += Settings.FriendlyApplicationDir;

                    string[] appDirs = StringUtils.SeparatePathParts(virtualPath);

                        // Segments are added from last to first, so the first segment ends up
                        // outermost. For example, with segments a/b and no language layer, b gets
                        // ID R and parent R−1, and a gets ID R−1 and parent R−2.
                        for (int i = appDirs.GetLength(0) - 1; i >= 0; i--)
                        {
                            string appDir = appDirs[i];

                            InLevelsList RootParentsList = new InLevelsList();

                            RootParentsList.Add(_UltimateRootParentID - 1);

                            bool done = false;
                            // Each directory node is added once per language, so lookups in any
                            // language pass through the application directory layers.
                            foreach (LanguageItem Language in _LanguagesCatalogue)
                            {
                                ItemsTreeValue PathInfo;// nevyužitá proměnná

                                _FriendlyNamesCatalogue.AddItem(
                                    NormalizeName(appDir, Settings),
                                    ItemTypes.ApplicationDir,
                                    _UltimateRootParentID,
                                    false,
                                    Language.LanguageID, 
                                    RootParentsList,
                                    out PathInfo);

                                done = true;

                                if (_DebugLogCurrentLoggingPriority <= LoggingPriority.HIGH)
                                    DebugLog.Write("Přidána kategorie \"" + NormalizeName(appDir, Settings) + "\", ID=" + _UltimateRootParentID.ToString() + ", ParentID=" + (_UltimateRootParentID - 1).ToString() + ", LanguageID=" + Language.LanguageID.ToString());
                            }

                            _UltimateRootParentID--;
                        }

                    // These steps run only after the tree is complete. Action rules are
                    // initialized with the language catalogue, continuity URLs are built from the
                    // tree at lowest thread priority, and FriendlyUrlGenerate is told of the
                    // reload, all with the same engine.
                    _friendlyURLActions.Initialize(_LanguagesCatalogue, DBEngine);

                    _continuityURL.CreateContinuityURL(_FriendlyNamesCatalogue, ThreadPriority.Lowest);
                    
                    FriendlyUrlGenerate.FriendlyUrlManagerReloaded(DBEngine);
                    GlobalStats._Stats.FriendlyURLLoadingOccurrances.Inc();
                    // _IsLoaded is set here only when no exception occurred, and it is true only
                    // if every query step reported success.
                    this._IsLoaded = IsLoadedSuccessfully;
                }
                catch (Exception ex)
                {
					// On an exception the manager is marked not loaded, and every catalogue and
					// cache that exists is cleared so that none keeps data from the failed load.
					_IsLoaded = false;

                    DebugLog.Write("ERROR! Při načítání dat pro FriendlyURLManager nastala výjimka: " + ex.ToString(), LoggingPriority.ERROR);
                    GlobalStats._Stats.ErrorQueue.Add("ERROR! Při načítání dat pro FriendlyURLManager nastala výjimka: " + ex.Message);

                    if (_FriendlyNamesCatalogue != null) _FriendlyNamesCatalogue.Clear();
                    if (_LevelsFriendlyPathCache != null) _LevelsFriendlyPathCache.Clear();
                    if (_ProductFriendlyPathCache != null) _ProductFriendlyPathCache.Clear();
                    if (_CatalogueNumbersCatalogue != null) _CatalogueNumbersCatalogue.Clear();
                    if (_ProductIDCatalogue != null) _ProductIDCatalogue.Clear();
                    if (_LanguagesCatalogue != null) _LanguagesCatalogue.Clear();
                    if (_RenamedLevels != null) _RenamedLevels.Clear();
                    if (_RenamedProducts != null) _RenamedProducts.Clear();
                }
                finally
                {
                    // The shared engine's connection is released whether the load succeeded or
                    // threw.
                    DBEngine.DisposeConnection();
                }

                if (_IsLoaded)
                {
                    if (this.DebugLog.MinPriority <= LoggingPriority.ALL)
                    {
                        // The dump file goes into the debug log's directory, taken up to the last
                        // backslash; for example, a log at logs\fu.log gives
                        // logs\FriendlyNameCatalogue.txt.
                        string CatalogueFileName = this.DebugLog.FileName.Substring(0, this.DebugLog.FileName.LastIndexOf("\\")+1)+"FriendlyNameCatalogue.txt";
                        DebugLog.Write("FriendlyNamesCatalogue byl generován do souboru \"" + CatalogueFileName + "\"", LoggingPriority.ALL);
                        this._FriendlyNamesCatalogue.FlushToFile(CatalogueFileName);
                    }

                    DebugLog.Write("Načítání pěkných názvů z databáze bylo dokončeno.", LoggingPriority.NORMAL);
                    // The measured time runs from just before the first query to this point, so it
                    // includes tree building and the finishing calls, and it is stored in
                    // GlobalStats.
                    TimeSpan LoadingTime = (DateTime.Now - TimeStart);
                    DebugLog.Write("Doba načítání pěkných URL z DB do paměti: " + LoadingTime.TotalSeconds.ToString()
                        + " s", LoggingPriority.NORMAL);
                    GlobalStats._Stats.FriendlyURLLoadingTime.Value = LoadingTime;
                }
                else
                {
                    DebugLog.Write("WARNING! Načítání pěkných názvů skončilo neúspěšně!.", LoggingPriority.NORMAL);
                }
            }

        }

        /// <returns>celková velikost paměti</returns>
        internal long ForceGarbageCollection(bool ForceTotalMemory)
        {
            // Collect, wait for finalizers, then collect again, so that objects released by
            // finalizers are reclaimed before memory is measured. ForceTotalMemory is passed to
            // GC.GetTotalMemory, which may itself collect when the flag is true.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            long totalMemory = GC.GetTotalMemory(ForceTotalMemory);

            this.DebugLog.Write("GC.Collect() finished.", LoggingPriority.NORMAL);
            this.DebugLog.Write("TotalMemory = " + totalMemory.ToString(), LoggingPriority.NORMAL);

            return totalMemory;
        }

        /// <summary>
        /// Nahrání globálního nastavení pro překlad ISF URL a seznamu jazyků na podporovaném obchodu
        /// </summary>
        private void LoadSettings()
        {
            // Loads global settings and configuration parameters into Settings with its own
            // engine. It is not an update, so it is skipped if Settings are already loaded.
            DebugLog.Write("LoadSettings()", LoggingPriority.NORMAL);
            lock (SyncObjectForInitialization)
            {
                LoadSettingsFromDB(Settings, null, true, true, false);
            }
        }
        /// <summary>
        /// Passes a caller-supplied engine and flags straight through under the initialization
        /// lock; the caller keeps ownership of the engine.
        /// </summary>
        private void LoadSettings(DBEngine DBEngine, bool LoadGlobalSettings, bool LoadConfigParams, bool IsUpdate)
        {
            DebugLog.Write("LoadSettings()", LoggingPriority.NORMAL);
            lock (SyncObjectForInitialization)
            {
                LoadSettingsFromDB(Settings, DBEngine, LoadGlobalSettings, LoadConfigParams, IsUpdate);
            }
        }

        /// <summary>
        /// Načte nastavení pro účely generování pěkného názvu
        /// </summary>
		public bool ReloadSettingsForFriendlyNameGenerating()
        {
            // Loads a separate FriendlyURLSettings instance used for generating names, leaving
            // Settings untouched, and returns whether that load succeeded.
            DebugLog.Write("ReloadSettingsForFriendlyNameGenerating()", LoggingPriority.NORMAL);
			lock (SyncObjectForInitialization)
			{
                // A new instance is created on each call, so its IsLoaded is false and the
                // already-loaded guard in LoadSettingsFromDB never skips this load.
                _FriendlyNamesGenerationSettings = new FriendlyURLSettings();
				LoadSettingsFromDB(_FriendlyNamesGenerationSettings, null, true, true, false);
                return _FriendlyNamesGenerationSettings.IsLoaded;
			}
        }

        /// <summary>
        /// Loads LoadingSettings from the database, using the given engine or creating its own.
        /// Failures are only logged, never rethrown, so callers learn the outcome only through
        /// LoadingSettings.IsLoaded.
        /// </summary>
        private void LoadSettingsFromDB(FriendlyURLSettings LoadingSettings, DBEngine DBEngine, bool LoadGlobalSettings, bool LoadConfigParams, bool IsUpdate)
        {
            this.DebugLog.Write("Načítám nastavení z databáze...", LoggingPriority.NORMAL);
            // Without IsUpdate, an already loaded instance is left as it is; passing IsUpdate
            // forces the load to run again.
            if (!IsUpdate && LoadingSettings.IsLoaded)
            {
                this.DebugLog.Write("WARNING! Pokus o načtení nastavení několikrát najednou. Přeskakuji.", LoggingPriority.HIGH);
                return;
            }

            try
            {
            	bool DBEngineProvided;
            	DBEngine dbEngine;
                // The method owns the engine only when it creates it here, and only then does it
                // dispose the connection in the finally block below.
                if (DBEngine == null)
                {
					dbEngine = new DBEngine(this.ConnectionString);
                    dbEngine.CreationReason = "FriendlyUrlManager.LoadSettingsFromDB";
                    DBEngineProvided = false;
                }
                else
                {
                	dbEngine = DBEngine;
					DBEngineProvided = true;
                }

                try
                {
                    if (LoadingSettings.LoadFromDatabase(dbEngine,  LoadGlobalSettings, LoadConfigParams))
                    {
                        this.DebugLog.Write("Nastavení bylo úspěšně načteno: " + LoadingSettings.ToString(), LoggingPriority.NORMAL);
                    }
                    else
                        this.DebugLog.Write("ERROR! Nastavení se nepodařilo načíst.", LoggingPriority.ERROR);
                }
                finally
                {
                    // A caller-supplied engine is left open, because the caller may still use it
                    // after this method returns.
                    if (!DBEngineProvided)
                        dbEngine.DisposeConnection();
                }
            }
            catch (Exception ex)
            {
                this.DebugLog.Write("ERROR! Při načítání nastavení nastala výjimka:");
                this.DebugLog.Write(ex, LoggingPriority.HIGH);
            }
        }

        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, out string FriendlyURL)
        {
        	// Forwards with no host and RequireFriendlyUrl false to the overload that takes a
        	// host, which sets RequireCanonicalUrl to false.
        	return CreateFriendlyURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, (string) null, false, out FriendlyURL);
        }
        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, out string FriendlyURL, bool RequireCanonicalUrl)
        {
        	// Forwards with no host and RequireFriendlyUrl false to the full overload, keeping the
        	// caller's RequireCanonicalUrl.
        	return CreateFriendlyURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, (string) null, false, out FriendlyURL, RequireCanonicalUrl);
        }
        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL)
        {
        	// Forwards with no host to the host-taking overload, keeping RequireFriendlyUrl and
        	// leaving the canonical requirement false.
        	return CreateFriendlyURLForObject(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, (string) null, RequireFriendlyUrl, out FriendlyURL);
        }
        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL, bool RequireCanonicalUrl)
        {
        	// Goes straight to the internal method with no host and with both requirement flags
        	// taken from the caller.
        	return CreateFriendlyURLForObjectInternal(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, (string) null, RequireFriendlyUrl, out FriendlyURL, RequireCanonicalUrl);
        }
        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, string Host, bool RequireFriendlyUrl, out string FriendlyURL)
        {
        	// Uses the given host with RequireCanonicalUrl fixed to false.
        	return CreateFriendlyURLForObjectInternal(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, Host, RequireFriendlyUrl, out FriendlyURL, false);
        }

		public bool CreateFriendlyURLForAction(int ActionRuleID, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL)
		{
			// FriendlyURL stays empty and false is returned when no action rule with ActionRuleID
			// is found.
			FriendlyURL = string.Empty;
            URLActionDataRule.ActionDataRule rule;
			if (this._friendlyURLActions.FindAction(ActionRuleID, out rule))
			{
                // QueryStringParams is passed to the rule's UpdateQueryParamsToActionQueryParams
                // before the same Hashtable goes to the internal method. The rule is wrapped with
                // a null second argument, and no host or canonical requirement is used.
                rule.UpdateQueryParamsToActionQueryParams(QueryStringParams);
                return this.CreateFriendlyURLForObjectInternal(new URLData_ActionOrScriptRule(rule, (Hashtable) null), AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, null, RequireFriendlyUrl, out FriendlyURL, false);
			}

			return false;
		}

		public bool CreateFriendlyURLForScript(int ScriptRuleID, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL)
		{
			// FriendlyURL stays empty and false is returned when no script rule with ScriptRuleID
			// is found. Unlike the action path, the query parameters are passed on without first
			// being handed to the rule.
			FriendlyURL = string.Empty;

			URLActionScriptRule.ScriptDataRule rule;
			if (this._friendlyURLActions.FindScript(ScriptRuleID, out rule))
			{
				return this.CreateFriendlyURLForObjectInternal(new URLData_ActionOrScriptRule(rule), AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, null, RequireFriendlyUrl, out FriendlyURL, false);
			}

			return false;
		}

        public bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, string Host, bool RequireFriendlyUrl, out string FriendlyURL, bool RequireCanonicalUrl)
        {
            // The fullest overload: every argument, including host and both requirement flags, is
            // passed straight to CreateFriendlyURLForObjectInternal.
            return CreateFriendlyURLForObjectInternal(TranslatedObject, AbsoluteURL, QueryStringParams, LanguageID, Infrastructure, URLEncodeResult, Host, RequireFriendlyUrl, out FriendlyURL, RequireCanonicalUrl);
        }

	}
}
