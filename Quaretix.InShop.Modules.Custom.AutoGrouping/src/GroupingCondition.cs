/*
 * Models a product grouping filter as a tree of conditions and turns it into a SQL WHERE fragment.
 * GroupingConditionTree nodes join their children with AND, OR or NOT, and GroupingCondition
 * leaves compare one field expression, built by FieldValueSetting, with a test value through a
 * named operator. The same tree can be read from XML, saved to and restored from a flat
 * GlobalSettSubSection key list, deep-copied and compared structurally, with createNode mapping
 * node names to classes on these paths. GroupingConditions is the root and rejects NOT, while
 * ProductTables and PropertyTables carry table names handed to the SQL builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Quaretix.InShop.BusinessLayer;
using System.Xml;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// Basic (abstract) condition item
    /// Can be loaded and saved from/to xml structure
    /// Can be saved and loaded to global settings structure
    /// </summary>
    public abstract class GroupingConditionItem
    {
        /// <summary>
        /// The base default is an empty fragment, which GroupingConditionTree.getSqlCondition skips
        /// when joining children.
        /// </summary>
        internal virtual String getSqlCondition(ProductTables productTables, bool useDefLanguage)
        {
            return String.Empty;
        }
        public virtual void LoadFromXml(XmlNode node)
        { }

        public virtual void Load(GlobalSettSubSection subSection, String ident)
        { }
        public virtual void Save(GlobalSettSubSection subSection, String ident)
        { }
        /// <summary>
        /// The name returned here is what createNode maps back to a class when a tree is copied or
        /// restored from settings.
        /// </summary>
        internal virtual String GetNodeName()
        { return String.Empty; }

        public virtual void CopyTo(GroupingConditionItem target)
        {}
    }

    /// <summary>
    /// Conditions tree.
    /// can contain condition items 
    /// assigned with logical operation (AND OR NOT)
    /// in hierarchical structure
    /// </summary>
    public class GroupingConditionTree : GroupingConditionItem
    {
        /// <summary>
        /// Read directly by GroupingConditions.IsEmpty; the list is created once in the constructor
        /// and only cleared, never replaced, so a reference taken from ChildItems stays current.
        /// </summary>
        protected List<GroupingConditionItem> childItems;

        /// <summary>
        /// AND OR NOT
        /// </summary>
        public virtual LogicalOperatorEnum LogicalOperator { get; set; }

        /// <summary>
        /// list of items - sub conditional subtree or simple condition
        /// </summary>
        public List<GroupingConditionItem> ChildItems { get { return childItems; } }

        public GroupingConditionTree()
        {
            LogicalOperator = LogicalOperatorEnum.AND;    // def operator
            childItems = new List<GroupingConditionItem>();    // empty list
        }

        /// <summary>
        /// Maps XML element names and stored type names to classes, ignoring case: the three
        /// operator names and "conditions" give a subtree, "condition" a leaf, anything else null.
        /// The operator itself is not set here; LoadFromXml or Load reads it afterwards.
        /// </summary>
        private static GroupingConditionItem createNode(String nodeName)
        {
            switch (nodeName.ToLower())
            {
                case "and":
                case "or":
                case "not":
                case "conditions":
                    return new GroupingConditionTree();                    
                case "condition":
                    return new GroupingCondition();
            }
            return null;
        }

        public void Clear()
        {
            LogicalOperator = LogicalOperatorEnum.AND;                
            childItems.Clear();            
        }

        /// <summary>
        /// Deep copy: the target is reset, then each child is rebuilt from its node name and filled
        /// by its own CopyTo, so nested subtrees are copied recursively rather than shared. A
        /// target that is not a tree is left untouched.
        /// </summary>
        public override void CopyTo(GroupingConditionItem aTarget)
        {
            if (aTarget is GroupingConditionTree)
            {
                GroupingConditionTree tree = aTarget as GroupingConditionTree;
                tree.Clear();
                tree.LogicalOperator = this.LogicalOperator;
                for (int i = 0; i < this.childItems.Count; i++)
                {
                    GroupingConditionItem item = childItems[i];
                    GroupingConditionItem newItem = createNode(item.GetNodeName());                    
                    item.CopyTo(newItem);
                    tree.childItems.Add(newItem);
                }
            }
        }

        /// <summary>
        /// Structural equality: same runtime type, same operator, and children equal position by
        /// position, recursing into subtrees and delegating leaves to GroupingCondition.Equals. A
        /// leaf paired with a subtree at the same index, or a different child order, makes them
        /// unequal, and because of the type check a GroupingConditions root never equals a plain
        /// tree with the same content.
        /// </summary>
        public static Boolean Equals(GroupingConditionTree item1, GroupingConditionTree item2)
        {
            if (item1 == null && item2 == null) return true;
            else if (item1 == null || item2 == null) return false;

            if (item1.GetType() != item2.GetType()) return false;
            else if (item1.LogicalOperator != item2.LogicalOperator) return false;
            else if (item1.childItems == null && item2.childItems == null) return true;
            else if (item1.childItems == null || item2.childItems == null) return false;
            else if (item1.childItems.Count != item2.childItems.Count) return false;
            else
            {
                Boolean rslt = true;
                for (int i = 0; i < item1.ChildItems.Count; i++)
                {
                    GroupingConditionItem sub1 = item1.ChildItems[i];
                    GroupingConditionItem sub2 = item2.ChildItems[i];
                    if (sub1 is GroupingCondition && sub2 is GroupingCondition)
                    {
                        rslt = rslt && GroupingCondition.Equals(sub1 as GroupingCondition, sub2 as GroupingCondition);
                    }
                    else if (sub1 is GroupingConditionTree && sub2 is GroupingConditionTree)
                        rslt = rslt && GroupingConditionTree.Equals(sub1 as GroupingConditionTree, sub2 as GroupingConditionTree);
                    else
                        return false;
                }
                return rslt;
            }
        }

        /// <summary>
        /// The operator is kept apart from this name (in .Op for settings), so on restore a subtree
        /// is created from "conditions" and its operator read afterwards.
        /// </summary>
        internal override string GetNodeName()
        { return "conditions"; }

        /// <summary>
        /// Child SQL fragments are each wrapped in parentheses and joined by the operator name,
        /// e.g. "(A) AND (B)". Empty fragments are skipped, and an empty tree yields "" so a parent
        /// drops it too. NOT joins the children with AND and negates the whole, so with two children
        /// this gives "NOT ((A) AND (B))" and with one child "NOT ((A))".
        /// </summary>
        internal override String getSqlCondition(ProductTables productTables, bool useDefLanguage)
        {
            String sql = String.Empty;
            for (int i = 0; i < childItems.Count; i++)
            {
                String sub = childItems[i].getSqlCondition(productTables, useDefLanguage);
                if (!String.IsNullOrEmpty(sub))
                {
                    if (!String.IsNullOrEmpty(sql))
                        sql = sql + " " + (LogicalOperator == LogicalOperatorEnum.NOT ? "AND" : LogicalOperator.ToString()) + " ";
                    sql = sql + "(" + sub + ")";
                }
            }
            if (LogicalOperator == LogicalOperatorEnum.NOT && !String.IsNullOrEmpty(sql))
                sql = "NOT (" + sql + ")";
            return sql;
        }

        /// <summary>
        /// An element named and, or or not takes its operator from its own name, while an element
        /// named conditions reads its operator attribute. A missing or unknown operator falls back
        /// to AND. The assignment goes through the virtual property, so on a GroupingConditions
        /// root a NOT throws InvalidOperationException. Children are appended to the existing list;
        /// children already present are kept.
        /// </summary>
        public override void LoadFromXml(XmlNode node)
        {
            String logicalOperatorstr = node.Name;
            if (node.Name.ToLower() == "conditions") logicalOperatorstr = Functions.getNodeValue(node, "@operator");
            if (String.IsNullOrEmpty(logicalOperatorstr))
                logicalOperatorstr = "AND";
            LogicalOperatorEnum logOp;
            if (Enum.TryParse<LogicalOperatorEnum>(logicalOperatorstr.ToUpper(), out logOp))
            {
                this.LogicalOperator = logOp;
            }
            else
                this.LogicalOperator = LogicalOperatorEnum.AND;

            // Only these spellings are read as children.
            XmlNodeList nodes = node.SelectNodes("AND|and|And|OR|or|Or|NOT|not|Not|Condition|condition|CONDITION|conditions|Conditions|CONDITIONS");
            // SelectNodes returns matches in document order, so the child order, on which Equals
            // and the joined SQL depend, follows the XML.
            foreach (XmlNode node1 in nodes)
            {
                GroupingConditionItem item = createNode(node1.Name);
                if (item != null)
                {
                    item.LoadFromXml(node1);
                    childItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Reads the flat layout written by Save: ident.Op, ident.Count, then for child n (counting
        /// from 1) its type name under ident.Type.n and its own keys under ident.n. A missing or
        /// non-numeric Count gives no children; an unknown type name is skipped, so later children
        /// keep their stored number but move up in the list. Like LoadFromXml, it appends to
        /// existing children.
        /// </summary>
        public override void Load(GlobalSettSubSection subSection, String ident)
        {
            String logicalOperatorstr = subSection.GetSettValue(ident + ".Op", String.Empty) as String;
            if (String.IsNullOrEmpty(logicalOperatorstr))
                logicalOperatorstr = "AND";
            LogicalOperatorEnum logOp;
            if (Enum.TryParse<LogicalOperatorEnum>(logicalOperatorstr.ToUpper(), out logOp))
            {
                this.LogicalOperator = logOp;
            }
            else
                this.LogicalOperator = LogicalOperatorEnum.AND;

            int count = Functions.asInteger(subSection.GetSettValue(ident + ".Count"), 0);
            for (int i = 0; i < count; i++)
            {
                String subIdent = ident + ".Type." + (i + 1).ToString();
                String typeName = subSection.GetSettValue(subIdent, String.Empty) as String;
                GroupingConditionItem item = createNode(typeName);
                if (item != null)
                {
                    item.Load(subSection, ident + "." + (i + 1).ToString());
                    childItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Writes the layout Load expects. With ident "Root" holding a leaf and an AND subtree:
        /// Root.Op=AND, Root.Count=2, Root.Type.1=condition with its keys under Root.1,
        /// Root.Type.2=conditions with Root.2.Op, Root.2.Count and so on. Keys from an earlier,
        /// longer save are not removed, but Count limits what Load reads.
        /// </summary>
        public override void Save(GlobalSettSubSection subSection, String ident)
        {
            subSection.SettGlobalValue(ident + ".Op", (String)LogicalOperator.ToString(), true);
            subSection.SettGlobalValue(ident + ".Count", childItems.Count, true);

            for (int i = 0; i < childItems.Count; i++)
            {
                String subIdent = ident + "." + (i + 1).ToString();
                String typeName = childItems[i].GetNodeName();
                subSection.SettGlobalValue(ident + ".Type." + (i + 1).ToString(), typeName, true);
                childItems[i].Save(subSection, subIdent);                    
            }
        }
    }

    /// <summary>
    /// Single grouping condition item
    /// contains field value accesor, with operator and test value
    /// can load from xml
    /// </summary>
    public class GroupingCondition : GroupingConditionItem
    {
        /// <summary>
        /// Builds the SQL expression for the field and reports its .NET type, which decides quoting
        /// in getSqlCondition; the constructor creates it.
        /// </summary>
        public FieldValueSetting FieldValue { get; set; }
        /// <summary>
        /// Matched case-insensitively in getSqlCondition, e.g. "contains" or "!isempty"; names not
        /// listed there must be SQL comparison operators and are used verbatim.
        /// </summary>
        public String Operator { get; set; }
        public String TestValue { get; set; }
        /// <summary>
        /// Text counted by the countof operators; LoadFromXml and Load default it to "/".
        /// </summary>
        public String CharToCount { get; set; }

        /// <summary>
        /// Returns one comparison shaped "field operator literal", except isempty and !isempty,
        /// which return a complete test at once. Most operator names rewrite the SQL operator, the
        /// test value (adding % wildcards) or the field expression (wrapping it in Len or a
        /// counting formula, which switches the type to int), and the final step quotes the value
        /// according to that type.
        /// </summary>
        internal override string getSqlCondition(ProductTables productTables, bool useDefLanguage)
        {
            // FieldValue
            Type tFldType;
            String fldSql = FieldValue.getSqlValueField(productTables, useDefLanguage, out tFldType);
            // Operator
            String sqlOp = Operator;
            String value = TestValue;
            // Quotes are doubled because this text is embedded in a SQL string literal.
            String charToCount = (CharToCount ?? String.Empty).Replace("'", "''");
            switch (Operator.ToLower())
            {
                // For text fields IsNull turns null into an empty string, so null and '' both
                // count as empty; other types are only tested for null.
                case "isempty":
                    if (tFldType == typeof(String))
                    {
                        return "IsNull(" + fldSql + ", '')=''";
                    }
                    else
                        return fldSql + " is null";
                case "!isempty":
                    if (tFldType == typeof(String))
                    {
                        return "IsNull(" + fldSql + ", '') > ''";
                    }
                    else
                        return fldSql + " is not null";
                case "!=":
                    sqlOp = "<>";
                    break;
                case "==":
                case "=":
                    sqlOp = "=";
                    break;
                // With TestValue "AB" on a text field this ends as field like 'AB%'.
                case "startswith":
                    sqlOp = "like";
                    value = value + "%";
                    break;
                case "like":
                    sqlOp = "like";
                    break;
                // The field is wrapped in the database function and its result compared with 1;
                // the pattern is quoted here, and switching to int makes the final step emit 1
                // unquoted.
                case "regexmatch":
                    fldSql = "_Common.dbo.RegexMatch(" + fldSql + ", '" + value.Replace("'", "''") + "')";
                    sqlOp = "=";
                    value = "1";
                    tFldType = typeof(int);
                    break;
                case "!startswith":
                    sqlOp = "not like";
                    value = value + "%";
                    break;
                case "endswith":
                    sqlOp = "like";
                    value = "%" + value;
                    break;
                case "!endswith":
                    sqlOp = "not like";
                    value = "%" + value;
                    break;
                case "contains":
                    sqlOp = "like";
                    value = "%" + value + "%";
                    break;
                case "!contains":
                    sqlOp = "not like";
                    value = "%" + value + "%";
                    break;
                // These compare with 1 whatever TestValue holds; on a Boolean field the 1 stays
                // numeric, on a text field it becomes '1'.
                case "isset":
                    sqlOp = "=";
                    value = "1";
                    break;
                case "!isset":
                    sqlOp = "<>";
                    value = "1";
                    break;
                // The Len cases compare the field's length with TestValue as a number; TestValue
                // "5" with lengt gives Len(field) > 5.
                case "len":
                    sqlOp = "=";
                    fldSql = "Len(" + fldSql + ")";
                    tFldType = typeof(int);
                    break;
                case "!len":
                    sqlOp = "<>";
                    fldSql = "Len(" + fldSql + ")";
                    tFldType = typeof(int);
                    break;
                case "lengt":
                    sqlOp = ">";
                    fldSql = "Len(" + fldSql + ")";
                    tFldType = typeof(int);
                    break;
                case "lenlt":
                    sqlOp = "<";
                    fldSql = "Len(" + fldSql + ")";
                    tFldType = typeof(int);
                    break;
                // Counts occurrences by removing them and measuring the shrink: for field text
                // a/b/c and CharToCount "/", 5 minus 3 gives 2. With a longer CharToCount the
                // difference is the number of occurrences times its length.
                case "countof":
                    sqlOp = "=";
                    fldSql = "Len("+fldSql+") - Len(Replace("+fldSql+", '"+charToCount+"', ''))";
                    tFldType = typeof(int);
                    break;
                case "!countof":
                    sqlOp = "<>";
                    fldSql = "Len(" + fldSql + ") - Len(Replace(" + fldSql + ", '" + charToCount + "', ''))";
                    tFldType = typeof(int);
                    break;
                case "countofgt":
                    sqlOp = ">";
                    fldSql = "Len(" + fldSql + ") - Len(Replace(" + fldSql + ", '" + charToCount + "', ''))";
                    tFldType = typeof(int);
                    break;
                case "countoflt":
                    sqlOp = "<";
                    fldSql = "Len(" + fldSql + ") - Len(Replace(" + fldSql + ", '" + charToCount + "', ''))";
                    tFldType = typeof(int);
                    break;
                // Any other name must be a SQL comparison operator, checked after trimming and
                // lowering, and is used as written; "like" has its own case above, while "not
                // like" arrives here.
                default:
                    if (!isComparisonOperator(sqlOp))
                        throw new System.InvalidOperationException("Unsupported condition operator: " + Operator);
                    break;
            }

            // Text fields get a quoted literal with doubled quotes, so O'Neil becomes 'O''Neil'.
            if (tFldType == typeof(String))
            {
                value = "'" + value.Replace("'","''") + "'";
            }
            else
            {
                // Null becomes empty, a double's decimal comma becomes a point ("3,5" gives
                // "3.5"), and Boolean true/false become 1/0 before toSqlLiteral chooses between
                // number and quoted text.
                value = value ?? String.Empty;
                if (tFldType == typeof(double))
                    value = value.Replace(",", ".");
                if (tFldType == typeof(Boolean))
                {
                    if (value.ToLower() == "true")
                        value = "1";
                    else if (value.ToLower() == "false")
                        value = "0";
                }
                value = toSqlLiteral(value);
            }

            return fldSql + " " + sqlOp + " " + value;
        }

        /// <summary>
        /// Accepts the T-SQL comparison operators, including !&lt; and !&gt;, plus not like; the
        /// match ignores case and surrounding spaces, so " NOT LIKE " passes too.
        /// </summary>
        private static bool isComparisonOperator(String op)
        {
            switch ((op ?? String.Empty).Trim().ToLower())
            {
                case "=":
                case "<>":
                case "<":
                case ">":
                case "<=":
                case ">=":
                case "!<":
                case "!>":
                case "not like":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Text that parses as an invariant-culture decimal, with sign, point and exponent allowed,
        /// is emitted unquoted in invariant form, e.g. "3.5" gives 3.5 and "1e3" gives 1000;
        /// anything else, including an empty string, becomes a quoted string with doubled quotes.
        /// </summary>
        private static String toSqlLiteral(String value)
        {
            Decimal number;
            if (Decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "'" + value.Replace("'", "''") + "'";
        }

        public GroupingCondition()
        {
            FieldValue = new FieldValueSetting();
        }

        internal override string GetNodeName()
        { return "condition"; }

        /// <summary>
        /// Copies the field setting into the target's existing FieldValue object instead of sharing
        /// it; a target that is not a leaf is left unchanged.
        /// </summary>
        public override void CopyTo(GroupingConditionItem aTarget)
        {
            if (aTarget is GroupingCondition)
            {
                GroupingCondition gc = aTarget as GroupingCondition;
                this.FieldValue.CopyTo(gc.FieldValue);
                gc.Operator = Operator;
                gc.TestValue = TestValue;
                gc.CharToCount = CharToCount;
            }
        }

        /// <summary>
        /// Equal when FieldValueSetting.Equals matches and Operator, TestValue and CharToCount are
        /// equal strings, compared case-sensitively, so "Contains" and "contains" differ here
        /// though they build the same SQL.
        /// </summary>
        public static Boolean Equals(GroupingCondition item1, GroupingCondition item2)
        {
            if (item1 == null && item2 == null) return true;
            else if (item1 == null || item2 == null) return false;

            Boolean rslt = FieldValueSetting.Equals(item1.FieldValue, item2.FieldValue);
            rslt = rslt && item1.Operator == item2.Operator;
            rslt = rslt && item1.TestValue == item2.TestValue;
            rslt = rslt && item1.CharToCount == item2.CharToCount;

            return rslt;
        }

        /// <summary>
        /// The field comes from an element named Field or FieldValue in three casings; the other
        /// values come from child elements, defaulting to "=" for Operator, empty for TestValue and
        /// "/" for CharToCount. Through getNodeValue the union "TestValue|Value" is also retried in
        /// lower and upper case.
        /// </summary>
        public override void LoadFromXml(XmlNode node)
        {
            XmlNode node1 = node.SelectSingleNode("Field|FieldValue|field|fieldvalue|FIELD|FIELDVALUE");
            if (node1 != null) FieldValue.LoadFromXml(node1);
            this.Operator = Functions.getNodeValue(node, "Operator", "=");
            this.TestValue = Functions.getNodeValue(node, "TestValue|Value", String.Empty);
            this.CharToCount = Functions.getNodeValue(node, "CharToCount|Char", "/");            
        }

        /// <summary>
        /// Key names mirror Save: ident.Field for the field setting, then ident.Op, ident.Value and
        /// ident.Char, with the same defaults as LoadFromXml.
        /// </summary>
        public override void Load(GlobalSettSubSection subSection, String ident)
        {
            FieldValue.Load(subSection, ident + ".Field");
            this.Operator = subSection.GetSettValue(ident + ".Op", "=") as String;
            this.TestValue = subSection.GetSettValue(ident + ".Value", String.Empty) as String;
            this.CharToCount = subSection.GetSettValue(ident + ".Char", "/") as String;
        }

        public override void Save(GlobalSettSubSection subSection, String ident)
        {
            FieldValue.Save(subSection, ident + ".Field");
            subSection.SettGlobalValue(ident + ".Op", (String)this.Operator, true);
            subSection.SettGlobalValue(ident + ".Value", (String)this.TestValue, true);
            subSection.SettGlobalValue(ident + ".Char", (String)this.CharToCount, true);
        }
    }

    /// <summary>
    /// root of conditions
    /// does not contain NOT logical operation
    /// </summary>
    public class GroupingConditions: GroupingConditionTree
    {
        /// <summary>
        /// True for a root without children, whose getSqlCondition then returns an empty string.
        /// </summary>
        public Boolean IsEmpty 
        { get { return (childItems == null || childItems.Count == 0); } }

        /// <summary>
        /// The constructor, CopyTo and both loaders assign through this virtual property, so any
        /// attempt among them to give the root NOT throws here.
        /// </summary>
        public override LogicalOperatorEnum LogicalOperator
        {
            get
            {
                return base.LogicalOperator;
            }
            set
            {
                if (value == LogicalOperatorEnum.NOT) 
                    throw new System.InvalidOperationException("Operator NOT is not applicable on conditions root");
                base.LogicalOperator = value;
            }
        }

        public GroupingConditions(): base()
        {}
   
    
    }

    
    /// <summary>
    /// Holds the five table names passed to the SQL builders, set once in the constructor and
    /// exposed read-only; GroupingCondition hands it on to FieldValueSetting.getSqlValueField.
    /// </summary>
    internal class ProductTables
    {
        private String _product;
        private String _productBase;
        private String _langAttrs;
        private String _defLangAttrs;
        private String _isobject;

        public ProductTables(
            String ProductTable,
            String ProductBaseTable,
            String LangAttrsTable,
            String DefLangAttrsTable,
            String ISObjectTable)
        {
            _product = ProductTable;
            _productBase = ProductBaseTable;
            _langAttrs = LangAttrsTable;
            _defLangAttrs = DefLangAttrsTable;
            _isobject = ISObjectTable;
        }

        public String Product { get { return _product; } }
        public String ProductBase { get { return _productBase; } }
        public String LangAttrs { get { return _langAttrs; } }
        public String DefLangAttrs { get { return _defLangAttrs; } }
        public String ISObject { get { return _isobject; } }      
       
    }

    /// <summary>
    /// Same pattern for the four property-related table names, set once in the constructor and
    /// exposed read-only.
    /// </summary>
    internal class PropertyTables
    {
        private String _isobject;
        private String _property;
        private String _langAttrs;
        private String _defLangAttrs;
        
        public PropertyTables(
            String PropertyTable,
            String ISObjectTable,
            String LangAttrsTable,
            String DefLangAttrsTable            
            )
        {
            _property = PropertyTable;
            _isobject = ISObjectTable;
            _langAttrs = LangAttrsTable;
            _defLangAttrs = DefLangAttrsTable;  
        }

        public String Property { get { return _property; } }
        public String ISObject { get { return _isobject; } }
        public String LangAttrs { get { return _langAttrs; } }
        public String DefLangAttrs { get { return _defLangAttrs; } }
                   
    }
}
