using System;
using System.Collections;
using System.Diagnostics;
using System.Security;

namespace Quaretix.InShop.Misc.Monitoring
{
    /// <summary>
    /// Poskytuje prístup k systémových performance counters
    /// </summary>            
    public class PerformanceCounterProvider : System.IDisposable
    {
        #region Konstanty

        /// <summary>
        /// Zobrazovany nazev skupiny performance counters
        /// </summary>
        private const string COUNTERS_CATEGORY_NAME = "Quaretix InShop 4 Peformance Counters";

        /// <summary>
        /// Popis skupiny performance counters
        /// </summary>
        private const string COUNTERS_CATEGORY_HELP = "Quaretix InShop 4 Peformance Counters category.";

        /// <summary>
        /// Procentuální využití cache na disku
        /// </summary>
        public const string PC_DISK_CACHE_PERC_UTILIZATION_NAME = "DiskCachePercentageUtilization";

        /// <summary>
        /// Popis procentuální využití cache na disku
        /// </summary>
        public const string PC_DISK_CACHE_PERC_UTILIZATION_HELP = "Procentuální využití diskové cache";

        /// <summary>
        /// Procentuální využití cache v paměti
        /// </summary>
        public const string PC_MEMORY_CACHE_PERC_UTILIZATION_NAME = "MemoryCachePercentageUtilization";

        /// <summary>
        /// Popis procentuální využití cache v paměti 
        /// </summary>
        public const string PC_MEMORY_CACHE_PERC_UTILIZATION_HELP = "Procentuální využití paměťové cache";

        /// <summary>
        /// Počet SQL dotazů na server za sekundu
        /// </summary>
        public const string PC_DBENGINE_QUERIES_PER_SEC_NAME = "SQLQueriesPerSecond";

        /// <summary>
        ///  Popis počtu SQL dotazů na server za sekundu
        /// </summary>
        public const string PC_DBENGINE_QUERIES_PER_SEC_HELP = "Počet SQL dotazů za sekundu";

        /// <summary>
        /// Počet SQL dotazů vyvolaných v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_QUERIES_PER_PAGE_NAME = "SQLQueriesPerPage";

        /// <summary>
        /// Popis - Počet SQL dotazů vyvolaných v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_QUERIES_PER_PAGE_HELP = "Počet SQL dotazů na stránku";

        /// <summary>
        /// Průměrný počet SQL dotazů na stránku
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERIES_PER_PAGE_NAME = "AverageSQLQueriesPerPage";

        /// <summary>
        /// Popis - Průměrný  počet SQL dotazů na stránku
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERIES_PER_PAGE_HELP = "Prům. počet SQL dotazů na stránku";

        /// <summary>
        /// Maximální délka SQL dotazu v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_MAX_QUERY_DURATION_ON_PAGE_NAME = "MaxSQLQueryDurationOnPage";

        /// <summary>
        /// Popis - Maximální délka SQL dotazu v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_MAX_QUERY_DURATION_ON_PAGE_HELP = "Max. délka SQL dotazu na stránce";

        /// <summary>
        /// Průměrná maxilmální délka SQL dotazu v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME = "AverageMaxSQLQueryDurationOnPage";

        /// <summary>
        /// Popis - Průměrná maximální délka SQL dotazu v rámci jedné stránky
        /// </summary>
        public const string PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_HELP = "Prům. max. délka SQL dotazu na stránce";

        /// <summary>
        /// Průměrná délka SQL dotazu v milisekundách
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME = "AverageSQLQueryDuration";

        /// <summary>
        /// Popis - Průměrná délka SQL dotazu v milisekundách 
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP = "Průměrná délka SQL dotazu v milisekundách";

        /// <summary>
        /// Průměrná délka SQL dotazu v milisekundách - togo counter, tj. base
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE = "AverageSQLQueryDurationBaseCounter";

