using System;
using ShopManager;


namespace Quaretix.InShop.Modules.Statistics
{
    // Sluzi na rozpoznanie, co znamena rel a per
    public class RelField
    {
        public String ValueField;
        public String BaseField;
        public String RelFieldName;

        public String FullField;

        public  static RelField Split(String field)
        {
            RelField relField = new RelField();

            // Fields prefixed "rel" or "per" in any case are split; any other field gives null. A
            // null field throws here.
            if (field.ToLower().StartsWith("rel") || field.ToLower().StartsWith("per"))
            {
                String _field = field.Substring(3);
                // A delimiter at position 0 counts as absent, so "rel-X" gives value "-X" with the
                // default base.
                int delPos = _field.IndexOfAny(new char[] { '-', '/' });
                if (delPos > 0)
                {
                    // uvedena konkretna hodnota pro delicku
                    relField.ValueField = _field.Substring(0, delPos);
                    relField.BaseField = _field.Substring(delPos + 1);
                }
                else
                {
                    // pouzije se vychozi hodnota
                    relField.ValueField = _field;
                    // With no delimiter the base defaults to VisitsCount, so "perOrders" divides
                    // Orders by VisitsCount.
                    relField.BaseField = "VisitsCount";
                }
                // Keeps the untouched input, including its prefix and original case.
                relField.FullField = field;
                return relField;
            }
            else
                return null;
            
        }

    }

    /* Class QueryJoin vraci, jak se prida do query join s jinou tabulkou a za jakou podminku se prida. Kvuli vic-jazycnosti techto query joins je tu jmeno tabulky a 
     * mozno volani slozene.
     */
    public class QueryJoin
    {
        public String table;
        public String fields;
        public String fullJoin;
        public String prevJoin;
        /// <summary>
        /// Starts empty rather than null, so it can be appended without a null check.
        /// </summary>
        public String whereConditions = String.Empty;
        public String beforeSelect;
        public bool isLang;

        public String mainResField;

        /// <summary>
        /// Stays false until set by the caller; the constructor never sets it.
        /// </summary>
        public bool TextMeaningIncluded = false;

        public QueryJoin(string aTable, string aFields, string aFullJoin, string aPrevJoin, String aBeforeSelect, bool aIsLang, String aMainResField)
        {
            fields = aFields;
            table = aTable;
            fullJoin = aFullJoin;
            prevJoin = aPrevJoin;
            beforeSelect = aBeforeSelect;
            isLang = aIsLang;
            mainResField = aMainResField;
        }
        public bool SelectedConditionIncluded
        {
            get;
            set;
        }

        public bool FromItemsTable
        {
            get;
            set;
        }

    }
}
