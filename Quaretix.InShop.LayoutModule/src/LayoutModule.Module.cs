/*
 * Implements the shop-module side of the layout module as one part of a partial class. Initialize
 * takes over the shop's services and clears the per-instance lookup tables. If the shop cache
 * lacks the configuration table for the active template set, Initialize also builds it through
 * SaveConfigToCache. After that, the shop drives the module through the tags listed by
 * GetSupportedTags and through ProcessTag, which dispatches each tag name to its handler. The
 * Config tag resolves a tag property from the language table first and then from the stored
 * configuration values. Both tables are keyed by tag name plus property name in lower case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Modul vzhledu jako modul obchodu: identita, inicializace infrastrukturou obchodu a tagy
    /// vzhledu (texty, konfiguracni hodnoty, chyby, hlavicka stranky, bloky).
    /// </summary>
    public partial class LayoutModule
    {
        /// <summary>
        /// Set by Initialize. GetConfig dereferences it without a check, so Initialize must run
        /// before any tag is processed.
        /// </summary>
        private InShopModuleInfrastructure infrastructure;

        // konfiguracni hodnoty jazyka (getCfgLangTable) a sady sablon (getConfigTable)
        private Hashtable _cfgLangTable = null;
        private int _IDLangForCfgLangTable = int.MinValue;
        private Hashtable _configTable = null;

        /// <summary>
        /// Modul, jak ho vytvori spravce modulu obchodu; sluzby mu preda Initialize.
        /// </summary>
        public LayoutModule()
        {
        }

        #region IInShopModule

        /// <summary>
        /// Fixed identity values; none of them depend on module state or on Initialize.
        /// </summary>
        public string GetModuleName()
        {
            return "LayoutModule";
        }

        public string GetModuleDescription()
        {
            return "Vzhled obchodu: texty, konfigurace tagu, chybove zpravy, hlavicka stranky a bloky sablon";
        }

        public string GetAuthor()
        {
            return "Quaretix software a. s.";
        }

        public string GetCompany()
        {
            return "Quaretix software a. s.";
        }

        public string GetCopyright()
        {
            return "Copyright (c) Quaretix software a. s.";
        }

        public int GetMajorVersion()
        {
            return 1;
        }

        public int GetMinorVersion()
        {
            return 0;
        }

        public string GetActivationKey()
        {
            return string.Empty;
        }

        #endregion

        #region Processors

        /// <summary>
        /// Prevezme sluzby obchodu; texty a konfigurace se pak ctou v jazyce a profilu jeho
        /// business vrstvy. Neni-li v cache obchodu tabulka konfiguracnich hodnot aktivni sady
        /// sablon, sestavi ji.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            // The services are stored before the cache check because SaveConfigToCache reads Core
            // and this infrastructure.
            this.infrastructure = infrastructure;
            _DBEngine = infrastructure.DBEngine;
            _LogObject = infrastructure.LogObject;
            _CacheManager = infrastructure.CacheManager;
            Core = infrastructure.BusinessCore;
            // Clearing the tables ensures nothing built under an earlier infrastructure is reused
            // with the new one.
            _cfgLangTable = null;
            _configTable = null;
            _textsTable = null;
            // The cache is looked up under the hash code of the template-set cache key, the same
            // hash SaveConfigToCache stores under, so the table is built only when that entry is
            // absent. Without a shop manager or a core, nothing is prebuilt here.
            if (infrastructure.BaseShopManager != null && Core != null
                && infrastructure.BaseShopManager.LoadDataFromCache(typeof(Hashtable), getConfigTableCacheKey().GetHashCode()) == null)
                SaveConfigToCache();
            return true;
        }

        public bool RegisterTagProcessor()
        {
            // Both registration calls report success unconditionally.
            return true;
        }

        public bool RegisterActionProcessor()
        {
            return true;
        }

        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> ret = new List<InShopModuleTagInfo>();

            // The parameter names declared here are the ones the handlers read. Each default also
            // fixes the parameter's type, as the block note below relies on: false declares a flag
            // and string.Empty declares text.
            InShopModuleTagInfo tag = new InShopModuleTagInfo("GetText", "Vrátí uživatelský text pro aktivní profil a jazyk.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("TextID", "Identifikátor textu", string.Empty, true));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("text", "Text, není-li identifikátor znám", string.Empty, false));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("HtmlDisabled", "Text se nefiltruje", false, false));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("param1", "Hodnota za {0}", string.Empty, false));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("param2", "Hodnota za {1}", string.Empty, false));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("param3", "Hodnota za {2}", string.Empty, false));
            ret.Add(tag);

            tag = new InShopModuleTagInfo("Config", "Vrátí hodnotu vlastnosti konfiguračního tagu (bez vlastnosti tag).", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Config", "Jméno konfiguračního tagu", string.Empty, true));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Jméno vlastnosti", string.Empty, false));
            ret.Add(tag);

            tag = new InShopModuleTagInfo("ErrorMessages", "Vrátí text chyby zpracování stránky.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "UserError, FirstError, LastError, AllErrors, Test", string.Empty, false));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Message", "Message, Array, Table", string.Empty, false));
            ret.Add(tag);

            tag = new InShopModuleTagInfo("HtmlHead", "Přidá titulek, meta a link značky do hlavičky stránky.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Text", "Obsah hlavičky", string.Empty, true));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("atstart", "Na začátek hlavičky", false, false));
            ret.Add(tag);

            // the block (the tag's template, parameter Block) is not declared: a parameter without a default is
            // registered as a number, to which the shop would convert the template
            tag = new InShopModuleTagInfo("DefineBlock", "Definuje pojmenovaný blok šablony.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("BlockName", "Jméno bloku", string.Empty, true));
            ret.Add(tag);

            tag = new InShopModuleTagInfo("IncludeInBlock", "Přidá obsah do pojmenovaného bloku.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("BlockName", "Jméno bloku", string.Empty, true));
            tag.TagParameters.Add(new InShopModuleTagInfoParam("atstart", "Na začátek bloku", false, false));
            ret.Add(tag);

            tag = new InShopModuleTagInfo("InsertBlock", "Místo, kde se pojmenovaný blok vykreslí.", InShopModuleTagType.Process);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("BlockName", "Jméno bloku", string.Empty, true));
            ret.Add(tag);

            return ret;
        }

        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object ret = null;
            // Tag names match without regard to case. An unknown tag leaves ret null, and null is
            // returned.
            switch (tagName.ToLower())
            {
                case "gettext":
                    ret = GetText(parameters);
                    break;
                case "config":
                    ret = GetConfig(parameters);
                    break;
                case "errormessages":
                    ret = GetErrorMessage(parameters);
                    break;
                case "htmlhead":
                    ret = GetHtmlHead(parameters);
                    break;
                case "defineblock":
                    ret = DefineBlock(parameters);
                    break;
                case "includeinblock":
                    ret = IncludeInBlock(parameters);
                    break;
                case "insertblock":
                    ret = InsertBlock(parameters);
                    break;
            }
            return ret;
        }

        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            // The parent identity is ignored, so a nested tag is handled exactly like a top-level
            // one.
            return ProcessTag(tagName, parameters);
        }

        /// <summary>
        /// Modul vzhledu nema tagy kolekci.
        /// </summary>
        public Quaretix.IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            return null;
        }

        public Quaretix.IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            return null;
        }

        /// <summary>
        /// Modul vzhledu nema akce.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            return null;
        }

        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            // Actions and page identifiers are reported as empty lists rather than null.
            return new List<InShopModuleActionInfo>();
        }

        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            return new List<InshopModulePageIdentifierInfo>();
        }

        #endregion

        #region Configuration values

        /// <summary>
        /// Tag Config: hodnota vlastnosti (Property) konfiguracniho tagu (Config), jazykova hodnota
        /// aktivniho jazyka ma prednost; bez vlastnosti tag sam. Neznamy tag vraci null.
        /// </summary>
        private object GetConfig(InShopModuleParametersTable parameters)
        {
            // For example, Config "Header" with Property "Color" looks up the key "headercolor" in
            // the language table. If that table has no non-null entry for it, GetConfigValue is
            // asked instead. A missing Config gives null, an unknown tag gives null, and a known
            // tag without Property returns the Tag object itself.
            string config = (string)parameters.GetValue("Config", typeof(string), string.Empty);
            if (string.IsNullOrEmpty(config))
                return null;
            Tag tag = GetTag(config);
            string property = (string)parameters.GetValue("Property", typeof(string), string.Empty);
            if (tag == null || string.IsNullOrEmpty(property))
                return tag;
            // Language values are consulted only when a shop manager exists. Otherwise the stored
            // configuration value is used directly.
            Hashtable langTable = infrastructure.BaseShopManager != null ? getCfgLangTable() : null;
            // The key is built the same way GetConfigLangValues and SaveConfigToCache build
            // theirs, so the lookups line up.
            string key = (tag.Name + property).ToLower();
            if (langTable != null && langTable[key] != null)
                return langTable[key];
            return GetConfigValue(tag, property);
        }

        /// <summary>
        /// Hodnota vlastnosti konfiguracniho tagu daneho jmena; neznamy tag vraci null.
        /// </summary>
        public object GetConfigValue(string config, string property)
        {
            Tag tag = GetTag(config);
            return tag != null ? GetConfigValue(tag, property) : null;
        }

        /// <summary>
        /// Hodnota vlastnosti konfiguracniho tagu; bez hodnoty DefaultValue.
        /// </summary>
        public object GetConfigValue(string config, string property, object DefaultValue)
        {
            // A stored null and an unknown tag both give DefaultValue, because the null check
            // cannot tell them apart.
            object value = GetConfigValue(config, property);
            return value ?? DefaultValue;
        }

        /// <summary>
        /// Jazykove hodnoty konfiguracnich vlastnosti profilu: klic je jmeno tagu a vlastnosti
        /// malymi pismeny (napr. "headercolor"), hodnota v typu vlastnosti.
        /// </summary>
        public Hashtable GetConfigLangValues(int IDProfile, int IDLanguage)
        {
            Hashtable table = new Hashtable();
            // Profile and language are bound as SQL parameters. Each row is keyed by tag name plus
            // property name in lower case. strType chooses the type LayoutValues converts the
            // stored text to, and a NULL text is passed on as null.
            using (System.Data.SqlClient.SqlDataReader reader = Core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text,
                "SELECT T.strName, TP.strName, TP.strType, LV.strValue FROM TagPropertyLangValue LV"
                + " INNER JOIN TagProperties TP ON TP.intIDTagProperties = LV.intIDTagProperties"
                + " INNER JOIN Tag T ON T.intIDTag = TP.intIDTag"
                + " WHERE LV.intIDProfile = @intIDProfile AND LV.intIDLanguage = @intIDLanguage",
                new System.Data.SqlClient.SqlParameter("@intIDProfile", IDProfile),
                new System.Data.SqlClient.SqlParameter("@intIDLanguage", IDLanguage)))
            {
                // Assigning through the indexer means a repeated key keeps the last row read
                // instead of throwing.
                while (reader.Read())
                    table[(reader.GetString(0) + reader.GetString(1)).ToLower()] =
                        LayoutValues.FromStored(reader.IsDBNull(3) ? null : reader.GetString(3), LayoutValues.GetType(reader.GetString(2)));
            }
            return table;
        }

        /// <summary>
        /// Hodnoty konfiguracnich vlastnosti aktivniho profilu (bez hodnoty vychozi hodnota pro
        /// aktivni sadu sablon) ulozi do cache obchodu pod klicem sady sablon, odkud je cte
        /// GetConfigValue.
        /// </summary>
        public void SaveConfigToCache()
        {
            Hashtable table = new Hashtable();
            // The active profile selects the stored values, and the active template set selects
            // the template defaults. With no active skin, the set ID is 0.
            int idProfile = LayoutValues.ActiveProfileID(Core);
            int idTemplateSet = getActiveTemplateSetID();
            using (System.Data.SqlClient.SqlDataReader reader = Core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text,
                "SELECT T.strName, TP.strName, TP.strType, V.strValue, D.strDefaultValue, TP.strDefaultValue, V.intIDTagPropertiesValues"
                + " FROM TagProperties TP INNER JOIN Tag T ON T.intIDTag = TP.intIDTag"
                + " LEFT JOIN TagPropertiesValues V ON V.intIDTagProperties = TP.intIDTagProperties AND V.intIDProfile = @intIDProfile"
                + " LEFT JOIN TagPropertiesDefValueForTemplate D ON D.intIDTagProperties = TP.intIDTagProperties AND D.intIDTemplateSet = @intIDTemplateSet",
                new System.Data.SqlClient.SqlParameter("@intIDProfile", idProfile),
                new System.Data.SqlClient.SqlParameter("@intIDTemplateSet", idTemplateSet)))
            {
                while (reader.Read())
                {
                    string stored;
                    // Value precedence: a profile value row wins even when its text is NULL, which
                    // is then stored as an empty string. Next comes the template set's default,
                    // then the property's own default, where an empty default counts as no value.
                    // For example, with no profile row, no template default and a property default
                    // of "", the result is null.
                    if (!reader.IsDBNull(6))
                        stored = reader.IsDBNull(3) ? string.Empty : reader.GetString(3);
                    else if (!reader.IsDBNull(4))
                        stored = reader.GetString(4);
                    else
                        stored = reader.IsDBNull(5) || reader.GetString(5).Length == 0 ? null : reader.GetString(5);
                    table[(reader.GetString(0) + reader.GetString(1)).ToLower()] = LayoutValues.FromStored(stored, LayoutValues.GetType(reader.GetString(2)));
                }
            }
            // The table is kept on the instance and also put into the shop cache, under the hash
            // code of the template-set cache key that Initialize checks.
            _configTable = table;
            if (infrastructure != null && infrastructure.BaseShopManager != null)
                infrastructure.BaseShopManager.SaveDataToCache(getConfigTableCacheKey().GetHashCode(), table);
        }

        /// <summary>
        /// Klic sady sablon aktivniho vzhledu (bez vybrane sady vychozi sada vzhledu), bez vzhledu 0.
        /// </summary>
        private int getActiveTemplateSetID()
        {
            // An ActiveSkin that is not a Skin counts as none and gives 0. For example, a skin
            // with IDTemplateSet unset (int.MinValue) and IDDefaultTemplateSet 7 gives 7, and with
            // both unset it gives 0.
            Skin skin = Core != null ? Core.ActiveSkin as Skin : null;
            if (skin == null)
                return 0;
            if (skin.IDTemplateSet != int.MinValue)
                return skin.IDTemplateSet;
            return skin.IDDefaultTemplateSet != int.MinValue ? skin.IDDefaultTemplateSet : 0;
        }

        #endregion
    }
}