        /// <summary>
        /// Popis - Průměrná délka SQL dotazu v milisekundách - togo counter, tj. base
        /// </summary>
        public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP_BASE = "Základní counter pro výpočet délky sql dotazu";

        /// <summary>
        /// Průměrná maximální délka SQL dotazu v rámci jedné stránky - base counter
        /// </summary>
        public const string PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME_BASE = "AverageMaxSQLQueryDurationOnPageBaseCounter";

        /// <summary>
        /// Popis - Průměrná maximální délka SQL dotazu v rámci jedné stránky - togo counter, tj. base
        /// </summary>
        public const string PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_HELP_BASE = "Základní counter pro výpočet max délky sql dotazu na stránce";

        #endregion

        /// <summary>
        /// List jednotlivých counters v rámci skupiny
        /// </summary>
        private Hashtable counters;

        /// <summary>
        /// Nazev konkretni instance provadejici zapis 
        /// </summary>
        private string shopName;

        /// <summary>
        /// Zdali se má pracovat s performance counters či nikoli
        /// </summary>    
        private bool enabled = false;

        /// <summary>
        /// Vytvoří novou instanci poskytovatele
        /// </summary>
        /// <param name="shopName">
        /// Zobrazovaný název instance
        /// </param>
        /// <param name="enablePerformanceCounters">
        /// Zdali chceme performance countery nastavit na povolene
        /// </param>
        public PerformanceCounterProvider(string shopName, bool enablePerformanceCounters)
        {
            // The flag must be set before EnablePerformanceCounters runs, because that method
            // returns at once when it is false.
            this.enabled = enablePerformanceCounters;
            this.shopName = this.NormalizeShopName(shopName);
            this.counters = new Hashtable();

            // When permission to create the category or its counters is missing, this leaves
            // Enabled false instead of throwing, so later calls quietly do nothing.
            this.EnablePerformanceCounters();
        }

        /// <summary>
        /// Převede jméno instance vrátane nezadandavích znaku na texty, které do performance counters jdou zadat.
        /// </summary>
        /// <param name="shopName"> Nazev instance </param>
        /// <returns> Vraceni jmena </returns>
        private string NormalizeShopName(string shopName)
        {
            // Throws on a null shop name, so the constructor needs a non-null value. Leading and
            // trailing whitespace is dropped before mapping.
            string input = shopName.Trim();
            string buffer = "";
            int idx;

            foreach (char character in input)
            {
                // Each character found in this set is replaced by the character at the same index
                // in the second string, so the two strings must stay the same length and in the
                // same order. Characters outside the set pass through unchanged.
                idx = " žťčýůňžříšúěďáóŽŤČÝŮŇŽŘÍŠÚĚĎÁÓ<>;:!?[]()|#$%^&*-+=/\\'\".,~".IndexOf(character);
                // Accented letters map to their plain forms and spaces and punctuation map to
                // underscores, so a name such as "Můj obchod" becomes "Muj_obchod". Two different
                // shop names can therefore normalize to the same instance name and share counters.
                buffer += (idx == -1 ? character : "_ztcyunzrisuedaoZTCYUNZRISUEDAO___________________________"[idx]);
            }

            return buffer;
        }

        /// <summary>
        /// Znemozni sber dat pro Performance counters
        /// </summary>
        private void DisablePerformanceCounters()
        {
            // The flag is cleared first so that value methods return false or zero instead of
            // reaching counters that are being disposed.
            this.enabled = false;

            foreach (PerformanceCounter pc in counters.Values)
                pc.Dispose();

            // After clearing, turning monitoring back on opens the counters again; without this a
            // second enable would throw on duplicate Hashtable keys.
            counters.Clear();
        }

