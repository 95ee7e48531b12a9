using System;
using System.Data;
using System.Globalization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Spolecne pomucky vzhledu: aktivni profil a jazyk, prevod hodnot vlastnosti tagu mezi textem
    /// ulozenym v databazi a typem vlastnosti (strType).
    /// </summary>
    internal static class LayoutValues
    {
        /// <summary>
        /// Oddelovac polozek hodnot typu pole (System.String[]) v ulozenem textu.
        /// </summary>
        public const char ARRAY_SEPARATOR = '\n';

        /// <summary>
        /// Klic aktivniho profilu; bez nastaveneho profilu vychozi profil (LAY_Profile.bitIsDefault),
        /// jinak int.MinValue.
        /// </summary>
        public static int ActiveProfileID(BusinessCore core)
        {
            if (core.ActiveProfile != null)
                return core.ActiveProfile.PrimaryKey;
            object id = core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT MIN(intIDProfile) FROM LAY_Profile WHERE bitIsDefault = 1");
            return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
        }

        /// <summary>
        /// Klic aktivniho jazyka; bez nastaveneho jazyka vychozi jazyk obchodu.
        /// </summary>
        public static int ActiveLanguageID(BusinessCore core)
        {
            if (core.ActiveLanguage != null)
                return core.ActiveLanguage.IDLanguage;
            return core.GetDefaultLanguageID();
        }

        /// <summary>
        /// Razeni kolekce skupin textu nebo textu: podle priority (TextPriority: priorita skupiny, druh textu), je-li
        /// ByPriority, pak podle jmena (TextName: jmeno skupiny, identifikator textu).
        /// </summary>
        public static void OrderTexts(BasicCollection Collection, bool ByPriority)
        {
            OrderingSet ordering = Collection.DynamicSql.Ordering;
            ordering.Clear();
            if (ByPriority)
                ordering.Add(new Ordering(Collection.BusinessCore.Config.GetConstraint(TEXT_PRIORITY)));
            ordering.Add(new Ordering(Collection.BusinessCore.Config.GetConstraint(TEXT_NAME)));
            Collection.Refresh();
        }

        public static bool IsOrderedByPriority(BasicCollection Collection)
        {
            OrderingSet ordering = Collection.DynamicSql.Ordering;
            return ordering.Count > 0 && ordering[0].Constraint.Name == TEXT_PRIORITY;
        }

        /// <summary>
        /// Omezeni kolekce na polozky dane priority (TextPriority); int.MinValue = zadne omezeni.
        /// </summary>
        public static int GetPriorityFilter(BasicCollection Collection)
        {
            WhereFilterValue filter = Collection.DynamicSql.FilterRoot.IsAppliedConstr(TEXT_PRIORITY);
            return filter != null ? (int)filter.Value : int.MinValue;
        }

        public static void SetPriorityFilter(BasicCollection Collection, int Priority)
        {
            WhereFilterValue filter = Collection.DynamicSql.FilterRoot.IsAppliedConstr(TEXT_PRIORITY);
            if (filter != null)
                Collection.DynamicSql.FilterRoot.RemoveFilterValue(filter);
            if (Priority != int.MinValue)
                Collection.setFilterCondition(TEXT_PRIORITY, Priority);
            else
                Collection.Refresh();
        }

        /// <summary>
        /// Omezeni tagu a vlastnosti podle pouziti: schema vzhledu pouziti nevede, plati tedy jen
        /// int.MinValue (bez omezeni).
        /// </summary>
        public static int CheckUsing(int Using)
        {
            if (Using != int.MinValue)
                throw new NotSupportedException("The layout keeps no usage of tags and tag properties; only int.MinValue (no restriction) applies.");
            return Using;
        }

        public const string TEXT_PRIORITY = "TextPriority";
        public const string TEXT_NAME = "TextName";

        /// <summary>
        /// Typ podle jmena (napr. System.Boolean); nezname jmeno dava string.
        /// </summary>
        public static Type GetType(string typeName)
        {
            Type type = string.IsNullOrEmpty(typeName) ? null : Type.GetType(typeName, false, true);
            return type ?? typeof(string);
        }

        /// <summary>
        /// Ulozeny text prevedeny na hodnotu typu; null zustava null, text, ktery nejde prevest,
        /// take null.
        /// </summary>
        public static object FromStored(string value, Type type)
        {
            if (value == null)
                return null;
            if (type == typeof(string))
                return value;
            if (type == typeof(string[]))
                return value.Length == 0 ? new string[0] : value.Split(ARRAY_SEPARATOR);
            try
            {
                if (type == typeof(bool))
                    return value == "1" || string.Compare(value, "true", true) == 0;
                if (type.IsEnum)
                    return Enum.Parse(type, value, true);
                if (value.Length == 0)
                    return null;
                if (type == typeof(Guid))
                    return new Guid(value);
                if (type == typeof(DateTime))
                    return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Hodnota jako text pro databazi (invariantne, datum ve tvaru "o", pole po radcich).
        /// </summary>
        public static string ToStored(object value)
        {
            if (value == null)
                return null;
            if (value is string[])
                return string.Join(ARRAY_SEPARATOR.ToString(), (string[])value);
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
