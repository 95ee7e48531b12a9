/*
 * Fronts three cache stores (memory, permanent memory and disk) behind one object. It builds each
 * store from a configured implementation name with its own CacheSettings, then routes Add, Get and
 * Remove calls to the store chosen by the item's CacheType or by the requested type. Keys are
 * dot-joined from object type, id, owner and the user, language, role, group and session numbers,
 * and the key builder is also handed to the stores through CacheSharedObjects. Before each Add and
 * Get the disk store may be moved to another drive, steered by process-wide static state: one
 * FileSystemWatcher on the drive root, the current and next drive, and a delayed switch that
 * reacts to a DiskCacheSwitchInfo.xml file. Data operations time themselves, feed success, failure
 * and duration counters and write a CacheTracer whose priority rises on empty keys, lock timeouts,
 * slow calls or exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using System.Linq;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.Cache.CacheEmpty;
using Quaretix.InShop.Misc.Cache.CacheInDiskStrip;
using Quaretix.ValleTra.Misc.Cache.CacheInMemoryBase;
using Quaretix.InShop.Misc.Cache.CacheInFileBlocks;
using Quaretix.InShop.Misc.Monitoring;

namespace Quaretix.InShop.Misc.Cache
{
  public class CacheManager : IDisposable
  {
    #region private
    /// <summary>
    /// Marker type with no members: passing typeof(PermanentMemoryType) as typeInstance to Get
    /// makes the lookup start in the permanent memory store, then fall through to memory and disk.
    /// </summary>
    public class PermanentMemoryType { };

    /// <summary>
    /// Fallback types built through Activator in CreateCacheImplementation when the configured name
    /// matches none of the four known names, including a null or empty name; both memory stores
    /// share the same fallback.
    /// </summary>
    private Type _defaultDiskCacheType = typeof(CacheManagerDiskStrip);
    private Type _defaultMemoryCacheType = typeof(CacheManagerMemoryBase);
    private Type _defaultPermanentMemoryCacheType = typeof(CacheManagerMemoryBase);

    /// <summary>
    /// Matched case-insensitively in CreateCacheImplementation. The permanent memory name is always
    /// copied from the memory name, and the disk name is used again whenever a drive switch builds
    /// a replacement disk store.
    /// </summary>
    private string _diskCacheImplementationName = string.Empty;
    private string _memoryCacheImplementationName = string.Empty;
    private string _permanentMemoryCacheImplementationName = string.Empty;

    /// <summary>
    /// One settings object per store, kept for the life of this manager; the disk one is changed in
    /// place by a drive switch (RootDirectory) and by the capacity, remove-factor and switching
    /// properties.
    /// </summary>
    private CacheSettings _diskCacheSettings = null;
    private CacheSettings _memoryCacheSettings = null;
    private CacheSettings _permanentMemoryCacheSettings = null;

    /// <summary>
    /// The current store instances, replaced by ClearCache and, for disk, by a drive switch.
    /// _oldDiskCacheManager keeps the disk store a switch replaced until
    /// ReleaseOldDiskCacheManagerAfterTimeout disposes it.
    /// </summary>
    private ICacheManager _diskCacheManager = null;
    private ICacheManager _oldDiskCacheManager = null;
    private ICacheManager _memoryCacheManager = null;
    private ICacheManager _permanentMemoryCacheManager = null;

    /// <summary>
    /// This same object is passed to all three CacheSettings constructors, so the Enabled property
    /// writes one flag that every settings object was given.
    /// </summary>
    private LockBool _cacheEnabled = new LockBool(true);

    /// <summary>
    /// Created in CacheManagerInitialize and handed into CacheSharedObjects, from which each store
    /// receives its own shared-object set.
    /// </summary>
    private CacheLogObject _cacheLogObject = null;
    private CacheManagerStateStatistics _cacheManagerStateStatistics = null;

    private CacheFileLog _cacheFileLog = null;

    private CacheSharedObjects _cacheSharedObject = null;

    /// <summary>
    /// Throttle clocks for RecreateDiskCacheManagerIfNeeded: the first gates any drive check at
    /// all, the second gates the full drive lookup. _diskSwitchTime records the last swap and stays
    /// DateTime.MinValue until one happens, which LastDiskSwitchTime then returns.
    /// </summary>
    private LockDateTime _lastCheckDiskSwitch = new LockDateTime(DateTime.Now);
    private LockDateTime _lastCheckDiskSwitch2 = new LockDateTime(DateTime.Now);
    private LockDateTime _diskSwitchTime = new LockDateTime(DateTime.MinValue);

    /// <summary>
    /// Plain flags stored here and read or written only through the properties of the same names in
    /// this class.
    /// </summary>
    private bool _removeUnsavedCollection = false;
    private bool _randomCollectionCaching = true;
    private bool _collectionSaveUsedQuery = false;

    private bool _isDisposed = false;

    /// <summary>
    /// Result of GetSwitchDriveInfo; the default values mean stay on the current drive.
    /// </summary>
    internal class SwitchDriveInfo
    {
      /// <summary>
      /// Set together with NewDrive; callers act on NewDrive only when this is true.
      /// </summary>
      public bool NeedToSwitch = false;
      public string NewDrive = string.Empty;
      public DateTime SwitchToTime = DateTime.MaxValue;
    }

    #region Const for Cache Internal
    /// <summary>
    /// Defaults fed to the three CacheSettings objects: the disk store holds up to 15000 items in
    /// parts of 500, both memory stores 5000 in parts of 500, with remove factor 10 and weights of
    /// 1.
    /// </summary>
    private const bool C_CacheEnable = true;
    private const int C_CacheMemoryCapacity = 5000;
    private const int C_CacheMemoryCountItemsInPart = 500;
    private const int C_CacheDiskCapacity = 15000;
    private const int C_CacheDiskCountItemsInPart = 500;
    private const int C_CacheMemoryRemoveFactor = 10;
    private const int C_CacheDiskRemoveFactor = 10;
    private const int C_ShrinkCacheMemoryPriorityWeightItem = 1;
    private const int C_ShrinkCacheDiskPriorityWeightItem = 1;
    private const int C_ShrinkCacheMemoryUsageWeightItem = 1;
    private const int C_ShrinkCacheDiskUsageWeightItem = 1;
    /// <summary>
    /// Lock waits in milliseconds, as the lock-timeout trace messages print them. A single Remove
    /// waits 200 ms by default, Add and Get 1000 ms.
    /// </summary>
    public const int C_TimeoutLockAdd = 1000;
    public const int C_TimeoutLockRemove = 200;
    public const int C_TimeoutLockGet = 1000;
    public const int C_TimeoutSubPartsShort = 25;
    public const int C_TimeoutSubParts = 100;
    public const int C_TimeoutSubPartsLong = 200;

    /// <summary>
    /// Millisecond limits compared with each call's Stopwatch time; a slower Get, Add or single-key
    /// Remove raises its tracer to WARNING.
    /// </summary>
    public const int C_MAX_READ_DURATION = 2000;
    public const int C_MAX_WRITE_DURATION = 2000;
    public const int C_MAX_REMOVE_DURATION = 2000;

    private const bool C_UseCacheTableTypes = true;
    /// <summary>
    /// Compared with the seconds since _diskSwitchTime before a replaced disk store is disposed.
    /// </summary>
    private const int OLD_INSTANCE_RELEASE_TIMEOUT = 60 * 3; // 3 minuty
    #endregion

    #endregion private

    #region Scope

    /// <summary>
    /// The statistics object every data operation updates; ClearCache writes its success figures to
    /// the trace and then restarts its counters.
    /// </summary>
    public CacheManagerStateStatistics CacheStateAndStatistics
    {
      get { return _cacheManagerStateStatistics; }
    }

    public DateTime LastDiskSwitchTime
    {
      get { return _diskSwitchTime.DateTime; }
    }

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// The shorter constructors pass an empty root directory and a null log directory and counter
    /// provider.
    /// </summary>
    public CacheManager(string diskCacheImplementationName, string memoryCacheImplementationName)
      : this(diskCacheImplementationName, memoryCacheImplementationName, string.Empty, null, null)
    {
    }

    public CacheManager(string diskCacheImplementationName, string memoryCacheImplementationName, string rootDirectory)
      : this(diskCacheImplementationName, memoryCacheImplementationName, rootDirectory, null, null)
    {
    }

    public CacheManager(string diskCacheImplementationName, string memoryCacheImplementationName, string rootDirectory, PerformanceCounterProvider performanceCounterProvider)
      : this(diskCacheImplementationName, memoryCacheImplementationName, rootDirectory, null, performanceCounterProvider)
    {
    }

    /// <summary>
    /// The fields themselves go by reference, so the stores created inside CacheManagerInitialize
    /// land directly in _diskCacheManager, _memoryCacheManager and _permanentMemoryCacheManager.
    /// </summary>
    public CacheManager(string diskCacheImplementationName, string memoryCacheImplementationName, string rootDirectory, string logDirectory, PerformanceCounterProvider performanceCounterProvider)
    {
      CacheManagerInitialize(diskCacheImplementationName, memoryCacheImplementationName,
           ref _diskCacheManager, ref _memoryCacheManager, ref _permanentMemoryCacheManager,
           rootDirectory, logDirectory, performanceCounterProvider);
    }

    /// <summary>
    /// The order matters: file log, statistics and shared objects exist before the stores, the
    /// settings exist before any Initialize, and the disk RootDirectory and counter provider are
    /// set after the instances are created but before the first store is initialized.
    /// </summary>
    private void CacheManagerInitialize(string diskCacheImplementationName, string memoryCacheImplementationName,
        ref ICacheManager diskCacheManager, ref ICacheManager memoryCacheManager, ref ICacheManager permanentMemoryCacheManager,
        string rootDirectory, string logDirectory, PerformanceCounterProvider performanceCounterProvider)
    {
      _diskCacheImplementationName = diskCacheImplementationName;
      _memoryCacheImplementationName = memoryCacheImplementationName;
      // There is no separate parameter for the permanent memory store; it takes the memory
      // implementation name.
      _permanentMemoryCacheImplementationName = memoryCacheImplementationName;

      _cacheFileLog = new CacheFileLog(logDirectory);
      _cacheLogObject = new CacheLogObject();
      _cacheManagerStateStatistics = new CacheManagerStateStatistics(DateTime.Now);

      // CreateKey is passed as a delegate so code outside this class can build keys in the same
      // dot-joined format that the Add and Remove overloads use.
      _cacheSharedObject = new CacheSharedObjects(this,
          new CacheSharedObjects.CreateKeyDelegate(CreateKey),
          _cacheLogObject, _cacheFileLog, null, _cacheManagerStateStatistics);

      // Disk and memory settings differ only in capacity; all three share the enabled flag, the
      // lock timeouts and the table-types default.
      _diskCacheSettings = new CacheSettings(
          _cacheEnabled, C_CacheDiskCapacity, C_CacheDiskCountItemsInPart, C_CacheDiskRemoveFactor,
          C_ShrinkCacheDiskPriorityWeightItem, C_ShrinkCacheDiskUsageWeightItem,
          C_TimeoutLockAdd, C_TimeoutLockRemove, C_TimeoutLockGet, C_UseCacheTableTypes);
      _memoryCacheSettings = new CacheSettings(
          _cacheEnabled, C_CacheMemoryCapacity, C_CacheMemoryCountItemsInPart, C_CacheMemoryRemoveFactor,
          C_ShrinkCacheMemoryPriorityWeightItem, C_ShrinkCacheMemoryUsageWeightItem,
          C_TimeoutLockAdd, C_TimeoutLockRemove, C_TimeoutLockGet, C_UseCacheTableTypes);
      _permanentMemoryCacheSettings = new CacheSettings(
          _cacheEnabled, C_CacheMemoryCapacity, C_CacheMemoryCountItemsInPart, C_CacheMemoryRemoveFactor,
          C_ShrinkCacheMemoryPriorityWeightItem, C_ShrinkCacheMemoryUsageWeightItem,
          C_TimeoutLockAdd, C_TimeoutLockRemove, C_TimeoutLockGet, C_UseCacheTableTypes);

      // Creates the three instances without initializing them; an unmatched name falls back to the
      // default types.
      CacheManagerCreateImplementations(ref diskCacheManager, true, ref memoryCacheManager, true, ref permanentMemoryCacheManager, true);

      // Set before Initialize so the disk store starts in this directory; the empty string from
      // the two-argument constructor is passed on unchanged.
      _diskCacheSettings.RootDirectory = rootDirectory;
      // Assigned before the shared-object sets for the stores are created on the next lines.
      _cacheSharedObject.PerformanceCounterProvider = performanceCounterProvider;

      // Each store gets a fresh shared-object set from CacheSharedObjects together with its own
      // settings object.
      _diskCacheManager.Initialize(_cacheSharedObject.CreateDiskCacheSharedObjects(), _diskCacheSettings);
      _memoryCacheManager.Initialize(_cacheSharedObject.CreateMemoryCacheSharedObjects(), _memoryCacheSettings);
      _permanentMemoryCacheManager.Initialize(_cacheSharedObject.CreatePermanentMemoryCacheSharedObjects(), _permanentMemoryCacheSettings);

      // Logs the directory the disk store reports after Initialize.
      _cacheFileLog.Write(string.Format("CacheManager vytvořen, dir: {0}", _diskCacheManager.CacheDirectory));
    }

    /// <summary>
    /// Opens both throttle gates at once, but still does nothing unless SwitchingDrivesEnabled is
    /// set on the disk settings.
    /// </summary>
    public void RecreateDiskCacheManager()
    {
      RecreateDiskCacheManagerIfNeeded(true);
    }

    /// <summary>
    /// Seconds between full drive lookups: 480 plus a random 0 to 119, drawn once per process when
    /// the type is initialized. The result lies between 480 and 599 seconds and differs between
    /// processes.
    /// </summary>
    private static int RND_VAR_CHECK = (60 * 8) + new Random().Next(120);
    /// <summary>
    /// Process-wide drive state shared by every CacheManager and the static watcher handlers.
    /// _USE_DISK_DRIVE is the root the watcher was last placed on or a delayed switch moved to, and
    /// _NEXT_DISK_DRIVE is the root a pending delayed switch aims at.
    /// </summary>
    private static string _USE_DISK_DRIVE = null;
    private static string _NEXT_DISK_DRIVE = null;
    /// <summary>
    /// Passed to AddSeconds, so the cheap check runs once more than 10 seconds have passed since
    /// the previous one.
    /// </summary>
    private const int MAX_MINS_FOR_SWITCH_DISK = 10;
    /// <summary>
    /// File looked for in each drive root. Its presence marks that drive as one to leave, and its
    /// DRIVE and INTERVAL elements name the target drive and the delay.
    /// </summary>
    public const string DiskSwitchInfoFileName = "DiskCacheSwitchInfo.xml";

    /// <summary>
    /// Called with force false at the start of every Add and Get, so two gates keep the cost low.
    /// The first passes every 10 seconds and also releases a replaced disk store once its grace
    /// period is over. The second runs the drive lookup only after RND_VAR_CHECK seconds or when
    /// the current drive looks wrong.
    /// </summary>
    private void RecreateDiskCacheManagerIfNeeded(bool force)
    {
      if (_diskCacheSettings.SwitchingDrivesEnabled)
      {
        if (force || _lastCheckDiskSwitch.DateTime < DateTime.Now.AddSeconds(-MAX_MINS_FOR_SWITCH_DISK))
        {
          if (_oldDiskCacheManager != null)
          {
            // Runs before the timestamp update, so a replaced store is checked for release on
            // every pass of the first gate.
            ReleaseOldDiskCacheManagerAfterTimeout(OLD_INSTANCE_RELEASE_TIMEOUT);
          }

          _lastCheckDiskSwitch.DateTime = DateTime.Now;

          // Besides the random interval, the lookup runs at once in three cases: no drive is known
          // yet, the watcher or InvokeSwitchToNextDrive moved _USE_DISK_DRIVE away from the
          // current root, or the current root no longer exists.
          if (force || (_lastCheckDiskSwitch2.DateTime < DateTime.Now.AddSeconds(-RND_VAR_CHECK)
              || string.IsNullOrEmpty(_USE_DISK_DRIVE) || CacheDriveRoot != _USE_DISK_DRIVE
              || !Directory.Exists(CacheDriveRoot)))
          {
            _lastCheckDiskSwitch2.DateTime = DateTime.Now;
            string actualDrive = CacheDriveRoot;
            try
            {
              // Reads the switch file on the current root. See GetSwitchDriveInfo for how a
              // missing root or an invalid file leads to the first other usable drive.
              SwitchDriveInfo sdi = GetSwitchDriveInfo(actualDrive, _diskCacheSettings.DrivesForSwitching);
              if (sdi.NeedToSwitch)
              {
                // The new store uses the same implementation name as the current one and gets
                // fresh shared objects when initialized below.
                ICacheManager diskCacheManager = CreateCacheImplementation(_diskCacheImplementationName, _defaultDiskCacheType);
                string cacheRootDirectory = _diskCacheSettings.RootDirectory;
                // Rebases the root directory by cutting off as many characters as the new root
                // has. For RootDirectory c:\cache\data and NewDrive d:\ (3 characters),
                // Substring(3) is cache\data and the result is d:\cache\data. This relies on both
                // roots having the same length.
                cacheRootDirectory = Path.Combine(sdi.NewDrive, cacheRootDirectory.Substring(sdi.NewDrive.Length));
                // The settings object is the one the outgoing store was initialized with, so from
                // here on its RootDirectory names the new drive.
                _diskCacheSettings.RootDirectory = cacheRootDirectory;
                diskCacheManager.Initialize(_cacheSharedObject.CreateDiskCacheSharedObjects(), _diskCacheSettings);
                _cacheFileLog.Write(string.Format("DISK SWITCHING: New DiskCacheManager created, dir: {0}", diskCacheManager.CacheDirectory));
                // The swap and the switch time are written while holding the lock on the outgoing
                // store. ReleaseOldDiskCacheManagerAfterTimeout later tries Monitor.TryEnter on
                // that same object.
                lock (_diskCacheManager)
                {
                  _oldDiskCacheManager = _diskCacheManager;
                  _diskCacheManager = diskCacheManager;
                  _diskSwitchTime.DateTime = DateTime.Now;
                }
                // The replaced store stops shrinking but is not disposed until at least
                // OLD_INSTANCE_RELEASE_TIMEOUT seconds after the swap.
                _oldDiskCacheManager.StopShrink();

                // Moves the process-wide watcher to the new drive root and sets _USE_DISK_DRIVE to
                // it, provided that root exists.
                SetupFileSystemWatcher(sdi.NewDrive);
              }
            }
            catch (Exception e)
            {
              // Errors in the lookup and swap are only logged, so they do not reach the Add or Get
              // that triggered the check, and the current store stays in place.
              _cacheFileLog.Write(e, LoggingPriority.ERROR);
            }
          }
        }
      }
    }

    /// <summary>
    /// Disposes the replaced disk store only when more than timeout seconds have passed since the
    /// last swap and its lock can be taken without waiting; otherwise it waits for a later check.
    /// With timeout 180 and a swap 200 seconds ago it is released, and at 150 seconds it is kept.
    /// </summary>
    private void ReleaseOldDiskCacheManagerAfterTimeout(int timeout)
    {
      TimeSpan ts = DateTime.Now - _diskSwitchTime.DateTime;
      if (ts.TotalSeconds > timeout)
      {
        ICacheManager obj = _oldDiskCacheManager;
        if ((obj != null) && (Monitor.TryEnter(obj)))
        {
          try
          {
            if (obj != null)
            {
              string tmpDir = obj.CacheDirectory;
              // The field is cleared before Dispose, so later checks no longer see this instance.
              _oldDiskCacheManager = null;
              obj.Dispose();
              _cacheFileLog.Write(string.Format("DISK SWITCHING: Old DiskCacheManager released, dir: {0}", tmpDir));
            }
          }
          finally
          {
            Monitor.Exit(obj);
          }
        }
      }
    }

    /// <summary>
    /// Places the static watcher on the root of the current cache directory and logs whether drive
    /// switching is enabled; the watcher is set up even when switching is off.
    /// </summary>
    public void SetupFileSystemWatcher()
    {
      string root = Path.GetPathRoot(CacheDirectory);
      SetupFileSystemWatcher(root);
      _cacheFileLog.Write(string.Format("DISK SWITCHING: {0}, FileSystemWatcher initialized", SwitchingDiskDrivesEnabled));
    }

    /// <summary>
    /// One watcher for the whole process, shared by every CacheManager instance.
    /// </summary>
    private static FileSystemWatcher _diskRootWatcher;

    /// <summary>
    /// Keeps the current watcher when it already watches exactly this path string; otherwise it
    /// unhooks and disposes it before making a new one. If the root does not exist, no watcher
    /// remains and _USE_DISK_DRIVE keeps its previous value.
    /// </summary>
    public static void SetupFileSystemWatcher(string diskRoot)
    {
      if (_diskRootWatcher != null)
      {
        if (_diskRootWatcher.Path == diskRoot) return;

        _diskRootWatcher.Created -= diskRootWatcher_Changed;
        _diskRootWatcher.Changed -= diskRootWatcher_Changed;
        _diskRootWatcher.Dispose();
        _diskRootWatcher = null;
      }

      if (Directory.Exists(diskRoot))
      {
        _USE_DISK_DRIVE = diskRoot;
        // Watches only DiskSwitchInfoFileName in the root directory itself; creation and change
        // events go to the same handler.
        _diskRootWatcher = new FileSystemWatcher(diskRoot, DiskSwitchInfoFileName);
        _diskRootWatcher.Changed += diskRootWatcher_Changed;
        _diskRootWatcher.Created += diskRootWatcher_Changed;
        _diskRootWatcher.EnableRaisingEvents = true;
      }
    }

    /// <summary>
    /// Process-wide state of a pending delayed switch, read through IsPlannedDriveSwitch and
    /// PlannedTimeForDriveSwitch.
    /// </summary>
    private static LockDateTime _PlannedTimeToSwitch = new LockDateTime(DateTime.MinValue);
    private static LockBool _IsPlannedToSwitch = new LockBool(false);

    /// <summary>
    /// Reacts to the switch file appearing or changing. If no switch is pending yet, it records the
    /// target root, sets the pending flag and schedules InvokeSwitchToNextDrive after a random
    /// delay. Because of the flag, repeated watcher events during the wait schedule no second call.
    /// </summary>
    private static void diskRootWatcher_Changed(object sender, FileSystemEventArgs e)
    {
      if (_IsPlannedToSwitch.Bool) return;

      // Called with a bare root such as c:\, the subdirectory part is empty, so the result is
      // either that same root (no switch needed) or the root the switch file leads to.
      string newDisk = GetNewDiskCacheRootDirectory(_USE_DISK_DRIVE, _DRIVES_FOR_SWITCHING);
      string root = Path.GetPathRoot(newDisk);

      #region Delay flow call for switch drive - produce to call appropriate new diskCache instance
      _NEXT_DISK_DRIVE = root;
      _IsPlannedToSwitch.Bool = true;
      Random rnd = new Random();
      // A delay of 0 to 599 whole seconds; a draw of 137 waits 137000 ms. Each process draws its
      // own delay, so processes watching the same drive spread their moves over up to ten minutes.
      int variable = rnd.Next(60 * 10 /*60 seconds * 10 minuts*/);
      int rndMilis = variable * 1000 /* one second*/;
      _PlannedTimeToSwitch.DateTime = DateTime.Now.AddMilliseconds(rndMilis);
      // The continuation runs after the delay on a thread-pool thread; the event handler itself
      // returns at once.
      Task.Delay(rndMilis).ContinueWith(InvokeSwitchToNextDrive);
      #endregion
    }

    /// <summary>
    /// Raised with a null sender after a delayed switch changed _USE_DISK_DRIVE; subscribers attach
    /// to the static event, not to an instance.
    /// </summary>
    public static event EventHandler OnSwitchToNextDriveRequired;

    /// <summary>
    /// Clears the pending flag, then repeats the lookup because the switch file may have changed
    /// during the delay. Only a root different from _USE_DISK_DRIVE updates the static drive and
    /// raises the event. That root no longer equals CacheDriveRoot, so the next Add or Get past the
    /// 10-second gate runs the full lookup and swaps the disk store.
    /// </summary>
    static private void InvokeSwitchToNextDrive(Task task)
    {
      _IsPlannedToSwitch.Bool = false;
      string newDisk = GetNewDiskCacheRootDirectory(_USE_DISK_DRIVE, _DRIVES_FOR_SWITCHING);

      string root = Path.GetPathRoot(newDisk);
      if (root != _USE_DISK_DRIVE)
      {
        _USE_DISK_DRIVE = root;
        OnSwitchToNextDriveRequired?.Invoke(null, EventArgs.Empty);
      }
    }


    /// <summary>
    /// Chooses the drive to start on. Every listed drive that exists and whose own switch file does
    /// not ask to leave it is a candidate. One candidate is returned as is; with none the root of
    /// cacheRootDirectory is used; with several, the first on which the same subdirectory already
    /// exists wins, otherwise a random one.
    /// </summary>
    public static string GetStartupDriveForDiskCache(string cacheRootDirectory, string[] drivesForSwitching)
    {
      List<string> drivesForUse = new List<string>();
      foreach (string drive in drivesForSwitching)
      {
        // Candidates are normalized, so they come back in lower case with a trailing backslash,
        // such as d:\.
        string use_drive = normalizeDriveName(drive);
        if (Directory.Exists(use_drive))
        {
          SwitchDriveInfo sdi = GetSwitchDriveInfo(use_drive, drivesForSwitching);
          if (!sdi.NeedToSwitch)
            drivesForUse.Add(use_drive);
        }
      }
      if (drivesForUse.Count == 1)
        return drivesForUse[0];
      if (drivesForUse.Count == 0)
        return Path.GetPathRoot(cacheRootDirectory);

      foreach (string drive in drivesForUse)
      {
        // Same equal-length root assumption as the drive switch: for c:\cache and candidate d:\
        // this checks whether d:\cache exists.
        string useDrive = Path.Combine(drive, cacheRootDirectory.Substring(drive.Length));
        if (Directory.Exists(useDrive))
          return drive;
      }

      Random random = new Random();
      int idx = random.Next(drivesForUse.Count);
      return drivesForUse[idx];
    }

    /// <summary>
    /// Example: cacheRootDirectory c:\cache with startup drive d:\ gives d:\cache.
    /// </summary>
    public static string GetStartupCacheRootDirectory(string cacheRootDirectory, string[] drivesForSwitching)
    {
      string root = GetStartupDriveForDiskCache(cacheRootDirectory, drivesForSwitching);
      string dir = Path.Combine(root, cacheRootDirectory.Substring(root.Length)); ;

      return dir;
    }

    /// <summary>
    /// Returns cacheRootDirectory unchanged when its root exists, is allowed (a null or empty list
    /// allows any root) and needs no switch. Otherwise it follows at most two hops: if the target
    /// drive's own file asks to move again, the second target is used. If the root is missing or
    /// not listed, the first existing listed drive decides, or the drive its file points to.
    /// </summary>
    public static string GetNewDiskCacheRootDirectory(string cacheRootDirectory, string[] drivesForSwitching)
    {
      string d = Path.GetPathRoot(cacheRootDirectory);
      // Array.IndexOf compares exact strings, so a list entry counts only if it is written exactly
      // as Path.GetPathRoot returns the root.
      bool isValidDrive = drivesForSwitching == null || drivesForSwitching.Length == 0 || Array.IndexOf<string>(drivesForSwitching, d) != -1;
      string subDirectories = cacheRootDirectory.Substring(d.Length);
      // Example: for c:\cache the part after c:\ is cache, which becomes \cache; for a bare root
      // it stays empty.
      if (!string.IsNullOrEmpty(subDirectories) && !subDirectories.StartsWith(@"\"))
        subDirectories = @"\" + subDirectories;

      if (Directory.Exists(d) & isValidDrive)
      {
        SwitchDriveInfo sdi = GetSwitchDriveInfo(d, drivesForSwitching);
        if (!sdi.NeedToSwitch)
          return cacheRootDirectory;

        string newCacheRootDirectory;

        // The second lookup is made on the target drive, so a target that is itself marked to be
        // left forwards once more.
        SwitchDriveInfo sdi2 = GetSwitchDriveInfo(sdi.NewDrive, drivesForSwitching);

        if (!sdi2.NeedToSwitch)
          newCacheRootDirectory = sdi.NewDrive + subDirectories;
        else
          newCacheRootDirectory = sdi2.NewDrive + subDirectories;

        return newCacheRootDirectory;
      }
      else
      {
        // na novy pokus nalezt existujici disk
        foreach (string drive in drivesForSwitching)
        {
          // Drives are taken in list order and the first existing one decides the result, either
          // itself or the drive its switch file names. If none exists, cacheRootDirectory comes
          // back unchanged; a null list throws here.
          string usedrive = normalizeDriveName(drive);
          if (Directory.Exists(usedrive))
          {
            SwitchDriveInfo sdi = GetSwitchDriveInfo(usedrive, drivesForSwitching);
            string newCacheRootDirectory;
            if (sdi.NeedToSwitch)
            {
              newCacheRootDirectory = sdi.NewDrive + subDirectories;
              return newCacheRootDirectory;
            }
            else
            {
              newCacheRootDirectory = usedrive + subDirectories;
              return newCacheRootDirectory;
            }
          }
        }
      }

      return cacheRootDirectory;
    }

    /// <summary>
    /// Decides whether driveRoot should be left and for which drive. A missing root leads to the
    /// first other listed drive that exists and has no switch file; an existing root without a
    /// switch file means no switch. With a switch file, an existing drive named in DRIVE becomes
    /// the target; an unreadable file or one without DRIVE falls back to the first other usable
    /// drive. Exceptions, such as an unparsable INTERVAL, reach the caller.
    /// </summary>
    static SwitchDriveInfo GetSwitchDriveInfo(string driveRoot, string[] drives)
    {
      SwitchDriveInfo sdi = new SwitchDriveInfo();
      try
      {
        if (!Directory.Exists(driveRoot))
        {
          foreach (string drive in drives)
          {
            string useDrive = normalizeDriveName(drive);
            // Names are compared ignoring case, so the current root is not picked as its own
            // replacement.
            if (string.Compare(useDrive, driveRoot, true) != 0)
            {
              string info = Path.Combine(useDrive, DiskSwitchInfoFileName);
              // A drive carrying its own switch file is skipped here, so a drive marked to be left
              // is not chosen as the target.
              if (Directory.Exists(useDrive) && !File.Exists(info))
              {
                sdi.NeedToSwitch = true;
                sdi.NewDrive = useDrive;
                return sdi;
              }
            }
          }
        }

        string file = Path.Combine(driveRoot, DiskSwitchInfoFileName);

        if (File.Exists(file))
        {
          System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
          bool validFile = false;
          try
          {
            // A load failure only marks the file invalid; the file's write time is still read
            // below.
            xmlDoc.Load(file);
            validFile = true;
          }
          catch
          {
            // nevalidni
          }
          DateTime dt = File.GetLastWriteTime(file);

          // Default switch time of five minutes after the file was last written, replaced when a
          // valid INTERVAL is present.
          sdi.SwitchToTime = dt.AddMinutes(5);

          System.Xml.XmlNode fdm = null;
          if (validFile)
          {
            fdm = xmlDoc.SelectSingleNode("/*/DRIVE");
            if (fdm == null)
              validFile = false;
          }

          if (validFile)
          {
            string drive = fdm.InnerText;
            // An empty DRIVE or one naming a missing drive leaves NeedToSwitch false, so such a
            // file causes no switch and no fallback.
            if (!string.IsNullOrEmpty(drive))
            {
              drive = normalizeDriveName(drive);
              if (Directory.Exists(drive))
              {
                sdi.NeedToSwitch = true;
                sdi.NewDrive = drive;

                System.Xml.XmlNode interval = xmlDoc.SelectSingleNode("/*/INTERVAL");
                if (interval != null)
                {
                  string intervalString = interval.InnerText;
                  // Parsed with TimeSpan.Parse, so a value like 00:30:00 gives thirty minutes
                  // after the write time; text it cannot parse throws.
                  TimeSpan ts = TimeSpan.Parse(intervalString);
                  sdi.SwitchToTime = dt + ts;
                }
              }
            }
          }
          else
          {
            // nevalidni soubor
            foreach (string drive in drives)
            {
              // Same fallback as for a missing root: the first other existing drive without a
              // switch file of its own.
              string useDrive = normalizeDriveName(drive);
              if (string.Compare(useDrive, driveRoot, true) != 0)
              {
                string info = Path.Combine(useDrive, DiskSwitchInfoFileName);
                if (Directory.Exists(useDrive) && !File.Exists(info))
                {
                  sdi.NeedToSwitch = true;
                  sdi.NewDrive = useDrive;
                  return sdi;
                }
              }
            }
          }
        }


      }
      catch (Exception)
      {
        throw;
      }

      return sdi;
    }

    /// <summary>
    /// Accepts a letter, a letter with colon or a full root: c becomes c:\, D: becomes d:\, and
    /// anything already ending in a backslash is only lower-cased. Null input throws.
    /// </summary>
    static string normalizeDriveName(string drive)
    {
      if (!drive.EndsWith(@"\"))
      {
        if (drive.Length == 1)
          drive = drive + ":";

        drive = drive + @"\";
      }

      return drive.ToLower();
    }
    #endregion

    #region Private functions for cache creation

    /// <summary>
    /// Each flag decides whether its ref argument receives a fresh instance; with a false flag the
    /// caller's variable is left as it was.
    /// </summary>
    private void CacheManagerCreateImplementations(ref ICacheManager diskCacheManager, bool diskCreate, ref ICacheManager memoryCacheManager, bool memoryCreate, ref ICacheManager permanentmemoryCacheManager, bool permanentmemoryCreate)
    {
      if (diskCreate)
      {
        diskCacheManager = CreateCacheImplementation(_diskCacheImplementationName, _defaultDiskCacheType);
      }

      if (memoryCreate)
      {
        memoryCacheManager = CreateCacheImplementation(_memoryCacheImplementationName, _defaultMemoryCacheType);
      }

      if (permanentmemoryCreate)
      {
        permanentmemoryCacheManager = CreateCacheImplementation(_permanentMemoryCacheImplementationName, _defaultPermanentMemoryCacheType);
      }
    }

    /// <summary>
    /// Matches the lower-cased name against four known implementations, so CacheInFileBlocks and
    /// cacheinfileblocks both give CacheManagerFileBlocks. Null counts as empty, and any unmatched
    /// name builds defaultType through Activator. With no default type the result is null. The
    /// instance is returned uninitialized.
    /// </summary>
    private ICacheManager CreateCacheImplementation(string cacheImplementationName, System.Type defaultType)
    {
      if (cacheImplementationName == null) cacheImplementationName = string.Empty;
      switch (cacheImplementationName.ToLower())
      {
        case "cacheempty":
          return new CacheManagerEmpty();

        case "cacheindiskstrip":
          return new CacheManagerDiskStrip();

        case "cacheinmemorybase":
          return new CacheManagerMemoryBase();

        case "cacheinfileblocks":
          return new CacheManagerFileBlocks();

        default:
          if (defaultType != null)
          {
            return (ICacheManager)Activator.CreateInstance(defaultType);
          }
          break;
      }

      return null;
    }

    /// <summary>
    /// Used by ClearCache: creates and then initializes only the stores whose flag is set, each
    /// with a new shared-object set and the existing settings object.
    /// </summary>
    private void CacheManagerCreateImplementationsAndInitialize(ref ICacheManager diskCacheManager, bool diskCreateAndInit, ref ICacheManager memoryCacheManager, bool memoryCreateAndInit, ref ICacheManager permanentmemoryCacheManager, bool permanentmemoryCreateAndInit)
    {
      CacheManagerCreateImplementations(ref diskCacheManager, diskCreateAndInit, ref memoryCacheManager, memoryCreateAndInit, ref permanentmemoryCacheManager, permanentmemoryCreateAndInit);

      if (diskCreateAndInit)
      {
        diskCacheManager.Initialize(_cacheSharedObject.CreateDiskCacheSharedObjects(), _diskCacheSettings);
      }

      if (memoryCreateAndInit)
      {
        memoryCacheManager.Initialize(_cacheSharedObject.CreateMemoryCacheSharedObjects(), _memoryCacheSettings);
      }

      if (permanentmemoryCreateAndInit)
      {
        permanentmemoryCacheManager.Initialize(_cacheSharedObject.CreatePermanentMemoryCacheSharedObjects(), _permanentMemoryCacheSettings);
      }
    }

    #endregion

    #region Public function for Add, Remove and Get

    /// <summary>
    /// Joins the eight parts with dots, and null parts concatenate as empty. For example objectType
    /// Order, id 15, empty owner, user 3, language 1 and zeros elsewhere give Order.15..3.1.0.0.0.
    /// </summary>
    string CreateKey(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return objectType + "." + id + "." + ownerID + "." + userID + "." + languageID + "." + userRoleID + "." + userGroupID + "." + sessionID;
    }

    /// <summary>
    /// Shared end point of every Add overload. It first lets the disk store switch drives, then
    /// dispatches on item.CacheType to one store and counts the outcome. The timeout goes by
    /// reference, and 0 after a failed add means the store's lock wait ran out. Exceptions,
    /// including the one for an unsupported CacheType, are logged and swallowed, so the caller gets
    /// false.
    /// </summary>
    public bool AddItemToCache(string key, CacheItem item, object data, List<CacheSubset> subsetList)
    {
      _cacheLogObject.DebugToDB("AddItemToCache started", key);
      Stopwatch stopWatch = Stopwatch.StartNew();

      RecreateDiskCacheManagerIfNeeded(false);

      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      try
      {
        // Null or empty keys are rejected before any store is touched; no counter changes and the
        // trace is raised to WARNING.
        if (String.IsNullOrEmpty(key))
        {
          _cacheLogObject.DebugToDB("AddItemToCache completed (key is null or empty)", key);
          tracer.Add("AddItemToCache completed (key is null or empty)");
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);
          return false;
        }

        if (item.CacheType == CacheType.Memory)
        {
          tracer.Add("Started AddItemToCache - Memory (" + key + ")");
          try
          {
            int timeout = _memoryCacheSettings.TimeoutLockAdd;
            // The memory and disk stores receive subsetList; the permanent memory branch calls its
            // store without it.
            if (_memoryCacheManager.AddCacheItem(key, item, data, ref timeout, tracer, subsetList))
            {
              _cacheManagerStateStatistics.MemoryCacheStateStatistics.AddCounterSuccess.Inc();
              return true;
            }
            else
            {
              // The store sets timeout to 0 when it gave up waiting for its lock; any other
              // failure is counted without raising the trace.
              if (timeout == 0)
              {
                tracer.Add("AddCacheItem completed (lock timeout " + _memoryCacheSettings.TimeoutLockAdd + "ms expired)");
                tracer.LogPrioritySet(LoggingPriority.WARNING, true);
              }
              _cacheManagerStateStatistics.MemoryCacheStateStatistics.AddCounterUnSuccess.Inc();
              return false;
            }
          }
          catch (Exception)
          {
            // The failure is counted here and the exception goes on to the outer handler, which
            // logs it and lets the method end in return false.
            _cacheManagerStateStatistics.MemoryCacheStateStatistics.AddCounterUnSuccess.Inc();
            throw;
          }
        }

        if (item.CacheType == CacheType.PermanentMemory)
        {
          tracer.Add("Started AddItemToCache - PermanentMemory (" + key + ")");
          try
          {
            int timeout = _permanentMemoryCacheSettings.TimeoutLockAdd;
            // Unlike the memory and disk branches, no subset list is passed to the permanent
            // memory store.
            if (_permanentMemoryCacheManager.AddCacheItem(key, item, data, ref timeout, tracer))
            {
              _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.AddCounterSuccess.Inc();
              return true;
            }
            else
            {
              if (timeout == 0)
              {
                tracer.Add("AddCacheItem completed (lock timeout " + _permanentMemoryCacheSettings.TimeoutLockAdd + "ms expired)");
                tracer.LogPrioritySet(LoggingPriority.WARNING, true);
              }
              _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.AddCounterUnSuccess.Inc();
              return false;
            }
          }
          catch (Exception)
          {
            _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.AddCounterUnSuccess.Inc();
            throw;
          }
        }

        // Disk and DiskStream items both go to the disk store, which the drive check at the top
        // may have just replaced.
        if (item.CacheType == CacheType.Disk || item.CacheType == CacheType.DiskStream)
        {
          tracer.Add("Started AddItemToCache Disk | DiskStream (" + key + ")");
          try
          {
            int timeout = _diskCacheSettings.TimeoutLockAdd;
            if (_diskCacheManager.AddCacheItem(key, item, data, ref timeout, tracer, subsetList))
            {
              _cacheManagerStateStatistics.DiskCacheStateStatistics.AddCounterSuccess.Inc();
              return true;
            }
            else
            {
              if (timeout == 0)
              {
                tracer.Add("AddCacheItem completed (lock timeout " + _memoryCacheSettings.TimeoutLockAdd + "ms expired)");
                tracer.LogPrioritySet(LoggingPriority.WARNING, true);
              }
              _cacheManagerStateStatistics.DiskCacheStateStatistics.AddCounterUnSuccess.Inc();
              return false;
            }
          }
          catch (Exception)
          {
            _cacheManagerStateStatistics.DiskCacheStateStatistics.AddCounterUnSuccess.Inc();
            throw;
          }
        }

        // Reached for any other CacheType; both the memory and disk failure counters rise and the
        // exception thrown next is caught by the outer handler.
        _cacheManagerStateStatistics.MemoryCacheStateStatistics.AddCounterUnSuccess.Inc();
        _cacheManagerStateStatistics.DiskCacheStateStatistics.AddCounterUnSuccess.Inc();
        throw new Exception("Unsupported cache type");
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("AddItemToCache", e);
        _cacheLogObject.DebugToDB(string.Format("AddItemCompleted (Exception:{0}) ", e.ToString()), key);
        tracer.Add("AddItemToCache errorMessage: " + e.Message);
        tracer.Add("AddItemToCache errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("AddItemToCache completed ", key);
        // The duration goes into the distribution of the store chosen by CacheType, and an
        // unsupported type records none. A memory add taking 2500 ms is recorded and also raises
        // the tracer to WARNING, being above C_MAX_WRITE_DURATION of 2000.
        double duration = stopWatch.ElapsedMilliseconds;

        if (item.CacheType == CacheType.Memory)
        {
          _cacheManagerStateStatistics.MemoryCacheStateStatistics.AddTimeDistribution.Add((int)duration);
        }
        else if (item.CacheType == CacheType.PermanentMemory)
        {
          _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.AddTimeDistribution.Add((int)duration);
        }
        else if (item.CacheType == CacheType.Disk || item.CacheType == CacheType.DiskStream)
        {
          _cacheManagerStateStatistics.DiskCacheStateStatistics.AddTimeDistribution.Add((int)duration);
        }

        tracer.Add(String.Format("AddItemToCache completed duration {0} miliseconds", duration));
        if (duration > C_MAX_WRITE_DURATION)
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);

        tracer.FlushWithPriority();
      }

      return false;
    }

    /// <summary>
    /// Overload without an owner. The item gets a null ownerID while the matching keys use
    /// string.Empty, and both concatenate the same way in CreateKey.
    /// </summary>
    private CacheItem CreateCacheItemByCacheType(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
    {
      return CreateCacheItemByCacheType(objectType, id, null, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
    }

    /// <summary>
    /// The store that will hold the item also creates it, so each store returns its own CacheItem.
    /// Other types get a plain CacheItem, which AddItemToCache then rejects as unsupported.
    /// </summary>
    private CacheItem CreateCacheItemByCacheType(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
    {
      if (cacheType == CacheType.Memory)
      {
        return _memoryCacheManager.CreateCacheItem(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
      }
      else if (cacheType == CacheType.PermanentMemory)
      {
        return _permanentMemoryCacheManager.CreateCacheItem(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
      }
      else if (cacheType == CacheType.Disk || cacheType == CacheType.DiskStream)
      {
        return _diskCacheManager.CreateCacheItem(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
      }
      else return new CacheItem(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
    }

    /// <summary>
    /// The Add overloads differ only in which arguments they take. A missing ownerID becomes an
    /// empty string, randomData false and the subset list null. Overloads without a CacheType use
    /// CacheType.Memory, and Type-based overloads go through CreateObjectType.
    /// </summary>
    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, false, null);
    }

    public bool Add(Type type, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType);
    }

    /// <summary>
    /// Example: typeof(System.String) gives $$__System.String__. The Type-based Remove and
    /// RemoveAll methods rebuild this form inline, so the two must stay in step.
    /// </summary>
    private static string CreateObjectType(Type type)
    {
      return string.Format("$$__{0}__", type.ToString());
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, false, null);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, false, subsetList);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, false, subsetList);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData, null);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData, null);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, String.Empty, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData, subsetList);
    }

    /// <summary>
    /// Key and item are built from the same arguments, so the stored item describes the key it is
    /// filed under.
    /// </summary>
    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, bool randomData, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, randomData);
      return AddItemToCache(key, item, data, subsetList);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime)
    {
      string key = CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, CacheType.Memory, false);
      return AddItemToCache(key, item, data, null);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, CacheType.Memory, false);
      return AddItemToCache(key, item, data, null);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, CacheType.Memory, false);
      return AddItemToCache(key, item, data, subsetList);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, CacheType.Memory, false);
      return AddItemToCache(key, item, data, subsetList);
    }

    /// <summary>
    /// The hoursInCache overloads turn the hour count into an absolute invalidateTime: 24 at 10:00
    /// gives 10:00 the next day, and 0 or less gives a time at or before the call.
    /// </summary>
    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, false, null);
    }

    public bool Add(Type type, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, false, null);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, false, subsetList);
    }

    public bool Add(Type type, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, DateTime invalidateTime, CacheType cacheType, List<CacheSubset> subsetList)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, invalidateTime, cacheType, subsetList);
    }

    public bool Add(Type type, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, List<CacheSubset> subsetList)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, subsetList);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, false, subsetList);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData)
    {
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, randomData, null);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData)
    {
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, randomData, null);
    }

    public bool Add(Type type, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, randomData);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData, List<CacheSubset> subsetList)
    {
      return Add(objectType, id, String.Empty, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, randomData, subsetList);
    }

    public bool Add(Type type, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData, List<CacheSubset> subsetList)
    {
      string objectType = CreateObjectType(type);
      return Add(objectType, id, ownerID, data, userID, languageID, userRoleID, userGroupID, sessionID, priority, hoursInCache, cacheType, randomData, subsetList);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, CacheType cacheType, bool randomData, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, DateTime.Now.AddHours(hoursInCache), cacheType, randomData);
      return AddItemToCache(key, item, data, subsetList);
    }

    /// <summary>
    /// Data bound to no user, language, role, group or session (a Designer module's lists), in the memory store for a day.
    /// </summary>
    public bool Add(string objectType, string id, object data)
    {
      // With every numeric id 0 and an empty owner the key is objectType.id..0.0.0.0.0, the same
      // arguments Get(objectType, id) uses.
      return Add(objectType, id, data, 0, 0, 0, 0, 0, 3, 24);
    }

    /// <summary>
    /// Memory-store variants: the invalidate time comes from hoursInCache and CacheType is fixed to
    /// Memory.
    /// </summary>
    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache)
    {
      string key = CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, DateTime.Now.AddHours(hoursInCache), CacheType.Memory, false);
      return AddItemToCache(key, item, data, null);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, DateTime.Now.AddHours(hoursInCache), CacheType.Memory, false);
      return AddItemToCache(key, item, data, null);
    }

    public bool Add(string objectType, string id, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, userID, languageID, userRoleID, userGroupID, sessionID, priority, DateTime.Now.AddHours(hoursInCache), CacheType.Memory, false);
      return AddItemToCache(key, item, data, subsetList);
    }

    public bool Add(string objectType, string id, string ownerID, object data, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int priority, int hoursInCache, List<CacheSubset> subsetList)
    {
      string key = CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
      CacheItem item = CreateCacheItemByCacheType(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, priority, DateTime.Now.AddHours(hoursInCache), CacheType.Memory, false);
      return AddItemToCache(key, item, data, subsetList);
    }

    /// <summary>
    /// Single-key removals default to C_TimeoutLockRemove, 200 ms.
    /// </summary>
    private bool RemoveItemFromCache(string key)
    {
      return RemoveItemFromCache(key, C_TimeoutLockRemove);
    }

    /// <summary>
    /// Looks in the memory store first, and in the disk store only if the memory call did not time
    /// out; the permanent memory store is not searched. One timeout variable is passed to both
    /// calls, so the disk store starts from whatever the memory store left in it. True only when a
    /// store removed the key; misses, timeouts and exceptions give false.
    /// </summary>
    private bool RemoveItemFromCache(string key, int timeout)
    {
      _cacheLogObject.DebugToDB("RemoveItemFromCache started", key);
      Stopwatch stopWatch = Stopwatch.StartNew();
      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      tracer.Add("Started RemoveItemFromCache (" + key + ")");

      bool removeFromMemoryCache = false;
      bool removeFromDiskCache = false;
      try
      {
        if (String.IsNullOrEmpty(key))
        {
          _cacheLogObject.DebugToDB("RemoveItemFromCache completed (key is null or empty)", key);
          tracer.Add("RemoveItemFromCache completed (key is null or empty)");
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);
          return false;
        }

        // Kept for the trace message, because the by-reference timeout may be changed by the store
        // call.
        int originalTimeout = timeout;
        if (_memoryCacheManager.RemoveCacheItem(key, ref timeout, tracer))
        {
          tracer.Add("RemoveItemFromCache memory completed ");
          _cacheManagerStateStatistics.MemoryCacheStateStatistics.RemoveCounterSuccess.Inc();
          removeFromMemoryCache = true;
          return true;
        }
        else
        {
          // A memory timeout ends the removal without asking the disk store; the flag set here
          // only picks which duration distribution receives the time.
          if (timeout == 0)
          {
            _cacheManagerStateStatistics.MemoryCacheStateStatistics.RemoveCounterUnSuccess.Inc();
            removeFromMemoryCache = true;
            tracer.Add("RemoveItemFromCache memory completed (lock timeout " + originalTimeout + "ms expired)");
            tracer.LogPrioritySet(LoggingPriority.WARNING, true);
          }
          else
          {
            if (_diskCacheManager.RemoveCacheItem(key, ref timeout, tracer))
            {
              tracer.Add("RemoveItemFromCache disk completed ");
              _cacheManagerStateStatistics.DiskCacheStateStatistics.RemoveCounterSuccess.Inc();
              removeFromDiskCache = true;
              return true;
            }
            else
            {
              if (timeout == 0)
              {
                _cacheManagerStateStatistics.DiskCacheStateStatistics.RemoveCounterUnSuccess.Inc();
                removeFromDiskCache = true;
                tracer.Add("RemoveItemFromCache disk completed (lock timeout " + originalTimeout + "ms expired)");
                tracer.LogPrioritySet(LoggingPriority.WARNING, true);
              }
              else
              {
                // Missed in both stores: both failure counters rise and no duration is recorded.
                _cacheManagerStateStatistics.MemoryCacheStateStatistics.RemoveCounterUnSuccess.Inc();
                _cacheManagerStateStatistics.DiskCacheStateStatistics.RemoveCounterUnSuccess.Inc();
              }
            }
          }
        }


      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("RemoveItemFromCache", e);
        _cacheLogObject.DebugToDB(string.Format("RemoveItemFromCache (Exception:{0}) ", e.ToString()), key);
        tracer.Add("RemoveItemFromCache errorMessage: " + e.Message);
        tracer.Add("RemoveItemFromCache errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("RemoveItemFromCache completed ", key);
        double duration = stopWatch.ElapsedMilliseconds;
        if (removeFromMemoryCache)
        {
          _cacheManagerStateStatistics.MemoryCacheStateStatistics.RemoveTimeDistribution.Add((int)duration);
        }
        else if (removeFromDiskCache)
        {
          _cacheManagerStateStatistics.DiskCacheStateStatistics.RemoveTimeDistribution.Add((int)duration);
        }

        tracer.Add(String.Format("RemoveItemFromCache completed duration {0} miliseconds", duration));
        if (duration > C_MAX_REMOVE_DURATION)
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);

        tracer.FlushWithPriority();
      }

      return false;
    }

    private bool RemoveItemFromCache(CacheItem item)
    {
      return RemoveItemFromCache(item.Key, C_TimeoutLockRemove);
    }

    private bool RemoveItemFromCache(CacheItem item, int timeout)
    {
      return RemoveItemFromCache(item.Key, timeout);
    }

    /// <summary>
    /// The Remove overloads rebuild the key Add created, so every id and the owner must match. A
    /// missing ownerID means an empty owner and a missing timeout means 200 ms.
    /// </summary>
    public bool Remove(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return RemoveItemFromCache(CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID));
    }

    public bool Remove(Type type, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      // Same object type string as CreateObjectType produces for the Type-based Add overloads.
      string objectType = string.Format("$$__{0}__", type.ToString());
      return Remove(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID);
    }

    public bool Remove(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return RemoveItemFromCache(CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID));
    }

    public bool Remove(Type type, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int timeout)
    {
      string objectType = string.Format("$$__{0}__", type.ToString());
      return Remove(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, timeout);
    }

    public bool Remove(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int timeout)
    {
      return RemoveItemFromCache(CreateKey(objectType, id, string.Empty, userID, languageID, userRoleID, userGroupID, sessionID), timeout);
    }

    public bool Remove(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, int timeout)
    {
      return RemoveItemFromCache(CreateKey(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID), timeout);
    }

    /// <summary>
    /// Removes items of both object type forms for this Type, $$__Name__ and $$__Name_&amp;_, from
    /// the memory and disk stores.
    /// </summary>
    public bool RemoveAllByObjectType(Type type)
    {
      List<string> types = new List<string>();

      string objectType = string.Format("$$__{0}__", type.ToString());
      types.Add(objectType);

      objectType = string.Format("$$__{0}_&_", type.ToString()); // pokud ma id dalsi cast
      types.Add(objectType);

      bool result = RemoveAllByObjectTypes(types.ToArray());
      return result;
    }

    /// <summary>
    /// Builds the same two object type forms and removes only the items whose ID matches id, with
    /// the long turned into its decimal string.
    /// </summary>
    public bool RemoveAllByObjectTypeAndID(Type type, long id)
    {
      List<string> types = new List<string>();

      string objectType = string.Format("$$__{0}__", type.ToString());
      types.Add(objectType);

      objectType = string.Format("$$__{0}_&_", type.ToString());
      types.Add(objectType);

      bool result = RemoveAllByObjectTypesAndID(types.ToArray(), id);
      return result;
    }

    /// <summary>
    /// Removes every item of the given object type hashes from one store. Each hash is first looked
    /// up through the store's per-type key list; once at least one list comes back, the full scan
    /// is skipped for all hashes. Only when no hash had a list are all items read from a shallow
    /// copy and compared by CacheItem.ObjectType. Both loops work on copies, so removals do not
    /// disturb the iteration.
    /// </summary>
    private void RemoveAllByObjectType(ICacheManager icManager, System.Collections.Generic.HashSet<int> hsTypes, CacheTracer tracer)
    {
      bool removedByDiskKeys = false;

      foreach (int type in hsTypes)
      {
        List<string> result;
        if ((result = icManager.GetCopyKeysByType(type)) != null)
        {
          #region Prejiti celeho keys pro tento typ
          foreach (string k in result)
          {
            // Reset for every key, because the value goes by reference and may come back changed;
            // Int32.MaxValue lets each removal wait as long as it needs.
            int timeoutAll = Int32.MaxValue;
            icManager.RemoveCacheItem(k, ref timeoutAll, tracer);
          }
          #endregion
          removedByDiskKeys = true;
        }
      }

      if (!removedByDiskKeys && hsTypes.Count != 0)
      {
        #region Prejiti vsech vsech polozek a kontrola objectType
        Hashtable itemsCopy = icManager.GetShallowCopyItems();
        foreach (string key in itemsCopy.Keys)
        {
          CacheItem ci = (CacheItem)itemsCopy[key];
          if (ci != null && hsTypes.Contains(ci.ObjectType))
          {
            int timeoutAll = Int32.MaxValue;
            icManager.RemoveCacheItem(key, ref timeoutAll, tracer);
          }
        }
        #endregion
      }
    }

    /// <summary>
    /// Hashes objectType exactly as given, without the case variants RemoveAllByObjectTypes adds,
    /// and clears it from the memory and disk stores only. Returns true unless an exception was
    /// logged.
    /// </summary>
    public bool RemoveAllByObjectType(string objectType)
    {
      _cacheLogObject.DebugToDB("RemoveAllByObjectType started", objectType);
      Stopwatch stopWatch = Stopwatch.StartNew();
      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      tracer.Add("Started RemoveAllByObjectType (" + objectType + ")");
      try
      {
        System.Collections.Generic.HashSet<int> hsTypes = new System.Collections.Generic.HashSet<int>();
        hsTypes.Add(objectType.GetHashCode());
        RemoveAllByObjectType(_memoryCacheManager, hsTypes, tracer);
        RemoveAllByObjectType(_diskCacheManager, hsTypes, tracer);

        return true;
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("RemoveAllByObjectType", e);
        _cacheLogObject.DebugToDB(string.Format("RemoveAllByObjectType (Exception:{0}) ", e.ToString()), objectType);
        tracer.Add("RemoveAllByObjectType errorMessage: " + e.Message);
        tracer.Add("RemoveAllByObjectType errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("RemoveAllByObjectType completed ", objectType);
        double duration = stopWatch.ElapsedMilliseconds;
        _cacheManagerStateStatistics.RemoveAllByObjectTypeTimeDistribution.Add((int)duration);

        tracer.FlushWithPriority();
      }

      return false;
    }

    public bool RemoveAllByObjectTypes(Type[] types)
    {
      List<string> objectTypes = new List<string>();

      foreach (Type type in types)
      {
        string objectType = string.Format("$$__{0}__", type.ToString());
        objectTypes.Add(objectType);

        objectType = string.Format("$$__{0}_&_", type.ToString());
        objectTypes.Add(objectType);
      }

      bool result = RemoveAllByObjectTypes(objectTypes.ToArray());
      return result;
    }

    /// <summary>
    /// Each object type contributes up to three hashes, of the string as given, upper-cased and
    /// lower-cased, so stored items whose type name differs only in case also match. The permanent
    /// memory store is not touched, and an exception gives false after logging.
    /// </summary>
    public bool RemoveAllByObjectTypes(string[] objectTypes)
    {
      _cacheLogObject.DebugToDB("RemoveAllByObjectTypes started", String.Join(",", objectTypes));
      Stopwatch stopWatch = Stopwatch.StartNew();
      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      tracer.Add("Started RemoveAllByObjectTypes (" + String.Join(",", objectTypes) + ")");
      try
      {
        System.Collections.Generic.HashSet<int> hsTypes = new System.Collections.Generic.HashSet<int>();
        foreach (string objectType in objectTypes)
        {
          int hashReg = objectType.GetHashCode();
          hsTypes.Add(hashReg);

          hashReg = objectType.ToUpper().GetHashCode();
          if (!hsTypes.Contains(hashReg)) hsTypes.Add(hashReg);

          hashReg = objectType.ToLower().GetHashCode();
          if (!hsTypes.Contains(hashReg)) hsTypes.Add(hashReg);
        }

        RemoveAllByObjectType(_memoryCacheManager, hsTypes, tracer);
        RemoveAllByObjectType(_diskCacheManager, hsTypes, tracer);

        return true;
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("RemoveAllByObjectTypes", e);
        _cacheLogObject.DebugToDB(string.Format("RemoveAllByObjectTypes (Exception:{0}) ", e.ToString()), String.Join(",", objectTypes));
        tracer.Add("RemoveAllByObjectTypes errorMessage: " + e.Message);
        tracer.Add("RemoveAllByObjectTypes errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("RemoveAllByObjectTypes completed ", String.Join(",", objectTypes));
        double duration = stopWatch.ElapsedMilliseconds;
        _cacheManagerStateStatistics.RemoveAllByObjectTypesTimeDistribution.Add((int)duration);

        tracer.FlushWithPriority();
      }

      return false;
    }

    /// <summary>
    /// Runs the string-based ID removal once per object type with the id as a decimal string, so 42
    /// becomes "42".
    /// </summary>
    public bool RemoveAllByObjectTypesAndID(string[] objectTypes, long ID)
    {
      for (int i = 0; i < objectTypes.Length; i++)
        RemoveAllByObjectTypeAndID(objectTypes[i], ID.ToString());

      return false;
    }

    /// <summary>
    /// The shallow copy is taken before the key list, so a key added in between is absent from the
    /// copy, yields null and is skipped. A listed key is removed only if its item's ID equals
    /// hashID; without a key list, every item is checked for both the type and the ID hash.
    /// </summary>
    private void RemoveAllByObjectTypeAndID(ICacheManager icManager, int hashType, int hashID, CacheTracer tracer)
    {
      Hashtable itemsCopy = icManager.GetShallowCopyItems();

      #region Prejiti celeho keys pro tento typ
      List<string> result;
      if ((result = icManager.GetCopyKeysByType(hashType)) != null)
      {
        foreach (string key in result)
        {
          CacheItem ci = (CacheItem)itemsCopy[key];
          if (ci != null && ci.ID == hashID)
          {
            int timeoutAll = Int32.MaxValue;
            icManager.RemoveCacheItem(key, ref timeoutAll, tracer);
          }
        }
      }
      #endregion
      else
      {
        #region Prejiti vsech vsech polozek a kontrola objectType
        foreach (string key in itemsCopy.Keys)
        {
          CacheItem ci = (CacheItem)itemsCopy[key];
          if (ci != null && ci.ObjectType == hashType && ci.ID == hashID)
          {
            int timeoutAll = Int32.MaxValue;
            icManager.RemoveCacheItem(key, ref timeoutAll, tracer);
          }
        }
        #endregion
      }
    }

    /// <summary>
    /// Matches items whose ObjectType and ID equal the string hash codes of objectType and id, in
    /// the memory and disk stores only.
    /// </summary>
    public bool RemoveAllByObjectTypeAndID(string objectType, string id)
    {
      _cacheLogObject.DebugToDB("RemoveAllByObjectTypeAndID started", objectType);
      Stopwatch stopWatch = Stopwatch.StartNew();
      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      tracer.Add("Started RemoveAllByObjectTypeAndID (" + objectType + ")");
      try
      {
        // The hash codes are computed separately for each store call, from the same strings.
        RemoveAllByObjectTypeAndID(_memoryCacheManager, objectType.GetHashCode(), id.GetHashCode(), tracer);
        RemoveAllByObjectTypeAndID(_diskCacheManager, objectType.GetHashCode(), id.GetHashCode(), tracer);

        return true;
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("RemoveAllByObjectTypeAndID", e);
        _cacheLogObject.DebugToDB(string.Format("RemoveAllByObjectTypeAndID (Exception:{0}) ", e.ToString()), objectType);
        tracer.Add("RemoveAllByObjectTypeAndID errorMessage: " + e.Message);
        tracer.Add("RemoveAllByObjectTypeAndID errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("RemoveAllByObjectTypeAndID completed ", objectType);
        double duration = stopWatch.ElapsedMilliseconds;
        _cacheManagerStateStatistics.RemoveAllByObjectTypeAndIDTimeDistribution.Add((int)duration);

        tracer.FlushWithPriority();
      }

      return false;
    }

    /// <summary>
    /// Runs the string form for both object type forms of the Type.
    /// </summary>
    public bool RemoveAllByObjectTypeAndID(Type objectType, string id)
    {
      bool ret = true;

      string objectTypeName = string.Format("$$__{0}__", objectType.ToString());
      RemoveAllByObjectTypeAndID(objectTypeName, id);

      objectTypeName = string.Format("$$__{0}_&_", objectType.ToString());
      RemoveAllByObjectTypeAndID(objectTypeName, id);

      return ret;
    }

    public bool RemoveAllByObjectTypeAndIDAndUserRole(string objectType, string id, int userRoleID)
    {
      throw new Exception("RemoveAllByUserID not now implemented!");
    }

    public bool RemoveAllByUserID(int userID)
    {
      throw new Exception("RemoveAllByUserID not now implemented!");
    }

    public bool RemoveAllByObjectTypeAndUserRoleID(string objectType, int userRoleID)
    {
      throw new Exception("RemoveAllByObjectTypeAndUserRoleID not now implemented!");
    }

    public bool RemoveAllBySessionID(int sessionID)
    {
      throw new Exception("RemoveAllBySessionID not now implemented!");
    }

    public bool RemoveAllByLanguageID(int languageID)
    {
      throw new Exception("RemoveAllByLanguageID not now implemented!");
    }

    public bool RemoveAllByUserGroupID(int userGroupID)
    {
      throw new Exception("RemoveAllByUserGroupID not now implemented!");
    }

    /// <summary>
    /// The subset overloads default TimeToDelete to 120 and TimeDelayDelete to 0 and hand the list
    /// to the memory and disk stores, which mark the matching items.
    /// </summary>
    public void MarkToRemoveAllItemsBySubset(CacheSubset subset)
    {
      MarkToRemoveAllItemsBySubset(new List<CacheSubset>() { subset });
    }

    public void MarkToRemoveAllItemsBySubset(CacheSubset subset, int TimeToDelete, int TimeDelayDelete)
    {
      MarkToRemoveAllItemsBySubset(new List<CacheSubset>() { subset }, TimeToDelete, TimeDelayDelete);
    }

    public void MarkToRemoveAllItemsBySubset(List<CacheSubset> subsetList)
    {
      MarkToRemoveAllItemsBySubset(subsetList, 120, 0);
    }

    /// <summary>
    /// One timeout variable, starting at Int32.MaxValue, goes by reference to the memory store and
    /// then the disk store, and no tracer is passed. Exceptions from either store reach the caller.
    /// </summary>
    public void MarkToRemoveAllItemsBySubset(List<CacheSubset> subsetList, int TimeToDelete, int TimeDelayDelete)
    {
      int timeout = Int32.MaxValue;
      CacheTracer tracer = null;

      _memoryCacheManager.MarkToRemoveCacheItems(subsetList, TimeToDelete, TimeDelayDelete, ref timeout, tracer);
      _diskCacheManager.MarkToRemoveCacheItems(subsetList, TimeToDelete, TimeDelayDelete, ref timeout, tracer);
    }

    public void RemoveAllByObjectTypesAndOwnerID(Type objectType, string ownerID)
    {
      RemoveAllByObjectTypesAndOwnerID(new Type[] { objectType }, ownerID);
    }

    public void RemoveAllByObjectTypesAndOwnerID(Type objectType, string ownerID, OnEndAction delOnEndAction, object o)
    {
      RemoveAllByObjectTypesAndOwnerID(new Type[] { objectType }, ownerID, delOnEndAction, o);
    }

    public void RemoveAllByObjectTypesAndOwnerID(Type[] objectTypes, string ownerID)
    {
      RemoveAllByObjectTypesAndOwnerID(objectTypes, ownerID, null, null);
    }

    /// <summary>
    /// Expands each Type to its two object type forms, for example typeof(A.B) to $$__A.B__ and
    /// $$__A.B_&amp;_, before the owner-based removal.
    /// </summary>
    public void RemoveAllByObjectTypesAndOwnerID(Type[] objectTypes, string ownerID, OnEndAction delOnEndAction, object o)
    {
      List<string> list = new List<string>();
      foreach (Type objectType in objectTypes)
      {
        list.Add(string.Format("$$__{0}__", objectType.ToString()));
        list.Add(string.Format("$$__{0}_&_", objectType.ToString()));
      }
      string[] types = list.ToArray();

      RemoveAllByObjectTypesAndOwnerID(types, ownerID, delOnEndAction, o);
    }

    public void RemoveAllByObjectTypesAndOwnerID(string objectType, string ownerID)
    {
      RemoveAllByObjectTypesAndOwnerID(new string[] { objectType }, ownerID, null, null);
    }

    public void RemoveAllByObjectTypesAndOwnerID(string objectType, string ownerID, OnEndAction delOnEndAction, object o)
    {
      RemoveAllByObjectTypesAndOwnerID(new string[] { objectType }, ownerID, delOnEndAction, o);
    }

    public void RemoveAllByObjectTypesAndOwnerID(string[] objectTypes, string ownerID)
    {
      RemoveAllByObjectTypesAndOwnerID(objectTypes, ownerID, null, null);
    }

    /// <summary>
    /// Asks the memory and disk stores to remove items of these types whose owner id equals
    /// ownerID; the callback and its state object go to both calls. No exception handling or timing
    /// happens here.
    /// </summary>
    public void RemoveAllByObjectTypesAndOwnerID(string[] objectTypes, string ownerID, OnEndAction delOnEndAction, object o)
    {
      _memoryCacheManager.RemoveAllByObjectTypesAndXxxID(objectTypes, ownerID, CacheItem.WhereIDCompareFromCacheItem.IdOwner, delOnEndAction, o);
      _diskCacheManager.RemoveAllByObjectTypesAndXxxID(objectTypes, ownerID, CacheItem.WhereIDCompareFromCacheItem.IdOwner, delOnEndAction, o);
    }

    /// <summary>
    /// Data stored by Add(objectType, id, data).
    /// </summary>
    public object Get(string objectType, string id)
    {
      return Get(objectType, id, 0, 0, 0, 0, 0);
    }

    public object Get(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, null, -1, -1, false);
    }

    public object Get(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, null, -1, -1, false);
    }

    /// <summary>
    /// The GetEx overloads ask the store for a CacheDataMaker instead of the plain object and cast
    /// the result; a null result stays null.
    /// </summary>
    public CacheDataMaker GetEx(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return (CacheDataMaker)Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, null, -1, -1, true);
    }

    public CacheDataMaker GetEx(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
    {
      return (CacheDataMaker)Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, null, -1, -1, true);
    }

    public object Get(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance)
    {
      return Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, -1, -1, false);
    }

    public object Get(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance)
    {
      return Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, -1, -1, false);
    }

    public CacheDataMaker GetEx(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance)
    {
      return (CacheDataMaker)Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, -1, -1, true);
    }

    public CacheDataMaker GetEx(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance)
    {
      return (CacheDataMaker)Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, -1, -1, true);
    }

    /// <summary>
    /// fromIndex and itemsCount are handed to the stores unchanged; the shorter overloads pass -1
    /// for both.
    /// </summary>
    public object Get(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount)
    {
      return Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, false);
    }
    public object Get(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount)
    {
      return Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, false);
    }

    public CacheDataMaker GetEx(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount)
    {
      return (CacheDataMaker)Get(objectType, id, String.Empty, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, true);
    }

    public CacheDataMaker GetEx(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount)
    {
      return (CacheDataMaker)Get(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, true);
    }

    /// <summary>
    /// Read path shared by every Get and GetEx overload. With typeInstance PermanentMemoryType it
    /// tries permanent memory, then memory, then disk; with null, memory then disk; any other type
    /// goes straight to disk. Each store gets its own TimeoutLockGet, and a lock timeout ends the
    /// lookup with null instead of trying the next store. A full miss counts a failure for each
    /// store asked; exceptions are logged and give null.
    /// </summary>
    internal object Get(string objectType, string id, string ownerID, int userID, int languageID, int userRoleID, int userGroupID, int sessionID, Type typeInstance, int fromIndex, int itemsCount, bool returnCacheDataMaker)
    {
      _cacheLogObject.DebugToDB("Get started", objectType);
      Stopwatch stopWatch = Stopwatch.StartNew();

      // The disk store may be swapped to another drive before the read, as in AddItemToCache.
      RecreateDiskCacheManagerIfNeeded(false);

      CacheTracer tracer = null;
      // Only normal tracer
      tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      tracer.Add("Started Get (" + objectType + ")");
      bool geted = false;
      bool getedFromPermanentMemory = false;
      bool getedFromDisk = false;
      try
      {
        // Each store call resets timeout to that store's setting; 0 afterwards means the lock wait
        // ran out.
        int timeout = -1;
        Object retValue = null;

        if (typeInstance != null && typeInstance.Equals(typeof(PermanentMemoryType)))
        {
          timeout = _permanentMemoryCacheSettings.TimeoutLockGet;
          if ((retValue = _permanentMemoryCacheManager.GetObject(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, ref timeout, tracer, returnCacheDataMaker)) != null)
          {
            tracer.Add("Get permanentmemory completed ");
            _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.GetCounterSuccess.Inc();
            geted = true;
            return retValue;
          }
          if (timeout == 0)
          {
            _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.GetCounterUnSuccess.Inc();
            tracer.Add("Get permanentmemory completed (lock timeout " + timeout + "ms expired)");
            tracer.LogPrioritySet(LoggingPriority.WARNING, true);
            geted = true;
            return null;
          }
        }

        // Memory is consulted both for no type and for the permanent marker, so a permanent-memory
        // miss falls through to the ordinary memory store.
        if (typeInstance == null || typeInstance != null && typeInstance.Equals(typeof(PermanentMemoryType)))
        {
          timeout = _memoryCacheSettings.TimeoutLockGet;
          if ((retValue = _memoryCacheManager.GetObject(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, ref timeout, tracer, returnCacheDataMaker)) != null)
          {
            tracer.Add("Get memory completed ");
            _cacheManagerStateStatistics.MemoryCacheStateStatistics.GetCounterSuccess.Inc();
            geted = true;
            return retValue;
          }
          if (timeout == 0)
          {
            _cacheManagerStateStatistics.MemoryCacheStateStatistics.GetCounterUnSuccess.Inc();
            tracer.Add("Get memory completed (lock timeout " + timeout + "ms expired)");
            tracer.LogPrioritySet(LoggingPriority.WARNING, true);
            geted = true;
            return null;
          }
        }


        // Every path that has not returned yet reaches the disk store.
        timeout = _diskCacheSettings.TimeoutLockGet;
        if ((retValue = _diskCacheManager.GetObject(objectType, id, ownerID, userID, languageID, userRoleID, userGroupID, sessionID, typeInstance, fromIndex, itemsCount, ref timeout, tracer, returnCacheDataMaker)) != null)
        {
          tracer.Add("Get disk completed ");
          _cacheManagerStateStatistics.DiskCacheStateStatistics.GetCounterSuccess.Inc();
          getedFromDisk = true;
          return retValue;
        }
        if (timeout == 0)
        {
          _cacheManagerStateStatistics.DiskCacheStateStatistics.GetCounterUnSuccess.Inc();
          tracer.Add("Get disk completed (lock timeout " + timeout + "ms expired)");
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);
          getedFromDisk = true;
          return null;
        }

        // A full miss adds a failure for each store that was asked, following the same conditions
        // as the lookups above.
        if (typeInstance != null && typeInstance.Equals(typeof(PermanentMemoryType))) _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.GetCounterUnSuccess.Inc();
        if (typeInstance == null || typeInstance != null && typeInstance.Equals(typeof(PermanentMemoryType))) _cacheManagerStateStatistics.MemoryCacheStateStatistics.GetCounterUnSuccess.Inc();
        _cacheManagerStateStatistics.DiskCacheStateStatistics.GetCounterUnSuccess.Inc();
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("Get", e);
        _cacheLogObject.DebugToDB(string.Format("Get (Exception:{0}) ", e.ToString()), objectType);
        tracer.Add("Get errorMessage: " + e.Message);
        tracer.Add("Get errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
      }
      finally
      {
        _cacheLogObject.DebugToDB("Get completed ", objectType);
        double duration = stopWatch.ElapsedMilliseconds;

        if (geted)
        {
          _cacheManagerStateStatistics.MemoryCacheStateStatistics.GetTimeDistribution.Add((int)duration);
        }
        else if (getedFromPermanentMemory)
        {
          _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.GetTimeDistribution.Add((int)duration);
        }
        else if (getedFromDisk)
        {
          // Disk hits and disk timeouts are timed here; a full miss or an exception records no
          // duration.
          _cacheManagerStateStatistics.DiskCacheStateStatistics.GetTimeDistribution.Add((int)duration);
        }

        tracer.Add(String.Format("Get completed duration {0} miliseconds", duration));
        if (duration > C_MAX_READ_DURATION)
        {
          tracer.LogPrioritySet(LoggingPriority.WARNING, true);
        }

        tracer.FlushWithPriority();
      }

      return null;
    }

    #endregion

    #region Public statistics, information, clear and other method

    /// <summary>
    /// Clears without freeing resources; see ClearCache(bool).
    /// </summary>
    public void ClearCache()
    {
      ClearCache(false);
    }

    /// <summary>
    /// Serialized on a static lock, so clears from all CacheManager instances in the process run
    /// one at a time. Each store that implements IClearCacheManager and agrees through
    /// CanClearInstance is cleared in place. Every other store is replaced by a new, initialized
    /// instance, and the old one is disposed after the field points to the new one. Unlike the data
    /// methods, exceptions are logged and rethrown.
    /// </summary>
    public void ClearCache(bool bFreeResources)
    {
      CacheTracer tracer = new CacheTracer(_cacheSharedObject.CacheLogToFile, true, LoggingPriority.INFORMATION);
      try
      {
        tracer.Add("Started ClearCache");
        lock (_lockClearCache)
        {
          _cacheManagerStateStatistics.LastClearCache.DateTime = DateTime.Now;
          _cacheManagerStateStatistics.ClearCacheCounter.Inc();
          // Success figures go to the trace before RestartCounters wipes them.
          _cacheManagerStateStatistics.MemoryCacheStateStatistics.SuccessToTracer(tracer);
          _cacheManagerStateStatistics.PermanentMemoryCacheStateStatistics.SuccessToTracer(tracer);
          _cacheManagerStateStatistics.DiskCacheStateStatistics.SuccessToTracer(tracer);

          ICacheManager unusedMemoryCacheManager = _memoryCacheManager;
          ICacheManager unusedPermanentMemoryCacheManager = _permanentMemoryCacheManager;
          ICacheManager unusedDiskCacheManager = _diskCacheManager;

          bool createMemoryCacheManager = true;
          bool createPermanentMemoryCacheManager = true;
          bool createDiskCacheManager = true;

          if (_memoryCacheManager is IClearCacheManager && (_memoryCacheManager as IClearCacheManager).CanClearInstance())
          {
            createMemoryCacheManager = false;
            (_memoryCacheManager as IClearCacheManager).ClearInstance(bFreeResources);
            unusedMemoryCacheManager = null;
          }

          if (_permanentMemoryCacheManager is IClearCacheManager && (_permanentMemoryCacheManager as IClearCacheManager).CanClearInstance())
          {
            createPermanentMemoryCacheManager = false;
            (_permanentMemoryCacheManager as IClearCacheManager).ClearInstance(bFreeResources);
            unusedPermanentMemoryCacheManager = null;
          }

          if (_diskCacheManager is IClearCacheManager && (_diskCacheManager as IClearCacheManager).CanClearInstance())
          {
            createDiskCacheManager = false;
            (_diskCacheManager as IClearCacheManager).ClearInstance(bFreeResources);
            unusedDiskCacheManager = null;
          }

          // Start as null so that a store cleared in place gets no new instance and its field is
          // left untouched below.
          ICacheManager memoryCacheManager = null;
          ICacheManager permanentMemoryCacheManager = null;
          ICacheManager diskCacheManager = null;
          CacheManagerCreateImplementationsAndInitialize(
              ref diskCacheManager, createDiskCacheManager,
              ref memoryCacheManager, createMemoryCacheManager,
              ref permanentMemoryCacheManager, createPermanentMemoryCacheManager);

          if (createMemoryCacheManager) _memoryCacheManager = memoryCacheManager;
          if (createPermanentMemoryCacheManager) _permanentMemoryCacheManager = permanentMemoryCacheManager;
          if (createDiskCacheManager) _diskCacheManager = diskCacheManager;
          _cacheManagerStateStatistics.RestartCounters();

          if (unusedMemoryCacheManager != null) unusedMemoryCacheManager.Dispose();
          if (unusedPermanentMemoryCacheManager != null) unusedPermanentMemoryCacheManager.Dispose();
          if (unusedDiskCacheManager != null) unusedDiskCacheManager.Dispose();
        }
      }
      catch (Exception e)
      {
        _cacheManagerStateStatistics.WriteException("ClearCache", e);
        _cacheLogObject.DebugToDB(string.Format("ClearCache (Exception:{0}) ", e.ToString()));
        tracer.Add("ClearCache errorMessage: " + e.Message);
        tracer.Add("ClearCache errorStackTrace: " + e.StackTrace);
        tracer.LogPrioritySet(LoggingPriority.ERROR, true);
        throw;
      }
      finally
      {
        tracer.Add(string.Format("ClearCache completed "));
        tracer.Flush();
      }
    }

    public bool Enabled
    {
      get { return _cacheEnabled.Bool; }
      set { _cacheEnabled.Bool = value; }
    }

    public LogObject LogObject
    {
      get { return _cacheLogObject.LogObject; }
      set
      {
        _cacheLogObject.LogObject = value;
      }
    }

    public PerformanceCounterProvider PerformanceCounterProvider
    {
      get { return _cacheSharedObject.PerformanceCounterProvider; }
      set { _cacheSharedObject.PerformanceCounterProvider = value; }
    }

    /// <summary>
    /// Reads and sets the directory of the current disk store; setting it re-initializes that
    /// store, and a later drive switch replaces both the store and its directory.
    /// </summary>
    public string CacheDirectory
    {
      get { return _diskCacheManager.CacheDirectory; }
      set
      {
        _diskCacheManager.CacheDirectory = value;
        _diskCacheManager.ReInit();
      }
    }

    /// <summary>
    /// Example: D:\cache\data gives D:\. The drive checks compare this value with _USE_DISK_DRIVE.
    /// </summary>
    public string CacheDriveRoot
    {
      get
      {
        string dir = CacheDirectory;
        string pathRoot = Path.GetPathRoot(dir);
        return pathRoot;
      }
    }

    /// <summary>
    /// Negative values become -1, 0 to 49 become 50, larger values are kept: 20 gives 50, -5 gives
    /// -1, 800 gives 800. The store is re-initialized only when the requested value differs from
    /// the current one.
    /// </summary>
    public int MaxCacheMemoryCapacity
    {
      get { return _memoryCacheSettings.MaxCountItem; }
      set
      {
        if (value != _memoryCacheSettings.MaxCountItem)
        {
          if (value >= 0)
          {
            if (value < 50)
              _memoryCacheSettings.MaxCountItem = 50;
            else
              _memoryCacheSettings.MaxCountItem = value;
          }
          else _memoryCacheSettings.MaxCountItem = -1;

          _memoryCacheManager.ReInit();
        }
      }
    }

    /// <summary>
    /// Same clamping as MaxCacheMemoryCapacity, applied to the permanent memory settings and store.
    /// </summary>
    public int MaxCachePermanentMemoryCapacity
    {
      get { return _permanentMemoryCacheSettings.MaxCountItem; }
      set
      {
        if (value != _permanentMemoryCacheSettings.MaxCountItem)
        {
          if (value >= 0)
          {
            if (value < 50)
              _permanentMemoryCacheSettings.MaxCountItem = 50;
            else
              _permanentMemoryCacheSettings.MaxCountItem = value;
          }
          else _permanentMemoryCacheSettings.MaxCountItem = -1;

          _permanentMemoryCacheManager.ReInit();
        }
      }
    }

    /// <summary>
    /// Same clamping as MaxCacheMemoryCapacity, applied to the disk settings and store.
    /// </summary>
    public int MaxCacheDiskCapacity
    {
      get { return _diskCacheSettings.MaxCountItem; }
      set
      {
        if (value != _diskCacheSettings.MaxCountItem)
        {
          if (value >= 0)
          {
            if (value < 50)
              _diskCacheSettings.MaxCountItem = 50;
            else
              _diskCacheSettings.MaxCountItem = value;
          }
          else _diskCacheSettings.MaxCountItem = -1;

          _diskCacheManager.ReInit();
        }
      }
    }

    /// <summary>
    /// While this is false RecreateDiskCacheManagerIfNeeded returns at once; a change
    /// re-initializes the disk store.
    /// </summary>
    public bool SwitchingDiskDrivesEnabled
    {
      get { return _diskCacheSettings.SwitchingDrivesEnabled; }
      set
      {
        if (value != _diskCacheSettings.SwitchingDrivesEnabled)
        {
          _diskCacheSettings.SwitchingDrivesEnabled = value;
          _diskCacheManager.ReInit();
        }
      }
    }

    /// <summary>
    /// True while a delayed switch is pending and aims at a root other than this instance's current
    /// one; the pending state belongs to the process, not to the instance.
    /// </summary>
    public bool IsPlannedDriveSwitch()
    {
      return _IsPlannedToSwitch.Bool && _NEXT_DISK_DRIVE != null && _NEXT_DISK_DRIVE != CacheDriveRoot;
    }

    public string DriveToSwitchOn
    {
      get
      {
        return _NEXT_DISK_DRIVE;
      }
    }

    public DateTime PlannedTimeForDriveSwitch
    {
      get
      {
        return _PlannedTimeToSwitch.DateTime;
      }
    }

    /// <summary>
    /// Static copy read by the static watcher handlers, which have no instance settings; it holds
    /// whatever list any instance set last.
    /// </summary>
    private static string[] _DRIVES_FOR_SWITCHING;
    public string[] DrivesForDiskSwitching
    {
      get { return _diskCacheSettings.DrivesForSwitching; }
      set { _DRIVES_FOR_SWITCHING = value; _diskCacheSettings.DrivesForSwitching = value; }
    }

    /// <summary>
    /// Clamped to 1 through 50: 0 gives 1, 80 gives 50. No store is re-initialized.
    /// </summary>
    public int RemoveFactorMemory
    {
      get { return _memoryCacheSettings.RemoveFactor; }
      set
      {
        if (value > 50)
          _memoryCacheSettings.RemoveFactor = 50;
        else if (value < 1)
          _memoryCacheSettings.RemoveFactor = 1;
        else
          _memoryCacheSettings.RemoveFactor = value;
      }
    }

    public int RemoveFactorPermamentMemory
    {
      get { return _permanentMemoryCacheSettings.RemoveFactor; }
      set
      {
        if (value > 50)
          _permanentMemoryCacheSettings.RemoveFactor = 50;
        else if (value < 1)
          _permanentMemoryCacheSettings.RemoveFactor = 1;
        else
          _permanentMemoryCacheSettings.RemoveFactor = value;
      }
    }

    public int RemoveFactorDisk
    {
      get { return _diskCacheSettings.RemoveFactor; }
      set
      {
        if (value > 50)
          _diskCacheSettings.RemoveFactor = 50;
        else if (value < 1)
          _diskCacheSettings.RemoveFactor = 1;
        else
          _diskCacheSettings.RemoveFactor = value;
      }
    }

    /// <summary>
    /// Read from the memory settings and written to the memory and disk settings; the permanent
    /// memory settings keep their own value.
    /// </summary>
    public int PriorityWeight
    {
      get { return _memoryCacheSettings.ShrinkPriorityWeightItem; }
      set
      {
        _memoryCacheSettings.ShrinkPriorityWeightItem = value;
        _diskCacheSettings.ShrinkPriorityWeightItem = value;
      }
    }

    public int UsageWeight
    {
      get { return _memoryCacheSettings.ShrinkUsageWeightItem; }
      set
      {
        _memoryCacheSettings.ShrinkUsageWeightItem = value;
        _diskCacheSettings.ShrinkUsageWeightItem = value;
      }
    }

    /// <summary>
    /// Passed straight to the settings; no store is re-initialized here.
    /// </summary>
    public bool UseDiskTableTypes
    {
      get { return _diskCacheSettings.UseCacheTableTypes; }
      set { _diskCacheSettings.UseCacheTableTypes = value; }
    }


    public bool UseMemoryTableTypes
    {
      get { return _memoryCacheSettings.UseCacheTableTypes; }
      set { _memoryCacheSettings.UseCacheTableTypes = value; }
    }

    public bool UsePermanentMemoryTableTypes
    {
      get { return _permanentMemoryCacheSettings.UseCacheTableTypes; }
      set { _permanentMemoryCacheSettings.UseCacheTableTypes = value; }
    }

    /// <summary>
    /// Counts come from the current store instances at the moment of the call.
    /// </summary>
    public long TotalItemsInMemory
    {
      get { return _memoryCacheManager.CacheItemCount; }
    }

    public long TotalItemsInPermanentMemory
    {
      get { return _permanentMemoryCacheManager.CacheItemCount; }
    }

    public long TotalItemsOnDisk
    {
      get { return _diskCacheManager.CacheItemCount; }
    }

    public bool RemoveUnsavedCollection
    {
      get { return _removeUnsavedCollection; }
      set { _removeUnsavedCollection = value; }
    }

    public bool RandomCollectionCaching
    {
      get { return _randomCollectionCaching; }
      set { _randomCollectionCaching = value; }
    }

    public bool CollectionSaveUsedQuery
    {
      get { return _collectionSaveUsedQuery; }
      set { _collectionSaveUsedQuery = value; }
    }

    #endregion

    #region Public

    /// <summary>
    /// Static, so one lock covers every CacheManager instance; see ClearCache.
    /// </summary>
    private static object _lockClearCache = new object();

    public bool IsDisposed
    {
      get { return _isDisposed; }
    }

    /// <summary>
    /// Disposes the three current stores and then marks the instance disposed.
    /// </summary>
    public void Dispose()
    {
      if (_memoryCacheManager != null)
        _memoryCacheManager.Dispose();

      if (_permanentMemoryCacheManager != null)
        _permanentMemoryCacheManager.Dispose();

      if (_diskCacheManager != null)
        _diskCacheManager.Dispose();

      _isDisposed = true;
    }

    /// <summary>
    /// Hashtable copies from the current store instance, the same kind of copy the RemoveAll
    /// methods iterate.
    /// </summary>
    public Hashtable GetShallowCopyMemoryItems()
    {
      return _memoryCacheManager.GetShallowCopyItems();
    }

    public Hashtable GetShallowCopyPermanentMemoryItems()
    {
      return _permanentMemoryCacheManager.GetShallowCopyItems();
    }

    public Hashtable GetShallowCopyDiskItems()
    {
      return _diskCacheManager.GetShallowCopyItems();
    }

    public void ShrinkMemoryCache()
    {
      _memoryCacheManager.ShrinkCache();
    }

    public void ShrinkPermanentMemoryCache()
    {
      _permanentMemoryCacheManager.ShrinkCache();
    }

    public void ShrinkDiskCache()
    {
      _diskCacheManager.ShrinkCache();
    }

    /// <summary>
    /// Runtime class name of the current instance, such as CacheManagerDiskStrip for the default
    /// disk store.
    /// </summary>
    public string GetDiskCacheType()
    {
      return _diskCacheManager.GetType().Name;
    }

    public string GetMemoryCacheType()
    {
      return _memoryCacheManager.GetType().Name;
    }

    public string GetPermanentMemoryCacheType()
    {
      return _permanentMemoryCacheManager.GetType().Name;
    }

    /// <summary>
    /// Pass-throughs to the matching current store, which fills the ref arrays from the given items
    /// table.
    /// </summary>
    public void GetDiskSortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
    {
      _diskCacheManager.GetSortedScoreArrayListKeys(items, ref sortedKeys, ref sortedScore);
    }

    public void GetMemorySortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
    {
      _memoryCacheManager.GetSortedScoreArrayListKeys(items, ref sortedKeys, ref sortedScore);
    }

    public void GetPermanentMemorySortedScoreArrayListKeys(Hashtable items, ref string[] sortedKeys, ref int[] sortedScore)
    {
      _permanentMemoryCacheManager.GetSortedScoreArrayListKeys(items, ref sortedKeys, ref sortedScore);
    }

    /// <summary>
    /// Writes to the same file log the stores and the drive switching use.
    /// </summary>
    public void WriteMessageToFileLog(string message)
    {
      _cacheFileLog.Write(message);
    }

    #endregion
  }
}