        /// <summary>
        /// Pridá nový Performance counter do kolekce
        /// </summary>
        /// <param name="counterDatas">
        /// Kolekce kam se ma counter pridat
        /// </param>
        /// <param name="counterName">
        /// Jmeno performance counteru
        /// </param>
        /// <param name="counterHelp">
        /// Popis performance counteru
        /// </param>
        /// <param name="counterType">
        /// Typ performance counteru
        /// </param>
        private static void AddPerformanceCounter(CounterCreationDataCollection counterDatas,
                                                  string counterName,
                                                  string counterHelp,
                                                  PerformanceCounterType counterType)
        {
            CounterCreationData counter = new CounterCreationData();
            counter.CounterName = counterName;
            counter.CounterHelp = counterHelp;
            counter.CounterType = counterType;
            counterDatas.Add(counter);
        }

        /// <summary>
        /// Vytvoří nový performance counter atribut se zadaným jménem
        /// </summary>
        /// <param name="counterName">
        /// Jméno performance counteru
        /// </param>
        private void CreatePerformanceCounterInstance(string counterName)
        {
            // Opens the counter writable (readOnly false) for this shop's instance. Hashtable.Add
            // throws when the name is already present.
            counters.Add(counterName, new PerformanceCounter(COUNTERS_CATEGORY_NAME, counterName, this.shopName, false));
        }

        /// <summary>
        /// Povolí sledování PC
        /// </summary>
        private void EnablePerformanceCounters()
        {
            if (!this.enabled)
                return;

            try
            {
                // The category is created only when it does not exist yet, so a category
                // registered earlier with a different counter set is reused as is.
                RegisterGroup(false);

                // Vytvoreni sledovanych counteru
                CreatePerformanceCounterInstance(PC_DISK_CACHE_PERC_UTILIZATION_NAME);
                CreatePerformanceCounterInstance(PC_MEMORY_CACHE_PERC_UTILIZATION_NAME);

                // An AverageCount64 counter is computed together with its AverageBase counter, so
                // both are opened here as a pair.
                CreatePerformanceCounterInstance(PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME);
                CreatePerformanceCounterInstance(PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE);
                CreatePerformanceCounterInstance(PC_DBENGINE_QUERIES_PER_SEC_NAME);
                CreatePerformanceCounterInstance(PC_DBENGINE_QUERIES_PER_PAGE_NAME);
                CreatePerformanceCounterInstance(PC_DBENGINE_AVERAGE_QUERIES_PER_PAGE_NAME);
                CreatePerformanceCounterInstance(PC_DBENGINE_MAX_QUERY_DURATION_ON_PAGE_NAME);
                // The base counter for this average is opened together with it as a pair.
                CreatePerformanceCounterInstance(PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME);
                CreatePerformanceCounterInstance(PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME_BASE);

            }
            catch (UnauthorizedAccessException)
            {
                this.enabled = false;
            }
            catch (SecurityException)
            {
                this.enabled = false;
            }
        }

