/*
 * Holds one automatic grouping rule: how the grouping value is read from products, how main
 * products are matched or created, user conditions, language handling and property bindings. A
 * rule is filled from an XML node by LoadFromXml or from global settings by Load, and written back
 * by Save. CopyTo and Equals deep-copy and compare rules. Most other methods produce SQL text:
 * WHERE fragments and column expressions built from the table aliases in ProductTables. These are
 * joined by appendAndCondition, and getSqlValueField maps logical field names to aliased columns,
 * with an IsNull fallback to the default-language table for language columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using static Quaretix.InShop.BusinessLayer.CoupledProduct;
using Quaretix.DynSql;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// reprezentuje jedno z pravidel seskupování, 
    /// obsahuje nastavení hledání grupovací hodnoty podle pravidel v tomto objektu
    /// obsahuje nastavení výstupních hodnot do pole hlavního produktu (případně hlavního produktu) podle pravidel v tomto objektu
    /// </summary>
    public class GroupingRule
    {
        #region ctors
        /// <summary>
        /// Defaults: active, language code "CS" with default-language fallback, coupled products
        /// hidden, no language attributes copied, id 0. PropertyBindings and LangAttrsToCopy stay
        /// null until loaded or copied.
        /// </summary>
        public GroupingRule()
        {
            _groupingValueSetting = new GroupingValueSetting();
            _mainSetting = new MainSetting();
            UseDefLanguage = true;
            LanguageCode = "CS";
            CopyLangAttrsFromMainToCoupled = false;
            HideCoupled = true;
            IDGroupingRule = 0;
            _groupingConditions = new GroupingConditions();
        }

        /// <summary>
        /// Runs the default constructor first so the nested settings objects exist before CopyTo
        /// fills them in.
        /// </summary>
        public GroupingRule(GroupingRule source) : this()
        {
            source.CopyTo(this);
        }
        #endregion


        #region Getters, Setters
        /// <summary>
        /// specifikuje název grupovacího pole na kterém bude nastaven příznak 'coupled' (nepovinné)
        /// </summary>                
        public string SetFlagToCoupled
        {
            get { return _setFlagToCoupled; }
            set { _setFlagToCoupled = value; }
        }
        /// <summary>
        /// Indikuje, zda je pravidlo aktivní (zda se dle tohoto pravidla provádí seskupování)
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        /// <summary>
        /// Indikuje, je-li povoleno vytvoření nového hlavního produktu
        /// </summary>
        public bool CreateMainProductEnabled
        {
            get { return _createMainProductEnabled; }
            set { _createMainProductEnabled = value; }
        }

        public GroupingConditions GroupingConditions
        {
            get { return _groupingConditions; }
            set { _groupingConditions = value; }
        }

        /// <summary>
        /// Null until LoadFromXml or Load replaces it with a list; GetGroupingParameters returns
        /// null for a null list instead of an empty array.
        /// </summary>
        public List<PropertyValueBinding> PropertyBindings
        { get; set; }

        public string LanguageCode
        { get; set; }
        public bool UseDefLanguage
        { get; set; }

        public int IDGroupingRule { get; set; }
        /// <summary>
        /// Created once in the constructor; CopyTo and the load methods fill this object in place
        /// rather than replacing it.
        /// </summary>
        public GroupingValueSetting GroupingValue { get { return _groupingValueSetting; } }
        public MainSetting MainSetting { get { return _mainSetting; } }
        public EnumCoupledSignficance CoupledSignificance 
        {
            get { return _coupledSignificance; }
            set { _coupledSignificance = value; }
        }
        public bool CopyLangAttrsFromMainToCoupled
        { get; set; }
        public List<string> LangAttrsToCopy
        { get; set; }

        public bool HideCoupled
        {   get; set;      }
        #endregion
        #region Methods
        /// <summary>
        /// naplní atributy druhého objektu hodnotami z aktuálního objektu
        /// </summary>
        /// <param name="target"></param>
        public void CopyTo(GroupingRule target)
        {
            // Name and IDGroupingRule are not copied to the target.
            target._setFlagToCoupled = _setFlagToCoupled;
            target.UseDefLanguage = UseDefLanguage;
            target.LanguageCode = LanguageCode;

            // Nested settings are copied into the target's existing objects, so the two rules
            // never share a settings instance.
            _groupingValueSetting.CopyTo(target._groupingValueSetting);
            target.CreateMainProductEnabled = CreateMainProductEnabled;
            target.Active = Active;
            target._coupledSignificance = _coupledSignificance;
            target.CopyLangAttrsFromMainToCoupled = CopyLangAttrsFromMainToCoupled;
            target.HideCoupled = HideCoupled;
            // The target always gets a fresh list, so a null source list becomes an empty one.
            // EqualsLangAttrs treats null and empty as equal, so the copy still compares equal.
            target.LangAttrsToCopy = new List<string>();
            if (LangAttrsToCopy != null)
            {
                target.LangAttrsToCopy.AddRange(LangAttrsToCopy);
            }

            _mainSetting.CopyTo(target._mainSetting);
            _groupingConditions.CopyTo(target._groupingConditions);

            // A null list stays null; otherwise each binding is cloned through its CopyTo into a
            // new PropertyValueBinding, so the two lists share no binding objects.
            if (PropertyBindings == null)
                target.PropertyBindings = null;
            else
            {
                target.PropertyBindings = new List<PropertyValueBinding>();
                for (int i = 0; i < PropertyBindings.Count; i++)
                {
                    PropertyValueBinding pb = new PropertyValueBinding();
                    PropertyBindings[i].CopyTo(pb);
                    target.PropertyBindings.Add(pb);
                }
            }
        }
        /// <summary>
        /// porovnává, zda se hodnoty aktuálního objektu jsou shodné s druhým objektem
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool Equals(GroupingRule target)
        {
            // Compares field by field, and the && chain stops at the first mismatch. HideCoupled,
            // Name and IDGroupingRule are not part of the comparison.
            bool retVal = target.UseDefLanguage == this.UseDefLanguage;
            retVal = retVal && target._setFlagToCoupled == this._setFlagToCoupled;
            retVal = retVal && target._coupledSignificance == this._coupledSignificance;
            retVal = retVal && target.LanguageCode == this.LanguageCode;
            retVal = retVal && GroupingValueSetting.Equals(this._groupingValueSetting, target._groupingValueSetting);
            retVal = retVal && target.CreateMainProductEnabled == this.CreateMainProductEnabled;
            retVal = retVal && target.Active == this.Active;
            retVal = retVal && target.CopyLangAttrsFromMainToCoupled == this.CopyLangAttrsFromMainToCoupled;
            retVal = retVal && EqualsLangAttrs(this.LangAttrsToCopy, target.LangAttrsToCopy);
            retVal = retVal && MainSetting.Equals(this._mainSetting, target._mainSetting);
            retVal = retVal && GroupingConditionTree.Equals(this._groupingConditions, target._groupingConditions);
            retVal = retVal && EqualsPropertyBindings(this.PropertyBindings, target.PropertyBindings);
            return retVal;
        }

        /// <summary>
        /// A null list and an empty list count as equal; otherwise order and case matter. Example:
        /// null vs [] gives true, and ["A","B"] vs ["B","A"] gives false.
        /// </summary>
        private bool EqualsLangAttrs(List<string> list1, List<string> list2)
        {
            if (list1 == null && list2 == null)
                return true;
            else if (list1 != null && list1.Count == 0 && list2 == null)
                return true;
            else if (list2 != null && list2.Count == 0 && list1 == null)
                return true;
            else if (list1 == null || list2 == null)
                return false;

            if (list1.Count != list2.Count)
                return false;

            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i] != list2[i]) return false;
            }

            return true;
        }

        /// <summary>
        /// Same null/empty rule as EqualsLangAttrs; the bindings are then compared pairwise in
        /// order with PropertyValueBinding.Equals.
        /// </summary>
        private bool EqualsPropertyBindings(List<PropertyValueBinding> list1, List<PropertyValueBinding> list2)
        {
            if (list1 == null && list2 == null)
                return true;
            else if (list1 != null && list1.Count == 0 && list2 == null)
                return true;
            else if (list2 != null && list2.Count == 0 && list1 == null)
                return true;
            else if (list1 == null || list2 == null)
                return false;

            if (list1.Count != list2.Count)
                return false;

            PropertyValueBinding pb1, pb2;
            for (int i = 0; i < list1.Count; i++)
            {
                pb1 = list1[i];
                pb2 = list2[i];
                if (!pb1.Equals(pb2))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Each scalar value passes its current value as the fallback, so a node that omits an
        /// element leaves that setting alone. The bindings list is the exception, as it is always
        /// rebuilt. Always returns true.
        /// </summary>
        public bool LoadFromXml(XmlNode node)
        {
            // The active flag is read from an attribute; every other setting comes from a child
            // element.
            _active = Functions.asBool(Functions.getNodeValue(node, "@active"), _active);

            _createMainProductEnabled = Functions.asBool(Functions.getNodeValue(node, "CreateMainProductEnabled"), _createMainProductEnabled);

            _coupledSignificance = Functions.asEnum<EnumCoupledSignficance>(Functions.getNodeValue(node, "CoupledSignificance"), _coupledSignificance);
            LanguageCode = Functions.getNodeValue(node, "LanguageCode", LanguageCode);
            UseDefLanguage = Functions.asBoolXmlNode(node, "UseDefLanguage", UseDefLanguage);
                    
            XmlNode nsValue = node.SelectSingleNode("GroupingValue");
            if (nsValue != null) _groupingValueSetting.LoadFromXml(nsValue);
            XmlNode ms = node.SelectSingleNode("MainSetting");
            if (ms != null) _mainSetting.LoadFromXml(ms);

            // When main-product creation is enabled and no main grouping field is configured,
            // CatalogueNumber is used. This runs after MainSetting is loaded so that an explicit
            // field in the XML wins.
            if(_createMainProductEnabled)
            {
                if (this.MainSetting.GroupingValueField == null || string.IsNullOrEmpty(this.MainSetting.GroupingValueField.ValueField))
                {
                    this.MainSetting.GroupingValueField = new FieldValueSetting("CatalogueNumber");
                }
            }
            
            CopyLangAttrsFromMainToCoupled = Functions.asBoolXmlNode(node, "CopyLangAttrsFromMainToCoupled", CopyLangAttrsFromMainToCoupled);
            // The list is parsed only when copying is enabled, as semicolon-separated names:
            // "Name;Text1" gives ["Name","Text1"]. When copying is disabled or the stored value is
            // empty, the existing list is left as it is.
            if (CopyLangAttrsFromMainToCoupled)
            {                
                string storedValue = Functions.getNodeValue(node, "LangAttrsToCopy", string.Empty);
                if (!string.IsNullOrEmpty(storedValue))
                {
                    LangAttrsToCopy = storedValue.Split(';').ToList<string>();    
                }
            }             

            HideCoupled = Functions.asBoolXmlNode(node, "HideCoupled", HideCoupled);            
            _setFlagToCoupled = Functions.getNodeValue(node, "SetFlagToCoupled", _setFlagToCoupled);         

            XmlNode nConditions = node.SelectSingleNode("Conditions");
            if (nConditions != null)
            {
                _groupingConditions.LoadFromXml(nConditions);
            }

            // Bindings are rebuilt from scratch; both PropertyBinding and Binding elements under
            // PropertyBindings are accepted. Any binding whose LoadFromXml returns false is
            // dropped.
            PropertyBindings = new List<PropertyValueBinding>();     
            XmlNodeList nlBindings = node.SelectNodes("PropertyBindings/PropertyBinding|PropertyBindings/Binding");
            PropertyValueBinding bind;
            foreach (XmlNode nBinding in nlBindings)
            {
                bind = new PropertyValueBinding();
                if (bind.LoadFromXml(nBinding))
                    PropertyBindings.Add(bind);
            }

            return true;
        }
        internal string getSqlGroupingValueField(ProductTables productTables)
        {
            Type valueType;
            return getSqlGroupingValueField(productTables, out valueType);
        }

        /// <summary>
        /// Delegates to the grouping value setting, passing this rule's UseDefLanguage so language
        /// columns get the default-language fallback.
        /// </summary>
        internal string getSqlGroupingValueField(ProductTables productTables, out Type valueType)
        {            
            return GroupingValue.getSqlValueField(productTables, UseDefLanguage, out valueType);
        }
        
        /// <summary>
        /// Builds the WHERE filter that keeps only products with a usable grouping value. For
        /// strings with partial extraction, length and character checks make sure the configured
        /// start and end positions exist in the full column. String values must always be
        /// non-empty. Double values must be non-null and differ from Int32.MinValue, and other
        /// types must be non-null. Each check is added through appendAndCondition with its own SQL
        /// comment.
        /// </summary>
        internal string getSqlGroupingValueFieldCondition(ProductTables productTables)
        {            
            Type valueType;
            string fieldName = getSqlGroupingValueField(productTables, out valueType);
            string condition = string.Empty;

            // fieldName is the extracted-value expression, while sqlFullFieldName is the whole
            // source column used for the length and position checks. Both are wrapped in
            // IsNull(...,'') so a NULL counts as an empty string.
            if (valueType == typeof(string))
            {
                fieldName = "IsNull(" + fieldName + ", '')";
                string sqlFullFieldName = getSqlValueField(_groupingValueSetting.GroupingValueField, productTables, UseDefLanguage);
                sqlFullFieldName = "IsNull(" + sqlFullFieldName + ", '')";
                if (_groupingValueSetting.Partial)
                {
                    string cond;
                    if (_groupingValueSetting.StartingPosition.positionType == PositionTypeEnum.Fixed)
                    {
                        // A start position of 1 needs no check. Start 3 adds "Len(x) > 3", so the
                        // value has characters beyond position 3.
                        if (_groupingValueSetting.StartingPosition.fixedPosition > 1)
                        {
                            cond = "Len(" + sqlFullFieldName + ") > " + _groupingValueSetting.StartingPosition.fixedPosition;
                            condition = appendAndCondition(condition, cond, "pole je delsi nez je pocatecni pozice");
                        }

                        if (_groupingValueSetting.ByLength)
                        {
                            // Example: start 3 and length 4 give MaxPos = 4 + 3 - 1 = 6, so
                            // "Len(x) >= 6" guarantees positions 3 to 6 exist.
                            int MaxPos = _groupingValueSetting.Length;
                            MaxPos += _groupingValueSetting.StartingPosition.fixedPosition - 1;
                            cond = "Len(" + sqlFullFieldName + ") >= " + MaxPos;
                            condition = appendAndCondition(condition, cond, "pole je alespon tak dlouhe, jako je pozadovana delka + pocatecni pozice");
                        }
                        else if (_groupingValueSetting.EndingPosition.positionType == PositionTypeEnum.Fixed)
                        {
                            // A fixed end needs the column to reach it: end 8 adds "Len(x) >= 8".
                            cond = "Len(" + sqlFullFieldName + ") >= " + _groupingValueSetting.EndingPosition.fixedPosition;
                            condition = appendAndCondition(condition, cond, "pole je alespon tak dlouhe, jako je koncova pozice");
                        }
                        else if (_groupingValueSetting.EndingPosition.positionType != PositionTypeEnum.End)
                        {
                            // Single quotes in the character are doubled so it stays a valid SQL
                            // string literal.
                            cond = "CHARINDEX('" + _groupingValueSetting.EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ") > 0";
                            condition = appendAndCondition(condition, cond, "obsahuje koncovy znak");

                            if (_groupingValueSetting.StartingPosition.fixedPosition > 1)
                            {
                                // With a start above 1, the end character must also be found when
                                // CHARINDEX starts searching at the start position.
                                cond = "CHARINDEX('" + _groupingValueSetting.EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ", " + _groupingValueSetting.StartingPosition.fixedPosition + ") > 0";
                                condition = appendAndCondition(condition, cond, "koncovy znak je za pocatecni pozici");
                            }
                        }
                    }
                    else if (_groupingValueSetting.StartingPosition.positionType == PositionTypeEnum.FirstChar ||
                            _groupingValueSetting.StartingPosition.positionType == PositionTypeEnum.LastChar)
                    {
                        // A character-based start requires the start character to occur in the
                        // column at all.
                        cond = "CHARINDEX('" + _groupingValueSetting.StartingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ") > 0 ";
                        condition = appendAndCondition(condition, cond, "obsahuje pocatecni znak");

                        // For FirstChar the start is the first occurrence. For LastChar it is
                        // counted from the reversed string: for "AB-CD-EF" and '-', LEN 8 minus
                        // CHARINDEX 3 in "FE-DC-BA" plus 1 gives 6, the last dash.
                        string sqlStartPos = "CHARINDEX('" + _groupingValueSetting.StartingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ")";

                        if (_groupingValueSetting.StartingPosition.positionType == PositionTypeEnum.LastChar)
                        {
                            sqlStartPos = "LEN(" + sqlFullFieldName + ") - CHARINDEX('" + _groupingValueSetting.StartingPosition.specificChar.Replace("'", "''") + "', reverse(" + sqlFullFieldName + "))+1";
                        }

                        // Example: with length 4 the column needs at least 4 characters, and on a
                        // 10-character value the start position must be below 10 - 4 = 6.
                        if (_groupingValueSetting.ByLength)
                        {
                            int length = _groupingValueSetting.Length;
                            cond = "Len(" + sqlFullFieldName + ") >= " + length;
                            condition = appendAndCondition(condition, cond, "delka pole je alespon takova, jako je pozadovana delka");

                            cond = "(" + sqlStartPos + ") < Len(" + sqlFullFieldName + ") - " +
                                    length;
                            condition = appendAndCondition(condition, cond, "pocatecni znak se nachazi pred koncem pole o pozadovanou delku");
                        }
                        else if (_groupingValueSetting.EndingPosition.positionType == PositionTypeEnum.Fixed)
                        {
                            // A fixed end needs the column to reach the end position, and the
                            // start character must sit before that position.
                            cond = "Len(" + sqlFullFieldName + ") >= " + _groupingValueSetting.EndingPosition.fixedPosition;
                            condition = appendAndCondition(condition, cond, "delka pole je alespon takova, jako je koncova pozice");

                            cond = "(" + sqlStartPos + ") < " + _groupingValueSetting.EndingPosition.fixedPosition;
                            condition = appendAndCondition(condition, cond, "pocatecni znak se nachazi pred koncovou pozici");
                        }
                        else if (_groupingValueSetting.EndingPosition.positionType == PositionTypeEnum.FirstChar ||
                                _groupingValueSetting.EndingPosition.positionType == PositionTypeEnum.LastChar)
                        {
                            // A character-based end requires the end character to be present, and
                            // an occurrence searched from the start position must lie after it. In
                            // "AB-CD_EF" with start '-' at 3, '_' is found at 6 > 3.
                            cond = "CHARINDEX('" + _groupingValueSetting.EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ") > 0";
                            condition = appendAndCondition(condition, cond, "obsahuje koncovy znak");

                            cond = "CHARINDEX('" + _groupingValueSetting.EndingPosition.specificChar.Replace("'", "''") + "', " + sqlFullFieldName + ", " + sqlStartPos + ") > " + sqlStartPos;
                            condition = appendAndCondition(condition, cond, "koncovy znak je za pocatecnim znakem");
                        }
                    }
                }

                // Added last, for every string value whether partial or not, so an empty extracted
                // value never groups.
                condition = appendAndCondition(condition, fieldName + " > ''", "grupovana hodnota nesmi byt prazdna");
            }
            else if (valueType == typeof(Double))
            {
                // Int32.MinValue is concatenated as the literal -2147483648.
                condition = appendAndCondition(condition, fieldName + " is not null and " + fieldName + " <> " + Int32.MinValue, "grouping value cannot be empty");
            }
            else
            {
                condition = appendAndCondition(condition, fieldName + " is not null ", "grouping value cannot be empty");
            }

            return condition;
        }        

        /// <summary>
        /// vrací výraz pro zjištění hodnoty zadaného pole v SQL dotazu (prefixovaný aliasem tabulky)
        /// </summary>
        /// <param name="fieldName">Název pole</param>
        /// <param name="productTables">vlastnost ProductTables instance třídy QueryBuilder, která specifikuje hodnotu aliasu DB tabulek pro vytvoření názvu pole</param>
        /// <param name="useDefLanguage">indikuje zda se má pouzit jazyk podle vlastnosti LanguageCode</param>
        /// <returns>výraz pole pro SQL dotaz</returns>
        internal static string getSqlValueField(string fieldName, ProductTables productTables, bool useDefLanguage)
        {
            bool isLangAttr;
            Type valueType;
            return getSqlValueField(fieldName, productTables, useDefLanguage, out isLangAttr, out valueType);
        }

        /// <summary>
        /// Resolves a logical field name to an aliased column expression and reports whether it is
        /// a language column and which .NET type it holds. Names joined by '+' are resolved part by
        /// part and wrapped in CONCAT. For example, "CatalogueNumber+Name" becomes
        /// CONCAT(&lt;base&gt;.strCatalogueNumber, &lt;name expression&gt;), and the out values
        /// then describe the last part.
        /// </summary>
        internal static string getSqlValueField(string fieldName, ProductTables productTables, bool useDefLanguage, out bool isLangAttr, out Type valueType)
        {
            string tableName;
            string defLanguageTableName;
            string upperName;

            if (fieldName.Contains('+'))
            {
                string fieldFullExpression = string.Empty;
                string[] parts = fieldName.Split('+');
                isLangAttr = true;
                valueType = typeof(string);
                foreach (string part in parts)
                {
                    string partField = getSqlValueField(part, productTables, useDefLanguage, out isLangAttr, out valueType);
                    if (!string.IsNullOrEmpty(fieldFullExpression))
                        fieldFullExpression += ", ";
                    fieldFullExpression += partField;
                }

                if (!string.IsNullOrEmpty(fieldFullExpression))
                    fieldFullExpression = "CONCAT(" + fieldFullExpression + ")";

                return fieldFullExpression;
            }
            else
            {
                tableName = string.Empty;
                defLanguageTableName = productTables.DefLangAttrs;
                // Names are matched case-insensitively through ToUpper. An unrecognised name gets
                // no table alias, keeps its text and is typed as string.
                upperName = fieldName.ToUpper();
                isLangAttr = false;
                valueType = typeof(string);

                if (upperName == "CATALOGUENUMBER")
                {
                    tableName = productTables.ProductBase;
                    fieldName = "strCatalogueNumber";
                    valueType = typeof(string);
                }
                else if (upperName == "TEXTID")
                {
                    tableName = productTables.ISObject;
                    fieldName = "strTextID";
                    valueType = typeof(string);
                }
                else if (upperName == "UNIQUEID" || upperName == "EXTERNALID")
                {
                    tableName = productTables.ISObject;
                    fieldName = "strExternalID";
                    valueType = typeof(string);
                }
                else if (upperName == "NAME")
                {
                    tableName = productTables.LangAttrs;
                    fieldName = "strName";
                    isLangAttr = true;
                    valueType = typeof(string);
                }
                else if (upperName.StartsWith("TEXT"))
                {
                    // Text names map to "str" plus the upper-cased name on the language table:
                    // "Text1" becomes "strTEXT1".
                    tableName = productTables.LangAttrs;
                    fieldName = "str" + upperName.Replace("+", "+" + tableName + ".str");

                    if (fieldName.Contains('+'))
                        fieldName = fieldName.Replace("+", "+" + tableName + ".str");

                    isLangAttr = true;
                    valueType = typeof(string);
                }
                else if (upperName.StartsWith("NUMBER"))
                {
                    // Number names map to a Double column: "Number2" becomes "numNUMBER2" on the
                    // product base alias.
                    tableName = productTables.ProductBase;
                    fieldName = "num" + upperName;
                    valueType = typeof(Double);
                }
                else if (upperName.StartsWith("SIGN") ||
                        upperName == "TIP" ||
                        upperName == "ACTION" ||
                        upperName == "SALE" ||
                        upperName == "NEWBIE" ||
                        upperName == "PREPARING" ||
                        upperName == "AGHIDDEN" ||
                        upperName == "FORBIDDEN" ||
                        upperName == "SALEFORBIDDEN")
                {
                    // Flag names map to Boolean "bit" columns on the product alias, such as "Sale"
                    // to "bitSALE".
                    tableName = productTables.Product;
                    fieldName = "bit" + upperName;
                    valueType = typeof(Boolean);
                }
                else if (upperName == "EAN" || upperName == "PRODUCTNO")
                {
                    // EAN and ProductNo live on the product alias but are marked as language
                    // attributes, so they also get the default-language fallback below.
                    tableName = productTables.Product;
                    fieldName = "str" + upperName;
                    isLangAttr = true;
                    valueType = typeof(string);
                }

                if (!string.IsNullOrEmpty(tableName))
                {
                    // Appends the dot only when missing, so an alias "pb" and an alias "pb." both
                    // yield "pb.strName".
                    if (!tableName.EndsWith(".")) tableName += ".";
                }
                if (isLangAttr && !string.IsNullOrEmpty(defLanguageTableName))
                {
                    if (!defLanguageTableName.EndsWith(".")) defLanguageTableName += ".";
                }

                // Language columns read the current language first and fall back to the
                // default-language row when that value is NULL. Example: IsNull(la.strName,
                // dla.strName).
                if (isLangAttr && useDefLanguage)
                    return "IsNull(" + tableName + fieldName + ", " + defLanguageTableName + fieldName + ")";
                else
                    return tableName + fieldName;
            }
        }

        /// <summary>
        /// Joins conditions with a tab-indented AND and wraps each in parentheses. An optional
        /// remark becomes an SQL "--" line comment, and every piece ends with a newline so the
        /// comment cannot swallow the next AND. An empty condition returns the input unchanged.
        /// Example: "" plus "a=1" gives "(a=1)   -- r \n", and adding "b=2" gives that text
        /// followed by "\t\t AND (b=2)".
        /// </summary>
        private static string appendAndCondition(string fullExpression, string condition, string remark)
        {
            string retVal = fullExpression;
            if (!string.IsNullOrEmpty(retVal) && !string.IsNullOrEmpty(condition))
                retVal += "\t\t AND ";

            if (!string.IsNullOrEmpty(condition))
            {
                retVal = retVal + "(" + condition + ")";
                if (!string.IsNullOrEmpty(remark))
                    retVal = retVal + "   -- " + remark;
                retVal += " \n";
            }
            return retVal;
        }

        /// <summary>
        /// vytvoří string s podmínkou pro filtraci výsledků SQL dotazu pro první fázi seskupování
        /// </summary>
        /// <param name="productTables">>QueryBuilder: vlastnost ProductTables instance třídy QueryBuilder, která specifikuje hodnotu aliasu DB tabulek při vytvoření podmínky</param>
        /// <returns></returns>
        internal string getSqlGroupingWhereCondition(ProductTables productTables)
        {
            string retVal = string.Empty;
            string valueField = getSqlGroupingValueFieldCondition(productTables);
            retVal = valueField;

            // When the rule both matches main products and may create them, Type 4 products are
            // excluded from the grouping side. These are the rows getSqlMainWhereCondition selects
            // as autocreated main products.
            if (this.MainSetting.IsMainProduct && CreateMainProductEnabled)
            {
                retVal = appendAndCondition(retVal, "IsNull(" + productTables.ProductBase + ".Type,0) <> 4", "not autocreated main products");
            }

            if(_groupingConditions != null)
            {
                // User-defined conditions are appended; an empty condition string adds nothing
                // through appendAndCondition.
                string groupingCondition = _groupingConditions.getSqlCondition(productTables, UseDefLanguage);                
                retVal = appendAndCondition(retVal, groupingCondition, "user defined grouping conditions");
            }

            return retVal;
        }

        internal string getSqlMainWhereCondition(ProductTables productTables)
        {
            // Builds the filter for candidate main products from three parts: user conditions when
            // enabled, Type = 4 when new main products may be created, and the main grouping
            // field's own condition.
            string retVal = string.Empty;

            if (this.MainSetting.UseConditions && this.MainSetting.Conditions != null)
            {
                string conditionStringExpression = this.MainSetting.Conditions.getSqlCondition(productTables, UseDefLanguage);
                retVal = appendAndCondition(retVal, conditionStringExpression, "user defined main product conditions");
            }

            if (this.MainSetting.NewMainSetting != null && CreateMainProductEnabled)
            {
                string newMainCondition = productTables.ProductBase + ".Type = 4";
                retVal = appendAndCondition(retVal, newMainCondition, "autocreated main product");
            }

            string groupingValueFieldCond = _mainSetting.GroupingValueField.getSqlValueFieldCondition(productTables, UseDefLanguage);
            if (!string.IsNullOrEmpty(groupingValueFieldCond))
                retVal = appendAndCondition(retVal, groupingValueFieldCond, "condition on grouping value field");

            return retVal;
        }

        internal string getSqlMainGroupingField(ProductTables productTables, bool addCatNumPrefix)
        {
            Type valueType;
            // Returns the main product's grouping column expression. When asked, a configured
            // catalogue-number prefix is prepended as a quoted literal: prefix "M-" gives "'M-'+"
            // followed by the expression.
            string sql = _mainSetting.GroupingValueField.getSqlValueField(productTables, UseDefLanguage, out valueType);

            if (addCatNumPrefix)
            {
                if (_mainSetting.NewMainSetting != null
                    && _mainSetting.GroupingValueField.IsCatalogueNumber
                    && _mainSetting.NewMainSetting.UseCatalogueNumberPrefix
                    && !string.IsNullOrEmpty(_mainSetting.NewMainSetting.CatalogueNumberPrefix))
                    sql = "'" + _mainSetting.NewMainSetting.CatalogueNumberPrefix.Replace("'", "''") + "'+" + sql;
            }

            return sql;
        }

        #endregion

        #region private atributes
        private bool _active = true;
        private bool _createMainProductEnabled = false;
        private string _setFlagToCoupled;
        private GroupingValueSetting _groupingValueSetting;
        private MainSetting _mainSetting;
        /// <summary>
        /// By default a coupling is significant for purchase, sale and web together.
        /// </summary>
        private EnumCoupledSignficance _coupledSignificance = EnumCoupledSignficance.Purchase | EnumCoupledSignficance.Sale | EnumCoupledSignficance.Web; 
        private GroupingConditions _groupingConditions;
        
        public string Name
        { get; set; }
        #endregion

        #region InShopOEM
        /// <summary>
        /// Settings-store counterpart of LoadFromXml, reading keys directly from the subsection.
        /// Nested settings use the prefixes "GValue", "Main" and "Conds", the same ones Save
        /// writes.
        /// </summary>
        internal void Load(GlobalSettSubSection subSection)
        {
            Name = subSection.GetSettValue("Name") as string;
            _active = Functions.asBool( subSection.GetSettValue("active"), _active);

            _createMainProductEnabled = Functions.asBool(subSection.GetSettValue("CreateMainProductEnabled"), _createMainProductEnabled);

            _coupledSignificance = Functions.asEnum<EnumCoupledSignficance>(subSection.GetSettValue("CoupledSignificance") as string, _coupledSignificance);
            LanguageCode = subSection.GetSettValue("LanguageCode", LanguageCode) as string;
            UseDefLanguage = Functions.asBool(subSection.GetSettValue("UseDefLanguage"), UseDefLanguage);

            if (_groupingValueSetting == null)
                _groupingValueSetting = new GroupingValueSetting();
            
            _groupingValueSetting.Load(subSection, "GValue");
            
            _mainSetting.Load(subSection, "Main");        

            if (_createMainProductEnabled)
            {
                // The CatalogueNumber default is applied after MainSetting is loaded; on this path
                // it is also set to non-partial.
                if (this.MainSetting.GroupingValueField == null || string.IsNullOrEmpty(this.MainSetting.GroupingValueField.ValueField))
                {
                    this.MainSetting.GroupingValueField = new FieldValueSetting("CatalogueNumber");
                    this.MainSetting.GroupingValueField.Partial = false;
                }
            }

            CopyLangAttrsFromMainToCoupled = Functions.asBool(subSection.GetSettValue("CopyLangAttrsFromMainToCoupled"), CopyLangAttrsFromMainToCoupled);
            if (CopyLangAttrsFromMainToCoupled)
            {
                string storedValue = subSection.GetSettValue("LangAttrsToCopy", string.Empty) as string;
                if (!string.IsNullOrEmpty(storedValue))
                {
                    LangAttrsToCopy = storedValue.Split(';').ToList<string>();
                }
            }

            HideCoupled = Functions.asBool(subSection.GetSettValue("HideCoupled"), HideCoupled);

            object value = subSection.GetSettValue("SetFlagToCoupled");
            // The stored flag-field name replaces the current one only when the stored value is a
            // string.
            if (value != null && value is string) _setFlagToCoupled = value.ToString();

            _groupingConditions.Load(subSection, "Conds");

            PropertyBindings = new List<PropertyValueBinding>();
            
            // Bindings live in sibling subsections named "<code>_PropertyBinding.1", ".2" and so
            // on. Reading stops at the first missing index, so the numbering must be contiguous. A
            // binding whose Load returns false is skipped.
            int i = 0;
            while (true)
            {
                i++;
                GlobalSettSubSection pb = subSection.GlobalSettSection.FindSubSection(subSection.SubSectionCode + "_PropertyBinding." + i);
                if (pb == null) break;

                PropertyValueBinding bind = new PropertyValueBinding();
                if (bind.Load(pb)) PropertyBindings.Add(bind);
            }
        }

        /// <summary>
        /// Writes the same keys Load reads. LangAttrsToCopy is written only when copying is
        /// enabled, and a null list is stored as an empty string.
        /// </summary>
        internal void Save(GlobalSettSubSection subSection)
        {
            subSection.SettGlobalValue("Name", Name, true);
            subSection.SettGlobalValue("active", _active, true);
            subSection.SettGlobalValue("CreateMainProductEnabled", _createMainProductEnabled, true);

            subSection.SettGlobalValue("LanguageCode", LanguageCode, true);
            subSection.SettGlobalValue("UseDefLanguage", UseDefLanguage, true);
            subSection.SettGlobalValue("SetFlagToCoupled", SetFlagToCoupled, true);
            subSection.SettGlobalValue("CoupledSignificance", _coupledSignificance.ToString(), true);

            _groupingValueSetting.Save(subSection, "GValue");
            _mainSetting.Save(subSection, "Main");
            subSection.SettGlobalValue("CopyLangAttrsFromMainToCoupled", CopyLangAttrsFromMainToCoupled, true);
            if (CopyLangAttrsFromMainToCoupled)
            {
                string storedValue = string.Join(";", LangAttrsToCopy ?? new List<string>());
                subSection.SettGlobalValue("LangAttrsToCopy", storedValue, true);
            }
            subSection.SettGlobalValue("HideCoupled", HideCoupled, true);

            _groupingConditions.Save(subSection, "Conds");

            GlobalSettSubSection pb;

            if (PropertyBindings != null)
            {
                // Binding i is written to subsection "<code>_PropertyBinding.<i+1>", reusing an
                // existing subsection or adding a new one, which keeps the contiguous numbering
                // Load expects.
                for (int i = 0; i < PropertyBindings.Count; i++)
                {
                    int idx = i + 1;
                    string section = subSection.SubSectionCode + "_PropertyBinding." + idx;
                    pb = subSection.GlobalSettSection.FindSubSection(section);
                    if (pb == null)
                    {
                        pb = subSection.GlobalSettSection.AddNewSubSection();
                        pb.SubSectionCode = section;
                    }

                    PropertyValueBinding bind = PropertyBindings[i];
                    bind.Save(pb);
                }
            }
        }
        #endregion

        internal string getSqlFullGroupingValueField(ProductTables productTables, out Type valueType)
        {
            // Unlike getSqlGroupingValueField, this asks for the full value field expression.
            return GroupingValue.getSqlFullValueField(productTables, UseDefLanguage, out valueType);
        }

        /// <summary>
        /// Resolves each binding's property definition to a property id. A UniqueID is looked up
        /// directly, a Name is matched against GetProperties(true) and a TextID against
        /// GetProperties(false), with the first match winning. Definitions that resolve to nothing
        /// are skipped, so the array can be shorter than the bindings list.
        /// </summary>
        internal int[] GetGroupingParameters(BusinessCore businessCore)
        {
            if (this.PropertyBindings != null)
            {
                List<int> retVal = new List<int>();
           
                foreach (PropertyValueBinding pb in this.PropertyBindings)
                {
                    PropertyCollection properties = null;
                    Property p = null;
                    if (pb.PropertyDefinition != null)
                    {
                        
                        switch (pb.PropertyDefinition.IdentType)
                        {
                            case PropertyIdentTypeEnum.UniqueID:                                
                                p = businessCore.GetProperty(pb.PropertyDefinition.PropertyIdent);
                                if (p != null)
                                    retVal.Add(p.IDProperty);
                                break;
                            case PropertyIdentTypeEnum.Name:
                                properties = businessCore.GetProperties(true);
                                for (int i = 0; i < properties.Count; i++)
                                {
                                    p = properties[i];
                                    if (p.Name == pb.PropertyDefinition.PropertyIdent)
                                    {
                                        retVal.Add(p.IDProperty);
                                        break;
                                    }
                                }
                                break;
                            case PropertyIdentTypeEnum.TextID:
                                properties = businessCore.GetProperties(false);
                                for (int i = 0; i < properties.Count; i++)
                                {
                                    p = properties[i];
                                    if (p.TextID == pb.PropertyDefinition.PropertyIdent)
                                    {
                                        retVal.Add(p.IDProperty);
                                        break;
                                    }
                                }                               
                                break;
                        }
                    }
                }

                return retVal.ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same test as getSqlMainGroupingField but returns only the quoted prefix and
        /// '+', or an empty string. Example: prefix "O'K" gives "'O''K'+".
        /// </summary>
        internal string getSqlMainGroupingFieldPrefix()
        {
            if (this.MainSetting.NewMainSetting != null
                && this.MainSetting.GroupingValueField.IsCatalogueNumber
                && this.MainSetting.NewMainSetting.UseCatalogueNumberPrefix
                && !string.IsNullOrEmpty(this.MainSetting.NewMainSetting.CatalogueNumberPrefix))
            {
                return "'" + this.MainSetting.NewMainSetting.CatalogueNumberPrefix.Replace("'", "''") + "'+";
            }
            else
                return string.Empty;
        }
    }
}
