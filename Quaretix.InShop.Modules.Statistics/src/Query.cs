using System;
using ShopManager;

namespace Quaretix.InShop.Modules.Statistics
{
    /* Class Query vraci SQL s poli vylistovanymi podle period. Pokud je isTrendPeriod == true, pak v querySQL je vracen dotaz na hodnoty pro trend
     * Pokud isTrendPeriod == false, pak #Per/Rel polozky jsou vraceny v querySQL a je treba sahnout do DBase pro ziskani dat k #Per/Rel polozkam
     * 
     */
    public class Query
    {
        public String sql;
        /// <summary>
        /// When true, sql holds the trend values query; otherwise sql holds the Per and Rel items,
        /// and their data must be read separately.
        /// </summary>
        public bool isTrendPeriod = false;
        public bool SelPeriodParamsRequired = false;
        public bool isLang;
        public String MainIDField;
        public String dateField;
        public Period period;
        public Period trendPeriod;


        public Period SelPeriod;


        public Query(String aSql, DateTime Start, DateTime End, bool aIsLang, String aMainIDField, String aDateField)
        {
            sql = aSql;
            // The period is always built with true as its third argument; trendPeriod and
            // SelPeriod stay null until assigned.
            period = new Period(Start, End, true);
            isLang = aIsLang;
            MainIDField = aMainIDField;
            dateField = aDateField;
        }
    }
}
