namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Nastavení CacheManageru</summary>
    public class CacheSettings
    {
        /// <summary>
        /// Shared by reference: the copy constructor and the twelve-argument constructor store the
        /// caller's LockBool, so toggling it affects every holder.
        /// </summary>
        private LockBool _enabled;

        /// <summary>Konstruktor s výchozím nastavením</summary>
        public CacheSettings()
        {
            // The defaults leave SwitchingDrivesEnabled false and DrivesForSwitching null.
            _enabled = new LockBool(true);
            RootDirectory = string.Empty;
            // A value of -1 (any value <= 0) makes DefaultTask skip its count check and go
            // straight on to score-based removal after the expired entries are gone.
            MaxCountItem = -1;
            // This is the number of rows read per step while the cache is being configured.
            CountItemsInPart = 500;
            // This is a percentage of the current entry count. For example, with 2000 entries the
            // limit is 2000 * 10 / 100 = 200 removals per shrink.
            RemoveFactor = 10;
            ShrinkPriorityWeightItem = 1;
            ShrinkUsageWeightItem = 1;
            // A negative timeout means wait without limit. See the parameter docs on the full
            // constructor.
            TimeoutLockAdd = -1;
            TimeoutLockRemove = -1;
            TimeoutLockGet = -1;
            UseCacheTableTypes = true;
        }		

        /// <summary>Konstruktor</summary>
        /// <param name="cacheEnabled">Je povolena práce s cache a požadavky na stahování položek z cache?</param>
        /// <param name="maxCountItem"><b>Uvolňování při zaplnění cache</b><br />
        /// <b>MaxCntItem = -1</b> Neřeší se se se počet prvků v CacheManageru
        /// a čištění se provádí při každém requestu okolo času ExpiryTime (tedy při potřebě uvolnit místo)<br />
        /// <b>MaxCntItem = n</b> Hlídá se počet prvků a pokud je počet prvků vetší než <b>MaxCntItem</b> (p),
        /// spustí se čištění za účelem snížení počtu pevků pod <b>MaxCountItem</b> přidání Tridy schrinkage
        /// do polek vraceených metodou GetScoreArrayList. Čištění se provadí co nejnenáročnějším způsobem
        /// </param>
        /// <param name="countItemsInPart">Počet prvků načítaných z tabulky při konfiguraci CacheManageru</param>
        /// <param name="removeFactor">Nastavuje se v procentech<br />
        /// Určuje maximální množství položek, které se uvolnuje  při vyčistění.<br />
        /// V čisticím cyklu se vybírají položky z cache a obsluhuje se metoda  <b>RemoveItem</b><br />
        /// <b>Všechny</b> (I ty, které se nemají uvolňovat) se považují za uvolněné.<br />
        /// Pokud se zpracuje <b>MaxCntItem / RemoveFactor</b> (p) položek a p>0 tak se čištění ukončí,
        /// jinak se pokračuje v uvolňování všech položek, dokud velikost MemoryCache vetší než je konfigurováno.
        /// </param>
        /// <param name="shrinkPriorityWeightItem">Váha priority položek při procesu <b>odmazávání</b></param>
        /// <param name="shrinkUsageWeightItem">Váha počtu případů použití položky při procesu <b>odmazávání</b></param>
        /// <param name="timeoutLockAdd">
        /// Nastavuje se v milisekundách.<br />
        /// <b>&lt; 0</b> Zapisování do cache je blokující a čeká se po libovolně dlouho na možnost zápisu.<br />
        /// <b>= 0</b> Pokud je cache zablokována pro zápis, položka se nezapíše.<br />
        /// <b>&gt; 0</b> Blokující čas při nastavení na zapisování do cache.
        /// </param>
        /// <param name="timeoutLockRemove">
        /// Nastavuje se v milisekundách.<br />
        /// <b>&lt; 0</b> Odstraňování z cache je blokující a čeká se po libovol dlouho na uvolnění zápisu.<br />
        /// <b>= 0</b> Pokud je cache z důvodu zápisu zablokována, odstraňování se ukončí.<br />
        /// <b>&gt; 0</b> Blokující čas při nastavení na zapisování do cache.
        /// </param>
        /// <param name="timeoutLockGet">
        /// Nastavuje se v milisekundách.<br />
        /// -1 => Dotazování do cache je blokující při zablokování zápisu do cache
        /// 0 => Nastaví se, že se do cache nezapisuje. Při případném čtení se vrací parametr DefObject.
        /// > 0 => Definuje se blokující čas při nastavení na zapisování do cache.
        /// </param>
        /// <param name="useCacheTableTypes"><b>Doporučuje se nastavit na True</b> → zvýší se výkonost, 
        /// zpomalí se tabulka typů cache. Je to tím, že se správa prvků rozdělí mezi pole podle prvků
        /// podle <b>hashcodu</b> tj. <b>int CacheManagerWithTypeHashTable::Count[65535] => 65535 * 4 = 262.140 byte</b><br />
        /// Bez použití tabulky typů je možno přidávat všechny vztahy k prvku přimo do cache
        /// ale je treba pro každé zakládání CacheManager(Party)Relations<br />
        /// </param>
        public CacheSettings(LockBool cacheEnabled, int maxCountItem, int countItemsInPart, int removeFactor,
            int shrinkPriorityWeightItem, int shrinkUsageWeightItem, int timeoutLockAdd, int timeoutLockRemove, int timeoutLockGet, bool useCacheTableTypes)
            : this(cacheEnabled, maxCountItem, countItemsInPart, removeFactor, 
                   shrinkPriorityWeightItem, shrinkUsageWeightItem, timeoutLockAdd, timeoutLockRemove, timeoutLockGet, useCacheTableTypes, false, null)
        {
        }

        /// <summary>
        /// RootDirectory is always reset to empty here. Only the copy constructor carries over an
        /// existing value.
        /// </summary>
        public CacheSettings(LockBool cacheEnabled, int maxCountItem, int countItemsInPart, int removeFactor,
                  int shrinkPriorityWeightItem, int shrinkUsageWeightItem, int timeoutLockAdd, int timeoutLockRemove, int timeoutLockGet,
                  bool useCacheTableTypes, bool switchingDrivesEnabled, string[] drivesForSwitching)
        {
            CacheEnabled = cacheEnabled;
            // This constructor takes no root directory, so callers set RootDirectory afterwards.
            RootDirectory = string.Empty;
            MaxCountItem = maxCountItem;
            CountItemsInPart = countItemsInPart;
            RemoveFactor = removeFactor;
            ShrinkPriorityWeightItem = shrinkPriorityWeightItem;
            ShrinkUsageWeightItem = shrinkUsageWeightItem;
            TimeoutLockAdd = timeoutLockAdd;
            TimeoutLockRemove = timeoutLockRemove;
            TimeoutLockGet = timeoutLockGet;
            UseCacheTableTypes = useCacheTableTypes;
            SwitchingDrivesEnabled = switchingDrivesEnabled;
            DrivesForSwitching = drivesForSwitching;
        }
        
        /// <summary>Konstruktor podle existujícího objektu</summary>
        public CacheSettings(CacheSettings cs)
        {
            // This copies the LockBool reference, not its value, so the original and the copy
            // share one enabled flag.
            CacheEnabled = cs.CacheEnabled;
            MaxCountItem = cs.MaxCountItem;
            CountItemsInPart = cs.CountItemsInPart;
            RootDirectory = cs.RootDirectory;
            RemoveFactor = cs.RemoveFactor;
            ShrinkPriorityWeightItem = cs.ShrinkPriorityWeightItem;
            ShrinkUsageWeightItem = cs.ShrinkUsageWeightItem;
            TimeoutLockAdd = cs.TimeoutLockAdd;
            TimeoutLockRemove = cs.TimeoutLockRemove;
            TimeoutLockGet = cs.TimeoutLockGet;
            UseCacheTableTypes = cs.UseCacheTableTypes;
            SwitchingDrivesEnabled = cs.SwitchingDrivesEnabled;
            // The array reference is shared, so changing its elements is visible through both
            // objects.
            DrivesForSwitching = cs.DrivesForSwitching;
        }

        /// <summary>Je cache povolena, pokud ne tak se vrací NULL (viz <b>GetFull</b>)</summary>
        /// <remarks>
        /// Je třeba omezit zápis do cache, protože je to velmi dlouho trvající proces.<br />
        /// Proto se implementují active wariables a odmezuje se zapisování (jenom zapisování)
        /// pokud to proces vyžaduje<br />
        /// Definice jak prodlužovat čekací doby a jak omezovat zapisování jsou v konfigurační sekci CacheManageru
        /// <br /><br />
        /// </remarks>
        public LockBool CacheEnabled
        {
            get { return _enabled; }
            // The setter is private, so the enabled flag is changed by writing LockBool.Bool,
            // never by swapping the object.
            private set { _enabled = value; }
        }

        /// <summary>Root direcory</summary>
        public string RootDirectory
        {
            get;
            set;
        }

        /// <summary>Jaký je maximální počet prvků v cache<br />&gt; 0 počet prvků v cache&lt;br /&gt; = 0 ztanovuje se automaticky podle PhysicalMemory a aktuálního pracovního setu<br />&lt; 0 nemá se nastavovat automatické mazání položek</summary>
        public int MaxCountItem
        {
            get;
            set;
        }

        /// <summary>Počet načítaných položek cache v jednom kroku konfiguračního procesu</summary>
        /// <remarks>
        /// <b>Poznámky:</b><br />
        /// Pro položku MaxCountItem = 25000 bylo vyzkoušeno<br />
        ///  * (OK) 500 v DB nebyl znatelný výkonostní rozdíl<br />
        ///  * (OK) 50 v DB znatelně pomalejší než 500 a to u SQL Express i u klasického 2005<br />
        /// </remarks>
        public int CountItemsInPart
        {
            get;
            set;
        }

        /// <summary>Hodnota pro proces odmazávání</summary>
        /// <remarks>Udává se v procentech počtu prvků v cache.</remarks>
        public int RemoveFactor
        {
            get;
            set;
        }

        /// <summary>Váha priority položek při procesu odmazávání</summary>
        public int ShrinkPriorityWeightItem
        {
            get;
            set;
        }

        /// <summary>Váha počtu případů použití položky při procesu odmazávání</summary>
        public int ShrinkUsageWeightItem
        {
            get;
            set;
        }

        /// <summary>Zpoždění (timeout) při přidání položky do cache v milisekundách (ms)<br />-1 => Zapisování do cache je blokující a čeká se po libovolně dlouho na případnou možnost zapisování do cache<br />&gt;= 0 => Nastavuje se timeout v milisekundách</summary>
        public int TimeoutLockAdd
        {
            get;
            set;
        }


        /// <summary>Zpoždění (timeout) při odstranění položky z cache v milisekundách (ms)<br />-1 => Odstraňování z cache je blokující a čeká se po libovolně dlouho na neblokování cache<br />&gt;= 0 => Nastavuje se timeput v milisekundách</summary>
        public int TimeoutLockRemove
        {
            get;
            set;
        }

        /// <summary>Zpoždění (timeout) při vybírání položky z cache v milisekundách (ms)<br />-1 => Poráděvání o cache je blokující dokud není možno cache načíst<br />0 => Nastaví se, že se do cache nezapisuje. Při případném čtení se vrací parametr DefObject.<br />&gt; 0 => Definuje se timeout v milisekundách</summary>
        public int TimeoutLockGet
        {
            get;
            set;
        }

        /// <summary>Používat tabulky objektů s hashtable s int32 klíčem<br />(doporučuje se nastavit na True → zvýší se  výkonost, zpomalí se tabulka typů cache. Je to tím, že se správa prvků rozdělí polem podle prvků - hodnota hashcodu - velikosti int[65535] => 65535 * 4 = 262.140 byte)</summary>
        public bool UseCacheTableTypes
        {
            get;
            set;
        }

        /// <summary>Používat přepínání měřených disků</summary>
        public bool SwitchingDrivesEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Nastavení disků, jejichž zátěž ve tvaru "C:" se bude měřit v případě potřeby přepínání disků.
        /// </summary>
        public string[] DrivesForSwitching
        {
            get;
            set;
        }

    }
}
