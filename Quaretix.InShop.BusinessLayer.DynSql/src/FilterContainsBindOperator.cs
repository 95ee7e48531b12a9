/*
 * Turns the WhereFilterValue items under this operator into SQL Server full-text search text for a
 * product catalogue. ToDynSql yields a CONTAINS predicate. ToDynSqlJoin yields an INNER JOIN to a
 * derived table of intIDProductBase and Rank, which the outer query joins against ProductBase.
 * Both start from getAllContainsFilters, which flattens the child tree, and both group each
 * filter's full-text expression by the table before its dot. The join path also turns marked
 * property phrases into LIKE queries, ranks code columns by exact or prefix match, searches
 * coupled variants, and repeats searches with LANGUAGE 'English' when Language is not English.
 */
using System;
using System.Data;
using System.Collections;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.BusinessLayer.DynSql {
    /// <summary>
    /// Instances sit inside a filter tree. ChildItems holds the nested WhereFilterValue items and
    /// operators, and Parent is the operator this one was created from. The NOT checks below look
    /// only at Parent and Parent.Parent, so a NOT further up does not change the output.
    /// </summary>
    public class FilterContainsBindOperator : FilterBindOperator, IFilter {

        /// <summary>
        /// Cached value behind FullTextSearchInGroup. Because it is static, every instance in the
        /// process shares it: the first instance to read the property fixes the answer for all
        /// later ones, whatever their own root says.
        /// </summary>
        private static bool? _fullTextSearchInGroup;

        /// <summary>
        /// Text placed verbatim after LANGUAGE in the first pass of every CONTAINS and
        /// CONTAINSTABLE built here, so it must already be valid SQL, quotes included. Its
        /// upper-cased form is also compared with ENGLISH to decide whether an extra English pass
        /// is added.
        /// </summary>
        public string Language {
            get {
                return _Language; 
            }
            set {
                _Language = value;
            }
        }

        /// <summary>
        /// The default already carries its SQL quotes, so the output reads LANGUAGE 'Czech'.
        /// </summary>
        private string _Language = "'Czech'";

        /// <summary>
        /// Operator muze byt vytvoren pouze z instance jineho operatoru
        /// </summary>
        /// <param name="Parent">instance rodice</param>
        internal FilterContainsBindOperator(FilterBindOperator Parent) : base(Parent) {
                   
        }


        /// <summary>
        /// Vraci SQL dotaz ze struktury IFilter + podminka CONTAINS
        /// Jedna se o vyhledavani v databazi pomoci catalog-search
        /// </summary>
        /// <param name="availConstrs"></param>
        /// <param name="useEncryption"></param>
        /// <returns></returns>
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption) {
            // Passes withFullText as true, so the three-argument overload builds no exclusion list
            // and every non-null contains filter takes part.
            return ToDynSql(availConstrs, useEncryption, true);
        }
        /// <summary>
        /// Vraci SQL dotaz ze struktury IFilter + podminka CONTAINS
        /// Jedna se o vyhledavani v databazi pomoci catalog-search
        /// </summary>
        /// <param name="availConstrs"></param>
        /// <param name="useEncryption"></param>
        /// <param name="withFullText">pokud se ma pouzit fulltext</param>
        /// <returns></returns>
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText) {
            // Stays null unless the exclusion branch below runs; a null list means no filter is
            // excluded from the CONTAINS text.
            List<WhereFilterValue> notNotContainsValues = null;

            if (!withFullText) {
                // The list is filled only when full text is turned off and neither the parent nor
                // the grandparent is a NOT operator. It then holds every contains filter under
                // this operator, and the loop below skips any filter found in it.
                if (Parent.EnumOperator != EnumBindOperator.NOT && (Parent.Parent == null || Parent.Parent.EnumOperator != EnumBindOperator.NOT))
                {
                    notNotContainsValues = getAllContainsFilters();
                }
            }

            // With no child items the method returns an empty string rather than an empty pair of
            // brackets.
            StringBuilder sResult = new StringBuilder();

            if (ChildItems.Count > 0) {
                //nejprve ziskame seznam vsech vyhledavacich podminek
                Hashtable htKeys = new Hashtable();
                // htKeys maps the table part of each expression, or an empty key for bare columns,
                // to a comma list of full expressions. htTables maps a default-language table to a
                // comma list of 'table.column' items. keyTableLangConditions keeps the first
                // language condition seen for each such table.
                Hashtable htTables = new Hashtable();
                Dictionary<string, string> keyTableLangConditions = new Dictionary<string, string>();
                String sText;
                String[] saKey;
                String sKey, sTable, key;
                char[] charsToTrim = { '.' };
                string defLangCondition = string.Empty;

                List<WhereFilterValue> allContainsFilters = getAllContainsFilters();

                string searchPhrase = string.Empty;
                bool searchPhraseAsParameter = false;

                if (allContainsFilters.Count > 0)
                {
                    // The first filter seeds the phrase and decides, for the whole method, whether
                    // the phrase is sent as a parameter. The loop then overwrites searchPhrase
                    // with each accepted filter's value, so every CONTAINS below uses the phrase
                    // of the last accepted filter.
                    searchPhrase = allContainsFilters[0].Value.ToString();
                    searchPhraseAsParameter = allContainsFilters[0].ValueAsParameter;
                }

                foreach (WhereFilterValue cn in allContainsFilters) {
                    //pokud se jedna o vyhledavaci podminku na vyrobce, dodavatele a kategorii
                    //tak ji vubec neuvazuji, protoze tyto podminky nejsou fulltextove
                    bool okForFulltext = (cn != null);
                    if (okForFulltext && notNotContainsValues != null)
                    {
                        if (notNotContainsValues.Contains(cn))
                            okForFulltext = false;
                    }

                    if (okForFulltext) {
                        searchPhrase = cn.Value.ToString();

                        WhereFilterValue actWFV = cn;

                        AvailableWhereConstraint constrattr = cn.GetAvailConstraint(availConstrs);

                        // GetFullTextExpression supplies either 'Table.Column' or a bare column.
                        // When a table part is present, it becomes the grouping key below.
                        sText = constrattr.GetFullTextExpression();

                        key = string.Empty;
                        // For language-dependent text constraints, the default-language table and
                        // its condition are recorded. The first non-empty condition per table
                        // wins, and later ones for the same table are ignored.
                        if (actWFV.ConstraintConfig.IsLangTextConstraint()) {
                            key = constrattr.GetDefLangTable();
                            defLangCondition = constrattr.DefLangCondition;
                            if (!string.IsNullOrEmpty(defLangCondition) && !string.IsNullOrEmpty(key))
                            {
                                if (!keyTableLangConditions.ContainsKey(key))
                                    keyTableLangConditions.Add(key, defLangCondition);
                            }
                        }

                        // Splits on dots and drops empty pieces. For example,
                        // 'ProductBase.strName' gives ['ProductBase', 'strName'], while 'strName'
                        // gives one piece and falls to the else branch.
                        saKey = sText.Split(charsToTrim, StringSplitOptions.RemoveEmptyEntries);

                        //ziskame klic pro databazovou tabulku
                        if (saKey.Length > 1) {
                            sKey = saKey[0].Trim();
                            sTable = saKey[1].Trim();

                            // Expressions of the same table collect into one list.
                            // 'ProductBase.strName' followed by 'ProductBase.strDescription'
                            // leaves htKeys['ProductBase'] =
                            // 'ProductBase.strName,ProductBase.strDescription', which becomes one
                            // CONTAINS over both columns.
                            if (!htKeys.Contains(sKey)) {
                                htKeys.Add(sKey, sText);
                            }
                            else {
                                htKeys[sKey] = htKeys[sKey] + "," + sText;
                            }
                        }
                        else {
                            // Bare columns share the empty-string key, so all of them end up in a
                            // single CONTAINS column list.
                            sKey = String.Empty;
                            sTable = saKey[0].Trim();

                            if (!htKeys.Contains(sKey)) {
                                htKeys.Add(sKey, sText);
                            }
                            else {
                                htKeys[sKey] = htKeys[sKey] + "," + sText;
                            }
                        }

                        //ziskame odkazy do tabulek (pro toKeep)
                        if (!String.IsNullOrEmpty(key))
                        {
                            // Only filters with a default-language table feed htTables. Each such
                            // entry is added in the same pass that adds to htKeys, so htTables is
                            // never filled while htKeys is empty, and the ' OR (' prefixes below
                            // rely on that.
                            String sFullField = key + "." + sTable;
                            if (!htTables.ContainsKey(key))
                                htTables.Add(key, sFullField);
                            else
                                htTables[key] = htTables[key] + "," + sFullField;
                        }
                    }
                }

                // One CONTAINS is written per table key. The first opens an outer bracket with
                // '(CONTAINS (', the rest join with ' OR CONTAINS (', and the bracket is closed at
                // the end. Hashtable key order does not follow insertion, so the order of the OR
                // terms is not fixed. With one key the output is (CONTAINS
                // ((ProductBase.strName,ProductBase.strDescription),<phrase>, LANGUAGE 'Czech').
                foreach(Object k in htKeys.Keys)
                {
                    if (sResult.Length == 0) 
                        sResult.Append("(CONTAINS (");
                    else
                        sResult.Append(" OR CONTAINS (");


                    sResult.Append("(" + htKeys[k] + "),");
                    // WhereFilterValue.ToSqlValue turns the phrase into a varchar literal or
                    // parameter, depending on the flag taken from the first filter.
                    sResult.Append(WhereFilterValue.ToSqlValue(searchPhrase, "varchar", searchPhraseAsParameter));
                    sResult.Append(", LANGUAGE " + this.Language + ")");
                }

                //doplney language attrs sekce
                foreach(Object o in htTables.Keys)
                {
                    String sTblKey = o as String;
                    // Each default-language table adds an OR branch that restricts the search to
                    // its recorded condition. Tables without a condition fall back to the fixed
                    // condition 'ProductBaseLangAttrs.intIDProductBase is null'.
                    if (keyTableLangConditions.ContainsKey(sTblKey))
                        defLangCondition = keyTableLangConditions[sTblKey];
                    else
                        defLangCondition = "ProductBaseLangAttrs.intIDProductBase is null";

                    // For table T with columns strName and strText1 and condition C, this appends
                    // ' OR (C AND CONTAINS ((T.strName,T.strText1),<phrase>, LANGUAGE ...))'.
                    sResult.Append(" OR (");
                    sResult.Append(defLangCondition);
                    sResult.Append(" AND CONTAINS (");

                    sResult.Append("(" + htTables[o] + "),");
                    sResult.Append(WhereFilterValue.ToSqlValue(searchPhrase, "varchar", searchPhraseAsParameter));
                    sResult.Append(", LANGUAGE " + Language + ")");

                    sResult.Append(")");
                }

                // Unless the upper-cased Language equals ENGLISH, both loops are repeated with
                // LANGUAGE 'English', so matches under English word breaking are ORed with those
                // of the configured language.
                if (Language.ToUpper() != "ENGLISH") {
                    foreach (Object k in htKeys.Keys) {
                        if (sResult.Length == 0)
                            sResult.Append("(CONTAINS (");
                        else
                            sResult.Append(" OR CONTAINS (");


                        sResult.Append("(" + htKeys[k] + "),");
                        sResult.Append(WhereFilterValue.ToSqlValue(searchPhrase, "varchar", searchPhraseAsParameter));
                        sResult.Append(", LANGUAGE 'English')");
                    }

                    foreach (Object o in htTables.Keys) {
                        String sTblKey = o as String;
                        if (keyTableLangConditions.ContainsKey(sTblKey))
                            defLangCondition = keyTableLangConditions[sTblKey];
                        else
                            defLangCondition = "ProductBaseLangAttrs.intIDProductBase is null";

                        sResult.Append(" OR (");
                        sResult.Append(defLangCondition);
                        sResult.Append(" AND CONTAINS (");

                        sResult.Append("(" + htTables[o] + "),");
                        sResult.Append(WhereFilterValue.ToSqlValue(searchPhrase, "varchar", searchPhraseAsParameter));
                        sResult.Append(", LANGUAGE 'English')");
                        sResult.Append(")");
                    }
                }


                // Closes the outer bracket opened by the first CONTAINS. An empty builder stays
                // empty, so the caller gets an empty string.
                if (sResult.Length > 0) sResult.Append(")");
            }
            return sResult.ToString();
        }

        /// <summary>
        /// Up-to-date zjisteni zda se ma pocitat s podvariantami pri fulltextovem vyhledavani
        /// </summary>
        public override bool FullTextSearchInGroup {
            get {
                // Computed lazily on first read and cached in the static field; see the note on
                // that field about sharing between instances.
                if (_fullTextSearchInGroup.HasValue) {
                    return _fullTextSearchInGroup.Value;
                }
                else {
                    _fullTextSearchInGroup = getFullTextSearchInGroupSetting();
                    return _fullTextSearchInGroup.Value;
                }
            }
        }
        private bool getFullTextSearchInGroupSetting() {
            // Reads the setting from the root of the filter tree. When no root is found, searching
            // in variants defaults to on.
            FilterBindOperator root = FindRoot();
            if (root != null) return root.FullTextSearchInGroup;
            else return true;
        }

        /// <summary>
        /// Provede rekurzivne nalezeni vsech podminek/filtru na CONTAINS
        /// </summary>
        /// <returns>generic list podminek FilterContainsBindOperator</returns>
        internal override List<WhereFilterValue> getAllContainsFilters() {
            // Collects depth-first in child order. A WhereFilterValue child is added directly, and
            // a nested FilterBindOperator contributes whatever its own getAllContainsFilters
            // returns. The list keeps duplicates and may be empty.
            List<WhereFilterValue> filters = new List<WhereFilterValue>();

            foreach (IFilter filter in ChildItems) {
                if (filter is WhereFilterValue) {
                    WhereFilterValue f = filter as WhereFilterValue;
                    filters.Add(f);
                }
                if (filter is FilterBindOperator) {
                    List<WhereFilterValue> dalsiContains = (filter as FilterBindOperator).getAllContainsFilters();
                    if (dalsiContains.Count > 0)
                        filters.AddRange(dalsiContains);
                }
            }
            return filters;
        }



        /// <summary>
        /// Vrati cisty text bez pomocnych hranicnich znaku
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string RemoveCodeSeparators(string code)
        {
            // Each listed separator becomes a space, and then every space is removed, so the net
            // effect is deleting these characters and all spaces. For example, 'AB-12/3.4' becomes
            // 'AB1234' and 'X (Y)' becomes 'XY'.
            char[] chars = new char[] { '/', ',', '-', '.', '#','(', ')', ':', '+'};

            string result = code;

            foreach (char ch in chars)
                result = result.Replace(ch, ' ');

            //replace unnecessary spaces
            result = result.Replace(" ", "");

            return result;
        }

        /// <summary>
        /// Vraci SQL jako LEFT JOIN ze struktury IFilter + podminka CONTAINS
        /// Jedna se o vyhledavani v databazi pomoci catalog-search
        /// </summary>
        /// <param name="availConstrs">seznam dostupnych constraints</param>
        /// <param name="useEncryption">priznak zda se ma vyuzit sifrovani</param>
        /// <param name="rankNeeded"></param>
        /// <param name="defLangNeeded"></param>
        /// <param name="resIndex"></param>
        /// <param name="options"></param>
        /// <param name="searchPhrase"></param>
        /// <returns></returns>
        public override string ToDynSqlJoin(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool rankNeeded, bool defLangNeeded, ref int resIndex, FulltextOptions options, string searchPhrase) {

            // Under a NOT parent or grandparent the join is suppressed entirely. resIndex is left
            // unchanged, so the next operator reuses the same alias suffix.
            if (Parent.EnumOperator == EnumBindOperator.NOT || (Parent.Parent != null && Parent.Parent.EnumOperator == EnumBindOperator.NOT))
            {
                //pokud je operator nastaven na N/NOT, tak se bude fulltextovy join ignorovat!
                return string.Empty;
            }

            // A missing options object is replaced with a fresh one so that options can be
            // dereferenced below.
            if (options == null) options = new FulltextOptions();

            StringBuilder sResult = new StringBuilder();

            String suffix = String.Empty;
            // The suffix names the derived table: resIndex 0 gives FTResult and 2 gives FTResult2,
            // so several full-text joins can sit in one query.
            if (resIndex > 0)
                suffix = resIndex.ToString();

            if (ChildItems.Count > 0) {
                // These flags record whether a catalogue number, EAN or product number column was
                // seen in any filter. They enable the variant searches at the end of the key loop.
                bool catalogNumberInSelect = false;
                bool earnInSelect = false;
                bool productNoInSelect = false;

                //nejprve ziskame seznam vsech vyhledavacich podminek
                System.Collections.Hashtable htKeys = new System.Collections.Hashtable();//weight:katalogovy sloupec
                System.Collections.Hashtable htTables = new System.Collections.Hashtable();//katalogovy sloupec>(tabulka.sloupec)
                Dictionary<string, string> htKeyValues = new Dictionary<string, string>(); //pro pripad CASE slouci se fiktivni weighty a priraduji se postupne puvodne zadane hodnoty
                Dictionary<string, string> keyTableLangConditions = new Dictionary<string, string>();

                // Holds the parameter UIDs whose PropertyTextValueLangAttrs phrase has no LIKE
                // marker. Each UID gets its own full-text select over that property's values.
                List<string> likeParams = new List<string>();

                // Holds LIKE searches taken out of the full-text path by phrase markers. They are
                // emitted before any full-text select and never enter htKeys.
                List<LikeSearchParameter> likeParamsEx = new List<LikeSearchParameter>();

                String sText;
                String[] saKey;
                String sKey, key, fieldName;
                char[] charsToTrim = { '.' };
                string defLangCondition = string.Empty;

                List<WhereFilterValue> allContainsFilters = getAllContainsFilters();

                string searchPhrase1 = string.Empty;
                bool searchPhraseAsParameter = false;

                // searchPhrase1 and searchPhraseAsParameter are overwritten for each filter. After
                // the loop they hold the last filter's values, and that parameter flag applies to
                // every full-text phrase emitted below.
                foreach (WhereFilterValue cn in allContainsFilters) {
                    searchPhrase1 = cn.Value.ToString();
                    searchPhraseAsParameter = cn.ValueAsParameter;


                    WhereFilterValue actWFV = cn;

                    AvailableWhereConstraint constrattr = cn.GetAvailConstraint(availConstrs);

                    sText = constrattr.GetFullTextExpression();

                    fieldName = string.Empty;

                    key = string.Empty;
                    if (actWFV.ConstraintConfig.IsLangTextConstraint()) {//staci zjistit na WFV na texty, protoze pokud je zadano MIN, tak se staci zjistit pak na texty
                        key = constrattr.GetDefLangTable();
                        defLangCondition = constrattr.DefLangCondition;
                        if (!string.IsNullOrEmpty(defLangCondition) && !string.IsNullOrEmpty(key)) {
                            if (!keyTableLangConditions.ContainsKey(key))
                                keyTableLangConditions.Add(key, defLangCondition);
                        }
                    }

                    // Splits on dots, so 'ProductBaseLangAttrs.strName' gives table key
                    // ProductBaseLangAttrs and field strName. Unlike ToDynSql, only the field name
                    // is stored in the lists below.
                    saKey = sText.Split(charsToTrim, StringSplitOptions.RemoveEmptyEntries);

                    //ziskame klic pro databazovou tabulku
                    if (saKey.Length > 1) {
                        sKey = saKey[0].Trim();
                        string sKeyOrig = sKey;
                        fieldName = saKey[1].Trim();
                        string fieldNameToLower = fieldName.ToLower();
                        //osetrit ean
                        bool increaseRankIfOK = !rankNeeded;
                        // With ranking on, code fields get a weight encoded into the key as
                        // 'table$$field$$weight'. 'ProductBase.strCatalogueNumber' becomes key
                        // 'ProductBase$$strCatalogueNumber$$5', so it forms its own select whose
                        // rank is later multiplied by 5. EAN and product number use 4, name 3 and
                        // keywords 2.
                        if (fieldNameToLower == "strcataloguenumber" || fieldNameToLower == "[strcataloguenumber]") {
                            if (rankNeeded)
                                sKey = sKey + "$$" + fieldName + "$$5";
                            catalogNumberInSelect = true;
                        }
                        if (fieldNameToLower == "strean" || fieldNameToLower == "[strean]") {
                            if (rankNeeded)
                                sKey = sKey + "$$" + fieldName + "$$4";
                            earnInSelect = true;
                        }
                        if (fieldNameToLower == "strproductno" || fieldNameToLower == "[strproductno]") {
                            if (rankNeeded)
                                sKey = sKey + "$$" + fieldName + "$$4";
                            productNoInSelect = true;
                        }
                        //nove u nazvu budeme testovat, zda zacina nebo obsahuje hledane slovo a nasledne upravime wich
                        if ((fieldNameToLower == "strname" || fieldNameToLower == "[strname]") && rankNeeded) {
                            sKey = sKey + "$$" + fieldName + "$$3";
                            increaseRankIfOK = true;
                        }
                        if ((fieldNameToLower == "strkeywords" || fieldNameToLower == "[strkeywords]") && rankNeeded) {
                            sKey = sKey + "$$" + fieldName + "$$2";
                            increaseRankIfOK = true;
                        }

                        // PropertyTextValueLangAttrs phrases are routed by their markers. '_red_'
                        // becomes an exact-mode entry 'red', '_red' a starts-with entry 'red', and
                        // '*red' a contains entry kept with its star; each of these skips the rest
                        // of the loop. A phrase without a marker records the UID in likeParams and
                        // continues into the full-text grouping.
                        if (sKeyOrig.ToLower() == "propertytextvaluelangattrs") {
                            //for like search operator
                            if (searchPhrase1.StartsWith("_") && searchPhrase1.EndsWith("_")) {
                                //like-em se na exaktni shodu v PropertyTextValueLangAttrs
                                //_text_
                                searchPhrase1 = searchPhrase1.Substring(1, searchPhrase1.Length - 2);
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.EXACTMATCH, false));
                                continue;
                            } else if (searchPhrase1.StartsWith("_")) {
                                //like-em se na zacatek v PropertyTextValueLangAttrs
                                //_text
                                searchPhrase1 = searchPhrase1.Substring(1);
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.STARTSWITH, false));
                                continue;
                            } else if (searchPhrase1.StartsWith("*")) {
                                //like-em se na cast textu v PropertyTextValueLangAttrs
                                //*text
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.CONTAINS, false));
                                continue;
                            } else
                                likeParams.Add(actWFV.ParamUID);
                        }

                        // A constraint named productparamascode, in any case, uses the same
                        // markers but asks for separators to be stripped on both sides of the
                        // LIKE. A phrase without a marker continues into the full-text grouping
                        // without a likeParams entry.
                        if (cn.ConstraintConfig.Name.ToLower() == "productparamascode") {
                            if (searchPhrase1.StartsWith("_") && searchPhrase1.EndsWith("_")) {
                                searchPhrase1 = searchPhrase1.Substring(1, searchPhrase1.Length - 2);
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.EXACTMATCH, true));
                                continue;
                            } else if (searchPhrase1.StartsWith("_")) {
                                //like-em se na zacatek v PropertyTextValueLangAttrs
                                //_text
                                searchPhrase1 = searchPhrase1.Substring(1);
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.STARTSWITH, true));
                                continue;
                            } else if (searchPhrase1.StartsWith("*")) {
                                //like-em se na cast textu v PropertyTextValueLangAttrs
                                //*text
                                likeParamsEx.Add(new LikeSearchParameter(actWFV.ParamUID, searchPhrase1, EnumLikeSearchMode.CONTAINS, true));
                                continue;
                            }
                        }

                        // The first filter to create a key fixes that key's phrase in htKeyValues.
                        // Later filters with the same key only extend the field list, and the
                        // append is skipped when the stored list is exactly the same single field
                        // name.
                        if (!htKeys.Contains(sKey)) {
                            htKeys.Add(sKey, fieldName);
                            htKeyValues.Add(sKey, searchPhrase1);
                        }
                        else {
                            if (htKeys[sKey].ToString() != fieldName)
                                htKeys[sKey] = htKeys[sKey] + "," + fieldName;
                        }

                        //pokud to zacina na weig, musim vytvorit klic i bez fake weight, ale jen ve zvlastnim pripade (pri nahrazeni vahy 3 za strName nebo Keywords don
                        if (sKey != sKeyOrig && increaseRankIfOK) {
                            if (!htKeys.Contains(sKeyOrig)) {
                                htKeys.Add(sKeyOrig, fieldName);
                                htKeyValues.Add(sKeyOrig, searchPhrase1);
                            }
                            else {
                                htKeys[sKeyOrig] = htKeys[sKeyOrig] + "," + fieldName;
                            }
                        }

                    }
                    else {
                        // A bare column is grouped under the empty-string key, with the same
                        // first-phrase rule as above.
                        sKey = String.Empty;
                        fieldName = saKey[0].Trim();

                        if (!htKeys.Contains(sKey)) {
                            htKeys.Add(sKey, fieldName);
                            htKeyValues.Add(sKey, searchPhrase1);
                        }
                        else {
                            htKeys[sKey] = htKeys[sKey] + "," + fieldName;
                        }
                    }

                    //ziskame odkazy do tabulek (pro toKeep)
                    if (!String.IsNullOrEmpty(key)) {
                        String sFullField = key + "." + fieldName;
                        if (!htTables.ContainsKey(key))
                            htTables.Add(key, sFullField);
                        else
                            htTables[key] = htTables[key] + "," + sFullField;
                    }
                }

                //projdeme multilangAll a jejich condition
                Dictionary<string, bool> htTablesMultilang = new Dictionary<string, bool>();

                // Nothing is written when neither full-text keys nor LIKE searches exist, and
                // resIndex then stays the same.
                if (htKeys.Count > 0 || likeParamsEx.Count > 0) {
                    sResult.Append("-- fulltext join \n INNER JOIN (");
                    // Separator between selects: plain UNION, or UNION ALL when more than one key
                    // exists. UNION ALL is chosen only when doUnion starts true, so the Max(Rank)
                    // grouping at the end then collapses the duplicates.
                    string uni = "UNION \n";
                    bool doUnion = htKeys.Count > 1;

                    // Placeholder for the outer 'Select intIDProductBase, Max(Rank) as Rank from
                    // (' wrapper. At the end it is either filled in or removed, depending on
                    // doUnion.
                    sResult.Append("{SelectMaxRank}");
                    string selectMaxRank = "Select intIDProductBase, Max(Rank) as Rank from ( \n";

                    if (doUnion) {
                        uni = "UNION ALL \n";
                    }

                    // Shared by the LIKE loop and the key loop so that exactly one separator goes
                    // between consecutive selects.
                    bool firstKey = true;

                    //nejprve proberu like sqly
                    foreach (LikeSearchParameter likeEx in likeParamsEx) {
                        if (!firstKey) {
                            sResult.Append(uni);
                        }
                        // Single quotes in the UID are doubled because it is spliced into a quoted
                        // SQL string literal, so a'b becomes a''b.
                        string paramUIDSql = likeEx.ParamUID.Replace("'", "''");

                        sResult.Append("  -- hledani v parametru operatorem LIKE \n");
                        // LIKE hits get a fixed rank of 1000.
                        sResult.Append(" Select Product.intIDProductBase, 1000 as Rank from Product \n");
                        sResult.Append("  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase \n");
                        sResult.Append("  INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = Product.intIDProduct \n");
                        sResult.Append("  INNER JOIN Property ON ProductPropertyRefinement.intIDProperty = Property.intIDProperty \n");
                        sResult.Append($"  INNER JOIN ISObject As Property_ISObject ON Property.intIDISObject = Property_ISObject.intIDISObject and Property_ISObject.strExternalID='{paramUIDSql}' \n");
                        sResult.Append("   LEFT JOIN ProductPropertyTextValueRefinement ON ProductPropertyTextValueRefinement.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement \n ");
                        // The text value is chosen in this order: the refinement's own text value,
                        // else the refinement's default, else the property's default.
                        sResult.Append("  INNER JOIN PropertyTextValue ON PropertyTextValue.intIDPropertyTextValue = IsNull(ProductPropertyTextValueRefinement.intIDPropertyTextValue, IsNull(ProductPropertyRefinement.intIDDefaultPropertyTextValue, Property.intIDDefaultPropertyTextValue)) \n");
                        // {CURRENTLANGUAGEID} and {DEFAULTLANGUAGEID} stay in the text as
                        // placeholders; this class does not replace them.
                        sResult.Append("  INNER JOIN PropertyTextValueLangAttrs ON PropertyTextValueLangAttrs.intIDPropertyTextValue = PropertyTextValue.intIDPropertyTextValue and (PropertyTextValueLangAttrs.intIDLanguage={CURRENTLANGUAGEID} or PropertyTextValueLangAttrs.intIDLanguage={DEFAULTLANGUAGEID}) \n");

                        string cleanSearchValue = likeEx.Value;
                        if (likeEx.RemoveSeparators)
                            cleanSearchValue = RemoveCodeSeparators(cleanSearchValue);

                        // Stars become SQL wildcards, so a contains-mode value '*red*' gives
                        // pattern %red%. An exact-mode value 'red' has no wildcard and matches the
                        // whole stored value. With RemoveSeparators the value is first reduced by
                        // RemoveCodeSeparators.
                        string sqlLikeValue = WhereFilterValue.ToSqlValue(cleanSearchValue.Replace("*", "%"), "varchar", false);
                        // Both sides are stripped so that codes compare without punctuation. The
                        // value 'AB-12' becomes 'AB12', and a stored 'AB 12' or 'AB.12' loses its
                        // space or dot in SQL, so both match.
                        if (likeEx.RemoveSeparators)
                            sResult.Append(" WHERE Replace(Replace(Replace(Replace(Replace(Replace(Replace(PropertyTextValueLangAttrs.strValue,'-',''),',',''),'.',''),'/',''),'*',''),':',''),' ','') like " + sqlLikeValue + "\n");
                        else
                            sResult.Append(" WHERE PropertyTextValueLangAttrs.strValue like " + sqlLikeValue + "\n");

                        firstKey = false;
                    }

                    // Writes one select per key, plus extras for English, variants and the default
                    // language. Each select is prefixed by the separator except the very first one
                    // written.
                    foreach (Object k in htKeys.Keys) {
                        if (!firstKey) sResult.Append(uni);
                        firstKey = false;

                        sKey = k.ToString();

                        String searchPhrase_val = searchPhrase1;
                        // Each key uses the phrase of the filter that created it, not the last
                        // filter's phrase.
                        if (htKeyValues.ContainsKey(sKey))
                            searchPhrase_val = htKeyValues[sKey];

                        bool searchPhrase_val_fromDB = true;

                        string searchPhrase_valSql = WhereFilterValue.ToSqlValue(searchPhrase_val, "varchar", searchPhraseAsParameter);


                        string increaseConst = string.Empty;

                        // Decodes the weight from the keys built above.
                        // 'ProductBase$$strCatalogueNumber$$5' gives sKey 'ProductBase' and
                        // increaseConst ' * 5', so the select emits KeyTable.RANK * 5. With no
                        // second '$$' the factor defaults to 2.
                        if (sKey.Contains("$$")) {
                            int pos = sKey.IndexOf("$$");
                            string sMulti = "2";

                            if (pos < sKey.Length - 2) {
                                string afterText = string.Empty;
                                afterText = sKey.Substring(pos + 2);
                                if (!string.IsNullOrEmpty(afterText)) {
                                    if (afterText.Contains("$$")) {
                                        int posMulti = afterText.IndexOf("$$");
                                        sMulti = afterText.Substring(posMulti + 2);
                                    }
                                }
                            }

                            //upravit i sql nazvy
                            sKey = sKey.Substring(0, pos);
                            increaseConst = " * " + sMulti ?? "";
                        }

                        // With SuppressCustomSign1 and ranking on, rows whose custom sign
                        // expression is 1 lose 10000 rank, for example 'KeyTable.RANK * 5 - CASE
                        // WHEN <expr> = 1 THEN 10000 ELSE 0 END'.
                        if (options.RankSetting.SuppressCustomSign1 && rankNeeded) {
                            increaseConst = increaseConst + " - CASE WHEN " + options.RankSetting.CustomSign1SqlExpression + " = 1 THEN 10000 ELSE 0 END";
                        }

                        // tabValue is the comma list of field names for this key. It may be
                        // replaced by a combined column further down.
                        string tabValue = htKeys[k].ToString();

                        string tabValueToLower = tabValue.ToLower();

                        bool rankOK = false;
                        bool addProductJoin = false;

                        if (tabValueToLower == "strcataloguenumber" || tabValueToLower == "[strcataloguenumber]") {
                            //pri fulltextovem vyhledavani nehledame v celem
                            if (searchPhrase_val.StartsWith("*") && searchPhrase_val.EndsWith("*") || searchPhrase_val.StartsWith("_") && searchPhrase_val.EndsWith("*")) {
                                string clearSearchPhrase = searchPhrase_val;
                                if (clearSearchPhrase.StartsWith("_")) clearSearchPhrase = clearSearchPhrase.Substring(1);

                                string sLike = getCatNumLikeSelect(clearSearchPhrase, options.RankSetting);
                                sResult.Append(sLike);
                                rankOK = true;
                            }
                        }

                        // EAN and product number fields take a LIKE select when the phrase starts
                        // with '*' or '_', but only if no catalogue LIKE was already emitted for
                        // this key. Each matching field in the comma list gets its own select,
                        // joined by the separator.
                        if (!rankOK && (tabValueToLower.Contains("strean") || tabValueToLower.Contains("strproductno")) && (searchPhrase_val.StartsWith("*") || searchPhrase_val.StartsWith("_"))) {
                            string[] eanFields = tabValueToLower.Split(new char[] { ',' });
                            bool firstEANorProductNo = true;

                            foreach (string eanField in eanFields) {
                                if (!firstEANorProductNo) {
                                    sResult.Append(uni);
                                    doUnion = true;
                                }
                                if (eanField == "strean" || eanField == "[strean]") {
                                    string clearSearchPhrase = searchPhrase_val;
                                    if (clearSearchPhrase.StartsWith("_")) clearSearchPhrase = clearSearchPhrase.Substring(1);

                                    string sLike = getEANLikeSelect(clearSearchPhrase, options.RankSetting);
                                    sResult.Append(sLike);
                                    rankOK = true;
                                }
                                else if (eanField == "strproductno" || eanField == "[strproductno]") {
                                    string clearSearchPhrase = searchPhrase_val;
                                    if (clearSearchPhrase.StartsWith("_")) clearSearchPhrase = clearSearchPhrase.Substring(1);

                                    string sLike = getProductNoLikeSelect(clearSearchPhrase, options.RankSetting);
                                    sResult.Append(sLike);
                                    rankOK = true;
                                }
                                firstEANorProductNo = false;

                            }
                        }

                        // Only the unbracketed table name ProductBaseLangAttrs counts as a product
                        // text search. The property-value check accepts both the plain and the
                        // bracketed form.
                        bool isLangAttrsSearch = sKey.ToLower() == "productbaselangattrs";
                        //pokud je PropertyTextValueLangAttrs nebo [PropertyTextValueLangAttrs] tak se jedna o like a nechci tu generovat fulltext
                        bool isLikeSearch = sKey.ToLower() == "propertytextvaluelangattrs" || sKey.ToLower() == "[propertytextvaluelangattrs]";

                        if (!rankOK) {

                            bool doCommonJoin = false;
                            bool addProductInnerJoin = false;

                            // With UseCommonFulltextField, getCommonProductTextField swaps the
                            // field list for a combined column; for example,
                            // strName,strDescription becomes strNameDescription.
                            if (isLangAttrsSearch && options.UseCommonFulltextField) {
                                tabValue = getCommonProductTextField(tabValue);
                            }

                            if (isLangAttrsSearch) {
                                string rankField = "KeyTable.RANK";
                                if (searchPhrase_val_fromDB) {
                                    // When the caller passed no searchPhrase, it is filled from
                                    // the first product-text key's phrase. It then serves as the
                                    // whole-phrase reference in the rank expression for this key
                                    // and later ones. The caller's variable is not changed.
                                    if (String.IsNullOrEmpty(searchPhrase))
                                        searchPhrase = searchPhrase_val;
                                    else {
                                    }

                                    // getIncreasedRankFieldByProductName wraps the plain full-text
                                    // rank in name-match boosts and stock and sign adjustments.
                                    rankField = getIncreasedRankFieldByProductName(rankField, searchPhrase_val, options.RankSetting, searchPhrase);
                                }

                                sResult.Append("  Select ProductBaseLangAttrs.intIDProductBase, " + rankField + increaseConst + " as Rank from CONTAINSTABLE(");
                                // Several rank adjustments read Product columns (bitSoldOut,
                                // bitNotInStore, datAddedOn). When any of these settings is on,
                                // Product and ProductBase are joined in after the
                                // ProductBaseLangAttrs join.
                                addProductJoin = (options.RankSetting.ForceInStore || options.RankSetting.PreferInStore || options.RankSetting.SuppressCustomSign1 || options.RankSetting.SuppressSoldOut || options.RankSetting.SuppressCustomSign1Strongly || options.RankSetting.PreferNewStrongly);
                            }
                            else if (sKey.ToLower() == "manufacturer") {
                                // Products are reached through Product here. The ON clause added
                                // after the CONTAINSTABLE matches KeyTable.[Key] against
                                // 'Product.intID' + sKey, for example Product.intIDManufacturer
                                // for sKey Manufacturer.
                                sResult.Append(" Select Product.intIDProductBase, KeyTable.RANK" + increaseConst + " as Rank from Product INNER JOIN CONTAINSTABLE(");
                                addProductInnerJoin = true;
                            }
                            else if (isLikeSearch) {
                                //likujeme se na vsechny parametry muze drivet vratit hodnoty
                                bool firstParam = true;

                                // Writes one complete select per recorded parameter UID. The
                                // property's text values for that parameter are joined to
                                // CONTAINSTABLE over the same table by intIDRow, so the UID limits
                                // which property a full-text hit may come from.
                                foreach (string pUid in likeParams) {
                                    if (!firstParam) {
                                        sResult.Append(uni);
                                        doUnion = true;
                                    }

                                    string rankField = "KeyTable.RANK";
                                    string pUidSql = pUid?.Replace("'", "''");

                                    sResult.Append("  -- fulltextove hledani v parametru \n");
                                    sResult.Append(" Select Product.intIDProductBase, " + rankField + increaseConst + " as Rank from Product \n");
                                    sResult.Append("  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase \n");
                                    sResult.Append("  INNER JOIN ProductPropertyRefinement ON ProductPropertyRefinement.intIDProduct = Product.intIDProduct \n");
                                    sResult.Append("  INNER JOIN Property ON ProductPropertyRefinement.intIDProperty = Property.intIDProperty \n");
                                    sResult.Append($"  INNER JOIN ISObject As Property_ISObject ON Property.intIDISObject = Property_ISObject.intIDISObject and Property_ISObject.strExternalID='{pUidSql}' \n");
                                    sResult.Append("   LEFT JOIN ProductPropertyTextValueRefinement ON ProductPropertyTextValueRefinement.intIDProductPropertyRefinement = ProductPropertyRefinement.intIDProductPropertyRefinement \n ");
                                    sResult.Append("  INNER JOIN PropertyTextValue ON PropertyTextValue.intIDPropertyTextValue = IsNull(ProductPropertyTextValueRefinement.intIDPropertyTextValue, IsNull(ProductPropertyRefinement.intIDDefaultPropertyTextValue, Property.intIDDefaultPropertyTextValue)) \n");
                                    sResult.Append("  INNER JOIN PropertyTextValueLangAttrs ON PropertyTextValueLangAttrs.intIDPropertyTextValue = PropertyTextValue.intIDPropertyTextValue and (PropertyTextValueLangAttrs.intIDLanguage={CURRENTLANGUAGEID} or PropertyTextValueLangAttrs.intIDLanguage={DEFAULTLANGUAGEID}) \n");
                                    sResult.Append("  INNER JOIN CONTAINSTABLE(");
                                    sResult.Append(sKey + ", ");
                                    sResult.Append("(" + tabValue + "),");
                                    sResult.Append(searchPhrase_valSql);
                                    sResult.Append(", LANGUAGE " + Language + ") as KeyTable \n");
                                    sResult.Append("    ON PropertyTextValueLangAttrs.intIDRow = KeyTable.[Key] \n");
                                    rankOK = true;
                                    firstParam = false;
                                    doCommonJoin = true;
                                }
                            }
                            else
                                sResult.Append("  Select KeyTable.[Key] as intIDProductBase, KeyTable.RANK" + increaseConst + " as Rank from CONTAINSTABLE(");


                            // Completes the 'CONTAINSTABLE(' left open by the select chosen above
                            // with table, column list, phrase and language. The property loop
                            // closes its own, which doCommonJoin signals. For tables other than
                            // those handled above, KeyTable.[Key] is selected directly as
                            // intIDProductBase.
                            if (!doCommonJoin) {
                                sResult.Append(sKey + ", ");
                                sResult.Append("(" + tabValue + "),");
                                sResult.Append(searchPhrase_valSql);
                                sResult.Append(", LANGUAGE " + Language + ") as KeyTable \n");
                            }

                            if (addProductInnerJoin) sResult.Append("  ON Product.intID" + sKey + " = KeyTable.[Key] \n");

                            // For the ProductBase table, the same rank-setting switches add
                            // Product and ProductBase joins keyed on KeyTable.[Key].
                            if (sKey.ToLower() == "productbase") {
                                addProductJoin = (options.RankSetting.ForceInStore || options.RankSetting.PreferInStore || options.RankSetting.SuppressCustomSign1 || options.RankSetting.SuppressSoldOut || options.RankSetting.SuppressCustomSign1Strongly || options.RankSetting.PreferNewStrongly);
                                if (addProductJoin) {
                                    sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=KeyTable.[Key] \n");
                                    sResult.Append("   INNER JOIN ProductBase ON ProductBase.intIDProductBase=Product.intIDProductBase \n");
                                }
                            }
                        }

                        if (isLangAttrsSearch) {
                            // Product text hits are mapped to products through
                            // ProductBaseLangAttrs.intIDRow, limited to the current language.
                            sResult.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = KeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={CURRENTLANGUAGEID} \n");
                            if (addProductJoin) {
                                sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=ProductBaseLangAttrs.intIDProductBase \n");
                                sResult.Append("   INNER JOIN ProductBase ON Product.intIDProductBase=ProductBase.intIDProductBase \n");
                            }
                            // With defLangNeeded, a further select finds default-language text
                            // rows whose product has no current-language row (the LEFT JOIN with
                            // LA.intIDRow IS NULL). Such products are ranked by plain
                            // DefKeyTable.RANK times the weight, without the name boosts.
                            if (defLangNeeded) {
                                sResult.Append(uni);
                                sResult.Append("  Select DefLA.intIDProductBase, DefKeyTable.RANK" + increaseConst + " as Rank from CONTAINSTABLE(");
                                sResult.Append(sKey + ", ");
                                sResult.Append("(" + tabValue + "),");
                                sResult.Append(searchPhrase_valSql);
                                sResult.Append(", LANGUAGE " + Language ?? "");
                                sResult.Append(") as DefKeyTable  \n");
                                sResult.Append("    INNER JOIN ProductBaseLangAttrs as DefLA ON DefLA.intIDRow = DefKeyTable.[Key] and DefLA.intIDLanguage={DEFAULTLANGUAGEID} \n");
                                sResult.Append("    LEFT JOIN ProductBaseLangAttrs as LA ON LA.intIDProductBase = DefLA.intIDProductBase and LA.intIDLanguage={CURRENTLANGUAGEID} \n");
                                if (addProductJoin) {
                                    sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=DefLA.intIDProductBase \n");
                                    sResult.Append("   INNER JOIN ProductBase ON Product.intIDProductBase=ProductBase.intIDProductBase \n");
                                }
                                sResult.Append("  WHERE LA.intIDRow IS NUll -- nalezene vyrobky ve vychozim jazyce ktere nemaji zaznam v aktualnim jazyce \n");
                            }
                        }

                        // An English repetition is added for keys not already served by LIKE or
                        // property selects, mirroring the first pass with LANGUAGE 'English'.
                        if (Language.ToUpper() != "ENGLISH" && !rankOK) {
                            bool addProductInnerJoin = false;
                            // The builder already holds the join header at this point, so the
                            // separator is written before this select.
                            if (sResult.Length > 0) sResult.Append(uni ?? "");

                            if (isLangAttrsSearch) {
                                string rankField = "KeyTable.RANK";
                                if (searchPhrase_val_fromDB)
                                    rankField = getIncreasedRankFieldByProductName(rankField, searchPhrase_val, options.RankSetting, searchPhrase);

                                sResult.Append("  Select ProductBaseLangAttrs.intIDProductBase, " + rankField + increaseConst + " as Rank from CONTAINSTABLE(");
                            }
                            else if (sKey.ToLower() == "manufacturer") {//sql server nepreklada manufacturer klic jako Product.intIDManufacturer, proto musim
                                sResult.Append(" Select Product.intIDProductBase, KeyTable.RANK" + increaseConst + " as Rank from Product INNER JOIN CONTAINSTABLE(");
                                addProductInnerJoin = true;
                            }
                            else sResult.Append("  Select KeyTable.[Key] as intIDProductBase, KeyTable.RANK" + increaseConst + " as Rank from CONTAINSTABLE(");

                            sResult.Append(sKey + ", ");
                            // This pass takes the column list straight from htKeys, so it does not
                            // see a combined column chosen by UseCommonFulltextField.
                            sResult.Append("(" + htKeys[k] + "),");
                            sResult.Append(searchPhrase_valSql);
                            sResult.Append(", LANGUAGE 'English') as KeyTable \n");

                            if (addProductInnerJoin) sResult.Append("  ON Product.intID" + sKey + " = KeyTable.[Key] \n");

                            if (isLangAttrsSearch) {
                                sResult.Append("    INNER JOIN ProductBaseLangAttrs ON ProductBaseLangAttrs.intIDRow = KeyTable.[Key] and ProductBaseLangAttrs.intIDLanguage={CURRENTLANGUAGEID} \n");
                                if (addProductJoin) {
                                    sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=ProductBaseLangAttrs.intIDProductBase \n");
                                    sResult.Append("   INNER JOIN ProductBase ON Product.intIDProductBase=ProductBase.intIDProductBase \n");
                                }
                                if (defLangNeeded) {
                                    sResult.Append(uni);
                                    sResult.Append("  Select DefLA.intIDProductBase, DefKeyTable.RANK" + increaseConst + " as Rank from CONTAINSTABLE(");
                                    sResult.Append(sKey + ", ");
                                    sResult.Append("(" + htKeys[k] + "),");
                                    sResult.Append(searchPhrase_valSql);
                                    sResult.Append(", LANGUAGE 'English'");
                                    sResult.Append(") as DefKeyTable  \n");
                                    sResult.Append("    INNER JOIN ProductBaseLangAttrs as DefLA ON DefLA.intIDRow = DefKeyTable.[Key] and DefLA.intIDLanguage={DEFAULTLANGUAGEID} \n");
                                    sResult.Append("    LEFT JOIN ProductBaseLangAttrs as LA ON LA.intIDProductBase = DefLA.intIDProductBase and LA.intIDLanguage={CURRENTLANGUAGEID} \n");
                                    if (addProductJoin) {
                                        sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=DefLA.intIDProductBase \n");
                                        sResult.Append("   INNER JOIN ProductBase ON Product.intIDProductBase=ProductBase.intIDProductBase \n");
                                    }
                                    sResult.Append("  WHERE LA.intIDRow IS NUll -- nalezene vyrobky ve vychozim jazyce ktere nemaji zaznam v aktualnim jazyce \n");
                                }
                            }
                            else if (sKey.ToLower() == "productbase") {
                                addProductJoin = (options.RankSetting.ForceInStore || options.RankSetting.PreferInStore || options.RankSetting.SuppressCustomSign1 || options.RankSetting.SuppressSoldOut || options.RankSetting.SuppressCustomSign1Strongly || options.RankSetting.PreferNewStrongly);
                                if (addProductJoin) {
                                    sResult.Append("   INNER JOIN Product ON Product.intIDProductBase=KeyTable.[Key] \n");
                                    sResult.Append("   INNER JOIN ProductBase ON ProductBase.intIDProductBase=Product.intIDProductBase \n");
                                }
                            }
                        }

                        //pokud je isLangAttrsSearch a je zapnuty fulltext i v podvariante tak...
                        if (isLangAttrsSearch && FullTextSearchInGroup) {
                            // The variant search for product text runs once per distinct lowercase
                            // field list, tracked in htTablesMultilang, even if several keys share
                            // that list.
                            string fieldNameKey = tabValueToLower;
                            if (!htTablesMultilang.ContainsKey(fieldNameKey)) {
                                htTablesMultilang.Add(fieldNameKey, true);

                                if (sResult.Length > 0) sResult.Append(uni + " -- hledani v textovem poli variant \n");
                                increaseConst = " * 2";//aby to bylo o neco vyssi nez u standardniho range

                                // A main product's rank is the best full-text rank among its
                                // coupled products, doubled by the fixed ' * 2'.
                                sResult.Append("  Select MainProduct.intIDProductBase, Max(BandedKeyTable.RANK)" + increaseConst + " as Rank \n");
                                sResult.Append("  FROM CoupledProduct WITH (NOLOCK)  \n");
                                sResult.Append("      INNER JOIN Product as BandedProduct WITH (NOLOCK)  ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct  \n");
                                sResult.Append("      INNER JOIN Product as MainProduct WITH (NOLOCK)  ON CoupledProduct.intIDProduct = MainProduct.intIDProduct  \n");
                                sResult.Append("      INNER JOIN ProductBaseLangAttrs as PBLA WITH (NOLOCK)  ON PBLA.intIDProductBase = BandedProduct.intIDProductBase  AND PBLA.intIDLanguage={CURRENTLANGUAGEID} \n");
                                sResult.Append("        \n");
                                sResult.Append("      INNER JOIN CONTAINSTABLE(ProductBaseLangAttrs, ");
                                sResult.Append("(" + tabValue + "),");
                                sResult.Append(searchPhrase_valSql);
                                sResult.Append(", LANGUAGE " + Language + ") as BandedKeyTable \n");
                                sResult.Append("       ON BandedKeyTable.[Key] = PBLA.intIDRow \n");
                                // Only CoupledProduct rows with intSignificance 7 whose coupled
                                // product is neither hidden nor forbidden count, and rows are
                                // grouped by the main product.
                                sResult.Append("  WHERE CoupledProduct.intSignificance = 7      \n");
                                sResult.Append("        and BandedProduct.bitHidden=0 \n");
                                sResult.Append("        and BandedProduct.bitForbidden=0 \n");
                                sResult.Append("  GROUP BY MainProduct.intIDProductBase      \n");
                                doUnion = true;

                                //pokud je tezke ENG, tak udelat i pro EN
                                if (Language.ToUpper() != "ENGLISH") {
                                    if (sResult.Length > 0) sResult.Append(uni + " -- hledani v textovem poli variant jako EN \n");
                                    increaseConst = " * 2";//aby to bylo o neco vyssi nez u standardniho range

                                    sResult.Append("  Select MainProduct.intIDProductBase, Max(BandedKeyTable.RANK)" + increaseConst + " as Rank \n");
                                    sResult.Append("  FROM CoupledProduct WITH (NOLOCK)  \n");
                                    sResult.Append("      INNER JOIN Product as BandedProduct WITH (NOLOCK)  ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct  \n");
                                    sResult.Append("      INNER JOIN Product as MainProduct WITH (NOLOCK)  ON CoupledProduct.intIDProduct = MainProduct.intIDProduct  \n");
                                    // Unlike the first variant select, this English one does not
                                    // restrict PBLA to the current language, so texts in every
                                    // language are searched.
                                    sResult.Append("      INNER JOIN ProductBaseLangAttrs as PBLA WITH (NOLOCK)  ON PBLA.intIDProductBase = BandedProduct.intIDProductBase  \n");
                                    sResult.Append("        \n");
                                    sResult.Append("      INNER JOIN CONTAINSTABLE(ProductBaseLangAttrs, ");
                                    sResult.Append("(" + tabValue + "),");
                                    sResult.Append(searchPhrase_valSql);
                                    sResult.Append(", LANGUAGE 'English') as BandedKeyTable \n");
                                    sResult.Append("       ON BandedKeyTable.[Key] = PBLA.intIDRow \n");
                                    sResult.Append("  WHERE CoupledProduct.intSignificance = 7      \n");
                                    sResult.Append("        and BandedProduct.bitHidden=0 \n");
                                    sResult.Append("        and BandedProduct.bitForbidden=0 \n");
                                    sResult.Append("  GROUP BY MainProduct.intIDProductBase      \n");
                                    doUnion = true;
                                }
                            }
                        }

                        // Compared case-sensitively with the whole list, so this runs only when
                        // the key's list is exactly strCatalogueNumber, not a bracketed form or a
                        // list with other fields.
                        if (catalogNumberInSelect && tabValue == "strCatalogueNumber") {
                            if (FullTextSearchInGroup) {
                                sResult.Append(uni + " -- hledani v katalogovem cisle variant \n");

                                // A phrase counts as advanced when it starts with '*' or '_' and
                                // ends with '*'; only then is LIKE used for variants.
                                bool advancedSearchPhrase = (searchPhrase_val.StartsWith("*") || searchPhrase_val.StartsWith("_")) && searchPhrase_val.EndsWith("*");

                                if (!advancedSearchPhrase) {
                                    // Plain phrases use CONTAINSTABLE over ProductBase without a
                                    // LANGUAGE argument, tripling the best variant rank.
                                    sResult.Append("    Select MainProduct.intIDProductBase, Max(BandedKeyTable.RANK) * 3 as Rank \n");
                                    sResult.Append("    FROM CoupledProduct WITH (NOLOCK) \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct WITH (NOLOCK)  ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct WITH (NOLOCK)  ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    sResult.Append("       INNER JOIN CONTAINSTABLE(ProductBase, (" + htKeys[k] + "), " + searchPhrase_valSql + ") as BandedKeyTable ON BandedKeyTable.[Key] = BandedProduct.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");
                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase \n");
                                }
                                else {
                                    // Examples: '_AB*' loses its stars, then its underscore, and
                                    // matches variants with LIKE AB%. '*AB*' gives LIKE %AB%.
                                    string sfMatch = searchPhrase_val.Replace("*", "");
                                    bool startsWithMatch = false;
                                    if (searchPhrase_val.StartsWith("_")) {
                                        sfMatch = sfMatch.Substring(1);
                                        startsWithMatch = true;
                                    }

                                    string rankField = string.Empty;
                                    string groupFields = string.Empty;

                                    if (rankNeeded) {
                                        // With ranking, the rank is the Max of getRankField's
                                        // 300000/200000/100000 CASE, and the catalogue number is
                                        // added to GROUP BY. Without ranking, a constant 0 is
                                        // selected.
                                        rankField = getCatNumRankField(sfMatch, true) ?? "";
                                        groupFields = ", strCatalogueNumber";
                                    }
                                    else
                                        rankField = "0";

                                    sResult.Append("    Select MainProduct.intIDProductBase, " + rankField + " \n");
                                    sResult.Append("    FROM CoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    sResult.Append("       INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");

                                    if (startsWithMatch)
                                        sResult.Append("       AND BandedPB.strCatalogueNumber LIKE " + WhereFilterValue.ToSqlValue(sfMatch + "%", "varchar", false) + " \n");
                                    else
                                        sResult.Append("       AND BandedPB.strCatalogueNumber LIKE " + WhereFilterValue.ToSqlValue("%" + sfMatch + "%", "varchar", false) + " \n");

                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase" + groupFields + " \n");
                                }
                                doUnion = true;
                            }
                        }

                        // The same variant search runs for EAN, with the plain CONTAINSTABLE rank
                        // multiplied by 4.
                        if (earnInSelect && tabValue == "strEAN") {
                            if (FullTextSearchInGroup) {
                                sResult.Append(uni + " -- hledani v EAN cisle variant \n");

                                // Here any phrase starting with '*' or '_' counts as advanced,
                                // with or without a trailing star.
                                bool advancedSearchPhrase = (searchPhrase_val.StartsWith("*") || searchPhrase_val.StartsWith("_"));

                                if (!advancedSearchPhrase) {
                                    sResult.Append("    Select MainProduct.intIDProductBase, Max(BandedKeyTable.RANK) * 4 as Rank \n");
                                    sResult.Append("    FROM CoupledProduct WITH (NOLOCK) \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct WITH (NOLOCK)  ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct WITH (NOLOCK)  ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    // The CONTAINSTABLE over Product is matched against the
                                    // variant's intIDProductBase.
                                    sResult.Append("       INNER JOIN CONTAINSTABLE(Product, (" + htKeys[k] + "), " + searchPhrase_valSql + ") as BandedKeyTable ON BandedKeyTable.[Key] = BandedProduct.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");
                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase \n");

                                }
                                else {
                                    string sfMatch = searchPhrase_val.Replace("*", "");
                                    bool startsWithMatch = false;
                                    if (searchPhrase_val.StartsWith("_")) {
                                        sfMatch = sfMatch.Substring(1);
                                        startsWithMatch = true;
                                    }

                                    string rankField = string.Empty;
                                    string groupFields = string.Empty;

                                    if (rankNeeded) {
                                        rankField = getEANRankField(sfMatch, true, "BandedProduct") ?? "";
                                        groupFields = ", BandedProduct.strEAN";
                                    }
                                    else
                                        rankField = "0";

                                    sResult.Append("    Select MainProduct.intIDProductBase, " + rankField + " \n");
                                    sResult.Append("    FROM CoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    sResult.Append("       INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");

                                    if (startsWithMatch)
                                        sResult.Append("       AND BandedProduct.strEAN LIKE " + WhereFilterValue.ToSqlValue(sfMatch + "%", "varchar", false) + " \n");
                                    else
                                        sResult.Append("       AND BandedProduct.strEAN LIKE " + WhereFilterValue.ToSqlValue("%" + sfMatch + "%", "varchar", false) + " \n");

                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase" + groupFields + " \n");
                                }
                                doUnion = true;
                            }
                        }
                        // Product numbers follow the same pattern. An advanced phrase needs the
                        // trailing star, as for catalogue numbers. A plain phrase gets the
                        // CONTAINSTABLE rank times 4, and an advanced one a LIKE on
                        // BandedProduct.strProductNo.
                        if (productNoInSelect && tabValue == "strProductNo") {
                            if (FullTextSearchInGroup) {
                                sResult.Append(uni + " -- hledani v ISBN cisle variant \n");

                                bool advancedSearchPhrase = (searchPhrase_val.StartsWith("*") || searchPhrase_val.StartsWith("_")) && searchPhrase_val.EndsWith("*");

                                if (!advancedSearchPhrase) {
                                    sResult.Append("    Select MainProduct.intIDProductBase, Max(BandedKeyTable.RANK) * 4 as Rank \n");
                                    sResult.Append("    FROM CoupledProduct WITH (NOLOCK) \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct WITH (NOLOCK)  ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct WITH (NOLOCK)  ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    sResult.Append("       INNER JOIN CONTAINSTABLE(Product, (" + htKeys[k] + "), " + searchPhrase_valSql + ") as BandedKeyTable ON BandedKeyTable.[Key] = BandedProduct.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");
                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase \n");

                                }
                                else {
                                    string sfMatch = searchPhrase_val.Replace("*", "");
                                    bool startsWithMatch = false;
                                    if (searchPhrase_val.StartsWith("_")) {
                                        sfMatch = sfMatch.Substring(1);
                                        startsWithMatch = true;
                                    }

                                    string rankField = string.Empty;
                                    string groupFields = string.Empty;

                                    if (rankNeeded) {
                                        rankField = getProductNoRankField(sfMatch, true, "BandedProduct") ?? "";
                                        groupFields = ", BandedProduct.strProductNo";
                                    }
                                    else
                                        rankField = "0";

                                    sResult.Append("    Select MainProduct.intIDProductBase, " + rankField + " \n");
                                    sResult.Append("    FROM CoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as BandedProduct ON BandedProduct.intIDProduct = CoupledProduct.intIDCoupledProduct \n");
                                    sResult.Append("       INNER JOIN Product as MainProduct ON MainProduct.intIDProduct = CoupledProduct.intIDProduct \n");
                                    sResult.Append("       INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase \n");
                                    sResult.Append("    WHERE CoupledProduct.intSignificance=7 \n");

                                    if (startsWithMatch)
                                        sResult.Append("       AND BandedProduct.strProductNo LIKE " + WhereFilterValue.ToSqlValue(sfMatch + "%", "varchar", false) + " \n");
                                    else
                                        sResult.Append("       AND BandedProduct.strProductNo LIKE " + WhereFilterValue.ToSqlValue("%" + sfMatch + "%", "varchar", false) + " \n");

                                    sResult.Append("    GROUP BY MainProduct.intIDProductBase" + groupFields + " \n");
                                }
                                doUnion = true;
                            }
                        }
                    }

                    // With doUnion, the placeholder becomes the Max(Rank) wrapper. The result is
                    // 'Select intIDProductBase, Max(Rank) as Rank from ( <selects> ) as T1 GROUP
                    // BY intIDProductBase', one row per product with its best rank. Otherwise the
                    // placeholder is deleted and the selects stand alone.
                    if (doUnion) {
                        sResult.Replace("{SelectMaxRank}", selectMaxRank);
                        sResult.Append("  ) as T1 \n ");
                        sResult.Append("  GROUP BY intIDProductBase \n ");
                    }
                    else
                        sResult.Replace("{SelectMaxRank}", string.Empty);

                    // The derived table is joined on ProductBase.intIDProductBase, so the outer
                    // query must already expose ProductBase. Being an INNER JOIN, it drops
                    // products with no hit.
                    sResult.Append(") as FTResult" + suffix + " ON FTResult" + suffix + ".intIDProductBase = ProductBase.intIDProductBase");
                    // Advancing resIndex gives the next full-text join a new alias, so calls with
                    // 0 and then 1 give FTResult and FTResult1.
                    resIndex++;
                }
            }
            return sResult.ToString();
        }

        /// <summary>
        /// Turns the listed punctuation into spaces and squeezes runs of spaces. For example,
        /// 'T-shirt (red)' becomes 'T shirt red ': each bracket becomes a space, and the resulting
        /// double space is folded.
        /// </summary>
        private string getCleanSearchExpression(string phrase) {
            char[] chars = new char[] { '/', ',', '.', '(', ')', '-', '?', '!' };

            string result = phrase;

            foreach (char ch in chars)
                result = result.Replace(ch, ' ');

            // Runs of 5, 4, 3 and 2 spaces are replaced in that order. A run of 6 first leaves 2
            // spaces, which the n = 2 step folds to one.
            for (int n = 5; n > 1; n--) {
                string what = new string(' ', n);
                result = result.Replace(what, " ");
            }
            return result;
        }

        /// <summary>
        /// Builds the SQL-side twin of getCleanSearchExpression by nesting Replace calls, so
        /// database text is normalised the same way. For strName the innermost call is
        /// Replace(strName,'/', ' '), wrapped in eight punctuation layers and four space-run
        /// layers.
        /// </summary>
        private string getSqlCleanField(string fieldName) {
            char[] chars = new char[] { '/', ',', '.', '(', ')', '-', '?', '!' };

            string result = fieldName;
            foreach (char ch in chars) {
                result = "Replace(" + result + ",'" + ch.ToString() + "', ' ')";
            }
            for (int n = 5; n > 1; n--) {
                string what = new string(' ', n);
                result = "Replace(" + result + ", '" + what + "', ' ')";
            }
            return result;
        }

        /// <summary>
        /// Provede vsechny operace pro zvyseni ranku pri zadani nazvu zbozi - muzi se jednat i o vice slov oddelenych AND
        /// </summary>
        /// <param name="rankField"></param>
        /// <param name="tabValue"></param>
        /// <param name="rankSetting"></param>
        /// <param name="searchPhrase"></param>
        /// <returns></returns>
        private string getIncreasedRankFieldByProductName(string rankField, string tabValue, FulltextRankSetting rankSetting, string searchPhrase) {
            string result = "";

            // The phrase value is split on the literal ' AND ', upper case with spaces, and
            // getCleanSearchValue cleans each part. For example, '"red*" AND "shirt*"' gives red
            // and shirt.
            string[] values = Regex.Split(tabValue, " AND ");
            List<string> cleanValues = new List<string>();

            foreach (string value in values) {
                string cleanValue = getCleanSearchValue(value);
                cleanValues.Add(cleanValue);
            }

            // The whole reference phrase is normalised once, for the prefix and contains tests on
            // the cleaned name.
            string cleanSearchPhrase = getCleanSearchExpression(searchPhrase);
            string sqlCleanName = getSqlCleanField("strName");

            if (cleanValues.Count == 1) {

                string cleanValue = cleanValues[0];

                // A single term starts from the CASE built by getRankFieldByProductNameForValue.
                // An optional outer CASE and the adjustments follow in the order written, and the
                // 'Strongly' settings replace the expression built so far.
                result = getRankFieldByProductNameForValue(rankField, cleanValue, rankSetting);

                // Applies when names are not flat-ranked and the cleaned term differs from the raw
                // phrase. An outer CASE then checks the raw phrase first: an exact name gives
                // 1000000, a cleaned name starting with it 90000, one containing it 80000, and
                // anything else falls to the inner CASE.
                if (!rankSetting.FlatRankForName && cleanValue != searchPhrase) {
                    result = "case when strName = " + StrToSqlValue(searchPhrase) + " THEN 1000000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase + "%") + " THEN 90000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue("%" + cleanSearchPhrase + "%") + " THEN 80000" +
                            " ELSE " + result + " END ";
                }
                    
                // SuppressSoldOut subtracts 20000 unless the name equals the phrase or the product
                // is not sold out. PreferInStore adds 10000 and ForceInStore adds 100000 for
                // products in store. PreferNew subtracts the product's age in days.
                if (rankSetting.SuppressSoldOut) {
                    result = result + " - CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " OR Product.bitSoldOut = 0 THEN 0 ELSE 20000 END";
                }

                // Subtracts 20000 when the name equals the phrase or the custom sign expression is
                // 1.
                if (rankSetting.SuppressCustomSign1) {
                    result = result + " - CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " OR " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 20000 ELSE 0 END";
                }

                // SuppressCustomSign1Strongly discards everything built so far, including the two
                // penalties above. An exact name gives 1000000, a cleaned name like the phrase
                // 900000, and custom sign 1 gives 100000, else 0, plus [Rank]/100. The in-store
                // and newness terms that follow are still appended.
                if (rankSetting.SuppressCustomSign1Strongly) {
                    result = " CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " THEN 1000000 " +
                            "      WHEN " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase) + " THEN 900000 " +
                            "       WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 100000 " +
                            "      ELSE 0 END  + [Rank]/100";
                }

                if (rankSetting.PreferInStore) {
                    result = result + " + CASE WHEN Product.bitNotInStore=0 THEN 10000 ELSE 0 END";
                }

                if (rankSetting.ForceInStore) {
                    result = result + " + CASE WHEN Product.bitNotInStore=0 then 100000 ELSE 0 END ";
                }

                if (rankSetting.PreferNew) {
                    result = result + " - DateDiff(day, Product.datAddedOn, GetDate())";
                }

                // PreferNewStrongly, applied last, also discards the earlier expression. An exact
                // name gives 1000000 and a cleaned name like the phrase 900000. Otherwise the rank
                // is minus the age in days, with optional custom sign penalties of 100000 and
                // 20000.
                if (rankSetting.PreferNewStrongly) {
                    string newnessPart = " -DateDiff(day, Product.datAddedOn, GetDate()) ";
                    result = "CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " THEN 1000000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase) + " THEN 900000" +
                            " ELSE " + newnessPart;
                    if (rankSetting.SuppressCustomSign1Strongly) {
                        result = result + " -CASE WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 100000 ELSE 0 END";
                    }
                    if (rankSetting.SuppressCustomSign1) {
                        result = result + " - CASE WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 20000 ELSE 0 END";
                    }

                    result = result + " END";
                }

            }
            else {
                // Several terms are averaged, so 'red' and 'shirt' give '<CASE for red> / 2 +
                // <CASE for shirt> / 2'.
                foreach (string cleanValue in cleanValues) {
                    if (!String.IsNullOrEmpty(result)) result = result + " + ";

                    result = result + getRankFieldByProductNameForValue(rankField, cleanValue, rankSetting) + " / " + cleanValues.Count.ToString();
                }

                // The outer whole-phrase CASE here uses 100000 for an exact name, not the 1000000
                // of the single-term case.
                if (!rankSetting.FlatRankForName) {
                    result = "case when strName = " + StrToSqlValue(searchPhrase) + " THEN 100000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase + "%") + " THEN 90000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue("%" + cleanSearchPhrase + "%") + " THEN 80000" +
                            " ELSE " + result + " END ";
                }

                if (rankSetting.SuppressCustomSign1Strongly) {
                    result = " CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " THEN 1000000 " +
                            "      WHEN " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase) + " THEN 900000 " +
                            "       WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 100000 " +
                            "      ELSE 0 END  + [Rank]/100";
                }

                // In the multi-term path the penalties are 10000 and come after the Strongly
                // replacement, so they survive it. SuppressCustomSign1 subtracts 10000 unless the
                // name equals the phrase or the custom sign expression is 0.
                if (rankSetting.SuppressSoldOut) {
                    result = result + " - CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " OR Product.bitSoldOut = 0 THEN 0 ELSE 10000 END";
                }

                if (rankSetting.SuppressCustomSign1) {
                    result = result + " - CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " OR " + rankSetting.CustomSign1SqlExpression + " = 0 THEN 0 ELSE 10000 END";
                }

                if (rankSetting.PreferInStore) {
                    result = result + " + CASE WHEN Product.bitNotInStore=0 THEN 10000 ELSE 0 END";
                }

                if (rankSetting.ForceInStore) {
                    result = result + " + CASE WHEN Product.bitNotInStore=0 then 100000 ELSE 0 END ";
                }

                if (rankSetting.PreferNew) {
                    result = result + " - DateDiff(day, Product.datAddedOn, GetDate())";
                }

                if (rankSetting.PreferNewStrongly) {
                    string newnessPart = " -DateDiff(day, Product.datAddedOn, GetDate()) ";
                    result = "CASE WHEN strName = " + StrToSqlValue(searchPhrase) + " THEN 1000000" +
                            " when " + sqlCleanName + " like " + StrToSqlValue(cleanSearchPhrase) + " THEN 900000" +
                            " ELSE " + newnessPart;
                    if (rankSetting.SuppressCustomSign1Strongly) {
                        result = result + " -CASE WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 100000 ELSE 0 END";
                    }
                    if (rankSetting.SuppressCustomSign1) {
                        result = result + " - CASE WHEN " + rankSetting.CustomSign1SqlExpression + " = 1 THEN 20000 ELSE 0 END";
                    }

                    result = result + " END";
                }
            }

            return result;
        }

        /// <summary>
        /// With FlatRankForName, any name containing the term scores 100000. Otherwise an exact
        /// name scores 100000, and a prefix match scores 90000 minus the name length ('shirt red'
        /// gives 89991). A word inside the name scores 80000 minus 10 times its position minus the
        /// length ('Blue shirt' gives 80000 - 60 - 10 = 79930). Anything else keeps rankField.
        /// </summary>
        private string getRankFieldByProductNameForValue(string rankField, string searchValue, FulltextRankSetting rankSetting) {
            string result = string.Empty;
            if (rankSetting.FlatRankForName)
                result = "CASE WHEN strName like " + StrToSqlValue("%" + searchValue + "%") + " THEN 100000 ELSE " + rankField + " END";
            else {
                result = "CASE WHEN strName = " + StrToSqlValue(searchValue) + " THEN 100000 " +
                    "WHEN strName like " + StrToSqlValue(searchValue + "%") + " THEN 90000 - len(strName) " +
                    "WHEN strName like " + StrToSqlValue("% " + searchValue + "%") + " then 80000-10*CharIndex(" + StrToSqlValue(searchValue) + ", strName)-Len(strName) " +
                    "ELSE " + rankField + " END";
            }

            return result;
        }

        /// <summary>
        /// Passes false as the parameter flag, unlike the phrase literals in the join builder,
        /// which follow the filter's flag.
        /// </summary>
        private static string StrToSqlValue(string item) {
            return WhereFilterValue.ToSqlValue(item, "varchar", false);
        }

        private string getCleanSearchValue(string searchValue) {
            // Removes stars and surrounding whitespace, then one outer pair of brackets, then one
            // outer pair of double quotes, in that order.
            string cleanValue = searchValue.Replace("*", "").Trim();
            if (cleanValue.StartsWith("(") && cleanValue.EndsWith(")"))
                cleanValue = cleanValue.Substring(1, cleanValue.Length - 2);
            if (cleanValue.StartsWith("\"") && cleanValue.EndsWith("\""))
                cleanValue = cleanValue.Substring(1, cleanValue.Length - 2);

            // For a FORMSOF term, the text after 'FORMSOF(' and an optional 'INFLECTIONAL,' is cut
            // at the first ') or '. For example, '(FORMSOF(INFLECTIONAL,shirt) or "shirt*")' ends
            // as 'shirt'. Without a lowercase ') or ' the value is left as it was.
            if (cleanValue.Contains("FORMSOF(")) {
                int tPos = cleanValue.IndexOf("FORMSOF(");
                string before = cleanValue.Substring(tPos + 8);
                if (before.StartsWith("INFLECTIONAL,"))
                    before = before.Substring(13);
                //najdu nejkratsi
                int oPos = before.IndexOf(") or ");
                if (oPos > 0) {
                    before = before.Substring(0, oPos);
                    cleanValue = before;
                }
            }
            return cleanValue;
        }

        private string trimBrackets(string fieldName) {
            // '[strName]' becomes 'strName'; names without both brackets pass through unchanged.
            if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
                return fieldName.Substring(1, fieldName.Length - 2);
            else
                return fieldName;
        }

        /// <summary>
        /// Replace fields selection in fulltext by one field
        /// </summary>
        /// <param name="fieldNames"></param>
        /// <returns></returns>
        private string getCommonProductTextField(string fieldNames) {
            // Works on lowercased, bracket-free names. For example,
            // '[strName],[strDescription],[strText9]' gives 'strNameDescription,strtext9', with
            // extras keeping their lowercased form. With no recognised combination the input is
            // returned unchanged.
            string[] fields = fieldNames.ToLower().Split(new char[] { ',' });

            string[] fields2 = new string[fields.Length];
            //refreshnu obecne hodnoty field namu
            for (int i = 0; i < fields.Length; i++) {
                fields2[i] = trimBrackets(fields[i]);
            }

            bool name = Array.IndexOf(fields2, "strname") >= 0;
            bool desc = Array.IndexOf(fields2, "strdescription") >= 0;
            bool enhancedDesc = Array.IndexOf(fields2, "enhanceddescription") >= 0;
            bool text1 = Array.IndexOf(fields2, "strtext1") >= 0;
            bool text2 = Array.IndexOf(fields2, "strtext2") >= 0;
            bool text3 = Array.IndexOf(fields2, "strtext3") >= 0;
            bool text4 = Array.IndexOf(fields2, "strtext4") >= 0;
            bool text5 = Array.IndexOf(fields2, "strtext5") >= 0;
            bool keywords = Array.IndexOf(fields2, "strkeywords") >= 0;

            bool hasAll = false;
            // Name, description and enhanced description plus any of strText1 to strText5 map to
            // the single column strAll. Every other listed field, keywords included, is dropped.
            if (name && desc && enhancedDesc && (text1 || text2 || text3 || text4 || text5)) hasAll = true;

            string commonPart = string.Empty;

            if (hasAll) {

                commonPart = "strAll";
                return commonPart;

            }
            else {
                int cnt = 0;
                if (name && desc && (enhancedDesc)) {
                    commonPart = "strNameDescriptionEnhancedDescription";
                    cnt = 3;
                    if (keywords) {
                        commonPart = commonPart + ",strKeywords";
                        cnt++;
                    }
                }
                else if (name && desc) {
                    commonPart = "strNameDescription";
                    cnt = 2;
                    if (keywords) {
                        commonPart = commonPart + ",strKeywords";
                        cnt++;
                    }
                }

                if (!string.IsNullOrEmpty(commonPart)) {
                    // Fields beyond the combined ones are appended, judged by count first. With 3
                    // fields and a 2-field combination, the field not among name, description,
                    // enhanced description and keywords is added.
                    if (cnt < fields2.Length) {//pokud je v hodnote field navic neco krome name a desc, pridam to
                        string[] joinFields = "strname;strdescription;enhanceddescription;strkeywords".Split(new char[] { ';' });

                        foreach (string f in fields2) {
                            bool joinField = Array.IndexOf(joinFields, f) != -1;
                            if (!joinField)
                                commonPart = commonPart + "," + f;
                        }
                    }
                    return commonPart;
                }
                else
                    return fieldNames;
            }
        }

        private static string getCatNumLikeSelect(string tabValue, FulltextRankSetting rankSetting) {
            string trimmedValue = tabValue.Replace("*", "");
            string rankField = getCatNumRankField(trimmedValue, false);
            // Stars become '%', while the rank CASE uses the value without stars, so 'AB*'
            // searches LIKE AB% and ranks an exact AB at 300000. Results come from ProductBase,
            // one row per product base.
            string result = " Select intIDProductBase, " + rankField + " from ProductBase WHERE strCatalogueNumber LIKE " + WhereFilterValue.ToSqlValue(tabValue.Replace('*', '%'), "varchar", false) + "  \n";
            return result;
        }

        private static string getEANLikeSelect(string tabValue, FulltextRankSetting rankSetting) {
            string trimmedValue = tabValue.Replace("*", "");
            string rankField = getEANRankField(trimmedValue, false, string.Empty);
            // The EAN and product number LIKE selects read Product, so a product base with several
            // matching products yields several rows. When the outer Max(Rank) grouping is present,
            // it collapses them.
            string result = " Select intIDProductBase, " + rankField + " from Product WHERE strEAN LIKE " + WhereFilterValue.ToSqlValue(tabValue.Replace('*', '%'), "varchar", false) + "  \n";
            return result;
        }

        private static string getProductNoLikeSelect(string tabValue, FulltextRankSetting rankSetting) {
            string trimmedValue = tabValue.Replace("*", "");
            string rankField = getProductNoRankField(trimmedValue, false, string.Empty);
            string result = " Select intIDProductBase, " + rankField + " from Product WHERE strProductNo LIKE " + WhereFilterValue.ToSqlValue(tabValue.Replace('*', '%'), "varchar", false) + "  \n";
            return result;
        }

        private static string getCatNumRankField(string cleanValue, bool asMax) {
            return getRankField(cleanValue, "strCatalogueNumber", asMax);
        }

        private static string getEANRankField(string cleanValue, bool asMax, string prefix) {
            string fieldName = "strEAN";
            // A prefix such as BandedProduct qualifies the column as BandedProduct.strEAN for use
            // inside the variant queries.
            if (!string.IsNullOrEmpty(prefix)) fieldName = prefix + "." + fieldName;
            return getRankField(cleanValue, fieldName, asMax);
        }

        private static string getProductNoRankField(string cleanValue, bool asMax, string prefix) {
            string fieldName = "strProductNo";
            if (!string.IsNullOrEmpty(prefix)) fieldName = prefix + "." + fieldName;
            return getRankField(cleanValue, fieldName, asMax);
        }

        private static string getRankField(string cleanValue, string fieldName, bool asMax) {
            // Builds '(case when F = <v> then 300000 when F like <v%> then 200000 else 100000 end)
            // as RANK'. With asMax, the leading 'Max' turns the bracket into a call, giving
            // 'Max(case ... end) as RANK' for GROUP BY queries.
            string rankField = "(case when " + fieldName + " = " + WhereFilterValue.ToSqlValue(cleanValue, "varchar", false) + " then 300000 \n";
            rankField = rankField + " when " + fieldName + " like " + WhereFilterValue.ToSqlValue(cleanValue + "%", "varchar", false) + " then 200000 else 100000 end) as RANK";
            if (asMax)
                rankField = "Max" + rankField;
            return rankField;
        }

        /// <summary>
        /// Returns the constraint whose Constraint text equals the definition's Name, ignoring
        /// case, or null when none matches.
        /// </summary>
        private AvailableWhereConstraint GetAvailConstraint(List<AvailableWhereConstraint> availConstrs, ConstraintDef constraintDef) {
            foreach (AvailableWhereConstraint awc in availConstrs) {
                if (awc.Constraint.ToLower() == constraintDef.Name.ToLower())
                    return awc;
            }
            return null;
        }

        /// <summary>
        /// Kind of LIKE search requested by a phrase marker: '_x_', '_x' or '*x'.
        /// </summary>
        private enum EnumLikeSearchMode {
            EXACTMATCH,
            STARTSWITH,
            CONTAINS,
        }

        /// <summary>
        /// Immutable record of one LIKE search. It holds the parameter UID, the value after marker
        /// stripping (contains mode keeps its leading '*'), the mode, and whether separators are
        /// stripped on both sides.
        /// </summary>
        private class LikeSearchParameter {
            public string ParamUID { get; private set; }

            public string Value { get; private set; }

            public EnumLikeSearchMode SearchMode { get; private set; } = EnumLikeSearchMode.STARTSWITH;

            public bool RemoveSeparators { get; private set; } = false;

            public LikeSearchParameter(string paramUID, string value, EnumLikeSearchMode searchMode, bool removeSeparators) {
                this.ParamUID = paramUID;
                this.Value = value;
                this.SearchMode = searchMode;
                this.RemoveSeparators = removeSeparators;
            }

        }


        /// <summary>
        /// Vraci SQL dotaz ze struktury IFilter + podminka CONTAINS
        /// Jedna se o vyhledavani v databazi pomoci catalog-search
        /// </summary>
        /// <returns></returns>
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, int indexFrom, int indexTo) {
            // No CONTAINS handling is added for the index-range overload; the base implementation
            // decides its output.
            return base.ToDynSql(availConstrs, useEncryption, indexFrom, indexTo);
        }

        /// <summary>
        /// Prevod logicke struktury filtru do textove podoby
        /// </summary>
        /// <returns>textovou podobu ve formatu [Operator] (filtr1, filtr2, .., podOperator(filtr1,filtr2))</returns>
        public override string ToText() {
            return base.ToText();
        }

    }
}
