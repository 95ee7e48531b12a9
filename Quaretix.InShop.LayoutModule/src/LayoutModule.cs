/*
 * Supplies configuration values and localized texts to the shop's tag processing, and implements
 * layout tags for text output, error messages, HTML head merging and named page blocks. A
 * configuration value comes from a per-template-set hashtable kept in _configTable once the cache
 * returns it. Failing that, it comes from the tag's own property or the active template set's
 * default. A text is looked up through the memory cache, then the page cache, and finally the
 * business layer, and that last step also fills the caches. The tag handlers read an
 * InShopModuleParametersTable and pass data to later rendering through named page-cache entries:
 * "htmlhead", keys prefixed "BLOCK$$" and "PageBlocks".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Cache;
using CacheManager = Quaretix.InShop.Misc.Cache.CacheManager;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Misc.ParamSecurity;
using System.IO;

namespace Quaretix.InShop.LayoutModule
{
    public partial class LayoutModule: Quaretix.InShop.Modules.IInShopModule, Quaretix.InShop.Modules.IInShopModuleTagProcessor, Quaretix.InShop.Modules.IInShopModuleActionProcessor
    {
        //2018-10-04 property template set for cache key
        private System.Collections.Hashtable GetTableFromPermanentCache(string cacheType, int idtemplateset)
        {
            // Prefers the cache manager on BaseShopManager and falls back to the infrastructure's
            // own CacheManager. It returns null when neither is reachable, so a caller gets null
            // both for a missing manager and for a cache miss.
            if (infrastructure != null && infrastructure.BaseShopManager != null && infrastructure.BaseShopManager.CacheManager != null)
            {
            	// The entry is addressed by cacheType plus the template set ID as text, so each
            	// template set has its own table. An entry of another type makes this cast throw
            	// InvalidCastException.
            	System.Collections.Hashtable cfgtable = (System.Collections.Hashtable) infrastructure.BaseShopManager.CacheManager.Get(
            		cacheType, 
            		idtemplateset.ToString(), 
            		0,
									0, 
									0, 
									0, 
									0,
									typeof(Quaretix.InShop.Misc.Cache.CacheManager.PermanentMemoryType));
            	return cfgtable;
            }
            else if (infrastructure != null && infrastructure.CacheManager != null)
            {
            	// Same lookup with the same arguments against the infrastructure-level manager. It
            	// is reached only when BaseShopManager or its CacheManager is null.
            	System.Collections.Hashtable cfgtable = (System.Collections.Hashtable) infrastructure.CacheManager.Get(
            			cacheType, 
            			idtemplateset.ToString(), 
            			0,
									0, 
									0, 
									0, 
									0,
									typeof(Quaretix.InShop.Misc.Cache.CacheManager.PermanentMemoryType));
            	return cfgtable;}
            else return null;
        }

        /// <summary>
        /// Uses the same manager preference and the same cacheType/template-set key as
        /// GetTableFromPermanentCache, so a table stored here is what that method reads back. When
        /// no manager is reachable, the table is not stored and nothing signals it.
        /// </summary>
        private void SaveTableToPermanentCache(string cacheType, int idtemplateset, System.Collections.Hashtable cfgtable)
        {
            if (infrastructure != null && infrastructure.BaseShopManager != null && infrastructure.BaseShopManager.CacheManager != null)
														infrastructure.BaseShopManager.CacheManager.Add(
            		cacheType, 
            		idtemplateset.ToString(), 
            		cfgtable, 
            		0,
									0, 
									0, 
									0, 
									0,
									1,
									24,
									CacheType.Permanent);
            else if (infrastructure != null && infrastructure.CacheManager != null)
            {
	            	// Fallback write to the infrastructure-level manager, with arguments identical
	            	// to the branch above.
	            	infrastructure.CacheManager.Add(
            			cacheType, 
            			idtemplateset.ToString(), 
            			cfgtable, 
            			0,
									0, 
									0, 
									0, 
									0,
									1,
									24,
									CacheType.Permanent);
            }
        }

        //2018-10-04 for controllers
        private static void SaveTableToPermanentCache(string cacheType, int idtemplateset, System.Collections.Hashtable cfgtable, CacheManager cacheManager)
        {
            // Being static, this variant works without an instance or its infrastructure field. It
            // writes with the same arguments as the instance overload, so entries from either are
            // interchangeable. A null manager makes it do nothing.
            if (cacheManager != null)
									cacheManager.Add(
            		cacheType, 
            		idtemplateset.ToString(), 
            		cfgtable, 
            		0,
									0, 
									0, 
									0, 
									0,
									1,
									24,
									CacheType.Permanent);
        }

        /// <summary>
        /// The language table is memoized in _cfgLangTable together with the language ID it was
        /// built for. A change of Core.ActiveLanguage therefore forces a reload instead of
        /// returning another language's values.
        /// </summary>
        private System.Collections.Hashtable getCfgLangTable()
        {
            // Both checks are needed: the table must exist and must belong to the currently active
            // language.
            if (_cfgLangTable != null
                && _IDLangForCfgLangTable == Core.ActiveLanguage.IDLanguage)
            {
                return _cfgLangTable;
            }
            else
            {
                // The cache key is the hash code of a composed string; e.g. language ID 2 gives
                // the hash of "ConfigValues2 LANG".
                int HashKey = ("ConfigValues" + Core.ActiveLanguage.IDLanguage + " LANG").GetHashCode();
                System.Collections.Hashtable cfgtable = (System.Collections.Hashtable)
                    infrastructure.BaseShopManager.LoadDataFromCache(typeof(System.Collections.Hashtable), HashKey, 0, Core.ActiveLanguage.IDLanguage);
                if (cfgtable == null)
                {
                    // Without an active profile, profile ID 1 is passed to GetConfigLangValues.
                    int ID = infrastructure.BusinessCore.ActiveProfile == null ? 1 : infrastructure.BusinessCore.ActiveProfile.PrimaryKey;
                    cfgtable = this.GetConfigLangValues(ID, Core.ActiveLanguage.IDLanguage);
                    // A freshly built table is written back to the shared cache with a lifetime of
                    // 24 hours, under the same hash key and language.
                    infrastructure.BaseShopManager.SaveDataToCache(HashKey, cfgtable, 0, Core.ActiveLanguage.IDLanguage, new System.TimeSpan(24, 0, 0));
                }
                // The memo is updated on both paths, whether the table came from the cache or from
                // GetConfigLangValues.
                _cfgLangTable = cfgtable;
                _IDLangForCfgLangTable = Core.ActiveLanguage.IDLanguage;
                return cfgtable;
            }
        }

        /// <summary>
        /// Builds the text key of the per-template-set configuration table; e.g. template set 5
        /// gives "ConfigValues_TemplateSet=5". getConfigTable hashes this string to obtain the
        /// cache key.
        /// </summary>
        private string getConfigTableCacheKey()
        {
            string HashKeyText = "ConfigValues" + "_TemplateSet=" + getActiveTemplateSetID().ToString();
            return HashKeyText;
        }

        /// <summary>
        /// Returns value of property property of tag tag.
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="property">Property</param>
        /// <returns>value of property</returns>
        public object GetConfigValue(Tag tag, string property)
        {
            // Default values are enabled here, so a property not set in the skin yields its
            // template-set default.
            return GetConfigValue(tag, property, true);
        }

        /// <summary>
        /// Returns value of property property of tag tag.
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="property">Property</param>
        /// <param name="defValueEnabled">flag if computing default property value if it is not set in skin</param>
        /// <returns>value of property</returns>
        public object GetConfigValue(Tag tag, string property, bool defValueEnabled)
        {
            // Resolution order is the cached configuration table first, then ReadConfigValue. Any
            // exception is recorded through SetLastError instead of being thrown, and the method
            // returns whatever res held at that moment, usually null.
            object res = null;
            try
            {
                System.Collections.Hashtable table = getConfigTable();

                if (table != null)
                {
                    // The key is tag name followed directly by property name, lower-cased; e.g.
                    // tag "Header" with property "Width" gives "headerwidth".
                    string key = (tag.Name + property).ToLower();
                    if (table.Contains(key))
                    {
                        // A key present with a null value counts as missing and falls through to
                        // ReadConfigValue, just like an absent key.
                        res = table[key];
                    }
                }

                if (res == null)
                {
                    res = ReadConfigValue(tag, property, defValueEnabled);
                }
            }
            catch (Exception ex)
            {
                infrastructure.BaseShopManager.SetLastError(ex);
            }
            return res;
        }

        private System.Collections.Hashtable getConfigTable()
        {
            // Memoized per instance. A null from the cache is not remembered, so the cache is
            // asked again on each later call until it returns a table.
            if (_configTable == null)
            {
                string HashKeyText = getConfigTableCacheKey();
                System.Collections.Hashtable table = (System.Collections.Hashtable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(System.Collections.Hashtable), HashKeyText.GetHashCode());
                _configTable = table;
            }
            return _configTable;
        }

        private object ReadConfigValue(Tag tag, string property, bool defValueEnabled)
        {
            object res = null;
            // Returns null when the tag has no property of that name. A value set on the tag is
            // converted to the property's declared type.
            TagProperties prop = tag.GetTagProperty(property);
            if (prop != null)
            {
                TagPropertiesValues val = prop.TagValue;
                if (val != null)
                    res = infrastructure.BaseShopManager.ConvertToSystemType(val.Value, prop.Type);
                else
                {
                    // Without a tag value, the default comes from the active skin's TemplateSet,
                    // or from its DefaultTemplateSet when that is null.
                    Skin actskin = (Skin)infrastructure.BusinessCore.ActiveSkin;
                    TemplateSet actts = actskin.TemplateSet;
                    if (actts == null)
                        actts = actskin.DefaultTemplateSet;
                    // With defValueEnabled false no default is computed and null is returned.
                    // Callers can thus tell a property not set in the skin apart from one that has
                    // a default.
                    if (defValueEnabled)
                        res = infrastructure.BaseShopManager.ConvertToSystemType(prop.GetDefaultValue(actts), prop.Type);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns value of property property of tag something. Something is first property in collection tags, which value was not null
        /// </summary>
        /// <param name="configs">Collection of tags</param>
        /// <param name="property">Property</param>
        /// <returns>value of property</returns>
        public object GetConfigValue(System.Collections.Generic.List<object> configs, string property)
        {
            // Walks the tags in order and stops at the first result that is non-null and not blank
            // after trimming. If none qualifies, res holds the last tag's result, possibly null or
            // blank, not the first one's; an empty list gives null. foreach casts each element to
            // Tag, so a non-Tag entry throws InvalidCastException, which is caught and recorded.
            object res = null;
            try
            {
                foreach (Tag tag in configs)
                {
                    res = GetConfigValue(tag, property);

                    if (res != null)
                        if (res.ToString().Trim() != string.Empty)
                            break;
                }
            }
            catch (Exception ex)
            {
                infrastructure.BaseShopManager.SetLastError(ex);
            }
            return res;
        }

        ///<summary>
        /// Return value of configuration
        /// </summary>
        public object GetConfigValue(System.Collections.Generic.List<object> configs, string property, string ignoreValue)
        {
            // Works like the overload above but also passes over values equal to ignoreValue,
            // ignoring case. E.g. with ignoreValue "auto", a tag yielding "AUTO" is skipped and
            // the next tag is tried. The comparison is on the untrimmed text, so " auto" is not
            // skipped.
            object res = null;
            try
            {
                foreach (Tag tag in configs)
                {
                    res = GetConfigValue(tag, property);

                    if (res != null)
                        if (res.ToString().Trim() != string.Empty && res.ToString().ToLower() != ignoreValue.ToLower())
                            break;
                }
            }
            catch (Exception ex)
            {
                infrastructure.BaseShopManager.SetLastError(ex);
            }
            return res;
        }


        /// <summary>
        /// Returns text for identifier.
        /// </summary>
        /// <param name="txtIdentifier">Identifier</param>
        /// <returns>returns text</returns>
        public string GetTextValue(string txtIdentifier)
        {
            // Returns null for a null or empty identifier and null when no text is found. When an
            // exception occurs it returns String.Empty.
            string res = null;
            try
            {
                if (!string.IsNullOrEmpty(txtIdentifier))
                {
                    // In server mode, an identifier without the "srv_" prefix is first tried with
                    // it, but only for the schema "INSHOP5BASIC" or a schema whose OriginalSchema
                    // is that one. E.g. "Login" is first looked up as "srv_Login", and the plain
                    // identifier follows only if that result is null or empty. The inner call
                    // cannot recurse again because its identifier already starts with "srv_".
                    bool serverMode = Core.ServerMode;
                    if (serverMode && !txtIdentifier.ToLower().StartsWith("srv_"))
                    {
                        Schema sch = ((Skin)infrastructure.BusinessCore.ActiveSkin).Schema;
                        if (sch.UniqueID != "INSHOP5BASIC" && (sch.OriginalSchema == null || sch.OriginalSchema.UniqueID != "INSHOP5BASIC"))
                            serverMode = false;
                        if (serverMode)
                        {
                            res = GetTextValue("srv_" + txtIdentifier);
                            if (!string.IsNullOrEmpty(res))
                                return res;
                        }
                    }

                    // The key ties texts to profile and language; e.g. profile 3 and language 1
                    // give "ProfileID_3_&_LanguageID_1". ClearTextCache builds the same string, so
                    // both must keep this format.
                    string textsKey = string.Format("ProfileID_{0}_&_LanguageID_{1}",
                        infrastructure.BusinessCore.ActiveProfile.PrimaryKey.ToString(),
                        infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());

                    // The memory cache is tried first and the page cache second; each is consulted
                    // only when the previous one returned null.
                    res = LoadTextFromMemoryCache(textsKey, txtIdentifier);
                    if (res == null)
                    {
                        res = LoadTextFromPageCache(textsKey, txtIdentifier);

                        if (res == null)
                        {
                            // When IsTextTableLoaded reports the table for this key as loaded but
                            // neither cache has the identifier, no database read is made and res
                            // stays null.
                            bool tableLoaded = IsTextTableLoaded(textsKey);
                            if (!tableLoaded)
                            {
                                // SaveTextsToCache runs before the direct lookup for the active
                                // profile and language.
                                SaveTextsToCache((Profile)infrastructure.BusinessCore.ActiveProfile, infrastructure.BusinessCore.ActiveLanguage, 0);
                                try
                                {
                                    UserText utxt = new UserText(infrastructure.BusinessCore, txtIdentifier);
                                    res = utxt.GetTextValue();

                                    // When the text belongs to text groups, the group's selected
                                    // texts are copied into the page-cache table under textsKey,
                                    // so later lookups for them can be served from there.
                                    if (utxt.UserTextInTextGroups.Count > 0)
                                        SaveTextsTableToPageCache(textsKey, utxt.TextGroup.SelectedUserTexts);
                                }
                                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                                {
                                    // A text that does not exist yields null rather than an error.
                                    res = null;
                                }
                            }
                        }
                    }

                    //CR 325683
                    //this is because the message was moved from editor to config :(
                    if (string.IsNullOrEmpty(res) && txtIdentifier.ToUpper() == "SMSSENDCHANGESTATE_EXECUTING")
                    {
                        // An empty result for this identifier, matched in any letter case, is
                        // retried under the identifier "SMSChangeState_Executing".
                        res = GetTextValue("SMSChangeState_Executing");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures return an empty string, not null. While the page-cache flag
                // "EmailGenerating" is true, the error is written to the log file together with
                // profile and language IDs; otherwise it is reported as a tag error.
                res = String.Empty;
                bool emailGenerating = false;
                if (infrastructure != null && infrastructure.BaseShopManager != null)
                {
                    emailGenerating = asBool(infrastructure.BaseShopManager.LoadParamFromPageCache("EmailGenerating"), false);
                    if (emailGenerating)
                    {
                        this.infrastructure.BaseShopManager.LogToFile("Error reading tag shop:GetText(" + txtIdentifier + "), IDProfile=" + infrastructure.BusinessCore.ActiveProfile.PrimaryKey.ToString() + ", IDLanguage=" + infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString() + ": " + ex.Message);
                        this.infrastructure.BaseShopManager.LogToFile(ex);
                        
                    }
                    else
                    {
                        infrastructure.BaseShopManager.SetLastTagError(ex);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Converts loosely to bool. Null gives defValue, and a bool is returned as is. "true" or
        /// "1" gives true and "false" or "0" gives false, with the words matched in any case. Any
        /// other text gives defValue; "1" is compared exactly, so " 1" or "yes" also gives
        /// defValue.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null)
                return defValue;

            if (value is bool)
                return (bool)value;

            string res = value.ToString();

            if (res.ToLower() == "true" || res == "1")
                return true;

            if (res.ToLower() == "false" || res == "0")
                return false;

            return defValue;
        }

        public void ClearTextCache()
        {
            ClearTextCache(infrastructure.BaseShopManager);
        }

        public void ClearTextCache(Quaretix.InShop.Modules.IBaseShopManager baseShopManager)
        {
            // Resets the per-instance _textsTable and removes the shared entry for the active
            // profile and language only. Entries for other profile/language pairs stay cached.
            _textsTable = null;

            string textsKey = string.Format("ProfileID_{0}_&_LanguageID_{1}",
                    infrastructure.BusinessCore.ActiveProfile.PrimaryKey.ToString(),
                    infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());

            // The removal uses the hash code of the same key string that GetTextValue uses, under
            // the type InShopTextsTable.
            if (baseShopManager != null)
                baseShopManager.RemoveFromCache(typeof(Quaretix.InShop.Modules.InShopTextsTable), textsKey.GetHashCode());
        }

        public UserText GetUserText(string txtIdentifier)
        {
            try
            {
                // Returns null only when the text does not exist; other exceptions from the
                // UserText constructor reach the caller.
                UserText ut = new UserText(infrastructure.BusinessCore, txtIdentifier);
                return ut;
            }
            catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
            {
                return null;
            }
        }

        private void SaveTextsTableToPageCache(string textsKey, object texts)
        {
            try
            {
                // texts must be a UserTextForGroupCollection; any other type throws on the cast,
                // and the outer empty catch leaves the page cache unchanged. When no table is
                // cached yet, a new InShopTextsTable is filled and stored under the lower-cased
                // key.
                if (infrastructure.BaseShopManager != null)
                {
                    if (!infrastructure.BaseShopManager.IsDataInPageCache(textsKey))
                    {
                        Quaretix.InShop.Modules.InShopTextsTable textsTable = new Quaretix.InShop.Modules.InShopTextsTable();

                        for (int i = 0; i < ((Quaretix.InShop.BusinessLayer.UserTextForGroupCollection)texts).Count; i++)
                        {
                            try
                            {
                                // The inner catch skips a single text that fails to resolve, so
                                // the remaining texts are still added to the new table.
                                UserText actUserText = (UserText)((Quaretix.InShop.BusinessLayer.UserTextForGroupCollection)texts)[i];
                                string ut = actUserText.GetTextValue();
                                textsTable.Add(actUserText.UserTextIdentifier, ut);
                            }
                            catch
                            {
                                ;
                            }
                        }
                        infrastructure.BaseShopManager.SaveDataToPageCache(textsKey.ToLower(), textsTable);
                    }
                    else
                    {
                        // When the table already exists, texts are added to it in place. There is
                        // no per-item catch here, so the first failing text ends the loop and the
                        // outer catch swallows the error.
                        for (int i = 0; i < ((Quaretix.InShop.BusinessLayer.UserTextForGroupCollection)texts).Count; i++)
                        {
                            UserText actUserText = (UserText)((Quaretix.InShop.BusinessLayer.UserTextForGroupCollection)texts)[i];
                            string ut = actUserText.GetTextValue();
                            ((Quaretix.InShop.Modules.InShopTextsTable)infrastructure.BaseShopManager.PageCache[textsKey.ToLower()]).Add(actUserText.UserTextIdentifier, ut);
                        }
                    }
                }
            }
            catch { }
        }

        #region Module processing functions

        private string GetText(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            // HtmlDisabled defaults to false. When true, neither SafeHtml.SimpleFilter nor the
            // image URL rewrite is applied.
            bool htmldisabled = (bool)parameters.GetValue("HtmlDisabled", typeof(bool), false);

            string res = String.Empty;
            string key = String.Empty;

            // Without a TextID parameter nothing is looked up, and the result is String.Empty
            // unless the designer step below applies.
            if (parameters.IsDefined("TextID", string.Empty))
            {
                key = ((System.Collections.Hashtable)parameters)["TextID"].ToString();
                res = GetTextValue(key);
                if (res == null)
                {
                    // When no text exists, the fallback is the "text" parameter. For language
                    // codes CS/CZ, EN, SK and DE it is overridden by DefaultCS, DefaultEN,
                    // DefaultSK or DefaultDE when that parameter is given; other languages keep
                    // "text". E.g. code "cz" with DefaultCS="Cart" returns "Cart".
                    string sCzechStandardKey = (string)parameters.GetValue("text", typeof(string), string.Empty);
                    switch (this.infrastructure.BusinessCore.ActiveLanguage.Code.ToUpper())
                    {
                        case "CS":
                        case "CZ":
                            sCzechStandardKey = (string)parameters.GetValue("DefaultCS", typeof(string), sCzechStandardKey);
                            break;
                        case "EN":
                            sCzechStandardKey = (string)parameters.GetValue("DefaultEN", typeof(string), sCzechStandardKey);
                            break;
                        case "SK":
                            sCzechStandardKey = (string)parameters.GetValue("DefaultSK", typeof(string), sCzechStandardKey);
                            break;
                        case "DE":
                            sCzechStandardKey = (string)parameters.GetValue("DefaultDE", typeof(string), sCzechStandardKey);
                            break;
                    }
                    res = sCzechStandardKey;
                }
                //na vystupu se nekdy menilo i text, ktery byl v hashi :( (bug 20624)
                if (!string.IsNullOrEmpty(res))
                {
                    // Placeholder processing runs only when the text contains '{'; any other text
                    // skips both substitution passes.
                    if (res.IndexOf('{') >= 0)
                    {
                        string stParam1 = parameters.GetValue("param1", string.Empty);
                        string stParam2 = parameters.GetValue("param2", string.Empty);
                        string stParam3 = parameters.GetValue("param3", string.Empty);

                        // Positional arguments stop at the first empty one: param2 is used only
                        // when param1 is set, and param3 only when param2 is set. E.g. "Items: {0}
                        // of {1}" with param1="2" and param2="5" gives "Items: 2 of 5".
                        if (!string.IsNullOrEmpty(stParam1))
                        {
                            List<object> parameters2 = new List<object>();
                            parameters2.Add(stParam1);
                            if (!string.IsNullOrEmpty(stParam2))
                            {
                                parameters2.Add(stParam2);
								if (!string.IsNullOrEmpty(stParam3))
                                    parameters2.Add(stParam3);
                            }
                            try
                            {
                                // String.Format throws FormatException when the text uses an index
                                // beyond the supplied arguments, e.g. {1} with only param1 set. It
                                // also throws when the text contains a named placeholder such as
                                // {ShopUrl}.
                                res = String.Format(res, parameters2.ToArray());
                            }
                            catch (FormatException)
                            {
                                // The text is left as it is for the named substitution below.
                            }

                        }

                        //CR 284123 substitute {tags} with e.g. shop:ShopUrl and return value
                        Dictionary<string, string> substitutions = new Dictionary<string,string>(StringComparer.CurrentCultureIgnoreCase);
                        // {ShopUrl} is always offered, computed by processing the ShopUrl tag,
                        // with the protocol added when absolute URLs are required. The dictionary
                        // ignores case, and StringUtils.Format receives GetTextTagValue as its
                        // resolver for other names.
                        Quaretix.InShop.Modules.InShopModuleParametersTable iParms = new Quaretix.InShop.Modules.InShopModuleParametersTable();
                        if (infrastructure.BaseShopManager.AbsoluteUrlsRequired)
														        iParms.Add("WithProtocol", true);
                        substitutions.Add("ShopUrl", infrastructure.BaseShopManager.ProcessTag("ShopUrl", iParms) as string);
                        res = StringUtils.Format(res, substitutions, GetTextTagValue);
                    }
                }

                // Plain text goes through SafeHtml.SimpleFilter. HTML is left unchanged apart from
                // the image source rewrite below.
                if (!SafeHtml.IsHtml(res))
                {
                    if (!htmldisabled)
                        res = SafeHtml.SimpleFilter(res);
                }
                else
                {
                    // make resolvable urls relative to site root, eg. '~/image/upload/file.jpg' or '/image/upload/file.jpg' as absolute
                    if (!htmldisabled)
                    {
                        // The text is parsed only when absolute URLs are required and it contains
                        // "<img". Each relative src is prefixed with "~/" and resolved; e.g.
                        // "image/upload/file.jpg" becomes the absolute URL of
                        // "~/image/upload/file.jpg".
                        if (infrastructure.BaseShopManager.AbsoluteUrlsRequired)
                        {
                            if (res != null && res.Contains("<img"))
                            {
                                HtmlParser parser = new HtmlParser();
                                HtmlDocument doc = parser.parse(res);
                                HtmlNodeList imgs = doc.SelectTags("img");
                                bool modified = false;
                                foreach (HtmlTag imgTag in imgs)
                                {
                                    string src = imgTag.getAttribute("src");
                                    if (Quaretix.InShop.Modules.UrlPath.IsRelativeUrl(src))
                                    {
                                        string new_src = Quaretix.InShop.Modules.UrlPath.ResolveAbsoluteUrl("~/" + src);

                                        // Only a src that actually changes counts as a
                                        // modification, so HTML without such images is returned as
                                        // it was written.
                                        if (new_src != src)
                                        {
                                            imgTag.setAttribute("src", new_src);
                                            modified = true;
                                        }
                                    }
                                }
                                if (modified)
                                {
                                    res = doc.getSource(true);
                                    // Returns at once with the regenerated source, so the
                                    // designer-mode step below is not reached on this path.
                                    return res;
                                }
                            }
                        }
                    }
                }

            }

            // In designer mode, a control that holds user texts receives the TextID, so the text
            // shown can be linked to its identifier.
            if (infrastructure.BaseShopManager.IsDesignerMode && !string.IsNullOrEmpty(key)
                && infrastructure.BaseShopManager.CurrentControl is Quaretix.InShop.Modules.IUserTextContainer)
            {
                Quaretix.InShop.Modules.IUserTextContainer utContainer = infrastructure.BaseShopManager.CurrentControl as Quaretix.InShop.Modules.IUserTextContainer;
                utContainer.UserTextID = key;
            }

            return res;
        }
        //CR 284123
        private string GetTextTagValue(string tagName)
        {
            // Names starting with "shop:", in any case, are parsed as tags and give their value as
            // text, or an empty string for null. Any other name is looked up as a text identifier
            // through GetTextValue.
            if (tagName.ToLower().StartsWith("shop:"))
            {
                Quaretix.InShop.Modules.IInshopParser parser = infrastructure.BaseShopManager.GetParser(infrastructure);
                object ret = parser.Parse(tagName);

                if (ret != null)
                    return ret.ToString();

                return string.Empty;
            }
            else
                return GetTextValue(tagName);
        }
        private string GetErrorMessage(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            // The Property parameter selects the output and is lower-cased. For "test" the result
            // starts as "false", which is what the tag returns when no errors are recorded.
            string res = String.Empty;
            string _param = string.Empty;
            if (parameters.IsDefined("Property", string.Empty))
            {
                _param = ((System.Collections.Hashtable)parameters)["Property"].ToString().ToLower();
                if (_param == "test")
                    res = "false";
            }

            // With an empty or missing error list, the result stays String.Empty, or "false" for
            // test.
            if (infrastructure.BaseShopManager.ErrorList != null && infrastructure.BaseShopManager.ErrorList.Count > 0)
            {
                Quaretix.InShop.Modules.Error err = null;
                switch (_param)
                {
                    case "usererror":
                        // On the local host the full formatted list is shown. Elsewhere a text
                        // looked up by the first error's exception type name is shown.
                        if (infrastructure.BaseShopManager.IsLocalHost)
                        {
                            res = infrastructure.BaseShopManager.ErrorList.GetAllErrorsFormated();
                        }
                        else
                        {
                            err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
                            // The text identifier is the exception's type name; e.g. an exception
                            // class named EItemMissing is looked up as the text "EItemMissing".
                            res = GetTextValue(err.LastException.GetType().Name);
                            if (!string.IsNullOrEmpty(res) && err.LastException is ExceptionWithFormatConsts)
                            {
                                ExceptionWithFormatConsts fmtException = err.LastException as ExceptionWithFormatConsts;
                                // The exception's FormatConsts become the arguments for {0}, {1}
                                // and so on in the looked-up text.
                                res = string.Format(res, fmtException.FormatConsts);
                            }
                            if (err.LastException is ExceptionWithCode)
                            {
                                ExceptionWithCode exception = err.LastException as ExceptionWithCode;
                                if (!string.IsNullOrEmpty(exception.Code))
                                {
                                    // The code's own text is appended after a space; e.g. "Payment
                                    // failed" plus the text for the exception's code gives
                                    // "Payment failed " followed by that text.
                                    string strcode = GetTextValue(exception.Code);
                                    res = res + " " + strcode;
                                }
                            }
                            // Only for an exact System.Exception, not a subclass, does a non-empty
                            // user message replace the text.
                            if (err.LastException.GetType() == typeof (Exception))
                            {
                                if(!string.IsNullOrEmpty(err.UserMessage))
                                    res = err.UserMessage;
                            }
                            //BugReport #432549
                            if (res != null)
                                if (res.Equals("EOrderMethodsNotSupported", StringComparison.OrdinalIgnoreCase))
                                {
                                    // When the resolved text equals "EOrderMethodsNotSupported"
                                    // ignoring case, the exception's own message is shown instead.
                                    res = err.LastException.Message;
                                }

                            // The final fallback is the exception type name, so usererror never
                            // returns an empty string on this path.
                            if (string.IsNullOrEmpty(res))
                                res = err.LastException.GetType().Name;
                        }
                        break;
                    case "firsterror":
                        err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
                        res = err.LastException.GetType().Name;
                        break;
                    case "lasterror":
                    // "lastterror" is accepted as an alias of "lasterror".
                    case "lastterror":
                        err = infrastructure.BaseShopManager.ErrorList.GetLastError();
                        res = err.Formated();
                        break;
                    case "allerrors":
                        res = infrastructure.BaseShopManager.ErrorList.GetAllErrorsFormated();
                        break;
                    case "test":
                        res = "true";
                        // Returns "true" when errors exist. When an Exception parameter is given,
                        // it returns "true" only if that name matches the first error's type name,
                        // ignoring case.
                        if (parameters.IsDefined("Exception", string.Empty))
                        {
                            if (((System.Collections.Hashtable)parameters)["Exception"].ToString().ToLower() != infrastructure.BaseShopManager.ErrorList.GetFirstError().LastException.GetType().Name.ToLower())
                                res = "false";
                        }
                        break;
                    default:
                        // An unknown or missing Property still selects the first error, so the
                        // Message option below can apply to it.
                        err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
						break;
				}
                // err stays null for "test", "allerrors" and local-host "usererror", so Message is
                // ignored there. "message" and "array" append to res on a new line ("\r\n").
                // "table" replaces res with the UserTable entry named by Row, if that entry
                // exists.
                if (err != null)
					if (parameters.IsDefined("Message", string.Empty))
					{
						switch (((System.Collections.Hashtable)parameters)["Message"].ToString().ToLower())
						{
							case "message":
								if (err.UserMessage != null)
									if (err.UserMessage != string.Empty)
										res = (res == string.Empty) ? err.UserMessage : res + "\r\n" + err.UserMessage;
								break;
							case "array":
								if (err.UserArray != null && err.UserArray.Count > 0)
										res = (res == string.Empty) ? Quaretix.InShop.Misc.General.StaticFunctions.ArrayToString(err.UserArray, ",") : res + "\r\n" + Quaretix.InShop.Misc.General.StaticFunctions.ArrayToString(err.UserArray, ",");
									else
										res = (res == string.Empty) ? "" : res + "\r\n" + "";
								break;
							case "table":
								if (err.UserTable != null)
									if (err.UserTable.Count > 0)
									{
										if (parameters.IsDefined("Row", string.Empty))
										{
											// Row is used as given; the lookup depends on
											// UserTable's own key comparison.
											string key = ((System.Collections.Hashtable)parameters)["Row"].ToString();
											if (err.UserTable.Contains(key))
												res = err.UserTable[key].ToString();
										}
									}
								break;
						}
					}
            }
            return res;
        }

        /// <summary>
        /// Parses the Text parameter in render mode into a hashtable of head parts and merges it
        /// into the page-cache entry "htmlhead". The tag itself always outputs String.Empty.
        /// </summary>
        private string GetHtmlHead(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            //jen predani do page cache, tam se zpracuje pri renderovani na vystup
            System.Collections.Hashtable html_head = null;
            if (parameters.IsDefined("Text", string.Empty))
            {
                Quaretix.InShop.Modules.IInshopParser parser = infrastructure.BaseShopManager.GetParser(infrastructure);
                html_head = (System.Collections.Hashtable)parser.Parse(((System.Collections.Hashtable)parameters)["Text"], Quaretix.InShop.Modules.ParseType.Render);

                if (html_head != null && html_head.Count > 0)
                {
                    bool atStart = (bool)parameters.GetValue("atstart", typeof(bool), false);
                    // "htmlhead-atstart" is overwritten on each call, so the last tag that
                    // produced head content decides its value.
                    infrastructure.BaseShopManager.SaveDataToPageCache("htmlhead-atstart", atStart);
                    if (infrastructure.BaseShopManager.PageCache["htmlhead"] == null)
                    {
                        // The first tag stores the result of StaticFunctions.CloneTable rather
                        // than the parsed table itself; later tags merge into that stored table.
                        infrastructure.BaseShopManager.PageCache.Add("htmlhead", StaticFunctions.CloneTable(html_head));
                    }
                    else
                    {
                        System.Collections.Hashtable table = (System.Collections.Hashtable)infrastructure.BaseShopManager.PageCache["htmlhead"];

                        foreach (System.Collections.DictionaryEntry actDE in html_head)
                        {
                            // Keys are compared lower-cased, so "Title" and "title" merge into one
                            // entry.
                            string text = actDE.Key.ToString().ToLower();

                            switch (text)
                            {
                                // Title is replaced, so the last title processed wins.
                                case "title":
                                    if (table.ContainsKey(text))
                                        table.Remove(text);
                                    table.Add(text, actDE.Value);
                                    break;
                                case "metas":
                                    if (table.ContainsKey(text))
                                    {
                                        List<System.Web.UI.HtmlControls.HtmlMeta> currMetas = (List<System.Web.UI.HtmlControls.HtmlMeta>)table[text];
                                        // Existing metas matched by IsNullOrEmpty are removed, and
                                        // both lists are sorted by MetaNameComparer before
                                        // merging.
                                        currMetas.RemoveAll(IsNullOrEmpty);

                                        currMetas.Sort(new MetaNameComparer());
                                        List<System.Web.UI.HtmlControls.HtmlMeta> newmetas = (List<System.Web.UI.HtmlControls.HtmlMeta>)actDE.Value;
                                        newmetas.Sort(new MetaNameComparer());
                                        foreach (System.Web.UI.HtmlControls.HtmlMeta actM in newmetas)
                                        {
                                            int found = -1;
                                            // HTML in a meta content is reduced to plain text
                                            // before it is merged.
                                            if (SafeHtml.IsHtml(actM.Content))
                                                actM.Content = SafeHtml.HTMLToPlainText(actM.Content);

                                            if (actM.Name.Equals("keywords", StringComparison.OrdinalIgnoreCase))
                                                found = currMetas.FindIndex(IsKeywords);
                                            else if (actM.Name.Equals("description", StringComparison.OrdinalIgnoreCase))
                                                found = currMetas.FindIndex(IsDescription);

                                            // For keywords and description, a new meta is added
                                            // when none exists yet, or when one exists and the new
                                            // content is non-empty. Any other name is always
                                            // appended.
                                            if (found >= 0)
                                            {
                                                //save new one if not empty
                                                if (!string.IsNullOrEmpty(actM.Content))
                                                    currMetas.Add(actM);
                                            }
                                            else
                                                currMetas.Add(actM);
                                        }
                                    }
                                    else
                                        table.Add(text, actDE.Value);
                                    break;
                                // Links accumulate: each tag's links are appended to those already
                                // stored.
                                case "links":
                                    if (table.ContainsKey(text))
                                    {
                                        List<System.Web.UI.HtmlControls.HtmlLink> currLinks = (List<System.Web.UI.HtmlControls.HtmlLink>)table[text];
                                        foreach (System.Web.UI.HtmlControls.HtmlLink actL in (List<System.Web.UI.HtmlControls.HtmlLink>)actDE.Value)
                                        {
                                            currLinks.Add(actL);
                                        }
                                    }
                                    else
                                        table.Add(text, actDE.Value);
                                    break;
                                // For any other key, such as scripts, the first value stored is
                                // kept and later ones are dropped.
                                default:
                                    //scripts or anything else
                                    if (!table.ContainsKey(text))
                                        table.Add(text, actDE.Value);
                                    break;
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Renders the Block template into a string and stores it under "BLOCK$$" plus the block
        /// name, replacing any earlier content. Any exception is swallowed, and the tag outputs an
        /// empty string.
        /// </summary>
        private string DefineBlock(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            try
            {
                if (parameters.IsDefined("BlockName", string.Empty) && parameters.IsDefined("Block", null))
                {
                    string sName = (string)parameters.GetValue("BlockName", typeof(string), string.Empty);

                    StringBuilder stBuilder = new StringBuilder();
                    StringWriter stWriter = new StringWriter(stBuilder);
                    System.Web.UI.HtmlTextWriter htmlWriter = new System.Web.UI.HtmlTextWriter(stWriter);

                    Quaretix.InShop.Modules.Container templateContainer = new Quaretix.InShop.Modules.Container();
                    // Block must hold an ITemplate; anything else throws on this cast and is
                    // swallowed by the catch.
                    System.Web.UI.ITemplate template = (System.Web.UI.ITemplate)((System.Collections.Hashtable)parameters)["Block"];
                    template.InstantiateIn(templateContainer);
                    ((System.Web.UI.Control)templateContainer).RenderControl(htmlWriter);
                    // E.g. block name "Footer" gives the page-cache key "BLOCK$$Footer", the key
                    // IncludeInBlock also uses.
                    string key = "BLOCK$$" + sName;
                    infrastructure.BaseShopManager.SaveDataToPageCache(key, stBuilder.ToString());
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Renders Block like DefineBlock but combines it with the content already stored under the
        /// block key, treating a missing entry as empty.
        /// </summary>
        private string IncludeInBlock(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            try
            {
                if (parameters.IsDefined("BlockName", string.Empty) && parameters.IsDefined("Block", null))
                {
                    bool atStart = (bool)parameters.GetValue("atstart", typeof(bool), false);
                    string sName = (string)parameters.GetValue("BlockName", typeof(string), string.Empty);

                    StringBuilder stBuilder = new StringBuilder();
                    StringWriter stWriter = new StringWriter(stBuilder);
                    System.Web.UI.HtmlTextWriter htmlWriter = new System.Web.UI.HtmlTextWriter(stWriter);

                    Quaretix.InShop.Modules.Container templateContainer = new Quaretix.InShop.Modules.Container();
                    System.Web.UI.ITemplate template = (System.Web.UI.ITemplate)((System.Collections.Hashtable)parameters)["Block"];
                    template.InstantiateIn(templateContainer);
                    ((System.Web.UI.Control)templateContainer).RenderControl(htmlWriter);
                    string key = "BLOCK$$" + sName;
                    string value = infrastructure.BaseShopManager.LoadDataFromPageCache(key) as string;
                    if (value == null)
                        value = string.Empty;
                    string strVal = stBuilder.ToString();
                    // With atstart the new content goes before the stored content, otherwise after
                    // it. E.g. stored "A" and new "B" give "BA" with atstart and "AB" without.
                    if (atStart)
                        strVal += value;
                    else
                        strVal = value + strVal;
                    infrastructure.BaseShopManager.SaveDataToPageCache(key, strVal);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// zajistuje pozici, kde se blok vykresli
        /// </summary>
        private string InsertBlock(Quaretix.InShop.Modules.InShopModuleParametersTable parameters)
        {
            // Records the current control as the place where the named block renders, in the
            // "PageBlocks" dictionary, which ignores case. ret is never assigned, so the tag
            // returns null on every path.
            string ret = null;
            try
            {
                if (parameters.IsDefined("BlockName", string.Empty))
                {
                    string sName = ((System.Collections.Hashtable)parameters)["BlockName"].ToString();

                    string key = "PageBlocks";
                    Dictionary<string, System.Web.UI.Control> isDef = infrastructure.BaseShopManager.LoadDataFromPageCache(key) as Dictionary<string, System.Web.UI.Control>;
                    if (isDef == null)
                        isDef = new Dictionary<string,System.Web.UI.Control>(StringComparer.CurrentCultureIgnoreCase);

                    // Only the first control registered under a name is kept; later InsertBlock
                    // tags with the same name do not replace it.
                    if (!isDef.ContainsKey(sName))
                        isDef.Add(sName, infrastructure.BaseShopManager.CurrentControl);

                    // The dictionary is saved back on each call, which also stores a newly created
                    // one.
                    infrastructure.BaseShopManager.SaveDataToPageCache(key, isDef);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return ret;
        }
        #endregion


    }
}