        /// <summary>
        /// Metoda pro uživatele databáze v rámci registrace. Pokud bude Remove = true smaže kategorii performance counters a vytvoří ji znovu. Pokud je remove = False vytvoří danou kategorii.
        /// </summary>
        /// <param name="remove">Zadejte True pokud chcete performance counter kategorii smazat a znovu vytvořit jinak False</param>
        public static void RegisterGroup(bool remove)
        {
            // Deleting the category affects every process and shop instance that writes to it, not
            // only this provider.
            if (remove)
            {
                // Odstraneni kategorie
                if (PerformanceCounterCategory.Exists(COUNTERS_CATEGORY_NAME))
                {
                    PerformanceCounterCategory.Delete(COUNTERS_CATEGORY_NAME);
                }
            }

            // Vytvoreni nove kategorie 
            if (!PerformanceCounterCategory.Exists(COUNTERS_CATEGORY_NAME))
            {
                CounterCreationDataCollection counters = new CounterCreationDataCollection();

                // Procentuální využití diskové cache
                AddPerformanceCounter(counters, PC_DISK_CACHE_PERC_UTILIZATION_NAME, PC_DISK_CACHE_PERC_UTILIZATION_HELP, PerformanceCounterType.NumberOfItems32);

                // Procentuální využití paměťové cache
                AddPerformanceCounter(counters, PC_MEMORY_CACHE_PERC_UTILIZATION_NAME, PC_MEMORY_CACHE_PERC_UTILIZATION_HELP, PerformanceCounterType.NumberOfItems32);

                // Počet SQL dotazů za sekundu
                AddPerformanceCounter(counters, PC_DBENGINE_QUERIES_PER_SEC_NAME, PC_DBENGINE_QUERIES_PER_SEC_HELP, PerformanceCounterType.RateOfCountsPerSecond32);

                // Počet SQL dotazů na stránku
                AddPerformanceCounter(counters, PC_DBENGINE_QUERIES_PER_PAGE_NAME, PC_DBENGINE_QUERIES_PER_PAGE_HELP, PerformanceCounterType.NumberOfItems32);

                // Prům. počet SQL dotazů na stránku
                AddPerformanceCounter(counters, PC_DBENGINE_AVERAGE_QUERIES_PER_PAGE_NAME, PC_DBENGINE_AVERAGE_QUERIES_PER_PAGE_HELP, PerformanceCounterType.NumberOfItems32);

                // Prům. délka SQL dotazu v milisekundách
                AddPerformanceCounter(counters, PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME, PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP, PerformanceCounterType.AverageCount64);

                // Prům. délka SQL dotazu v milisekundách base
                AddPerformanceCounter(counters, PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE, PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP_BASE, PerformanceCounterType.AverageBase);

                // Max. délka SQL dotazu na stránce
                AddPerformanceCounter(counters, PC_DBENGINE_MAX_QUERY_DURATION_ON_PAGE_NAME, PC_DBENGINE_MAX_QUERY_DURATION_ON_PAGE_HELP, PerformanceCounterType.NumberOfItems64);

                // Prům. max. délka SQL dotazu na stránce
                AddPerformanceCounter(counters, PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME, PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_HELP, PerformanceCounterType.AverageCount64);

                // Prům. max. délka SQL dotazu na stránce base
                AddPerformanceCounter(counters, PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_NAME_BASE, PC_DBENGINE_AVG_MAX_QUERY_DURATION_ON_PAGE_HELP_BASE, PerformanceCounterType.AverageBase);

                // MultiInstance allows one instance per normalized shop name, so several shops can
                // publish into one category.
                PerformanceCounterCategory.Create(COUNTERS_CATEGORY_NAME, COUNTERS_CATEGORY_HELP, PerformanceCounterCategoryType.MultiInstance, counters);
            }
        }

        /// <summary>
        /// Jméno instance
        /// </summary>
        public string ShopName
        {
            get { return this.shopName; }
        }

