/*
 * Bundles the references that a cache manager and its individual caches share: the manager, the
 * key-building delegate, the DB and file loggers, the performance counter provider and the
 * manager-wide state and statistics. A root instance built by the constructor has no current
 * statistics. The three Create methods copy every shared reference into a new instance and point
 * its CacheCurrentStateAndStatistics at the memory, permanent memory or disk part of
 * CacheManagerStateAndStatistics. ShrinkTaskCoreBase.DefaultTask writes to the current statistics,
 * so a shrinking cache needs one of these derived instances rather than the root.
 */
using System;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Souhrn objektů prvků cache, souhrn objektů cache jako celku a data pro logování</summary>
    /// <remarks>Vyvořeno proto, aby se eliminovil očekávaný problém s výkonem CacheManageru v případě práce s objekty jeh elementlů (pointr objektu, pointr hashtabulky aj. + management threads)</remarks>
    internal class CacheSharedObjects
    {
        /// <summary>Delegát funkce pro tvornbu klíče</summary>
        public delegate String CreateKeyDelegate(String objectType, String id, String ownerID, int userID, 
                                                      int languageID, int userRoleID, int userGroupID, int sessionID);

        private CacheManager _cacheManager;
        private CreateKeyDelegate _createKey;
        private Monitoring.PerformanceCounterProvider _performanceCounterProvider;
        /// <summary>
        /// Manager-wide statistics; every derived instance holds this same reference.
        /// </summary>
        private CacheManagerStateStatistics _cacheManagerStateAndStatistics;
        /// <summary>
        /// Null in any instance from the constructor; only the Create methods or the setter give it
        /// a value.
        /// </summary>
        private CacheStateStatistics _cacheCurrentStateAndStatistics;
        private CacheLogObject _cacheLogObject;
        private CacheFileLog _cacheLogToFile;

        /// <param name="cm">CacheManager</param>
        /// <param name="createKeyDelegate">Delegát funkce pro tvornbu klíče</param>
        public CacheSharedObjects(CacheManager cm, CreateKeyDelegate createKeyDelegate, CacheLogObject cLogObject, 
            CacheFileLog cFileLog, Monitoring.PerformanceCounterProvider pcp, CacheManagerStateStatistics cSStatetatistics)
        {
            _cacheManager = cm;
            _createKey = createKeyDelegate;
            _cacheLogObject = cLogObject;
            this._cacheLogToFile = cFileLog;
            this._performanceCounterProvider = pcp;
            this._cacheManagerStateAndStatistics = cSStatetatistics;
            this._cacheCurrentStateAndStatistics = null;
        }

        /// <summary>CacheManager</summary>
        public CacheManager CacheManager
        {
            get { return _cacheManager; }
            set { _cacheManager = value; }
        }


        /// <summary>Delegát funkce pro tvorbu klíče</summary>
        public CreateKeyDelegate CreateKey
        {
            get { return _createKey; }
            set { _createKey = value; }
        }

        /// <summary>PerformanceCounter provider</summary>
        public Monitoring.PerformanceCounterProvider PerformanceCounterProvider
        {
            get { return _performanceCounterProvider; }
            set { _performanceCounterProvider = value; }
        }

        /// <summary>CacheLogObject</summary>
        public CacheLogObject CacheLogObject
        {
            get { return _cacheLogObject; }
            set { _cacheLogObject = value; }
        }

        public CacheFileLog CacheLogToFile
        {
            get { return _cacheLogToFile; }
            set { _cacheLogToFile = value; }
        }

        /// <summary>Celkový state a statistics CacheManageru</summary>
        public CacheManagerStateStatistics CacheManagerStateAndStatistics
        {
            get { return _cacheManagerStateAndStatistics; }
            set { _cacheManagerStateAndStatistics = value; }
        }

        /// <summary>Aktuální zvolený state a statistics CacheManageru</summary>
        public CacheStateStatistics CacheCurrentStateAndStatistics
        {
            get { return _cacheCurrentStateAndStatistics; }
            set { _cacheCurrentStateAndStatistics = value; }
        }

        public LogObject LogObject
        {
            get
            {
                // Null when no CacheLogObject was supplied; otherwise the LogObject inside it,
                // which may itself be null.
                if (_cacheLogObject != null) return _cacheLogObject.LogObject;
                else return null;
            }
        }


        

        /// <summary>
        /// The copy has its own fields holding the same references. Replacing a reference through a
        /// setter on one object does not affect the other, but changes made inside the shared
        /// objects are seen by both. CacheManagerStateAndStatistics must be non-null here.
        /// </summary>
        public CacheSharedObjects CreateMemoryCacheSharedObjects()
        {
            CacheSharedObjects mscso = new CacheSharedObjects(_cacheManager, CreateKey, _cacheLogObject, CacheLogToFile, PerformanceCounterProvider, CacheManagerStateAndStatistics);
            mscso.CacheCurrentStateAndStatistics = CacheManagerStateAndStatistics.MemoryCacheStateStatistics;
            return mscso;
        }

        /// <summary>
        /// Same as CreateMemoryCacheSharedObjects, but the current statistics are the permanent
        /// memory cache's.
        /// </summary>
        public CacheSharedObjects CreatePermanentMemoryCacheSharedObjects()
        {
            CacheSharedObjects mscso = new CacheSharedObjects(_cacheManager, CreateKey, _cacheLogObject, CacheLogToFile, PerformanceCounterProvider, CacheManagerStateAndStatistics);
            mscso.CacheCurrentStateAndStatistics = CacheManagerStateAndStatistics.PermanentMemoryCacheStateStatistics;
            return mscso;
        }

        /// <summary>
        /// Same as CreateMemoryCacheSharedObjects, but the current statistics are the disk cache's.
        /// </summary>
        public CacheSharedObjects CreateDiskCacheSharedObjects()
        {
            CacheSharedObjects dcso = new CacheSharedObjects(_cacheManager, CreateKey, _cacheLogObject, CacheLogToFile, PerformanceCounterProvider, CacheManagerStateAndStatistics);
            dcso.CacheCurrentStateAndStatistics = CacheManagerStateAndStatistics.DiskCacheStateStatistics;
            return dcso;
        }

    }
}
