/*
 * Parses an XPath-like selector string into a tree of objects and tests HTML tags against it.
 * XPath splits the text on slashes outside brackets into steps, each XPathItem splits a step on
 * '|' into alternative XPathNode tests, and each XPathNode keeps a tag name, an optional position
 * index and an XPathNodeConditions tree whose leaves are XPathNodeCondition comparisons. Matching
 * runs the other way: a tag matches a step when any alternative accepts its name, index and
 * condition tree. While parsing, the last equality test on @id is carried upward as lastId, and
 * XPath keeps the steps that follow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc {
    /// <summary>
    /// A leaf of the condition tree: two operands evaluated against a tag and the operator text
    /// that compares them.
    /// </summary>
    class XPathNodeCondition : XPathConditionTreeItem {
        public XPathValue argument1 = null;
        public string op = string.Empty;
        public XPathValue argument2 = null;

        public XPathNodeCondition() { }
        public XPathNodeCondition(string value) {
            // value = "id='x'"
            // value = "count(link) = 1"
            argument1 = null;
            op = string.Empty;
            argument2 = null;

            // Strips any number of enclosing parenthesis pairs, e.g. "((id='x'))" becomes
            // "id='x'"; the loop stops at an empty string or when either end is not a parenthesis.
            while (!string.IsNullOrEmpty(value) && value[0] == '(' && value[value.Length - 1] == ')') {
                value = value.Substring(1, value.Length - 2); // pokud jsou kolem zavorky tak je odstranim
            }
            string arg1 = string.Empty;
            string arg2 = string.Empty;
            // Produces the left operand text, the right operand text and the operator; the
            // operator is kept as written and lower-cased only when matching.
            BooleanExpression.Split2ArgsByCompareOperator(value, true, true, true, true, out arg1, out arg2, out op);

            // When no left operand is found, both arguments stay null.
            if (!string.IsNullOrEmpty(arg1)) {
                argument1 = XPathValue.createInstance(arg1);
                argument2 = XPathValue.createInstance(arg2);
            }
        }

        /// <summary>
        /// Builds a new Regex from the right-hand operand on each call and reports whether it
        /// matches anywhere in the left; an invalid pattern throws from the Regex constructor.
        /// </summary>
        private bool matchRegEx(string value, string pattern) {
            Regex rr = new Regex(pattern);
            Match match;
            match = rr.Match(value);
            return match.Success;
        }

        /// <summary>
        /// Picks the comparison from what the operands evaluate to: node lists are tested node by
        /// node with OR, integer operands go through matchIntValue, and anything else is compared
        /// as text.
        /// </summary>
        public override bool match(HtmlTagNode htmlTag) {
            object arg1 = argument1.getValue(htmlTag);
            object arg2 = argument2.getValue(htmlTag);
            string strArg2;
            // A node list on one side matches if any node's innerText satisfies the operator
            // against the other side's string form; e.g. @class='a' against nodes with texts "b"
            // and "a" matches on the second node.
            if (arg1 is HtmlNodeList && !(arg2 is HtmlNodeList)) {
                strArg2 = Functions.AsString(arg2);
                return matchValueToNodes(strArg2, arg1 as HtmlNodeList, BooleanOperator.OR);
            } else if (arg2 is HtmlNodeList && !(arg1 is HtmlNodeList)) {
                strArg2 = Functions.AsString(arg1);
                return matchValueToNodes(strArg2, arg2 as HtmlNodeList, BooleanOperator.OR);
            } else if ((arg1 is HtmlNodeList) && (arg2 is HtmlNodeList)) {
                bool ret = true;
                // With node lists on both sides, only the first right-hand node's innerText is
                // used (empty when that list is empty), and it is tested against each left-hand
                // node.
                strArg2 = (arg2 as HtmlNodeList).Count > 0 ? (arg2 as HtmlNodeList)[0].innerText : string.Empty;
                return matchValueToNodes(strArg2, arg1 as HtmlNodeList, BooleanOperator.OR);
            } else if (arg1 is int && argument2 is XPathIntNumber) {
                return matchIntValue((int)arg1, (int)arg2);
            } else if (argument1 is XPathIntNumber && arg2 is int) {
                return matchIntValue((int)arg1, (int)arg2);
            } else if (argument1 is XPathIntNumber && argument2 is XPathIntNumber) {
                return matchIntValue((int)arg1, (int)arg2);
            } else {
                // Remaining cases convert both values with Functions.AsString and compare them as
                // text.
                string strArg1 = Functions.AsString(arg1);
                strArg2 = Functions.AsString(arg2);
                return matchValue(strArg1, strArg2);
            }
        }

        /// <summary>
        /// The node's innerText is always the left operand of matchValue. OR returns on the first
        /// hit and gives false for an empty list; AND stops at the first miss and gives true for an
        /// empty list.
        /// </summary>
        private bool matchValueToNodes(string value, HtmlNodeList nodes, BooleanOperator boolOperator) {
            bool ret = true;
            if (nodes == null) {
                if (string.IsNullOrEmpty(value)) return true;
                return false; // currentNode[@Name] v1 = null, currentNode[@Name] v2 = "hledanyText" != null, v1 == v2 = false
            } else {
                foreach (HtmlNode node in nodes) {
                    switch (boolOperator) {
                        case BooleanOperator.AND:
                            ret = ret && matchValue(node.innerText, value);
                            if (!ret) return false;
                            break;
                        case BooleanOperator.OR:
                            if (matchValue(node.innerText, value)) return true;
                            break;
                    }
                }
                if (boolOperator == BooleanOperator.AND) return ret;
                return false;
            }
        }

        /// <summary>
        /// An operator not listed here, including the empty one, matches everything. Ordering
        /// operators such as "&lt;" compare both strings as numbers, as in XPath 1.0; a string
        /// that is not a number does not match.
        /// </summary>
        private bool matchValue(string arg1, string arg2) {
            switch (op.ToLower()) {
                case "=":
                case "==":
                    return arg1 == arg2;
                case "<>":
                case "!=":
                    return arg1 != arg2;
                case "isempty":
                    return string.IsNullOrEmpty(arg1);
                case "!isempty":
                    return !string.IsNullOrEmpty(arg1);
                case "contains":
                    return arg1.Contains(arg2);
                case "!contains":
                    return !arg1.Contains(arg2);
                case "startswith":
                    return arg1.StartsWith(arg2);
                case "!startswith":
                    return !arg1.StartsWith(arg2);
                case "endswith":
                    return arg1.EndsWith(arg2);
                case "!endswith":
                    return !arg1.EndsWith(arg2);
                case "regex":
                case "regexp":
                case "re":
                    return matchRegEx(arg1, arg2);
                case "<":
                case "<=":
                case ">":
                case ">=":
                    double number1, number2;
                    // CompareTo gives a negative, zero or positive result, which matchIntValue
                    // tests against 0 with the same operator; e.g. "3" < "10" gives a negative
                    // result and negative < 0 is true, whereas as strings "3" sorts after "10".
                    return double.TryParse(arg1, out number1) && double.TryParse(arg2, out number2) && matchIntValue(number1.CompareTo(number2), 0);
            }
            return true;
        }

        private bool matchIntValue(int arg1, int arg2) {
            switch (op.ToLower()) {
                case "=":
                case "==":
                    return arg1 == arg2;
                case "<>":
                case "!=":
                    return arg1 != arg2;
                case "<":
                    return arg1 < arg2;
                case "<=":
                    return arg1 <= arg2;
                case ">":
                    return arg1 > arg2;
                case ">=":
                    return arg1 >= arg2;
            }
            // Unlike matchValue, an operator not handled here gives false rather than true.
            return false;
        }
    }

    /// <summary>
    /// A predicate's boolean tree: a flat list of child items, leaf conditions or nested groups,
    /// joined by one operator chosen at parse time.
    /// </summary>
    public class XPathNodeConditions : XPathConditionTreeItem {
        private string _lastId;        
        public string lastId { get { return _lastId; } }

        private BooleanOperator boolOper;
        private List<XPathConditionTreeItem> conditionList;

        public XPathNodeConditions() { }
        // p[@name='xxx' or contains(@value,'text') or text()>'15'] --> "@name='xxx' or contains(@value,'text') or text()>'15'" 
        public XPathNodeConditions(string value) {
            conditionList = new List<XPathConditionTreeItem>();
            // Only and/or with a space or parenthesis beside them count as operators, so words
            // such as "brand" or "color" do not trigger a split.
            bool containAndOr = value.Contains(" and ") || value.Contains(" or ") || value.Contains(")and") || value.Contains(")or") || value.Contains(" and(") || value.Contains(" or(");
            string[] args=null;
            if (containAndOr) {
                BooleanExpression be = new BooleanExpression();
                // The splitter also reports whether the parts are joined by and or by or; that one
                // operator applies to the whole level.
                args = be.SplitByOperator(value, out boolOper);
            }
            if (!containAndOr) {
                // Without and/or the text is split on '&' and every part is required; e.g.
                // "@a='1'&@b='2'" gives two conditions, and an empty string gives none.
                boolOper = BooleanOperator.AND;
                // @name='x'-> [@name='x']
                args = value.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            }

            if (args != null) {
                for (int i = 0; i < args.Length; i++) {
                    bool containAndOr2 = false;
                    string argTrimmed = args[i].Trim();
                    // A part that still contains and/or, e.g. a parenthesised group, becomes a
                    // nested XPathNodeConditions parsed recursively; other parts become leaf
                    // conditions.
                    containAndOr2 = argTrimmed.Contains(" and ") || argTrimmed.Contains(" or ") || argTrimmed.Contains(")and") || argTrimmed.Contains(")or") || argTrimmed.Contains(" and(") || argTrimmed.Contains(" or(");
                    if (!containAndOr2) {
                        XPathNodeCondition condition = new XPathNodeCondition(argTrimmed);
                        conditionList.Add(condition);
                        // An equality between @id and a string literal records that literal as
                        // lastId; a later such condition at this level overwrites it, and ids
                        // inside nested groups are not collected.
                        if (condition.argument1 is XPathValueXPath) {
                            XPathValueXPath value1= condition.argument1 as XPathValueXPath;
                            if (value1.xpath == "@id" && condition.argument2 is XPathString) {
                                if (condition.op == "=" || condition.op == "==") {
                                    XPathString arg2 = condition.argument2 as XPathString;
                                    _lastId = arg2.getStringValue(null);
                                }
                            }
                        }

                    } else {
                        XPathNodeConditions conditions = new XPathNodeConditions(argTrimmed);
                        conditionList.Add(conditions);
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty list, as left by the parameterless constructor or an empty predicate,
        /// matches every tag. Under AND, &amp;&amp; skips evaluating items after the first false;
        /// under OR, the first true returns.
        /// </summary>
        public override bool match(HtmlTagNode htmlNode) {
            bool bRet = true;
            if (conditionList == null || conditionList.Count == 0) return bRet;
            foreach (XPathConditionTreeItem arg in conditionList) {
                switch (boolOper) {
                    case BooleanOperator.AND:
                        bRet = bRet && arg.match(htmlNode);
                        break;
                    case BooleanOperator.OR:
                        if (arg.match(htmlNode))
                            return true;
                        break;
                }
            }
            if (boolOper == BooleanOperator.AND) return bRet;
            return false;
        }
    }

    /// <summary>
    /// One alternative within a step: the tag name, an optional position index (-1 when absent) and
    /// the predicate conditions.
    /// </summary>
    public class XPathNode {
        public string name;
        public XPathNodeConditions conditions;
        private string _lastId;
        public string lastId { get { return _lastId; } }

        public int index = -1;

        public XPathNode(string value) {
            // Text before the first '[' is the tag name; the bracketed rest holds predicates and
            // an optional index.
            int iIndex = value.IndexOf('[');
            if (iIndex >= 0) {
                // pokud je na zacatku '[' tak name neni nastaveno = je prazdny string -> nezajima mne jmeno ale pouze podminky: [@id='a']
                if (iIndex == 0)
                    name = string.Empty;
                else
                    name = value.Substring(0, iIndex);
                int countNWithoutFirst = value.Length - iIndex;
                string nextN = value.Substring(iIndex, countNWithoutFirst);
                string strIndex = string.Empty;
                bool hasFixIndex = false;
                string strConditions = string.Empty;
                List<string> listConditions = new List<string>();
                // The rest starts with '[', so more than two characters are needed for a bracket
                // with content, such as "[1]".
                if (nextN.Length > 2) {
                    int iZavorkaBegin = nextN.IndexOf('[', 0);
                    if (iZavorkaBegin > -1) {
                        string[] brackets = Functions.SplitByBrackets(nextN, true, true);
                        foreach (string bracket in brackets) {

                            int intRes = 0;
                            // A bracket holding a whole integer is the index; only the first such
                            // bracket is used and later integer brackets are dropped, while every
                            // other bracket becomes a condition.
                            if (int.TryParse(bracket, out intRes)) {
                                if (!hasFixIndex) {
                                    hasFixIndex = true;
                                    strIndex = bracket;
                                    index = intRes;
                                }
                            } else {
                                listConditions.Add(bracket);
                            }

                        }
                    }
                }                
                // With no condition brackets strConditions is still empty, so the parse fails and
                // an empty condition is added; e.g. "td[2]" keeps index 2 and ends with an empty
                // condition list that matches every tag.
                if (listConditions.Count == 0) {
                    strIndex = strConditions;
                    int intRes = 0;
                    if (int.TryParse(strIndex, out intRes)) {
                        hasFixIndex = true;
                        index = intRes;
                    } else {
                        listConditions.Add(strConditions);
                    }
                    
                }
                if (listConditions.Count > 0) {
                    // Several predicate brackets are joined with " and " so that
                    // XPathNodeConditions reads them as one and-expression.
                    strConditions = Functions.MergeList(listConditions, " and ");
                    conditions = new XPathNodeConditions(strConditions);
                    if (!string.IsNullOrEmpty(conditions.lastId)) {
                        _lastId = conditions.lastId;
                    }
                } else
                    conditions = new XPathNodeConditions();
            } else {
                conditions = new XPathNodeConditions();
                name = value;
                index = -1;
            }
        }
        /// <summary>
        /// A null tag never matches. An empty or "*" name skips the name and index checks and uses
        /// the conditions alone; otherwise the name must equal the tag name exactly, case included,
        /// and when index is not -1 the tag's indexInParent must equal it.
        /// </summary>
        public bool match(HtmlTag htmlTag) {
            bool match = false;
            if (htmlTag == null) return false;

            if (string.IsNullOrEmpty(name) || name=="*") { // /.., //..
                match = conditions.match(htmlTag);                
            }
            if (name == htmlTag.name) {
                bool matchIndex = true;
                if (index != -1) {
                    matchIndex = htmlTag.indexInParent == index;
                }
                if(matchIndex) match = conditions.match(htmlTag);
                
            }
            return match;
        }

    }
    /// <summary>
    /// A single path step made of '|'-separated alternatives, any one of which may match.
    /// </summary>
    public class XPathItem : List<XPathNode> {
        private string _lastId;
        public string lastId { get { return _lastId; } }
        public XPathItem(string value) {
            // Empty alternatives are dropped; lastId comes from the last alternative that has one.
            string[] nodes = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < nodes.Length; i++) {
                XPathNode node = new XPathNode(nodes[i]);
                if (!string.IsNullOrEmpty(node.lastId)) _lastId = node.lastId;
                Add(node);
            }
        }
        public bool match(HtmlTag htmlTag) {
            foreach (XPathNode node in this) {
                if (node.match(htmlTag)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// These recognise steps that are exactly ".." or "."; a step with several alternatives is
        /// never treated as either.
        /// </summary>
        internal bool isParent() {
            if (this.Count == 1) { // musi existovat jinak se to zacykli                
                return this[0].name == "..";
            }
            return false;
        }
        internal bool IsCurrent() {
            if (this.Count == 1) { // musi existovat jinak se to zacykli                
                return this[0].name == ".";
            }
            return false;
        }
    }
    /// <summary>
    /// An ordered list of steps; isRelative is false when the text began with '/' and true
    /// otherwise.
    /// </summary>
    public class XPath : List<XPathItem> {
        private string _lastId;
        public string lastId { get { return _lastId; } }

        private XPath _pathAfterLastID;
        public XPath PathAfterLastID { get { return _pathAfterLastID; } }

        public bool isRelative { get { return _isRelative; } }
        private bool _isRelative = false;

        public XPath() { }
        public XPath(string xpath) {
            // Products[substring(@id,0,8)<='2134567890']
            if (xpath.StartsWith("/")) {
                // Only one leading '/' is removed before splitting.
                xpath = xpath.Substring(1);
                _isRelative = false;
            } else _isRelative = true;
            // Empty steps are skipped, so "//" does not add a step; indexWithID is the position in
            // the list of added steps.
            string[] pathStrings = Split(xpath);
            int indexWithID = -1;
            for (int i = 0; i < pathStrings.Length; i++) {
                if (!string.IsNullOrEmpty(pathStrings[i]) && pathStrings[i].Trim() != string.Empty) {
                    XPathItem item = new XPathItem(pathStrings[i].Trim());
                    Add(item);
                    if (!string.IsNullOrEmpty(item.lastId)) {
                        _lastId = item.lastId;
                        indexWithID = Count - 1;
                    }
                }
            }
            // PathAfterLastID holds the steps after the last step with an @id equality; e.g.
            // "/div[@id='m']/ul/li" gives steps div, ul, li, indexWithID 0 and PathAfterLastID ul,
            // li. Without such a step it stays null.
            if (indexWithID >= 0) {
                _pathAfterLastID = new XPath();
                for (int i = indexWithID + 1; i < Count; i++) {
                    _pathAfterLastID.Add(this[i]);
                }
            }
        }
        private static string[] Split(string xpath) {
            List<string> lst = new List<string>();

            bool withinBracket = false;
            string node = string.Empty;
            for (int i = 0; i < xpath.Length; i++) {
                char ch = xpath[i];
                if (i > 0 && ch == '/' && !withinBracket) {
                    lst.Add(node);
                    node = string.Empty; // nove rozparsovani
                } else {
                    if (!withinBracket) {
                        if (ch == '[') {
                            withinBracket = true;
                        }
                    } else {
                        if (ch == ']') withinBracket = false;
                    }
                    node += ch;
                }
            }
            // The final part is always added, so a trailing '/' yields an empty last part, which
            // the constructor skips.
            lst.Add(node);
            return lst.ToArray<string>();

        }

        /// <summary>
        /// Returns a new XPath holding the same step objects from fromIndex on; its lastId and
        /// PathAfterLastID are null and isRelative is false, since the parameterless constructor
        /// sets none of them. A fromIndex at or past Count gives an empty path.
        /// </summary>
        public XPath getTail(int fromIndex) {
            XPath ret = new XPath();
            for (int i = fromIndex; i < Count; i++) {
                ret.Add(this[i]);
            }
            return ret;
        }
    }


}