        /// <summary>
        /// Zdali jsou zapínány performance counters
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                // Setting the same value again does nothing, so counters are never opened twice by
                // repeated assignments.
                if (enabled != value)
                {
                    // The flag is set before enabling because EnablePerformanceCounters returns
                    // early when it is false; the enable step may still turn it back off.
                    this.enabled = value;

                    if (enabled)
                        this.EnablePerformanceCounters();
                    else
                        this.DisablePerformanceCounters();
                }

            }
        }

        /// <summary>
        /// Nastaví novou hodnotu pro daný counter.
        /// </summary>
        /// <param name="counterName">Jméno Performance Counteru, kterému chceme nastavit hodnotu</param>
        /// <param name="value">Hodnota, která se má zapsat do daného performance countru</param>
        /// <returns>Vrací True pokud se podařilo nastavit hodnotu pro daný performance counter. Pokud nastala chyba pri pokusu o nastavení hodnoty vrací False</returns>        
        public bool SetCounterValue(string counterName, long value)
        {
            if (!enabled) return false;

            // A name that is not in the table returns null instead of throwing, which becomes a
            // false result.
            PerformanceCounter pc = (PerformanceCounter)counters[counterName];

            if (pc == null)
                return false;

            try
            {
                // Writing RawValue replaces the value rather than adding to it. For averaging
                // counters the matching base counter has to be set as well, or the displayed
                // average is meaningless.
                pc.RawValue = value;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Na zaklade zadaneho jmena performance counteru vrati jeho hodntu jinak nuli
        /// </summary>
        /// <param name="counterName">Jméno Performance Counteru, které chceme získat</param>
        /// <returns>Vrací hodnotu daného performance counteru typu Long. Pokud nastala chyba vrací 0</returns>
        public long GetCounterValue(string counterName)
        {
            if (!enabled) return 0L;

            long result;

            try
            {
                PerformanceCounter pc = (PerformanceCounter)counters[counterName];
                // A null or unknown counter name reads as zero, so zero cannot be told apart from
                // a missing counter.
                result = pc == null ? 0L : pc.RawValue;
            }
            catch
            {
                result = 0L;
            }

            return result;
        }

        /// <summary>
        /// Inkrementuje hodnotu daného performance countru o 1
        /// </summary>
        /// <param name="counterName">Jméno Performance Counteru, které chceme získat</param>
        /// <returns>Vrací True pokud se probralo navýšení hodnoty daného performance counteru. Pokud nastala chyba vrací False</returns>
        public bool IncrementCounter(string counterName)
        {
            if (!enabled) return false;

            PerformanceCounter pc = (PerformanceCounter)counters[counterName];

            if (pc == null)
                return false;

            try
            {
                pc.Increment();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inkrementuje hodnotu daného performance countru o zadaný parametr value
        /// </summary>
        /// <param name="counterName">Jméno Performance Counteru, kteý chceme inkrementovat</param>
        /// <param name="value">Hodnota o kterou chceme daný performance counter zvýšit</param>
        /// <returns>Vrací True pokud se probralo navýšení hodnoty daného performance counteru. Pokud nastala chyba vrací False</returns>
        public bool IncrementCounter(string counterName, long value)
        {
            if (!enabled) return false;

            PerformanceCounter pc = (PerformanceCounter)counters[counterName];

            if (pc == null)
                return false;

            try
            {
                // A negative value lowers the counter. Calls from many threads go through the
                // counter's own thread-safe increment.
                pc.IncrementBy(value);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nastaví hodnotu daného performance counteru na nulu
        /// </summary>
        /// <param name="counterName">Jméno Performance Counteru, který chceme resetovat</param>
        /// <returns>Vrací True pokud se podařilo daný performance counter resetovat. Pokud nastala chyba vrací False</returns>
        public bool ResetCounter(string counterName)
        {
            if (!enabled) return false;

            PerformanceCounter pc = (PerformanceCounter)counters[counterName];

            if (pc == null)
                return false;

            try
            {
                // Resetting an averaging counter without its base counter skews the average shown
                // to monitoring tools.
                pc.RawValue = 0L;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Odstraní adresář performance counters.
        /// </summary>
        /// <returns>Vrací True pokud se smazání podařilo. Pokud nastala chyba vrátí False</returns>
        public bool DeletePerformanceCountersCategory()
        {
            // A missing category counts as success, so calling this twice returns true both times.
            if (!PerformanceCounterCategory.Exists(COUNTERS_CATEGORY_NAME))
                return true;

            try
            {
                // Deletion does not touch this instance's open counters or Enabled flag; the
                // category is removed for all shops.
                PerformanceCounterCategory.Delete(COUNTERS_CATEGORY_NAME);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IDisposable pattern
        /// </summary>
        public void Dispose()
        {
            // Counters are closed and the provider stays disabled; setting Enabled to true
            // afterwards opens them again.
            this.DisablePerformanceCounters();
        }
    }
}
