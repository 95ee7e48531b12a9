/*
 * Builds and looks up the shop's text table for a profile and language. SaveTextsToCache reads
 * each identifier from UserText joined with UserLanguageText and picks the merchant text or the
 * default text per row. It keeps the result in the module fields and in the shop cache under the
 * hash of the key. getTextsTable returns the module copy when the key matches and otherwise adopts
 * the table from the shop cache. LoadTextFromPageCache reads a separate page-cache table, and the
 * meta helpers compare and classify HtmlMeta tags by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Texty obchodu v cache: tabulka identifikator -> platny text pro profil a jazyk, drzena v
    /// modulu a v cache obchodu (klic "ProfileID_{profil}_&amp;_LanguageID_{jazyk}"), a tabulky
    /// skupin textu v cache stranky.
    /// </summary>
    public partial class LayoutModule
    {
        /// <summary>
        /// Module copy of the last table used, valid only for the key in _textsTableKey; the two
        /// fields are always set together.
        /// </summary>
        private InShopTextsTable _textsTable = null;
        private string _textsTableKey = null;

        /// <summary>
        /// Tabulka textu pro klic z modulu, jinak z cache obchodu; neni-li nactena, null.
        /// </summary>
        private InShopTextsTable getTextsTable(string textsKey)
        {
            // The key comparison is ordinal and case-sensitive, so any other profile or language
            // goes to the shop cache.
            if (_textsTable != null && _textsTableKey == textsKey)
                return _textsTable;
            if (infrastructure != null && infrastructure.BaseShopManager != null)
            {
                // The shop cache is addressed by textsKey.GetHashCode(), the same value that
                // SaveTextsToCache stores under.
                InShopTextsTable table = infrastructure.BaseShopManager.LoadDataFromCache(typeof(InShopTextsTable), textsKey.GetHashCode()) as InShopTextsTable;
                if (table != null)
                {
                    _textsTable = table;
                    _textsTableKey = textsKey;
                }
                // On a miss the module fields keep their previous table and key, and null is
                // returned.
                return table;
            }
            return null;
        }

        private string LoadTextFromMemoryCache(string textsKey, string txtIdentifier)
        {
            InShopTextsTable table = getTextsTable(textsKey);
            return table != null ? table[txtIdentifier] as string : null;
        }

        private string LoadTextFromPageCache(string textsKey, string txtIdentifier)
        {
            if (infrastructure == null || infrastructure.BaseShopManager == null || infrastructure.BaseShopManager.PageCache == null)
                return null;
            // Unlike the shop cache, the page cache is looked up by the lower-cased key string
            // itself, and SaveTextsToCache never fills it.
            InShopTextsTable table = infrastructure.BaseShopManager.PageCache[textsKey.ToLower()] as InShopTextsTable;
            return table != null ? table[txtIdentifier] as string : null;
        }

        private bool IsTextTableLoaded(string textsKey)
        {
            return getTextsTable(textsKey) != null;
        }

        /// <summary>
        /// Nacte platne texty profilu v jazyce (vlastni text obchodnika, je-li pouzit, jinak
        /// vychozi) a ulozi je do modulu a do cache obchodu. IDTextGroup &gt; 0 omezi texty na skupinu.
        /// </summary>
        public void SaveTextsToCache(Profile profile, Language language, int IDTextGroup)
        {
            // A null profile or language falls back to the active one; for example, profile 3 and
            // language 1 give the key ProfileID_3_&_LanguageID_1.
            int idProfile = profile != null ? profile.IDProfile : LayoutValues.ActiveProfileID(Core);
            int idLanguage = language != null ? language.IDLanguage : LayoutValues.ActiveLanguageID(Core);
            string textsKey = string.Format("ProfileID_{0}_&_LanguageID_{1}", idProfile, idLanguage);

            InShopTextsTable table = new InShopTextsTable();
            string sql = "SELECT UT.strUserTextIdentifier, ULT.strText, ULT.strDefaultText, ULT.bitUseUserText FROM UserText UT"
                + " INNER JOIN UserLanguageText ULT ON ULT.intIDUserText = UT.intIDUserText"
                + " WHERE ULT.intIDProfile = @intIDProfile AND ULT.intIDLanguage = @intIDLanguage";
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@intIDProfile", idProfile));
            parameters.Add(new SqlParameter("@intIDLanguage", idLanguage));
            // A zero or negative IDTextGroup loads every text. A group-limited load still replaces
            // the whole table for the key, so identifiers outside the group then look up as null.
            if (IDTextGroup > 0)
            {
                sql += " AND UT.intIDUserText IN (SELECT intIDUserText FROM UserTextInTextGroup WHERE intIDTextGroup = @intIDTextGroup)";
                parameters.Add(new SqlParameter("@intIDTextGroup", IDTextGroup));
            }
            using (SqlDataReader reader = Core.DBEngineMod.ExecuteReader(CommandType.Text, sql, parameters.ToArray()))
            {
                while (reader.Read())
                {
                    // A NULL bitUseUserText counts as false; when it is set, strText (column 1) is
                    // used, otherwise strDefaultText (column 2).
                    bool useUserText = !reader.IsDBNull(3) && Convert.ToBoolean(reader.GetValue(3));
                    int column = useUserText ? 1 : 2;
                    // A NULL in the chosen column gives an empty string, never the other column:
                    // bitUseUserText 1 with strText NULL and strDefaultText 'Buy' yields ''.
                    table[reader.GetString(0)] = reader.IsDBNull(column) ? string.Empty : reader.GetString(column);
                }
            }
            // These are set before the cache write, so the next lookup with this key is served
            // from the module without a cache call.
            _textsTable = table;
            _textsTableKey = textsKey;
            if (infrastructure != null && infrastructure.BaseShopManager != null)
                infrastructure.BaseShopManager.SaveDataToCache(textsKey.GetHashCode(), table);
        }

        #region Html head

        /// <summary>
        /// Meta znacky hlavicky razene podle jmena (bez ohledu na velikost pismen).
        /// </summary>
        private class MetaNameComparer : IComparer<HtmlMeta>
        {
            public int Compare(HtmlMeta x, HtmlMeta y)
            {
                // Null metas and null names are compared as null strings, which string.Compare
                // orders before any text.
                return string.Compare(x != null ? x.Name : null, y != null ? y.Name : null, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static bool IsNullOrEmpty(HtmlMeta meta)
        {
            // A meta that has only a name or only content is not counted as empty.
            return meta == null || (string.IsNullOrEmpty(meta.Name) && string.IsNullOrEmpty(meta.Content));
        }

        private static bool IsKeywords(HtmlMeta meta)
        {
            return meta != null && string.Equals(meta.Name, "keywords", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsDescription(HtmlMeta meta)
        {
            return meta != null && string.Equals(meta.Name, "description", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
